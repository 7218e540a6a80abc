using UnityEngine;
using Xunit;

public class ActivityGirlDebugTests
{
    // A new player in the main interface (the green-hand tutorial unticked).
    static DataUserInfo MainInterface(string vAccount)
    {
        // Each test gives its own account, so the player starts with ServerWorld.StartCopper and
        // StartGold and the expected totals can be written from them.
        Play.ToMainInterface(vAccount);
        // Tests keep this info and read its counts after later clicks, so they rely on it showing
        // what the server answers afterwards.
        return DataUserManager.Singleton().GetUserInfo();
    }

    /// <summary>
    /// Tests pass the account as the name, so the server's character is found by the account it
    /// logged in with.
    /// </summary>
    static ServerCharacter ServerPlayer(string vName)
    {
        return GameScene.Server.World.FindCharacterByName(vName);
    }

    // The activity screen's sign-in page (the fifth tag): signing gives the day's reward and the page then says so.
    [Fact]
    public void TheSignInPageSaysTheDayIsSignedAfterItsReward()
    {
        DataUserInfo tInfo = MainInterface("act11");
        Assert.True(GameScene.Click("UIMainInterface_ActivityButton"));
        // One RunFor after a click lets the screen open or the server answer before the next step
        // reads it.
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("TagItem(Clone)#5"));
        EngineLoop.RunFor(1);
        // The label before signing; after the reward it reads 今日已签到, which makes the page's state
        // visible.
        Assert.Contains("SignButton: 签到 |", GameScene.Print());
        Assert.True(GameScene.Click("SignButton"));
        EngineLoop.RunFor(1);
        // The sign-in gives 2000 copper. A fresh account starts at StartCopper, so the total is
        // StartCopper + 2000.
        Assert.Equal(ServerWorld.StartCopper + 2000, tInfo.CoinCount);
        Assert.Contains("SignButton: 今日已签到 |", GameScene.Print());
    }

    // The activity page (the first tag) lists Active.xml's tasks with their progress.
    [Fact]
    public void TheActivityPageListsTheActiveTasks()
    {
        MainInterface("act12");
        GameScene.Click("UIMainInterface_ActivityButton");
        EngineLoop.RunFor(1);
        string tScreen = GameScene.Print();
        // IDs run from 1 to GetActiveCount(). With no tasks configured, the loop asserts nothing.
        for (uint i = 1; i <= DataConfigActive.Singleton().GetActiveCount(); i++)
            Assert.Contains("Info: " + DataConfigActive.Singleton().GetConfigInfoWithID(i).Intro + " | Step: ", tScreen);
    }

    // Two cars bought on the buy-car screen make three: the collector achievement (car count) is reached, its reward
    // taken from the profile's honours once; asked again, the server gives nothing.
    [Fact]
    public void TwoBoughtCarsReachTheCollectorWhoseRewardIsTakenOnce()
    {
        DataUserInfo tInfo = MainInterface("ach11");
        GameScene.Click("UIMainInterface_BuyCarButton");
        EngineLoop.RunFor(2);
        GameScene.Click("BuyButton");
        EngineLoop.RunFor(2);
        // OKButton closes the purchase's confirmation. The next car is picked at once, with no
        // wait between.
        GameScene.Click("OKButton");
        GameScene.Click("UIBuyCarInterface/UIMainInterface_NextCarButton");
        GameScene.Click("BuyButton");
        EngineLoop.RunFor(2);
        GameScene.Click("OKButton");
        // HasReward is asked with the achievement type as a byte. The request below casts it back
        // to the enum.
        byte tType = (byte)zenvodor.app.achievement.AchievementType.ACHIEVEMENT_CAR_COUNT_TYPE;
        Assert.True(AchievementDataManager.Singleton().HasReward(tType));

        GameScene.Click("UIBuyCarInterface/TitlePanelControl/ReturnButton");
        EngineLoop.RunFor(3);
        Assert.True(GameScene.Click("UIMainInterface_OpenAchievementButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("honor1"));
        EngineLoop.RunFor(1);
        Assert.Contains("m_txt_title: 收藏家 |", GameScene.Print());
        // The purchases have spent copper, so the base is read just before taking rather than from
        // StartCopper.
        ulong tCoins = tInfo.CoinCount;
        Assert.True(GameScene.Click("TakeButton"));
        EngineLoop.RunFor(1);
        Assert.Equal(tCoins + 5000, tInfo.CoinCount);
        Assert.False(AchievementDataManager.Singleton().HasReward(tType));

        // This repeats the request past the screen. An unchanged server copper shows the second
        // award is refused.
        zenvodor.protocol.c2ss.ReqGetAchievementAward tReq = new zenvodor.protocol.c2ss.ReqGetAchievementAward();
        tReq.achievement_type = (zenvodor.app.achievement.AchievementType)tType;
        GameScene.Main.GetComponent<NetEventSender>().SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_GET_ACHIEVEMENT_AWARD, tReq);
        EngineLoop.RunFor(1);
        Assert.Equal(tCoins + 5000, ServerPlayer("ach11").Copper);
    }

    // A part upgraded in the garage finishes the upgrade task (改装新手), whose reward the task screen takes once.
    [Fact]
    public void AnUpgradedPartFinishesTheUpgradeTaskWhoseRewardIsTakenOnce()
    {
        DataUserInfo tInfo = MainInterface("task11");
        GameScene.Click("UIMainInterface_CarModificationButton");
        EngineLoop.RunFor(1);
        GameScene.Click("UIUpdateCarInterface/AttributePanel/UpgradeButton");
        EngineLoop.RunFor(2);
        // The upgrade alone makes task 2 ready to draw, before the task screen is opened.
        Assert.True(TaskDataManager.Instance.GetTaskInfo(2).isDrawState);
        GameScene.Click("UIUpdateCarInterface/TitlePanelControl/ReturnButton");

        Assert.True(GameScene.Click("UIMainInterface_MissionButton"));
        EngineLoop.RunFor(1);
        Assert.Contains("m_txtTitle: 改装新手 | m_txtProgress: 100% |", GameScene.Print());
        Assert.True(GameScene.Click("HandleButton"));
        EngineLoop.RunFor(1);
        // The server's Gold shows on the client as DiamondCount, so 20 gold is 20 more diamonds.
        Assert.Equal(ServerWorld.StartGold + 20, tInfo.DiamondCount);
        // A taken task leaves the client's list.
        Assert.Null(TaskDataManager.Instance.GetTaskInfo(2));
        // A second request for task 2 goes straight to the server; its Gold stays at StartGold +
        // 20.
        TaskNetManager.Instance.ReqGetTaskAward(2, 1, 1);
        EngineLoop.RunFor(1);
        Assert.Equal(ServerWorld.StartGold + 20, ServerPlayer("task11").Gold);
    }

    // Level 1001 raced (the Player's --race start with an account) unlocks the girls (Model.xml): the server pushes them
    // (kGirlListAdd), new to the client; back at the main interface, with roses (item 401) that the test puts in the
    // server's bag, both are activated, the first taken along (出战) and raised.
    [Fact]
    public void ARaceUnlocksGirlsWhoAreActivatedChosenAndRaisedWithRoses()
    {
        // No preferences stored by earlier tests carry into this race start.
        PlayerPrefs.DeleteAll();
        RaceScreenTests.NoTips();
        GameScene.BuildRace(1001, EGameMainType.GAME_CAREER, 2, 600, 3, true, "girl11", "pw");
        EngineLoop.RunFor(40);
        // The server's push alone puts girl 3001 on the client, marked new as 300101.
        Assert.NotNull(CarGirlDataManager.Singleton().GetGirlInfo(3001));
        Assert.True(CarGirlDataManager.Singleton().GetNewUnlockGirl(300101));
        ServerCharacter tChar = ServerPlayer("girl11");
        // Roses are added only on the server's bag. The client sees them only after the initial
        // requests fetch the bag again.
        tChar.Items.Add(new ServerItem { SlotIdx = 0, ItemTypeIdx = 401, Amount = 7 });
        NetGameFlow.Singleton().SendInitialProtocol();     // the bag, as the game's initial requests fetch it
        EngineLoop.RunFor(1);
        // The result screens are closed in the order they come, until the main interface returns.
        GameScene.Click("UIResultCount/MaskBg");
        EngineLoop.RunFor(3);
        GameScene.Click("UIResultCareerNew/MaskBg");
        EngineLoop.RunFor(3);
        GameScene.Click("UILackStarTip/ReturnButton");
        EngineLoop.RunFor(5);

        Assert.True(GameScene.Click("UIMainInterface_ShowGirlButton"));
        EngineLoop.RunFor(1);
        Assert.Contains("m_txtName: 小雪 | m_txtLv: LV1 | m_txtIntro: 提升金币收益 | m_txtName: 小美 |", GameScene.Print());
        // activating a locked girl (a rose each) takes her along
        foreach (string tCard in new string[] { "Girl0", "Girl1" })
        {
            Assert.True(GameScene.Click(tCard));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("UITip/Button_0"));
            EngineLoop.RunFor(1);
        }
        Assert.Equal(1, ItemGirlHandlers.Girls(tChar).Girls[3001].LockState);
        // The last one activated, 3002, is taken along. Choosing 3001 afterwards needs the info
        // panel's button.
        Assert.Equal(3002u, ItemGirlHandlers.Girls(tChar).Current);
        Assert.True(GameScene.Click("Girl0"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIGirlInfoPanel/CurrentButton"));
        EngineLoop.RunFor(1);
        Assert.Equal(3001u, ItemGirlHandlers.Girls(tChar).Current);
        // The client's selection uses the 300101 form of the girl, not her ID 3001.
        Assert.Equal(300101u, CarGirlDataManager.Singleton().m_SelectGirlID);
        Assert.True(GameScene.Click("UIGirlInfoPanel/UpButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIGirlSendRose/SendButton"));
        EngineLoop.RunFor(2);
        Assert.Equal(2, CarGirlDataManager.Singleton().GetGirlInfo(3001).m_Elem.level);
        Assert.Null(tChar.Items.Find(i => i.ItemTypeIdx == 401));
    }

    // The main interface's hidden debug button opens the debug tools (the Player's build logs); a number typed and the
    // change-diamonds button set the character's diamonds on the server, which answers as for any change of them; the item
    // command puts items into the bag.
    [Fact]
    public void TheDebugToolsSetTheDiamondsToATypedNumber()
    {
        DataUserInfo tInfo = MainInterface("debug11");
        Assert.True(GameScene.Click("DebugButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIDebug"));
        // The typed number sets the diamonds rather than adding to them: 777 on the server and on
        // the client alike.
        Assert.True(GameScene.Type("UIDebug/Input", "777"));
        Assert.True(GameScene.Click("ChangeGoldButton"));
        EngineLoop.RunFor(1);
        Assert.Equal(777ul, ServerPlayer("debug11").Gold);
        Assert.Equal(777ul, tInfo.DiamondCount);
        Assert.Contains("m_DiamondsCount: 777 |", GameScene.Print());
        // the local item command asks the server to create items in the bag, which the pack then lists
        Assert.True(GameScene.Type("UIDebug/Input", "item,101,3"));
        Assert.True(GameScene.Click("LocalButton"));
        EngineLoop.RunFor(1);
        // The mask closes the debug screen, so the pack button below it can be clicked.
        Assert.True(GameScene.Click("UIDebug/MaskBg"));
        Assert.False(Play.Shows("UIDebug"));
        Assert.True(GameScene.Click("UIMainInterface_OpenPackButton"));
        EngineLoop.RunFor(1);
        Assert.Contains("NameLabel: [4cff00]改装零件[-] | LvLabel: Lv1 | NumLabel: 3 |", GameScene.Print());
    }
}
