-- Stands in for the game's Lua scripts: Main prints the AppInfo settings that it reads through the binding,
-- and each callback that the C# scripts call prints its name and arguments.
function Main()
    print("Main", AppInfo.name, AppInfo.versionString, AppInfo.version, AppInfo.ShowAd, tostring(AppInfo.New()))
end

local function callback(name)
    return function(...) print(name, ...) end
end

for _, name in ipairs({ "RechargeSuccess", "NotifySoapRecharegeServer", "YYBLoginSuccess", "EWanLoginSuccess",
        "HUAWEILoginSuccess", "GIGIFUNLoginSuccess", "OnVideoPlaySuccess", "OnInterstitialAdPlayFinish" }) do
    _G[name] = callback(name)
end

soap = {
    OnTriggerEnter = callback("soap.OnTriggerEnter"),
    OnTriggerExit = callback("soap.OnTriggerExit"),
    OnTriggerStay = callback("soap.OnTriggerStay"),
}
