// Stand-in for NGUI's UIToggle (value, group exclusion, onChange, current), with this game's
// canCancelSelect (false: clicking a checked toggle leaves it checked).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	public static BetterList<UIToggle> list = new BetterList<UIToggle>();
	public static UIToggle current;

	public int group = 0;
	public bool optionCanBeNone = false;
	public bool canCancelSelect = true;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected bool mIsActive = false;

	public bool value
	{
		get { return mIsActive; }
		// In a group one toggle stays checked unless optionCanBeNone.
		set { if (group == 0 || value || optionCanBeNone) Set(value); }
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void OnClick()
	{
		if (!enabled) return;
		if (mIsActive && !canCancelSelect) return;
		value = !mIsActive;
	}

	void Set(bool state)
	{
		if (mIsActive == state) return;

		if (state && group != 0)
		{
			for (int i = 0; i < list.size; )
			{
				UIToggle t = list[i];
				if (t != this && t.group == group) t.Set(false);
				if (list.size > i && list[i] != t) continue;
				++i;
			}
		}
		mIsActive = state;

		if (current == null)
		{
			UIToggle tog = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = tog;
		}
	}
}
