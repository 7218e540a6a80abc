/*
 * Builds the activity window's side tab list. Start gathers the unfinished activities from the
 * activity config, hands them to UIActivityTagList, and then sets each tab's reward dot and icon.
 * The ACT_UPDATE event, registered while the window is enabled, refreshes those dots. ShowUI can
 * preselect a tab by activity id before Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIActivity : UIBase
{
	public UIActivityTagList m_tagList;
	/// <summary>
	/// Content panels indexed by activity id minus 1, so config ids are treated as 1-based.
	/// </summary>
	public List<GameObject> m_contentList=new List<GameObject>();
	public int group;

	private List<UITagInfo> m_tagListInfo = new List<UITagInfo>();

	/// <summary>
	/// Activity id requested through ShowUI. It is read only in InitTagInfo during Start.
	/// </summary>
	private int tagID=0;
	/// <summary>
	/// Position of the selected tab among the visible tabs, not an activity id.
	/// </summary>
	private int selTag=0;

	void Start()
	{
		ActivityDataManager.isOpened=true;
		ActivityDataManager.Instance.uppop_tagID=0;
		SetTitle(Localization.Get("TITLE_1"));

		//加载Tag信息
		InitTagInfo();
		InitTagList();

		UpdateTagFlag();
	}

	void OnEnable()
	{
		RegistEvent(GameEvent.EventActivity.ACT_UPDATE,OnHandleActUpdate);
	}

	void OnDisable()
	{
		UnRegistEvent(GameEvent.EventActivity.ACT_UPDATE,OnHandleActUpdate);
	}

	/// <summary>
	/// Only an int sender is taken as a tab id. Because Start reads tagID, setting it after Start
	/// does not change the selection.
	/// </summary>
	public override void ShowUI(object pSender)
	{
		if(pSender is int)
		{
			tagID=(int)pSender;
		}
	}

	/// <summary>
	/// Walks the config in order and adds a tab for each unfinished activity. The loop stops once
	/// the config index reaches the number of content panels.
	/// </summary>
	private void InitTagInfo()
	{
		int count=DataConfigActivity.Singleton().m_InfoList.Count;
		int flag=0;
		for(int i=0;i<count;i++)
		{
			ActivityConfigInfo config=DataConfigActivity.Singleton().GetInfoByIndex(i);
			if(config==null)continue;
			if(i>=m_contentList.Count)break;

			UITagInfo t_info=new UITagInfo();
			t_info.id=(int)config.id;
			t_info.txt=config.name;
			t_info.content=m_contentList[(int)config.id-1];
            
			if(!IsFinishedActivity(t_info.id))
			{
				m_tagListInfo.Add(t_info);
				//设置默认高亮
				if(tagID==t_info.id) selTag=flag;
				// flag counts only the visible tabs. For example, with ids 1, 2, 3, where id 1 is
				// finished and tagID is 3, selTag becomes 1.
				flag++;
			}

		}
	}

	private void InitTagList()
	{
		m_tagList.m_tag_arr=m_tagListInfo;
		m_tagList.m_group=group;
		m_tagList.m_space=390f;
		m_tagList.ShowList();
		// The selection is assigned after ShowList has built the items.
		m_tagList.select=selTag;
	}

	private bool IsFinishedActivity(int id)
	{
		switch((uint)id)
		{
		case EventConst.Const.CHARGE_MONEY:
			return ActivityDataManager.Instance.GetRechargeFinished();
		case EventConst.Const.GOO_CAR:
			return ActivityDataManager.Instance.GetGoodCarFinished();
		case EventConst.Const.GOLD:
			return ActivityDataManager.Instance.GetGoldFinished();
		case EventConst.Const.SIGN_AWARD:
			return ActivityDataManager.Instance.GetSignAwardFinished();			
		case EventConst.Const.COLORFUL_CARD:
			return ActivityDataManager.Instance.GetColorfulCardFinished();
		case EventConst.Const.LIMITED_BUYING:
			return ActivityDataManager.Instance.GetLimitedBuyingFinished();
		case EventConst.Const.ACTIVE:
			return ActivityDataManager.Instance.GetActiveFinished();
        case EventConst.Const.ACTIVATION_CODE:
            return ActivityDataManager.Instance.GetCodeFinished();
        case EventConst.Const.CARD_EVALUATION:
            return ActivityDataManager.Instance.GetRefitFinished();
		}
        // Ids without a case count as finished, so their tabs are never shown.
        return true;
	}

	/// <summary>
	/// Matches the config order against the visible tabs. flag advances only on a match, which
	/// relies on m_tag_arr keeping the config order produced by InitTagInfo. m_tagDic is keyed by
	/// visible position.
	/// </summary>
	private void UpdateTagFlag()
	{
		int count=DataConfigActivity.Singleton().m_InfoList.Count;
		int flag=0;
		for(int i=0;i<count;i++)
		{
			ActivityConfigInfo config=DataConfigActivity.Singleton().GetInfoByIndex(i);
			if(flag>=m_tagList.m_tag_arr.Count)break;

			if(config.id==m_tagList.m_tag_arr[flag].id)
			{
				//子活动检查是否有红点
				UIActivityTagItem item=m_tagList.m_tagDic[flag];
				if(item!=null)
				{
					// The reward dot is shown when the data manager reports a pending reward for
					// this activity.
					bool isFound=ActivityDataManager.Instance.HasReward(config.id);
					item.m_flag.gameObject.SetActive(isFound);
					item.m_icon.gameObject.SetActive(true);
					//设置图像
					item.m_icon.mainTexture=ResourcesManager.Singleton().LoadTagTextureInResources("act_"+config.id);						
					item.m_icon.MakePixelPerfect();
				}
				flag++;
			}
		}
	}
	/// <summary>
	/// Hides the window and then broadcasts CLOSE_ACTIVITY with no payload.
	/// </summary>
	public void OnClickExit()
	{
		LogManager.Log("Return！");
		SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIActivity");
		SendEvent(GameEvent.EventActivity.CLOSE_ACTIVITY,null);
	}

    object OnHandleActUpdate(object pSender)
	{
		UpdateTagFlag();
		return null;
	}
}
