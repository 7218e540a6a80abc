/*
 * Drives one row of the friends leaderboard. ShowRankInfo fills in the rank, the score for the
 * chosen ranking type, the name and the portrait. It also shows one gift panel, chosen by the
 * configured gift type. Each panel's "Sended", "CanSend" and "FullSend" children show whether a
 * gift was given, can be given, or the receiver is full. That state is set from the friend's flags
 * and refreshed when a present-result or friend-update event names this row's player. Every
 * enabled row receives each broadcast event and filters it by char_idx. Clicking the row opens the
 * player detail screen; clicking the send button checks and then requests a gift.
 */
using UnityEngine;

public class UIRankInFriendsItem : Controller
{
    public UILabel playerNameLabel;
    public UILabel scoreLabel;
    public UILabel rankLabel;
    public UITexture iconTexture;
    public GameObject bgSprite_1;
    public GameObject bgSprite_2;
    public GameObject mySprite;
    
    /// <summary>
    /// Only one of the three gift panels is shown at a time, selected from
    /// DataConfigGame.Friend_GivenType in ShowRankInfo.
    /// </summary>
    public GameObject DiamondPanel;
    public GameObject EnergyPanel;
    public GameObject CoinPanel;
    public UIButton sendDiaButton;


    /// <summary>
    /// The panel whose child objects display the gift state. It is not assigned when the configured
    /// gift type is not 3, 4 or 7.
    /// </summary>
    private GameObject currentPanel;

    private string playerName;

