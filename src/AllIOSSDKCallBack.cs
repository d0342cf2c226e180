/*
 * Parses JSON callbacks from the iOS SDK into SDKData, keeps each one on the LoginModel singleton,
 * and branches on result and action. On a zero result, init, login and logout go to DoInit,
 * DoLogin and DoLogout, while nonzero results are only logged. DoInit and DoLogin both turn the
 * platform string into AllIOSSDKManager.PlatformId through GetPlatformId.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Login;
using com.bribevex.ChannelSDK;
using UnityEngine;

public class AllIOSSDKCallBack : MonoBehaviour
{
    public static void OnSDKCallBack(string result)
    {
        LogManager.LogError("OnIOSSDKCallBack", result);
        SDKData data = JsonUtility.FromJson<SDKData>(result);
        // The data is stored before the result check, so a failed callback also replaces the
        // previous SDKData.
        Singleton<LoginModel>.Instance.SDKData = data;

        if (data.result == 0)
        {
            switch (data.action)
            {
                case "init" :
                    LogManager.LogError("SDK return success ： ", data.action);
                    DoInit(data.platform);
                    break;
                case "login":
                    LogManager.LogError("login return success ： ", data.action);
                    DoLogin(data);
                    break;
                case "logout":
                    LogManager.LogError("logout return success ： ", data.action);
                    DoLogout();
                    break;
                case "IAPNotification":
                    LogManager.LogError("IAPNotification return success ： ", data.action);
                    break;
                default:
                    LogManager.LogError("ios return error : have not deal with the action : ", data.action);
                    break;
            }
        }
        else
        {
            switch (data.action)
            {
                case "IAPNotification":
                    LogManager.LogError("IAPNotification return fail ： ", data.action + " : ", result);
                    break;
                default:
                    LogManager.LogError("ios return failed : " + data.action + " : ", result);
                    break;
            }
        }
    }

    private static void DoInit(string platform)
    {
        // A null or empty platform leaves the current PlatformId as it was, whereas DoLogin always
        // overwrites it.
        if (platform != null && platform != "")
        {
            AllIOSSDKManager.PlatformId = GetPlatformId(platform);
        }
    }

    public static void DoLogin(SDKData d)
    {
        Singleton<LoginModel>.Instance.AccountId = d.userId;
        // The password is reset to empty so that no earlier value is kept alongside the SDK
        // userId.
        Singleton<LoginModel>.Instance.Password = string.Empty;
        AllIOSSDKManager.PlatformId = GetPlatformId(d.platform);
        AllIOSSDKManager.haveLogin = true;
        // PlatformId and haveLogin are set before this dispatch, so they are already in place when
        // LoginEnterSignal fires with false.
        Singleton<LoginSignalManager>.Instance.CommandSignalManager.LoginEnterSignal.Dispatch(false);
    }

    private static IOSPlatform GetPlatformId(string platform)
    {
        // Matching is exact and case-sensitive, and anything unmatched falls back to IOSAPPSTORE:
        // "quick" gives IOSQUICK, but "QUICK" or a null string gives IOSAPPSTORE.
        switch (platform)
        {
            case "appstore":
                return IOSPlatform.IOSAPPSTORE;
            case "quick":
                return IOSPlatform.IOSQUICK;
            default:
                return IOSPlatform.IOSAPPSTORE;
        }
    }

    private static void DoLogout()
    {
        LogManager.LogWarning("DoLogout");
        Singleton<LoginSignalManager>.Instance.CommandSignalManager.ReloginSignal.Dispatch();
    }
}
