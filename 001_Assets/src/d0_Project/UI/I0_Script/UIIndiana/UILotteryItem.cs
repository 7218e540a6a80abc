/*
 * Shows one lottery reward slot. ShowInfo stores a config entry and fills the icon and label,
 * either from the item whose id is the numeric Icon or from the entry's reward description. A
 * click replays the child scale tween. When that tween finishes, it sends a show-UI event that
 * opens the item info box for the entry's rewardID, and OnDisable detaches that finish callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILotteryItem : Controller
{
	public UITexture m_icon;
	public UILabel m_txt;
	public UISprite  m_light;

	public  GameObject m_eff;
	public  GameObject m_selEff;

	private LotteryConfigInfo2 m_info;

	void Start()
	{

	}
	
	void Update()
	{
	
	}

	void OnDisable()
	{
		// Detaches the OpenItemInfo handler added in OnClickItem, so a tween finishing on a
		// disabled slot no longer opens the info box.
		TweenScale_Extern tweenscale=gameObject.GetComponentInChildren<TweenScale_Extern>();
		if(tweenscale!=null)
		EventDelegate.Remove (tweenscale.onFinished,OpenItemInfo);
	}

	public void ShowInfo(LotteryConfigInfo2 info)
	{
		m_info = info;
		if(m_info != null)
		{
			// An empty Icon or "0" means the slot shows the reward's own name and texture instead
			// of an item icon.
			if(!string.IsNullOrEmpty(m_info.Icon) && m_info.Icon != "0")
			{
				m_icon.mainTexture = ResourcesManager.Singleton().LoadIconItemTexture(m_info.Icon);
				m_icon.MakePixelPerfect();

				uint id;
				// The texture is assigned before this check, so a non-numeric Icon leaves the icon
				// set but the label unchanged.
				bool b = uint.TryParse(m_info.Icon, out id);
				if(b == false)
				{
					LogManager.LogError("[DataConfigLottery2]配置表错误,Icon必须为数字");
					return;
				}

				ItemConfigInfo item = DataConfigItem.Singleton().getItemConfigInfo(uint.Parse(m_info.Icon));
				if(item == null)
				{
					LogManager.LogError("[DataConfigItem]配置表错误,id = "+m_info.Icon);
					return;
				}
				m_txt.text = item.colorName;
			}
			else
			{
				RewardShowInfo m_rewarInfo = AwardHandle.GetRewardShowInfo(m_info.reward);
				if(m_rewarInfo != null)
				{
					m_txt.text = m_rewarInfo.Name;

					m_icon.mainTexture = m_rewarInfo.texture;

					// Item rewards of more than one unit append the count; for example, name "Gem"
					// with rewardValue 3 gives "Gem 3".
					if(m_info.reward.type == RewardType.ITEM && m_info.rewardValue > 1)
						m_txt.text +=" "+ m_info.rewardValue;
				}
			}
		}
	}

	public void OnClickItem()
	{
			TweenScale_Extern tweenscale=gameObject.GetComponentInChildren<TweenScale_Extern>();
		if(tweenscale!=null)
		{
			tweenscale.ResetToBeginning();
			tweenscale.enabled=true;
			tweenscale.PlayForward();
			// Set replaces the existing onFinished handlers, so repeated clicks leave OpenItemInfo
			// registered once.
			EventDelegate.Set (tweenscale.onFinished,OpenItemInfo);
		}
	}

	void OpenItemInfo()
	{
		if(m_info == null)
		{
			return ;
		}
		// The lookup uses rewardID rather than Icon, so the box describes the reward item even
		// when the shown icon came from Icon.
		ItemConfigInfo item = DataConfigItem.Singleton().getItemConfigInfo(m_info.rewardID);
		if(item != null)
		{
			ShowUIInfo showInfo = new ShowUIInfo(); 
			showInfo.UIName = "UIItemInfoBox";
			showInfo.pSender = item;
			SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
		}
	}
}
