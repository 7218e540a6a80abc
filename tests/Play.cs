using UnityEngine;

// Plays the game as a user of the Player does: a fresh scene, waits, clicks and typing.
public static class Play
{
    public static void Start()
    {
        // Every start is a first install: no saved account, last login or settings from an earlier
        // test.
        PlayerPrefs.DeleteAll();
        FleetMyData.Instance().resetData();    // kept outside the scene: a new start of the game has it empty
        GameScene.Build();
        // One step lets the new scene's objects start before callers run the clock.
        EngineLoop.Step();
    }

    // From the start through the loading screen to the login screen.
    public static void ToLogin()
    {
        Start();
        // Eight seconds covers the loading screen up to the login screen.
        EngineLoop.RunFor(8);
    }

    public static void LogIn(string vAccount, string vPassword)
    {
        GameScene.Type("m_Account", vAccount);
        GameScene.Type("m_Password", vPassword);
        GameScene.Click("UILogin_Login");
        EngineLoop.RunFor(2);
    }

    // A new account: registered by its first login, then a character named after it.
    public static void NewPlayer(string vAccount)
    {
        ToLogin();
        LogIn(vAccount, "pw");
        GameScene.Type("m_NameInput", vAccount);
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(2);
    }

    // A new account into the main interface: the login screen's green-hand box unticked (UILogin.InitLevel skips the
    // tutorial), registered by its first login, then a character named after it.
    public static void ToMainInterface(string vAccount)
    {
        ToLogin();
        // Must come before LogIn: a click toggles the box, and a fresh start has it ticked.
        GameScene.Click("m_GreenHandCheckBox");
        LogIn(vAccount, "pw");
        GameScene.Type("m_NameInput", vAccount);
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(3);
    }

    // The settings' account page: the fleet screen, its title bar's settings, the account tab (Tab4).
    public static void ToAccountPage()
    {
        Xunit.Assert.True(GameScene.Click("UIMainInterface_ShowFleetButton"));
        EngineLoop.RunFor(1);
        Xunit.Assert.True(GameScene.Click("SettingButton"));
        EngineLoop.RunFor(1);
        Xunit.Assert.True(GameScene.Click("Tab4"));
        EngineLoop.RunFor(1);
    }

    public static bool Shows(string vScreen)
    {
        // A screen counts only when the UI manager returns it by name.
        return UIManager.Singleton().GetCurrentUIWithName(vScreen) != null;
    }
}
