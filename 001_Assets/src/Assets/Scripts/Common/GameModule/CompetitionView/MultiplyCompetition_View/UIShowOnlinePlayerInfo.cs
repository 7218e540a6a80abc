/*
 * Fills one entry of an online multiplayer player list with a portrait, a car icon, a name and a
 * score. Clicking another player's entry offers to add that player as a friend.
 * ShowPlayerInfo(OnlinePlayerInfo) stores the player's char_id in playerIdx. The two event
 * handlers and the click callback all read playerIdx, so it must be set before they are useful.
 * While the object is enabled, a portrait-loaded event can fill in the icon and a name event can
 * replace the name.
 */
using UnityEngine;

public class UIShowOnlinePlayerInfo : Controller
{
    public UITexture iconTexture;
    public UITexture carTexture;

    public UILabel playerName;
    public UILabel scoreLabel;

    /// <summary>
    /// Holds the char_id of the shown player. It is used to pick out the local user, to look up the
    /// portrait and the name, and as the target of the friend request.
    /// </summary>
    private uint playerIdx;


    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Handlers are registered here and removed in OnDisable, so they only react while this entry
    /// is active.
    /// </summary>
    void OnEnable()
    {
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
    }
    public void ShowPlayerInfo(OnlinePlayerInfo playerInfo)
    {
        playerIdx = playerInfo.char_id;

        //显示玩家头像
        Texture2D texture = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(playerInfo.pictureId);

        //通过返回值松绑定头像
        if (texture != null)
        {
            // If no texture is returned yet, the icon keeps its current texture until the
            // portrait-loaded handler finds one by playerIdx.
            iconTexture.mainTextureUnconvertedMaterial = texture;
        }

        //显示玩家车辆
        CarConfigInfo configInfo = DataConfigCar.Singleton().getCarConfigInfo(playerInfo.carID);


        // If the car ID has no config, the car texture is left as it was.
        if (configInfo != null)
        {
            Texture texture2D = ResourcesManager.Singleton().LoadCarTextureIconInResources(configInfo.Icon);

            if (texture2D != null)
            {
                carTexture.mainTexture = texture2D;
                carTexture.MakePixelPerfect();
            }
            else
            {
                // Falls back to the icon resource named "default" when the car's own icon cannot
                // be loaded.
                texture2D = ResourcesManager.Singleton().LoadCarTextureIconInResources("default");
                carTexture.mainTexture = texture2D;
                carTexture.MakePixelPerfect();
            }
        }


        //显示玩家姓名，分数
        if (playerIdx == DataUserManager.Singleton().GetUserInfo().ID)
        {
            // The local player's entry is the one whose char_id equals the logged-in user's ID,
            // and it gets its own NGUI colour tags.
            playerName.text = "[22b9ff]" + OtherTool.GetNewString(playerInfo.Name, 10) + "[-]";
            scoreLabel.text = "[22b9ff]" + playerInfo.carScore.ToString() + "[-]";
        }
        else
        {
            playerName.text = "[eab672]" + OtherTool.GetNewString(playerInfo.Name, 10) + "[-]";

            if (playerInfo.isRobot)
            {
                scoreLabel.text = "[b2eb17]" + playerInfo.carScore.ToString() + "[-]";
            }
            else
            {
                scoreLabel.text = "[b2eb17]" + playerInfo.carScore.ToString() + "[-]";
            }
        }
        // Assigning onClick replaces any earlier handler, so repeated calls do not stack click
        // callbacks.
        UIEventListener.Get(this.gameObject).onClick = ShowPlayerInfo;
    }

    private void ShowPlayerInfo(GameObject arg)
    {
        LogManager.Log("显示玩家信息！");
        // Clicking the local player's own entry only logs.
        if (playerIdx != DataUserManager.Singleton().GetUserInfo().ID)
        {
            this.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"),
               Localization.Get("CHAT_26"),
               new string[] { Localization.Get("UITIP_SUBMIT"), Localization.Get("UITIP_CANCEL") }, null, AddFriend, null));
        }
    }

    private void AddFriend(int index, object vObj)
    {
        // Index 0 is the first button in the tip, UITIP_SUBMIT. Any other index, such as cancel,
        // does nothing.
        if (index == 0)
        {
            FriendsDataManager.Instance.ReqCarePlayer(playerIdx, 1, true);
        }
    }

    /// <summary>
    /// 加载玩家头像
    /// </summary>
    private object OnHandleLoadedPortrait(object vArg)
    {
        LogManager.Log("加载头像！");
        Texture2D texture;
        // The event argument is ignored. Every portrait-loaded event re-checks the cache for
        // playerIdx and only updates the icon if a texture is now available.
        texture = GetPortraitFile.Singleton().GetWithId(playerIdx);
        LogManager.Log("OnHandleLoadedPortrait:" + texture);
        //通过返回值松绑定头像
        if (texture != null)
        {
            iconTexture.mainTextureUnconvertedMaterial = texture;
        }
        return null;
    }

    private object OnHandleNameInfo(object pSender)
    {
        // This sets plain text, dropping the colour tags that ShowPlayerInfo applied.
        playerName.text = OtherTool.GetNewString(DataConfigPlayer.Singleton().GetPlayerName(playerIdx), 10);

        return null;
    }
}
