/*
 * Drives the career race preparation screen and, further down, the chapter tiles of the career
 * map. ShowUI takes a race ID, loads that level's config and finds the player's career record in
 * CarrerList. Start then fills the goal and reward labels, lays out the reward buttons, sets up
 * the collapsible target panel and may launch a first-level guide. Update grows or shrinks that
 * panel a little each frame, following the isShow flag that ShowTarget toggles. The start button
 * checks stamina and requests a scene transfer; the enter-scene reply opens the fight UI and
 * counts the run. UIChapterItemControl shows one chapter's star progress out of 30 and plays its
 * unlock animation once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static zenvodor.protocol.ss2c;
using static zenvodor.protocol.c2ss;
using zenvodor.app.scene;

/// <summary>
/// 生涯准备使用控制器
/// </summary>
public class UICareerRacingStartInterface : UIRaceStartBase
{
    /// <summary>
    /// The labels, tweens and reward widgets below are assigned outside this code and read by
    /// InitControl and the tween methods.
    /// </summary>
    public UILabel m_RaceNameLabel;//赛道名字
    public UILabel m_RaceLabel;
    public UILabel m_FirstLabel;
    public UILabel m_SecondLabel;

    public TweenColor tweenColor;
    public TweenPosition tweenPos;
    public TweenRotation tweenRotation;

    public GameObject showTargetButton;
    public UIButton startButton;

    public GameObject rewardButton_1;//奖励按钮1
    public UITexture rewardTexture_1;//奖励物品图片1
    public UILabel introLabel_1;//奖励物品说明1
    public GameObject flagObj_1;

    public GameObject rewardButton_2;//奖励按钮2
    public UITexture rewardTexture_2;//奖励物品图片2
    public UILabel introLabel_2;//奖励物品说明2
    public GameObject flagObj_2;

    public GameObject rewardButton_3;//奖励按钮3
    public UITexture rewardTexture_3;//奖励物品图片3
    public UILabel introLabel_3;//奖励物品说明3

    public UIWidget targetWidget;
    public UIGrid uiGrid_Week;
    public UIScrollView scrollView;

    public UnityEngine.Object m_RangingItemPrefab;


    public AudioClip hideMoreAudio;
    public AudioClip showMoreAudio;
    private UIPlaySound playSound;

    private ItemConfigInfo itemInfo;//物品配置信息

    /// <summary>
    /// Player's career record for m_RacingID, found in ShowUI; it stays null when no record
    /// matches, and then both 5-star flags stay hidden.
    /// </summary>
    private zenvodor.app.unit.CarrerClientEle currentEle = null;
    public uint times = 0;
    /// <summary>
    /// True while the target panel is expanded. ShowTarget toggles it, and IsShowTarget reads it
    /// every frame to move the panel width.
    /// </summary>
    private bool isShow = false;

    RaceDataInfo raceData;

    /// <summary>
    /// Width bounds of targetWidget when collapsed (150) and expanded (2010); IsShowTarget steps
    /// between them.
    /// </summary>
    private int minWidth = 150;
    private int maxWidth = 2010;

    protected override void OnEnable()
    {
        base.OnEnable();
        // The handler is registered on enable and removed on disable, so clicks are only handled
        // while the screen is active.
        RegistFunctionWithButtonID(ButtonID.UICareerRacingPreparation.StartButton, StartGameButtonOnClick);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        UnRegistFunctionWithButtonID(ButtonID.UICareerRacingPreparation.StartButton, StartGameButtonOnClick);
    }
    protected override void Start()
    {
        base.Start();

        // Uses target race 0 with MainType.None for the title; if that lookup fails the title
        // falls back to a fixed string.
        raceData = DataConfigRace.Singleton().GetTargetRace(0, MainType.None);

        if (raceData != null)
        {
            SetTitle(raceData.Name);
        }
        else
        {
            SetTitle("生涯赛");
        }

        InitControl();
        LogManager.Log("m_RacingID:" + m_RacingID);

        InitTarget();
        UIEventListener.Get(showTargetButton).onClick = ShowTarget;

        playSound = showTargetButton.GetComponent<UIPlaySound>();
        // isShow starts false, so the button first gets showMoreAudio for its next click.
        if (isShow)
        {
            playSound.audioClip = hideMoreAudio;
        }
        else
        {
            playSound.audioClip = showMoreAudio;
        }

        showGuide();
    }

    private void Update()
    {
        IsShowTarget();
    }

    protected override void Awake()
    {
        base.Awake();
        // Button messages are set up in Awake, before OnEnable registers the start-button handler.
        InitButtonMessage(transform);
    }
    #region 控件显示
    private void InitControl()
    {
        // Reads currentLevelData and currentEle, which ShowUI sets from the race ID.
        if (currentLevelData == null)
            LogManager.Log("没有获取到关卡" + m_RacingID + "的数据！");

        m_RaceNameLabel.text = currentLevelData.Name;
        m_RaceLabel.text = raceData.Name;
        // Star rules are stored in reverse: index 4 is the first goal, and indices 3 to 0 become
        // goals 2 to 5 on the next label.
        m_FirstLabel.text = "首要目标：" + currentLevelData.StarsRule[4];
        m_SecondLabel.text = "2、" + currentLevelData.StarsRule[3] + "   3、" + currentLevelData.StarsRule[2] + "   4、" + currentLevelData.StarsRule[1] + "   5、" + currentLevelData.StarsRule[0];

        //目标奖励
        if (DataConfigGame.TargetReward <= 0)
        {
            rewardButton_1.SetActive(false);
        }
        else
        {
            uint totalReward = 0;
            for (int i = 0; i < currentLevelData.RewardResource_Value.Length; i++)
            {
                totalReward += currentLevelData.RewardResource_Value[i];
            }
            // Totals of 100000 or more are shown divided by 10000 with a suffix. For example,
            // 125000 shows 12.5 and 99999 shows as is.
            introLabel_1.text = "最高奖金" + (totalReward >= 100000 ? (float)totalReward / 10000 + "万" : totalReward.ToString());
            // The flag marks a 5-star result on the player's record.
            if (currentEle != null && currentEle.pass_info.star == 5)
            {
                flagObj_1.SetActive(true);
            }
            else
            {
                flagObj_1.SetActive(false);
            }
        }

        //首通奖励
        itemInfo = DataConfigItem.Singleton().getItemConfigInfo(currentLevelData.ExRW_ID);
        if (itemInfo != null)
        {
            Texture texture = ResourcesManager.Singleton().LoadIconItemTexture(itemInfo.Icon, true);
            rewardTexture_2.mainTexture = texture;
            rewardTexture_2.MakePixelPerfect();
            if (currentEle != null && currentEle.pass_info.star == 5)
            {
                flagObj_2.SetActive(true);
            }
            else
            {
                flagObj_2.SetActive(false);
            }
        }
        else
        {
            rewardButton_2.SetActive(false);
        }

        //随机奖励
        itemInfo = DataConfigItem.Singleton().getItemConfigInfo(currentLevelData.Reward_Intro[0]);

        if (itemInfo != null)
        {
            Texture texture = ResourcesManager.Singleton().LoadIconItemTexture(itemInfo.Icon, true);
            rewardTexture_3.mainTexture = texture;
            rewardTexture_3.MakePixelPerfect();
        }
        else
        {
            rewardButton_3.SetActive(false);
        }

        //按钮排序
        int num = 0;
        if (rewardButton_1.activeSelf)
        {
            rewardButton_1.transform.localPosition = new Vector3(170, -589, 0);
            num++;
        }
        if (rewardButton_2.activeSelf)
        {
            rewardButton_2.transform.localPosition = new Vector3(170 + num * 300, -589, 0);
            num++;
        }
        if (rewardButton_3.activeSelf)
        {
            rewardButton_3.transform.localPosition = new Vector3(170 + num * 300, -589, 0);
        }

        UIEventListener.Get(rewardButton_1).onClick = ShowRewardItemInfo;
        UIEventListener.Get(rewardButton_2).onClick = ShowRewardItemInfo;
        UIEventListener.Get(rewardButton_3).onClick = ShowRewardItemInfo;

        // Starts the slide-in tween once the content is in place.
        MoveControl();
    }
    #endregion
    #region 移动开始按钮以及奖励提示，并进行颜色变化
    private void MoveControl()
    {
        // Stretches the end x and the duration by the same scale_x factor from the base class; the
        // start point is left as it is.
        tweenPos.to = new Vector3(tweenPos.to.x * scale_x, tweenPos.to.y, tweenPos.to.z);
        tweenPos.duration = tweenPos.duration * scale_x;
        tweenPos.PlayForward();
    }

    public void BgTextureColorChange()
    {
        // Replays the slide and the color tween from their starting values.
        tweenPos.ResetToBeginning();
        tweenPos.PlayForward();
        tweenColor.ResetToBeginning();
        tweenColor.PlayForward();
    }
    #endregion

    #region 具体物品信息提示
    private void ShowRewardItemInfo(GameObject arg)
    {
        uint itemID = 0;

        // The clicked button is matched by GameObject name. Anything other than buttons 1 and 2
        // falls to the random-reward item.
        if (arg.name == rewardButton_1.name)
        {
            itemID = DataConfigGame.TargetReward;
        }
        else if (arg.name == rewardButton_2.name)
        {
            itemID = currentLevelData.ExRW_ID;
        }
        else
        {
            itemID = currentLevelData.Reward_Intro[0];
        }

        // The item config is passed as the sender of the show-UI event for the item info box.
        itemInfo = DataConfigItem.Singleton().getItemConfigInfo(itemID);

        ShowUIInfo info = new ShowUIInfo();
        info.UIName = "UIItemInfoBox";
        info.pSender = itemInfo;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
    }
    #endregion

    #region 是否展示目标
    private void ShowTarget(GameObject arg)
    {
        // Uses the normal 0.4 s duration again after InitTarget's near-instant snap. Collapsing
        // plays the rotation forward and expanding plays it in reverse.
        tweenRotation.duration = 0.4f;
        if (isShow)
        {
            tweenRotation.PlayForward();
            isShow = false;
        }
        else
        {
            tweenRotation.PlayReverse();
            isShow = true;
        }
        // The sound is chosen for the next click: hideMoreAudio while expanded, showMoreAudio
        // while collapsed.
        if (isShow)
        {
            playSound.audioClip = hideMoreAudio;
        }
        else
        {
            playSound.audioClip = showMoreAudio;
        }
    }

    /// <summary>
    /// Called every frame from Update and moves the width 60 units per frame toward the bound for
    /// the current state. From 150 to 2010 takes 31 frames (1860 / 60), and any overshoot is
    /// clamped.
    /// </summary>
    private void IsShowTarget()
    {
        if (isShow)
        {
            if (targetWidget.width < maxWidth)
            {
                targetWidget.width += 60;
            }
            else
            {
                targetWidget.width = maxWidth;
            }
        }
        else if (!isShow)
        {
            if (targetWidget.width > minWidth)
            {
                targetWidget.width -= 60;
            }
            else
            {
                targetWidget.width = minWidth;
            }
        }
    }

    private void InitTarget()
    {
        // Only the collapsed case runs at start, since isShow is false by then.
        if (isShow)
        {
            targetWidget.width = maxWidth;
            tweenRotation.gameObject.transform.localEulerAngles = tweenRotation.from;
        }
        else
        {
            targetWidget.width = minWidth;
            // The near-zero duration snaps the rotation straight to its collapsed pose.
            tweenRotation.duration = 0.01f;
            tweenRotation.PlayForward();
        }
    }
    #endregion

    #region  抬头显示
    protected override object OnHandleCompletitionResetTime(object pSender)
    {
        base.OnHandleCompletitionResetTime(pSender);

        // Refreshes the shared hl field with the career rank info for this race after the base
        // reset.
        hl = m_UserInstance.GetRankInfo(m_RacingID, CompetitionType.COMPETITION_TYPE_CAREER);

        return null;
    }

    protected override object OnHandleRankListInstance(object pSender)
    {
        RepFriendCompDataList repRank = pSender as RepFriendCompDataList;
        // Acts only on career-type rank data that the server marks finished (is_finish == 1);
        // other replies are ignored.
        if (repRank.data_type == CompetitionType.COMPETITION_TYPE_CAREER && repRank.is_finish == 1)
        {

            // The extra false argument is passed through to GetRankInfo here, unlike the call in
            // the reset handler.
            hl = m_UserInstance.GetRankInfo(m_RacingID, CompetitionType.COMPETITION_TYPE_CAREER, false);
            if (hl != null)
            {
                ShowRankItem(hl.m_RankDataList);
            }
        }

        return null;
    }

    protected override object OnHandleRankResultInstance(object pSender)
    {
        return base.OnHandleRankResultInstance(pSender);
    }
    #endregion

    #region 显示部分
    private void ShowRankItem(List<RankItemInfo> ranks)
    {
        // Goes backwards so child indices stay valid while deleting. DestroyImmediate removes the
        // old rows before Reposition runs.
        for (int i = uiGrid_Week.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(uiGrid_Week.transform.GetChild(i).gameObject);
        }

        // Shows at most the first 5 rank entries and skips null ones; the loop index is still
        // passed to CreateNewItem.
        for (int i = 0; i < 5 && i < ranks.Count; i++)
        {
            if (ranks[i] == null)
                continue;
            GameObject item = CreateNewItem(m_RangingItemPrefab, (uint)i, uiGrid_Week.transform);
            item.GetComponent<UIPlayerInfo>().ShowRankInfo(ranks[i], this.currentLevelData);
        }
        uiGrid_Week.Reposition();
    }

    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);

        if (pSender == null)
        {
            return;
        }
        // A null sender returns after the base call, leaving the race ID and level data unchanged;
        // otherwise the sender must be a boxed uint race ID.
        m_RacingID = (uint)pSender;
        currentLevelData = DataConfigLevel.Singleton().GetLevelInfoByID(m_RacingID);

        //如果通关次数不为0切该关卡为当前关卡就点亮
        if (DataUserManager.Singleton().GetUserInstance().CarrerList != null && DataUserManager.Singleton().GetUserInstance().CarrerList.Count > 0)
        {
            // Looks for the record whose instance_id matches the race. If none matches, times
            // keeps its previous value.
            currentEle = DataUserManager.Singleton().GetUserInstance().CarrerList.Find(p => p.pass_info.instance_id == m_RacingID);
            if (currentEle != null)
            {
                times = currentEle.times;
            }
        }
    }
    #endregion

    #region 按钮操作
    protected object StartGameButtonOnClick(object arg)
    {
        LogManager.Log("开始游戏！");

        SoundManager.Singleton().m_SoundEffect.Play("Button_StartGame", -1f);

        // With less than 1 stamina the screen asks to buy more instead of starting.
        if (userManager.GetUserInfo().PhysicalCount < 1)
        {
            GoToBuyPhysical(0, null);
            return null;
        }

        ReqTransferScene();
        // The button stays disabled to stop repeat transfer requests; only the relogin path in
        // OnHandleRepEnterSceneBase turns it back on.
        startButton.SetEnable(false);
        return null;
    }

    /// <summary>
    /// 进体力购买界面，参数-0 ,非0
    /// </summary>
    /// <param name="index"></param>
    /// <param name="vObj"></param>
    private void GoToBuyPhysical(int index, object vObj)
    {
        // Only index 0 sends the buy request; any other index does nothing.
        if (index == 0)
            ReqBuyPower();
    }

    #endregion

    protected override object OnHandleRepEnterSceneBase(object arg)
    {
        EnterScene qs = arg as EnterScene;

        // During a relogin with no last scene, or with the main UI cached as the last scene, the
        // reply does not start a race and only re-enables the start button.
        if (NetReLoginFlow.Singleton().GetIsRelogin() && (NetReLoginFlow.Singleton().m_LastSceneId == 0 || NetReLoginFlow.Singleton().m_LastCacheSceneId == GlobalCacheValueManager.MainUISceneId))
        {
            startButton.SetEnable(true);
            return null;
        }

        //扣除本局开始获取的妹子
        CarGirlDataManager.Singleton().CutDownGirlUseCount();
        // BACKOTHER and MOTOR_GIRL levels skip the fight init and main game UI here, but still
        // reach the run-count update.
        if (currentLevelData.MainType != CompetitionType.COMPETITION_TYPE_BACKOTHER &&
            currentLevelData.MainType != CompetitionType.COMPETITION_TYPE_MOTOR_GIRL)
        {

            DataLevelSendInfo sendInfo = GetLevelSendInfo();
            // A null send info returns early, which also skips the career run-count update.
            if (sendInfo == null) return null;

            SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL, sendInfo);
            // Enterprise levels open the beginner game UI and its hint; all other types open the
            // normal main game UI.
            if (currentLevelData.MainType == CompetitionType.COMPETITION_TYPE_ENTERPRISE)
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIMainGame_GreenHand", true));
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame_GreenHand_Hint");
            }
            else
            {
                SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame");
            }
        }

        //计算已完成生涯赛场次
        if (m_UserInstance == null)
        {
            LogManager.LogError("m_UserInstance为空！");
            return null;
        }

        // Counts one more played run of this career race on the user instance.
        m_UserInstance.UpdateCareerCompitionTimes(m_RacingID);
        LogManager.Log("更新已玩次数！");

        return null;
    }

    private void OnClickReturn()
    {
        LogManager.Log("返回");
        // While a scene is downloading, a confirm tip with two buttons and the CancelDownloadScene
        // callback is shown instead of leaving.
        if (IsDownloadingScene())
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,
                new UITipShowInfo(
                    Localization.Get("UITIP_HINT"),
                    Localization.Get("UITIP_SCENE_SCENE_IS_DOWNLOADING"),
                    new string[] {
                        UITipButtonType.S_NoAction + UITipButtonFontColor.S_NoAction + Localization.Get("UITIP_CANCEL"),
                        UITipButtonType.S_WithAction + UITipButtonFontColor.S_WithAction + Localization.Get("UITIP_SUBMIT")
                    },
                    null, CancelDownloadScene, null, true, true));
            return;
        }

        // Returns to the career map screen.
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UICareerMapInterface");
    }

    #region 新手引导，第一关
    private void showGuide()
    {
        // Races 100001 to 100009 each map to their own guide flag and a guide ID of 411 to 491.
        // For example, race 100003 uses GUIDE_Career_3 and guide 431. The guide runs only while
        // its bit is clear, and the bit is set before the guide is shown, so each guide appears
        // once.
        if (m_RacingID == 100001 && (UIGuideManager.GUIDE_Career_1 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Career_1);
            UIGuideManager.Singleton().setCurGuideId(411);
            UIGuideManager.Singleton().showGuide();
        }
        else if (m_RacingID == 100002 && (UIGuideManager.GUIDE_Career_2 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Career_2);
            UIGuideManager.Singleton().setCurGuideId(421);
            UIGuideManager.Singleton().showGuide();
        }
        else if (m_RacingID == 100003 && (UIGuideManager.GUIDE_Career_3 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Career_3);
            UIGuideManager.Singleton().setCurGuideId(431);
            UIGuideManager.Singleton().showGuide();
        }
        else if (m_RacingID == 100004 && (UIGuideManager.GUIDE_Career_4 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Career_4);
            UIGuideManager.Singleton().setCurGuideId(441);
            UIGuideManager.Singleton().showGuide();
        }
        else if (m_RacingID == 100005 && (UIGuideManager.GUIDE_Career_5 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Career_5);
            UIGuideManager.Singleton().setCurGuideId(451);
            UIGuideManager.Singleton().showGuide();
        }
        else if (m_RacingID == 100006 && (UIGuideManager.GUIDE_Career_6 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Career_6);
            UIGuideManager.Singleton().setCurGuideId(461);
            UIGuideManager.Singleton().showGuide();
        }
        else if (m_RacingID == 100007 && (UIGuideManager.GUIDE_Career_7 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Career_7);
            UIGuideManager.Singleton().setCurGuideId(471);
            UIGuideManager.Singleton().showGuide();
        }
        else if (m_RacingID == 100008 && (UIGuideManager.GUIDE_Career_8 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Career_8);
            UIGuideManager.Singleton().setCurGuideId(481);
            UIGuideManager.Singleton().showGuide();
        }
        else if (m_RacingID == 100009 && (UIGuideManager.GUIDE_Career_9 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Career_9);
            UIGuideManager.Singleton().setCurGuideId(491);
            UIGuideManager.Singleton().showGuide();
        }
    }
    #endregion
}



/// <summary>
/// Shows one chapter tile on the career map: its name, its star progress out of 30 and its lock
/// state. canEntry picks the click sound through SetAudioClip, as the race tile does.
/// </summary>
public class UIChapterItemControl : Controller
{
    public UILabel raceName;
    public UILabel raceIntro;
    public UIButton raceButton;
    public GameObject introButton;
    public GameObject cupSprite;
    public UILabel unlockLabel;
    public GameObject lockSprite;
    public UITexture bgTexture;
    public GameObject unlockEffect;
    public AudioClip audioClip_1;
    public AudioClip audioClip_2;

    /// <summary>
    /// Assigned only in the just-unlocked branch; UnlockReady depends on it being set there.
    /// </summary>
    UIScrollView scrollView;
    public bool canEntry = false;

    void Start()
    {

    }

    public void ShowRaceInfo(int index, ChapterInfo info, uint totalStar)
    {
        raceName.text = info.Name;
        // Chapters locked permanently are greyed, show a coming-soon label and 0/30, and cannot be
        // entered.
        if (info.LockEver)
        {
            lockSprite.SetActive(true);
            unlockLabel.text = "敬请期待！";
            cupSprite.SetActive(false);
            bgTexture.m_IsGray = true;
            canEntry = false;
            raceIntro.text = "0/30";
            bgTexture.GetComponent<UIWidget>().color = new Color(150 / 255f, 150 / 255f, 150 / 255f);
        }
        else
        {
            unlockLabel.text = "前一章获得\n30       开启";

            // Treats every 30 stars as one full chapter. For example, with 75 total stars, indexes
            // 0 to 2 show 30/30 and higher indexes show 15/30; the locked branch below then
            // overwrites this with 0/30.
            raceIntro.text = (index <= (int)(totalStar / 30) ? 30 : (int)(totalStar % 30)) + "/30";
            // A Star_Open of 0 means no star requirement; otherwise the total stars must reach it.
            if (info.Star_Open == 0 || totalStar >= info.Star_Open)
            {
                ChapterInfo unLockChapter = DataUserManager.Singleton().GetUserInstance().unlockChapter;
                // A chapter marked as just unlocked plays the unlock animation instead of opening
                // at once.
                if (unLockChapter != null && unLockChapter.ID == info.ID)
                {
                    lockSprite.SetActive(true);
                    raceButton.SetEnable(false);
                    canEntry = false;
                    bgTexture.m_IsGray = true;
                    bgTexture.GetComponent<UIWidget>().color = new Color(150 / 255f, 150 / 255f, 150 / 255f);

                    scrollView = transform.parent.parent.gameObject.GetComponent<UIScrollView>();
                    scrollView.enabled = false;
                    // Raises the parent widget depth during the animation and turns off list
                    // scrolling; UnlockReady sets the depth back to 0 and scrolling back on.
                    transform.parent.GetComponent<UIWidget>().depth = 3;
                    StartCoroutine(UnlockLevel(0.3f));
                    // The unlock info is cleared as soon as the animation is scheduled, so a later
                    // refresh shows the chapter as plainly open.
                    DataUserManager.Singleton().GetUserInstance().ClearCompetitionUnlockInfo();
                }
                else
                {
                    lockSprite.SetActive(false);
                    bgTexture.m_IsGray = false;
                    canEntry = true;
                    bgTexture.GetComponent<UIWidget>().color = new Color(1f, 1f, 1f);
                }
            }
            else
            {
                canEntry = false;
                lockSprite.SetActive(true);
                bgTexture.m_IsGray = true;
                raceIntro.text = "0/30";
                bgTexture.GetComponent<UIWidget>().color = new Color(150 / 255f, 150 / 255f, 150 / 255f);
            }
        }
        SetAudioClip();
    }

    /// <summary>
    /// Waits the given delay, plays the effect, hides the lock and plays the unlock sound. After
    /// the effect's duration it calls UnlockReady.
    /// </summary>
    System.Collections.IEnumerator UnlockLevel(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        EffectHelper.play(unlockEffect);
        lockSprite.SetActive(false);
        SoundManager.Singleton().m_SoundEffect.Play("Sound_Unlock", -1f);
        yield return new WaitForSeconds(EffectHelper.getDuration(unlockEffect));
        UnlockReady();
    }

    void UnlockReady()
    {
        bgTexture.m_IsGray = false;
        bgTexture.GetComponent<UIWidget>().color = new Color(1f, 1f, 1f);
        // The button and canEntry are enabled only after the effect has finished.
        raceButton.SetEnable(true);
        canEntry = true;
        scrollView.enabled = true;
        transform.parent.GetComponent<UIWidget>().depth = 0;
        SetAudioClip();
    }

    void SetAudioClip()
    {
        // Same rule as the race tile: audioClip_1 when canEntry is true, audioClip_2 when it is
        // false.
        UIPlaySound playSound = gameObject.GetComponent<UIPlaySound>();
        if (canEntry)
        {
            playSound.audioClip = audioClip_1;
        }
        else
        {
            playSound.audioClip = audioClip_2;
        }
    }
}
