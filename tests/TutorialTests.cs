using UnityEngine;
using Xunit;

// The tutorial (green hand) a new character is sent to: UIChooseControl, then the tutorial level (MainGreenHand) on
// Map_GreenHand, whose steps (GreenHandManager) stop the race one by one until the player does what each asks.
public class TutorialTests
{
    // A new character through UIChooseControl into the tutorial level, steering by tilt (control 1), to the first step.
    static GameCarPlayer StartTutorial(string vAccount)
    {
        Play.NewPlayer(vAccount);
        Assert.True(Play.Shows("UIChooseControl"));
        // Control 1 is steering by tilt, which Tilt below relies on.
        GameScene.Click("UIChooseControl/1");
        GameScene.Click("UIChooseControl/Return");
        // The first step, the right turn, may take up to 900 frames to appear.
        Assert.True(WaitForStep("右转弯", 900));
        // The cast assumes the tutorial level; any other level throws InvalidCastException.
        return ((GameSceneGreenHand_0)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;
    }

    /// <summary>
    /// The step's title, but only while its hint animation is active; null between steps.
    /// </summary>
    static string StepShown()
    {
        // If the current UI is not this hint, `as` gives null and the next line throws
        // NullReferenceException.
        UIMainGame_GreenHand_Control_Hint tHint = UIManager.Singleton().GetCurrentUIWithName("UIMainGame_GreenHand_Hint") as UIMainGame_GreenHand_Control_Hint;
        return tHint.mGreenHandShowAni.gameObject.activeSelf ? tHint.mGreenHandHintTitle.text : null;
    }

    static bool WaitForStep(string vTitle, int vFrames)
    {
        return EngineLoop.RunUntil(() => StepShown() == vTitle, vFrames);
    }

    /// <summary>
    /// Tilts sideways for vSeconds, then levels x back to 0 so the tilt does not carry into later
    /// steps.
    /// </summary>
    static void Tilt(float vX, float vSeconds)
    {
        EngineLoop.Acceleration = new Vector3(vX, 0f, -1f);
        EngineLoop.RunFor(vSeconds);
        EngineLoop.Acceleration = new Vector3(0f, 0f, -1f);
    }

    [Fact]
    public void ANewPlayerIsLedThroughTheStepsInOrderToTheTutorialsEnd()
    {
        GameCarPlayer tCar = StartTutorial("tut_all");
        Assert.IsType<GameCarPlayerGreenHand>(tCar);
        Assert.Equal(0f, Time.timeScale);    // the race waits for the step
        // Tilting right answers the right-turn step.
        Tilt(1f, 1f);
        Assert.True(WaitForStep("左转弯", 60));
        Tilt(-1f, 1f);
        Assert.True(WaitForStep("漂移", 60));
        // Left tilt held together with space is the drift input.
        EngineLoop.Acceleration = new Vector3(-1f, 0f, -1f);
        EngineLoop.PressKey(KeyCode.Space);
        // the drift step needs the car to drift, which it cannot while the race is stopped: it ends on its time limit
        Assert.True(WaitForStep("喷火", 900));
        EngineLoop.Acceleration = new Vector3(0f, 0f, -1f);
        EngineLoop.ReleaseKey(KeyCode.Space);
        // Shift answers the last step. Afterwards no hint shows and time runs at normal speed
        // again.
        EngineLoop.PressKey(KeyCode.LeftShift);
        EngineLoop.RunFor(1);
        Assert.Null(StepShown());
        Assert.Equal(1f, Time.timeScale);
        ServerCharacter tChar = GameScene.Server.World.FindCharacterByName("tut_all");
        // Coins are read before the end, so the reward checks as a difference of 1000.
        ulong tCopper = tChar.Copper;
        Assert.True(EngineLoop.RunUntil(() => tCar.m_IsOver, 900));
        // Five more seconds for the end result to reach server and client.
        EngineLoop.RunFor(5);
        // the tutorial's end: the server marks it done (the login screens no longer send this player to it) and pays
        // the level's reward
        Assert.Equal(1, tChar.ClientSettings.client_settings.guide_race_flag);
        Assert.Equal(tCopper + 1000, tChar.Copper);
        Assert.Equal(1, DataUserManager.Singleton().GetUserInfo().bin_client_settings.client_settings.guide_race_flag);
        // its result screens lead on to the main interface, which shows the reward and the tutorial's car
        Assert.True(GameScene.Click("UIGameResult_GreenHand/MaskBg"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIGetNewCarInterface_GreenHand/OKButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIMainGame_GreenHand_Over/MaskBg"));
        EngineLoop.RunFor(3);
        Assert.True(Play.Shows("UIMainInterface"));
        Assert.Equal(tCopper + 1000, DataUserManager.Singleton().GetUserInfo().CoinCount);
        Assert.Contains("carNameLabel: " + DataConfigCar.Singleton().getCarConfigInfo(ServerWorld.StartCarTemplate).Name + " |", GameScene.Print());
    }

    [Fact]
    public void ATurnStepWaitsForTheTurnItAsksFor()
    {
        StartTutorial("tut_wait");
        // Three seconds without input: the step does not end by itself.
        EngineLoop.RunFor(3);
        Assert.Equal("右转弯", StepShown());
        Tilt(-1f, 1f);    // the other way
        Assert.Equal("右转弯", StepShown());
        Tilt(1f, 1f);
        Assert.True(WaitForStep("左转弯", 60));
    }
}
