using System;
using com.bribevex;
using com.bribevex.nativecode;
using UnityEngine;

namespace com.bribevex.Common
{
	[Serializable]
	public class ClientConfig : JsonData
	{
		public string Channel;//客户端渠道,"Android","Weixin","QQ","Baidu"
		public bool BuglyDebugMode;//Debug开关，打印Bugly SDK Log
		public string AutoReportLogLevel;//报错阀值，"Debug","Info","Warning","Error","Assert","Exception","Report"
		public string BuglyAppIDForAndroid;//Android客户端，对应的bugly上面appid
		public string BuglyAppIDForIOS;//IOS客户端，对应的bugly上面appid
		
		public string Wechatappid;//微信端，微信appId
		public string WechatappSecretst;//微信端，key
		
		//辅助设置
		public bool IsEnableDebug;//客户端是否默认开启Debug模式
		public bool DebugLogInReleaseBuild;//客户端出错时是否打印Debug信息（Console输出Error类型Log可以使用）
		
		//服务器地址
		public string CDNServerBaseURL;//CDN资源
		public string DownloadServerBaseURL;//下载服务器
		public string UploadServerBaseURL;//上传服务器
		
		public Vector2 DatumResolution; //UI基准分辨率 //DatumResolution
		
		//服务器等待相关
		public float ShowWaitServerUITime;//在请求后默认时间内没有收到服务器响应则显示等待服务器返回的Win
		public float LiuHaiScreenEdgeDistance;
		public float ShowWaitServerUITimeAfterCGLogin;//登录CG放映的过程中如果在默认时间内没有收到服务器响应但还是会显示等待职位服务器返回的Win

		public float WaitServerResponseTimeout;//等待服务器返回最大时间，超过则说明网络异常退出游戏
		
		//Shader
		public bool ShowScreenBlur;//是否显示模糊
		public int ScreenBlurDownSampleNum;//降采样倍数
		public float ScreenBlurSpreadSize;//不同方向偏移值
		public int ScreenBlurIterations;//迭代次数
		
		//通讯
		public float MinSendMessageInterval;//两条发送信息的最小间隔
		
		//点击相应
		public float MinClickInterval;//两次有效点击间隔不能小于这个值
		public float ClickSwipeTimeSensitivity;//点击和滑动事件判定时间 s
		public float ClickSwipeDistanceSensitivity;//点击和滑动事件判定距离 s
	}
}
