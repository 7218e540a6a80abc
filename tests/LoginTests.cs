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
        Assert.Contains(Localization.Get("NET_ERROR_0"), GameScene.Print());
        Assert.False(Play.Shows("UIMainInterface"));
    }

    // The iPhone package's phone-number account: its password goes to the portal as one query value, so a password
    // with '&' is kept whole, and its first part alone is refused.
    [Fact]
    public void AniPhoneAccountsPasswordWithAnAmpersandIsKeptWhole()
    {
        foreach (string tPassword in new[] { "secret&51", "secret" })
        {
            ToiOSAccountPage();
            GameScene.Type("m_Input_Account", "13900000051");
            GameScene.Type("m_Input_Password", tPassword);
            GameScene.Click("LoginButton");
            EngineLoop.RunFor(3);
            Assert.Equal(tPassword == "secret&51", Play.Shows("UICreateCharacter"));
        }
    }

    // The iPhone package's account screens (UILoginiOS's account button, UILoginAccount): the register page checks the
    // phone number on the client only; with none typed it stays on its page and shows its warning.
    [Fact]
    public void RegisteringWithAnEmptyPhoneNumberEndsAtTheWarning()
    {
        ToiOSAccountPage();
        GameScene.Click("RegisterButton");
        GameScene.Click("NextButton");
        EngineLoop.RunFor(1);
        Assert.Contains("m_Label_PhoneNo: 请输入手机号，获取验证码 | m_Label_Warn: ", GameScene.Print());
        Assert.DoesNotContain("m_Label_PhoneNo_Validation", GameScene.Print());
    }

    // The iPhone package's login screen (UILoginiOS) and its account button's page (UILoginAccount).
    static void ToiOSAccountPage()
    {
        GameScene.Channel = "iOS";
        try
        {
            Play.ToLogin();
        }
        finally
        {
            GameScene.Channel = string.Empty;
        }
        GameScene.Click("iOSAccountLogin");
        EngineLoop.RunFor(1);
    }
}
