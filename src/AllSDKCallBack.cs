/*
 * Parses Android SDK callbacks from JSON into SDKData on a MonoBehaviour instance, stores each one
 * on the LoginModel singleton, and then branches on result and action. Successful actions go to
 * their handlers: text goes to AllSDKManager.SetInputField, key and value go to
 * TuoKeADManager.callbackHandler, and the code goes to the login message sender. Failures are only
 * logged.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Login;
using com.bribevex.ChannelSDK;
using UnityEngine;

public class AllSDKCallBack : MonoBehaviour
{
    private void Awake()
    {
    }

    public void OnSDKCallBack(string result)
    {
        LogManager.LogError("OnSDKCallBack", result);
        SDKData data = JsonUtility.FromJson<SDKData>(result);
        Singleton<LoginModel>.Instance.SDKData = data;

        if (data.result == 0)
        {
            switch (data.action)
            {
                // rotate is accepted with no action, which keeps it out of the default branch's
                // unhandled-action log.
                case "rotate":
                    break;
                case "weixinLoginReturn":
                    LogManager.LogError("SDK return success ： ", data.action);
                    DoWeixinLoginReturn(data);
                    break;
                case "appVersion":
                    // The version and ip are only logged here, though they stay reachable through
                    // the SDKData stored on LoginModel above.
                    LogManager.LogError("OnSDKCallBack success ： appVersion=" + data.version + ", ip=" + data.ip);
                    break;
                case "tuiaReward":
                    LogManager.LogError("TuiA return success ： tuiaReward : gold = ", data.gold);
                    DoAddGold(data.gold);
                    break;
                case "TuoKeCallback":
                    LogManager.LogError("TuoKe return success ： key = "+ data.key + ", value = " + data.value);
                    TuoKeADManager.callbackHandler(data.key, data.value);
                    break;
                case "keyboard":
                    LogManager.LogError("keyboard return success ： ", data.text);
                    AllSDKManager.SetInputField(data.text);
                    break;
                case "splashAD":
                    LogManager.LogError("splashAD return success ： ", data.text);
                    IdiomSDKManager.showInterstitialAdNow();
                    break;
                default:
                    LogManager.LogError("Android return error : have not deal with the action : ", data.action);
                    break;
            }
        }
        else
        {
            switch (data.action)
            {
                // In the failure branch only IAPNotification gets its own message; every other
                // action, including those handled on success, ends up in the generic log.
                case "IAPNotification":
                    LogManager.LogError("charge return fail ： ", data.action + " : ", result);
                    break;
                default:
                    LogManager.LogError("Android return failed : " + data.action + " : ", result);
                    break;
            }
        }
    }

    private static void DoAddGold(int gold)
    {
        Singleton<com.bribevex.Context.Game.Idiom.IdiomModel>.Instance.AddItem(1, gold);
    }

    public static void DoWeixinLoginReturn(SDKData d)
    {
        // Only the code field of the callback is passed on; the other fields are not used here.
        NewerRedCoinMessage.Instance.SendWeChatLogin(d.code);
    }
}
