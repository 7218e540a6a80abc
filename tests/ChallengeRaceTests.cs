using UnityEngine;
using Xunit;

public class ChallengeRaceTests
{
    // The crazy-men race: the main interface's button, the rank screen's start (its first track, the mad-man distance
    // race on the classic map), the race to its time's end, the count screen, the mad-man result with the player's place
    // on the board, the copper of its stars credited; and the board (request 5381) on another player's rank screen.
    [Fact]
    public void ACrazyMenRaceFromItsRankScreenEndsOnTheBoardWithItsReward()
    {
        Play.ToMainInterface("crazy1");
        Assert.True(GameScene.Click("UIMainInterface_CrazyMenRaceButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UICrazyMenRankInterface"));
        Assert.True(GameScene.Click("startGameButton"));
        EngineLoop.RunFor(3);
        GameSceneBase tLevel = GameSceneManager.Singleton().mCurrentLevel;
        // The rank screen's first track is level 1100001 with main type 11.
        Assert.Equal(1100001u, tLevel.m_ID);
        Assert.Equal(11u, tLevel.m_MainType);

        // 100 runs the race past its time, so the time-over screen shows.
        EngineLoop.RunFor(100);
        Assert.True(Play.Shows("UIMainGameTimeOver"));
        Assert.True(GameScene.Click("UIMainGameTimeOver/Close"));
        EngineLoop.RunFor(5);
        Assert.True(GameScene.Click("UIResultCount/MaskBg"));
        EngineLoop.RunFor(2);
        Assert.True(Play.Shows("UIResultMad"));
        Assert.Contains("m_rank_label: 第1名", GameScene.Print());
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName("crazy1");
        // The stars' copper is credited on the server, and the client's coin count must match it.
        Assert.True(tCharacter.Copper > ServerWorld.StartCopper);
        Assert.Equal(tCharacter.Copper, DataUserManager.Singleton().GetUserInfo().CoinCount);

        // A second account sees crazy1 first on the board. The pattern asks for a score above
        // zero.
        Play.ToMainInterface("crazy2");
        Assert.True(GameScene.Click("UIMainInterface_CrazyMenRaceButton"));
        EngineLoop.RunFor(1);
        Assert.Matches("playerNameLabel: crazy1 \\| scoreLabel: [1-9][0-9]*米 \\| rankLabel: 1 ", GameScene.Print());
    }

    // The daily reward race: its screen's start (the C stations), the car selection (UIOnlineSelectCar, the player's
    // car), the stations' map, a station's start screen, the race (GameSceneMainGreat, main type 8) driven to its end,
    // the count screen, the grand prix result with the copper of its stars credited, the board with the player's points,
    // and back to the stations' map, with the daily reward screen's board showing the player's points.
    [Fact]
    public void ADailyRewardRaceFromItsScreenEndsOnItsResultWithItsReward()
    {
        // AutoDrive is reset in finally, so a failing assertion can't leave later tests driven.
        GameScene.AutoDrive = true;
        try
        {
            Play.ToMainInterface("daily1");
            Assert.True(GameScene.Click("UIMainInterface_DailyRewardRaceButton"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("startGameButton"));
            EngineLoop.RunFor(1);
            Assert.True(Play.Shows("UIDailyRewardCarSelection"));
            Assert.True(GameScene.Click("okButton"));
            EngineLoop.RunFor(1);
            Assert.Contains("m_NameLabel: 第6站 ", GameScene.Print());
            // The station's button is named by its level, 810001.
            Assert.True(GameScene.Click("810001"));
            EngineLoop.RunFor(1);
            Assert.True(Play.Shows("UIDailyRwardRacingStartInterface"));
            Assert.True(GameScene.Click("startButton"));
            EngineLoop.RunFor(3);
            Assert.IsType<GameSceneMainGreat>(GameSceneManager.Singleton().mCurrentLevel);

            // 200 runs let the driven race reach its end and the count screen.
            EngineLoop.RunFor(200);
            Assert.True(GameScene.Click("UIResultCount/MaskBg"));
            EngineLoop.RunFor(2);
            Assert.True(Play.Shows("UIResultGrandPrix"));
            Assert.Contains("m_rank_label: 第", GameScene.Print());
            ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName("daily1");
            Assert.True(tCharacter.Copper > ServerWorld.StartCopper);
            Assert.Equal(tCharacter.Copper, DataUserManager.Singleton().GetUserInfo().CoinCount);
            // continue: the rewards, the board with the player's points, back to the stations' map and the daily reward
            // screen's board
            Assert.True(GameScene.Click("UIResultGrandPrix/ContinueButton"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("UIResultCareerReward/RewardButton"));
            EngineLoop.RunFor(3);
            // Unlike the crazy-men board, the score here may be 0.
            Assert.Matches("m_NotRankUpLabel: 每日悬赏赛排名未提升 \\| m_PlayerName: \\[ffffff\\]daily1 \\| m_PlayerScore: \\[ffffff\\]得分：[0-9]+分 ", GameScene.Print());
            Assert.True(GameScene.Click("UIResultRankAnimation_B/ContinueButton"));
            EngineLoop.RunFor(3);
            Assert.True(Play.Shows("UIDailyRewardLevelInterface"));
            Assert.Contains("[UIDailyRewardRacingInterface] playerNameLabel: daily1 ", GameScene.Print());
        }
        finally
        {
            // Reset even when an assertion throws.
            GameScene.AutoDrive = false;
        }
    }

    // The classic map's pursue levels: the race selection's classic item, the pursue race (Race.xml ID 9, RaceType 13, the
    // levels of ExType 13), its level 400003, its start, the race (GameSceneMainClassicsPursue) driven until the tank
    // is destroyed, the count screen and the classic result with the time it took.
    [Fact]
    public void AClassicPursueLevelFromTheClassicMapEndsOnTheClassicResult()
    {
        // Reset in finally, as for the daily race.
        GameScene.AutoDrive = true;
        try
        {
            Play.ToMainInterface("pursue1");
            Assert.True(GameScene.Click("UIMainInterface_StartGameButton"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("ScrollView/0/3"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("scrollView/0/9"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("400003"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("startButton"));
            EngineLoop.RunFor(3);
            Assert.IsType<GameSceneMainClassicsPursue>(GameSceneManager.Singleton().mCurrentLevel);

            // 150 runs let the auto-driven race destroy the tank.
            EngineLoop.RunFor(150);
            Assert.True(GameScene.Click("UIResultCount/MaskBg"));
            EngineLoop.RunFor(2);
            Assert.True(Play.Shows("UIResultClassicNew"));
            // The classic result's title reports the time it took to destroy the tank.
            Assert.Contains("m_title_label: 击破时间", GameScene.Print());
        }
        finally
        {
            GameScene.AutoDrive = false;
        }
    }
}
