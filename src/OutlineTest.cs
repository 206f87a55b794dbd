using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Draws a sizex by sizey rectangle outline centred on the transform with a LineRenderer. It is
/// drawn once in Start and does not follow later moves.
/// </summary>
public class OutlineTest : MonoBehaviour {

	public float sizex;
	public float sizey;

	LineRenderer lineRend;
	float width = 3f;

	// Use this for initialization
	void Start () {
		//give the line renderer a reference
		lineRend = gameObject.GetComponent<LineRenderer>();
		//set it's fixed length
		lineRend.SetVertexCount(1);
		Draw();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Draw()
	{
		// create 4 corners
		// adjust as needed
		Vector3 ptA = transform.position;
		// The corners run clockwise from top left, and ptA is repeated so the loop closes.
		ptA.x -= sizex/2f;
		ptA.y += sizey/2f;

		Vector3 ptB = transform.position;
		ptB.x += sizex/2f;
		ptB.y += sizey/2f;

		Vector3 ptC = transform.position;
		ptC.x += sizex/2f;
		ptC.y -= sizey/2f;

		Vector3 ptD = transform.position;
		ptD.x -= sizex/2f;
		ptD.y -= sizey/2f;
        
        // Five key points at 200 segments give (5 - 1) × 200 + 5 = 805 points. Each segment's last
        // interpolated point equals the next key point, so every corner appears twice.
        Vector3[] points = Generate_Points(new Vector3[5] {ptA, ptB, ptC, ptD,ptA});
		lineRend.SetVertexCount(points.Length);
		lineRend.SetPositions(points);


	}
	
	
	
	/// <summary> 
	/// Generate smooth position between the pathPoints and save it in one array 
	/// </summary> 
	Vector3[] Generate_Points(Vector3[] keyPoints, int segments = 200) 
	{ 
		//segments, is a controlling point for creating smoothness 
		Vector3[] points = new Vector3[(keyPoints.Length - 1) * segments + keyPoints.Length]; 
		
		//Looping the array 
		for (int index = 1; index < keyPoints.Length; index++) 
		{ 
			//set your start point 
			points[(index - 1) * segments + index - 1] = new Vector3(keyPoints[index - 1].x, keyPoints[index - 1].y, transform.position.z); 
			for (int count = 1; count <= segments; count++) 
			{ // generate points and save into the array 
				var x = keyPoints[index - 1].x; 
				var y = keyPoints[index - 1].y; 
				var z = transform.position.z; 
				var dx = (keyPoints[index].x - keyPoints[index - 1].x) / segments; 
				var dy = (keyPoints[index].y - keyPoints[index - 1].y) / segments; 
				
				points[(index - 1) * segments + count + index - 1] = new Vector3(x + dx * count, y + dy * count, z); 
			} 
		} 
		// All points take the transform's z, so the outline is flat.
		points[(keyPoints.Length - 1) * segments + keyPoints.Length - 1] = new Vector3(keyPoints[keyPoints.Length - 1].x, keyPoints[keyPoints.Length - 1].y, transform.position.z);             // set end point 
		return points; 
	}
}
