using UnityEngine;
using Xunit;

// Props on Map_01's back straight (speed-up, nitro, gold): the player's car drives through each one's trigger and the
// prop's own rule changes the race.
public class PropsTests
{
    static GameCarPlayer StartRace()
    {
        // Prefs are cleared first, so no setting stored by an earlier test reaches this race.
        PlayerPrefs.DeleteAll();
        RaceScreenTests.NoTips();
        GameScene.BuildRace(1001, EGameMainType.GAME_CAREER, 2, 600, 0, true);
        EngineLoop.RunFor(3);
        return ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;
    }

    // the car is on the back straight, heading for the props (speed-up at z 300, nitro at 200, gold at 100)
    static void DriveTo(GameCarPlayer vCar, float vZ)
    {
        // The 600-step cap ends the wait if the car never gets there. x below -400 keeps the check
        // to the back straight, where z falls as the car drives on.
        for (int i = 0; i < 600 && !(vCar.transform.position.x < -400 && vCar.transform.position.z < vZ); i++)
            EngineLoop.Step(1);
    }

    [Fact]
    public void ASpeedUpRaisesTheNitroLevelAndTheSpeed()
    {
        GameCarPlayer tCar = StartRace();
        // 330 is short of the speed-up at 300 and 270 is past it, so the level and speed are read
        // on either side of that one prop.
        DriveTo(tCar, 330);
        Assert.Equal(0, tCar.GetNo2Level());
        float tSpeed = tCar.mCurrenMoveSpeed;
        DriveTo(tCar, 270);
        Assert.Equal(1, tCar.GetNo2Level());
        Assert.Equal(1, (int)tCar.mCurrentNo2Times_1);
        // Half a second lets the boost show in the speed.
        EngineLoop.RunFor(0.5f);
        Assert.True(tCar.mCurrenMoveSpeed > tSpeed + 5);
    }

    [Fact]
    public void ANitroPropFillsTheNitro()
    {
        GameCarPlayer tCar = StartRace();
        DriveTo(tCar, 230);
        tCar.SetNo2(100);
        // The value is read after SetNo2, so only the prop's 30 is measured.
        float tNo2 = tCar.mNo2Value;
        DriveTo(tCar, 170);
        // The values are compared to one decimal place.
        Assert.Equal(tNo2 + 30, (float)tCar.mNo2Value, 1);
    }

    [Fact]
    public void AGoldPropAddsGold()
    {
        GameCarPlayer tCar = StartRace();
        DriveTo(tCar, 130);
        Assert.Equal(0, tCar.mCurrentGold);
        DriveTo(tCar, 70);
        // The gold is 0 before and 50 after, so one gold prop is worth 50.
        Assert.Equal(50, tCar.mCurrentGold);
    }

    // The classic race's map (Map_Classic) has time checkpoints on the road's centre line at the distances of
    // Resources/ClassicsReward.xml; the first (500 on from the start line, +10 s) lies at the head of the first bend.
    [Fact]
    public void ATimeCheckpointAddsTime()
    {
        PlayerPrefs.DeleteAll();
        RaceScreenTests.NoTips();
        GameScene.BuildRace(400001, EGameMainType.Classics, 2, 600, 0, true);
        EngineLoop.RunFor(1);
        GameCarPlayer tCar = ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;
        Assert.Equal("Props_Timer_0", GameSceneTimerManager.Singleton().GetNextActiveProps().name);
        for (int i = 0; i < 600 && tCar.transform.position.z < 400; i++)
            EngineLoop.Step(1);
        // At z 400 no checkpoint has been passed and the limit is still 600. By z 600 the first
        // has added its 10 s.
        Assert.Equal(600, tCar.mCurrentLimitTimer);
        for (int i = 0; i < 600 && tCar.transform.position.z < 600; i++)
            EngineLoop.Step(1);
        Assert.Equal(610, tCar.mCurrentLimitTimer);
        Assert.Equal("Props_Timer_1", GameSceneTimerManager.Singleton().GetNextActiveProps().name);
    }

    // The classic pursue race (level 400003, rule Pursue, map Map_Pursue): the boss tank (HP 200) starts ahead, past a
    // missile prop (two missiles of 25 each); the player's car picks the prop up, its launcher (PlayerAttackPos) fires
    // both missiles at the tank, and each one that strikes takes 25 from the tank's HP.
    [Fact]
    public void AMissilePickedUpHitsTheBossTank()
    {
        PlayerPrefs.DeleteAll();
        RaceScreenTests.NoTips();
        GameScene.BuildRace(400003, EGameMainType.Classics, 2, 600, 1, true);
        EngineLoop.RunFor(1);
        GameSceneMainGame tLevel = (GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel;
        Assert.IsType<GameSceneMainClassicsPursue>(tLevel);
        GameCarPlayer tCar = tLevel.m_GameCarPlayer;
        GameCarTank tTank = tLevel.GetComponentInChildren<GameCarTank>();
        Assert.Equal(200, tTank.mHP);
        for (int i = 0; i < 600 && tCar.transform.position.z < 50; i++)
            EngineLoop.Step(1);
        // Up to z 50 no missile has struck yet.
        Assert.Equal(200, tTank.mHP);
        for (int i = 0; i < 600 && tTank.mHP == 200; i++)
            EngineLoop.Step(1);
        // The loop stops at the first strike. Half a second more lets the second land: 200 - 2 ×
        // 25 = 150.
        EngineLoop.RunFor(0.5f);
        Assert.Equal(150, tTank.mHP);
    }
}
