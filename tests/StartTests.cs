/*
 * Builds the scene and steps the engine to check MainUI's start and the tip screen's callback.
 * Parallel test runs are turned off for the whole assembly, because the tests share the scene,
 * singletons and static settings.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void MainUIStartCopiesItsSettingsAndOpensTheLoadingScreen()
    {
        GameScene.Build();
        MainUI tMain = GameScene.Main.GetComponent<MainUI>();
        tMain.mIsDebugSend = true;
        tMain.mIsConnect = true;
        // One step runs MainUI's start, which copies the two flags into GlobalConst.
        EngineLoop.Step();
        Assert.True(GlobalConst.IsDebugSend);
        Assert.True(GlobalConst.IsConnect);
        Assert.NotNull(UIManager.Singleton().GetCurrentUIWithName("UILoadingProgress"));
    }

    [Fact]
    public void ATipButtonCallsBackWithItsIndex()
    {
        GameScene.Build();
        EngineLoop.Step();
        int tPressed = -1;
        object tInfo = null;
        GameScene.Main.GetComponent<MainUI>().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP,
            new UITipShowInfo("Title", "Message", new string[] { "OK", "Cancel" }, null, (i, o) => { tPressed = i; tInfo = o; }, "info"));
        EngineLoop.Step();
        Assert.Contains("Message", GameScene.Print());
        // Button_1 is the second label, "Cancel", so the callback receives index 1 together with
        // the info object passed in.
        UICamera.Click(GameScene.Find("Button_1"));
        Assert.Equal(1, tPressed);
        Assert.Equal("info", tInfo);
    }
}
