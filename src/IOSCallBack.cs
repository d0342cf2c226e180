/*
 * Bridges the iOS channel SDK and the game. SDK results arrive as JSON strings through
 * OnSDKCallBack and are forwarded to AllIOSSDKCallBack. loginVerify sends the login token to a
 * verification server with a blocking HTTP GET. It turns the colon-separated reply into the same
 * JSON login message. The class also shows the exit prompt and handles pause and resume by
 * changing Time.timeScale.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Net;

public class IOSCallBack
{
    private const string server = "https://login.example:61821/supertank/";

    /// <summary>
    /// 回调函数
    /// </summary>
    /// <param name="result">动作</param>
    public void OnSDKCallBack(string result)
    {
        // Forwards the JSON result string. loginVerify reports both success and failure through
        // this path.
        AllIOSSDKCallBack.OnSDKCallBack(result);
    }

    /// <summary>
    /// 登陆
    /// </summary>
    public static void OnLogin()
    {
        if (com.bribevex.ChannelSDK.AllIOSSDKManager.IsInit)
        {
        }
    }

    #region 验证
    // 请求SDK登录后拿到的token等信息去服务端解析验证
    private string _loginVerifyURL = server + "/login";
    /// <summary>
    /// Builds the query from SDK values, sends it synchronously and reports the outcome through
    /// OnSDKCallBack. Any exception, including network errors or a reply with too few fields, falls
    /// through to the failure message.
    /// </summary>
    private void loginVerify(string code, string token, string uid)
    {
        string param = "";

        // The server time is sent as the timestamp.
        long serverTime = com.bribevex.ManagerMediator.SystemTimeManager.ServerTime;
        var dic = new Dictionary<string, string>()
        {
            { "platform","quicksdk" },
            { "token",token },
            { "pid",code },
            { "f", com.bribevex.Common.ConfigManager.AppInfoConfig.GetAppFValue() },
            { "timestamp",serverTime.ToString() },
            { "gameid", com.bribevex.ManagerMediator.ConfigManager.ChannelConfig.FeiDouThirdRegGameId.ToString()  },
            { "uid", uid },
            { "channel_code", "" }
        };

        // The query string begins with "?" and is appended straight onto the URL.
        param = paramBuilder(dic);
        com.bribevex.Common.LogManager.LogWarning("sdkloginVerify,param", param);
        try
        {
            var url = _loginVerifyURL + param;
            com.bribevex.Common.LogManager.LogWarning("php sdk","loginVerify:"+url);

            var request = (HttpWebRequest)WebRequest.Create(url); // 创建请求对象
            request.Method = "GET"; // 请求方法
            request.ContentType = "text/html;charset=UTF-8";	// 文档格式

            string jsonData;
            // GetResponse blocks the calling thread until the server replies or the request
            // throws.
            using (var response = (HttpWebResponse)request.GetResponse()) // 发送请求并获取对应的返回数据
            using (var responseStream = response.GetResponseStream()) // 创建流对象
            using (var sr = new StreamReader(responseStream, System.Text.Encoding.GetEncoding("utf-8")))
            {
                jsonData = sr.ReadToEnd();
                sr.Close();
                responseStream.Close();
            }

            com.bribevex.Common.LogManager.LogWarning("sdkloginVerify,jsonData", jsonData) ;

            // The reply is treated as colon-separated fields. Field 1 is not read. Fields 2 to 4
            // become channelUserId, userId and token.
            string[] values = jsonData.Split(':');

            // Any first field other than "ok" ends the method with no callback at all.
            if (values[0].Equals("ok"))
            {
                // Each field is passed through JsonEscape, so quotes or control characters in the
                // reply cannot break the hand-built JSON.
                string returnloginData = "{\"result\":true,\"action\":\"login\", \"channelUserId\":\"" + JsonEscape(values[2]) + "\", \"userId\":\"" + JsonEscape(values[3]) + "\", \"token\":\"" + JsonEscape(values[4]) + "\", \"platform\":\"quick\"}";
                OnSDKCallBack(returnloginData);
            }
        }
        catch (Exception e)
        {
            com.bribevex.Common.LogManager.LogError("login error", e);
            // The failure message carries result 1 where success uses true.
            OnSDKCallBack("{\"result\":1,\"action\":\"login\", \"platform\":\"quick\"}");
        }
    }
    #endregion


    #region 辅助方法
    /// <summary>
    /// Encodes every key and value with Uri.EscapeDataString and treats a null value as empty. For
    /// example, a=1 and b="x y" give "?a=1&amp;b=x%20y".
    /// </summary>
    private string paramBuilder(Dictionary<string, string> dic)
    {
        string param = "?";

        foreach (string key in dic.Keys)
        {
            string val = dic[key];
            param += Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(val ?? "") + "&";
        }
        // Drops the trailing "&". With an empty dictionary this drops the "?" as well and returns
        // an empty string.
        param = param.Substring(0, param.Length - 1);
        com.bribevex.Common.LogManager.Log("param ", param);

        return param;
    }

    /// <summary>
    /// Escapes a string for use inside a JSON string literal. A null argument throws on the
    /// foreach.
    /// </summary>
    private static string JsonEscape(string s)
    {
        var sb = new StringBuilder();
        foreach (char c in s)
        {
            if (c == '"' || c == '\\') sb.Append('\\').Append(c);
            else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
            else sb.Append(c);
        }
        return sb.ToString();
    }

    #endregion

    /// <summary>
    /// 退出登录
    /// </summary>
    public static void OnLogout()
    {

    }

    /// <summary>
    /// 充值
    /// </summary>
    /// <param name="productPrice">必须 商品金额（单位/分），0.1就简单改成0.001，合成，取决后台充值配置，请尽量避免使用0元充值</param>
    /// <param name="productId">可选，不一定有 金额对应的商品表ID</param>
    /// <param name="productName">必须 商品名称， </param>
    /// <param name="callBackInfo">必须 自定义信息，CP自己传,CP的订单ID，做CP服务端回调的时候透回给CP</param>
    /// <param name="zoneId">必须 游戏区服ID,如果 无此概念，请传默认值1</param>
    /// <param name="zoneName">有就填真实的、没有则就传默认值1；请尽量保持ZoneId和ZoneName的一致性（如果你们有的话），例如 ZoneId=1的Name=1区，千万不要ZoneId=1，Name=13区</param>
    /// <param name="roleId">必须 CP角色Id，透回后SDK服务端才能回调到该角色上去</param>
    /// <param name="roleName">必须 CP角色名<，让玩家查看是给谁充的值</param>
    /// <param name="roleLevel">用户等级，玩家来查看是给自己充值的</param>
    /// <param name="userVipLevel">用户vip等级</param>
    /// <param name="userGang">势力名称</param>
    public static void OnIAP(string orderID, string productName, string zoneId, string roleId,
        string productPrice, string CallBackInfo, string productId = "0",
        string roleName = "0", string roleLevel = "0", string coinBalance = "0", string userVipLevel = "0", string userGang = "0",
        string zoneName = "", string count = "", string roleCreateTime = "0")
    {

    }

    /// <summary>
    /// 创建角色角色、角色升级、角色充值、选服
    /// </summary>
    /// <param name="roleId">角色ID</param>
    /// <param name="roleName">角色名称</param>
    /// <param name="roleLevel">级等</param>
    /// <param name="userVipLevel">VIP等级，没有的话就说默认1</param>
    /// <param name="userGang">公会，或则家族名称。没有的话传默认值为1</param>
    /// <param name="zoneId">服务器编号（默认传值为：1）</param>
    /// <param name="zoneName">服务器名称，选服后会传服务器名称，没有的话就传默认值1，如果你们有个服务器Id和Name对应关系的话，请传对应关系，不要1区对ZoneId=2的</param>
    public static void UpdateRole(string roleId = "0", string roleName = "0", string roleLevel = "0", string zoneId = "0",
        string zoneName = "0", string userGang = "", string userBalances = "0", string userVipLevel = "0",
        string roleCreateTime = "0", string userGangId = "", string rolePower = "")
    {

    }

    /// <summary>
    /// 创建角色
    /// </summary>
    /// <param name="roleId">角色ID</param>
    /// <param name="roleName">角色名称</param>
    /// <param name="roleLevel">级等</param>
    /// <param name="userVipLevel">VIP等级，没有的话就说默认1</param>
    /// <param name="userGang">公会，或则家族名称。没有的话传默认值为1</param>
    /// <param name="zoneId">服务器编号（默认传值为：1）</param>
    /// <param name="zoneName">服务器名称，选服后会传服务器名称，没有的话就传默认值1，如果你们有个服务器Id和Name对应关系的话，请传对应关系，不要1区对ZoneId=2的</param>
    public static void OnCreatRole(string roleId = "0", string roleName = "0", string roleLevel = "0", string zoneId = "0",
        string zoneName = "0", string userGang = "", string userBalances = "0", string userVipLevel = "0", 
        string roleCreateTime = "0", string userGangId = "", string rolePower = "")
    {
        
    }

    /// <summary>
    /// 进入游戏
    /// </summary>
    /// <param name="roleId">角色ID</param>
    /// <param name="roleName">角色名称</param>
    /// <param name="roleLevel">级等</param>
    /// <param name="userVipLevel">VIP等级，没有的话就说默认1</param>
    /// <param name="userGang">公会，或则家族名称。没有的话传默认值为1</param>
    /// <param name="zoneId">服务器编号（默认传值为：1）</param>
    /// <param name="zoneName">服务器名称，选服后会传服务器名称，没有的话就传默认值1，如果你们有个服务器Id和Name对应关系的话，请传对应关系，不要1区对ZoneId=2的</param>
    public static void OnEnterGame(string roleId = "0", string roleName = "0", string roleLevel = "0", string zoneId = "0", 
        string zoneName = "0", string userGang = "", string userBalances = "0", string userVipLevel = "0", 
        string roleCreateTime = "0", string userGangId = "", string rolePower = "")
    {

    }

    /// <summary>
    /// 退出游戏
    /// 弹出最后留客界面
    /// </summary>
    public void onExit()
    {
        var eType = com.bribevex.Common.MessageBoxDictType.ExitTishi;
        // The message box text comes from the table row whose id is the ExitTishi enum value cast
        // to int.
        com.bribevex.Common.TableTemplateMessageBox t = com.bribevex.ManagerMediator.DataManager.GetTableData<com.bribevex.Common.TableTemplateMessageBox>((int)eType);
        // Only the confirm action is given. It quits the application, and no cancel action is
        // passed.
        com.bribevex.Common.Singleton<com.bribevex.Context.UI.UISignalManager>.Instance.OpenMessageBoxSignal.Dispatch(new com.bribevex.Context.UI.OpenMessageBoxCommand.CommandParam(
            eType, () =>
            {
                Application.Quit();
            },
            null,
            t.Title,
            t.Content1,
            t.WarningContent,
            t.ConfirmText,
            t.CancelText,
            0, true));
    }
    /// <summary>
    /// sdk通知暂停游戏回调
    /// </summary>
    public void onPauseGame()
    {
        // A timeScale of 0 freezes scaled time only. CountDownTimeManager counts real time, so its
        // countdowns keep running during a pause.
        Time.timeScale = 0;
    }
    /// <summary>
    /// sdk通知恢复游戏回调
    /// </summary>
    public void onResumeGame()
    {
        Time.timeScale = 1;
    }

    private static string PRODUCT_CODE = "YOUR_PRODUCT_CODE";
}
