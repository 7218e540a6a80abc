/*
 * Fills one row of the drift challenge list with its entry fee, cost icon and reward. While
 * enabled, it updates its distance label from each range-list reply it receives. ShowRaceInfo must
 * run first, since it stores the row index that is matched against each reply entry's idx.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;

public class UIRaceDetailInfo : Controller
{
    public UITexture m_Texture;

    public UISprite m_CostIcon;

    public UILabel m_DisLabel;

    public UILabel m_FeeLabel;

    public UILabel m_RewardLabel;

    private int m_Index;
    
	// Use this for initialization
	private void Start () 
    {
	
	}

    private void OnEnable()
    {
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHALLENGE_RANGE_LIST, new RegistFunction(OnHandleRepChallengeRangeInfo));
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CHALLENGE_RANGE_LIST, new RegistFunction(OnHandleRepChallengeRangeInfo));
    }

    public void ShowRaceInfo(int index, ClientCompetitionEle ele, LevelDataInfo level)
    {
        m_Index = index;

        //获取奖励显示
        List<InstanceRewardConfigInfo> rewardInfos = DataConfigInstanceReward.Singleton().GetRewardConfigInfo((uint)level.MainType, (uint)(m_Index + 1));

        if (rewardInfos.Count == 0)
        {
            LogManager.LogError("没有获取到相应的奖励信息！");
            return;
        }

        // Cost id 3 shows the diamond icon and 4 the gold icon; other ids keep the prefab's
        // sprite.
        switch(rewardInfos[0].CostID)
        {
            case 3:
                m_CostIcon.spriteName = "UI_Common_Icon_Diamond";
                break;
            case 4:
                m_CostIcon.spriteName = "UI_Common_Icon_Gold_1";
                break;
        }

        // The fee is CostValue[0] times CostValue[1] to the power of the play count. Above 100000
        // it is shown in units of ten thousand.
        float num = Mathf.Pow(rewardInfos[0].CostValue[1], ele.times) * rewardInfos[0].CostValue[0];

        if(num > 100000)
        {
            m_FeeLabel.text = (num/10000).ToString() + "万";
        }
        else
        {
            m_FeeLabel.text = num.ToString();
        }
        
        // The logged fee uses the level's own entry fee values, with the same formula the
        // challenge screen charges with.
        LogManager.Log("Index:" + index + " Times:" + ele.times + " Fee:" + (Mathf.Pow(level.EntryFee_Value[1], ele.times) * level.EntryFee_Value[0]).ToString());

        RewardShowInfo rewardInfo = AwardHandle.GetRewardShowInfo(rewardInfos[0].rewards[0]);

        if (null != rewardInfo)
        {
            m_Texture.mainTexture = rewardInfo.texture;
            m_RewardLabel.text = rewardInfo.Name;
        }
    }

    private object OnHandleRepChallengeRangeInfo(object pSender)
    {
        RepChallengeRangeList repElems = pSender as RepChallengeRangeList;

        int dis = GetChallengeDistance(m_Index, repElems.elems);

        if (dis != -1)
        {
            // Uses integer division, so a range of 12345 shows as 123. Rows with no matching idx
            // keep their current label.
            m_DisLabel.text = dis/100 + " 米";
        }

        return null;
    }

    private int GetChallengeDistance(int index, RangeEle[] elems)
    {
        for (int i = 0; i < elems.Length; i++)
        {
            if (null == elems[i]) continue;

            if (elems[i].idx == index)
            {
                return (int)elems[i].range;
            }
        }

        return -1;
    }
}
