/*
 * Calls Java methods by name on the current Android activity, using an AndroidJavaObject that is
 * looked up from UnityPlayer.currentActivity once and then cached. Each wrapper passes its
 * arguments straight through, and GetMetaData, GetMetaData_Umeng and IsShowAd return Java results
 * converted to C# types. Iapppay stores the diamond count in AndroidCall.diamondCount before
 * starting the payment, so AndroidCall.PayResult can report it when the result comes back.
 */
using UnityEngine;

public class CallAndroid
{
    /// <summary>
    /// Set by the first lookup and reused by every later call.
    /// </summary>
    private static AndroidJavaObject jo;

    public static AndroidJavaObject GetAndroidJavaObject()
    {
        if (jo == null)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return jo;
    }

    public static void Iapppay( string transid, int diamondCount )
    {
        // This must happen before the Java call, because PayResult reads the count and then clears
        // it when the result arrives.
        AndroidCall.diamondCount = diamondCount;
        GetAndroidJavaObject().Call("iapppay", transid);
    }

    public static void Charge( string jsonstr )
    {
        GetAndroidJavaObject().Call("charge", jsonstr);
    }

    public static void GamePause()
    {
        GetAndroidJavaObject().Call("gamePause");
    }

    public static void ShowAD()
    {
        GetAndroidJavaObject().Call("CallAd");
    }

    /// <summary>
    /// Calls the same Java method as the parameterless overload, but with one string argument, so
    /// the Java side picks the overload by signature.
    /// </summary>
    public static void ShowAD( string adType )
    {
        GetAndroidJavaObject().Call("CallAd", adType);
    }

    public static void ShowMarsAD(string adType)
    {
        GetAndroidJavaObject().Call("CallMarsAd", adType);
    }

    public static void ShowVideoAD(string typeStr)
    {
        GetAndroidJavaObject().Call("CallVideoAd", typeStr);
    }

	public static void doExit()
	{
		GetAndroidJavaObject().Call("doExit");
	}
	
	/// <summary>
	/// A separate Java entry point from doExit; each call only forwards its own method name.
	/// </summary>
	public static void doBeforeExit()
	{
		GetAndroidJavaObject().Call("doBeforeExit");
	}

    public static string GetMetaData( string name )
    {
        return GetAndroidJavaObject().Call<string>("GetMetaData", name);
    }

    public static string GetMetaData_Umeng(string name)
    {
        return GetAndroidJavaObject().Call<string>("GetMetaData_Umeng", name);
    }

    public static void ServerDone( string transNo )
    {
        GetAndroidJavaObject().Call("serverDone", transNo );
    }

    public static void AndroidLogin(string loginType)
    {
		GetAndroidJavaObject().Call("login", loginType );
    }

    public static void DoOther(string jsonstr)
    {
        GetAndroidJavaObject().Call("doOther", jsonstr);
    }

    public static bool IsShowAd()
    {
        return GetAndroidJavaObject().Call<bool>("IsShowAd");
    }

    public static void CallDataEye(string MethodType, string arg1, string arg2)
    {
        // The three strings are passed to Java in this order.
        GetAndroidJavaObject().Call("CallDataEye", MethodType, arg1, arg2);
    }
}
