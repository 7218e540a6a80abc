using UnityEngine;
using Xunit;

// The race screen (UIMainGame, class UIMainGame_B), its pause screen and the time-over screen that sells more time.
public class RaceScreenTests
{
    static GameCarPlayer Car()
    {
        return ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;
    }

    // The girl's driving tips stay off (the player's "don't show again"), so that nothing but the test pauses the race.
    public static void NoTips()
    {
        // Hint slots 0 to 4 are all marked as not to be shown again.
        for (int i = 0; i < 5; i++)
            GlobalValueManager.SetIsEnableCareerHint(i, true);
    }

    [Fact]
    public void TheRaceScreenShowsTheCarsLapAndPosition()
    {
        PlayerPrefs.DeleteAll();
        NoTips();
        GameScene.BuildRace(1001, EGameMainType.GAME_CAREER, 2, 600, 3, true);
        // 25 s puts the car well into the race.
        EngineLoop.RunFor(25);
        UIMainGame_B tScreen = (UIMainGame_B)UIManager.Singleton().GetCurrentUIWithName("UIMainGame");
        GameCarPlayer tCar = Car();
        // The label shows the lap counting from 1. The rank is out of 4: the player and three AI
        // cars.
        Assert.Equal((tCar.GetCurrentLap() + 1) + "/2", tScreen.mLapComponent.LapLabel.text);
        Assert.Equal(OtherTool.ConvertNumberToRankString(tCar.mCurrentRankNumber) + "名/" + OtherTool.ConvertNumberToRankString(4), tScreen.mCurrentRankLabel.text);
        Assert.InRange(tCar.mCurrentRankNumber, 1, 4);
    }

    [Fact]
    public void PauseStopsTheRaceAndReturnGoesOnAfterTheCountdown()
    {
        PlayerPrefs.DeleteAll();
        NoTips();
        GameScene.BuildRace(1001, EGameMainType.GAME_CAREER, 2, 600, 0, true);
        EngineLoop.RunFor(6);
        Assert.True(GameScene.Click("StopGame"));
        // The time is read two seconds into the pause.
        EngineLoop.RunFor(2);
        float tTime = Car().mCurrentMoveTime;
        Assert.True(Play.Shows("UIMainGameStop"));
        Assert.True(GameScene.Click("Return"));
        // One second after Return, the count-down still holds the race. After four more seconds
        // the time moves.
        EngineLoop.RunFor(1);
        Assert.Equal(tTime, Car().mCurrentMoveTime);
        EngineLoop.RunFor(4);
        Assert.True(Car().mCurrentMoveTime > tTime);
    }

    // A logged-in player's timed classic race (as MainGame starts one on Main): its time runs out, the time-over screen
    // sells more time for diamonds and the race goes on.
    static GameCarPlayer TimedRace(string vAccount, int vLaps = 2, int vTime = 2)
    {
        Play.NewPlayer(vAccount);
        NoTips();
        // Adding MainGame to Main starts the race the way MainGame does there.
        MainGame tGame = GameScene.Main.AddComponent<MainGame>();
        tGame.MainType = EGameMainType.Classics;
        tGame.SubType = EGameRuleType.None;
        tGame.MapID = "Map_Classic";
        tGame.LevelID = 1001;
        tGame.mCarInfo = new TmpMainGameCarInfo[] { new TmpMainGameCarInfo { CarID = 1001, CarMainUnit = new int[0], CarSubUnit = new int[0] } };
        tGame.ModelID = new int[0];
        tGame.LimitLap = vLaps;
        tGame.LimitTime = vTime;    // 2 s runs out before the first time checkpoint (500 m on)
        tGame.LimitBossHP = -1;
        // With no AI, only the player's car races.
        tGame.AICount = 0;
        tGame.AutoDrive = true;
        tGame.IsLocal = true;
        // 14 s covers the start and the 2 s limit running out.
        EngineLoop.RunFor(14);
        return Car();
    }

    [Fact]
    public void BuyingMoreTimeOnTimeOverContinuesTheRace()
    {
        GameCarPlayer tCar = TimedRace("hud_buytime");
        Assert.True(Play.Shows("UIMainGameCommonTimeOver_Distance"));
        Assert.True(tCar.m_IsOver);
        ulong tDiamonds = GameScene.Server.World.FindCharacterByName("hud_buytime").Gold;
        Assert.True(GameScene.Click("Buy"));
        EngineLoop.RunFor(2);
        Assert.False(Play.Shows("UIMainGameCommonTimeOver_Distance"));
        Assert.False(tCar.m_IsOver);
        // One purchase of more time costs 10 diamonds.
        Assert.Equal(tDiamonds - 10, GameScene.Server.World.FindCharacterByName("hud_buytime").Gold);
        float tTime = tCar.mCurrentMoveTime;
        EngineLoop.RunFor(3);
        Assert.True(tCar.mCurrentMoveTime > tTime);
    }

    // Time runs out past the last reward level (InstanceReward.xml's 3000 m): the screen still sells more time.
    [Fact]
    public void BuyingMoreTimePastTheLastRewardLevelContinuesTheRace()
    {
        GameCarPlayer tCar = TimedRace("hud_buytime2", 10, 70);
        Assert.True(EngineLoop.RunUntil(() => Play.Shows("UIMainGameCommonTimeOver_Distance"), 30 * 200));
        // Over 3000 shows the time ran out past the last reward level.
        Assert.True(tCar.mCurrentMoveDistance > 3000);
        Assert.True(GameScene.Click("Buy"));
        EngineLoop.RunFor(2);
        Assert.False(Play.Shows("UIMainGameCommonTimeOver_Distance"));
        Assert.False(tCar.m_IsOver);
    }
}
