using UnityEngine;
using Xunit;

// The title bar's add buttons and VIP badge, the profile's VIP page, the settings' account page, the paint
// list's paging.
public class TitleBarVipAccountPaintTests
{
    // The garage's paint tab: the body colours fill two pages; the down button shows the second, the up button the first.
    [Fact]
    public void ThePaintListPagesDownAndUp()
    {
        Play.ToMainInterface("paint41");
        Assert.True(GameScene.Click("UIMainInterface_CarModificationButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("PaintTab"));
        EngineLoop.RunFor(1);
        UICarPaintListView tLeft = GameScene.Find("m_paintPane/m_leftView").GetComponent<UICarPaintListView>();
        // On the first page the up button is absent, so Find returns null for it; the list starts
        // on page 0.
        Assert.Null(GameScene.Find("m_paintPane/m_upBtn"));

        Assert.True(GameScene.Click("m_paintPane/m_downBtn"));
        EngineLoop.RunFor(1);
        // The colours fill exactly two pages, so one step down reaches the last page (index 1) and
        // the down button goes away.
        Assert.Equal(1, tLeft.currentPage);
        Assert.Null(GameScene.Find("m_paintPane/m_downBtn"));

        Assert.True(GameScene.Click("m_paintPane/m_upBtn"));
        EngineLoop.RunFor(1);
        Assert.Equal(0, tLeft.currentPage);
        Assert.Null(GameScene.Find("m_paintPane/m_upBtn"));
    }

    // The settings' account page (fleet -> the title bar's settings -> Tab4): a gift code typed and sent gives its reward once;
    // sent again, or a code of the wrong length, it is refused by the game's code check (ActivityCodeCheck).
    [Fact]
    public void AGiftCodeOnTheAccountPageGivesItsRewardOnce()
    {
        Play.ToMainInterface("code41");
        DataUserInfo tInfo = DataUserManager.Singleton().GetUserInfo();
        Play.ToAccountPage();
        // A sixteen-character code; the three-character code below is refused by the length check.
        Assert.True(GameScene.Type("Account/CodeInput", "607020c2315e46a1"));
        Assert.True(GameScene.Click("Account/SendButton"));
        EngineLoop.RunFor(1);
        // The reward is 30 diamonds. The client's diamonds and the server's Gold are the same
        // value, as the server-side check further down shows.
        Assert.Equal(ServerWorld.StartGold + 30, tInfo.DiamondCount);
        Assert.Contains(Localization.Get("UIActivity_25"), GameScene.Print());

        // The same code is still in the input, so this sends it a second time.
        Assert.True(GameScene.Click("Account/SendButton"));
        EngineLoop.RunFor(1);
        Assert.Contains("已经领取过该类型激活码", GameScene.Print());
        Assert.True(GameScene.Type("Account/CodeInput", "abc"));
        Assert.True(GameScene.Click("Account/SendButton"));
        EngineLoop.RunFor(1);
        // Neither refusal changes the diamonds, on the client or on the server.
        Assert.Equal(ServerWorld.StartGold + 30, tInfo.DiamondCount);
        Assert.Equal(ServerWorld.StartGold + 30, GameScene.Server.World.FindCharacterByName("code41").Gold);
        Assert.Contains("激活码长度不对", GameScene.Print());
    }

    // A QQ user's account page (fleet -> the title bar's settings -> Tab4) shows the binding button: its tip's Button_0 (微信) or
    // Button_1 (QQ) signs in on the SDK, and the portal binds the player's game account (guestId) to that Tencent user.
    [Fact]
    public void TheAccountPagesBindingButtonBindsTheAccountToTheTencentUser()
    {
        TencentTests.ThroughTheTutorial("bind41");
        Play.ToAccountPage();
        Assert.True(GameScene.Click("Account/BindingButton"));
        EngineLoop.RunFor(1);
        // The tip's labels come in this order, so Button_1 is the second choice, QQ.
        Assert.Contains("Message: 请选择要绑定的账号 | Label: 微信 | Label: QQ |", GameScene.Print());
        Assert.True(GameScene.Click("UITip/Button_1"));
        // Two seconds here, because the SDK sign-in comes before the portal's binding.
        EngineLoop.RunFor(2);
        Assert.Contains("Message: " + Localization.Get("NET_14"), GameScene.Print());
        // The platform recorded is the one picked in the tip.
        Assert.Equal(EPlatform.ePlatform_QQ, TencentUserDataMgr.Singleton().m_Platform);
    }

    // The pack's title bar (the shop is a child screen of the pack): + diamonds and + coins open the shop on those pages; + energy buys
    // EnergyBuying energy for the energy row's diamonds (its tip's buy button), then refuses while that much is there;
    // with too few diamonds (the debug tools' typed number) the code's own tip says so and nothing is sent.
    [Fact]
    public void TheTitleBarsAddButtonsOpenTheShopAndBuyEnergy()
    {
        Play.ToMainInterface("title41");
        DataUserInfo tInfo = DataUserManager.Singleton().GetUserInfo();
        ServerCharacter tChar = GameScene.Server.World.FindCharacterByName("title41");
        Assert.True(GameScene.Click("UIMainInterface_OpenPackButton"));
        EngineLoop.RunFor(1);
        // Each pair is the add button's name and a text its shop page must show: the 60-diamond
        // item on the diamond page, the 1000-coin item on the coin page.
        foreach (string[] tButton in new string[][] { new[] { "AddDiamondButton", "Name: 60钻石 | Price: ￥6 |" }, new[] { "AddGoldButton", "Name: 1000金币 |" } })
        {
            Assert.True(GameScene.Click("UIPack/TitlePanelControl/" + tButton[0]));
            EngineLoop.RunFor(1);
            Assert.Contains(tButton[1], GameScene.Print());
            // The shop is closed by its own return button, so the next add button is clicked on
            // the pack's title bar again.
            Assert.True(GameScene.Click("UIShop/TitlePanelControl/ReturnButton"));
            EngineLoop.RunFor(1);
            Assert.False(Play.Shows("UIShop"));
        }

        Assert.True(GameScene.Click("UIPack/TitlePanelControl/AddPhysicalButton"));
        EngineLoop.RunFor(1);
        Assert.Contains("Message: 花费20钻石购买20点体力？", GameScene.Print());
        Assert.True(GameScene.Click("UITip/Button_0"));
        EngineLoop.RunFor(1);
        Assert.Contains("购买体力成功", GameScene.Print());
        // Diamonds are the server's Gold: 20 are spent for 20 energy, on both server and client.
        // buy_physical_count records this first buy.
        Assert.Equal(ServerWorld.StartGold - 20, tChar.Gold);
        Assert.Equal(ServerWorld.StartPhysical + 20, tChar.Physical);
        Assert.Equal(ServerWorld.StartGold - 20, tInfo.DiamondCount);
        Assert.Equal(ServerWorld.StartPhysical + 20, tInfo.PhysicalCount);
        Assert.Equal(1, tInfo.buy_physical_count);
        // Energy is now StartPhysical + 20, so this second buy is refused with SHOP_16.
        Assert.True(GameScene.Click("UIPack/TitlePanelControl/AddPhysicalButton"));
        EngineLoop.RunFor(1);
        Assert.Contains("Message: " + Localization.Get("SHOP_16"), GameScene.Print());
        // Closes the refusal tip before the debug tools open.
        Assert.True(GameScene.Click("UITip/Button_0"));

        Assert.True(GameScene.Click("DebugButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Type("UIDebug/Input", "mod,7,1"));
        Assert.True(GameScene.Click("SubmitButton"));
        // Sets the diamonds to 30, which the next buy finds too few.
        Assert.True(GameScene.Type("UIDebug/Input", "30"));
        Assert.True(GameScene.Click("ChangeGoldButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIDebug/MaskBg"));
        Assert.True(GameScene.Click("UIPack/TitlePanelControl/AddPhysicalButton"));
        EngineLoop.RunFor(1);
        // Nothing was sent: the server still holds exactly the 30 diamonds typed, and an energy of
        // 1.
        Assert.Contains("Message: " + Localization.Get("SHOP_0"), GameScene.Print());
        Assert.Equal(30ul, tChar.Gold);
        Assert.Equal(1f, tChar.Physical);
    }

    // The title bar's VIP badge opens the profile's VIP page: a level item shows that level's VIP.xml rewards; a player
    // who never paid (VIP 0) is refused the draw by the game; at VIP 1 (the debug tools' VIP button) the draw is answered
    // with the level's diamonds and coins, once; the buy button opens the shop.
    [Fact]
    public void TheVipBadgeOpensTheVipPageWhoseDrawGivesTheLevelsRewardOnce()
    {
        Play.ToMainInterface("vip41");
        DataUserInfo tInfo = DataUserManager.Singleton().GetUserInfo();
        Assert.True(GameScene.Click("UIMainInterface_OpenPackButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIPack/TitlePanelControl/VipButton"));
        EngineLoop.RunFor(1);
        // The page opens on the VIP 1 item while the player's own level is 0.
        Assert.Contains("m_txtPrivilegeTitle: VIP1特权 | GiftLabel: 钻石x50\n金币x10000\n | m_txtCurVipLv: 0级", GameScene.Print());
        Assert.True(GameScene.Click("Noble/Grid/item2"));
        Assert.Contains("m_txtPrivilegeTitle: VIP2特权 | GiftLabel: 钻石x100\n金币x30000\n", GameScene.Print());
        Assert.True(GameScene.Click("Noble/DrawButton"));
        EngineLoop.RunFor(1);
        // The game refuses the draw of VIP 2 at level 0.
        Assert.Contains("VIP等级不足", GameScene.Print());

        Assert.True(GameScene.Click("DebugButton"));
        EngineLoop.RunFor(1);
        // One click raises the level from 0 to 1.
        Assert.True(GameScene.Click("AddVipLvButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("UIDebug/MaskBg"));
        Assert.Equal(1, tInfo.VipLevel);
        Assert.True(GameScene.Click("Noble/Grid/item1"));
        Assert.Contains("BtnLabel: 领取", GameScene.Print());
        // The VIP 1 draw gives 50 diamonds and 10000 coins, the amounts on item1's label.
        Assert.True(GameScene.Click("Noble/DrawButton"));
        EngineLoop.RunFor(1);
        Assert.Equal(ServerWorld.StartGold + 50, tInfo.DiamondCount);
        Assert.Equal(ServerWorld.StartCopper + 10000, tInfo.CoinCount);
        // The server's flag is 2 after this single draw. The button turning to recharge shows the
        // level cannot be drawn again.
        Assert.Equal(2ul, GameScene.Server.World.FindCharacterByName("vip41").VipRewardFlag);
        Assert.Contains("BtnLabel: 充值", GameScene.Print());

        Assert.True(GameScene.Click("Noble/RechargeButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIShop"));
    }
}
