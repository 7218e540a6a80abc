/*
 * Base class for screens: it tracks whether a screen is shown and routes NGUI button clicks to
 * handlers registered by ButtonID. InitButtonMessage points every UIButtonMessage under a root at
 * this object with the shared function name, so a click reaches ClickButton, which looks up the
 * button's ButtonID in m_ButtonFunctionList. HideUI deactivates and destroys the object, so
 * UIManager builds a new instance the next time the screen is shown.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIBase, 所有界面的基类. 界面由 UIManager 按名字显示 (ShowUI) 和隐藏 (HideUI, 隐藏的界面被销毁);
/// 界面里带 ButtonID 的 UIButtonMessage 点击时调用按 ButtonID 注册的函数.
/// </summary>
public abstract class UIBase : Controller
{
	public TitlePanelControl m_TitlePanelControl;
	public UIProperty m_Property = new UIProperty();

	private bool m_IsHide = true;
	private Dictionary<string, RegistFunction> m_ButtonFunctionList = new Dictionary<string, RegistFunction>();

	public bool IsHide
	{
		get { return m_IsHide; }
	}

	public virtual void ShowUI(object pSender)
	{
		m_IsHide = false;
		gameObject.SetActive(true);
	}

	public virtual void HideUI(string Name)
	{
		m_IsHide = true;
		gameObject.SetActive(false);
		// 隐藏即销毁: 再显示的界面是新的, 它的 Awake 和 Start 再运行
		Destroy(gameObject);
	}

	public void SetTitle(string vTitle)
	{
		if (m_TitlePanelControl != null)
		{
			m_TitlePanelControl.OnReceiveMsgSetText(vTitle);
		}
	}

	/// <summary>
	/// 让 vRoot 下所有的 UIButtonMessage 点击时通知本界面 (ClickButton).
	/// </summary>
	public void InitButtonMessage(Transform vRoot)
	{
		foreach (UIButtonMessage tMessage in vRoot.GetComponentsInChildren<UIButtonMessage>(true))
		{
			tMessage.target = gameObject;
			tMessage.functionName = GlobalConst.UIBUTTONEVENT_FUNCTIONNAME;
		}
	}

	public void RegistFunctionWithButtonID(string vButtonID, RegistFunction vFunction)
	{
		// The indexer replaces an earlier function registered under the same ButtonID, so only one
		// handler per ID is kept.
		m_ButtonFunctionList[vButtonID] = vFunction;
		if (gameObject.isPlaceholder && FindButtonMessage(vButtonID) == null)
		{
			// 按钮在缺失的预制里: 占位界面按 ButtonID 生成它.
			UIButtonMessage tMessage = transform.Find(vButtonID).gameObject.GetComponent<UIButtonMessage>();
			tMessage.ButtonID = vButtonID;
			tMessage.target = gameObject;
			tMessage.functionName = GlobalConst.UIBUTTONEVENT_FUNCTIONNAME;
		}
	}

	public void UnRegistFunctionWithButtonID(string vButtonID, RegistFunction vFunction)
	{
		RegistFunction tFunction;
		// Removes the entry only when it still holds this same delegate, so an unregister from an
		// older handler leaves a newer one under that ID in place.
		if (m_ButtonFunctionList.TryGetValue(vButtonID, out tFunction) && tFunction == vFunction)
		{
			m_ButtonFunctionList.Remove(vButtonID);
		}
	}

	/// <summary>
	/// UIButtonMessage 的点击 (GlobalConst.UIBUTTONEVENT_FUNCTIONNAME): 调用按它的 ButtonID 注册的函数.
	/// </summary>
	void ClickButton(GameObject vButton)
	{
		UIButtonMessage tMessage = vButton.GetComponent<UIButtonMessage>();
		RegistFunction tFunction;
		// Clicks on buttons with no ButtonID, or with an ID that has no registered function, are
		// ignored.
		if (tMessage != null && tMessage.ButtonID != null && m_ButtonFunctionList.TryGetValue(tMessage.ButtonID, out tFunction))
		{
			tFunction(vButton);
		}
	}

	private UIButtonMessage FindButtonMessage(string vButtonID)
	{
		foreach (UIButtonMessage tMessage in GetComponentsInChildren<UIButtonMessage>(true))
		{
			if (tMessage.ButtonID == vButtonID)
				return tMessage;
		}
		return null;
	}

	/// <summary>
	/// 面板从 vFromPos 滑入到它现在的位置.
	/// </summary>
	public void UISlideIn(GameObject vPanel, Vector3 vFromPos)
	{
		// The end point is the panel's current local position. For example, a panel at (0,0,0)
		// with vFromPos (-800,0,0) slides in from the left over 0.3 s.
		Vector3 tToPos = vPanel.transform.localPosition;
		vPanel.SetActive(true);
		TweenPosition tTween = vPanel.GetComponent<TweenPosition>();
		if (tTween == null)
			tTween = vPanel.AddComponent<TweenPosition>();
		tTween.from = vFromPos;
		tTween.to = tToPos;
		tTween.duration = 0.3f;
		// The reset comes before PlayForward so that a reused tween starts again from vFromPos and
		// not from where it last stopped.
		tTween.ResetToBeginning();
		tTween.PlayForward();
	}
}
