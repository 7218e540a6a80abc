using UnityEngine;
using Xunit;

// A race started from the screens (the main interface's start button, the career map, the level's start screen), and
// the race screen's rules that races rest on: the lap label and the pause screen shown a second time.
public class RaceFromScreensTests
{
    static GameCarPlayer Car()
    {
        return ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;
    }

    [Fact]
    public void ACareerRaceFromTheMainInterfaceRunsWithItsAIToItsResultAndItsRewardReachesTheMainInterface()
    {
        GameScene.AutoDrive = true;     // the Player's --auto: the player's car of a race from the screens drives itself
        try
        {
            Play.ToLogin();
        }
        finally
        {
            // Only ToLogin needs the flag on. The finally clears it even if ToLogin throws, so
            // later tests start without it.
            GameScene.AutoDrive = false;
        }
        GameScene.Click("m_GreenHandCheckBox");
        Play.LogIn("screen_race", "pw");
        GameScene.Type("m_NameInput", "screen_race");
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(3);
        RaceScreenTests.NoTips();
        Assert.True(GameScene.Click("UIMainInterface_StartGameButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("ScrollView/0/0"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("1001"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UICareerRacingPreparation_StartButton"));
        // the race starts with the level's three AI cars (their AI levels are Driver.xml's)
        Assert.True(EngineLoop.RunUntil(() => GameSceneManager.Singleton().mCurrentLevel is GameSceneMainGame && Car() != null, 30 * 20));
        Assert.Equal(4, ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarList.Count);
        // RunUntil takes a bound (30 × 180 here), so a race that never ends fails instead of
        // hanging.
        Assert.True(EngineLoop.RunUntil(() => Play.Shows("UIResultCount"), 30 * 180));
        Assert.True(Car().m_IsOver);
        EngineLoop.RunFor(2);
        // The result screens come in this order: the count, the career result, then the star tip
        // whose Return leaves the race.
        Assert.True(GameScene.Click("UIResultCount/MaskBg"));
        EngineLoop.RunFor(3);
        Assert.True(GameScene.Click("UIResultCareerNew/MaskBg"));
        EngineLoop.RunFor(3);
        // back to the main scene: the race's screens are put away and its start screen does not start it again
        Assert.True(GameScene.Click("UILackStarTip/ReturnButton"));
        EngineLoop.RunFor(5);
        Assert.Contains("[UICareerMapInterface]", GameScene.Print());
        Assert.False(Play.Shows("UIMainGame"));
        Assert.False(Play.Shows("UIResultCount"));
        ulong tCopper = GameScene.Server.World.FindCharacterByName("screen_race").Copper;
        Assert.True(tCopper > ServerWorld.StartCopper);
        // The main interface's line must show the server's copper, which shows the reward reached
        // the client too.
        string tMain = System.Array.Find(GameScene.Print().Split('\n'), l => l.StartsWith("[UIMainInterface]"));
        Assert.Contains("m_GoldCoinCount: " + tCopper + " |", tMain);
    }

    [Fact]
    public void TheLapLabelShowsTheLapTheCarIsOn()
    {
        PlayerPrefs.DeleteAll();
        RaceScreenTests.NoTips();
        GameScene.BuildRace(1001, EGameMainType.GAME_CAREER, 3, 600, 3, true);
        EngineLoop.RunFor(3);
        UIMainGame_B tScreen = (UIMainGame_B)UIManager.Singleton().GetCurrentUIWithName("UIMainGame");
        // GetCurrentLap counts from 0 and the label from 1, so lap 0 shows "1/3".
        Assert.Equal("1/3", tScreen.mLapComponent.LapLabel.text);
        Assert.True(EngineLoop.RunUntil(() => Car().GetCurrentLap() == 1, 30 * 60));
        // The second after the lap changes gives the label time to follow.
        EngineLoop.RunFor(1);
        Assert.Equal("2/3", tScreen.mLapComponent.LapLabel.text);
        Assert.True(EngineLoop.RunUntil(() => Car().GetCurrentLap() == 2, 30 * 60));
        EngineLoop.RunFor(1);
        Assert.Equal("3/3", tScreen.mLapComponent.LapLabel.text);
    }

    // The pause screen is a new one each time: the second pause stops the race as the first did, and Return goes on.
    [Fact]
    public void PausingTwiceStopsTheRaceEachTime()
    {
        PlayerPrefs.DeleteAll();
        RaceScreenTests.NoTips();
        GameScene.BuildRace(1001, EGameMainType.GAME_CAREER, 3, 600, 0, true);
        EngineLoop.RunFor(6);
        for (int i = 0; i < 2; i++)
        {
            Assert.True(GameScene.Click("StopGame"));
            EngineLoop.RunFor(1);
            // The time is read one second into the pause and must stand still a second later.
            float tTime = Car().mCurrentMoveTime;
            EngineLoop.RunFor(1);
            Assert.Equal(tTime, Car().mCurrentMoveTime);
            Assert.True(GameScene.Click("Return"));
            // Five seconds covers the count-down that Return starts before the race goes on.
            EngineLoop.RunFor(5);
            Assert.True(Car().mCurrentMoveTime > tTime);
            Assert.False(Play.Shows("UIMainGameStop"));
        }
    }
}
