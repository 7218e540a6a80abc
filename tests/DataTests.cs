using Xunit;

public class DataTests
{
    [Fact]
    public void LoadingReadsEveryConfigFromItsFileAndAsksForTheLogin()
    {
        Play.ToLogin();
        Assert.True(Play.Shows("UILogin"));
        Assert.Equal("闪电", DataConfigCar.Singleton().getCarConfigInfo(1001).Name);
        Assert.Equal("127.0.0.1", GlobalValueManager.GetIP());
    }

    [Fact]
    public void AClientBelowTheMinimumVersionStopsAtTheUpdateTip()
    {
        string tVersion = GlobalValueManager.GetClientVersion();
        GlobalValueManager.SetClientVersion("1.9");
        try
        {
            Play.ToLogin();
            Assert.Contains(Localization.Get("NET_1"), GameScene.Print());
            Assert.False(Play.Shows("UILogin"));
        }
        finally
        {
            GlobalValueManager.SetClientVersion(tVersion);
        }
    }
}
