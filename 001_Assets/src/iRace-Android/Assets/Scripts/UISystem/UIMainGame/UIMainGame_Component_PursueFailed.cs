/*
 * Return button for the failed pursue screen: clicking sends a transfer request, and when the
 * enter-scene reply arrives the handler picks a menu UI from the current level and then
 * initializes a fixed level. Replies that arrive during a relogin are ignored, so neither event is
 * sent.
 */
using UnityEngine;

public class UIMainGame_Component_PursueFailed : Controller {

	void Start()
	{
		audio.Play();
	}

	void OnEnable()
	{
		RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE,OnHandleEnterScene);
	}

	void OnDisable()
	{
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE,OnHandleEnterScene);
	}

	public void ClickReturn()
	{
		zenvodor.protocol.c2ss.ReqTransfer mReq = new zenvodor.protocol.c2ss.ReqTransfer();
		SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_TRANSFER,mReq);
	}

	object OnHandleEnterScene(object pSender)
	{
		bool IsRelogin = NetReLoginFlow.Singleton().GetIsRelogin();
		if(IsRelogin)
		{
			return null;
		}
		ShowUIInfo mShowInfo = new ShowUIInfo();
		// When there is no current level, the main interface is shown with no argument.
		if(GameSceneManager.Singleton().mCurrentLevel == null)
		{
			mShowInfo.UIName = "UIMainInterface";
			mShowInfo.pSender = null;
		}
		else if(GameSceneManager.Singleton().mCurrentLevel.m_MainType == 11)
		{
			mShowInfo.UIName = "UICrazyMenRankInterface";
			// For main type 11, the rule subtype maps to an index from 0 to 3; for example,
			// Mad_Drift gives 1. Unknown subtypes fall back to 0.
			switch ((EGameRuleType)((int)GameSceneManager.Singleton().mCurrentLevel.m_SubType)) 
			{
				case EGameRuleType.Mad_Race:
					mShowInfo.pSender = 0;
					break;
				case EGameRuleType.Mad_Drift:
					mShowInfo.pSender = 1;
					break;
				case EGameRuleType.Mad_Shoot:
					mShowInfo.pSender = 2;
					break;
				case EGameRuleType.Mad_Pursue:
					mShowInfo.pSender = 3;
					break;
				default:
					mShowInfo.pSender = 0;
					break;
			}
		}
		else
		{
			mShowInfo.UIName = "UIClassicRacingStartInterface";
			mShowInfo.pSender = GameSceneManager.Singleton().mCurrentLevel.m_ID;
		}
		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,mShowInfo);
		// The level init always follows the show-UI event, with the same values whichever branch
		// ran.
		DataLevelSendInfo m_Info = new DataLevelSendInfo();
		m_Info.ID = 1000;
		m_Info.MainType = 12;
		m_Info.SubType = 0;
		m_Info.MapPrefab = "Scene_0_1";
		SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL,m_Info);
		return null;
	}
}
