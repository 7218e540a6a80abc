using UnityEngine;
using Xunit;

// The race selection's other modes (friends 2, relay 4, reward 5, fleet 6): from their item on the selection through
// their screens, a race driven by the Player's --auto and its result screen, the reward reaching the player.
public class RaceModeTests
{
    // A new player (past the tutorial) on the race selection, the Player's --auto on for the races from the screens.
    static ServerCharacter ToRaceSelection(string vAccount, params uint[] vMoreCars)
    {
        RaceScreenTests.NoTips();
        Play.NewPlayer(vAccount);
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName(vAccount);
        foreach (uint tCar in vMoreCars)
            tCharacter.Cars.Add(GameScene.Server.World.NewCar(tCar));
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
