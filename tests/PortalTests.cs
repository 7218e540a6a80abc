using UnityEngine;
using Xunit;

// Logging in and paying through a channel SDK and the platform portal (the scene's channel setting).
public class PortalTests
{
    // The Player's --platform/--sdk-account: the scene's channel and what the user types into the SDK's own dialog.
    static void ToChannelLogin(string vChannel, string vName, string vPassword)
    {
        GameScene.Channel = vChannel;
        PlatformAccount.TypedName = vName;
        PlatformAccount.TypedPassword = vPassword;
        // The SDK's payment is made to answer unpaid; reset on every login because the setting is
        // static and outlives a test.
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
        // Empty SDK name and password: the SDK answers cancelled.
        ToChannelLogin("Tencent", "", "");
        GameScene.Click("QQLogin");
        EngineLoop.RunFor(2);
        Assert.Contains(Localization.Get("TENCENT_1"), GameScene.Print());
        Assert.False(Play.Shows("UICreateCharacter"));
    }

    // The shop's real-money buy button: PayDataManager.Pay asks the portal for a bill number (kMSGIDX_REQ_BILL,
    // /pp/billno), PlatformsPortal_Tencent.DoPay keeps the bill and calls the SDK's payment, which answers unpaid.
    [Fact]
    public void AShopPurchaseThroughTheTencentSDKComesBackUnpaidAndTheGameShowsItsFailure()
    {
        ToChannelLogin("Tencent", "portal3", "pw");
        GameScene.Click("QQLogin");
        EngineLoop.RunFor(2);
        GameScene.Type("m_NameInput", "Portal3");
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(2);
        ShowUIInfo tInfo = new ShowUIInfo();
        tInfo.UIName = "UIShop";
        // Opens the shop on its diamond page through the same UI event a shop button sends.
        tInfo.pSender = System.Convert.ToUInt32(ShopType.Shop_Diamond);
        Facade.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, tInfo);
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("0/Items/Item_0/UIShop_BuyButton"));
        EngineLoop.RunFor(2);

        Assert.Contains(Localization.Get("TENCENT_10"), GameScene.Print());
        // The unpaid bill adds nothing: diamonds stay at the starting 100 on both the client and
        // the server.
        Assert.Equal(100ul, DataUserManager.Singleton().GetUserInfo().DiamondCount);
        Assert.Equal(100ul, GameScene.Server.World.FindCharacterByName("Portal3").Gold);
    }
}
