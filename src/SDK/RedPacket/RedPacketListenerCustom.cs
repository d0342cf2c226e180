/*
 * Handles red packet callbacks for the game and defines plain message and record types.
 * onInitSuccess asks the main and fill-in-the-blank screens to refresh their red packet buttons
 * without animating. onOpen stamps the server time and grants the first packet, or any packet in
 * debug, straight away. Otherwise it shows a rewarded video and grants only in the success
 * callback, or reloads the video when none is ready. Granting raises and saves the activity
 * counters, refreshes the chip displays on every PHONE_EVERYDAY_OPEN_RED_PACKET_NUM-th open, opens
 * the packet and reports the reward.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.Http;
using com.bribevex.Context;
using com.bribevex.nativecode;
using com.bribevex.ChannelSDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.Config;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game.Activity;

namespace com.bribevex.SDK.RedPacket
{
	public class GCBase {
		private Message message;
		
		public void SetMessage(byte[] bytes) {
		}
	}
	
	public class GCRedPackInfo : GCBase {
		public bool redPackExist;//存在此用户
		public int redPackTotal;//红包收集数量
		public string id;
		public int redPackMoney;//用户累计收到的红包现金数量
	}
	
	public class GCRedPackRand : GCBase {
		public bool redPackExist;//存在此红包
		public int redPackMoney;//此红包现金数量
		public int redPackTotal;//红包收集数量
	}
	
	public class GCRedPackGain : GCBase {
		public bool success;//是否成功
		public bool redPackExist;//恶意刷取被屏蔽
		public int amount;//在服务器兑换的红包现金数量//此红包现金数量
		public int redPackTotal;//红包收集数量
	}
	
	public class GCRedPackDraw : GCBase {
		public bool success;//是否成功
		public int amount;//兑换的现金数量
		public string orderId;//兑换订单号
		public int redPackTotal;//红包收集数量
	}
	
	public class GCRedPackDrawRecord : GCBase {
		public bool recordExist;//是否记录存在
		public bool completed;//订单是否完成
		public int amount;//兑换的现金数量
		public string orderId;//兑换订单号
		public long createTime;//创建时间
	}
	
	public class RedPacketListenerCustom : RedPacketListener{
	
		public void onInitSuccess(){
			Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomMainUIRedPacketRefreshSignal.Dispatch(
				new RedPacketButtonParameter()
				{
					IsCanPlayRedPacketAnimation = false,
					IsRefreshButton=true
				});
			
			Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomFillInTheBlankUIRedPacketRefreshSignal.Dispatch(
				new RedPacketButtonParameter()
				{
					IsCanPlayRedPacketAnimation = false,
					IsRefreshButton=true
				});
		}

		public void onOpen(){
			// The time is stamped before any video is shown, so it is recorded even when the video
			// fails or is not ready.
			Singleton<IdiomModel>.Instance.LastGetRedPacketTime = ManagerMediator.SystemTimeManager.ServerTime;
			if (Singleton<IdiomModel>.Instance.FirstRedPacketIsGet == false)
			{
				Singleton<IdiomModel>.Instance.FirstRedPacketIsGet = true;
				Singleton<IdiomModel>.Instance.SaveData();
				showVideoSuccess();
				return;
			}

			// In debug the reward is granted without any video.
			if (NativeCodeGlobalInterface.IsDebug())
			{
				showVideoSuccess();
				return;
			}

			if (IdiomSDKManager.isVideoReady(true))
			{
				LogManager.LogWarning("isVideoReady");
				IdiomSDKManager.showVideo(showVideoSuccess, showVideoFail);
			}
			else
			{
				LogManager.LogWarning("isVideoNotReady");
				// Nothing is granted on this call; the player has to open again once a video is
				// ready.
				IdiomSDKManager.reloadVideo();
			}
		}

		private void showVideoSuccess(){
			LogManager.LogWarning("showVideoSuccess");
			// The count is raised and saved before SetChouJiangNums runs.
			Singleton<ActivityModel>.Instance.OpenRedPacketCount++; 
			Singleton<ActivityModel>.Instance.LastGetChouJiangTime = ManagerMediator.SystemTimeManager.ServerTime; 
			Singleton<ActivityModel>.Instance.SaveData();
			Singleton<ActivityModel>.Instance.SetChouJiangNums();
			
			// Fires on each multiple of the configured number; with 5, opens 5, 10 and 15 refresh
			// both chip displays.
			if(Singleton<ActivityModel>.Instance.OpenRedPacketCount % ManagerMediator.ConfigManager.GameConstantsConfig.PHONE_EVERYDAY_OPEN_RED_PACKET_NUM == 0){
				Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomFillInTheBlankRefreshChipSignal.Dispatch();
				Singleton<IdiomSignalManager>.Instance.ViewSignalManager.IdiomMainRefreshChipSignal.Dispatch();
			}
			
			Singleton<IdiomModel>.Instance.IsTurnGetRed = false;

			RedPacketManager.Instance.OpenRedPacket();

			AllSDKManager.RewardReport("rewardSuccess", "openRedPacket");
		}
		
		private void showVideoFail()
		{
			// Failure only logs; the get time already stamped in onOpen stays as it is.
			LogManager.LogWarning("showVideoFail");
		}
	}

	public class CashRecord
	{
		public string cashID;
		public string cashDate;
		public int cashNum;
		public bool isShenHe;
	}
}
