// Stand-in for NGUI's UIInput: keeps the typed text (shown on its label); setting value fires onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public UILabel label;
	public int characterLimit = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	protected string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
			if (mValue == v) return;
			mValue = v;
			if (label != null) label.text = v;
			UIInput last = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = last;
		}
	}

	public string text { get { return value; } set { this.value = value; } }
}
