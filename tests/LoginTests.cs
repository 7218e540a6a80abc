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
}
