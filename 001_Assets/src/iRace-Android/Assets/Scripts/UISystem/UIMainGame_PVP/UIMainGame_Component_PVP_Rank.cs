/*
 * When a level of main type 7 finishes initializing, creates one rank item for each opponent car.
 * Each item is parented under this transform and starts from mInitTargetNode's local position.
 * InitTargetRank casts the current level to GameSceneMainPVP, and that cast throws for any other
 * level type. The items are stored in mItemList and then position themselves from the live
 * rankings.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMainGame_Component_PVP_Rank : Controller {

	public GameObject m_PVPRankItemPrefab;

	public Transform mSmallMap;

	public Vector3 mSmallMapPVPPos;

	private List<UIMainGame_Component_PVP_Rank_Item> mItemList = new List<UIMainGame_Component_PVP_Rank_Item>();

	public Transform mInitTargetNode;

	void OnEnable()
	{
		RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH,OnHandleInitLevelFinish);
	}
	
	void OnDisable()
	{
		UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH,OnHandleInitLevelFinish);
	}
	
	object OnHandleInitLevelFinish(object pSender)
	{
		if(GameSceneManager.Singleton().mCurrentLevel.m_MainType == 7)
		{
			InitPVPRank();
		}
		return null;
	}

	public void InitPVPRank(){
		InitTargetRank();
	}

	private void InitTargetRank(){
		GameSceneMainPVP mMainGame = (GameSceneMainPVP)GameSceneManager.Singleton().mCurrentLevel;
		for(int i = 0 ; i <mMainGame.m_GameCarList.Count;i++)
		{
			// The player's own car gets no item, so N cars produce N - 1 rows.
			if(mMainGame.m_GameCarList[i] != mMainGame.m_GameCarPlayer)
			{
				GameObject m_PVPRankItemGo = (Instantiate(m_PVPRankItemPrefab) as GameObject);
				UIMainGame_Component_PVP_Rank_Item itemForTarget = m_PVPRankItemGo.GetComponent<UIMainGame_Component_PVP_Rank_Item>();
				OtherTool.FixTransformParent(transform,itemForTarget.transform);
				itemForTarget.InitWithTarget(mMainGame.m_GameCarPlayer,mMainGame.m_GameCarList[i],mInitTargetNode.localPosition);
				mItemList.Add(itemForTarget);
			}
		}
	}

	private void InitSmallMapPos()
	{
		mSmallMap.localPosition = mSmallMapPVPPos;
	}
}
