/*
 * Runs the main fleet screen, built around a tab strip. Five tab ids (1 to 5) have localized
 * titles and content objects. InitTagInfo keeps only the tabs that fit the player's fleet
 * membership, and InitTagList hands that filtered list to m_tagList. Activating a tab sends the
 * matching FleetDataManager request for its data. When the character's guild id field changes, the
 * tabs are rebuilt. When EVENT_FLEET_RANK_AWARD_FINISHED arrives, a reward popup for the player's
 * fleet rank bracket is opened.
 */
using UnityEngine;
using System.Collections.Generic;
using zenvodor.app.scene;

public class UIFleet2Main : UIBase
{
    public UIActivityTagList m_tagList;
    /// <summary>
    /// Group value passed through to the tag list.
    /// </summary>
    public int group = 0;

    private const uint FLEET_GAME = 1;
    private const uint FLEET_MANAGE = 2;
    private const uint FLEET_WORLD = 3;
    private const uint FLEET_RANK = 4;
    private const uint GAME_RANK = 5;

    /// <summary>
    /// Equals the number of titles added in Awake; m_contentList needs at least this many entries,
    /// since both are indexed by id - 1.
    /// </summary>
    private const uint TAG_MAX_COUNT = 5;

    private bool m_hasFleet;

    private List<string> m_tagTtitleList = new List<string>();
    public List<GameObject> m_contentList = new List<GameObject>();
    private List<UITagInfo> m_tagListInfo = new List<UITagInfo>();

    /// <summary>
    /// Compared with the tab ids 1 to 5 in InitTagInfo; while it is 0 no tab matches and selTag
    /// keeps its value.
    /// </summary>
    private int tagID = 0;
    /// <summary>
    /// Position in the filtered tab list, not a tab id. Example: without a fleet the visible tabs
    /// are 3, 4 and 5, so tagID 4 would give selTag 1.
    /// </summary>
    private int selTag = 0;

    void Awake()
    {
        m_tagTtitleList.Add(Localization.Get("CAR_TEAM_40"));
        m_tagTtitleList.Add(Localization.Get("CAR_TEAM_41"));
        m_tagTtitleList.Add(Localization.Get("CAR_TEAM_42"));
        m_tagTtitleList.Add(Localization.Get("CAR_TEAM_43"));
        m_tagTtitleList.Add(Localization.Get("CAR_TEAM_44"));
    }

    void Start()
    {
        SetTitle(Localization.Get("CAR_TEAM_39"));
        InitTagInfo();
        InitTagList();
    }

