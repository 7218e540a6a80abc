using UnityEngine;
using Xunit;

public class ScreenReturnTests
{
    // The screens whose data files got their way back (their own close or return handler, or the title panel's return
    // button that calls the screen's OnClickReturn): each opened, left, opened again and left again.
    [Fact]
    public void TheScreensOfTheMainInterfacesButtonsCanBeLeftAndOpenedAgain()
    {
        Play.ToMainInterface("return1");

        // Each row holds the main interface's button, the screen it opens and the control that
        // leaves it.
        string[,] tScreens =
        {
            { "UIMainInterface_MissionButton", "UITask", "UITask/CloseButton" },
            { "UIMainInterface_OpenAchievementButton", "UIProfile", "UIProfile/TitlePanelControl/ReturnButton" },
            { "UIMainInterface_OpenPackButton", "UIPack", "UIPack/TitlePanelControl/ReturnButton" },
            { "UIMainInterface_ShowGirlButton", "UIGirl", "UIGirl/TitlePanelControl/ReturnButton" },
            { "UIMainInterface_ShowCarDetailButton", "UIShowCarDetailInterface", "UIShowCarDetailInterface/TitlePanelControl/ReturnButton" },
        };
        for (int i = 0; i < tScreens.GetLength(0); i++)
        {
            // Each screen is opened and left twice, so leaving it once must not stop it opening
            // again.
            for (int n = 0; n < 2; n++)
            {
                Assert.True(GameScene.Click(tScreens[i, 0]));
                EngineLoop.RunFor(1);
                Assert.True(Play.Shows(tScreens[i, 1]));
                Assert.True(GameScene.Click(tScreens[i, 2]));
                EngineLoop.RunFor(1);
                Assert.False(Play.Shows(tScreens[i, 1]));
                // After each leave, the main interface must be shown again.
                Assert.True(Play.Shows("UIMainInterface"));
            }
        }

        // the profile's signature and honour screens go back to the profile
        Assert.True(GameScene.Click("UIMainInterface_OpenAchievementButton"));
        EngineLoop.RunFor(1);
        // Each pair is a profile button and the screen it opens. That screen is left by its own
        // CloseButton.
        foreach (string[] tChild in new[] { new[] { "SignButton", "UISignSetting" }, new[] { "honor0", "UIHonor" } })
        {
            Assert.True(GameScene.Click(tChild[0]));
            EngineLoop.RunFor(1);
            Assert.True(Play.Shows(tChild[1]));
            Assert.True(GameScene.Click(tChild[1] + "/CloseButton"));
            EngineLoop.RunFor(1);
            Assert.False(Play.Shows(tChild[1]));
            Assert.True(Play.Shows("UIProfile"));
        }
        // The profile is left first, because the daily reward race's button is on the main
        // interface.
        Assert.True(GameScene.Click("UIProfile/TitlePanelControl/ReturnButton"));
        EngineLoop.RunFor(1);

        // the daily reward race's screens, each back to the one it was opened from
        for (int n = 0; n < 2; n++)
        {
            Assert.True(GameScene.Click("UIMainInterface_DailyRewardRaceButton"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("startGameButton"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("okButton"));
            EngineLoop.RunFor(2);
            Assert.True(GameScene.Click("UIDailyRewardLevelInterface/TitlePanelControl/ReturnButton"));
            EngineLoop.RunFor(1);
            Assert.False(Play.Shows("UIDailyRewardLevelInterface"));
            Assert.True(GameScene.Click("UIDailyRewardCarSelection/TitlePanelControl/ReturnButton"));
            EngineLoop.RunFor(1);
            Assert.False(Play.Shows("UIDailyRewardCarSelection"));
            Assert.True(GameScene.Click("UIDailyRewardRacingInterface/TitlePanelControl/ReturnButton"));
            EngineLoop.RunFor(1);
            Assert.False(Play.Shows("UIDailyRewardRacingInterface"));
            Assert.True(Play.Shows("UIMainInterface"));
        }

        // the classic race's map and a level's start screen go back to the classic races, and those to the race selection
        GameScene.Click("UIMainInterface_StartGameButton");
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("ScrollView/0/3"));
        EngineLoop.RunFor(1);
        // Done twice, with each pass returning to the classic selection for the next.
        for (int n = 0; n < 2; n++)
        {
            Assert.True(GameScene.Click("scrollView/0/2"));
            EngineLoop.RunFor(1);
            Assert.True(Play.Shows("UIClassicRacingLevelInterface"));
            Assert.True(GameScene.Click("400001"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("UIClassicRacingStartInterface/TitlePanelControl/ReturnButton"));
            EngineLoop.RunFor(1);
            Assert.False(Play.Shows("UIClassicRacingStartInterface"));
            Assert.True(GameScene.Click("UIClassicRacingLevelInterface/TitlePanelControl/ReturnButton"));
            EngineLoop.RunFor(1);
            Assert.False(Play.Shows("UIClassicRacingLevelInterface"));
            Assert.True(Play.Shows("UIClassicRacingSelectionInterface"));
        }
        Assert.True(GameScene.Click("UIClassicRacingSelectionInterface/TitlePanelControl/ReturnButton"));
        EngineLoop.RunFor(1);
        Assert.False(Play.Shows("UIClassicRacingSelectionInterface"));
        Assert.True(Play.Shows("UIRacingSelectionInterface"));
    }

    // The screens that got a data file for their own close handler (UIGetReward's OKButtonOnClick, UIItemInfoBox's
    // OnExit, UIMainGameSetting's ClickReturn): each shown as its callers show it and left to the main interface; the
    // achievement's OK button (OnClickOKButton) goes on to the profile when no new achievement is left.
    [Fact]
    public void TheScreensClosedByTheirOwnHandlersCanBeLeft()
    {
        Play.ToMainInterface("return2");
        string[,] tScreens =
        {
            { "UIGetReward", "UIGetReward/OKButton" },
            { "UIItemInfoBox", "UIItemInfoBox/ExitButton" },
            { "UIMainGameSetting", "UIMainGameSetting/ReturnButton" },
            { "UIGetAchievement", "UIGetAchievement/OKButton" },
        };
        for (int i = 0; i < tScreens.GetLength(0); i++)
        {
            // Each screen is shown by its name alone, with no data.
            UIManager.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, tScreens[i, 0]);
            EngineLoop.RunFor(1);
            Assert.True(Play.Shows(tScreens[i, 0]));
            Assert.True(GameScene.Click(tScreens[i, 1]));
            EngineLoop.RunFor(1);
            // Only the first three are checked gone. The achievement's OK goes on to the profile
            // instead, which is checked after the loop.
            if (i < 3)
                Assert.False(Play.Shows(tScreens[i, 0]));
            // Every close must still leave the main interface shown.
            Assert.True(Play.Shows("UIMainInterface"));
        }
        Assert.True(Play.Shows("UIProfile"));
    }
}
