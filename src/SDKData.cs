/*
 * Plain data holder for values exchanged with channel SDKs: login identity and tokens, purchase
 * and order details, generic values and PHP-login extras. It has no behaviour of its own.
 */
using System.Security.Cryptography;
using UnityEngine;

public class SDKData
{
        public string action;
    public int result;
    public string userId;
    public string token;
    public string platform;
    //IAP
    public string orderId;
    public string productName;
    //登陆
    public string channelUserId;
    public string version;
    //通用
    public string ip;
    public int gold;
    public string text;
    //游拾
    public string ChargeID;
    public string appid;
    public string openid;
    public string pfkey;
    public string pf;
    public string paykey;
    public string type;
    public string amt;
    public string billno;
    public string cpInfo;
	public string key;
	public string value;
    ///////////////
    // php 特有
    public string nickName;
    public string avatar;
    public string accessToken;
    public string payToken;
    public string flag;
    public string code;
    /// <summary>
    /// rotate is the only field with a default, "0". The others start as null or 0.
    /// </summary>
    public string rotate = "0";
    // php 特有结束
}
