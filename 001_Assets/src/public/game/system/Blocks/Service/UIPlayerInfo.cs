/*
 * Fills one row of a race leaderboard from a rank entry and the level's data, and keeps that row
 * updated afterwards. ShowRankInfo must be called first, because it stores the entry's character
 * index. The name and portrait event handlers, registered only while the object is enabled, use
 * that index to refresh the label and icon later. Rank, score and name text are prefixed with an
 * NGUI colour tag that sets the local user's own row apart. For several competition types,
 * clicking the row opens the detail view for that character.
 */
using System;
using UnityEngine;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;

/** UIPlayerInfo
 *   @desc  界面 - 玩家信息
 */

public class UIPlayerInfo : Controller
{
    public UILabel playerNameLabel;
    public UILabel gradeLabel;
    public UILabel rankLabel;
    public UITexture iconTexture;
    public GameObject bgSprite;

    /// <summary>
    /// Set by ShowRankInfo and read by the click handler and both event handlers, so those only
    /// refer to the right player after ShowRankInfo has run.
    /// </summary>
    private UInt32 playerIdx;
    private string playerName;
	
	/// <summary>
	/// Width threshold for the name label; a label wider than this scrolls instead of staying
	/// still.
	/// </summary>
	private int maxWidth = 210;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Paired with OnDisable, so name and portrait updates only reach this row while it is active.
    /// </summary>
    void OnEnable()
    {
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_RECEIVED_NAME_FROM_PORTAL, OnHandleNameInfo);
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    	public void ShowRankInfo(RankItemInfo rankItem,LevelDataInfo levelInfo)
	{
		// If either argument is null, the row is left unchanged, and that includes playerIdx.
		if(rankItem == null || levelInfo == null)
		{
			return;
 		}

 		playerIdx = rankItem.char_idx;

        string strColor = string.Empty;

        // The local user's own entry gets a different colour tag and has its background sprite
        // switched on.
        if (rankItem.char_idx == DataUserManager.Singleton().GetUserInfo().ID)
        {
            strColor = "[dfe192]";

            if (bgSprite != null)
            {
                bgSprite.SetActive(true);
            }
        }
        else
        {
            strColor = "[69b2f3]";
        }

        rankLabel.text = strColor + rankItem.ranking.ToString();

        // Ranks 1 to 3 get a warm gradient on the rank label; every other rank gets a
        // grey-to-white one.
        if (rankItem.ranking <= 3)
        {
            rankLabel.gradientBottom = new UnityEngine.Color(254 / 255.0f, 229 / 255.0f, 90 / 255.0f);
            rankLabel.gradientTop = new UnityEngine.Color(1.0f, 1.0f, 253 / 255.0f);
        }
        else
        {
            rankLabel.gradientBottom = new UnityEngine.Color(212 / 255.0f, 212 / 255.0f, 212 / 255.0f);
            rankLabel.gradientTop = new UnityEngine.Color(1.0f, 1.0f, 1.0f);
        }

        gradeLabel.text = strColor + rankItem.score.ToString();

        // These five types take the name from the entry, or from config by character index when
        // the entry's name is empty. They also append a unit: points for Hurdle, seconds for the
        // others.
        if (levelInfo.MainType == CompetitionType.Kind_PathSpeedCar ||
            levelInfo.MainType == CompetitionType.Kind_Zigzagcar ||
            levelInfo.MainType == CompetitionType.Kind_BossRelay ||
            levelInfo.MainType == CompetitionType.Kind_OutpacingCar ||
            levelInfo.MainType == CompetitionType.Kind_Hurdle)
        {
            if (string.IsNullOrEmpty(rankItem.name))
            {
                playerName = DataConfigPlayer.Singleton().GetPlayerName(rankItem.char_idx);
            }
            else
            {
                playerName = rankItem.name;
            }

            if (levelInfo.MainType == CompetitionType.Kind_Hurdle)
            {
                gradeLabel.text += "分";
            }
            else
            {
                gradeLabel.text += "秒";
            }

            UIEventListener.Get(this.gameObject).onClick = this.ShowPlayerInfo;
        }
        else if (levelInfo.MainType == CompetitionType.Kind_DistanceDrift)
        {
            playerName = DataConfigPlayer.Singleton().GetPlayerName(rankItem.name, rankItem.char_idx);

            // ExType picks the score format. Values 10 and 11 truncate to whole meters (152.7
            // becomes 152 followed by the meter suffix), 12 is a count and 13 is seconds. Any
            // other value keeps the plain score with no unit.
            switch (levelInfo.ExType)
            {
                case 13:
                    gradeLabel.text = strColor + rankItem.score.ToString();

                    gradeLabel.text += "秒";
                    break;
                case 10:
                    gradeLabel.text = strColor + ((int)rankItem.score).ToString();

                    gradeLabel.text += "米";
                    break;
                case 11:
                    gradeLabel.text = strColor + ((int)rankItem.score).ToString();

                    gradeLabel.text += "米";
                    break;
                case 12:
                    gradeLabel.text = strColor + rankItem.score.ToString();

                    gradeLabel.text += "次";

                    break;
                default:
                    break;
            }

            UIEventListener.Get(this.gameObject).onClick = this.ShowPlayerInfo;
        }
        else if (levelInfo.MainType == CompetitionType.Kind_Winning)
        {
            gradeLabel.text += "分";

            playerName = rankItem.name;
        }

        // For any MainType not handled above, playerName keeps whatever value it held before this
        // call.
        playerNameLabel.text = strColor + playerName + "";
        
        var widget = playerNameLabel.gameObject.GetComponent<UIWidget>();
        // A name wider than maxWidth scrolls. With localPosition.x 0 and width 300, the tween
        // target x becomes -300, so the label moves left by its whole width over 4 seconds.
        if (widget.width > maxWidth)
		{
			var tween = playerNameLabel.gameObject.GetComponent<TweenPosition_Extern>();
			tween.to = new Vector3(playerNameLabel.transform.localPosition.x - widget.width, tween.to.y, tween.to.z);
			tween.duration = 4.0f;
	        tween.enabled = true;
	        tween.PlayForward();
		}
	}

	private void ShowPlayerInfo(GameObject arg)
	{
		LogManager.Log("显示玩家信息！");
		
		ShowUIInfo uiInfo = new ShowUIInfo();
		uiInfo.UIName = "UIPlayerDetailInfo";
		// The detail UI receives the stored character index as its sender.
		uiInfo.pSender = this.playerIdx;
		
		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, uiInfo);
	}
	
	/// <summary>
	/// Splits seconds into minutes and remainder without zero padding, so 125 gives "2:5". Zero or
	/// negative input gives an empty string.
	/// </summary>
	string GetTimeString(int second)
	{
		if (second <= 0)
		{
			return string.Empty;
		}

		String rValue = string.Empty;

		int minute = (int)(second / 60);
		int miao = (int)(second % 60);

		rValue = minute + ":" + miao;

        LogManager.Log("当前时间：" + rValue + "/" + second);

		return rValue;
	}

    private object OnHandleNameInfo(object pSender)
    {
        // Replaces the name with a fresh config lookup; unlike ShowRankInfo, it adds no colour
        // tag.
        playerNameLabel.text = DataConfigPlayer.Singleton().GetPlayerName(playerIdx);

        return null;
    }

    private object OnHandleLoadedPortrait(object vArg)
    {
        // A null texture leaves the current icon in place.
        Texture2D texture = GetPortraitFile.Singleton().GetWithId(playerIdx);
        if (texture != null)
        {
            iconTexture.mainTextureUnconvertedMaterial = texture;
        }

        return null;
    }
}
