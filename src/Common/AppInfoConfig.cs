/*
 * Keeps per-app settings keyed by bundle ID and answers questions about the app that is currently
 * running. Init copies the serialized _appMap into a static dictionary. Every getter then reads
 * the device package name from NativeCodeGlobalInterface, trims it and looks it up there. For an
 * unknown package, getters that use GetAppOrDefault fall back to the values from
 * AppInfo.initDefaultData, while the others return their own fixed defaults. AppInfo stores every
 * setting as text, which each getter parses or compares when it reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex;
using com.bribevex.nativecode;
using UnityEngine;

namespace com.bribevex.Common
{
	[Serializable]
	public class AppInfoConfig : JsonData
	{
		[SerializeField]
		private List<AppInfo> _appMap;
		
		/// <summary>
		/// This table is static, so one table serves every instance. Once it is built, later Init
		/// calls leave it unchanged, even on an instance that has a different _appMap.
		/// </summary>
		private static IDictionary<string, AppInfo> _bundleIDInfoDict;
		
		public string CDNServerBaseURL;
		
		public string DownloadServerBaseURL;//安卓默认url
		public string DownloadServerTrueURL;
		public string ServerBaseURL;
		
		/// <summary>
		/// Must run before any lookup, because ExistBundleID reads the dictionary that this call
		/// builds.
		/// </summary>
		public void Init()
		{
			TouchDict();
		}
		
		private void TouchDict()
		{
			// Skips building when the table already exists or when there is no list to read from;
			// with a null _appMap the table stays null.
			if (null != _bundleIDInfoDict || _appMap == null)
				return;
			
			_bundleIDInfoDict = new Dictionary<string, AppInfo>(_appMap.Count);
			
			foreach (var appInfo in _appMap)
			{
				// When bundle IDs repeat, the first entry in _appMap is kept and later ones are
				// dropped, so Add never sees a duplicate key.
				if (!ExistBundleID(appInfo.BundleID))
					_bundleIDInfoDict.Add(appInfo.BundleID, appInfo);
			}
		}
		
		public bool ExistBundleID(string bundleID)
		{
			return _bundleIDInfoDict.ContainsKey(bundleID);
		}
		
		public AppInfo GetAppByBundleID(string bundleID)
		{
			// An unknown ID logs an error and returns null. Callers either check for null or go
			// through GetAppOrDefault.
			if (!ExistBundleID(bundleID))
			{
				LogManager.LogError("bundleID is not found, ", bundleID);
				return null;
			}
			
			return _bundleIDInfoDict[bundleID];
		}
		
		private AppInfo GetAppOrDefault(string bundleID)
		{
			AppInfo appInfo = GetAppByBundleID(bundleID);
			// Creates a fresh default object on each call. Its BundleID is the one set in
			// initDefaultData, not the ID that was requested.
			if (appInfo == null)
			{
				appInfo = new AppInfo();
				appInfo.initDefaultData();
			}
			return appInfo;
		}
		
		public string GetAppFValue()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			return GetAppOrDefault(packageName.Trim()).FValue.Trim();
		}
		
		public int GetAppVersion()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			var appInfo = GetAppByBundleID(packageName.Trim());
			// For an unknown package, null is passed to Version.GetVersionNum instead of using the
			// default data.
			if(appInfo == null)
				return Version.GetVersionNum(null);
			return Version.GetVersionNum(appInfo.Version);
		}
		
		public string GetAppDownloadUrl()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			return GetAppOrDefault(packageName.Trim()).DownloadUrl;
		}
		
		public string GetAppDownloadInfo()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			return GetAppOrDefault(packageName.Trim()).DownloadInfo;
		}
		
		public string GetAppServerList()
		{
			// Returns the same fixed text for every app and reads no AppInfo field.
			return "serverlist";
		}
		
		public int GetAppAdRate()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			Debug.Log("GetAppAdRate:packageName:" + packageName);

            AppInfo appInfo = GetAppOrDefault(packageName.Trim());
            Debug.Log(appInfo);
            Debug.Log(appInfo.ShowRate);
            
			// ShowRate is stored as text and converted by StringUtils.ToInt; with the default
			// data, "3" becomes 3. The tili, red and max-count getters below convert their fields
			// the same way.
			return StringUtils.ToInt(appInfo.ShowRate);
		}

		public int GetAppTiliTime()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			Debug.Log("GetAppAdRate:packageName:" + packageName);
			
			AppInfo appInfo = GetAppOrDefault(packageName.Trim());
			Debug.Log(appInfo);
			Debug.Log(appInfo.TiliTime);

			return StringUtils.ToInt(appInfo.TiliTime);
		}

		public int GetAppMaxTiliCount()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			Debug.Log("GetAppAdRate:packageName:" + packageName);
			
			AppInfo appInfo = GetAppOrDefault(packageName.Trim());
			Debug.Log(appInfo);
			Debug.Log(appInfo.MaxTiLiCount);
			
			return StringUtils.ToInt(appInfo.MaxTiLiCount);
		}

		public int GetAppRedTime()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			Debug.Log("GetAppAdRate:packageName:" + packageName);
			
			AppInfo appInfo = GetAppOrDefault(packageName.Trim());
			Debug.Log(appInfo);
			Debug.Log(appInfo.RedTime);
			
			return StringUtils.ToInt(appInfo.RedTime);
		}

		public string GetAppDebugVersion()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			Debug.Log("GetAppDebugVersion:packageName:" + packageName);
			
			return GetAppOrDefault(packageName.Trim()).DebugVersion.Trim();
		}

		public string GetAppNextVersion()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			return GetAppOrDefault(packageName.Trim()).NextVersion.Trim();
		}

		public string GetAppNextVersions()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			return GetAppOrDefault(packageName.Trim()).NextVersions.Trim();
		}

		/// <summary>
		/// GetAppIsTurn, GetAppIsIOSScore and GetAppIsQuick treat only the exact text "1", after
		/// trimming, as true. The default data holds "false" or "0", so an unknown package yields
		/// false.
		/// </summary>
		public bool GetAppIsTurn()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			return GetAppOrDefault(packageName.Trim()).Turn.Trim() == "1";
		}

		public bool GetAppIsIOSScore()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			return GetAppOrDefault(packageName.Trim()).IOSScore.Trim() == "1";
		}
		public bool GetAppIsQuick()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			return GetAppOrDefault(packageName.Trim()).IsQuick.Trim() == "1";
		}

		public bool IsForceUpdate()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			var appInfo = GetAppByBundleID(packageName.Trim());
			
			// Unlike the getters above, an unknown package means no forced update. For a known
			// package, every value except "0" forces the update, such as "1" or "2".
			if (appInfo == null)
				return false;
			
			return appInfo.ForceUpdate.Trim() != "0";
		}

		public List<string> GetDeliveryMoney()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			var appInfo = GetAppByBundleID (packageName.Trim ());
			// A missing app or an empty Money gives the three fixed amounts. Otherwise the text is
			// split on commas without trimming each entry, so "100, 200" yields "100" and " 200".
			if (appInfo == null || string.IsNullOrEmpty (appInfo.Money)) {
				List<string> list = new List<string> ();
				list.Add ("10000");
				list.Add ("20000");
				list.Add ("30000");
				return list;
			}

			return ContainerUtils.ToList<string> (appInfo.Money.Trim ().Split (new char[]{ ',' }));
		}

		public List<string> GetDeliveryMoneyTime()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			var appInfo = GetAppByBundleID (packageName.Trim ());
			// Works the same way as GetDeliveryMoney, with its own three fixed defaults.
			if (appInfo == null || string.IsNullOrEmpty (appInfo.Time)) {
				List<string> list = new List<string> ();
				list.Add ("900");
				list.Add ("1200");
				list.Add ("1500");
				return list;
			}
			
			return ContainerUtils.ToList<string> (appInfo.Time.Trim ().Split (new char[]{ ',' }));
		}

		public int GetOpenRedCoinTime()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			var appInfo = GetAppByBundleID (packageName.Trim ());
			// Only null falls back to 15; an empty or non-numeric value makes int.Parse throw.
			if (appInfo == null || appInfo.OpenRedCoinViewTime == null) {
				return 15;
			}
			return int.Parse (appInfo.OpenRedCoinViewTime.Trim ());
		}

		public int GetOpenADByRedViewCount()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			var appInfo = GetAppByBundleID (packageName.Trim ());
			// Only null falls back to 1; any other text goes to int.Parse, as in
			// GetOpenRedCoinTime.
			if (appInfo == null || appInfo.OpenAdByRedViewCount == null) {
				return 1;
			}
			return int.Parse (appInfo.OpenAdByRedViewCount.Trim ());
		}

		public bool GetIsShowLingHua()
		{
			string packageName = NativeCodeGlobalInterface.GetPackageName();
			var appInfo = GetAppByBundleID (packageName.Trim ());
			// Null means off, and any other value except "0" turns it on.
			if (appInfo == null || appInfo.ShowActive == null) {
				return false;
			}
			return appInfo.ShowActive.Trim () != "0";
		}

		//是否是下一版
		public bool IsNextVersion()
		{
			// Reads the values through ConfigManager.AppInfoConfig rather than this instance.
			// Example: the current version is "1.0.1", NextVersion is "1.0.2" and NextVersions is
			// "1.0.0, 1.0.1". The first test fails, but " 1.0.1" trims to a match, so the result
			// is true.
			string currVersion = Version.GetAndroidAppVersion();
			string nextVersion = ConfigManager.AppInfoConfig.GetAppNextVersion();
			
			string nexts = ConfigManager.AppInfoConfig.GetAppNextVersions();
			bool yes = false;
			if (currVersion.Equals(nextVersion))
			{
				yes = true;
			}
			else if (Array.Exists(nexts.Split(','), v => v.Trim() == currVersion))
			{
				yes = true;
			}
			LogManager.LogWarning("next version : " + nextVersion + ", nexts : " + nexts + ", f : " + yes);
			return yes;
		}

		//是歪玩的过滤
		public static bool isLBWan()
		{
			// Compares the raw, untrimmed package name against three fixed bundle IDs. Because the
			// method is static, it needs neither Init nor an instance.
			string bundleID=NativeCodeGlobalInterface.GetPackageName();
			
			if ("com.garnerix.youcheng".Equals(bundleID)||
				"com.garnerix.xuanzang".Equals(bundleID) ||
				"com.garnerix.lbw".Equals(bundleID))
			{
				return true;
			}
			
			return false;
		}

		public bool IsUpdateByBrowser()
		{
			// True for those fixed IDs, or when IsQuick for this package is exactly "1".
			return isLBWan()||GetAppIsQuick();
		}
		
		/// <summary>
		/// One serialized row of _appMap. Every value is text and is parsed or compared by the
		/// getters above.
		/// </summary>
		[Serializable]
		public class AppInfo
		{
			public string BundleID;
			public string FValue;
			public string ForceUpdate;
			public string ID;
			public string Version;
			public string DebugVersion;
			public string NextVersion;
			public string NextVersions;
			public string DownloadUrl;
			public string DownloadInfo;
			public string IsQuick;
			public string List;

			public string ShowRate;
			public string TiliTime;
			public string RedTime;
			public string MaxTiLiCount;
			public string Turn;
			public string IOSScore;
			public string Money;
			public string Time;
			public string ShowActive;
			public string OpenRedCoinViewTime;//翻牌间隔时间
			public string OpenAdByRedViewCount;//几次翻牌开启广告

			/// <summary>
			/// Fills the fallback row used by GetAppOrDefault. Getters that call GetAppByBundleID
			/// directly never see these values.
			/// </summary>
			public void initDefaultData()
			{
				this.BundleID = "com.kx.idiomgt";
				this.FValue = "1";
				this.ForceUpdate = "0";
				this.ID = "5692";
				this.Version = "1.0.0";
				this.DebugVersion = "1.0.0";
				this.NextVersion = "1.0.1";
				this.NextVersions = "1.0.1";
				this.DownloadUrl = "";
				this.DownloadInfo = "";
				this.IsQuick = "0";
				this.List = "";
				this.ShowRate = "3";
				this.TiliTime = "120";
				this.RedTime = "60";
				this.MaxTiLiCount = "20";
				this.Turn = "false";
				this.IOSScore = "false";
				this.ShowActive = "1";
				this.OpenRedCoinViewTime = "15";
				this.OpenAdByRedViewCount = "1";
			}
		}
	}
}
