// Stand-in for NGUI's UIPopupList: item list and selected value, reported through onSelectionChange.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Setting a new value calls only onSelectionChange; there is no menu to open.
/// </summary>
public class UIPopupList : UIWidgetContainer
{
	public delegate void LegacyEvent(string val);

	public static UIPopupList current;

	public List<string> items = new List<string>();
	public bool isLocalized = false;
	public LegacyEvent onSelectionChange;

	protected string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			UIPopupList last = current;
			current = this;
			if (onSelectionChange != null) onSelectionChange(value);
			current = last;
		}
	}
}
