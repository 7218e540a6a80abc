/*
 * Drives one row in the player search results. ShowRankInfo fills it from a PlayerDetailInfo: the
 * position, ID, morale, win rate with a percent sign, and name, falling back to the player config
 * when the name is empty. The row's own-player marker is shown when the ID matches the local user.
 * A click opens the player detail screen for that ID. While enabled, name and portrait events
 * refresh the label and icon.
 */
using UnityEngine;

public class UISearchFriendsItem : Controller
{
    public UILabel playerNameLabel;
    public UILabel worthLabel;
    public UILabel rankLabel;
    public UILabel vipLabel;
    public UILabel IDLabel;
    public UITexture iconTexture;
    public GameObject bgSprite_1;
    public GameObject bgSprite_2;
    public GameObject mySprite;

    private GameObject currentPanel;
    private string playerName;
    private PlayerDetailInfo currentInfo;

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	}

    protected void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }
    protected void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    public void ShowRankInfo(PlayerDetailInfo info, int index)
    {
        if(info == null)
        {
            return;
        }
        currentInfo = info;

        if(info.char_id == DataUserManager.Singleton().GetUserInfo().ID)
        {
            mySprite.SetActive(true);
        }
        else
        {
            mySprite.SetActive(false);
        }

        rankLabel.text = (index+1).ToString();
        IDLabel.text = info.char_id.ToString();
        worthLabel.text = info.morale.ToString();
        // vipLabel displays win_rate followed by "%", for example 57 shows as "57%".
        vipLabel.text = info.win_rate.ToString() + "%";
        
        if(!string.IsNullOrEmpty(info.name))
        {
            playerName = info.name;
        }else
        {
            playerName = DataConfigPlayer.Singleton().GetPlayerName(info.char_id);
        }
        playerNameLabel.text = playerName;

        // Backgrounds alternate strictly by even and odd index, unlike the leaderboard rows.
        if(index %2 == 0)
        {
            bgSprite_1.SetActive(true);
            bgSprite_2.SetActive(false);
        }else
        {
            bgSprite_1.SetActive(false);
            bgSprite_2.SetActive(true);
        }


        UIEventListener.Get(this.gameObject).onClick = ShowPlayerInfo;


    }

   
    void ShowPlayerInfo(GameObject arg)
    {
        LogManager.Log("显示玩家信息！");
        ShowUIInfo showInfo = new ShowUIInfo();
        showInfo.UIName = "UIPlayerDetailInfo";
        showInfo.pSender = currentInfo.char_id;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
    }

    /// <summary>
    /// Runs on any name-received event and re-reads this row's name from the player config.
    /// </summary>
    object OnHandleNameInfo(object pSender)
    {
        playerNameLabel.text = DataConfigPlayer.Singleton().GetPlayerName(currentInfo.char_id);
        return null;
    }
    /// <summary>
    /// Runs on every portrait-loaded event; the icon changes only once this player's portrait is
    /// available.
    /// </summary>
    object OnHandleLoadedPortrait( object vArg)
    {
        Texture2D icon = GetPortraitFile.Singleton().GetWithId(currentInfo.char_id);
        if (icon != null)
        {
            iconTexture.mainTextureUnconvertedMaterial = icon;
        }
        return null;
    }
}
