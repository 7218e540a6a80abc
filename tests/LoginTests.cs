using UnityEngine;
using Xunit;

public class LoginTests
{
    [Fact]
    public void ANewAccountLogsInCreatesACharacterAndEntersTheGameAtTheTutorial()
    {
        Play.NewPlayer("login1");
        Assert.True(Play.Shows("UIChooseControl"));
        Assert.Equal("login1", DataUserManager.Singleton().GetUserInfo().UserName);
        Assert.Contains("m_QQNameLabel: login1", GameScene.Print());
    }

    [Fact]
    public void AWrongPasswordEndsAtTheErrorTip()
    {
        Play.NewPlayer("login2");
        Play.ToLogin();
        Play.LogIn("login2", "wrong");
        // The error text is read through Localization, so the check follows whatever language is
        // loaded.
        Assert.Contains(Localization.Get("NET_ERROR_0"), GameScene.Print());
        Assert.False(Play.Shows("UIMainInterface"));
    }

    // The iPhone package's account screens (UILoginiOS's account button, UILoginAccount): the register page checks the
    // phone number on the client only; with none typed it stays on its page and shows its warning.
    [Fact]
    public void RegisteringWithAnEmptyPhoneNumberEndsAtTheWarning()
    {
        GameScene.Channel = "iOS";
        try
        {
            Play.ToLogin();
        }
        finally
        {
            // Cleared in finally once the login screen is up, so no later test inherits the iOS
            // channel.
            GameScene.Channel = string.Empty;
        }
        GameScene.Click("iOSAccountLogin");
        EngineLoop.RunFor(1);
        GameScene.Click("RegisterButton");
        GameScene.Click("NextButton");
        EngineLoop.RunFor(1);
        Assert.Contains("m_Label_PhoneNo: 请输入手机号，获取验证码 | m_Label_Warn: ", GameScene.Print());
        // With no validation label, the client never went on to ask for a code.
        Assert.DoesNotContain("m_Label_PhoneNo_Validation", GameScene.Print());
    }
}
