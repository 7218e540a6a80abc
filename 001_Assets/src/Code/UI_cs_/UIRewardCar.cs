using UnityEngine;

public class UIRewardCar : UIBase 
{
	public GameObject m_CloseButton;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_CloseButton).onClick = OnClickCloseButton;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnClickCloseButton(GameObject arg)
	{
		SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIRewardCar");
		SendEvent(GameEvent.EventRewardCar.CLOSE_REWARDCAR, null);
		
	}
}
