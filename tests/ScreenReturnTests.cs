using UnityEngine;
using Xunit;

public class ScreenReturnTests
{
    // The screens whose data files got their way back (their own close or return handler, or the title panel's return
    // button that calls the screen's OnClickReturn): each opened, left, opened again and left again.
    [Fact]
    public void TheTaskProfilePackGirlAndClassicMapScreensCanBeLeftAndOpenedAgain()
    {
        Play.ToLogin();
        GameScene.Click("m_GreenHandCheckBox");
        Play.LogIn("return1", "pw");
        GameScene.Type("m_NameInput", "return1");
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(3);

        string[,] tScreens =
        {
            { "UIMainInterface_MissionButton", "UITask", "UITask/CloseButton" },
            { "UIMainInterface_OpenAchievementButton", "UIProfile", "UIProfile/TitlePanelControl/ReturnButton" },
            { "UIMainInterface_OpenPackButton", "UIPack", "UIPack/TitlePanelControl/ReturnButton" },
            { "UIMainInterface_ShowGirlButton", "UIGirl", "UIGirl/TitlePanelControl/ReturnButton" },
        };
        for (int i = 0; i < tScreens.GetLength(0); i++)
        {
            for (int n = 0; n < 2; n++)
            {
                Assert.True(GameScene.Click(tScreens[i, 0]));
                EngineLoop.RunFor(1);
                Assert.True(Play.Shows(tScreens[i, 1]));
                Assert.True(GameScene.Click(tScreens[i, 2]));
                EngineLoop.RunFor(1);
                Assert.False(Play.Shows(tScreens[i, 1]));
                Assert.True(Play.Shows("UIMainInterface"));
            }
        }

        // the classic race's map goes back to the classic races
        GameScene.Click("UIMainInterface_StartGameButton");
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("ScrollView/0/3"));
        EngineLoop.RunFor(1);
        for (int n = 0; n < 2; n++)
        {
            Assert.True(GameScene.Click("scrollView/0/2"));
            EngineLoop.RunFor(1);
            Assert.True(Play.Shows("UIClassicRacingLevelInterface"));
            Assert.True(GameScene.Click("UIClassicRacingLevelInterface/TitlePanelControl/ReturnButton"));
            EngineLoop.RunFor(1);
            Assert.False(Play.Shows("UIClassicRacingLevelInterface"));
            Assert.True(Play.Shows("UIClassicRacingSelectionInterface"));
        }
    }
}
