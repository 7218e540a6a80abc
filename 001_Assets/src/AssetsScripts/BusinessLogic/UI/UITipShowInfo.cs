/*
 * Parameter set for a small tip dialog. The constructor sets the title, message, button hints,
 * delegate, callback, user info and two flags, while tag, depth, pivot and font size keep their
 * field defaults and can be changed after construction. The callback receives the clicked button's
 * index and the stored user info.
 */
using UnityEngine;

/// <summary>
/// UITipShowInfo, 小提示的参数集合.
/// </summary>
public class UITipShowInfo
{
	public UITipShowInfo (    
		string vTiltle = "Title",
		string vMessage = "Message",
		string[] vHintArray = null, 
		object vDelegate = null,
		TipButtonClickCallBack vCallBack = null,
		object vUserInfo = null,
		bool vEnableBackgroundMessage = true,
		bool vEnableDefaultAudio = true
	)
	{
		m_Title = vTiltle;
		m_Message = vMessage;
		m_HintArray = vHintArray;
		m_Delegate = vDelegate;
		m_CallBack = vCallBack;
		m_UserInfo = vUserInfo;
		m_EnableBackgroundMessage = vEnableBackgroundMessage;
		m_EnableDefaultAudio = vEnableDefaultAudio;
	}

	public enum MsgBoxIndex { MBI_Ok }
	public enum UITIP_TAG { UITIP_TAG_LOGIN = 1 }

	/// <summary>
	/// Builds a new array on each read, holding the localized UITIP_OK text at index 0, the value
	/// of MBI_Ok.
	/// </summary>
	public static string[] DefaultS { get { return new string[] { Localization.Get("UITIP_OK") }; } }

	public int m_Tag = -1;
	public string m_Title;
	public string m_Message;
	public string[] m_HintArray;
	
	public object m_Delegate;
	public object m_UserInfo;
	public int m_Depth = 42;
	public UIWidget.Pivot m_Pivot = UIWidget.Pivot.Center;
	public int m_FontSize = 55;
	public TipButtonClickCallBack m_CallBack;
	public delegate void TipButtonClickCallBack(int vIndex, object vUserInfo);
	
	public bool m_EnableBackgroundMessage;
	public bool m_EnableDefaultAudio;
}
/// <summary>
/// UITipButtonType, 小提示按钮要显示的先关背景.
/// </summary>
public class UITipButtonType{
	/// <summary>
	/// Button background prefixes, chosen by whether the button has an action.
	/// </summary>
	public static string S_NoAction = "UI_Common_Button_2-";
	public static string S_WithAction = "UI_Common_Button_4-";
}

/// <summary>
/// UITipButtonFontColor, 小提示按钮字体颜色.
/// </summary>
public class UITipButtonFontColor {
	/// <summary>
	/// NGUI color markup for button text, chosen the same way.
	/// </summary>
	public static string S_NoAction = "[ffffff]";
	public static string S_WithAction = "[780f00]";
}
