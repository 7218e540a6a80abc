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
}
