using UnityEngine;
using Xunit;

public class GarageTests
{
    // A new player's garage, opened as the main interface's garage button opens it: the current car's parameters
    // to UIUpdateCarInterface.
    static GameCarParameter OpenGarage(string vAccount)
    {
        Play.NewPlayer(vAccount);
        // the main interface's scene (Scene_0_1) holds the car port whose current car the garage shows
        GameObject tPort = new GameObject("CarPort");
        UICarPort tCarPort = tPort.AddComponent<UICarPort>();
        tCarPort.m_CarRoot = new GameObject("Cars").transform;
        tCarPort.m_CarRoot.parent = tPort.transform;
        tCarPort.InitCarPortWithPos(-1);
        // The same parameter object is handed to the screen and kept here, so the upgrade's
        // changes show on it.
        GameCarParameter tCar = UICarPort.Singleton().GetCurrentCar().m_CarParmmeter;
        ShowUIInfo tInfo = new ShowUIInfo();
        tInfo.UIName = "UIUpdateCarInterface";
        tInfo.pSender = tCar;
        UIManager.Singleton().SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, tInfo);
        EngineLoop.RunFor(1);
        return tCar;
    }

    static ServerCharacter ServerPlayer(string vName)
    {
        return GameScene.Server.World.FindCharacterByName(vName);
    }

    [Fact]
    public void UpgradingAMainPartSpendsItsCostAndRaisesTheCar()
    {
        GameCarParameter tCar = OpenGarage("garage1");
        Assert.True(Play.Shows("UIUpdateCarInterface"));
        float tSpeed = tCar.GetMaxSpeed();
        uint tLevel = tCar.mMainUnitList[0].m_UnitInfo.Level;

        GameScene.Click("UIUpdateCarInterface/AttributePanel/UpgradeButton");
        EngineLoop.RunFor(2);

        // 10000 starting coins minus the first upgrade's 1000 cost leaves 9000.
        Assert.Equal(9000UL, DataUserManager.Singleton().GetUserInfo().CoinCount);
        Assert.Equal(9000UL, ServerPlayer("garage1").Copper);
        // The upgraded part's unit id becomes 100112.
        Assert.Equal(100112u, DataUserManager.Singleton().GetUserCarPort().GetCurCarData().m_MainUnit[0].m_ID);
        Assert.Equal(tLevel + 1, tCar.mMainUnitList[0].m_UnitInfo.Level);
        Assert.True(tCar.GetMaxSpeed() > tSpeed);
    }

    [Fact]
    public void AnUpgradeWithoutEnoughMoneyEndsAtTheTip()
    {
        GameCarParameter tCar = OpenGarage("garage2");
        GameScene.Click("UIUpdateCarInterface/AttributePanel/UpgradeButton");
        EngineLoop.RunFor(2);
        // the next level costs 20000 coins; 9000 are left
        GameScene.Click("UIUpdateCarInterface/AttributePanel/UpgradeButton");
        EngineLoop.RunFor(2);

        Assert.Contains(Localization.Get("SHOP_21"), GameScene.Print());
        Assert.Equal(9000UL, ServerPlayer("garage2").Copper);
        // The refused upgrade leaves both the coins and the part's level at 2.
        Assert.Equal(2u, tCar.mMainUnitList[0].m_UnitInfo.Level);
    }

    // Through the main interface's buy-car button (the green-hand tutorial unticked): the shop scene's cars browsed
    // forward and back to car 1002, bought with the screen's buy button for its coin cost.
    [Fact]
    public void BuyingACarAddsItToTheGarage()
    {
        Play.ToMainInterface("garage3");
        Assert.True(GameScene.Click("UIMainInterface_BuyCarButton"));
        EngineLoop.RunFor(2);
        GameScene.Click("UIBuyCarInterface/UIMainInterface_NextCarButton");
        EngineLoop.RunFor(1);
        GameScene.Click("UIBuyCarInterface/UIMainInterface_PrevoiusCarButton");
        EngineLoop.RunFor(1);
        CarConfigInfo tCar = DataConfigCar.Singleton().getCarConfigInfo(1002);
        Assert.Contains("costLabel: " + tCar.CostValue[0] + " | buttonLabel: 购买 | carNameLabel: " + tCar.Name + " |", GameScene.Print());
        Assert.True(GameScene.Click("BuyButton"));
        EngineLoop.RunFor(2);

        Assert.True(DataUserManager.Singleton().GetUserCarPort().GetIsOwnCar(1002));
        Assert.Equal(2, ServerPlayer("garage3").Cars.Count);
        // A new player starts with 10000 copper, and only the car's coin cost is taken.
        Assert.Equal(10000UL - (ulong)tCar.CostValue[0], ServerPlayer("garage3").Copper);
        Assert.True(Play.Shows("UIGetNewCarInterface"));
    }

    // Through the main interface's garage button (the green-hand tutorial unticked): the paint tab, a body colour,
    // the paint button and the confirmation's; the server keeps the colour and takes its cost.
    [Fact]
    public void PaintingTheBodyKeepsItsColourOnTheServer()
    {
        Play.ToMainInterface("garage4");
        Assert.True(GameScene.Click("UIMainInterface_CarModificationButton"));
        EngineLoop.RunFor(1);
        GameScene.Click("PaintTab");
        EngineLoop.RunFor(1);
        GameScene.Click("m_paintPane/m_leftView/m_listView/0/Item_2");
        GameScene.Click("m_paintPane/PaintButton");
        EngineLoop.RunFor(1);
        GameScene.Click("UICarPaintDetailPane/PaintButton");
        EngineLoop.RunFor(2);

        ServerCharacter tPlayer = ServerPlayer("garage4");
        Assert.Equal(3, tPlayer.Cars[0].Colors1[0]);
        // The paint cost 2000 of the starting 10000.
        Assert.Equal(8000UL, tPlayer.Copper);
        Assert.Equal(3, DataUserManager.Singleton().GetUserCarPort().GetCurCarData().getPaintInfo(1).color_1);
    }
}
