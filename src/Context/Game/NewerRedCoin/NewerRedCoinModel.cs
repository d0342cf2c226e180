/*
 * Keeps the client-side state for a red-coin reward feature: a BaseInfo record of counters saved
 * as JSON in PlayerPrefs, player identity values in PlayerPrefsSystem, server-sent player info,
 * and fixed money lists. Init runs LoadData, which restores or creates BaseInfo and rebuilds the
 * wallet and random-money lists; most counter setters then write BaseInfo back locally through
 * SaveData, and the red-coin setters also dispatch red-dot refresh signals. SaveBaseInfo adds a
 * server-time stamp and sends the same JSON to the server. The ad helpers wrap IdiomSDKManager for
 * native, interstitial and rewarded video ads, using a shared flag so a native ad that finishes
 * loading late is not shown after CleanNative. The red-dot and exchange queries read playerInfo
 * and table data by position, so playerInfo must hold server data before they run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

using com.bribevex;
using com.bribevex.Common;
using com.bribevex.datapacker;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.XMvcs.Rpc;
using com.bribevex.nativecode;

namespace com.bribevex.Context.Game.NewerRedCoin
{
	/// <summary>
	/// Implements the IModelSingleton lifecycle; of its hooks only Init does any work, by loading
	/// saved data.
	/// </summary>
	public class NewerRedCoinModel : Singleton<NewerRedCoinModel>, IModelSingleton
	{

		/// <summary>
		/// The red-dot and exchange-count methods dereference this without a null check, so it must
		/// be filled from the server before they are called.
		/// </summary>
		public BallPlayerInfo playerInfo;                      //玩家服务端信息
		public BaseInfo baseInfo;                              //玩家信息
		/// <summary>
		/// Rebuilt by LoadWalletCashData from the piggy-bank level table, keeping only rows whose
		/// money is non-zero.
		/// </summary>
		public List<TableTemplatePiggyBankLevel> walletCashData;   //钱包(现金)数据
		/// <summary>
		/// GetTiXianRedDotState shows the withdraw red dot as soon as this exceeds 0.3.
		/// </summary>
		public float LingHuaMoney;                             //灵花钱金额
		public int curChargeID;                                //当前兑换档位
		public int curSelectIndex;                            // 当前选择状态
		public enum ItemType                                   // 物品类型
		{
			EMPTY = 0,        // 空
			GOLD = 1,         // 灵蛇币
			REDPACKET = 2,    // 红包币
			FREETANK = 3,     // 随机10块红包
			RED_PACK_CHIP = 4, //兑换碎片
			PHONE_CHIP = 5,
		}

		/// <summary>
		/// Filled by LoadRandomMoneyData with 21 values, 8000 to 10000 in steps of 100.
		/// </summary>
		public List<int> freeRecRedMoneyList;                                   //免费红包金额列表
		/// <summary>
		/// Filled by LoadRandomMoneyData with 11 values, 3000 to 4000 in steps of 100.
		/// </summary>
		public List<int> videoRecRedMoneyList;                                  //红包观看视频获得金额列表
		public int curTiXianTabType;                                            //提现界面当前提现类型 1兑换话费 2兑换灵蛇币 至灵花钱 3兑换灵花钱		
		public enum CashOutType // 提现类型
		{
			SIGN_IN            = 0, // 签到奖励
			APPOINTMENT        = 1, // 预约奖励
			EVERYDAY           = 2, // 日常挑战
			PIGGY_BANK         = 3, // 小猪银行里的存款
			NORMAL             = 4, // 普通提现
			Zhao_Shang         = 5, // 招商活动
			EMPTY              = 6, //空
			LINGHUAQIAN        = 7, //灵花钱
			REDMONEY           = 8, //红包币
		}

		public enum TaskType // 任务类型
		{
			Default              = 0,
			RECEIVE_VIDEO_MONEY  = 1,
			DO_WORK              = 2,
			PASS_LEVEL           = 3,
			USE_PROP             = 4,
		}

		public int curWalletTiXianType;                                        //钱包标签当前提现类型 2兑换灵蛇币 3兑换灵花钱		

		public int signState = 7;
        public bool isTenSign = true;
		public bool isSevenSign = true;
        public List<BallPlayerInfo.RedCoinRecord> redCoinRecrodArray = new List<BallPlayerInfo.RedCoinRecord>();
		public bool isCanStartFire = true;
		public bool isWorkTimeCountDown = true;
		public float curTime;
		public float curOnlineTime;

		/// <summary>
		/// These private fields only cache the last value read; each getter below reloads from
		/// PlayerPrefsSystem, which stays the source of truth.
		/// </summary>
		private int firstLoginState;
		private int isShowRedView;
		private int isNeedInit;
        private string playerID;
		private string openId;
        private string accessToken;
		private string avatar;
		private string nickName;

		/// <summary>
		/// Created lazily by LoadNativeBg and hidden again by ShowNative and CleanNative.
		/// </summary>
		public GameObject _nativeBg;
		/// <summary>
		/// Read inside the async native-load callbacks, so a CleanNative that runs before loading
		/// finishes stops the ad from appearing.
		/// </summary>
		public bool _isNeedShowNative;                            //记录是否需要显示native
        public bool isShowRedCoinView = true;//是否显示红包区域

		private void InitBaseInfo()
		{
			baseInfo = new BaseInfo();
			// A new player starts with 5 free red-coin claims.
			baseInfo.freeRedCoinNum = 5;//初始存5个
        }

		/// <summary>
		/// Falls back to a fresh BaseInfo only when the key is missing; if the stored JSON fails to
		/// parse, the error is written out and baseInfo keeps whatever value it already had. The
		/// wallet and money lists are rebuilt in both cases.
		/// </summary>
		private void LoadData()
		{
			// The literal "null" is the default, so it marks a missing key.
			string json = PlayerPrefs.GetString("BASE_INFO","null");
			if(json == "null")
            {
				InitBaseInfo();
			}
			else
{
                try
                {
					baseInfo = JsonUtility.FromJson<BaseInfo>(json);
				}catch(Exception e)
{
                    Console.WriteLine(e);
                }

			}

			LoadWalletCashData();
			LoadRandomMoneyData();
        }

		public void MessageInit()
		{
			NewerRedCoinMessage.Instance.Init();
		}

		/// <summary>
		/// 保存数据
		/// </summary>
		public void SaveBaseInfo()
		{
			// The timestamp is set first so the JSON sent below includes it; SetLastFreeRecRedTime
			// also saves locally, and SaveData writes the same data again.
			SetLastFreeRecRedTime(ManagerMediator.SystemTimeManager.ServerTime);
			string json = JsonUtility.ToJson(baseInfo);
			NewerRedCoinMessage.Instance.SendClientData(json);
			SaveData();
		}

		/// <summary>
		/// Local persistence only; unlike SaveBaseInfo, nothing is sent to the server.
		/// </summary>
		private void SaveData()
        {
			string json = JsonUtility.ToJson(baseInfo);
			PlayerPrefs.SetString("BASE_INFO",json);
        }


		/// <summary>
		/// 获取当前玩家游戏关卡等级
		/// </summary>
		/// <returns></returns>
		public int GetGrade()
		{
			return Singleton<IdiomModel>.Instance.Level;
		}

		/// <summary>
		/// 获取免费领红包次数
		/// </summary>
		/// <returns></returns>
		public int GetFreeRecRedNum()
		{
			return baseInfo.freeRedCoinNum;
		}

		/// <summary>
		/// 设置免费领红包次数
		/// </summary>
		/// <param name="_num"></param>
		public void SetFreeRecRedNum(int _num)
		{
			baseInfo.freeRedCoinNum = _num;
			// The signal fires after the count changes, so views that re-read it get the new
			// value.
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRedDotSignal.Dispatch();
			SaveData();
		}

		/// <summary>
		/// 增加免费领红包次数
		/// </summary>
		/// <param name="_num"></param>
		public void AddFreeRecRedNum(int _num)
		{
			baseInfo.freeRedCoinNum += _num;
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshFreeRedDotSignal.Dispatch();
			SaveData();
		}

		/// <summary>
		/// 获取可领取广告领取红包次数
		/// </summary>
		/// <returns></returns>
		public int GetVideoRecRedNum()
		{
			return baseInfo.videoRedCoinNum;
		}

		/// <summary>
		/// 设置可领取广告领取红包次数
		/// </summary>
		/// <param name="_num"></param>
		public void SetVideoRecRedNum(int _num)
		{
			baseInfo.videoRedCoinNum = _num;
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRedDotSignal.Dispatch();
			SaveData();
		}

		/// <summary>
		/// 增加可领取广告领取红包次数
		/// </summary>
		/// <param name="_num"></param>
		public void AddVideoRecRedNum(int _num)
		{
			baseInfo.videoRedCoinNum += _num;
			Singleton<NewerRedCoinSignalManager>.Instance.ViewSignalManager.RefreshVideoRedDotSignal.Dispatch();
			SaveData();
		}

		/// <summary>
		/// 获取观看视频领红包免费次数
		/// </summary>
		/// <returns></returns>
		public int GetVideoRecCount()
		{
			return baseInfo.videoRecCount;
		}

		/// <summary>
		/// 增加观看视频领红包免费次数
		/// </summary>
		/// <param name="_num"></param>
		public void AddVideoRecCount(int _num)
		{
			baseInfo.videoRecCount += _num;
			SaveData();
		}

		/// <summary>
		/// 设置获取免费领红包的上次时间戳
		/// </summary>
		/// <param name="_time"></param>
		public void SetLastFreeRecRedTime(long _time)
		{
			baseInfo.lastRecFreeRedTime = _time;
			SaveData();
		}

		/// <summary>
		/// 重置在线时长
		/// </summary>
		public void ReSetOnlineTime()
		{
			baseInfo.onlineTime = 0;
			SaveData();
        }

		/// <summary>
		/// 增加在线时长
		/// </summary>
		public void AddOnlineTime()
		{
			// Does not call SaveData, so the new value is only persisted when another call saves
			// BaseInfo. The work-task checks compare this counter against each row's taskTime.
			baseInfo.onlineTime++;
		}

		/// <summary>
		/// 获取在线时长
		/// </summary>
		/// <returns></returns>
		public long GetOnlineTime()
		{
			return baseInfo.onlineTime;
		}

		#region 玩家信息相关

		/// <summary>
		/// 获取玩家标识
		/// </summary>
		/// <returns></returns>
		public string GetPlayerID()
        {
			// On the first call a new GUID is generated and stored, so later calls return the same
			// id unless SetPlayerID replaces it.
			if (PlayerPrefsSystem.Instance.HasPref("playerID"))
			{
				playerID = PlayerPrefsSystem.Instance.GetString("playerID", "");
			}
			else
			{
				playerID = Guid.NewGuid().ToString(); 
				PlayerPrefsSystem.Instance.SetString("playerID", playerID, true);
			}
			return playerID;
        }

		/// <summary>
		/// 设置玩家唯一标识
		/// </summary>
		/// <param name="_playerID"></param>
		public void SetPlayerID(string _playerID)
        {
			PlayerPrefsSystem.Instance.SetString("playerID", _playerID, true);
		}

		/// <summary>
		/// 获取玩家授权token
		/// </summary>
		/// <returns></returns>
		public string GetAccessToken()
		{
			// When the key is missing, an empty string is stored so HasPref is true from then on;
			// openId, avatar and nickName follow the same pattern.
			if (PlayerPrefsSystem.Instance.HasPref("accessToken"))
			{
				accessToken = PlayerPrefsSystem.Instance.GetString("accessToken", "");
			}
			else
			{
				accessToken = "";
				PlayerPrefsSystem.Instance.SetString("accessToken", accessToken, true);
			}
			return accessToken;
		}

		/// <summary>
		/// 设置玩家授权
		/// </summary>
		/// <param name="_accessToken"></param>
		public void SetAccessToken(string _accessToken)
		{
			PlayerPrefsSystem.Instance.SetString("accessToken", _accessToken, true);
		}

		/// <summary>
		/// 获取首次登录状态
		/// </summary>
		/// <returns></returns>
		public int GetFirstLoginState()
		{
			if (PlayerPrefsSystem.Instance.HasPref("firstLoginState"))
			{
				firstLoginState = PlayerPrefsSystem.Instance.GetInt("firstLoginState", -1);
			}
			else
			{
				// A missing key is treated as state 0 and written back, so the next call takes the
				// stored branch.
				firstLoginState = 0;
				PlayerPrefsSystem.Instance.SetInt("firstLoginState", firstLoginState, true);
			}
			return firstLoginState;
		}

		/// <summary>
		/// 设置首次登录状态
		/// </summary>
		/// <param name="_firstLoginState"></param>
		public void SetFirstLoginState(int _firstLoginState)
		{
			PlayerPrefsSystem.Instance.SetInt("firstLoginState", _firstLoginState, true);
		}

		/// <summary>
		/// 获取是否需要初始化
		/// </summary>
		/// <returns></returns>
		public int GetIsNeetInit()
		{
			if (PlayerPrefsSystem.Instance.HasPref("isNeedInit"))
			{
				isNeedInit = PlayerPrefsSystem.Instance.GetInt("isNeedInit", -1);
			}
			else
			{
				isNeedInit = 0;
				PlayerPrefsSystem.Instance.SetInt("isNeedInit", isNeedInit, true);
			}
			return isNeedInit;
		}

		/// <summary>
		/// 设置是否需要初始化
		/// </summary>
		/// <param name="_isNeedInit"></param>
		public void SetIsNeedInit(int _isNeedInit)
		{
			PlayerPrefsSystem.Instance.SetInt("isNeedInit", _isNeedInit, true);
		}

		/// <summary>
		/// 获取openId
		/// </summary>
		/// <returns></returns>
		public string GetOpenId()
		{
			if (PlayerPrefsSystem.Instance.HasPref("openId"))
			{
				openId = PlayerPrefsSystem.Instance.GetString("openId", "");
			}
			else
			{
				openId = "";
				PlayerPrefsSystem.Instance.SetString("openId", openId, true);
			}
			return openId;
		}
		/// <summary>
		/// 设置openId
		/// </summary>
		/// <param name="_openId"></param>
		public void SetOpenId(string _openId)
		{
			PlayerPrefsSystem.Instance.SetString("openId", _openId, true);
		}

		/// <summary>
		/// 获取玩家头像
		/// </summary>
		/// <returns></returns>
		public string GetAvater()
		{
			if (PlayerPrefsSystem.Instance.HasPref("avatar"))
			{
				avatar = PlayerPrefsSystem.Instance.GetString("avatar", "");
			}
			else
			{
				avatar = "";
				PlayerPrefsSystem.Instance.SetString("avatar", avatar, true);
			}
			return avatar;
		}
		/// <summary>
		/// 设置玩家头像
		/// </summary>
		/// <param name="_avatar"></param>
		public void SetAvatar(string _avatar)
		{
			PlayerPrefsSystem.Instance.SetString("avatar", _avatar, true);
		}
		/// <summary>
		/// 获取玩家昵称
		/// </summary>
		/// <returns></returns>
		public string GetNickName()
		{
			if (PlayerPrefsSystem.Instance.HasPref("nickName"))
			{
				nickName = PlayerPrefsSystem.Instance.GetString("nickName", "");
			}
			else
			{
				nickName = "";
				PlayerPrefsSystem.Instance.SetString("nickName", nickName, true);
			}
			return nickName;
		}
		/// <summary>
		/// 设置玩家昵称
		/// </summary>
		/// <param name="_nickName"></param>
		public void SetNickName(string _nickName)
		{
			PlayerPrefsSystem.Instance.SetString("nickName", _nickName, true);
		}

		#endregion 玩家信息相关


		#region 红包页面是否可以显示
		
		/// <summary>
		/// 获取首页红包页红点显示状态
		/// </summary>
		/// <returns></returns>
		public int GetIsShowRedView()
		{
			// Per SetIsShowRedView, 1 means the view has already been shown; a missing key is
			// stored as 0.
			if (PlayerPrefsSystem.Instance.HasPref("isShowRedView"))
			{
				isShowRedView = PlayerPrefsSystem.Instance.GetInt("isShowRedView", -1);
			}
			else
			{
				isShowRedView = 0;
				PlayerPrefsSystem.Instance.SetInt("isShowRedView", isShowRedView, true);
			}
			return isShowRedView;
		}

		/// <summary>
		/// 设置首页红包页红点显示状态1为显示过
		/// </summary>
		/// <param name="_isShowRedView"></param>
		public void SetIsShowRedView(int _isShowRedView)
		{
			PlayerPrefsSystem.Instance.SetInt("isShowRedView", _isShowRedView, true);
		}

		#endregion 红包页面是否可以显示


		#region 广告相关

		/// <summary>
		/// 显示公共原生广告
		/// </summary>
		/// <param name="posy">广告位置 最顶-660 最低-140 可点击-400 闯关失败/提现成功上-500 闯关失败/提现成功下-120</param>
		public void ShowNative(int posy = -300)
		{
            // When IsNextVersion is true the method returns early, so no ad is shown and _nativeBg
            // is left as it is.
            if (ConfigManager.AppInfoConfig.IsNextVersion())
            {
				return;
            }
			_isNeedShowNative = true;
			if (IdiomSDKManager.readyNative())
			{
				IdiomSDKManager.isShowNative = true;
				IdiomSDKManager.showNative(posy);
			}
			else
			{
				// Not ready yet: the ad is loaded, and it is shown only if nothing has cleared
				// _isNeedShowNative in the meantime.
				IdiomSDKManager.loadNative(() => {
					if (_isNeedShowNative)
					{
						IdiomSDKManager.isShowNative = true;
						IdiomSDKManager.showNative(posy);
					}
				});
			}
			_nativeBg?.SetActive(false);
		}

		/// <summary>
		/// 显示公共原生广告带背景图
		/// </summary>
		/// <param name="posy">广告位置</param>
		/// <param name="bgPosy">背景图位置</param>
		public void ShowBgNative(int posy = 150, float bgPosy = -190)
		{
			// The background is placed before the version check, so it appears even when the ad
			// itself is skipped; the show paths place it again at the same position.
			LoadNativeBg(new Vector2(0, bgPosy));
			if (ConfigManager.AppInfoConfig.IsNextVersion())
			{
				return;
			}
			_isNeedShowNative = true;
			if (IdiomSDKManager.readyNative())
			{
				IdiomSDKManager.isShowNative = true;
				IdiomSDKManager.showNative(posy);
				LoadNativeBg(new Vector2(0, bgPosy));
			}
			else
			{
				IdiomSDKManager.loadNative(() => {
					if (_isNeedShowNative)
					{
						IdiomSDKManager.isShowNative = true;
						IdiomSDKManager.showNative(posy);
						LoadNativeBg(new Vector2(0, bgPosy));
					}
				});
			}
		}

		/// <summary>
		/// 加载广告背景
		/// </summary>
		/// <param name="vt2"></param>
		public void LoadNativeBg(Vector2 vt2)
		{
			// An existing background is reused and moved; otherwise the prefab is instantiated
			// under the UITop canvas.
			if (_nativeBg != null)
			{
				GameObjectHelper.SetActiveSilent(_nativeBg, true);
				_nativeBg.transform.GetComponent<RectTransform>().anchoredPosition = vt2;
			}
			else
			{
				RInstancePrefabLoader.Load(PathUtils.TowerNativeResourcePath, true, Singleton<UIModel>.Instance.Canvases[SortingLayerType.UITop.ToString()].transform, (isOk, go) =>
				{
					if (isOk)
					{
						// Position is applied in the load callback because the object only exists
						// once it runs; if loading fails, _nativeBg stays null and the next call
						// tries again.
						_nativeBg = (GameObject)go;
						_nativeBg.transform.GetComponent<RectTransform>().anchoredPosition = vt2;
					}
				}, false);
			}
		}

		/// <summary>
		/// 清除公共原生广告
		/// </summary>
		public void CleanNative()
		{
			// The SDK is cleaned only when an ad is marked as showing, and a new native ad is
			// preloaded so the next ShowNative can use the ready path.
			if (IdiomSDKManager.isShowNative)
			{
				IdiomSDKManager.isShowNative = false;
				IdiomSDKManager.cleanNative();
				IdiomSDKManager.loadNative();
			}
			_isNeedShowNative = false;
			_nativeBg?.SetActive(false);
		}

		/// <summary>
		/// Resizes an image from its native size to a target width or height while keeping its
		/// aspect ratio. Example: native 200x100 with isWidth and targetLength 300 gives height
		/// 100*300/200 = 150, so the size becomes 300x150.
		/// </summary>
		public void SetImageNativeRatioSize(Image image, float targetLength, bool isWidth = true)
		{
			image.SetNativeSize();
			// 设置指定的宽度/高度的时候 保持比例不变
			// 获取图片真实大小
			Rect imgRect = image.rectTransform.rect;
			float targetWidth;
			float targetHeight;
			if (isWidth)
			{
				// 指定宽度
				targetWidth = imgRect.width;
				// 计算指定宽度的高度
				targetHeight = imgRect.height * targetLength / targetWidth;
				// 设置图片的宽度和高度
				image.rectTransform.sizeDelta = new Vector2(targetLength, targetHeight);
			}
			else
			{
				// 指定高度
				targetHeight = imgRect.height;
				// 计算指定高度的宽度
				targetWidth = imgRect.width * targetLength / targetHeight;
				// 设置图片的宽度和高度
				image.rectTransform.sizeDelta = new Vector2(targetWidth, targetLength);
			}
		}


		/// <summary>
		/// 显示插屏广告
		/// </summary>
		public void ShowInterstitialAd(Action showSuccess = null, Action showFail = null, string key = "show", string value = "closeRed")
		{
			// The full-screen report is sent only when an ad is ready. Otherwise a load is started
			// with no callback and showFail runs right away, so the caller never waits for that
			// load.
			if (IdiomSDKManager.readyInterstitialAd())
			{
				AllSDKManager.FullScreenReport(key, value);
				IdiomSDKManager.showInterstitialAd(showSuccess);
			}
			else
			{
				LogManager.Log("====dont have interstitialAd====");
				IdiomSDKManager.loadInterstitialAd(null);
				showFail?.Invoke();
			}
		}

		public enum VideoType
		{
			TASK,                   // 任务视频
			PAPER_MONEY_VIDEO,      // 人民币随机视频
			PAPER_MONEY_FREE_VIDEO, // 人民币随机广告视频（代替免费领取）
			NORMAL,                 // 通用领取红包视频
		}

		/// <summary>
		/// 领取红包界面的打开来源（GetRedCoin界面ShowParams[1]）
		/// </summary>
		public enum ViewType
		{
			MAIN = 2,   // 主界面免费领取
			WIN = 3,    // 看视频领取
		}

		public void ShowVideNormal(Action successfunc, Action failfunc,string reportValue, VideoType type = VideoType.NORMAL)
		{
			// Debug builds skip the video and grant the reward at once through successfunc.
			if (NativeCodeGlobalInterface.IsDebug())
			{
				successfunc?.Invoke();
				return;
			}
			// The video is shown with the fixed key "rewardSuccess" and the caller's reportValue
			// for reporting.
			IdiomSDKManager.ShowVideo(successfunc, failfunc,"rewardSuccess", reportValue);
		}

		#endregion 广告相关

		public void Init()
		{
			LoadData();
		}

		public void Clear()
		{

		}

		public void OnLoadData()
		{

		}

		public void OnHumanLoginBefore()
		{

		}

		public void OnHumanLogin()
		{

		}

		public void OnHumanLoginAfter()
		{

		}

		public void AfterEnterHallScene()
		{

		}

		public void Tick(float deltaTimeInSecond)
		{

		}




		/// <summary>
		/// 加载钱包数据
		/// </summary>
		public void LoadWalletCashData()
        {
			// A new list is created on each call, so repeated loads do not duplicate rows.
			walletCashData = new List<TableTemplatePiggyBankLevel>();
			ManagerMediator.DataManager.TableTemplatesForeach<TableTemplatePiggyBankLevel>((TableTemplatePiggyBankLevel tableRow) =>
			{
				if(tableRow.money != 0)
				{
					walletCashData.Add(tableRow);
				}
			});
		}


		public void LoadRandomMoneyData()
        {
            freeRecRedMoneyList = new List<int>();
            videoRecRedMoneyList = new List<int>();
            // The bound is inclusive, so i runs 0..20 and the list gets 21 entries.
            for (int i = 0; i <= 20; i++)
            {
                int planMoney = 8000;
                freeRecRedMoneyList.Add(planMoney + 100 * i);
            }
            // Inclusive bound: 11 entries, 3000 through 4000.
            for (int i = 0; i <= 10; i++)
            {
                int videoMoney = 3000;
                videoRecRedMoneyList.Add(videoMoney + 100 * i);
            }
        }

		/// <summary>
		/// 获取计划任务有没有能领取的红点状态
		/// </summary>
		/// <returns></returns>
		public bool GetPlanRedDotState()
		{
			// An empty list means server data has not arrived yet. Otherwise entries 0–3 are taken
			// as plan tasks and status 1 as claimable, so a non-empty list needs at least four
			// entries.
			if (playerInfo.taskList.Count == 0)
			{
				//数据没拉回来等同于没有
				return false;
			}
			for (int i = 0; i < 4; i++)
			{
				if (playerInfo.taskList[i].status == 1)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// 获取班级工作有没有能领取的红点状态
		/// </summary>
		/// <returns></returns>
		public bool GetWorkRedDotState()
        {

			if (playerInfo.taskList.Count == 0)
			{
				//数据没拉回来等同于没有
				return false;
			}
			// Entries 4–8 are paired with work table rows 1–5. A job counts as started when its
			// time string is non-empty, and as finished once online time reaches the row's
			// taskTime, so the list needs at least nine entries.
			for (int i = 0; i < 5; i++)
			{
				var tableRow = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankWork>(i + 1);
				if (playerInfo.taskList[i + 4].time != "" && GetOnlineTime() >= tableRow.taskTime)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// 目前有没有正在进行的班级工作
		/// </summary>
		/// <returns></returns>
		public bool IsWorking()
		{
			// Uses the same pairing as GetWorkRedDotState; a job is in progress while it is
			// started and online time is still below its taskTime.
			for (int i = 0; i < 5; i++)
			{
				var tableRow = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankWork>(i + 1);
				if (playerInfo.taskList[i + 4].time != "" && GetOnlineTime() < tableRow.taskTime)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// 有没有可以领取的班级工作
		/// </summary>
		/// <returns></returns>
		public bool IsWorkCanRec()
		{
			// The same test as GetWorkRedDotState, without the empty-list check.
			for (int i = 0; i < 5; i++)
			{
				var tableRow = ManagerMediator.DataManager.GetTableData<TableTemplatePiggyBankWork>(i + 1);
				if (playerInfo.taskList[i + 4].time != "" && GetOnlineTime() >= tableRow.taskTime)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// 获取签到未领取状态状态
		/// </summary>
		/// <returns></returns>
		public bool GetSignRedDotState()
		{
			// Either sign-in reward still having status 0 counts as unclaimed.
			if (playerInfo.intData.cashSignStatus == 0 || playerInfo.intData.redPackCoinSignStatus == 0)
			{
				return true;
			}
			return false;
		}


		/// <summary>
		/// 获取钱包是否有可领取状态
		/// </summary>
		/// <returns></returns>
		public bool GetWalletRedDotState()
		{
			// Free paper-money claims below 3, video claims below 10, or any claimable plan or
			// work task lights the wallet dot.
			if (playerInfo.intData.paperMoneyFreeCount < 3 || playerInfo.intData.paperMoneyVideoCount < 10 || GetPlanRedDotState() || GetWorkRedDotState())
			{
				return true;
			}
			return false;
		}


		/// <summary>
		/// 获取可提现红点状态
		/// </summary>
		/// <returns></returns>
		public bool GetTiXianRedDotState()
		{
			if (LingHuaMoney > 0.3f)
			{
				return true;
			}
			// Counts how many past payments match a red-coin table chargeID; that count picks the
			// next exchange tier.
			int count = 0;
			for (int i = 0; i < playerInfo.intListData.paymentList.Count; i++)
			{
				ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateListRedCoin>((TableTemplateListRedCoin tableRow) =>
				{
					if (playerInfo.intListData.paymentList[i] == tableRow.chargeID)
					{
						count++;
					}
				});
			}
			// Example: two matched payments give tier 3, which lights the dot if redPackCoin is at
			// least that row's money*10000 (money 0.5 needs 5000) and login days and video count
			// meet the row. Tier 11 is still looked up, but its fields are not read because the
			// tempCount < 11 test short-circuits first.
			int tempCount = count + 1;
			var tableRow4 = ManagerMediator.DataManager.GetTableData<TableTemplateListRedCoin>(tempCount);
			if (tempCount < 11 && playerInfo.longData.redPackCoin >= tableRow4.money * 10000 && playerInfo.intData.loginDays >= tableRow4.loginDays && playerInfo.intData.videoCount >= tableRow4.videoCount)
            {
				return true;
            }
			return false;
		}


		/// <summary>
		/// 获取0.3档位兑换次数
		/// </summary>
		/// <returns></returns>
		public int GetTiXianFirstCount()
        {
            // Counts past exchanges whose table row has money exactly 0.3f; GetTiXianSecondCount
            // does the same for 0.5f.
            int count = 0;
            for (int i = 0; i < playerInfo.intListData.paymentList.Count; i++)
            {
                ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateListRedCoin>((TableTemplateListRedCoin tableRow) =>
                {
                    if (playerInfo.intListData.paymentList[i] == tableRow.chargeID && tableRow.money == 0.3f)
                    {
                        count++;
                    }
                });
            }
			return count;
        }


		/// <summary>
		/// 获取0.5档位兑换次数
		/// </summary>
		/// <returns></returns>
		public int GetTiXianSecondCount()
		{
			int count = 0;
			for (int i = 0; i < playerInfo.intListData.paymentList.Count; i++)
			{
				ManagerMediator.DataManager.TableTemplatesForeach<TableTemplateListRedCoin>((TableTemplateListRedCoin tableRow) =>
				{
					if (playerInfo.intListData.paymentList[i] == tableRow.chargeID && tableRow.money == 0.5f)
					{
						count++;
					}
				});
			}
			return count;
		}


		/// <summary>
		/// 排序计划与食堂表
		/// </summary>
		/// <param name="_taskList"></param>
		public void SortTaskList(List<BallPlayerInfo.Work>_taskList)
        {
            // Sorts in place by ascending id, giving a fixed position order, which matters where
            // task lists are indexed by position as the red-dot methods above do.
            _taskList.Sort((BallPlayerInfo.Work x, BallPlayerInfo.Work y) => {
                return x.id.CompareTo(y.id);
            });
        }


		/// <summary>
		/// 判断当前界面是否为主页面
		/// </summary>
		/// <returns></returns>
		public bool IsTopUIMain()
        {
            // The three idiom screens all count as the main page; the top UI is looked up again
            // for each comparison.
            if (Singleton<UIModel>.Instance.GetTopActiveUI().UIName == UIDefine.Name.IdiomMain
				|| Singleton<UIModel>.Instance.GetTopActiveUI().UIName == UIDefine.Name.IdiomFillInTheBlank
				|| Singleton<UIModel>.Instance.GetTopActiveUI().UIName == UIDefine.Name.IdiomFillInTheBlankSuccess
				)
            {
                return true;
            }
            return false;
        }

    }
}
