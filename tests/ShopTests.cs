/*
 * Buys from the shop and draws in the treasure hunt through events and clicks, then compares the
 * client's user info, the printed screen and the server's character. OpenShop raises the show-UI
 * event with the tab as sender and lets the UI build; BuyFirstItem presses the buy button of the
 * first item on the first page. A new player starts each test with 100 diamonds, as the real-money
 * test's unchanged count shows. So the gold test's 90 means ten diamonds were spent.
 */
using UnityEngine;
using Xunit;
using zenvodor.app.treasure;

public class ShopTests
{
    static void OpenShop(ShopType vTab)
    {
        ShowUIInfo tInfo = new ShowUIInfo();
        tInfo.UIName = "UIShop";
        // The tab travels in pSender as a uint, so the enum is converted to its number.
        tInfo.pSender = System.Convert.ToUInt32(vTab);
        Facade.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, tInfo);
        EngineLoop.RunFor(1);
    }

    static void BuyFirstItem()
    {
        Assert.True(GameScene.Click("0/Items/Item_0/UIShop_BuyButton"));
        EngineLoop.RunFor(1);
    }

    [Fact]
    public void AGoldPurchaseSpendsDiamondsAndGivesTheCoins()
    {
        Play.NewPlayer("shop1");
        OpenShop(ShopType.Shop_Gold);
        Assert.Contains("Name: 1000" + Localization.Get("CURRENCY_GOLD"), GameScene.Print());
        BuyFirstItem();
        // The purchase only goes through once the tip's first button confirms it.
        Assert.True(GameScene.Click("UITip/Button_0"));
        EngineLoop.RunFor(2);

        DataUserInfo tUser = DataUserManager.Singleton().GetUserInfo();
        Assert.Equal(90ul, tUser.DiamondCount);
        Assert.Equal(11000ul, tUser.CoinCount);
        Assert.Contains("m_DiamondsCount: 90 |", GameScene.Print());
        ServerCharacter tChar = GameScene.Server.World.FindCharacterByName("shop1");
        Assert.Equal(90ul, tChar.Gold);
        Assert.Equal(11000ul, tChar.Copper);
    }

    [Fact]
    public void ARealMoneyPurchaseIsNotPaidAndGivesNothing()
    {
        Play.NewPlayer("shop2");
        OpenShop(ShopType.Shop_Diamond);
        Assert.Contains("Price: " + Localization.Get("CURRENCY_RMB") + "6", GameScene.Print());
        BuyFirstItem();
        EngineLoop.RunFor(2);

        // No confirmation tip appears for a real-money item, and neither side's diamond count
        // moves from 100.
        Assert.False(Play.Shows("UITip"));
        Assert.Equal(100ul, DataUserManager.Singleton().GetUserInfo().DiamondCount);
        Assert.Equal(100ul, GameScene.Server.World.FindCharacterByName("shop2").Gold);
    }

    // The treasure hunt's seize button draws (a free draw while LotteryDataManager.LotteryFreeCount, which counts the
    // career's played chapters, allows one); the answer rolls the dice, whose animation starts the car to the cell.
    [Fact]
    public void ATreasureDrawMovesAlongTheBoardAndAddsTheCellsPrize()
    {
        Play.NewPlayer("lottery1");
        ServerCharacter tChar = GameScene.Server.World.FindCharacterByName("lottery1");
        // Taken before the draw, so the prize check can compare against them whichever cell is
        // reached.
        ulong tCopper = tChar.Copper, tGold = tChar.Gold;
        int tItems = tChar.Items.Count, tCars = tChar.Cars.Count;
        Facade.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UILottery");
        EngineLoop.RunFor(1);
        Assert.Contains("Cost: 可免费夺宝1次 |", GameScene.Print());

        Assert.True(GameScene.Click("SeizeButton"));
        EngineLoop.RunFor(5);

        DataUserInfo tUser = DataUserManager.Singleton().GetUserInfo();
        Assert.Equal(1, tUser.treasure_free_count);
        int tLast = 0;
        // Probes indexes upward from 1 until the config returns null, which leaves tLast on the
        // board's last cell; for example, entries 1 to 24 give 24.
        while (DataConfigLottery.Singleton().GetConfigByIndex(tLast + 1) != null)
            tLast++;
        // A step count of 0 stands for the last cell, so a step of 0 on a 24-cell board checks
        // cell 24.
        int tCell = tUser.treasure_step_count == 0 ? tLast : tUser.treasure_step_count;
        Assert.Equal(tChar.TreasureStep, tUser.treasure_step_count);
        LotteryConfigInfo tPrize = DataConfigLottery.Singleton().GetConfigByIndex(tCell);
        Assert.Same(tPrize, UILotteryNew.m_instance.m_car.m_currentNode.m_info);
        // Prize kinds are told apart by config: a car, Item_ID 4 for coins, Item_ID 3 for
        // diamonds, and anything else as one new item.
        if (tPrize.isCar)
            Assert.Equal(tCars + 1, tChar.Cars.Count);
        else if (tPrize.Item_ID == 4)
            Assert.Equal(tCopper + tPrize.Item_Value, tUser.CoinCount);
        else if (tPrize.Item_ID == 3)
            Assert.Equal(tGold + tPrize.Item_Value, tUser.DiamondCount);
        else
            Assert.Equal(tItems + 1, tChar.Items.Count);
        string tScreen = GameScene.Print();
        // The search starts at the lottery's header, so coin and diamond labels on other screens
        // cannot match.
        Assert.Contains("m_GoldCoinCount: " + tChar.Copper + " | m_DiamondsCount: " + tChar.Gold + " |",
            tScreen.Substring(tScreen.IndexOf("[UILottery]")));
    }

    [Fact]
    public void NoFreeDrawLeftMeansNoDrawAndAPaidDrawCostsDiamonds()
    {
        Play.NewPlayer("lottery2");
        ServerCharacter tChar = GameScene.Server.World.FindCharacterByName("lottery2");
        LotteryNetManager.instance.reqTreasure(TreasureModeType.TYPE_1);
        EngineLoop.RunFor(2);
        ushort tStep = tChar.TreasureStep;

        LotteryNetManager.instance.reqTreasure(TreasureModeType.TYPE_1);
        EngineLoop.RunFor(2);
        // The second free request changes nothing: the step stays where the first draw left it.
        Assert.Equal(tStep, tChar.TreasureStep);
        Assert.Equal(1, tChar.TreasureFreeCount);

        ulong tGold = tChar.Gold;
        LotteryNetManager.instance.reqTreasure(TreasureModeType.TYPE_2);
        EngineLoop.RunFor(2);
        ulong tCost = DataConfigGame.IndianaDiamond;
        // Two outcomes pass: the bare IndianaDiamond cost, or that cost with 10 diamonds coming
        // back.
        Assert.True(tChar.Gold == tGold - tCost || tChar.Gold == tGold - tCost + 10);
        Assert.Equal(tChar.Gold, DataUserManager.Singleton().GetUserInfo().DiamondCount);
    }
}
