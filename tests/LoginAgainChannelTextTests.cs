using UnityEngine;
using Xunit;

// Logging in again after a logout, logging in through a channel's SDK and portal, the texts.
public class LoginAgainChannelTextTests
{
    // Log out from the settings' account page (fleet -> settings -> Tab4) and log in again with the same account: the main
    // interface waits for the bag and the competition list (GameSceneMainUI) and stays up with the same character.
    [Fact]
    public void LoggingInAgainAfterALogoutKeepsTheMainInterfaceWithTheSameCharacter()
    {
        Play.ToMainInterface("again1");
        Play.ToAccountPage();
        Assert.True(GameScene.Click("LogoutButton"));
        // The logout must reach the login screen within three seconds before the same account logs
        // in again with its first password.
        EngineLoop.RunFor(3);
        Assert.True(Play.Shows("UILogin"));

        Play.LogIn("again1", "pw");
        // Twenty seconds leaves room for the bag and the competition list, which the main
        // interface waits for before it stays up.
        EngineLoop.RunFor(20);
        Assert.True(Play.Shows("UIMainInterface"));
        Assert.False(Play.Shows("UITip"));
        ServerCharacter tCharacter = GameScene.Server.World.FindCharacterByName("again1");
        Assert.Equal("again1", DataUserManager.Singleton().GetUserInfo().UserName);
        // Coins and diamonds on the client must equal the server character's copper and gold, so
        // the login loaded that same character.
        Assert.Equal(tCharacter.Copper, DataUserManager.Singleton().GetUserInfo().CoinCount);
        Assert.Equal(tCharacter.Gold, DataUserManager.Singleton().GetUserInfo().DiamondCount);
    }

    // A channel's package: the login screen's button asks the channel SDK (the typed SDK account) through the channel's
    // portal (PlatformsPortal_<channel>), which logs in at the web portal and connects; a new account creates its character.
    // Each channel below takes its own path: the plain SDK answer (UC), the 360 SDK's wrapper, Oppo's token request,
    // Baidu's account list from the portal, PP's own events and create screen, Belravel's session read from its SDK,
    // Coolpad's auth code. With no SDK account the SDK refuses and nothing reaches the server.
    [Theory]
    [InlineData("UC", "Login", "UICreateCharacter")]
    [InlineData("360", "Login", "UICreateCharacter")]
    [InlineData("Oppo", "Login", "UICreateCharacter")]
    [InlineData("Baidu", "Login", "UICreateCharacter")]
    [InlineData("PP", "PPLogin", "UIPPCreateCharacter")]
    [InlineData("Belravel", "Login", "UICreateCharacter")]
    [InlineData("Coolpad", "Login", "UICreateCharacter")]
    public void ANewSDKAccountSignsInThroughItsChannelsPortalAndAnEmptyOneIsRefused(string vChannel, string vButton, string vCreate)
    {
        // The SDK account comes from the channel's name, e.g. "UC" gives "sdkuc" and "360" gives
        // "sdk360", so each channel registers its own account.
        string tAccount = "sdk" + vChannel.ToLower();
        // First pass with nothing typed into the SDK: the account count taken here must not change
        // after the click.
        ToChannelLogin(vChannel, string.Empty, string.Empty);
        int tAccounts = GameScene.Server.World.Accounts.Count;
        Assert.True(GameScene.Click(vButton));
        EngineLoop.RunFor(3);
        Assert.False(Play.Shows(vCreate));
        Assert.Equal(tAccounts, GameScene.Server.World.Accounts.Count);

        // Second pass with a typed SDK account, which the portal does not know yet and so
        // registers.
        ToChannelLogin(vChannel, tAccount, "pw");
        Assert.True(GameScene.Click(vButton));
        EngineLoop.RunFor(3);
        Assert.True(Play.Shows(vCreate));
        // The cached login account is the SDK's account name, not a name typed in the game.
        Assert.Equal(tAccount, GlobalCacheValueManager.account);
        GameScene.Type("m_NameInput", tAccount);
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(3);
        Assert.True(Play.Shows("UIChooseControl"));
        Assert.Equal(tAccount, DataUserManager.Singleton().GetUserInfo().UserName);
        Assert.True(GameScene.Server.World.Accounts.ContainsKey(tAccount));
    }

    // Baidu: the device's account list no longer has the account signed in last (the second); its first signs in.
    [Fact]
    public void ABaiduDeviceWithoutTheAccountSignedInLastSignsInWithItsFirst()
    {
        // The last login account ID is 1, the second; the account that must sign in is the typed
        // sdkbaidu2.
        ToChannelLogin("Baidu", "sdkbaidu2", "pw", 1);
        Assert.True(GameScene.Click("Login"));
        EngineLoop.RunFor(3);
        Assert.True(Play.Shows("UICreateCharacter"));
        Assert.Equal("sdkbaidu2", GlobalCacheValueManager.account);
    }

    // The iPhone package: the account page's phone number and password, the portal's server list, then its login.
    [Fact]
    public void ANewIPhoneAccountSignsInFromTheAccountPage()
    {
        ToChannelLogin("iOS", string.Empty, string.Empty);
        GameScene.Click("iOSAccountLogin");
        EngineLoop.RunFor(1);
        GameScene.Type("m_Input_Account", "13800000024");
        GameScene.Type("m_Input_Password", "secret24");
        GameScene.Click("LoginButton");
        EngineLoop.RunFor(3);
        GameScene.Type("m_NameInput", "iphone24");
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(3);
        Assert.True(Play.Shows("UIChooseControl"));
        // The typed phone number is the account name the server registers.
        Assert.True(GameScene.Server.World.Accounts.ContainsKey("13800000024"));
    }

    // An old client: the version check (UILogin) stops at the update tip before the game's Language table is read; the tip's
    // texts come from NGUI's own Localization resource.
    [Fact]
    public void AnOldClientsVersionTipShowsWords()
    {
        string tVersion = GlobalValueManager.GetClientVersion();
        // The version is lowered only for the load and restored in finally, so a failing load
        // cannot leave later tests with the old version.
        GlobalValueManager.SetClientVersion("1.9");
        Localization.Set("Language", null);     // a new start of the game: no language loaded yet
        try
        {
            Play.ToLogin();
        }
        finally
        {
            GlobalValueManager.SetClientVersion(tVersion);
        }
        Assert.Contains("[UITip] Title: 提示 | Message: 客户端版本过低，请更新 | Label: 确定 |", GameScene.Print());
    }

    /// <summary>
    /// Starts the game under a channel with what the user types into the SDK's dialog. vLastAccount
    /// is stored as the last login account before the loading screen runs.
    /// </summary>
    static void ToChannelLogin(string vChannel, string vName, string vPassword, int vLastAccount = 0)
    {
        GameScene.Channel = vChannel;
        PlatformAccount.TypedName = vName;
        PlatformAccount.TypedPassword = vPassword;
        try
        {
            Play.Start();
            // Set after Start, which has already cleared PlayerPrefs and built a new scene.
            GlobalValueManager.SetLoginAccountID(vLastAccount);
            EngineLoop.RunFor(8);
        }
        finally
        {
            // Cleared even when the start throws, so later tests run without a channel.
            GameScene.Channel = string.Empty;
        }
    }
}
