using UnityEngine;
using Xunit;

// What bounds a race: the car's speed comes from its Car.xml row (Acceleration, AccelerationDecay: top speed A²/4B),
// and a timed race's checkpoints (ClassicsReward.xml) reach farther than its time lets a car drive.
public class RaceLimitsTests
{
    // Steered off Map_01's road (its collider ends at x 80), the player's car keeps within its row's Maxspeed, the top
    // of the garage's speed bar.
    [Fact]
    public void ACarSteeredOffTheRoadKeepsWithinItsMaxSpeed()
    {
        PlayerPrefs.DeleteAll();
        RaceScreenTests.NoTips();
        GameScene.BuildRace(1001, EGameMainType.GAME_CAREER, 1, 600, 0, false);
        EngineLoop.RunFor(5);
        GameCarPlayer tCar = ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;
        // x at 1 keeps the car steering one way the whole time. z at -1 is the hold the tests
        // otherwise drive with.
        EngineLoop.Acceleration = new Vector3(1f, 0f, -1f);
        float tTop = 0f, tFarX = 0f;
        for (int i = 0; i < 30 * 60; i++)
        {
            EngineLoop.Step();
            tTop = Mathf.Max(tTop, tCar.mCurrenMoveSpeed);
            tFarX = Mathf.Max(tFarX, tCar.transform.position.x);
        }
        // This is set back so the next test's car is not steered.
        EngineLoop.Acceleration = new Vector3(0f, 0f, -1f);
        // The car did leave the road, so the bound below held off it too. The floor of 100 shows
        // the car got up to speed.
        Assert.True(tFarX > 80f);
        Assert.InRange(tTop, 100f, tCar.mParameter.GetLimitSpeed());
    }

    // The distance challenge (Instance.xml 900001: 60 s, 20 laps of Map_Classic) driven until its time runs out: the
    // race screen's distance to the next checkpoint has one to measure to all along.
    [Fact]
    public void ADistanceChallengeEndsOnItsTimeBeforeTheLastCheckpoint()
    {
        PlayerPrefs.DeleteAll();
        GameScene.BuildRace(900001, EGameMainType.ChallengeDistance, 20, 60, 0, true);
        EngineLoop.RunFor(3);
        // The wait ends on the time-over screen or when no checkpoint is left. The assert below
        // requires the first.
        Assert.True(EngineLoop.RunUntil(() => Play.Shows("UIMainGameTimeOver_ChallengeNo2") || GameSceneTimerManager.Singleton().GetNextActiveProps() == null, 30 * 300));
        Assert.NotNull(GameSceneTimerManager.Singleton().GetNextActiveProps());
    }
}
