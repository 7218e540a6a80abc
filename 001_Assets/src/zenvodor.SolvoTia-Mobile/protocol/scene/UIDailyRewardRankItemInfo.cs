/*
 * Fills one row of a daily-reward ranking list from a RankItemInfo, showing rank, score, name,
 * portrait, six extra score values, an alternating background and a highlight for the current
 * user's row. ShowRankInfo stores the row's player index, and the click handler and both event
 * handlers later read that stored index. The handlers are registered only while the row is
 * enabled, so a name or portrait that arrives later can update an already visible row.
 */
using UnityEngine;

public class UIDailyRewardRankItemInfo : Controller
{

    public UILabel playerNameLabel;	//玩家昵称
    public UILabel scoreLabel;	//玩家积分
    public UILabel rankLabel;	//玩家排名
    public UITexture iconTexture;//玩家头像
    public GameObject bgSprite_1;
    public GameObject bgSprite_2;
    public GameObject selectedSprite;


    public UILabel scoreLabel_1;
    public UILabel scoreLabel_2;
    public UILabel scoreLabel_3;
    public UILabel scoreLabel_4;
    public UILabel scoreLabel_5;
    public UILabel scoreLabel_6;

    /// <summary>
    /// Set by ShowRankInfo; until then the click and event handlers work with the default index.
    /// </summary>
    uint playerIdx;
    string playerName;
    void Start()
    {
    }

    void Update()
    {
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    public void ShowRankInfo(RankItemInfo rankItem, int index)
    {
        if (rankItem == null)
        {
            return;
        }
        playerIdx = rankItem.char_idx;
        // The portrait may not be loaded yet; when null the old texture stays and
        // OnHandleLoadedPortrait can fill it in later.
        Texture2D temPort = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(playerIdx);
        if (temPort != null)
        {
            iconTexture.mainTextureUnconvertedMaterial = temPort;
        }
        rankLabel.text = rankItem.ranking.ToString();
        scoreLabel.text = rankItem.score.ToString();

        // An empty name from the rank item falls back to a lookup by char_idx, the same lookup the
        // name-received handler repeats.
        if (string.IsNullOrEmpty(rankItem.name))
        {
            playerName = DataConfigPlayer.Singleton().GetPlayerName(rankItem.char_idx);
        }
        else
        {
            playerName = rankItem.name;
        }
        playerNameLabel.text = playerName;
        // Stripes the list, e.g. rows 0 and 2 show bgSprite_1 while rows 1 and 3 show bgSprite_2.
        if (index % 2 == 0)
        {
            bgSprite_1.SetActive(true);
            bgSprite_2.SetActive(false);
        }
        else
        {
            bgSprite_1.SetActive(false);
            bgSprite_2.SetActive(true);
        }
        if (DataUserManager.Singleton().GetUserInfo().ID == rankItem.char_idx)
        {
            selectedSprite.SetActive(true);
        }
        else
        {

            selectedSprite.SetActive(false);
        }
        // The six extra labels take param's first six floats in order.
        float[] scores = rankItem.param as float[];
        scoreLabel_1.text = scores[0].ToString();
        scoreLabel_2.text = scores[1].ToString();
        scoreLabel_3.text = scores[2].ToString();
        scoreLabel_4.text = scores[3].ToString();
        scoreLabel_5.text = scores[4].ToString();
        scoreLabel_6.text = scores[5].ToString();
        // Assigning onClick replaces any handler set by an earlier call, so reusing a row does not
        // stack clicks.
        UIEventListener.Get(gameObject).onClick = ShowPlayerInfo;
    }

    void ShowPlayerInfo(GameObject arg)
    {
        LogManager.Log("显示玩家信息！");
        ShowUIInfo temInfo = new ShowUIInfo();
        temInfo.UIName = "UIPlayerDetailInfo";
        // The detail panel receives the player index as its sender to know which player to show.
        temInfo.pSender = playerIdx;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, temInfo);
    }

    /// <summary>
    /// Formats without zero padding, e.g. 125 gives 2 minutes and 5 seconds as "2:5"; zero or
    /// negative input gives an empty string.
    /// </summary>
    string GetTimeString(int second)
    {
        if (second <= 0)
        {
            return string.Empty;
        }
        string tempStr = string.Empty;
        int temMin = second / 60;
        int temSec = second % 60;
        tempStr = temMin + ":" + temSec;
        LogManager.Log("当前时间：" + tempStr + "/" + second);
        return tempStr;
    }

    /// <summary>
    /// Ignores the payload and re-reads the name for the stored index, so any name event refreshes
    /// every enabled row.
    /// </summary>
    object OnHandleNameInfo(object pSender)
    {
        playerNameLabel.text = DataConfigPlayer.Singleton().GetPlayerName(playerIdx);
        return null;
    }

    object OnHandleLoadedPortrait(object vArg)
    {
        // Ignores the argument and looks up the stored index; a null result leaves the current
        // texture.
        UnityEngine.Texture2D tePort = GetPortraitFile.Singleton().GetWithId(playerIdx);
        if (tePort != null)
        {
            iconTexture.mainTextureUnconvertedMaterial = tePort;
        }
        return null;
    }
}
