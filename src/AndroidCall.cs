/*
 * Receives callbacks from the Android side, each by method name, and forwards them to Lua
 * functions through LuaManager.Call. PayResult reads the static diamondCount that
 * CallAndroid.Iapppay sets before starting a payment, and clears it after each result.
 */
using UnityEngine;

public class AndroidCall : MonoBehaviour
{
    public static int diamondCount = 0;
    public void PayResult( string result )
    {
        // Only the exact string "0" counts as success; any other result just clears the count.
        if (result.Equals("0"))
        {
            LuaManager.Call("RechargeSuccess", diamondCount);
        }
        // Clearing on both success and failure stops a stale count from being reported for a later
        // payment.
        diamondCount = 0;
    }

    public void Call( string funcName )
    {
        LuaManager.Call(funcName);
    }
    public void NotifyServerPay( string transNo )
    {
        LuaManager.Call("NotifySoapRecharegeServer", transNo);
    }
    public void LoginResult(string info)
    {
        // Any channel id not listed here forwards nothing to Lua.
        if (Util.GetChannelId().Equals("7"))
        {
            LuaManager.Call("YYBLoginSuccess", info);
        }
        else if (Util.GetChannelId().Equals("20"))
        {
            LuaManager.Call("EWanLoginSuccess", info);
        }
        else if(Util.GetChannelId().Equals("4"))
        {
            LuaManager.Call("HUAWEILoginSuccess", info);
        }
        else if (Util.GetChannelId().Equals("5000"))
        {
            LuaManager.Call("GIGIFUNLoginSuccess", info);
        }
    }
    public void NotifyAdPlayFinish( string str )
    {
        LuaManager.Call("OnVideoPlaySuccess", str);
    }
    public void NotifyInterstitialAdPlayFinish( string str )
    {
        LuaManager.Call("OnInterstitialAdPlayFinish", str);
    }
}
