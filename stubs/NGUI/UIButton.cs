// Stand-in for NGUI's UIButton (global namespace, as NGUI is): a tap arrives as the message
// "OnClick" and runs onClick, unless the button is disabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string normalSprite;
	public Color defaultColor = Color.white;
	public Color hover = Color.white;
	public Color pressed = Color.white;

	bool mInteractable = true;

	public bool isEnabled
	{
		get
		{
			return enabled && mInteractable;
		}
		set
		{
			mInteractable = value;
		}
	}

	protected virtual void OnClick()
	{
		if (isEnabled)
		{
			EventDelegate.Execute(onClick);
		}
	}

	internal override string Shows()
	{
		return isEnabled ? null : "disabled";
	}
}
