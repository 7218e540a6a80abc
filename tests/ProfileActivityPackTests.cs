using UnityEngine;
using Xunit;

// The profile's driving ability, signature and name, the activity page's points and chests, the pack's
// sell and dismantle, and the buttons that only a prefab calls.
public class ProfileActivityPackTests
{
    // The debug tools put items ("<item id>,<count>") into the bag; the pack's first item is clicked.
    static void ClickInThePack(string vItems)
    {
        GameScene.Click("DebugButton");
        EngineLoop.RunFor(1);
        // The debug input is "item," and the list, e.g. "item,401,3"; LocalButton applies it and
        // MaskBg closes the debug screen before the pack opens.
        GameScene.Type("UIDebug/Input", "item," + vItems);
        GameScene.Click("LocalButton");
        EngineLoop.RunFor(1);
        GameScene.Click("UIDebug/MaskBg");
        GameScene.Click("UIMainInterface_OpenPackButton");
        EngineLoop.RunFor(1);
        // A new character's bag is empty, so its first cell holds the debug items.
        Assert.True(GameScene.Click("page0/item0"));
        EngineLoop.RunFor(1);
    }

    [Fact]
    public void ADrivingSkillIsRaisedForItsDriverXmlCostUpToItsLastLevel()
    {
        Play.ToMainInterface("drive1");
        DataUserInfo tInfo = DataUserManager.Singleton().GetUserInfo();
        GameScene.Click("UIMainInterface_OpenAchievementButton");
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("DriveButton"));
        EngineLoop.RunFor(1);
        Assert.Contains("Level: 0级 | Intro: 反应等级0 | CostLabel: 1000", GameScene.Print());

        Assert.True(GameScene.Click("Ability0/Front/Cost/UpButton"));
        EngineLoop.RunFor(4);
        // A new character has 10000 coins; level 0's cost of 1000 leaves 9000.
        Assert.Equal(9000UL, tInfo.CoinCount);
        Assert.Equal(1, tInfo.reaction_level);
        Assert.Contains("Level: 1级 | Intro: 反应等级1 | CostLabel: 2000", GameScene.Print());

