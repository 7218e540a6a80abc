/*
 * Shows the reward screen for one classic race: the player's total score in that race, the coin
 * reward that score earns, and a table of score bands with the player's band marked. ShowUI stores
 * the RaceDataInfo sender, and Start reads it to fill the labels through InitControl and
 * InitRankRewardInfo, so ShowUI must run before Start. A claim goes from the button to a
 * confirmation tip, whose confirm button calls GetRewardTip to send the request. The server reply
 * reaches OnHandleGetRewardResult through the event registered in OnEnable. HadGotReward reads
 * whether the reward was already claimed from a per-race bit in the user info.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;

public class UIClassicRaceGetReward : UIBase
{
    public UILabel scoreLabel;

    public UILabel rewardLabel;

    public UILabel buttonLabel;

    public UIButton GetButton;

    public UILabel raceNameLabel;

    public UIGrid uiGrid;

    public Object itemPrefab;

    private bool canRefresh = false;

    /// <summary>
    /// Sub-total score for this race type, loaded in InitControl and read by the rank table and by
    /// the claim thresholds.
    /// </summary>
    private uint currentTotalScore;

    /// <summary>
    /// Reward amount for currentTotalScore, substituted into the claim tip text.
    /// </summary>
    private uint currentReward;

    /// <summary>
    /// Set by ShowUI and read by almost every method here, so it must be non-null before Start
    /// runs.
    /// </summary>
    private RaceDataInfo currentRaceData;

    private DataConfigRank rankConfig = null;

    private DataUserInstance m_Instance;

    /// <summary>
    /// Score bands with their rewards for this race type, replaced in Start from the rank config.
    /// </summary>
    private List<RankDataInfo> ranksRwardInfo = new List<RankDataInfo>();

    private void Start()
    {
        m_Instance = DataUserManager.Singleton().GetUserInstance();

        SetTitle(currentRaceData.Name);

        raceNameLabel.text = currentRaceData.Name + "奖励";

        // The rank config singleton is fetched only if the field is still null.
        if (rankConfig == null)
        {
            rankConfig = DataConfigRank.Singleton();
        }

        ranksRwardInfo = rankConfig.GetTargetRanks(CompetitionType.CT_CLASSICAL, currentRaceData.RaceType);

        // InitControl must run before InitRankRewardInfo, because the table marks the band that
        // contains the currentTotalScore InitControl loads.
        InitControl();

        InitRankRewardInfo();

        // Already-claimed races get no click handler and a disabled button labelled as claimed, so
        // no request can start from this screen.
        if (!HadGotReward())
        {
            UIEventListener.Get(GetButton.gameObject).onClick = GetRewardButton;
        }
        else
        {
            buttonLabel.text = "已领取";

            GetButton.SetEnable(false);
        }
    }

    private void Update()
    {
    }

    private void OnEnable()
    {
        // Registered on enable and removed on disable, so a claim reply only updates this screen
        // while it is active.
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CLASSIACL_MODEL_REWARD, new RegistFunction(OnHandleGetRewardResult));

    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_CLASSIACL_MODEL_REWARD, new RegistFunction(OnHandleGetRewardResult));
    }

    public override void ShowUI(object pSender)
    {
        currentRaceData = (RaceDataInfo)pSender;
    }

    private void InitControl()
    {
        // The race type is cast to uint as the lookup key, and the reward lookup below uses the
        // same key.
        currentTotalScore = m_Instance.GetClassicSubTotalScore(CompetitionType.CT_CLASSICAL, (uint)currentRaceData.RaceType);
        
        scoreLabel.text = currentTotalScore.ToString();

        currentReward = rankConfig.GetRewardByScore(CompetitionType.CT_CLASSICAL, (uint)currentRaceData.RaceType,
                                                                                      currentTotalScore);
        
        rewardLabel.text = currentReward.ToString();


    }

    private void InitRankRewardInfo()
    {
        // With no bands for this race type, the method returns early and the grid keeps whatever
        // children it already has.
        if (ranksRwardInfo == null || ranksRwardInfo.Count == 0)
        {
            return;
        }

        // Children are destroyed from last to first so that removing one does not shift the
        // indices still to visit. DestroyImmediate clears them before new rows are parented to the
        // same grid.
        for (int i = uiGrid.transform.childCount - 1; i >= 0; i--)
        {

            DestroyImmediate(uiGrid.transform.GetChild(i).gameObject);

        }
        GameObject obj;
        string str = string.Empty;
        bool hasFindRank = false;
        for (int i = 0; i < ranksRwardInfo.Count; ++i)
        {
            obj = CreateNewItem(i);
            hasFindRank = false;
            // A one-value band matches only that exact score. A two-value band matches
            // inclusively, e.g. RankUInt {10, 20} shows "10-20" and marks the row for any score
            // from 10 to 20. Bands of other lengths keep the prefab's label and are never marked.
            if (ranksRwardInfo[i].RankUInt.Length == 1)
            {
                obj.transform.FindChild("RankLabel").GetComponent<UILabel>().text = ranksRwardInfo[i].RankUInt[0].ToString();
                if (currentTotalScore == ranksRwardInfo[i].RankUInt[0])
                {
                    hasFindRank = true;
                }
            }
            else if (ranksRwardInfo[i].RankUInt.Length == 2)
            {
                obj.transform.FindChild("RankLabel").GetComponent<UILabel>().text = ranksRwardInfo[i].RankUInt[0].ToString() + "-" +
                                                                                    ranksRwardInfo[i].RankUInt[1].ToString();
                if (currentTotalScore >= ranksRwardInfo[i].RankUInt[0] && currentTotalScore <= ranksRwardInfo[i].RankUInt[1])
                {
                    hasFindRank = true;
                }
            }

            // Only the first reward value is shown, followed by a coin suffix.
            obj.transform.FindChild("RewardLabel").GetComponent<UILabel>().text = ranksRwardInfo[i].RewardValue[0].ToString() + " 金币";
            // The marker is set explicitly in both branches, so each row's state depends only on
            // this comparison and not on the prefab default.
            if (hasFindRank)
            {
                obj.transform.FindChild("CurrentRankSprite").gameObject.SetActive(true);
            }
            else
            {
                obj.transform.FindChild("CurrentRankSprite").gameObject.SetActive(false);
            }
            
        }

        // Lays out the newly parented rows once all of them exist.
        uiGrid.Reposition();
    }

    private void OnClickReturn()
    {

        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIClassicGetReward");
    }

    /// <summary>
    /// 按钮点击事件，尝试获取奖励
    /// </summary>
    /// <param name="arg"></param>
    private void GetRewardButton(GameObject arg)
    {
        // Re-checks the claimed bit at click time, because the handler was attached when the
        // screen opened.
        if (HadGotReward())
        {
            return;
        }
        // Scores under 6 only show an informational tip with no callback, so no request is sent.
        if (currentTotalScore < 6)
        {

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("RACE_CLASSIC_NOTENOUGHSCORE", true),
                                                          new string[1] { Localization.Get("UITIP_SUBMIT",true) }));


            return;
        }
        else if (currentTotalScore == 36)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("RACE_CLASSIC_BESTSCORETIP", true),
                                               new string[1] { Localization.Get("UITIP_SUBMIT",true) }, null, GetRewardTip));
            
        }
        else
        {
            string tipInfo = Localization.Get("RACE_CLASSIC_SCOREREWARD", true);
            // {0} in the localized text is replaced with the reward amount, e.g. a reward of 500
            // puts 500 in the message.
            tipInfo = tipInfo.Replace("{0}",currentReward.ToString());

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), tipInfo,
                                              new string[1] { Localization.Get("UITIP_SUBMIT",true) }, null, GetRewardTip));
        }
    }

    private object OnHandleGetRewardResult(object pSender)
    {
        RepClassicalModelReward repReward = pSender as RepClassicalModelReward;

        // Only is_success == 1 counts as success. Any other value shows the failure tip and leaves
        // the button enabled, so the player can try again.
        if (repReward.is_success == 1)
        {
            LogManager.Log("奖励领取成功！");

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("RACE_CLASSIC_GETREWARDSUCCESS", true),
                                                                              new string[1] { Localization.Get("UITIP_SUBMIT",true) }));

            buttonLabel.text = "已领取";

            GetButton.SetEnable(false);
        }
        else
        {
            LogManager.Log("奖励领取失败！");

            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("RACE_CLASSIC_GETREWARDFAIL", true),
                                                                              new string[1] { Localization.Get("UITIP_SUBMIT",true) }));
        }

        return null;
    }

    private void GetRewardTip(int index, object arg)
    {
        // Index 0 is the tip's only button; any other index sends nothing.
        if (index == 0)
        {
            ReqClassicalItegralReward reqGetReward = new ReqClassicalItegralReward();
            // The race type travels in the request as a byte.
            reqGetReward.instance_rule_type = (byte)currentRaceData.RaceType;
            SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CLASSICAL_INTEGRAL_REWARD, reqGetReward);
            canRefresh = true;
        }
    }

    private bool HadGotReward()
    {
        // Maps the race type to a bit: short 0, medium 1, long 2, final 3, and any other type
        // keeps bit 0. E.g. medium gives mask 2, and a stored value of 6 (binary 110) has that bit
        // set, so the reward counts as claimed.
        int findPosition = 0;
        switch((InstanceRuleType)currentRaceData.RaceType)
        {
            case InstanceRuleType.IRT_CLASSICAL_SHORT:
                findPosition = 0;
                break;
            case InstanceRuleType.IRT_CLASSICAL_MEDIUM:
                findPosition = 1;
                break;
            case InstanceRuleType.IRT_CLASSICAL_LONG:
                findPosition = 2;
                break;
            case InstanceRuleType.IRT_CLASSICAL_FINAL:
                findPosition = 3;
                break;
            default:
                break;
        }
        int integralCheck = 1 << findPosition; 
        int m_hasExchangeClassicalIntegral = DataUserManager.Singleton().GetUserInfo().hasExchangeClassicalIntegral;

        bool hadExchange = (m_hasExchangeClassicalIntegral & integralCheck) != 0;

        LogManager.Log("是否已经领取：" + hadExchange);

        return hadExchange;
    }

    /// <summary>
    /// Instantiates a row under the grid, copies the grid's layer, resets local position and scale,
    /// and names the row by its index. Returns null when no prefab is assigned.
    /// </summary>
    private GameObject CreateNewItem(int itemID)
    {
        if (itemPrefab == null)
        {
            Debug.LogError("Waring:NO Item Prefab!");
            return null;
        }

        GameObject newObject = (GameObject)Instantiate(itemPrefab);

        newObject.transform.parent = uiGrid.transform;
        NGUITools.SetLayer(newObject, uiGrid.gameObject.layer);
        newObject.transform.localPosition = Vector3.zero;
        newObject.transform.localScale = Vector3.one;

        newObject.name = itemID.ToString();

        return newObject;
    }

}
