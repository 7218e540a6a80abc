/*
 * Shows one player's entry on the career loading map: a friend marker, a shortened name and a
 * portrait that pops in with a scale tween. Clicking the entry opens that player's detail screen.
 * ShowRankInfo fills the entry and stores the player index. The two event handlers and ClickButton
 * reuse that index, so ShowRankInfo must run before they mean anything. The handlers are attached
 * only while the object is enabled, and they refresh the name and portrait when name data or a
 * downloaded portrait arrives after the first fill.
 */
using UnityEngine;

public class UICareerIconControl : Controller 
{
    public UILabel playerNameLabel;
    public UITexture iconTexture;
    public GameObject isFriendTip;
    TweenScale_Extern tweenScale;
    uint playerIdx;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Pairs with OnDisable so the handlers run only while this entry is active.
    /// </summary>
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

    public void ShowRankInfo(FriendInfo info, int index)
    {
        playerIdx = info.char_idx;
        if (FriendsDataManager.Instance.IsFriends(playerIdx))
        {
            isFriendTip.SetActive(true);
        }
        else
        {
            isFriendTip.SetActive(false);
        }
        // An empty name in the friend record falls back to the name the player config holds for
        // the same index.
        string playerName = string.Empty;
        if (string.IsNullOrEmpty(info.name))
        {
            playerName = DataConfigPlayer.Singleton().GetPlayerName(playerIdx);
        }
        else
        {
            playerName = info.name;        
        }

        playerNameLabel.text = OtherTool.GetNewString(playerName, 10);
        // The portrait may not be available yet. A null result leaves the current texture in
        // place, and OnHandleLoadedPortrait fills it in later.
        Texture2D tempt = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(FriendsDataManager.Instance.GetPlayerPic(playerIdx));
        if (tempt != null)
        {

            iconTexture.mainTextureUnconvertedMaterial = tempt;
        }

        tweenScale = iconTexture.gameObject.GetComponent<TweenScale_Extern>();
        tweenScale.PlayForward();
    }

    private object OnHandleNameInfo(object pSender)
    {
        playerNameLabel.text = OtherTool.GetNewString(DataConfigPlayer.Singleton().GetPlayerName(playerIdx), 10);
        Texture2D tempt = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(FriendsDataManager.Instance.GetPlayerPic(playerIdx));
        if (tempt != null)
        {

            iconTexture.mainTextureUnconvertedMaterial = tempt;
        }

        return null;
    }

    private object OnHandleLoadedPortrait(object vArg)
    {
        Texture2D vTexture = GetPortraitFile.Singleton().GetWithId(playerIdx);
        if (vTexture != null)
        {
            iconTexture.mainTextureUnconvertedMaterial = vTexture;
        }
        return null;
    }

    public void ClickButton()
    {
        LogManager.Log("显示玩家信息！");
        ShowUIInfo tempt = new ShowUIInfo();
        tempt.UIName = "UIPlayerDetailInfo";
        tempt.pSender = playerIdx;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, tempt);
    }
}
