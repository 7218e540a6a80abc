using UnityEngine;
using Xunit;

public class DistanceChallengeTests
{
    // The distance challenge: the treasure hunt's play button opens its screen (the levels the server lists, the
    // distances to beat it answers, request 5380), its first level (Instance.xml 900001, 500 metres to beat) driven until
    // its time runs out, the count screen, the challenge's result (beaten), the reward (InstanceReward.xml, copper)
    // credited, and back on its screen the play counted and the player's distance the one to beat.
    [Fact]
    public void ADistanceChallengeFromTheTreasureHuntEndsOnItsResultWithItsReward()
    {
        GameScene.AutoDrive = true;
        try
        {
            Play.ToLogin();
            GameScene.Click("m_GreenHandCheckBox");
            Play.LogIn("dist1", "pw");
            GameScene.Type("m_NameInput", "dist1");
            GameScene.Click("UICreateCharacter_Create");
            EngineLoop.RunFor(3);
            Assert.True(GameScene.Click("UIMainInterface_TreasureButton"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("GameButton"));
            EngineLoop.RunFor(2);
            Assert.Contains("m_CanRaceTimes: 参赛次数：3 ", GameScene.Print());
            Assert.Contains("m_DisLabel: 500 米", GameScene.Print());
            Assert.True(GameScene.Click("900001-0"));
            EngineLoop.RunFor(3);
            Assert.Equal(900001u, GameSceneManager.Singleton().mCurrentLevel.m_ID);

            EngineLoop.RunFor(150);
            Assert.True(GameScene.Click("UIMainGameTimeOver_ChallengeNo2/Close"));
            EngineLoop.RunFor(5);
            Assert.True(GameScene.Click("UIResultCount/MaskBg"));
            EngineLoop.RunFor(2);
            Assert.Contains("m_statusLabel: 挑战成功", GameScene.Print());
            Assert.True(GameScene.Click("UIResultDistanceChallenge/MaskBg"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("UIResultCareerReward/RewardButton"));
            EngineLoop.RunFor(4);
            ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName("dist1");
            Assert.True(tCharacter.Copper >= ServerWorld.StartCopper + 1000);
            Assert.Equal(tCharacter.Copper, DataUserManager.Singleton().GetUserInfo().CoinCount);
            Assert.True(Play.Shows("UIDistanceChallengeInterface"));
            Assert.Contains("m_CanRaceTimes: 参赛次数：2 ", GameScene.Print());
            Assert.DoesNotContain("m_DisLabel: 500 米", GameScene.Print());
        }
        finally
        {
            GameScene.AutoDrive = false;
        }
    }
}
