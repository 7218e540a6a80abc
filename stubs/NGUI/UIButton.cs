// Stand-in for NGUI's UIButton (onClick list, isEnabled, current) with this game's SetEnable.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	protected bool mEnabled = true;

	// A disabled button takes no clicks and shows its target gray.
	public bool isEnabled
	{
		get { return enabled && mEnabled; }
		set
		{
			mEnabled = value;
			GameObject target = tweenTarget != null ? tweenTarget : gameObject;
			UIWidget w = target.GetComponent<UIWidget>();
			if (w != null) w.SetIsGray(!value);
		}
	}

	public void SetEnable(bool vEnable)
	{
		isEnabled = vEnable;
	}

	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}
}