        Assert.True(GameScene.Click("Ability0/Front/Cost/UpButton"));
        EngineLoop.RunFor(4);
        // 9000 minus level 1's cost of 2000 leaves 7000; level 2 is the last.
        Assert.Equal(7000UL, tInfo.CoinCount);
        Assert.Equal(2, tInfo.reaction_level);
        Assert.False(GameScene.Click("Ability0/Front/Cost/UpButton"));   // the last level: no cost, no up button
    }

    [Fact]
    public void TheSignatureAndANewNameForItsDiamondsAreSetAndAForbiddenWordIsRefused()
    {
        Play.ToMainInterface("sign1");
        DataUserInfo tInfo = DataUserManager.Singleton().GetUserInfo();
        GameScene.Click("UIMainInterface_OpenAchievementButton");
        EngineLoop.RunFor(1);
        GameScene.Click("SignButton");
        EngineLoop.RunFor(1);
        GameScene.Type("SignInput", "一路狂飙");
        Assert.True(GameScene.Click("SetSignButton"));
        EngineLoop.RunFor(1);
        Assert.Contains("m_signLabel: 一路狂飙", GameScene.Print());
        GameScene.Click("Button_0");

        GameScene.Type("NameInput", "外挂王");
        GameScene.Click("SetNameButton");
        EngineLoop.RunFor(1);
        // The forbidden word is refused before any charge: diamonds stay at 100.
        Assert.Contains("Message: 含有敏感词，请重新输入", GameScene.Print());
        Assert.Equal(100UL, tInfo.DiamondCount);

        GameScene.Type("NameInput", "车神");
        GameScene.Click("SetNameButton");
        EngineLoop.RunFor(1);
        Assert.Equal(50UL, tInfo.DiamondCount);     // DataSet.xml's PlayerName/Change: 3_50
        Assert.Equal("车神", tInfo.UserName);
        // The rename reaches the server's character, not only the client's label.
        Assert.NotNull(GameScene.Server.World.FindCharacterByName("车神"));
        GameScene.Click("Button_0");
        GameScene.Click("CloseButton");
        // The profile is left and reopened so the label comes from newly read data.
        GameScene.Click("UIProfile/TitlePanelControl/ReturnButton");
        GameScene.Click("UIMainInterface_OpenAchievementButton");
        EngineLoop.RunFor(1);
        Assert.Contains("m_QQNameLabel: 车神", GameScene.Print());
    }

    [Fact]
    public void ACareerRaceReachesTheFirstActivityChestWhoseRewardIsTakenOnce()
    {
        Play.ToMainInterface("activechest1");
        DataUserInfo tInfo = DataUserManager.Singleton().GetUserInfo();
        zenvodor.protocol.c2ss.ReqCalcInstanceResult tResult = new zenvodor.protocol.c2ss.ReqCalcInstanceResult();
        tResult.result.instance_type_idx = 1001;
        tResult.result.ranking = 1;
        GameScene.Main.GetComponent<NetEventSender>().SendEvent(GameEvent.WebEvent.kMSGIDX_REQ_CALC_INSTANCE_RESULT, tResult);
        EngineLoop.RunFor(1);
        Assert.Equal(20, tInfo.active_sum);     // Active.xml: one career race, 20 points
        ulong tCoins = tInfo.CoinCount;

        GameScene.Click("UIMainInterface_ActivityButton");
        EngineLoop.RunFor(1);
        Assert.Contains("ActiveNum: 20 |", GameScene.Print());
        Assert.False(GameScene.Click("Chest(Clone)#2"));     // 40 points: not reached
        Assert.True(GameScene.Click("Chest(Clone)#1"));
        EngineLoop.RunFor(1);
        Assert.Equal(tCoins + 2000, tInfo.CoinCount);      // ActiveReward.xml ID 1: 2000 coins
        // The taken chest no longer clicks; the same request sent directly still adds nothing.
        Assert.False(GameScene.Click("Chest(Clone)#1"));
        ActivityActiveDataManager.Singleton().SendGetActiveItem(1);
        EngineLoop.RunFor(1);
        Assert.Equal(tCoins + 2000, tInfo.CoinCount);
    }

    [Fact]
    public void AnItemIsSoldFromItsInfoBoxForItsItemXmlPrice()
    {
        Play.ToMainInterface("sell1");
        DataUserInfo tInfo = DataUserManager.Singleton().GetUserInfo();
        ClickInThePack("401,3");     // the debug tools put three roses into the bag
        // Three roses at 10 each give 30.
        Assert.Contains("sellLabel: 卖出 | m_txtSellPrice: 30（单价 10） |", GameScene.Print());
        Assert.True(GameScene.Click("UIItemInfoBox/sellButton"));
        EngineLoop.RunFor(1);
        Assert.False(Play.Shows("UIItemInfoBox"));
        // 10000 + 30 = 10030; all three leave the bag in one sale.
        Assert.Equal(10030UL, tInfo.CoinCount);
        Assert.Equal(0, DataUserManager.Singleton().GetItemDataManager().GetHasItemCount(401));
        Assert.Contains("格子数 : 0/100", GameScene.Print());     // the bag's screen lists it no more
    }

    // A part's info box (Item.xml MainType 2) offers 分解 instead of a sale: the part leaves the bag, and the pack shows
    // the server's result (no data file says what separating gives, so it gives nothing).
    [Fact]
    public void APartIsSeparatedFromItsInfoBox()
    {
        Play.ToMainInterface("separate1");
        ClickInThePack("103,1");     // a level-2 part (101's next level)
        Assert.Contains("sellLabel: 分解 |", GameScene.Print());
        Assert.True(GameScene.Click("UIItemInfoBox/sellButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIGetReward"));
        Assert.Equal(0, DataUserManager.Singleton().GetItemDataManager().GetHasItemCount(103));
        // The server's bag is empty too, not only the client's count.
        Assert.Empty(GameScene.Server.World.FindCharacterByName("separate1").Items);
        Assert.Contains("格子数 : 0/100", GameScene.Print());
    }

    // A part's info box (not a piece's compose box) offers its level-up: OkButton opens the part upgrade for the bag
    // part, which feeds it the other part of its stack (100 experience for 10 coins each) up to 103 (SubUnit.xml).
    [Fact]
    public void ABagPartIsUpgradedFromItsInfoBox()
    {
        Play.ToMainInterface("bagpart1");
        ClickInThePack("101,2");
        Assert.True(GameScene.Click("UIItemInfoBox/OkButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIPartUpGrade"));
        Assert.True(GameScene.Click("AllSelectButton"));
        Assert.True(GameScene.Click("UpGradeButton"));
        EngineLoop.RunFor(2);
        // Two 101s in one stack become a single 103 in slot 0: the fed part is used up.
        ServerItem tPart = GameScene.Server.World.FindCharacterByName("bagpart1").Items.Find(i => i.SlotIdx == 0);
        Assert.Equal(103u, tPart.ItemTypeIdx);
        Assert.Equal(1, tPart.Amount);
        Assert.Equal(9000UL, DataUserManager.Singleton().GetUserInfo().CoinCount);
        Assert.Equal(1, DataUserManager.Singleton().GetItemDataManager().GetHasItemCount(103));
        Assert.Contains("m_nameLabel: 高级改装零件 | m_lvLabel: Lv2", GameScene.Print());
    }

    [Fact]
    public void ThePlayersNameTheTasksGoButtonAndTheNewGirlsCheckButtonLeadOn()
    {
        Play.ToMainInterface("buttons1");
        Assert.True(GameScene.Click("PlayerNameButton"));
        EngineLoop.RunFor(2);
        // The detail screen shows the character's own name and ID.
        Assert.Contains("m_playerName: buttons1 | m_playerID: ID : " + DataUserManager.Singleton().GetUserInfo().ID, GameScene.Print());
        GameScene.Click("UIPlayerDetailInfo/ReturnButton");
        EngineLoop.RunFor(1);

        // the first task's guide (Task.xml GuideID 3) points at the main interface's start button; its button ends it
        GameScene.Click("UIMainInterface_MissionButton");
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("GuideButton"));
        EngineLoop.RunFor(1);
        Assert.False(Play.Shows("UITask"));
        Assert.Contains("[UIGuide] m_label: 点击开始比赛，跑完第一场生涯赛。 | m_btnObj: 好的 |", GameScene.Print());
        // Clicking the guide's button must close the guide.
        Assert.True(GameScene.Click("m_btnObj"));
        Assert.DoesNotContain("[UIGuide]", GameScene.Print());

        ShowUIInfo tNewGirl = new ShowUIInfo();
        tNewGirl.UIName = "UINewGirlOpen";
        tNewGirl.pSender = 300101u;
        GameScene.Main.GetComponent<NetEventSender>().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, tNewGirl);
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UINewGirlOpen/CheckButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIGirl"));
    }

    // An old Tencent client (below AppMaster.xml's LoginClientVersion) with UpdateClientByTencent set: the update tip's
    // button asks the SDK whether an update is there, UIClientUpdate offers it, and its normal update starts the download.
    [Fact]
    public void AnOldTencentClientStartsItsUpdate()
    {
        string tVersion = GlobalValueManager.GetClientVersion();
        GlobalValueManager.SetClientVersion("1.9");
        GameScene.Channel = "Tencent";
        try
        {
            Play.ToLogin();
        }
        finally
        {
            GameScene.Channel = string.Empty;
            GlobalValueManager.SetClientVersion(tVersion);
        }
        // Set on the loaded AppMaster data after the load and before the tip's button is pressed.
        DataConfigAppMaster.Singleton().m_Info.UpdateClientByTencent = true;
        Assert.True(GameScene.Click("Button_0"));
        EngineLoop.RunFor(2);
        Assert.True(Play.Shows("UIClientUpdate"));
        Assert.True(GameScene.Click("NormalUpdateButton"));
        EngineLoop.RunFor(2);
        Assert.Equal(UIClientUpdate.DownLoadPhase.DownLoading, UIClientUpdate.m_DownLoadPhase);
        // The download starts at 0MB.
        Assert.Contains("Label: 普通更新(0MB/", GameScene.Print());
    }
}
