/*
 * Checks the config loading done on the way to the login screen: values read from the data files,
 * the server address, decimals under a culture that writes them with a comma, and a client below
 * the minimum version. The tests that change global state (the current culture, the client
 * version) restore it in a finally block, so later tests start from the default.
 */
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
    public void OnADeviceWithADecimalCommaTheDataFilesDecimalsReadAlike()
    {
        System.Globalization.CultureInfo tCulture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE writes 0.9 as "0,9"; the asserts below check that the files' dotted decimals still
        // read as the same numbers.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            Play.ToLogin();
            Assert.Equal(0.9f, DataConfigCar.Singleton().getCarConfigInfo(1001).Break);
            Assert.Equal(new float[] { 0.4f, 0.7f, 1f }, DataConfigCar.Singleton().getCarConfigInfo(1001).Gear);
            Assert.Equal(6.5f, DataConfigDriver.Singleton().GetConfigInfo(101).Attribute_Value);
            Assert.Equal(0.05f, DataConfigModel.Singleton().GetModelConfigInfo(300101).skill_Value);
            Assert.Equal(0.5f, DataConfigMainUnit.Singleton().getMainUnitConfigInfo(100111).AccelerationAdd);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = tCulture;
        }
    }

    [Fact]
    public void AClientBelowTheMinimumVersionStopsAtTheUpdateTip()
    {
        string tVersion = GlobalValueManager.GetClientVersion();
        // "1.9" is below the minimum, so loading stops at the update tip (NET_1) and the login
        // screen is never shown.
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
