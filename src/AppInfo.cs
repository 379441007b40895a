/// <summary>
/// Process-wide static settings: flags that default to false, plus the app name, version numbers,
/// language, and ad and exit switches that start true.
/// </summary>
public class AppInfo
{
    public static bool DEBUG_MODE;
    public static bool ShowVideoAd;
    public static bool DoBeforeExit;
    public static bool bNeedRegister;
    public static bool isYijie;
    public static bool isEWAN;
    public static bool isHUAWEI;
    public static bool isGIGIFUN;
    public static bool isHLX;

    public static string name = "PickOrNot";
    /// <summary>
    /// version and versionCode both start at 2, and versionString is held separately; nothing here
    /// keeps the three in step.
    /// </summary>
    public static int version = 2;
    public static string versionString = "1.0.2";
    public static int versionCode = 2;
    public static int language = 2;
    public static bool ShowAd = true;
    public static bool ShowMarsAd = true;
    public static bool ShowYeziAd = true;
    public static bool DoExit = true;
}
