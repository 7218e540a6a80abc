using UnityEngine;
using Xunit;

// A shop purchase (real money) through each channel's own pay path answers unpaid and gives nothing; the shop's
// buy buttons, greyed while the payment runs, come back when the channel says it is not finished.
// The paths: the portal's bill then the SDK manager's Java pay (UC), the 360 SDK's wrapper (doSdkPay), Vivo's own portal
// callback, PP's helper, Belravel's SDK wrapper, and the iPhone package's App Store (StoreKit) with no portal bill.
public class ChannelPayTests
{
    [Theory]
    [InlineData("UC", "Login")]
    [InlineData("360", "Login")]
    [InlineData("Vivo", "Login")]
    [InlineData("PP", "PPLogin")]
    [InlineData("Belravel", "Login")]
    [InlineData("iOS", "iOSAccountLogin")]
    public void AShopPurchaseGoesThroughTheChannelsPayAndComesBackUnpaid(string vChannel, string vButton)
    {
        // The account doubles as the character's name, one per channel: "UC" gives "payuc" and
        // "360" gives "pay360".
        string tAccount = "pay" + vChannel.ToLower();
        GameScene.Channel = vChannel;
        PlatformAccount.TypedName = tAccount;
        PlatformAccount.TypedPassword = "pw";
        try
        {
            Play.ToLogin();
        }
        finally
        {
            // The channel is cleared in finally, so a failing login does not leave later tests
            // running under a channel. Only the login runs under it.
            GameScene.Channel = string.Empty;
        }
        GameScene.Click(vButton);
        EngineLoop.RunFor(1);
        if (vChannel == "iOS")
        {
            // The iPhone package logs in through its own account screen, so tAccount is replaced.
            // The character name and the server lookup below then follow that account.
            tAccount = "13900000035";
            GameScene.Type("m_Input_Account", tAccount);
            GameScene.Type("m_Input_Password", "secret35");
            GameScene.Click("LoginButton");
        }
        EngineLoop.RunFor(3);
        GameScene.Type("m_NameInput", tAccount);
        GameScene.Click("UICreateCharacter_Create");
        EngineLoop.RunFor(3);
        ShowUIInfo tInfo = new ShowUIInfo();
        tInfo.UIName = "UIShop";
        tInfo.pSender = System.Convert.ToUInt32(ShopType.Shop_Diamond);
        Facade.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, tInfo);
        EngineLoop.RunFor(1);
        // bought twice: each answer (on a following frame, as a plug-in's) hides the payment's spinner
        for (int i = 0; i < 2; i++)
        {
            Assert.True(GameScene.Click("0/Items/Item_0/UIShop_BuyButton"));
            EngineLoop.RunFor(3);
            // A spinner still shown here would mean the unpaid answer never came back.
            Assert.DoesNotContain("[UILoadingTransparent]", GameScene.Print());
            Assert.True(GameScene.Find("0/Items/Item_0/UIShop_BuyButton").GetComponent<UIButton>().isEnabled);
        }
        // Both purchases came back unpaid: the client's diamonds and the server's gold both stay
        // at 100.
        Assert.Equal(100ul, DataUserManager.Singleton().GetUserInfo().DiamondCount);
        Assert.Equal(100ul, GameScene.Server.World.FindCharacterByName(tAccount).Gold);
    }
}
