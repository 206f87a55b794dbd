/*
 * Sets this object's scale and local position from the device orientation; SetScalePos does the
 * work, run on enable with Service's last orientation and again from the orientation-change and
 * home handlers.
 */
using UnityEngine;
using DG.Tweening;

public class FieldDecore : BaseObject
{
	float scale;
	float xPos;
	float yPos;

	void Start()
	{

	}


	void OnOrientationChange(DeviceOrientation orient)
	{
		SetScalePos (orient);
	}

	void OnPressHome()
	{
		SetScalePos (Input.deviceOrientation);
	}

	void SetScalePos(DeviceOrientation orient)
	{
		// Orientations other than landscape or portrait, such as face up, keep these defaults.
		scale = 0.595f;
		xPos = 0;
		yPos = 0;
		if(orient == DeviceOrientation.LandscapeLeft || orient == DeviceOrientation.LandscapeRight)
		{
			scale = 0.95f;
			xPos = 170;
			// A nonzero bottom safe-area inset lowers the landscape scale to 0.9 and raises the
			// object 20 units.
			if(Plugins.NativePlugin.UnityBridge.SafeAreaInsets().bottom >0 )
			{
				scale = 0.9f;
				yPos = 20;
			}
		}
		else if(orient == DeviceOrientation.Portrait || orient == DeviceOrientation.PortraitUpsideDown)
		{
			float ratio = (float)Screen.height/(float)Screen.width;
			if(ratio > 1.78f)
			{
				// Taller screens shrink the scale in proportion, e.g. 2436x1125 gives a ratio of
				// 2.165, so 0.595/(2.165/1.78) ≈ 0.489.
				scale = 0.595f/(ratio/1.78f);
			}
			else {
				scale = 0.595f;
			}
			xPos = 0;
		}

		transform.localScale = new Vector3 (scale,scale,scale);
		transform.localPosition = new Vector3(xPos,yPos,transform.localPosition.z);

	}

	protected override void OnEnable() 
	{
		SetScalePos(Service.GetLastOrientation());
		base.OnEnable();
	}
}
