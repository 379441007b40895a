/*
 * Sends an AndroidCall component the messages the Android side would send, and checks which Lua
 * functions print what, and what the activity is told. xUnit builds the class afresh for each
 * test, so each test gets its own Game and AndroidCall object. The static count and channel id,
 * however, outlive a test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AndroidTests
{
    /// <summary>
    /// Starting the game prints Main's line first, which is why the checks skip one line.
    /// </summary>
    private readonly Game game = new Game();
    private readonly GameObject android = new GameObject("AndroidCall");

    public AndroidTests()
    {
        android.AddComponent<AndroidCall>();
    }

    [Fact]
    public void PayResultZeroRechargesTheKeptCountAndAnyResultResetsIt()
    {
        // The kept count, 60, is handed to RechargeSuccess on result "0" and then zeroed.
        CallAndroid.Iapppay("T1", 60);
        android.SendMessage("PayResult", "0");
        Assert.Equal(new[] { "activity.iapppay(T1)", "RechargeSuccess\t60" }, game.Lines().Skip(1));
        Assert.Equal(0, AndroidCall.diamondCount);

        CallAndroid.Iapppay("T2", 30);
        // A non-zero result reaches no Lua function but still zeroes the count.
        android.SendMessage("PayResult", "1");
        Assert.Equal("activity.iapppay(T2)", game.Lines().Last());
        Assert.Equal(0, AndroidCall.diamondCount);
    }

    [Fact]
    public void LoginResultCallsTheChannelsFunction()
    {
        // The channel id picks the login function. Channel "9" has none, so nothing is printed.
        foreach (var (channel, function) in new[] { ("7", "YYBLoginSuccess"), ("20", "EWanLoginSuccess"), ("4", "HUAWEILoginSuccess"), ("5000", "GIGIFUNLoginSuccess"), ("9", null) })
        {
            AndroidChannel.id = channel;
            int before = game.Lines().Length;
            android.SendMessage("LoginResult", "info" + channel);
            Assert.Equal(function == null ? new string[0] : new[] { function + "\tinfo" + channel }, game.Lines().Skip(before));
        }
        // The static channel id is put back to "0" so that later tests start from it.
        AndroidChannel.id = "0";
    }

    [Fact]
    public void CallbacksReachTheirLuaFunctions()
    {
        android.SendMessage("Call", "OnVideoPlaySuccess");
        android.SendMessage("NotifyServerPay", "T9");
        android.SendMessage("NotifyAdPlayFinish", "reward");
        android.SendMessage("NotifyInterstitialAdPlayFinish", "pause");
        Assert.Equal(new[] { "OnVideoPlaySuccess", "NotifySoapRecharegeServer\tT9", "OnVideoPlaySuccess\treward", "OnInterstitialAdPlayFinish\tpause" }, game.Lines().Skip(1));
    }

    [Fact]
    public void CallAndroidReachesTheActivityUnderTheJavaName()
    {
        // The C# names differ from the activity's: ShowAD reaches CallAd, with or without an
        // argument.
        CallAndroid.ShowAD();
        CallAndroid.ShowAD("banner");
        CallAndroid.CallDataEye("event", "level", "3");
        Assert.Equal(new[] { "activity.CallAd()", "activity.CallAd(banner)", "activity.CallDataEye(event, level, 3)" }, game.Lines().Skip(1));
    }
}