    /// <summary>
    /// The friend shown by this row. Every event handler reads it, and OnHandleFriendUpdate
    /// replaces it with the data manager's latest copy.
    /// </summary>
    private FriendInfo currentInfo;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// The handlers are active only while the row is enabled, so rows that are disabled miss name,
    /// portrait, gift and friend updates.
    /// </summary>
    protected void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_PRESENT_RESULT, OnHandleSendDiaResult);
        RegistEvent(GameEvent.EventFriend.EVENT_FRIEND_UPDATE, OnHandleFriendUpdate);
    }
    protected void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
        UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_PRESENT_RESULT, OnHandleSendDiaResult);
        UnRegistEvent(GameEvent.EventFriend.EVENT_FRIEND_UPDATE, OnHandleFriendUpdate);
    }

    /// <summary>
    /// index is the friend's zero-based position in the sorted list and is shown as rank index + 1.
    /// </summary>
    public void ShowRankInfo(FriendInfo info,RankType rankType,int index)
    {
        if(info == null)
        {
            return;
        }
        currentInfo = info;

        // Any other configured value leaves all three panels and currentPanel as they were.
        switch (DataConfigGame.Friend_GivenType)
        {
            case 4:
                //金币
                currentPanel = CoinPanel;
                DiamondPanel.SetActive(false);
                CoinPanel.SetActive(true);
                EnergyPanel.SetActive(false);
                break;
            case 3:
                //钻石
                currentPanel = DiamondPanel;
                DiamondPanel.SetActive(true);
                CoinPanel.SetActive(false);
                EnergyPanel.SetActive(false);
                break;
            case 7:
                //活力
                currentPanel = EnergyPanel;
                DiamondPanel.SetActive(false);
                CoinPanel.SetActive(false);
                EnergyPanel.SetActive(true);
                break;
            default:
                break;
        }

        // The player's own row hides the send button; its gift panel children are not changed.
        if(info.char_idx == DataUserManager.Singleton().GetUserInfo().ID)
        {
            sendDiaButton.gameObject.SetActive(false);
        }
        else
        {
            // be_present is checked before be_present_isFull. In the full case the button collider
            // keeps whatever state it already had.
            if(info.be_present)
            {
                //已赠送
                currentPanel.transform.FindChild("Sended").gameObject.SetActive(true);
                currentPanel.transform.FindChild("CanSend").gameObject.SetActive(false);
                currentPanel.transform.FindChild("FullSend").gameObject.SetActive(false);
                sendDiaButton.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                if(info.be_present_isFull)
                {
                    //已达赠送数上限
                    currentPanel.transform.FindChild("Sended").gameObject.SetActive(false);
                    currentPanel.transform.FindChild("CanSend").gameObject.SetActive(false);
                    currentPanel.transform.FindChild("FullSend").gameObject.SetActive(true);
                }
                else
                {
                    //可赠送
                    currentPanel.transform.FindChild("Sended").gameObject.SetActive(false);
                    currentPanel.transform.FindChild("CanSend").gameObject.SetActive(true);
                    currentPanel.transform.FindChild("FullSend").gameObject.SetActive(false);
                    sendDiaButton.GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
        

        if(info.char_idx == DataUserManager.Singleton().GetUserInfo().ID)
        {
            mySprite.SetActive(true);
        }
        else
        {
            mySprite.SetActive(false);
        }

        // If the portrait is not available yet, the texture is filled in later by
        // OnHandleLoadedPortrait.
        Texture2D icon = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(currentInfo.char_idx);
        if(icon != null)
        {
            iconTexture.mainTextureUnconvertedMaterial = icon;
        }

        rankLabel.text = (index+1).ToString();
        if(rankType == RankType.ClassicScore)
        {
            // Classic score is shown divided by ten and truncated, so 1234 displays as 123. The
            // final else covers cup count and any other ranking type.
            scoreLabel.text = ((int)(currentInfo.classicScore/10f)).ToString();
        }else if(rankType == RankType.OnlinePK)
        {
            scoreLabel.text = currentInfo.pvp_score.ToString();
        }else
        {
            scoreLabel.text = currentInfo.cup.ToString();
        }
        
        // An empty name falls back to the player config lookup; OnHandleNameInfo may later
        // overwrite the label from that same lookup.
        if(!string.IsNullOrEmpty(info.name))
        {
            playerName = info.name;
        }else
        {
            playerName = DataConfigPlayer.Singleton().GetPlayerName(info.char_idx);
        }
        playerNameLabel.text = playerName;

        // Positions 0 to 4 give 0,1,0,1,0 and the pattern restarts at 5. Rows 0, 2, 4, 5, 7 and 9
        // get the first background, so rows 4 and 5 share the same one.
        if(index%5 %2 == 0)
        {
            bgSprite_1.SetActive(true);
            bgSprite_2.SetActive(false);
        }else
        {
            bgSprite_1.SetActive(false);
            bgSprite_2.SetActive(true);
        }

        // The click handlers are assigned rather than added, so calling ShowRankInfo again on a
        // reused row does not stack listeners.
        UIEventListener.Get(sendDiaButton.gameObject).onClick = SendDiamondControl;

        UIEventListener.Get(this.gameObject).onClick = ShowPlayerInfo;
    }

    /// <summary>
    /// The send request is made only after the data manager allows it; the outcome arrives through
    /// OnHandleSendDiaResult.
    /// </summary>
    void SendDiamondControl(GameObject arg)
    {
        if(!FriendsDataManager.Instance.CanGivePowerToPlayer(currentInfo.char_idx,true))
        {
            return;
        }
        FriendsDataManager.Instance.ReqGivePowerToPlayer(currentInfo.char_idx,true);
    }

    /// <summary>
    /// Passes the friend's char_idx as the argument for the detail screen.
    /// </summary>
    void ShowPlayerInfo(GameObject arg)
    {
        LogManager.Log("显示玩家信息！");
        ShowUIInfo showInfo = new ShowUIInfo();
        showInfo.UIName = "UIPlayerDetailInfo";
        showInfo.pSender = currentInfo.char_idx;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
    }

    /// <summary>
    /// Runs on any name-received event, whichever player it concerns, and re-reads this row's name
    /// from the player config.
    /// </summary>
    object OnHandleNameInfo(object pSender)
    {
        playerNameLabel.text = DataConfigPlayer.Singleton().GetPlayerName(currentInfo.char_idx);
        return null;
    }
    /// <summary>
    /// Runs on every portrait-loaded event and keeps the current texture when this row's portrait
    /// is still missing.
    /// </summary>
    object OnHandleLoadedPortrait( object vArg)
    {
        Texture2D icon = GetPortraitFile.Singleton().GetWithId(currentInfo.char_idx);
        if (icon != null)
        {
            iconTexture.mainTextureUnconvertedMaterial = icon;
        }
        return null;
    }
    //请求赠送钻石结果回复
    object OnHandleSendDiaResult(object pSender)
    {
        zenvodor.protocol.ss2c.RepPresentResult data = pSender as zenvodor.protocol.ss2c.RepPresentResult;

        if(data.char_idx != currentInfo.char_idx)
        {
            return null;
        }

        switch (data.result)
        {
            case zenvodor.app.unit.PresentResult.success:
                //赠送成功
                currentPanel.transform.FindChild("Sended").gameObject.SetActive(true);
                currentPanel.transform.FindChild("CanSend").gameObject.SetActive(false);
                currentPanel.transform.FindChild("FullSend").gameObject.SetActive(false);

                sendDiaButton.GetComponent<BoxCollider>().enabled = false;

                break;
            case zenvodor.app.unit.PresentResult.full_reciver:
                //该好友当天接收达最大
                currentPanel.transform.FindChild("Sended").gameObject.SetActive(false);
                currentPanel.transform.FindChild("CanSend").gameObject.SetActive(false);
                currentPanel.transform.FindChild("FullSend").gameObject.SetActive(true);

                break;
            case zenvodor.app.unit.PresentResult.already_present:
                //已经赠送过
                currentPanel.transform.FindChild("Sended").gameObject.SetActive(true);
                currentPanel.transform.FindChild("CanSend").gameObject.SetActive(false);
                currentPanel.transform.FindChild("FullSend").gameObject.SetActive(false);
                sendDiaButton.GetComponent<BoxCollider>().enabled = false;
                break;
            case zenvodor.app.unit.PresentResult.receiver_not_exit:
                //该好友不存在
                sendDiaButton.gameObject.SetActive(false);
                break;
            case zenvodor.app.unit.PresentResult.myself_not_exit:
                //赠送用户不存在
                sendDiaButton.gameObject.SetActive(false);
                break;
            default:
                break;
        }

        return null;
    }

    //刷新界面
    object OnHandleFriendUpdate(object pSender)
    {
        if(currentInfo == null || currentInfo.char_idx != (uint)pSender)
        {
            return null;
        }

        currentInfo = FriendsDataManager.Instance.GetFriendInfo(currentInfo.char_idx);

        if(currentInfo.be_present)
        {
            //已赠送
            currentPanel.transform.FindChild("Sended").gameObject.SetActive(true);
            currentPanel.transform.FindChild("CanSend").gameObject.SetActive(false);
            currentPanel.transform.FindChild("FullSend").gameObject.SetActive(false);
            sendDiaButton.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            if(currentInfo.be_present_isFull)
            {
                //已达赠送数上限
                currentPanel.transform.FindChild("Sended").gameObject.SetActive(false);
                currentPanel.transform.FindChild("CanSend").gameObject.SetActive(false);
                currentPanel.transform.FindChild("FullSend").gameObject.SetActive(true);
            }
            else
            {
                //可赠送
                currentPanel.transform.FindChild("Sended").gameObject.SetActive(false);
                currentPanel.transform.FindChild("CanSend").gameObject.SetActive(true);
                currentPanel.transform.FindChild("FullSend").gameObject.SetActive(false);
                sendDiaButton.GetComponent<BoxCollider>().enabled = true;
            }
        }
        

        return null;
    }
}
