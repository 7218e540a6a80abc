using UnityEngine;
using Xunit;

// The race selection's other modes (friends 2, relay 4, reward 5, fleet 6): from their item on the selection through
// their screens, a race driven by the Player's --auto and its result screen, the reward reaching the player.
public class RaceModeTests
{
    // A new player (past the tutorial) on the race selection, the Player's --auto on for the races from the screens.
    static ServerCharacter ToRaceSelection(string vAccount, params uint[] vMoreCars)
    {
        return ToRaceSelection(vAccount, true, vMoreCars);
    }

    static ServerCharacter ToRaceSelection(string vAccount, bool vAutoDrive, params uint[] vMoreCars)
    {
        RaceScreenTests.NoTips();
        if (GameScene.Server == null || GameScene.Server.World.FindCharacterByName(vAccount) == null)
            Play.NewPlayer(vAccount);
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName(vAccount);
        foreach (uint tCar in vMoreCars)
            tCharacter.Cars.Add(GameScene.Server.World.NewCar(tCar));
        GameScene.AutoDrive = vAutoDrive;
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
        GameScene.Click("UIMainInterface_StartGameButton");
        EngineLoop.RunFor(1);
        return tCharacter;
    }

    [Fact]
    public void AFriendsRaceWithTheLevelsCarEndsAtItsResultAndPays()
    {
        ServerCharacter tCharacter = ToRaceSelection("mode_friends");
        Assert.True(GameScene.Click("ScrollView/0/2"));
        EngineLoop.RunFor(1);
        Assert.Contains("carName: 车友赛 闪电", GameScene.Print());
        Assert.True(GameScene.Click("300001"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIOwnerRacingPreparation_StartButton"));
        EngineLoop.RunFor(80);
        Assert.Equal(2u, GameSceneManager.Singleton().mCurrentLevel.m_MainType);
        Assert.True(GameScene.Click("UIResultCount/MaskBg"));
        EngineLoop.RunFor(3);
        Assert.True(Play.Shows("UIResultCarHost"));
        ulong tCopper = ServerWorld.StartCopper + 300 + (ulong)((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer.mCurrentGold;
        Assert.Equal(tCopper, tCharacter.Copper);
        Assert.Equal(tCopper, DataUserManager.Singleton().GetUserInfo().CoinCount);
    }

    // A friends level entered again costs diamonds (Instance.xml EntryFee_Value2: 10, doubling each time): the start
    // screen asks, and the server takes them as the race starts.
    [Fact]
    public void AFriendsLevelRacedAgainCostsItsDiamonds()
    {
        ServerCharacter tCharacter = ToRaceSelection("mode_friends2");
        for (int i = 0; i < 2; i++)
        {
            if (i == 1)
                ToRaceSelection("mode_friends2");
            Assert.True(GameScene.Click("ScrollView/0/2"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("300001"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("UIOwnerRacingPreparation_StartButton"));
            EngineLoop.RunFor(1);
        }
        Assert.Equal(ServerWorld.StartGold, tCharacter.Gold);
        Assert.Contains("Message: " + Localization.Get("RACE_OWNER_GORACINGBYDIA").Replace("{0}", "10"), GameScene.Print());
        Assert.True(GameScene.Click("UITip/Button_0"));
        EngineLoop.RunFor(1);
        Assert.Equal(ServerWorld.StartGold - 10, tCharacter.Gold);
        Assert.Equal(3f, tCharacter.Physical);
        Assert.True(Play.Shows("UIMainGame"));
    }

    // The relay: three cars, each drives its part; the race's reward is the girls' roses (item 401), into the bag.
    [Fact]
    public void ARelayRaceOfThreeCarsBringsRosesToThePack()
    {
        ServerCharacter tCharacter = ToRaceSelection("mode_relay", 1002, 1003);
        Assert.True(GameScene.Click("ScrollView/0/4"));
        EngineLoop.RunFor(1);
        Assert.Contains("introLabel: 已拥有 3/3", GameScene.Print());
        Assert.True(GameScene.Click("startGame"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIRelayRacingStartInterface"));
        Assert.True(GameScene.Click("startGameButton"));
        EngineLoop.RunFor(120);
        Assert.Equal(3, ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_UserCarList.Count);
        Assert.True(GameScene.Click("UIResultCount/MaskBg"));
        EngineLoop.RunFor(2);
        Assert.True(Play.Shows("UIResultRelayNew"));
        Assert.True(GameScene.Click("UIResultRelayNew/MaskBg"));
        EngineLoop.RunFor(2);
        Assert.True(Play.Shows("UIResultCareerReward"));
        Assert.Equal(3, tCharacter.Items.Find(i => i.ItemTypeIdx == 401).Amount);
        Assert.Equal(3, ItemDataManager.Instance.GetHasItemCount(401));
        Assert.True(GameScene.Click("UIResultCareerReward/RewardButton"));
        EngineLoop.RunFor(3);
        Assert.Matches("m_NotRankUpLabel: 接力赛排名未提升 \\| m_PlayerName: \\[ffffff\\]mode_relay \\| m_PlayerScore: \\[ffffff\\][0-9.]+秒 ", GameScene.Print());
    }

    // The relay's car selection on a quality with no cars (Car.xml has none of quality 4) keeps no page dots of the
    // previous tab to turn to.
    [Fact]
    public void TheRelayCarSelectionsEmptyQualityHasNoPages()
    {
        ToRaceSelection("sel_relay_empty");
        Assert.True(GameScene.Click("ScrollView/0/4"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("button_1"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("toggle_5"));
        EngineLoop.RunFor(1);
        Assert.False(GameScene.Click("Point_2"));
    }

    // The reward race: the robber (GameSceneMainRob's one enemy) runs from the player, whom --auto drives past it, so
    // it escapes and the reward (paid for a destroyed robber) is not paid; a VIP 0 player has one reward race, so the
    // next start (its times come with the competitions at the next login) is refused with the game's words.
    [Fact]
    public void AnEscapedRobberPaysNothingAndTheRewardRaceTimesRunOut()
    {
        ServerCharacter tCharacter = ToRaceSelection("mode_reward");
        Assert.True(GameScene.Click("ScrollView/1/5"));
        EngineLoop.RunFor(1);
        Assert.Contains("accessTimesLabel: 1 |", GameScene.Print());
        Assert.True(GameScene.Click("startButton"));
        EngineLoop.RunFor(90);
        Assert.Equal(5u, GameSceneManager.Singleton().mCurrentLevel.m_MainType);
        Assert.True(GameScene.Click("UIResultCount/MaskBg"));
        EngineLoop.RunFor(2);
        Assert.Contains("[UIResultBounty] m_1stTitleLabel: 匪徒逃脱 | m_2ndTitleLabel: 悬赏赛 C级通缉令", GameScene.Print());
        Assert.Equal(ServerWorld.StartCopper, tCharacter.Copper);

        ToRaceSelection("mode_reward");
        Assert.True(GameScene.Click("ScrollView/1/5"));
        EngineLoop.RunFor(1);
        Assert.Contains("accessTimesLabel: 0 |", GameScene.Print());     // rewardCountLabel counts the whole server's reward races
        Assert.True(GameScene.Click("startButton"));
        EngineLoop.RunFor(1);
        Assert.Contains("Message: " + Localization.Get("RACE_REWARD_UPDATEVIP"), GameScene.Print());
        Assert.Equal(4f, tCharacter.Physical);
    }

    // The reward race won: without --auto the player chases the robber as one who watches it would: steers at it
    // (LeftArrow/RightArrow held), brakes (Space) for a sharp turn or to let it by, and rams it; each blow takes from its
    // HP (GameCarRob), a blow once it is gone destroys it and ends the race (GameSceneMainRob); UIResultBounty says it
    // is caught and the level's 1000 copper is paid.
    [Fact]
    public void ARobberRammedToPiecesIsCaughtAndPaysTheReward()
    {
        ServerCharacter tCharacter = ToRaceSelection("mode_reward_won", false);
        Assert.True(GameScene.Click("ScrollView/1/5"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("startButton"));
        Assert.True(EngineLoop.RunUntil(() => GameSceneManager.Singleton().mCurrentLevel is GameSceneMainRob tRob && tRob.m_GameCarList.Count > 0, 300));
        GameSceneMainRob tLevel = (GameSceneMainRob)GameSceneManager.Singleton().mCurrentLevel;
        GameCarPlayer tCar = tLevel.m_GameCarPlayer;
        Transform tRobber = tLevel.m_GameCarList.Find(c => c is GameCarRob).transform;
        bool tBrake = false;
        for (int i = 0; i < 30 * 120 && !tCar.m_IsOver; i++)
        {
            Vector3 tTo = tRobber.position - tCar.transform.position;
            float tSide = Vector3.Cross(tCar.transform.forward, tTo).y, tAngle = Vector3.Angle(tCar.transform.forward, tTo);
            bool tBehind = Vector3.Dot(tCar.transform.forward, tTo) < 0f && tTo.magnitude < 60f;
            bool tSteer = !tBehind && (tTo.magnitude < 30f ? Mathf.Abs(tSide) > 0.3f : tAngle > 2f);
            EngineLoop.Acceleration = new Vector3(tSteer ? Mathf.Sign(tSide) : 0f, 0f, -1f);
            if (tBrake != (tBehind || tAngle > 30f && tCar.mCurrenMoveSpeed > 80f))
            {
                tBrake = !tBrake;
                if (tBrake) EngineLoop.HoldKey(KeyCode.Space); else EngineLoop.ReleaseKey(KeyCode.Space);
            }
            EngineLoop.Step();
        }
        EngineLoop.Acceleration = new Vector3(0f, 0f, -1f);
        EngineLoop.ReleaseKey(KeyCode.Space);
        Assert.Equal(1, tCar.mCurrentDestroyCarRob);
        EngineLoop.RunFor(8);
        Assert.True(GameScene.Click("UIResultCount/MaskBg"));
        EngineLoop.RunFor(2);
        Assert.Contains("[UIResultBounty] m_1stTitleLabel: 捉拿归案", GameScene.Print());
        Assert.Equal(ServerWorld.StartCopper + 1000, tCharacter.Copper);
        Assert.Equal(tCharacter.Copper, DataUserManager.Singleton().GetUserInfo().CoinCount);
    }

    // The fleet race: open from 20:00 to 22:00 (DataSet.xml TeamRace) to a player with a fleet, made on the fleet screen
    // that the refusal's tip leads to; its points are the member's best at the level and add to the fleet's.
    [Fact]
    public void AFleetMemberRacesTheFleetRaceForItsPoints()
    {
        CompetitionHandlers.Clock = () => System.DateTime.Today.AddHours(20.5);
        try
        {
            ServerCharacter tCharacter = ToRaceSelection("mode_fleet");
            Assert.True(GameScene.Click("ScrollView/1/6"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("UITip/Button_0"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("World/m_btnCreate"));
            EngineLoop.RunFor(1);
            GameScene.Type("UIFleetCreateWorld/m_txtName", "Speed");
            Assert.True(GameScene.Click("UIFleetCreateWorld/CreateButton"));
            EngineLoop.RunFor(2);
            Assert.True(GameScene.Click("My/GoGameButton"));
            EngineLoop.RunFor(1);
            Assert.Contains("m_NameLabel: 第1站", GameScene.Print());
            Assert.True(GameScene.Click("800001"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("UIOwnerRacingPreparation_StartButton"));
            EngineLoop.RunFor(80);
            Assert.True(GameScene.Click("UIResultCount/MaskBg"));
            EngineLoop.RunFor(2);
            float tTime = ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer.mCurrentMoveTime;
            uint tPoints = UIResultRankAnimationHelper.IntegralByMoveTime(tTime);
            Assert.Contains("m_score_label: " + tPoints + "分 | m_record_score_label: 最牛 " + tPoints + " 分", GameScene.Print());
            FleetHandlers.Fleet tFleet = FleetHandlers.Of(GameScene.Server.World).ByChar[tCharacter.CharId];
            Assert.Equal(tPoints, tFleet.Integer);
            Assert.Equal(tPoints, FleetMyData.Instance().integer);
            Assert.True(GameScene.Click("RewardButton"));
            EngineLoop.RunFor(2);
            Assert.True(Play.Shows("UIResultCareerReward"));
        }
        finally
        {
            CompetitionHandlers.Clock = () => System.DateTime.Now;
        }
    }

    [Fact]
    public void TheFleetRaceIsRefusedWithTheGamesWordsToAPlayerWithNoFleet()
    {
        ToRaceSelection("mode_nofleet");
        Assert.True(GameScene.Click("ScrollView/1/6"));
        EngineLoop.RunFor(1);
        Assert.False(Play.Shows("UITeamRacingInterface"));
        Assert.Contains("[UITip] Title: " + Localization.Get("UITIP_HINT") + " | Message: " + Localization.Get("CAR_TEAM_30"), GameScene.Print());
    }
}
