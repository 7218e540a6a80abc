using UnityEngine;
using Xunit;
using static zenvodor.protocol.c2ss;

// Requests that screens send and the server answers: a career chapter's star chest, the classic map's
// total-score reward, an item used from the pack, a part fitted from the pack and upgraded, and leaving a two-player
// room while waiting.
public class UnansweredRequestsTests
{
    /// <summary>
    /// Sends as the client would, then runs one frame so the server's answer has arrived before the
    /// asserts.
    /// </summary>
    static void Send(uint vEvent, object vRequest)
    {
        GameScene.Main.GetComponent<NetEventSender>().SendEvent(vEvent, vRequest);
        EngineLoop.RunFor(1);
    }

    // A chapter's levels all won with their five stars (drift, perfect drifts, time, first place, finish) go to the
    // server as the race scene sends them and into the client's career list as its result does; the map's chest
    // button then takes the chest (ChaterGift.xml 1: 3000 coins and two energy potions) once, and the next click shows
    // the taken chest only.
    [Fact]
    public void ACareerChaptersStarChestIsTakenOnce()
    {
        Play.ToMainInterface("chapter1");
        // The chapter's six levels, 1001 to 1006.
        for (uint tId = 1001; tId <= 1006; ++tId)
        {
            ReqCalcInstanceResult tResult = new ReqCalcInstanceResult();
            tResult.result.instance_type_idx = tId;
            // Ranking 1 earns the first-place star; the values below are set high enough for the
            // other stars.
            tResult.result.ranking = 1;
            tResult.result.cost_time = 60000;
            tResult.result.drift_distance = 15000;
            tResult.result.perfect_dirft = 2;
            Send(GameEvent.WebEvent.kMSGIDX_REQ_CALC_INSTANCE_RESULT, tResult);
            // The client's career list gets the 5 stars directly, as the result screen would give
            // them.
            DataUserManager.Singleton().GetUserInstance().UpdateCarrerInfo(tId, 5);
        }
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName("chapter1");
        // Coins are read before the chest, so the 3000 checks as a difference.
        ulong tCoins = tCharacter.Copper;
        GameScene.Click("UIMainInterface_StartGameButton");
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("ScrollView/0/0"));     // the map shows the new level unlocked, left and opened again
        EngineLoop.RunFor(5);
        Assert.True(GameScene.Click("UICareerMapInterface/ReturnButton"));
        EngineLoop.RunFor(1);
        // This second opening of the chapter shows the chest button.
        Assert.True(GameScene.Click("ScrollView/0/0"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("GetButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIResultCareerReward"));
        Assert.Equal(tCoins + 3000, tCharacter.Copper);
        Assert.Equal(tCoins + 3000, DataUserManager.Singleton().GetUserInfo().CoinCount);
        Assert.Equal(2, ItemDataManager.Instance.GetHasItemCount(201));
        // The client now marks chapter 1's chest as taken.
        Assert.Equal(1u, DataUserManager.Singleton().GetUserInfo().chapterRewardFlag);

        // again: the server refuses it, nothing more is credited
        ReqChaterReward tAgain = new ReqChaterReward();
        // Rule 1 is chapter 1's chest, the one just taken.
        tAgain.rule_idx = 1;
        Send(GameEvent.WebEvent.kMSGIDX_REQ_CHATER_REWARD, tAgain);
        Assert.Equal(tCoins + 3000, tCharacter.Copper);
        Assert.Equal(2, ItemDataManager.Instance.GetHasItemCount(201));
    }

