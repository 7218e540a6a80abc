/*
 * Fills one row of a rank list. ShowRankInfo sets the rank, the score with a unit chosen by rule
 * type, the name, a striped background, car and title from the info's param array, and a click
 * handler that opens a player detail window. It keeps the character and portrait ids so the name
 * and portrait events registered in OnEnable can refresh the row when data arrives after it was
 * drawn.
 */
using UnityEngine;
using zenvodor.app.scene;
using static zenvodor.protocol.ss2c;
public class UICrazyRankItem : Controller
{
    public UILabel playerNameLabel;
    public UILabel scoreLabel;
    public UILabel rankLabel;
    public UILabel titleLabel;
    public UILabel carLabel;
    public UITexture iconTexture;

    //背景
    public GameObject bgSprite_1;
    public GameObject bgSprite_2;
    public GameObject mySprite;

    /// <summary>
    /// Stored by ShowRankInfo so later events and the click handler refer to this row's player.
    /// </summary>
    string playerName;
    uint charIDx;
    uint poriraitID;

    void Start()
    {

    }

    void Update()
    {
    }
    private void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL,OnHandleNameInfo);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    private void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    public void ShowRankInfo(RankItemInfo info,int index, InstanceRuleType ruleType)
    {
        if (info == null)
        {
            return;
        }
        charIDx = info.char_idx;
        poriraitID = info.poriraitID;

        // Highlights the row belonging to the logged-in user.
        if (info.char_idx == DataUserManager.Singleton().GetUserInfo().ID)
        {
            mySprite.SetActive(true);
        }
        else
        {
            mySprite.SetActive(false);
        }

        // A null portrait leaves the current texture; OnHandleLoadedPortrait tries again when the
        // portrait event fires.
        Texture2D backTexture = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(info.poriraitID);
        if (backTexture != null)
        {
            iconTexture.mainTextureUnconvertedMaterial = backTexture;
        }

        // index is zero-based, so the first row shows 1.
        rankLabel.text = (index + 1).ToString();
        string score = info.score.ToString();
        // Distance and hit scores get the metres unit, smash a count unit, time seconds; other
        // rule types show the bare number.
        switch (ruleType)
        {
            case InstanceRuleType.IRT_MADMAN_DISTANCE:
                score += "米";
                break;
            case InstanceRuleType.IRT_MADMAN_HIT:
                score += "米";
                break;
            case InstanceRuleType.IRT_MADMAN_SMASH:
                score += "次";
                break;
            case InstanceRuleType.IRT_MADMAN_TIME:
                score += "秒";
                break;
            default:
                break;
        }
        scoreLabel.text = score;

        // Falls back to the player config when the info has no name; OnHandleNameInfo refreshes it
        // when a name event arrives.
        if (!string.IsNullOrEmpty(info.name))
        {
            playerName = info.name;
        }
        else
        {
            playerName = DataConfigPlayer.Singleton().GetPlayerName(info.char_idx);
        }
        playerNameLabel.text = playerName;

        // Even indices show the first background and odd ones the second, giving alternating rows.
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

        // param[0] is looked up as a title value and param[1] as a car id; a null array or one
        // with fewer than two entries shows the fallback text for both.
        uint[] param = (uint[])info.param;

        if (param != null && param.Length >= 2)
        {
            CarConfigInfo carInfo = DataConfigCar.Singleton().getCarConfigInfo(param[1]);

            if (carInfo != null)
            {
                carLabel.text = carInfo.Name;
            }
            else
            {
                carLabel.text = "无";
            }

            TitleConfigInfo titleInfo = DataConfigTitle.Singleton().GetInfoByValue(param[0]);
            if (titleInfo != null)
            {
                titleLabel.text = titleInfo.name;
            }
            else
            {
                titleLabel.text = "无";
            }
        }
        else
        {
            carLabel.text = "无";
            titleLabel.text = "无";
        }

        // Assigning onClick replaces any earlier handler, so reusing the row for another player
        // does not stack handlers.
        UIEventListener.Get(base.gameObject).onClick = ShowPlayerInfo;
    }

    void ShowPlayerInfo(GameObject arg)
    {
        LogManager.Log("显示玩家信息！");
        ShowUIInfo info = new ShowUIInfo();
        info.UIName = "UIPlayerDetailInfo";
        info.pSender = charIDx;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
    }

    private System.Object OnHandleNameInfo(System.Object pSender)
    {
        // Any name event reloads this row's name from the config, whichever player the event
        // concerned.
        playerNameLabel.text = DataConfigPlayer.Singleton().GetPlayerName(charIDx);

        return null;
    }

    private System.Object OnHandleLoadedPortrait(System.Object vArg)
    {
        // Retries the portrait lookup on every portrait event and keeps the old texture while it
        // is still null.
        Texture2D backTexture = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(poriraitID);
        if (backTexture != null)
        {
            iconTexture.mainTextureUnconvertedMaterial = backTexture;
        }
        return null;
    }

}
