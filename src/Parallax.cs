using UnityEngine;

/// <summary>
/// A layer of a location's backdrop. It keeps the place it has when it starts, shifted by the
/// corrections, and moves against the location camera by depth hundredths of the camera's sideways
/// move: a far layer (negative depth) follows the camera and seems slow, a near one (positive depth)
/// seems fast. With a swing it also bobs up and down.
/// </summary>
public class Parallax : MonoBehaviour
{
    public float depth;
    public float correctionX;
    public float correctionY;
    public float correctionZ;
    public float swingy;
    public float swingspeedy;
    public float swingphasay;

    private Vector3 startPos;

    void Start()
    {
        startPos = transform.localPosition;
    }

    void LateUpdate()
    {
        float camx = Main.cam.gameCamera == null ? 0f : Main.cam.gameCamera.transform.localPosition.x;
        float x = startPos.x + correctionX - camx * depth / 100f;
        float y = startPos.y + correctionY + swingy * Mathf.Sin(Time.time * swingspeedy + swingphasay);
        transform.localPosition = new Vector3(x, y, startPos.z + correctionZ);
    }
}