    private void OnEnable()
    {
        // The event id is the base field-change event plus the guild id field, so joining or
        // leaving a fleet rebuilds the tabs.
        RegistEvent((uint)GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)Webwsj.CharacterinfoField.CINFO_FIELD_GUILD_ID, OnUserChange);
        RegistEvent(GameEvent.EventFleet.EVENT_FLEET_RANK_AWARD_FINISHED, PopUpGetRankAward);
    }

    private void OnDisable()
    {
        UnRegistEvent((uint)GameEvent.WebEvent.EVENT_WEB_CHANGE_CHARINFOFIELD_FROM_SERVER + (uint)Webwsj.CharacterinfoField.CINFO_FIELD_GUILD_ID, OnUserChange);
        UnRegistEvent(GameEvent.EventFleet.EVENT_FLEET_RANK_AWARD_FINISHED, PopUpGetRankAward);
    }

    private void InitTagList()
    {
        m_tagList.m_tag_arr = m_tagListInfo;
        m_tagList.m_group = group;
        m_tagList.m_space = 390f;
        m_tagList.m_activationFun = OnActivation;
        m_tagList.ShowList();
        // Set after ShowList so the selection applies to the freshly built items.
        m_tagList.select = selTag;
    }

    private void InitTagInfo()
    {
        // Old tab items are hidden before the info list is rebuilt.
        m_tagList.HideList();
        m_tagListInfo.Clear();
        int j = 0;
        for (int i = 1; i <= TAG_MAX_COUNT; i++)
        {
            UITagInfo info = new UITagInfo();
            info.id = i;
            // Tab id i uses title i - 1 and content i - 1, so both lists must keep the id order.
            info.txt = m_tagTtitleList[i - 1];
            info.content = m_contentList[i - 1];
            if (CanAddTag((uint)info.id))
            {
                m_tagListInfo.Add(info);
                if (tagID == info.id)
                {
                    selTag = j;
                }
                j++;
            }
        }
    }

    private bool CanAddTag(uint id)
    {
        bool hasFleet = FleetDataManager.Instance.HasCarTeam;

        // In a member the tabs are game, manage and both rankings; outside a fleet they are world
        // and both rankings. The default branch sitting before GAME_RANK does not change the
        // matching.
        switch (id)
        {
            case FLEET_GAME:
            case FLEET_MANAGE:
                return hasFleet;
            case FLEET_WORLD:
                return !hasFleet;
            case FLEET_RANK:
                return true;
            default:
                return false;
            case GAME_RANK:
                return true;
        }
    }

    private object OnActivation(object arg)
    {
        UIActivityTagItem item = arg as UIActivityTagItem;
        if (item == null)
            return null;
        switch ((uint)item.tagID)
        {
            case FLEET_GAME:
                {
                    FleetDataManager.Instance.ReqMyFleetData(true);
                    break;
                }
            case FLEET_WORLD:
                {
                    HandleReqGlobalFleet();
                    break;
                }
            case FLEET_MANAGE:
                {
                    FleetDataManager.Instance.ReqFleetApplyList(0, 40, true, true);
                    break;
                }
            case FLEET_RANK:
                {
                    FleetDataManager.Instance.ReqFleetLvList(1, 100, true, true);
                    break;
                }
            case GAME_RANK:
                {
                    FleetDataManager.Instance.ReqFleetPointList(true, true);
                    break;
                }
        }
        return null;
    }

    private void UpdateTagList()
    {
        InitTagInfo();
        InitTagList();
    }

    private void HandleReqGlobalFleet()
    {
        FleetDataManager.Instance.ReqGlobalFleetList(true, true);
    }

    private void HandleReqChampionList()
    {
        // Requests the champion list if it was never fetched, or if at least championReqSpaceTime
        // has passed. Example: last fetch at 100 with spacing 60 skips the request at 150 and
        // sends it at 160.
        if (CarTeamDataManager.championOldDataTime == 0 || (float)TimeUtils.RealtimeSinceStartup - (float)CarTeamDataManager.championOldDataTime >= (float)CarTeamDataManager.championReqSpaceTime)
        {
            CarTeamDataManager.Instance.ReqCarTeamChampionRankList(true);
        }
    }

    private object OnClickComebackButtonInDrawAwardPanel( object arg )
    {
        return null;
    }

    private void OnClickReturn() {
        LogManager.Log("Return！");
        // Hides the screen by the fixed name "UIFleet2" rather than by this object's name.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIFleet2");
    }

    //event call back
    private object OnUserChange(object pSender)
    {
        UpdateTagList();

        return null;
    }

    private object PopUpGetRankAward(object pSender)
    {
        // The reward popup is chosen from the player's fleet rank against the team rank table.
        uint myrank = FleetMyData.Instance().rank;
        RankDataInfo targetrankinfo = DataConfigRank.Singleton().GetTargetRank(CompetitionType.TEAM_RANK, 1);
        uint NoZeroLimit = 0;
        // RankUInt holds the upper bounds of consecutive brackets, and NoZeroLimit tracks the
        // lower bound: 1 for the first bracket, then the previous bound plus 1. A limit of 0 means
        // open-ended. Example with {1,3,10,0}: rank 5 fails brackets 1 and 2-3 and matches 4-10
        // (index 2); rank 50 matches the open bracket 11+. Rank 0 matches nothing, so no popup
        // opens.
        for (int i = 0; i < targetrankinfo.RankUInt.Length; i++)
        {
            NoZeroLimit++;
            uint limit = targetrankinfo.RankUInt[i];
            if (myrank >= NoZeroLimit)
            {
                if (myrank <= limit || limit == 0)
                {
                    ShowUIInfo UIInfo = new ShowUIInfo();
                    UIInfo.UIName = "UIGetReward";
                    List<RewardElemInfo> rewardlist = new List<RewardElemInfo>();
                    RewardElemInfo rewardinfo = new RewardElemInfo();
                    rewardinfo.type = RewardType.ATTR;
                    rewardinfo.id = targetrankinfo.RewardType[i];
                    rewardinfo.value = targetrankinfo.RewardValue[i];
                    rewardlist.Add(rewardinfo);
                    UIInfo.pSender = rewardlist;
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, UIInfo);
                    // Only the first matching bracket's reward is shown.
                    break;
                }
            }
            // The next bracket's lower bound is derived from this bound when the loop increments
            // it.
            NoZeroLimit = targetrankinfo.RankUInt[i];
        }
        return null;
    }
}
