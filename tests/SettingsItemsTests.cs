using UnityEngine;
using Xunit;

public class SettingsItemsTests
{
    // A player past the tutorial, logged in again: the game enters the main scene.
    static ServerCharacter Returning(string vAccount)
    {
        Play.NewPlayer(vAccount);
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName(vAccount);
        // Marks the tutorial as done on the server's copy, so the next login goes to the main
        // scene instead of the tutorial.
        tCharacter.ClientSettings.client_settings.guide_race_flag = 1;
        // NewPlayer has already entered the game, so the flag only takes effect after logging out
        // and back in.
        Play.ToLogin();
        Play.LogIn(vAccount, "pw");
        EngineLoop.RunFor(2);
        return tCharacter;
    }

    [Fact]
    public void TheSoundSettingIsKeptInPlayerPrefs()
    {
        Returning("set1");
        System.Console.WriteLine(GameScene.Print());
        // what the title bar's settings button (TitlePanelControl.OnClickSettingButton) sends; the main interface does
        // not offer that button yet
        ShowUIInfo tShow = new ShowUIInfo();
        tShow.UIName = "UIGameSettingMainUI";
        tShow.pSender = UISetting.TAG_Sound;
        UIManager.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, tShow);
        EngineLoop.RunFor(1);
        System.Console.WriteLine(GameScene.Print());
        Assert.True(Play.Shows("UIGameSettingMainUI"));
        // The total volume slider is set to 0.3 and the voice switch's slider to 0, which turns
        // voice off.
        Assert.True(GameScene.Type("m_TotalSoundSlider", "0.3"));
        Assert.True(GameScene.Type("m_SwitchVoice/Slider", "0"));
        EngineLoop.RunFor(1);
        // The defaults (1f and 1) differ from the expected values, so a key that was never written
        // fails the test instead of passing.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat(GlobalValueManager.CONFIGURE_SOUND_TOTAL, 1f));
        Assert.Equal(0, PlayerPrefs.GetInt("CONFIGURE_VOICE_ENABLE", 1));
        Assert.Equal(0.3f, GlobalValueManager.GetTotalVolume());
    }

    // Five part pieces (item 104) compose into one drawing (item 102) for 1000 coins (Resources/Compose.xml).
    static ServerCharacter WithParts(string vAccount, ushort vParts)
    {
        Play.NewPlayer(vAccount);
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName(vAccount);
        tCharacter.ClientSettings.client_settings.guide_race_flag = 1;
        // Slot 0 puts the parts at page0/item0 in the bag. They are added on the server before
        // login, so the bag request below returns them.
        tCharacter.Items.Add(new ServerItem { SlotIdx = 0, ItemTypeIdx = 104, Amount = vParts });
        Play.ToLogin();
        Play.LogIn(vAccount, "pw");
        EngineLoop.RunFor(2);
        // the bag as the game's initial requests fetch it (a re-login to the main scene does not send them yet)
        NetGameFlow.Singleton().SendInitialProtocol();
        EngineLoop.RunFor(1);
        // The bag has to be open to click its first cell.
        GameScene.Click("UIMainInterface_OpenPackButton");
        EngineLoop.RunFor(1);
        System.Console.WriteLine(GameScene.Print());
        return tCharacter;
    }

    [Fact]
    public void AComposeSpendsItsMaterials()
    {
        // With 7 parts and 5 per compose, one compose leaves 7 - 5 = 2 parts and one drawing.
        ServerCharacter tCharacter = WithParts("cmp1", 7);
        Assert.True(Play.Shows("UIPack"));
        Assert.True(GameScene.Click("page0/item0"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIItemComposeBox"));
        Assert.True(GameScene.Click("UIItemComposeBox/ComposeButton"));
        EngineLoop.RunFor(2);
        System.Console.WriteLine(GameScene.Print());
        ItemDataManager tItems = DataUserManager.Singleton().GetItemDataManager();
        // Both the client's counts and the server's stored amount are checked, so a change made on
        // only one side is caught.
        Assert.Equal(2, tItems.GetHasItemCount(104));
        Assert.Equal(1, tItems.GetHasItemCount(102));
        // A new character starts with ServerWorld.StartCopper, and the compose costs 1000 of it.
        Assert.Equal(ServerWorld.StartCopper - 1000, DataUserManager.Singleton().GetUserInfo().CoinCount);
        Assert.Equal(2, tCharacter.Items.Find(i => i.ItemTypeIdx == 104).Amount);
    }

    [Fact]
    public void TooFewMaterialsAreRefused()
    {
        // 4 parts is one short of the 5 needed, so the compose is refused and every count stays
        // where it was.
        ServerCharacter tCharacter = WithParts("cmp2", 4);
        Assert.True(GameScene.Click("page0/item0"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIItemComposeBox/ComposeButton"));
        EngineLoop.RunFor(2);
        ItemDataManager tItems = DataUserManager.Singleton().GetItemDataManager();
        Assert.Equal(4, tItems.GetHasItemCount(104));
        Assert.Equal(0, tItems.GetHasItemCount(102));
        Assert.Equal(4, tCharacter.Items.Find(i => i.ItemTypeIdx == 104).Amount);
    }

    // An active girl (小雪, main id 3001) and roses (item 401) in the bag; her level 2 takes 5 roses (Resources/Model.xml).
    static ServerCharacter WithGirl(string vAccount, ushort vRoses)
    {
        Play.NewPlayer(vAccount);
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName(vAccount);
        tCharacter.ClientSettings.client_settings.guide_race_flag = 1;
        tCharacter.Items.Add(new ServerItem { SlotIdx = 0, ItemTypeIdx = 401, Amount = vRoses });
        ItemGirlHandlers.Girls(tCharacter).Girls[3001] = new ItemGirlHandlers.ServerGirl { MainId = 3001, LockState = 1 };
        Play.ToLogin();
        Play.LogIn(vAccount, "pw");
        EngineLoop.RunFor(2);
        NetGameFlow.Singleton().SendInitialProtocol();
        EngineLoop.RunFor(1);
        return tCharacter;
    }

    [Fact]
    public void ARoseSentRaisesTheGirl()
    {
        // 7 roses and 5 for level 2 leave 7 - 5 = 2 roses, in the client's bag and on the server.
        ServerCharacter tCharacter = WithGirl("girl1", 7);
        Assert.True(GameScene.Click("UIMainInterface_ShowGirlButton"));
        EngineLoop.RunFor(1);
        System.Console.WriteLine(GameScene.Print());
        Assert.True(GameScene.Click("Girl0"));
        EngineLoop.RunFor(1);
        System.Console.WriteLine(GameScene.Print());
        Assert.NotNull(GameScene.Find("UIGirlInfoPanel"));
        Assert.True(GameScene.Click("UIGirlInfoPanel/UpButton"));
        EngineLoop.RunFor(1);
        System.Console.WriteLine(GameScene.Print());
        Assert.NotNull(GameScene.Find("UIGirlSendRose"));
        Assert.True(GameScene.Click("UIGirlSendRose/SendButton"));
        EngineLoop.RunFor(2);
        System.Console.WriteLine(GameScene.Print());
        DataGirlInfo tGirl = CarGirlDataManager.Singleton().GetGirlInfo(3001);
        Assert.Equal(2, tGirl.m_Elem.level);
        Assert.Equal(2, DataUserManager.Singleton().GetItemDataManager().GetHasItemCount(401));
        Assert.Equal(2, tCharacter.Items.Find(i => i.ItemTypeIdx == 401).Amount);
    }

    // A new QQ user signed in through the Tencent screen, marked past the tutorial, who starts the game again (its
    // settings kept) and signs in again: the main interface. The car show's share button takes a screen shot and opens
    // the big-picture share screen.
    static void ToTencentShare(string vAccount)
    {
        PlatformAccount.TypedName = vAccount;
        PlatformAccount.TypedPassword = "pw";
        // The channel must stay Tencent through the rebuild below, so the restarted game is still
        // a Tencent build.
        GameScene.Channel = "Tencent";
        try
        {
            Play.ToLogin();
            GameScene.Click("QQLogin");
            EngineLoop.RunFor(2);
            GameScene.Type("m_NameInput", vAccount);
            GameScene.Click("UICreateCharacter_Create");
            EngineLoop.RunFor(2);
            // Set after creation, so only the second sign-in, after the rebuild, sees the tutorial
            // as done.
            GameScene.Server.World.FindCharacterByName(vAccount).ClientSettings.client_settings.guide_race_flag = 1;
            GameScene.Build();
            EngineLoop.RunFor(8);
        }
        finally { GameScene.Channel = string.Empty; }
        GameScene.Click("QQLogin");
        EngineLoop.RunFor(2);
        GameScene.Click("UIMainInterface_ShowCarDetailButton");
        EngineLoop.RunFor(1);
        GameScene.Click("UIShowCarDetailInterface/ShareButton");
        EngineLoop.RunFor(1);
    }

    [Fact]
    public void APictureSharedToQQFriendsIsSentAndTheShareScreenCloses()
    {
        ToTencentShare("share1");
        Assert.True(Play.Shows("UITencentShareBigPic"));
        Assert.True(GameScene.Click("UITencentShareBigPic/FriendButton"));
        EngineLoop.RunFor(1);
        Assert.False(Play.Shows("UITencentShareBigPic"));
    }

    // The SDK's session has ended (signed out on the SDK's side): it sends nothing and answers "need login"; only a
    // sent share closes the screen.
    [Fact]
    public void AShareTheSDKRefusesLeavesTheShareScreenOpen()
    {
        ToTencentShare("share2");
        // Clearing the SDK's login flag makes the share come back as "need login" instead of sent.
        ChannelSdkActivity.FindClass("com.belravel.ent.car.MainActivityTencent").mLogined = false;
        Assert.True(GameScene.Click("UITencentShareBigPic/ZoneButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UITencentShareBigPic"));
    }

    // The main interface's debug button opens the debug tools only in a build made with debug results or the debug log
    // (MainUI's settings; the Player's build keeps the debug log on).
    [Fact]
    public void TheDebugButtonOpensTheToolsOnlyInABuildWithDebugging()
    {
        Returning("dbg1");
        UIMainInterface tMain = UIManager.Singleton().GetCurrentUIWithName("UIMainInterface") as UIMainInterface;
        // Turning the debug log off leaves this test build with neither debug setting. The finally
        // block restores the on state that the other tests rely on.
        LogManager.IsLog = false;
        try
        {
            tMain.DoubleClickDebugButton();
            EngineLoop.RunFor(1);
            Assert.False(Play.Shows("UIDebug"));
        }
        finally { LogManager.IsLog = true; }
        tMain.DoubleClickDebugButton();
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIDebug"));
    }

    // In a release build the debug tools stay under a lock until its word (DataSet.xml TeamRace/RaceTime) is typed.
    [Fact]
    public void TheDebugLockRefusesAWrongWord()
    {
        Play.ToLogin();
        // The lock only guards the tools in a release build. Both statics are reset in finally,
        // because unLock would otherwise stay set for later tests.
        GlobalConst.IsRelease = true;
        try
        {
            GameObject tTools = new GameObject("Tools");
            tTools.SetActive(false);
            GameObject tLockObject = new GameObject("Lock");
            UIDebugLock tLock = tLockObject.AddComponent<UIDebugLock>();
            tLock.m_Lable = tLockObject.AddComponent<UILabel>();
            tLock.m_VisibleRoot = tTools;
            // One step runs the lock's start. In a release build the lock stays shown.
            EngineLoop.Step();
            Assert.True(tLockObject.activeSelf);
            // A wrong word keeps the tools hidden and unLock false.
            tLock.m_Lable.text = "debug";
            tLock.OnButtonClick();
            Assert.False(tTools.activeSelf);
            Assert.False(UIDebugLock.unLock);
            // The right word is the configured text that this lock compares against.
            tLock.m_Lable.text = DataConfigGame.CarTeam_gameStartTimeTxt;
            tLock.OnButtonClick();
            Assert.True(tTools.activeSelf);
            Assert.False(tLockObject.activeSelf);
        }
        finally
        {
            GlobalConst.IsRelease = false;
            UIDebugLock.unLock = false;
        }
    }
}
