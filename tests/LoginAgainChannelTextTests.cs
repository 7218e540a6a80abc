using UnityEngine;
using Xunit;

// Jobs 01, 02, 03: logging in again after a logout, logging in through a channel's SDK and portal, the texts.
public class LoginAgainChannelTextTests
{
    // Log out from the settings' account page (fleet -> settings) and log in again with the same account: the main
    // interface waits for the bag and the competition list (GameSceneMainUI) and stays up with the same character.
    [Fact]
    public void LoggingInAgainAfterALogoutKeepsTheMainInterfaceWithTheSameCharacter()
    {
        Play.ToLogin();
        GameScene.Click("m_GreenHandCheckBox");
        Play.LogIn("again1", "pw");
        GameScene.Type("m_NameInput", "again1");
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(3);
        Assert.True(GameScene.Click("UIMainInterface_ShowFleetButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("SettingButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("LogoutButton"));
        EngineLoop.RunFor(3);
        Assert.True(Play.Shows("UILogin"));

        Play.LogIn("again1", "pw");
        EngineLoop.RunFor(20);
        Assert.True(Play.Shows("UIMainInterface"));
        Assert.False(Play.Shows("UITip"));
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName("again1");
        Assert.Equal("again1", DataUserManager.Singleton().GetUserInfo().UserName);
        Assert.Equal(tCharacter.Copper, DataUserManager.Singleton().GetUserInfo().CoinCount);
        Assert.Equal(tCharacter.Gold, DataUserManager.Singleton().GetUserInfo().DiamondCount);
    }
}
