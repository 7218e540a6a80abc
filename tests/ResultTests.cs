using UnityEngine;
using Xunit;
using static zenvodor.protocol.ss2c;

// A logged-in player's race (the Player's --race start with an account) to its end: the server's answer to the race's
// result, the count screen and the mode's own result screen.
public class ResultTests
{
    /// <summary>
    /// Every race here is 2 laps, 600 seconds and 3 AI cars, auto-driven. The 40 seconds bring it
    /// to the count screen, which the career test asserts.
    /// </summary>
    static GameSceneMainGame Race(uint vLevel, EGameMainType vMainType, string vAccount)
    {
        PlayerPrefs.DeleteAll();
        RaceScreenTests.NoTips();
        GameScene.BuildRace((int)vLevel, vMainType, 2, 600, 3, true, vAccount, "pw");
        EngineLoop.RunFor(40);
        return (GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel;
    }

    /// <summary>
    /// If the screen under that name is of another type, the cast throws.
    /// </summary>
    static T Screen<T>(string vName) where T : UIBase
    {
        return (T)UIManager.Singleton().GetCurrentUIWithName(vName);
    }

    [Fact]
    public void TheCareerResultShowsThePositionAndStarsAndTheRewardsReachThePlayer()
    {
        GameSceneMainGame tLevel = Race(1001, EGameMainType.GAME_CAREER, "result_career");
        GameCarPlayer tCar = tLevel.m_GameCarPlayer;
        Assert.True(Play.Shows("UIResultCount"));
        Assert.True(GameScene.Click("UIResultCount/MaskBg"));
        EngineLoop.RunFor(3);

        UIResultCareerNew tResult = Screen<UIResultCareerNew>("UIResultCareerNew");
        LevelDataInfo tLevelInfo = DataConfigLevel.Singleton().GetLevelInfoByID(1001);
        int tLit = 0;
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(tLevelInfo.StarsRule[i], tResult.m_itemList[i].m_tf.text);
            if (tResult.m_itemList[i].m_star_sp.spriteName == "UIUpdateAccessories_Star")
                tLit++;
        }
        // the star of the fourth rule (first place) is lit for the race's first place, that of the fifth (finishing)
        Assert.Equal(tCar.mCurrentRankNumber == 1, tResult.m_itemList[3].m_star_sp.spriteName == "UIUpdateAccessories_Star");
        Assert.Equal("UIUpdateAccessories_Star", tResult.m_itemList[4].m_star_sp.spriteName);
        // The lit stars counted on screen must equal the stars the user instance keeps for level
        // 1001.
        Assert.Equal(DataUserManager.Singleton().GetUserInstance().GetStarCountByID(1001), tLit);

        // each rule met earns its reward (Instance.xml: 100, 100, 100, 100, 500), and the gold picked up on the way
        uint tRewards = 0;
        uint[] tValues = tLevelInfo.RewardResource_Value;
        for (int i = 0; i < 5; i++)
            if (tResult.m_itemList[i].m_star_sp.spriteName == "UIUpdateAccessories_Star")
                tRewards += tValues[i];
        // Expected copper is the start copper, plus each lit rule's reward, plus the gold picked
        // up. With the values above, lit first, fourth and fifth rules add 100 + 100 + 500 = 700.
        ulong tCopper = ServerWorld.StartCopper + tRewards + (ulong)tCar.mCurrentGold;
        Assert.Equal(tCopper, GameScene.Server.World.FindCharacterByName("result_career").Copper);
        Assert.Equal(tCopper, DataUserManager.Singleton().GetUserInfo().CoinCount);
    }

    [Fact]
    public void TheClassicResultShowsTheServersScoreAndBoard()
    {
        GameSceneMainGame tLevel = Race(400001, EGameMainType.Classics, "result_classic");
        GameCarPlayer tCar = tLevel.m_GameCarPlayer;
        Assert.True(GameScene.Click("UIResultCount/MaskBg"));
        EngineLoop.RunFor(3);
        // a distance race: the distance driven and the score the server counted (it travels x10)
        UIResultClassicNew tResult = Screen<UIResultClassicNew>("UIResultClassicNew");
        Assert.Equal((long)tCar.mCurrentMoveDistance + "米", tResult.m_distance_label.text);
        // The distance times 100 is cut to a whole number, then divided by 10 in integers:
        // 1234.567 m gives 123456, then 12345.
        Assert.Equal(((uint)(tCar.mCurrentMoveDistance * 100) / 10).ToString(), tResult.m_score_label.text);
        Assert.True(GameScene.Click("UIResultClassicNew/MaskBg"));
        EngineLoop.RunFor(4);
        // the distance's reward (Resources/InstanceReward.xml, 800 gold from 1000 m on), taken on to the board
        Assert.True(Play.Shows("UIResultCareerReward"));
        Assert.True(GameScene.Click("UIResultCareerReward/RewardButton"));
        EngineLoop.RunFor(2);
        // the level's board, where this first race of the level is first
        Assert.True(Play.Shows("UIResultRankAnimation_B"));
        Assert.Contains("m_Rank: 1 |", GameScene.Print());
        // Here the expected copper adds only the gold picked up to the start copper.
        ulong tCopper = ServerWorld.StartCopper + (ulong)tCar.mCurrentGold;
        Assert.Equal(tCopper, GameScene.Server.World.FindCharacterByName("result_classic").Copper);
        Assert.Equal(tCopper, DataUserManager.Singleton().GetUserInfo().CoinCount);
        Assert.True(GameScene.Click("UIResultRankAnimation_B/ContinueButton"));
        EngineLoop.RunFor(3);
        Assert.Contains("[UIClassicRacingLevelInterface]", GameScene.Print());
    }
}
