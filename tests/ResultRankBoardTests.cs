using UnityEngine;
using Xunit;

// The board after a race (UIResultRankAnimation): the classic pursue level's (rule 13) Score.xml row gives its
// score-by-rank step (the level's board is the whole server's: other tests race it too, so the rank may vary), and the postfix and "rank not improved" line are texts of Language.xml, not keys.
public class ResultRankBoardTests
{
    [Fact]
    public void TheClassicPursueBoardShowsItsRankScoreAndWords()
    {
        // Set before the race starts and reset in finally, so a failing step never leaves auto
        // drive on for later tests.
        GameScene.AutoDrive = true;
        try
        {
            Play.ToMainInterface("board_pursue");
            GameScene.Click("UIMainInterface_StartGameButton");
            EngineLoop.RunFor(1);
            GameScene.Click("ScrollView/0/3");
            EngineLoop.RunFor(1);
            GameScene.Click("scrollView/0/9");
            EngineLoop.RunFor(1);
            GameScene.Click("400003");
            EngineLoop.RunFor(1);
            GameScene.Click("startButton");
            EngineLoop.RunFor(150);
            GameScene.Click("UIResultCount/MaskBg");
            EngineLoop.RunFor(2);
            Assert.True(GameScene.Click("UIResultClassicNew/MaskBg"));
            EngineLoop.RunFor(3);
            // Only the words are fixed here. Rank, score and distance match any digits, because
            // the shared board's numbers vary.
            Assert.Matches("m_RankLabel: [0-9]+ \\| m_ScoreLabel: [0-9]+ \\| .*m_NotRankUpLabel: 经典决赛排名未提升 \\| m_PlayerName: \\[ffffff\\]board_pursue \\| m_PlayerScore: \\[ffffff\\][0-9]+米 ", GameScene.Print());
        }
        finally
        {
            GameScene.AutoDrive = false;
        }
    }
}
