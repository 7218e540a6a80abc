/*
 * Builds a career race on level 1001 through GameScene.BuildRace, advances the engine loop in
 * fixed spans and checks the player's car: a full race ending with a rank, one lap counted, and a
 * time limit ending the race. StartRace clears PlayerPrefs and turns the tips off before each
 * build.
 */
using UnityEngine;
using Xunit;

// The race started directly (MainGame on Main, as the Player's --race start builds it) on the map Map_01.
public class RaceTests
{
    static GameCarPlayer StartRace(int vLaps, float vTime, int vAICount, bool vAutoDrive)
    {
        PlayerPrefs.DeleteAll();
        RaceScreenTests.NoTips();
        GameScene.BuildRace(1001, EGameMainType.GAME_CAREER, vLaps, vTime, vAICount, vAutoDrive);
        EngineLoop.RunFor(3);
        return ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;
    }

    [Fact]
    public void ACareerRaceRunsToItsEndWithAPosition()
    {
        GameCarPlayer tCar = StartRace(2, 600, 3, true);
        Assert.False(tCar.m_IsOver);
        EngineLoop.RunFor(60);
        Assert.True(tCar.m_IsOver);
        Assert.Equal(2, tCar.GetCurrentLap());
        // Three AI cars plus the player make four places, so the rank lies between 1 and 4.
        Assert.InRange(tCar.mCurrentRankNumber, 1, 4);
        Assert.True(tCar.mCurrentMoveTime > 0 && tCar.mCurrentMoveTime < 600);
    }

    [Fact]
    public void ALapIsCountedWhenTheCarPassesTheLine()
    {
        GameCarPlayer tCar = StartRace(3, 600, 0, true);
        Assert.Equal(0, tCar.GetCurrentLap());
        EngineLoop.RunFor(20);
        Assert.Equal(1, tCar.GetCurrentLap());
        Assert.False(tCar.m_IsOver);
    }

    [Fact]
    public void TheTimeLimitEndsATimedRace()
    {
        // Without auto-drive the car finishes no lap, so only the 8 s limit can end the race: it
        // still runs after RunFor(4) and is over after 4 + 6 = 10.
        GameCarPlayer tCar = StartRace(2, 8, 0, false);
        EngineLoop.RunFor(4);
        Assert.False(tCar.m_IsOver);
        EngineLoop.RunFor(6);
        Assert.True(tCar.m_IsOver);
        Assert.Equal(0, tCar.GetCurrentLap());
    }
}
