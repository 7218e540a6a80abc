using UnityEngine;
using Xunit;

public class GarageLotteryTests
{
    // The garage's title panel: its return button closes the garage; opened again, it shows the painted colour.
    [Fact]
    public void TheGarageClosesByItsReturnButtonAndKeepsThePaintWhenReopened()
    {
        Play.ToMainInterface("garage11");
        Assert.True(GameScene.Click("UIMainInterface_CarModificationButton"));
        EngineLoop.RunFor(1);
        Assert.Contains("Title: 车库 |", GameScene.Print());
        GameScene.Click("PaintTab");
        EngineLoop.RunFor(1);
        GameScene.Click("m_paintPane/m_leftView/m_listView/0/Item_2");
        GameScene.Click("m_paintPane/PaintButton");
        EngineLoop.RunFor(1);
        GameScene.Click("UICarPaintDetailPane/PaintButton");
        EngineLoop.RunFor(2);
        // This accepts the paint's confirmation, which completes the paint.
        GameScene.Click("UITip/Button_0");

        Assert.True(GameScene.Click("UIUpdateCarInterface/TitlePanelControl/ReturnButton"));
        EngineLoop.RunFor(1);
        Assert.False(Play.Shows("UIUpdateCarInterface"));
        Assert.True(GameScene.Click("UIMainInterface_CarModificationButton"));
        EngineLoop.RunFor(1);
        Assert.True(Play.Shows("UIUpdateCarInterface"));
        // The painted colour (3) is still held for the current car after the garage was closed and
        // opened again.
        Assert.Equal(3, DataUserManager.Singleton().GetUserCarPort().GetCurCarData().getPaintInfo(1).color_1);
    }

    // The buy-car screen's return button reloads the main scene: the main interface then switches between both cars.
    [Fact]
    public void AfterBuyingACarTheReturnedMainInterfaceSwitchesBetweenTheTwoCars()
    {
        Play.ToMainInterface("garage12");
        GameScene.Click("UIMainInterface_BuyCarButton");
        EngineLoop.RunFor(2);
        Assert.True(GameScene.Click("BuyButton"));
        EngineLoop.RunFor(2);
        // This closes the new-car screen; the return button then reloads the main scene, which
        // takes the 3 seconds below.
        Assert.True(GameScene.Click("OKButton"));
        Assert.True(GameScene.Click("UIBuyCarInterface/TitlePanelControl/ReturnButton"));
        EngineLoop.RunFor(3);
        Assert.False(Play.Shows("UIBuyCarInterface"));
        Assert.True(Play.Shows("UIMainInterface"));

        DataUserCarPort tCars = DataUserManager.Singleton().GetUserCarPort();
        uint tBought = tCars.GetCurCarData().m_CarID;
        // The car switch needs no frame. The previous car differs from the bought one, and the
        // next button returns to it.
        Assert.True(GameScene.Click("UIMainInterface_PrevoiusCarButton"));
        Assert.NotEqual(tBought, tCars.GetCurCarData().m_CarID);
        Assert.Contains("carNameLabel: " + DataConfigCar.Singleton().getCarConfigInfo(tCars.GetCurCarData().m_CarID).Name + " |", GameScene.Print());
        Assert.True(GameScene.Click("UIMainInterface_NextCarButton"));
        Assert.Equal(tBought, tCars.GetCurCarData().m_CarID);
    }

    // The shop's materials tab (Exchange_Type 4, priced in diamonds) names its items; both bought land in the pack,
    // where the part opens its info box (the potion is used when clicked: UnansweredRequestsTests).
    [Fact]
    public void TheMaterialsTabSellsItemsByNameIntoThePack()
    {
        Play.ToMainInterface("shop11");
        GameScene.Click("UIMainInterface_OpenShopButton");
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("Tabs/2"));
        EngineLoop.RunFor(1);
        Assert.Contains("Name: 改装零件x1 | Price: 10钻石 | Name: 体力药水x1 | Price: 20钻石 |", GameScene.Print());
        foreach (string tItem in new string[] { "Item_0", "Item_1" })
        {
            Assert.True(GameScene.Click("0/Items/" + tItem + "/UIShop_BuyButton"));
            EngineLoop.RunFor(1);
            Assert.True(GameScene.Click("UITip/Button_0"));
            EngineLoop.RunFor(2);
        }
        // The starting gold is 100, so 100 - 10 - 20 = 70.
        Assert.Equal(70ul, GameScene.Server.World.FindCharacterByName("shop11").Gold);
        Assert.True(GameScene.Click("UIShop/TitlePanelControl/ReturnButton"));
        // The shop closes without a frame being run.
        Assert.False(Play.Shows("UIShop"));

        GameScene.Click("UIMainInterface_OpenPackButton");
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("page0/item0"));
        EngineLoop.RunFor(1);
        Assert.Contains("[UIItemInfoBox] NameLabel: [4cff00]改装零件[-] |", GameScene.Print());
        GameScene.Click("UIItemInfoBox/ExitButton");
        Assert.Contains("NameLabel: [4cff00]体力药水[-] | LvLabel: Lv1 | NumLabel: 1", GameScene.Print());    // a potion is used when clicked
    }

    // The treasure hunt's last cell holds car 1002: a first win gives it and shows the new-car screen; a second win
    // of the car already in the garage says so and gives nothing.
    [Fact]
    public void ATreasureCarIsGivenOnceAndAnnouncedAsNew()
    {
        Play.ToMainInterface("lottery11");
        ServerCharacter tChar = GameScene.Server.World.FindCharacterByName("lottery11");
        // Step 4 puts the next seize on the last cell, which holds car 1002.
        tChar.TreasureStep = 4;
        GameScene.Click("UIMainInterface_TreasureButton");
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("SeizeButton"));
        EngineLoop.RunFor(6);
        // The starting car plus 1002.
        Assert.Equal(2, tChar.Cars.Count);
        Assert.True(DataUserManager.Singleton().GetUserCarPort().GetIsOwnCar(1002));
        Assert.Contains("[UIGetNewCarInterface] nameLabel: " + DataConfigCar.Singleton().getCarConfigInfo(1002).Name + " |", GameScene.Print());
        Assert.True(GameScene.Click("OKButton"));

        tChar.TreasureStep = 4;
        // The client's board is moved back to match the server's reset step. Without this, the
        // client would not stand on the last cell again.
        UILotteryNew.m_instance.m_car.SetCurrentNode(5);
        Assert.True(GameScene.Click("SeizeButton"));
        EngineLoop.RunFor(6);
        // Winning the same car again adds nothing: still two cars.
        Assert.Equal(2, tChar.Cars.Count);
        Assert.Contains("这辆豪车已经停在你的车库啦!", GameScene.Print());
        Assert.False(Play.Shows("UIGetNewCarInterface"));
    }
}
