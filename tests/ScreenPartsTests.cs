using UnityEngine;
using Xunit;
using zenvodor.app.scene;
using zenvodor.protocol;
using static zenvodor.protocol.ss2c;

// The screens' parts that their data files name: the race screen's missile and repair kit buttons, the race's and the
// settings' control choices, the settings' picture page, the friends-race and reward-race result rows and the online
// race's place list.
public class ScreenPartsTests
{
    /// <summary>
    /// Returns null while the current level is not a main game, such as during loading, so
    /// RunUntil's condition can call it at any time.
    /// </summary>
    static GameCarPlayer Car()
    {
        GameSceneMainGame tLevel = GameSceneManager.Singleton().mCurrentLevel as GameSceneMainGame;
        return tLevel == null ? null : tLevel.m_GameCarPlayer;
    }

    // The shop's materials tab sells the race's missile (item 14001) and repair kit (15001); in the classic pursue race
    // the race screen shows their counts, the missile flies at the boss tank (25 HP, as each of the two that the
    // track's missile prop fires) and the kit repairs the car; each button counts down and hides at none.
    [Fact]
    public void AMissileAndARepairKitBoughtInTheShopAreUsedInTheRace()
    {
        Play.ToMainInterface("items38");
        RaceScreenTests.NoTips();
        GameScene.Click("UIMainInterface_OpenShopButton");
        EngineLoop.RunFor(1);
        GameScene.Click("Tabs/2");
        EngineLoop.RunFor(1);
        foreach (string tItem in new string[] { "0/Items/Item_2", "1/Items/Item_0" })
        {
            Assert.True(GameScene.Click(tItem + "/UIShop_BuyButton"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("UITip/Button_0"));
            EngineLoop.RunFor(2);
        }
        GameScene.Click("UIShop/TitlePanelControl/ReturnButton");
        // Start, then the classic pursue route to level 400003 and its start button.
        foreach (string tButton in new string[] { "UIMainInterface_StartGameButton", "ScrollView/0/3", "scrollView/0/9", "400003", "startButton" })
        {
            Assert.True(GameScene.Click(tButton));
            EngineLoop.RunFor(1);
        }
        // The car is looked up again on each poll. The wait ends when the player's car exists and
        // is no longer driven by AI, at most 30 * 10 of RunUntil's steps.
        Assert.True(EngineLoop.RunUntil(() => Car() != null && !Car().mIsControlByAI, 30 * 10));
        Assert.Contains("MissileCount: x1 | FixCount: x1 |", GameScene.Print());
        GameCarTank tTank = GameSceneManager.Singleton().mCurrentLevel.GetComponentInChildren<GameCarTank>();
        Assert.True(GameScene.Click("MissileButton"));
        // The HP is set first so the assert after the kit shows a repair to full.
        Car().SetHP(1000);
        Assert.True(GameScene.Click("FixButton"));
        Assert.Equal(Car().mParameter.GetMaxHP(), Car().mHP);
        // With one of each bought, a single use brings both counts to none and removes both
        // buttons.
        Assert.Null(GameScene.Find("MissileButton"));
        Assert.Null(GameScene.Find("FixButton"));
        EngineLoop.RunFor(6);
        // Three 25-HP hits from 100 leave 25: the player's missile and the two the track's prop
        // fires, within the 6 seconds run here.
        Assert.Equal(100 - 3 * 25, tTank.mHP);
    }

    // The race screen's control button opens the race's control settings: an icon chooses the way to steer and the
    // switch turns the steering arrow off; both are kept (PlayerPrefs) and shown again in a race after a restart.
    [Fact]
    public void TheRaceControlChoiceIsKeptAfterARestart()
    {
        // PlayerPrefs is cleared only here, before the first race, so the second race can see the
        // choices only through what this one kept.
        PlayerPrefs.DeleteAll();
        RaceScreenTests.NoTips();
        GameScene.BuildRace(1001, EGameMainType.GAME_CAREER, 2, 600, 0, false);
        EngineLoop.RunFor(6);
        Assert.True(GameScene.Click("SwitchControlButton"));
        EngineLoop.RunFor(1);
        Assert.NotNull(GameScene.Find("UIMainGameSetting/0/Enable"));
        Assert.True(GameScene.Click("UIMainGameSetting/2"));
        Assert.True(GameScene.Type("UIMainGameSetting/m_Switch/Slider", "0"));
        // Icon 2 gives choice 2, and the slider's 0 turns the arrow off.
        Assert.Equal(2, GlobalValueManager.GetIsEnableOtherControl());
        Assert.False(GlobalValueManager.GetIsEnableArrow());

        // Built again without clearing PlayerPrefs, this race stands for the one after a restart.
        GameScene.BuildRace(1001, EGameMainType.GAME_CAREER, 2, 600, 0, false);
        EngineLoop.RunFor(6);
        Assert.True(GameScene.Click("SwitchControlButton"));
        EngineLoop.RunFor(1);
        Assert.NotNull(GameScene.Find("UIMainGameSetting/2/Enable"));
        Assert.Null(GameScene.Find("UIMainGameSetting/0/Enable"));
        Assert.Contains("[UIMainGameSetting] OffLabel: 关 |", GameScene.Print());
        Assert.False(Car().GetIsEnableSteerArrow());
    }

    static void OpenSettings()
    {
        Assert.True(GameScene.Click("UIMainInterface_ShowFleetButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("SettingButton"));
        EngineLoop.RunFor(1);
    }

    // The settings show only the checked tab's page, the sound page first (as the title bar's settings button asks);
    // the picture page (Tab2's) chooses the quality and the steering page (Tab3's) the way to steer and the arrow; after
    // a restart of the game the pages show the choices kept, and a career race at the kept low quality runs to its result.
    [Fact]
    public void TheSettingsPictureAndSteeringChoicesAreKeptAfterARestart()
    {
        Play.ToMainInterface("set38");
        OpenSettings();
        Assert.NotNull(GameScene.Find("Sound/m_TotalSoundSlider"));
        Assert.Null(GameScene.Find("Image/Quality0"));
        Assert.Null(GameScene.Find("Control/1"));
        Assert.True(GameScene.Click("Tab2"));
        EngineLoop.RunFor(1);
        Assert.Null(GameScene.Find("Sound/m_TotalSoundSlider"));
        Assert.True(GameScene.Click("Image/Quality0"));
        Assert.Equal((int)GlobalConst.EQuality.LOW, GlobalValueManager.GetGlobalQuality());
        Assert.True(GameScene.Click("Tab3"));
        EngineLoop.RunFor(1);
        Assert.Null(GameScene.Find("Image/Quality0"));
        Assert.True(GameScene.Click("Control/1"));
        Assert.True(GameScene.Type("Control/m_Switch/Slider", "0"));
        Assert.Equal(1, GlobalValueManager.GetIsEnableOtherControl());

        // Marking the guide race done on the server keeps the restarted game out of the tutorial.
        GameScene.Server.World.FindCharacterByName("set38").ClientSettings.client_settings.guide_race_flag = 1;
        GameScene.AutoDrive = true;     // the Player's --auto, for the race below
        // Auto drive is needed only while Build runs, and it is reset even if Build fails.
        try
        {
            GameScene.Build();      // the game started again (past the tutorial, whose control choice starts at 0)
        }
        finally
        {
            GameScene.AutoDrive = false;
        }
        EngineLoop.RunFor(8);
        Play.LogIn("set38", "pw");
        EngineLoop.RunFor(3);
        OpenSettings();
        Assert.True(GameScene.Click("Tab2"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Find("Image/Quality0").GetComponent<UIToggle>().value);
        Assert.False(GameScene.Find("Image/Quality2").GetComponent<UIToggle>().value);
        Assert.True(GameScene.Click("Tab3"));
        EngineLoop.RunFor(1);
        Assert.NotNull(GameScene.Find("Control/1/Enable"));
        Assert.Null(GameScene.Find("Control/0/Enable"));
        Assert.Contains("OffLabel: 关 |", GameScene.Print());

        Assert.True(GameScene.Click("UIGameSettingMainUI/TitlePanelControl/ReturnButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIFleet2/Title/ReturnButton"));
        EngineLoop.RunFor(1);
        RaceScreenTests.NoTips();
        foreach (string tButton in new string[] { "UIMainInterface_StartGameButton", "ScrollView/0/0", "1001", "UICareerRacingPreparation_StartButton" })
        {
            Assert.True(GameScene.Click(tButton));
            EngineLoop.RunFor(1);
        }
        Assert.True(EngineLoop.RunUntil(() => Play.Shows("UIResultCount"), 30 * 120));
        Assert.True(Car().m_IsOver);
    }

    // A new player's race of the race selection's item, driven by the Player's --auto, to the count screen and past it.
    static void RaceToResult(string vAccount, params string[] vButtons)
    {
        RaceScreenTests.NoTips();
        Play.NewPlayer(vAccount);
        // Auto drive is on only while ToLogin starts the game, and it is reset even if that fails.
        GameScene.AutoDrive = true;
        try
        {
            Play.ToLogin();
        }
        finally
        {
            GameScene.AutoDrive = false;
        }
        GameScene.Click("m_GreenHandCheckBox");
        Play.LogIn(vAccount, "pw");
        EngineLoop.RunFor(3);
        Assert.True(GameScene.Click("UIMainInterface_StartGameButton"));
        // Each click waits a second first so the screen the previous click opened is up.
        foreach (string tButton in vButtons)
        {
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click(tButton));
        }
        Assert.True(EngineLoop.RunUntil(() => Play.Shows("UIResultCount"), 30 * 120));
        EngineLoop.RunFor(2);
        Assert.True(GameScene.Click("UIResultCount/MaskBg"));
        EngineLoop.RunFor(4);
    }

    // The friends race's result: its rows (the finish time, the reward of the level for the winner) and, past their
    // continue box, the level's board with the player's time and place.
    [Fact]
    public void AFriendsRaceResultShowsItsFinishTimeRewardAndBoard()
    {
        RaceToResult("host38", "ScrollView/0/2", "300001", "UIOwnerRacingPreparation_StartButton");
        // Whole seconds come from truncation: 45.678 s gives 4567, then 45.
        int tSeconds = (int)(Car().mCurrentMoveTime * 100) / 100;
        // The reward text depends only on whether the car finished first.
        string tReward = Car().mCurrentRankNumber == 1 ? "金币" : "无";
        Assert.Contains("Description: 完成时间 | Value: " + tSeconds + "秒 | Description: 获得奖励 | Value: " + tReward + " |", GameScene.Print());
        Assert.True(GameScene.Click("UIResultCarHost/Left/ContinueBox"));
        EngineLoop.RunFor(4);
        // The board's time is compared as the rounded value's default string, so a change in its
        // format or rounding breaks the match.
        Assert.Contains("Place: 1 | Name: host38 | Time: " + System.Math.Round(Car().mCurrentMoveTime, 2) + "秒 |", GameScene.Print());
        Assert.Contains("Rank: 1名 |", GameScene.Print());
    }

    // The reward race's result: its rows (the wanted level and the reward) and, past their continue box, the level's
    // figures (Instance.xml Accounts: the time and the blows), each filled in turn.
    [Fact]
    public void ARewardRaceResultShowsItsRowsAndFigures()
    {
        RaceToResult("bounty38", "ScrollView/1/5", "startButton");
        Assert.Contains("Description: 通缉等级 | Value: C级通缉令 | Description: 悬赏金 | Value: 1000 |", GameScene.Print());
        Assert.True(GameScene.Click("UIResultBounty/Left/ContinueBox"));
        EngineLoop.RunFor(4);
        Assert.Contains("Name: 用时 | Value: " + (int)(Car().mCurrentMoveTime * 100) / 100 + "秒 | Name: 撞击 | Value: " +
            Car().mCollideTimes + "次 |", GameScene.Print());
    }

    // An online race of two (the Player's character from the room screen and a second player, TestClient): the race
    // screen lists the rival with its name and place, which follows the race; the result screen's button leaves it.
    [Fact]
    public void AnOnlineRaceListsTheRivalsPlace()
    {
        Play.ToMainInterface("pvprank1");
        RaceInfo tRace = new RaceInfo();
        tRace.competitionType = CompetitionType.ON_LINE;
        tRace.m_RaceModel = PvpModel.DOUBLE;
        tRace.carQuality = (int)Quality.Gray;
        tRace.selectedCarIDs.Add(ServerWorld.StartCarTemplate);
        Facade.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo("UIOnlineRaceStartInterface", tRace));
        EngineLoop.RunFor(1);
        // The second client is disposed at the end even when an assert fails.
        using (TestClient tOther = new TestClient("pvprank2"))
        {
            // Order matters: join, take the car list, take the scene entry, then report the scene
            // loaded, with engine time run between the steps.
            tOther.Join();
            EngineLoop.RunFor(1);
            tOther.Receive<NotifyPvpCarInfoList>((ushort)EventWebEnum.kMSGIDX_NOTIFY_PVP_CAR_INFO);
            EngineLoop.RunFor(6);
            tOther.Receive<EnterScene>((ushort)EventWebEnum.kMSGIDX_REP_ENTER_SCENE);
            EngineLoop.RunFor(3);
            tOther.Send(new zenvodor.protocol.c2ss.SceneResLoaded());
            EngineLoop.RunFor(3);
            GameCarPathNode tRival = ((GameSceneMainPVP)GameSceneManager.Singleton().mCurrentLevel).m_GameCarList.Find(c => c.mUserName == "pvprank2");
            Assert.Contains("RivalName: pvprank2 | RivalRank: " + OtherTool.ConvertNumberToRankString(tRival.mCurrentRankNumber) + " |", GameScene.Print());
            EngineLoop.RunFor(8);
            Assert.Equal(2, tRival.mCurrentRankNumber);
            Assert.Contains("RivalName: pvprank2 | RivalRank: 02 |", GameScene.Print());

            // the rival finishes; when the server's lose timer (8 real seconds) is over the result lists both, and its
            // button (no reward) leaves it
            tOther.Finish(tRival.mUserID);
            // Runs up to 60 one-second steps, ending as soon as the count screen shows.
            for (int i = 0; i < 60 && !Play.Shows("UIResultCount"); i++)
                EngineLoop.RunFor(1);
            EngineLoop.RunFor(3);
            Assert.True(GameScene.Click("UIResultCount/MaskBg"));
            EngineLoop.RunFor(3);
            Assert.Matches(@"\[UIResultOnline\] m_PlayerName: \[6cb5f9\]pvprank2 \| m_PlayerScore: \[faf580\][0-9.]+秒 \|", GameScene.Print());
            Assert.Contains("m_Rank: 1 | m_PlayerName: [ffffff]pvprank1 | m_PlayerScore: [ffffff]未完成", GameScene.Print());
            Assert.True(GameScene.Click("UIResultOnline/RewardButton"));
            EngineLoop.RunFor(2);
            Assert.False(Play.Shows("UIResultOnline"));
            Assert.True(Play.Shows("UIMainInterface"));
            Assert.Equal(1000u, GameSceneManager.Singleton().mCurrentLevel.m_ID);
        }
    }
}
