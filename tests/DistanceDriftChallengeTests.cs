using UnityEngine;
using Xunit;

public class DistanceDriftChallengeTests
{
    // The distance challenge: the treasure hunt's play button opens its screen (the levels the server lists, the
    // distances to beat it answers, request 5380), its first level (Instance.xml 900001, 500 metres to beat) driven until
    // its time runs out, the count screen, the challenge's result (beaten), the reward (InstanceReward.xml, copper)
    // credited, and back on its screen the play counted and the player's distance the one to beat.
    [Fact]
    public void ADistanceChallengeFromTheTreasureHuntEndsOnItsResultWithItsReward()
    {
        // The race drives itself. This is switched off in finally, so later tests drive by hand.
        GameScene.AutoDrive = true;
        try
        {
            Play.ToMainInterface("dist1");
            Assert.True(GameScene.Click("UIMainInterface_TreasureButton"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("GameButton"));
            EngineLoop.RunFor(2);
            // Three plays are left before the level; the same label reads 2 after it.
            Assert.Contains("m_CanRaceTimes: 参赛次数：3 ", GameScene.Print());
            Assert.Contains("m_DisLabel: 500 米", GameScene.Print());
            Assert.True(GameScene.Click("900001-0"));
            EngineLoop.RunFor(3);
            Assert.Equal(900001u, GameSceneManager.Singleton().mCurrentLevel.m_ID);

            // The 150 seconds let the level's time run out before its time-over screen is closed.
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
            // The check is >= because the reward is at least 1000 copper. The client's coin count
            // must match the server's.
            Assert.True(tCharacter.Copper >= ServerWorld.StartCopper + 1000);
            Assert.Equal(tCharacter.Copper, DataUserManager.Singleton().GetUserInfo().CoinCount);
            Assert.True(Play.Shows("UIDistanceChallengeInterface"));
            Assert.Contains("m_CanRaceTimes: 参赛次数：2 ", GameScene.Print());
            // The 500 metres are gone: the player's own distance is now the one to beat.
            Assert.DoesNotContain("m_DisLabel: 500 米", GameScene.Print());
        }
        finally
        {
            GameScene.AutoDrive = false;
        }
    }

    // The drift challenge: the garage's tip on a part that lacks its material (the suspension) opens its screen, its
    // first level (1000001, 300 drift metres to beat) costs its fee (100 copper) once the tip is accepted, the race until
    // its time runs out, the drift challenge's result (beaten), its reward credited, and back on its screen the next fee.
    [Fact]
    public void ADriftChallengeFromTheGarageTipCostsItsFeeAndEndsOnItsResultWithItsReward()
    {
        GameScene.AutoDrive = true;
        try
        {
            Play.ToMainInterface("drift1");
            Assert.True(GameScene.Click("UIMainInterface_CarModificationButton"));
            EngineLoop.RunFor(1);
            // The player lacks the material for this part's upgrade, so the upgrade button brings
            // up the tip that leads to the challenge.
            Assert.True(GameScene.Click("Item_4"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("UIUpdateCarInterface/AttributePanel/UpgradeButton"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("UITip/Button_0"));
            EngineLoop.RunFor(2);
            Assert.True(GameScene.Click("1000001-0"));
            EngineLoop.RunFor(1);
            // This second tip asks for the level's fee, and accepting it pays.
            Assert.True(GameScene.Click("UITip/Button_0"));
            EngineLoop.RunFor(3);
            ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName("drift1");
            // The fee is paid before the race starts: StartCopper - 100.
            Assert.Equal(ServerWorld.StartCopper - 100, tCharacter.Copper);
            Assert.Equal(1000001u, GameSceneManager.Singleton().mCurrentLevel.m_ID);

            EngineLoop.RunFor(150);
            Assert.True(GameScene.Click("UIMainGameTimeOver_ChallengeDrift/Close"));
            EngineLoop.RunFor(5);
            Assert.True(GameScene.Click("UIResultCount/MaskBg"));
            EngineLoop.RunFor(2);
            Assert.Contains("m_statusLabel: 挑战成功", GameScene.Print());
            Assert.True(GameScene.Click("UIResultDriftChallenge/MaskBg"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("UIResultCareerReward/RewardButton"));
            EngineLoop.RunFor(4);
            // StartCopper - 100 + reward >= StartCopper + 900 holds only when the reward is at
            // least 1000.
            Assert.True(tCharacter.Copper >= ServerWorld.StartCopper + 900);
            Assert.Equal(tCharacter.Copper, DataUserManager.Singleton().GetUserInfo().CoinCount);
            Assert.True(Play.Shows("UIDriftChallengeInterface"));
            // The next play's fee is 200, up from the first 100.
            Assert.Contains("m_FeeLabel: 200 ", GameScene.Print());
        }
        finally
        {
            GameScene.AutoDrive = false;
        }
    }
}
