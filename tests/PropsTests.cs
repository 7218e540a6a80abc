using UnityEngine;
using Xunit;

// Props on Map_01's back straight (speed-up, nitro, gold): the player's car drives through each one's trigger and the
// prop's own rule changes the race.
public class PropsTests
{
    static GameCarPlayer StartRace()
    {
        PlayerPrefs.DeleteAll();
        RaceScreenTests.NoTips();
        GameScene.BuildRace(1001, EGameMainType.GAME_CAREER, 2, 600, 0, true);
        EngineLoop.RunFor(3);
        return ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;
    }

    // the car is on the back straight, heading for the props (speed-up at z 300, nitro at 200, gold at 100)
    static void DriveTo(GameCarPlayer vCar, float vZ)
    {
        for (int i = 0; i < 600 && !(vCar.transform.position.x < -400 && vCar.transform.position.z < vZ); i++)
            EngineLoop.Step(1);
    }

    [Fact]
    public void ASpeedUpRaisesTheNitroLevelAndTheSpeed()
    {
        GameCarPlayer tCar = StartRace();
        DriveTo(tCar, 330);
        Assert.Equal(0, tCar.GetNo2Level());
        float tSpeed = tCar.mCurrenMoveSpeed;
        DriveTo(tCar, 270);
        Assert.Equal(1, tCar.GetNo2Level());
        Assert.Equal(1, (int)tCar.mCurrentNo2Times_1);
        EngineLoop.RunFor(0.5f);
        Assert.True(tCar.mCurrenMoveSpeed > tSpeed + 5);
    }

    [Fact]
    public void ANitroPropFillsTheNitro()
    {
        GameCarPlayer tCar = StartRace();
        DriveTo(tCar, 230);
        tCar.SetNo2(100);
        float tNo2 = tCar.mNo2Value;
        DriveTo(tCar, 170);
        Assert.Equal(tNo2 + 30, (float)tCar.mNo2Value, 1);
    }

    [Fact]
    public void AGoldPropAddsGold()
    {
        GameCarPlayer tCar = StartRace();
        DriveTo(tCar, 130);
        Assert.Equal(0, tCar.mCurrentGold);
        DriveTo(tCar, 70);
        Assert.Equal(50, tCar.mCurrentGold);
    }
}
