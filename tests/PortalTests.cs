using UnityEngine;
using Xunit;

// Job 03: logging in and paying through a channel SDK and the platform portal (the scene's channel setting).
public class PortalTests
{
    // The Player's --platform/--sdk-account: the scene's channel and what the user types into the SDK's own dialog.
    static void ToChannelLogin(string vChannel, string vName, string vPassword)
    {
        GameScene.Channel = vChannel;
        PlatformAccount.TypedName = vName;
        PlatformAccount.TypedPassword = vPassword;
        PlatformAccount.PayAnswersPaid = false;
        try
        {
            Play.ToLogin();
        }
        finally
        {
            GameScene.Channel = string.Empty;
        }
    }

    [Fact]
    public void AQQUserLogsInThroughTheTencentScreenAndPortalAndEntersTheGame()
    {
        ToChannelLogin("Tencent", "portal1", "pw");
        Assert.True(Play.Shows("UILoginTencent"));
        GameScene.Click("QQLogin");
        EngineLoop.RunFor(2);
        Assert.True(Play.Shows("UICreateCharacter"));
        Assert.Equal("portal1", GlobalCacheValueManager.account);
        GameScene.Type("m_NameInput", "Portal1");
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(2);
        Assert.True(Play.Shows("UIChooseControl"));
        Assert.Equal("Portal1", DataUserManager.Singleton().GetUserInfo().UserName);
    }

    [Fact]
    public void WithoutASignInTheSDKAnswersCancelledAndTheScreenSaysSo()
    {
        ToChannelLogin("Tencent", "", "");
        GameScene.Click("QQLogin");
        EngineLoop.RunFor(2);
        Assert.Contains(Localization.Get("TENCENT_1"), GameScene.Print());
        Assert.False(Play.Shows("UICreateCharacter"));
    }

    [Fact]
    public void APurchaseThroughTheTencentSDKComesBackUnpaidAndTheGameShowsItsFailure()
    {
        ToChannelLogin("Tencent", "portal3", "pw");
        GameScene.Click("QQLogin");
        EngineLoop.RunFor(2);
        GameScene.Type("m_NameInput", "Portal3");
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(2);
        // The debug console's "buy,<n>" (UIDebug.OnLocalButtonClicked) is the game's one sender of a Tencent payment.
        GameScene.Main.GetComponent<MainUI>().SendEvent(GameEvent.EventTencent.Event_Tencent_REQ_Pay, 60);
        EngineLoop.RunFor(1);
        Assert.Contains(Localization.Get("TENCENT_10"), GameScene.Print());
    }

    [Fact]
    public void AChannelPortalThatRegistersNothingLeavesItsLoginScreenUnanswered()
    {
        ToChannelLogin("UC", "portal4", "pw");
        Assert.True(Play.Shows("UILoginUC"));
        GameScene.Click("Login");
        EngineLoop.RunFor(20);
        Assert.True(Play.Shows("UILoginUC"));
        Assert.False(Play.Shows("UICreateCharacter"));
        Assert.False(GameScene.Server.World.Accounts.ContainsKey("portal4"));
    }
}
