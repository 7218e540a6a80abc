using UnityEngine;
using Xunit;

// Issue 41: the title bar's add buttons and VIP badge, the profile's VIP page, the settings' account page, the paint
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
        Assert.Null(GameScene.Find("m_paintPane/m_upBtn"));

        Assert.True(GameScene.Click("m_paintPane/m_downBtn"));
        EngineLoop.RunFor(1);
        Assert.Equal(1, tLeft.currentPage);
        Assert.Null(GameScene.Find("m_paintPane/m_downBtn"));

        Assert.True(GameScene.Click("m_paintPane/m_upBtn"));
        EngineLoop.RunFor(1);
        Assert.Equal(0, tLeft.currentPage);
        Assert.Null(GameScene.Find("m_paintPane/m_upBtn"));
    }

    // The settings' account page (fleet -> the title bar's settings): a gift code typed and sent gives its reward once;
    // sent again, or a code of the wrong length, it is refused by the game's code check (ActivityCodeCheck).
    [Fact]
    public void AGiftCodeOnTheAccountPageGivesItsRewardOnce()
    {
        Play.ToMainInterface("code41");
        DataUserInfo tInfo = DataUserManager.Singleton().GetUserInfo();
        Assert.True(GameScene.Click("UIMainInterface_ShowFleetButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Click("SettingButton"));
        EngineLoop.RunFor(1);
        Assert.True(GameScene.Type("Account/CodeInput", "607020c2315e46a1"));
        Assert.True(GameScene.Click("Account/SendButton"));
        EngineLoop.RunFor(1);
        Assert.Equal(ServerWorld.StartGold + 30, tInfo.DiamondCount);
        Assert.Contains(Localization.Get("UIActivity_25"), GameScene.Print());

        Assert.True(GameScene.Click("Account/SendButton"));
        EngineLoop.RunFor(1);
        Assert.Contains("已经领取过该类型激活码", GameScene.Print());
        Assert.True(GameScene.Type("Account/CodeInput", "abc"));
        Assert.True(GameScene.Click("Account/SendButton"));
        EngineLoop.RunFor(1);
        Assert.Equal(ServerWorld.StartGold + 30, tInfo.DiamondCount);
        Assert.Equal(ServerWorld.StartGold + 30, GameScene.Server.World.FindCharacterByName("code41").Gold);
        Assert.Contains("激活码长度不对", GameScene.Print());
    }
}