    // A classic level of the distance rule (400001, ExType 3) driven far enough for 10 points, reported as the race scene
    // reports it and counted as its result counts it; the classic map's reward button, the take button and its tip
    // take Rank.xml's 200 coins for 6-11 points once: the button then says taken and the server refuses another.
    [Fact]
    public void TheClassicTotalScoreRewardIsTakenOnce()
    {
        Play.ToMainInterface("classicr1");
        ReqCalcInstanceResult tResult = new ReqCalcInstanceResult();
        tResult.result.instance_type_idx = 400001;
        tResult.result.total_distance = 100;
        Send(GameEvent.WebEvent.kMSGIDX_REQ_CALC_INSTANCE_RESULT, tResult);
        // The client's own count gets the same 100, as the result screen would count it.
        DataUserManager.Singleton().GetUserInstance().UpdateCompetitionEleInfo(zenvodor.app.scene.CompetitionType.ClassicRace, 400001, 100);
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName("classicr1");
        ulong tCoins = tCharacter.Copper;
        GameScene.Click("UIMainInterface_StartGameButton");
        EngineLoop.RunFor(1);
        // The classic map in the career list.
        Assert.True(GameScene.Click("ScrollView/0/3"));
        EngineLoop.RunFor(1);
        // The lowercase scrollView is the classic map's own list, not the ScrollView above.
        Assert.True(GameScene.Click("scrollView/0/2"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("GetRewardButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("GetButton"));
        EngineLoop.RunFor(1);
        // Confirms the take in its tip.
        Assert.True(GameScene.Click("Button_0"));
        EngineLoop.RunFor(1);
        Assert.Contains(Localization.Get("RACE_CLASSIC_GETREWARDSUCCESS"), GameScene.Print());
        Assert.Contains("Label: 已领取", GameScene.Print());
        Assert.Equal(tCoins + 200, tCharacter.Copper);
        Assert.Equal(tCoins + 200, DataUserManager.Singleton().GetUserInfo().CoinCount);
        // Closes the success tip.
        Assert.True(GameScene.Click("Button_0"));
        EngineLoop.RunFor(1);

        ReqClassicalItegralReward tAgain = new ReqClassicalItegralReward();
        // Rule type 3 is the distance rule's ExType, whose reward was just taken.
        tAgain.instance_rule_type = 3;
        Send(GameEvent.WebEvent.kMSGIDX_REQ_CLASSICAL_INTEGRAL_REWARD, tAgain);
        Assert.Contains(Localization.Get("RACE_CLASSIC_GETREWARDFAIL"), GameScene.Print());
        Assert.Equal(tCoins + 200, tCharacter.Copper);
    }

    // The two-player room while it waits for the second player: its quit button leaves it (the server drops the player
    // from the room and closes it for them: the "match cancelled" tip, the room screen gone, no time-out later), and the
    // car selection's OK button enters a room again.
    [Fact]
    public void LeavingAWaitingTwoPlayerRoomLetsThePlayerEnterAgain()
    {
        OnlineRaceTests.ToRaceSelectionPastTask1("leave1");
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName("leave1");
        Assert.True(GameScene.Click("ScrollView/1/7"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("doubleModelButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("button_1"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("okButton"));
        EngineLoop.RunFor(1);
        // The player alone in a room for two.
        Assert.Contains("参赛人数[0fa1df] 1/2", GameScene.Print());
        Assert.NotNull(PvpHandlers.MatchOf(tCharacter));

        Assert.True(GameScene.Click("cancelButton"));
        EngineLoop.RunFor(1);
        Assert.Contains(Localization.Get("RACE_ONLINE_CANCEL"), GameScene.Print());
        Assert.False(Play.Shows("UIOnlineRaceStartInterface"));
        Assert.True(Play.Shows("UIOnlineRaceGradeSelection"));
        // The server has dropped the player from the room.
        Assert.Null(PvpHandlers.MatchOf(tCharacter));
        Assert.True(GameScene.Click("Button_0"));
        // Sixteen seconds: if the closed room still had a time-out pending, its tip would show
        // within this run.
        EngineLoop.RunFor(16);
        Assert.DoesNotContain(Localization.Get("RACE_ONLINE_CANNOTENTER"), GameScene.Print());

        Assert.True(GameScene.Click("okButton"));
        EngineLoop.RunFor(1);
        Assert.Contains("参赛人数[0fa1df] 1/2", GameScene.Print());
        Assert.NotNull(PvpHandlers.MatchOf(tCharacter));
        // Leaves again, so no room stays open for this player.
        Assert.True(GameScene.Click("cancelButton"));
        EngineLoop.RunFor(1);
        Assert.Null(PvpHandlers.MatchOf(tCharacter));
    }

    // A player with three parts (item 101, the engine slot's part) and two energy potions (item 201: 5 energy each) in
    // the bag, in the game past the tutorial, the bag fetched as the game's initial requests fetch it.
    static ServerCharacter WithItems(string vAccount)
    {
        Play.NewPlayer(vAccount);
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName(vAccount);
        // With the tutorial marked done, the login sends the player to the main interface instead.
        tCharacter.ClientSettings.client_settings.guide_race_flag = 1;
        tCharacter.Items.Add(new ServerItem { SlotIdx = 0, ItemTypeIdx = 101, Amount = 3 });
        tCharacter.Items.Add(new ServerItem { SlotIdx = 1, ItemTypeIdx = 201, Amount = 2 });
        // A fresh login so the client sees the items added on the server.
        Play.ToLogin();
        Play.LogIn(vAccount, "pw");
        EngineLoop.RunFor(2);
        // The bag is filled only by these initial requests.
        NetGameFlow.Singleton().SendInitialProtocol();
        EngineLoop.RunFor(1);
        return tCharacter;
    }

    // The pack's potion, clicked, is used: one fewer in the pack, its energy on server and client, the reward screen.
    [Fact]
    public void AnItemIsUsedFromThePack()
    {
        ServerCharacter tCharacter = WithItems("use1");
        Assert.True(GameScene.Click("UIMainInterface_OpenPackButton"));
        EngineLoop.RunFor(1);
        // Slot 1 holds the potion.
        Assert.True(GameScene.Click("page0/item1"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIGetReward"));
        Assert.Equal(1, ItemDataManager.Instance.GetHasItemCount(201));
        Assert.Equal(1, tCharacter.Items.Find(i => i.ItemTypeIdx == 201).Amount);
        // 5 energy for one potion.
        Assert.Equal(ServerWorld.StartPhysical + 5, tCharacter.Physical);
        Assert.Equal(ServerWorld.StartPhysical + 5, DataUserManager.Singleton().GetUserInfo().PhysicalCount);
        Assert.Contains("NumLabel: 1", GameScene.Print());
    }

    // The garage's part tab, the empty engine slot opens the pack with the parts for it; one clicked is fitted onto the
    // car, and the pack closes. The upgrade button opens the part upgrade, which feeds it a part (100 experience for 10
    // coins each: 1000) up to its next level (SubUnit.xml 101 -> 103); its return button closes it. The take-off button
    // and tip put it back into the bag for 500 coins.
    [Fact]
    public void APartIsFittedUpgradedAndTakenOff()
    {
        ServerCharacter tCharacter = WithItems("part1");
        ServerCar tCar = tCharacter.Cars[0];
        Assert.True(GameScene.Click("UIMainInterface_CarModificationButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("SubUnitTab"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("Item_0"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIPack"));
        // Slot 0 holds the parts, item 101.
        Assert.True(GameScene.Click("page0/item0"));
        EngineLoop.RunFor(2);
        Assert.Equal(101u, tCar.PartTypes[0]);
        // Three parts, one now fitted: 2 left.
        Assert.Equal(2, ItemDataManager.Instance.GetHasItemCount(101));
        Assert.Equal(101u, DataUserManager.Singleton().GetUserCarPort().GetCarDataWithUniID(tCar.CarIdx).m_SubUnit[0].m_ID);
        Assert.Contains("装备成功！", GameScene.Print());
        Assert.Contains("lvLabel: LV.1", GameScene.Print());
        Assert.True(GameScene.Click("Button_0"));
        Assert.False(Play.Shows("UIPack"));

        Assert.True(GameScene.Click("UpgradeButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIPartUpGrade"));
        // All remaining parts are selected, yet only one is used (2 -> 1): its 100 experience at
        // 10 coins each costs 1000 coins.
        Assert.True(GameScene.Click("AllSelectButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UpGradeButton"));
        EngineLoop.RunFor(2);
        // The upgraded part's type moves from 101 to 103.
        Assert.Equal(103u, tCar.PartTypes[0]);
        Assert.Equal(ServerWorld.StartCopper - 1000, tCharacter.Copper);
        Assert.Equal(ServerWorld.StartCopper - 1000, DataUserManager.Singleton().GetUserInfo().CoinCount);
        Assert.Equal(1, ItemDataManager.Instance.GetHasItemCount(101));
        Assert.Contains("m_lvLabel: Lv2", GameScene.Print());
        Assert.Contains("lvLabel: LV.2", GameScene.Print());
        Assert.True(GameScene.Click("UIPartUpGrade/TitlePanelControl/ReturnButton"));
        EngineLoop.RunFor(1);
        Assert.False(Play.Shows("UIPartUpGrade"));

        Assert.True(GameScene.Click("btnUnpack"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("Button_0"));
        EngineLoop.RunFor(2);
        Assert.Equal(0u, tCar.PartTypes[0]);
        // The part comes back as type 103, its upgraded type. The take-off costs 500 more coins:
        // 1000 + 500 = 1500.
        Assert.Equal(1, ItemDataManager.Instance.GetHasItemCount(103));
        Assert.Equal(ServerWorld.StartCopper - 1500, tCharacter.Copper);
    }
}
