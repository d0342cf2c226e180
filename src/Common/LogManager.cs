using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
namespace com.bribevex.Common
{
    public class LogManager : Singleton<LogManager>
    {
        public const long        Recvtime = 150;
        public bool              IsShowLog;
        public bool              DebugLogInReleaseBuild; //在release包中是否开启Debug.Log

        private bool                          _PlayCombatStatus;

        private AddLogInConsoleDelegate _addLogInConsoleDelegate;

        private readonly string    _logStorePath;
        private readonly string    _logZipStorePath;
        private string             _lastUInameStr;
        private readonly string[]  _logFilePath;
        private readonly int[]     _logFileCount;
        private readonly Dictionary<string, object> _logFileLocker;
        private readonly Dictionary<string, StopWatchPrefabPerReport> _reports;

        private static readonly object s_LogLock = new object();

        public void SetAddLogInConsoleDelegate(AddLogInConsoleDelegate dele)
        {
            _addLogInConsoleDelegate = dele;
        }
        
        public LogManager()
        {
            IsShowLog               = true;
            DebugLogInReleaseBuild  = true;

            _logFileCount = new int[(int)LogType.Exception + 1];

            _logFileLocker = new Dictionary<string, object>
            {
                { Path.ChangeExtension(LogType.Error.ToString(),      "log"), new object() },
                { Path.ChangeExtension(LogType.Assert.ToString(),     "log"), new object() },
                { Path.ChangeExtension(LogType.Warning.ToString(),    "log"), new object() },
                { Path.ChangeExtension(LogType.Log.ToString(),        "log"), new object() },
                { Path.ChangeExtension(LogType.Exception.ToString(),  "log"), new object() },
            };

            _reports  = new Dictionary<string, StopWatchPrefabPerReport>();

            _watchLogName = "watchLog";
            //添加事件监听函数。
            Application.logMessageReceived += OutPutLog;
            _PlayCombatStatus = false;
#if UNITY_EDITOR
            _logStorePath   = Application.persistentDataPath + "/log/";
            _watchLogPath   = Application.persistentDataPath + "/log/";
#else
            _logStorePath   = Application.persistentDataPath + "/log/";
            _watchLogPath   = Application.persistentDataPath + "/log/";
#endif
            _logZipStorePath = Application.persistentDataPath + "/logzip/";
            _watchLogList = new List<string>();
            _stopwatch = new Stopwatch();
            _atlasObjList = new Hashtable();
            _playCombatFpsData = new List<float>();
            _palyComboatFpsTime = new List<float>();
            DrawCallList = new Hashtable();
            _lastUInameStr = string.Empty;
            _stopwatchDict = new Dictionary<StopWatchType, Stopwatch>
            {
                { StopWatchType.UI,                   new Stopwatch() },
                { StopWatchType.PreloadScene,         new Stopwatch() },
                { StopWatchType.PreloadSceneSingleDetail, new Stopwatch() },
                { StopWatchType.Monitoring,           new Stopwatch() },
            };

            _singleStepStopWatches = new Dictionary<string, Stopwatch>();

            _logFilePath = new string[]
            {
                Path.ChangeExtension(Path.Combine(_logStorePath, LogType.Error.ToString()    ), "log"),
                Path.ChangeExtension(Path.Combine(_logStorePath, LogType.Assert.ToString()   ), "log"),
                Path.ChangeExtension(Path.Combine(_logStorePath, LogType.Warning.ToString()  ), "log"),
                Path.ChangeExtension(Path.Combine(_logStorePath, LogType.Log.ToString()      ), "log"),
                Path.ChangeExtension(Path.Combine(_logStorePath, LogType.Exception.ToString()), "log"),
            };
        }


        public void OnDestroy()
        {
            Application.logMessageReceived -= OutPutLog;
            _stopwatchDict.Clear();
            _watchLogList.Clear();
        }

        public static void Log(params object[] contents)
        {
            lock (s_LogLock)
            {
                if (!Instance.DebugLogInReleaseBuild && !Debug.isDebugBuild)
                    return;
                string message = StringUtils.LinkText("D/[ClientLog]:",
                    DateTime.Now.ToString("dd HH:mm:ss fff",CultureInfo.InvariantCulture), ":",
                    StringUtils.LinkText(contents));

                Instance._Log(message);
            }
        }
        public static void LogFormat(string format, params object[] contents)
        {
            Log(contents.Length == 0 ? format : string.Format(format, contents));
        }
        public static void LogInfo(params object[] contents)
        {
            lock (s_LogLock)
            {
                string message = StringUtils.LinkText("I/[ClientLog]:",
                    DateTime.Now.ToString("dd HH:mm:ss fff",CultureInfo.InvariantCulture), ":",
                    StringUtils.LinkText(contents));

                Instance._Log(message);
            }
        }
        public static void LogInfoFormat(string format, params object[] contents)
        {
            LogInfo(contents.Length == 0 ? format : string.Format(format, contents));
        }

        public enum DaDianDefine
        {
            InitAfterHotUpdate_1 = 1,
            Login_2,
            LoginSDK_3,
            LoginResult_4,
            Enter_5,
            PlayBattle0_6,
            PlayStory2_7,
        }
        public static void LogDataInfo(DaDianDefine daDianDefine)
        {
            lock (s_LogLock)
            {
                if (!TypeUtils.IsEnumDefined(daDianDefine))
                {
                    LogError("not found DaDianDefineName");
                    return;
                }
                var tableData = ManagerMediator.DataManager.GetTableData<TableTemplateChannel>(ManagerMediator.ConfigManager.ChannelConfig.ChannelID);
                if (tableData == null)
                {
                    LogError("未找到目标渠道数据  渠道Id:" + ManagerMediator.ConfigManager.ChannelConfig.ChannelID);
                    return;
                }
                        string message = StringUtils.LinkText("[DataLog]",
                        ManagerMediator.SystemTimeManager.StartTime, "|",
                        (int)daDianDefine, "|",
                        daDianDefine.ToString(), "|",
                        PlatformDevice.Instance.Udid, "|",
                        ManagerMediator.GameRecord.System.LastAccount, "|",
                        PlatformDevice.Instance.OperatingSystem, "|",
                        PlatformDevice.Instance.DeviceModel, "|",
                        tableData.ChannelEnglishName);

                Instance._Log(message);
            }
        }

        public static void LogWarning(params object[] contents)
        {
            lock (s_LogLock)
            {
                string message = StringUtils.LinkText("W/[ClientLog]:",
                    DateTime.Now.ToString("dd HH:mm:ss fff",CultureInfo.InvariantCulture), ":",
                    StringUtils.LinkText(contents));

                Instance._LogWarning(message);
            }
        }
        public static void LogWarningFormat(string format, params object[] contents)
        {
            LogWarning(contents.Length == 0 ? format : string.Format(format, contents));
        }
        public static void LogError(params object[] contents)
        {
            lock (s_LogLock)
            {
                string message = StringUtils.LinkText("E/[ClientLog]:",
                    DateTime.Now.ToString("dd HH:mm:ss fff",CultureInfo.InvariantCulture), ":",
                    StringUtils.LinkText(contents));

                Instance._LogError(message);
            }
        }
        public static void LogErrorFormat(string format, params object[] contents)
        {
            LogError(contents.Length == 0 ? format : string.Format(format, contents));
        }

        public static void LogException(params object[] contents)
        {
            lock (s_LogLock)
            {
                string message = StringUtils.LinkText("FAULT_[ClientLog]:",
                    DateTime.Now.ToString(CultureInfo.InvariantCulture), ":",
                    StringUtils.LinkText(contents));

                Instance._LogException(message);
            }
        }
        public static void LogExceptionFormat(string format, params object[] contents)
        {
            LogException(contents.Length == 0 ? format : string.Format(format, contents));
        }

        public bool IsPrintUIStopWatch;
        public bool IsPrintScneStopWatch;
        private readonly string _watchLogPath;
        private readonly List<string> _watchLogList;
        private readonly List<float> _playCombatFpsData;
        private readonly List<float> _palyComboatFpsTime;
        private readonly string _watchLogName;
        private readonly Stopwatch _stopwatch;
        public Hashtable _atlasObjList;
        private readonly Hashtable DrawCallList;
        private readonly Dictionary<StopWatchType, Stopwatch> _stopwatchDict;
        private readonly Dictionary<string, Stopwatch> _singleStepStopWatches;
        public static float _oldTime;

        [IFix.Core.IDTag(1)]
        public void StartWatch()
        {
            if (!IsPrintUIStopWatch && !IsPrintScneStopWatch)
                return;
            _stopwatch.Reset();
            _stopwatch.Start();
        }

        [IFix.Core.IDTag(0)]
        public void StartWatch(StopWatchType stopWatchType)
        {
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.UI)
                return;

            if (!IsPrintScneStopWatch)
            {
                if (stopWatchType == StopWatchType.PreloadScene ||
                    stopWatchType == StopWatchType.PreloadSceneSingleDetail)
                {
                    return;
                }
            }
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.Monitoring)
                return;

            Stopwatch sw;
            if (!_stopwatchDict.TryGetValue(stopWatchType, out sw))
            {
                return;
            }
            if (stopWatchType == StopWatchType.Monitoring)
                sw.Start();
            else
            {
                sw.Reset();
                sw.Start();
            }
        }
        public void StartSingleStepWatch(StopWatchType stopWatchType, string subType)
        {
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.UI)
                return;

            if (!IsPrintScneStopWatch)
            {
                if (stopWatchType == StopWatchType.PreloadScene ||
                    stopWatchType == StopWatchType.PreloadSceneSingleDetail)
                {
                    return;
                }
            }
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.Monitoring)
                return;

            string key = StringUtils.LinkText(stopWatchType.ToString(), subType);
            Stopwatch sw;
            if (!_singleStepStopWatches.TryGetValue(key, out sw))
            {
                sw = new Stopwatch();
                _singleStepStopWatches.Add(key, sw);
            }
            if (stopWatchType == StopWatchType.Monitoring)
                sw.Start();
            else
            {
                sw.Reset();
                sw.Start();
            }
        }

        [IFix.Core.IDTag(0)]
        public void StopWatch(StopWatchType stopWatchType)
        {
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.UI)
                return;
            if (!IsPrintScneStopWatch)
            {
                if (stopWatchType == StopWatchType.PreloadScene ||
                    stopWatchType == StopWatchType.PreloadSceneSingleDetail)
                {
                    return;
                }
            }

            Stopwatch sw;
            if (!_stopwatchDict.TryGetValue(stopWatchType, out sw))
            {
                return;
            }
            sw.Stop();
        }
        public void StopAllWatch()
        {

            foreach (var item in _stopwatchDict)
            {
                if (item.Value != null)
                {
                    item.Value.Stop();
                }
            }
        }

        [IFix.Core.IDTag(1)]
        public void StopWatch()
        {
            if (!IsPrintUIStopWatch && !IsPrintScneStopWatch)
                return;
            _stopwatch.Stop();
        }
        [IFix.Core.IDTag(1)]
        public void ResetWatch()
        {
            if (!IsPrintUIStopWatch && !IsPrintScneStopWatch)
                return;
            _stopwatch.Reset();
        }
        [IFix.Core.IDTag(1)]
        public void PrintWatch(string watchName)
        {
            if (!IsPrintUIStopWatch && !IsPrintScneStopWatch)
                return;
            LogWarning(watchName, "运行时间：", _stopwatch.ElapsedMilliseconds, "毫秒");
            _stopwatch.Reset();
            _stopwatch.Start();
        }


        [IFix.Core.IDTag(0)]
        public long PrintWatch(StopWatchType stopWatchType, string watchName)
        {
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.UI)
                return -1;
            if (!IsPrintScneStopWatch)
            {
                if (stopWatchType == StopWatchType.PreloadScene ||
                    stopWatchType == StopWatchType.PreloadSceneSingleDetail)
                {
                    return -1;
                }
            }

            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.Monitoring)
                return -1;

            Stopwatch sw;
            if (!_stopwatchDict.TryGetValue(stopWatchType, out sw))
            {
                return -1;
            }

            string linkedContent = string.Empty;
            var elapsedMilliseconds = sw.ElapsedMilliseconds;
            string message = StringUtils.LinkText("D/[StopWatchLog]:",
                DateTime.Now.ToString("dd HH:mm:ss fff", CultureInfo.InvariantCulture), ":",
                StringUtils.LinkText(linkedContent));

            switch (stopWatchType)
            {
                case StopWatchType.UI:
                case StopWatchType.PreloadScene:
                case StopWatchType.PreloadSceneSingleDetail:
                    {
                        linkedContent =
                            string.Format("{0}_类型,{1}运行时间：{2}毫秒", stopWatchType, watchName,
                                sw.ElapsedMilliseconds);
                        LogWarning(linkedContent);
                        sw.Reset();
                        sw.Start();
                        break;
                    }
                case StopWatchType.Monitoring:
                    {
                        linkedContent =
                             string.Format("{0}_类型,{1}运行时间：{2}毫秒", stopWatchType, watchName,
                                sw.ElapsedMilliseconds);
                        LogWarning(linkedContent);
                        break;
                    }
            }
            if (!string.IsNullOrEmpty(linkedContent))
            {
                _watchLogList.Add(message + linkedContent);
            }

            if (!(watchName.Contains("CreateUIView:") || watchName.Contains("GetUIInject:") ||
                watchName.Contains("instantiate:") || watchName.Contains("InitAfterShow:")))
                return elapsedMilliseconds;

            int flag = 0;
            string strEnumString = string.Empty;
            if (watchName.Contains("CreateUIView:"))
            {
                flag = 1;
                strEnumString = watchName.Replace("CreateUIView:", "");
            }
            if (watchName.Contains("GetUIInject:"))
            {
                flag = 2;
                strEnumString = watchName.Replace("GetUIInject:", "");
            }
            if (watchName.Contains("instantiate:"))
            {
                flag = 3;
                strEnumString = watchName.Replace("instantiate:", "");
            }

            if (watchName.Contains("InitAfterShow:"))
            {
                flag = 4;
                strEnumString = watchName.Replace("InitAfterShow:", "");
            }

            if (flag == 0)
                return elapsedMilliseconds;



            var enumResult = StringUtils.ToEnum(strEnumString, TypeUtils.GetEnumInvalid<UIDefine.Name>());
            KeyValuePair<Type, GameObject> prefab;        //暂时通过目标预制体来判断是否为目标界面
            if (!UIDefine.NameDefineDict.TryGetValue(enumResult, out prefab))
            {
                LogError(enumResult, "没有定义类型");
                return elapsedMilliseconds;
            }
            StopWatchPrefabPerReport _stopReport = null;
            if (_reports.TryGetValue(enumResult.ToString(), out _stopReport))
            {
                switch (flag)
                {
                    case 1:
                        _stopReport.CreateUIviewTime = elapsedMilliseconds;
                        break;
                    case 2:
                        _stopReport.UiInjectTime = elapsedMilliseconds;
                        break;
                    case 3:
                        _stopReport.InstiateTime = elapsedMilliseconds;
                        break;
                    case 4:
                        _stopReport.InitAfterShowTime = elapsedMilliseconds;
                        _stopReport.IsFull = true;
                        _lastUInameStr = enumResult.ToString();

                        break;
                }
            }
            else
            {
                _stopReport = new StopWatchPrefabPerReport { IsFull = false };
                switch (flag)
                {
                    case 1:
                        _stopReport.CreateUIviewTime = elapsedMilliseconds;
                        break;
                    case 2:
                        _stopReport.UiInjectTime = elapsedMilliseconds;
                        break;
                    case 3:
                        _stopReport.InstiateTime = elapsedMilliseconds;
                        break;
                    case 4:
                        _stopReport.InitAfterShowTime = elapsedMilliseconds;
                        break;
                }
                _reports.Add(enumResult.ToString(), _stopReport);
            }

            return elapsedMilliseconds;
        }
        public void PrintSingleStepWatch(StopWatchType stopWatchType, string subType)
        {
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.UI)
                return;

            if (!IsPrintScneStopWatch)
            {
                if (stopWatchType == StopWatchType.PreloadScene ||
                    stopWatchType == StopWatchType.PreloadSceneSingleDetail)
                {
                    return;
                }
            }
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.Monitoring)
                return;

            string key = StringUtils.LinkText(stopWatchType.ToString(), subType);
            Stopwatch sw;
            if (!_singleStepStopWatches.TryGetValue(key, out sw))
            {
                return;
            }
            LogWarning(subType, "运行时间：", sw.ElapsedMilliseconds, "毫秒");
            _singleStepStopWatches.Remove(key);
        }

        [IFix.Core.IDTag(0)]
        public void ResetWatch(StopWatchType stopWatchType)
        {
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.UI)
                return;

            if (!IsPrintScneStopWatch)
            {
                if (stopWatchType == StopWatchType.PreloadScene ||
                    stopWatchType == StopWatchType.PreloadSceneSingleDetail)
                {
                    return;
                }
            }
            if (!IsPrintUIStopWatch && stopWatchType == StopWatchType.Monitoring)
                return;
            Stopwatch sw;
            if (!_stopwatchDict.TryGetValue(stopWatchType, out sw))
            {
                return;
            }
            sw.Reset();
            sw.Stop();
        }
        public string[] GetLogZipFiles()
        {
            try
            {
                return !Directory.Exists(_logZipStorePath) ? null : Directory.GetFiles(_logZipStorePath);
            }
            catch (IOException e)
            {
                LogException(e);
            }
            return null;
        }
        public void DeleteLogZipFiles()
        {
            try
            {
                DirectoryDelete(_logZipStorePath);
            }
            catch (IOException e)
            {
                LogException(e);
            }
        }
        public IEnumerator CompressAllLogFiles()
        {
            var directoryPath = MoveLogDirectory();
            var filePath = MergeAllLogFileIntoOne(directoryPath);
            if (!File.Exists(filePath)) yield break;

            var destinationFile = Path.ChangeExtension(filePath, "log.lzma");

            if (string.IsNullOrEmpty(destinationFile)) yield break;

            yield return LZMAFile.CompressAsync(filePath, destinationFile, null);

            try
            {
                FileDelete  (filePath);
                FileMove    (destinationFile, Path.Combine (_logZipStorePath, Path.GetFileName(destinationFile)));
                DirectoryDelete (directoryPath);
                for (var i = 0; i < _logFileCount.Length; i++)
                {
                    _logFileCount[i] = 0;
                }
            }
            catch (IOException e)
            {
                LogException(e);
            }
        }

        private void _Log(object message)
        {
            if (!IsShowLog)
                return;
            Debug.Log(message);
            AddLogInConsole(LogType.Log, message);
        }

        private void _LogWarning(object message)
        {
            if (!IsShowLog)
                return;
            Debug.LogWarning(message);
            AddLogInConsole(LogType.Warning, message);
        }

        private void _LogError(object message)
        {
            if (!IsShowLog)
                return;
            Debug.LogError(message);
            AddLogInConsole(LogType.Error, message);
        }

        private void _LogException(string message)
        {
            if (!IsShowLog)
                return;
            Debug.LogException(new Exception(message));
            AddLogInConsole(LogType.Exception, message);
        }

        private void OutPutLog(string condition, string stackTrace, LogType type)
        {
            try
            {
                string time = DateTime.Now.ToString(CultureInfo.InvariantCulture);
                string content = string.Format("{0} [{1}] {2}\n{3}\n", time, type.ToString(), condition, stackTrace);
                switch (type)
                {
                    case LogType.Error:
                    case LogType.Assert:
                    case LogType.Warning:
                    case LogType.Log:
                    case LogType.Exception:
                        {
                            int index = (int)type;
                            DirectoryCreate(_logStorePath);
                            FileAppendText(_logFilePath[index], content);
                            FileInfo fileInfo = new FileInfo(_logFilePath[index]);
                            if (fileInfo.Length > 1024 * 1024)
                            {
                                FileMove(_logFilePath[index],
                                    Path.ChangeExtension(string.Format("{0}_{1}", Path.ChangeExtension(_logFilePath[index], null), _logFileCount[index]++), "log"));
                            }
                            break;
                        }
                }
            }
            catch (IOException e)
            {
                AddLogInConsole(LogType.Exception, e.ToString());
            }
        }

        private void AddLogInConsole(LogType type, object linkedContent)
        {
            if (_addLogInConsoleDelegate == null)
                return;
            ConsoleLogData logData;
            logData.Type = type;
            logData.ConsoleLog = linkedContent;
            _addLogInConsoleDelegate(logData);
        }

        private string MoveLogDirectory()
        {
            string destDirName = Path.Combine(Application.temporaryCachePath, Guid.NewGuid().ToString());
            DirectoryMove(_logStorePath, destDirName);
            return destDirName;
        }

        private string MergeAllLogFileIntoOne(string filePath)
        {
            if (!Directory.Exists(filePath))
                return string.Empty;
            string mergedFilePath = filePath + ".log";
            foreach (string logFilePath in Directory.GetFiles(filePath, "*.log"))
                File.AppendAllText(mergedFilePath, File.ReadAllText(logFilePath));
            return mergedFilePath;
        }

        private void DirectoryCreate(string dirName)
        {
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }
        }

        private void DirectoryMove(string sourceDirName, string destDirName)
        {
            if (!Directory.Exists(sourceDirName))
                return;
            DirectoryCopy(sourceDirName, destDirName);
            DirectoryDelete(sourceDirName);
        }

        private void DirectoryCopy(string sourceDirName, string destDirName)
        {
            if (!Directory.Exists(sourceDirName))
                return;
            DirectoryInfo dirInfo = new DirectoryInfo(sourceDirName);
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }
            foreach (FileInfo file in dirInfo.GetFiles())
            {
                string destFileName = Path.Combine(destDirName, file.Name);
                file.CopyTo(destFileName, false);
            }
        }

        private void DirectoryDelete(string dirName)
        {
            if (!Directory.Exists(dirName))
                return;
            foreach (FileInfo file in new DirectoryInfo(dirName).GetFiles())
            {
                file.Delete();
            }
            Directory.Delete(dirName);
        }

        private void FileMove(string sourceFileName, string destFileName)
        {
            if (!File.Exists(sourceFileName))
                return;
            if (File.Exists(destFileName))
            {
                FileDelete(destFileName);
            }
            string destDirName = Path.GetDirectoryName(destFileName);
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }
            object locker = GetLogLocker(sourceFileName);
            if (locker != null)
            {
                lock (locker)
                {
                    File.Move(sourceFileName, destFileName);
                }
            }
            else
            {
                File.Move(sourceFileName, destFileName);
            }
        }

        private void FileDelete(string fileName)
        {
            if (!File.Exists(fileName))
                return;
            object locker = GetLogLocker(fileName);
            if (locker != null)
            {
                lock (locker)
                {
                    File.Delete(fileName);
                }
            }
            else
            {
                File.Delete(fileName);
            }
        }

        private void FileAppendText(string fileName, string content)
        {
            object locker = GetLogLocker(fileName);
            if (locker != null)
            {
                lock (locker)
                {
                    File.AppendAllText(fileName, content);
                }
            }
            else
            {
                File.AppendAllText(fileName, content);
            }
        }

        private object GetLogLocker(string fileName)
        {
            object locker = null;
            if (!string.Equals(Path.GetDirectoryName(fileName), Path.GetDirectoryName(_logStorePath)))
                return null;
            string name = Path.GetFileName(fileName);
            if (_logFileLocker.TryGetValue(name, out locker))
                return locker;
            return null;
        }

        private FileStream GetTempFile()
        {
            string fileName = Path.ChangeExtension(DateTime.Now.ToString("yyyyMMddHHmmss"), ".log");
            fileName = Path.Combine(Application.temporaryCachePath, fileName);
            return new FileInfo(fileName).Create();
        }

        public void AddatlasObjList(GameObject item, UIDefine.Name name)
        {
            if (!IsPrintUIStopWatch && !IsPrintScneStopWatch)
                return;
            if (!_atlasObjList.ContainsKey(name.ToString()))
            {
                _atlasObjList.Add(name.ToString(), item.name);
                GetObjAtlas(item, name);
            }
        }

        public void GetObjAtlas(GameObject t, UIDefine.Name name)
        {
            GameObject go = t;
            Image[] images = go.GetComponentsInChildren<Image>();
            List<string> atlasNames = new List<string>();
            foreach (Image image in images)
            {
                if (image.sprite == null || string.IsNullOrEmpty(image.sprite.name))
                    continue;
                SpriteId spriteId = StringUtils.ToEnum(image.sprite.name, TypeUtils.GetEnumInvalid<SpriteId>());
                if (spriteId == TypeUtils.GetEnumInvalid<SpriteId>())
                    continue;
                var spriteData = ManagerMediator.DataManager.GetTableData<TableTemplateSprite>((int)spriteId);
                if (spriteData == null)
                {
                    LogError("找不到图集", spriteId);
                    continue;
                }
                string atlasName = spriteData.AtlasResourcePath.Split('/')[2];
                if (!atlasNames.Contains(atlasName))
                {
                    atlasNames.Add(atlasName);
                }
            }
            string atlasNameStr = string.Empty;
            foreach (string atlasName in atlasNames)
            {
                atlasNameStr = atlasNameStr + "+++" + atlasName;
            }
            string content = string.Concat("预设体名字:", go, "图集数量:", atlasNames.Count, "图集的名字:", atlasNameStr);
            _watchLogList.Add(content);
            KeyValuePair<Type, GameObject> prefab;
            if (!UIDefine.NameDefineDict.TryGetValue(name, out prefab))
            {
                LogError(name, "没有定义类型");
            }
            StopWatchPrefabPerReport report = null;
            if (_reports.TryGetValue(name.ToString(), out report))
            {
                report.AtliasNameList = atlasNames;
                report.AtlasCount = atlasNames.Count;
                report.GameObjectName = t.name;
            }
            else
            {
                report = new StopWatchPrefabPerReport
                {
                    GameObjectName = t.name,
                    AtliasNameList = atlasNames,
                    AtlasCount = atlasNames.Count
                };
                _reports.Add(name.ToString(), report);
            }
            LogWarning(content);
        }

        public void outPutStopWatchLog()
        {
            try
            {
                FileUtils.WriteAllLines(PathUtils.CombinePath(_watchLogPath, _watchLogName + ".txt"), _watchLogList.ToArray());
                LogError("watchLogPath == ", _watchLogPath);
            }
            catch (IOException e)
            {
                LogException(e);
            }
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine(StopWatchPrefabPerReport.GetFileHead());
                foreach (var item in _reports)
                {
                    builder.AppendLine(item.Value.GetFileContent());
                }
                FileUtils.WriteAllText(_watchLogPath + _watchLogName + ".csv", builder.ToString());
            }
            catch (IOException e)
            {
                LogException(e);
            }
            SaveFpsData();
        }

        public void outPutDrawCallLog()
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                string head = "预设体名字\tsetPassCalls\tTotal DrawCall\tBatch\tStatic Batch DC\tStatic Batch\tDynamicBatch DC\tDynamicBatch\tTri\tVer\tAnimationsCout";
                builder.AppendLine(head);
                foreach (DictionaryEntry entry in DrawCallList)
                {
                    builder.AppendLine((string)entry.Value);
                }
                FileUtils.WriteAllText(_watchLogPath + "DrawCallList.csv", builder.ToString());
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        public void SpriteCollectionAllData()
        {
            List<SpriteId> unusedSprites = new List<SpriteId>();
            int rowCount = ManagerMediator.DataManager.GetTableRowCount<TableTemplateSprite>();
            for (int i = 0; i < rowCount; i++)
            {
                SpriteId spriteId = StringUtils.ToEnum(ManagerMediator.DataManager.GetTableDataByLine<TableTemplateSprite>(i).SpriteName, TypeUtils.GetEnumInvalid<SpriteId>());
                if (spriteId != TypeUtils.GetEnumInvalid<SpriteId>())
                {
                    unusedSprites.Add(spriteId);
                }
            }
            Dictionary<string, List<string>> spritePrefabs = new Dictionary<string, List<string>>();
            List<string> prefabPaths = PathUtils.GetFilesInDirectory(PathUtils.GetFullPathFromResourcePath("Prefabs/UIs"), "*.prefab", true);
            if (prefabPaths == null || prefabPaths.Count <= 0)
            {
                LogError("一个预设都没找到");
                return;
            }
            foreach (string prefabPath in prefabPaths)
            {
                GameObject prefab = Resources.Load(PathUtils.GetPathWithoutExtension(PathUtils.GetResourcePathFromFullPath(prefabPath))) as GameObject;
                if (prefab == null)
                    continue;
                foreach (Image image in prefab.GetComponentsInChildren<Image>(true))
                {
                    if (image.sprite == null || string.IsNullOrEmpty(image.sprite.name))
                        continue;
                    SpriteId spriteId = StringUtils.ToEnum(image.sprite.name, TypeUtils.GetEnumInvalid<SpriteId>());
                    if (spriteId == TypeUtils.GetEnumInvalid<SpriteId>())
                        continue;
                    List<string> prefabNames = null;
                    if (spritePrefabs.TryGetValue(spriteId.ToString(), out prefabNames))
                    {
                        if (!prefabNames.Contains(prefab.name))
                        {
                            prefabNames.Add(prefab.name);
                        }
                    }
                    else
                    {
                        prefabNames = new List<string> { prefab.name };
                        spritePrefabs.Add(spriteId.ToString(), prefabNames);
                    }
                    if (unusedSprites.Contains(spriteId))
                    {
                        unusedSprites.Remove(spriteId);
                    }
                }
            }
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("所属图集\t图片名字\t预设体总数\t预设体名字\t");
            foreach (var item in spritePrefabs)
            {
                SpriteId spriteId = StringUtils.ToEnum(item.Key, TypeUtils.GetEnumInvalid<SpriteId>());
                var spriteData = ManagerMediator.DataManager.GetTableData<TableTemplateSprite>((int)spriteId);
                if (spriteData == null)
                {
                    LogError("找不到图集", spriteId);
                    continue;
                }
                string atlasName = spriteData.AtlasResourcePath.Split('/')[2];
                string line = string.Concat(atlasName, "\t", item.Key, "\t", item.Value.Count);
                foreach (string prefabName in item.Value)
                {
                    line = line + "\t" + prefabName;
                }
                builder.AppendLine(line);
            }
            FileUtils.WriteAllText(_watchLogPath + "SpriteName.csv", builder.ToString());
            builder = new StringBuilder();
            if (unusedSprites.Count > 0)
            {
                string line = unusedSprites.Count + "个尚未使用的图片\t";
                foreach (SpriteId spriteId in unusedSprites)
                {
                    line = line + "\n" + spriteId.ToString();
                }
                builder.AppendLine(line);
            }
            FileUtils.WriteAllText(_watchLogPath + "SpriteNotUse.csv", builder.ToString());
        }

        public void AddFPSData(float fps)
        {
            if (PlayCombatStatus)
            {
                _playCombatFpsData.Add(fps);
                _palyComboatFpsTime.Add(Time.time - _oldTime);
            }
        }

        public bool PlayCombatStatus
        {
            get { return _PlayCombatStatus; }
            set
            {
                _PlayCombatStatus = value;
                if (_PlayCombatStatus)
                {
                    _oldTime = Time.time;
                }
            }
        }

        public void SaveFpsData()
        {
            if (_playCombatFpsData.Count <= 0)
                return;
            StringBuilder builder = new StringBuilder();
            builder.Append("本帧时间\t帧率\n");
            for (int i = _playCombatFpsData.Count - 1; i > -1; i--)
            {
                builder.Append(string.Concat(_palyComboatFpsTime[i], "\t", _playCombatFpsData[i], "\n"));
            }
            FileUtils.WriteAllText(_watchLogPath + "playCombatFpsData.csv", builder.ToString());
        }

        public void AtlasCollectionAllData()
        {
            Dictionary<string, List<string>> atlasPrefabs = new Dictionary<string, List<string>>();
            List<string> prefabPaths = PathUtils.GetFilesInDirectory(PathUtils.GetFullPathFromResourcePath("Prefabs/UIs"), "*.prefab", true);
            if (prefabPaths == null || prefabPaths.Count <= 0)
            {
                LogError("一个预设都没找到");
                return;
            }
            foreach (string prefabPath in prefabPaths)
            {
                GameObject prefab = Resources.Load(PathUtils.GetPathWithoutExtension(PathUtils.GetResourcePathFromFullPath(prefabPath))) as GameObject;
                if (prefab == null)
                    continue;
                foreach (Image image in prefab.GetComponentsInChildren<Image>())
                {
                    if (image.sprite == null || string.IsNullOrEmpty(image.sprite.name))
                        continue;
                    SpriteId spriteId = StringUtils.ToEnum(image.sprite.name, TypeUtils.GetEnumInvalid<SpriteId>());
                    if (spriteId == TypeUtils.GetEnumInvalid<SpriteId>())
                        continue;
                    var spriteData = ManagerMediator.DataManager.GetTableData<TableTemplateSprite>((int)spriteId);
                    if (spriteData == null)
                    {
                        LogError("找不到图集", spriteId);
                        continue;
                    }
                    string atlasName = spriteData.AtlasResourcePath.Split('/')[2];
                    List<string> prefabNames = null;
                    if (atlasPrefabs.TryGetValue(atlasName, out prefabNames))
                    {
                        if (!prefabNames.Contains(prefab.name))
                        {
                            prefabNames.Add(prefab.name);
                        }
                    }
                    else
                    {
                        prefabNames = new List<string> { prefab.name };
                        atlasPrefabs.Add(atlasName, prefabNames);
                    }
                }
            }
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("图片名字\t预设体总数\t预设体名字\t");
            foreach (var item in atlasPrefabs)
            {
                string line = string.Concat(item.Key, "\t", item.Value.Count);
                foreach (string prefabName in item.Value)
                {
                    line = line + "\t" + prefabName;
                }
                builder.AppendLine(line);
            }
            FileUtils.WriteAllText(_watchLogPath + "AtlasName.csv", builder.ToString());
        }

        public delegate void AddLogInConsoleDelegate(ConsoleLogData logData);

        public struct ConsoleLogData
        {
            public LogType Type;
            public object ConsoleLog;
        }

        public enum StopWatchType
        {
            UI = 0,
            PreloadScene = 1,
            PreloadSceneSingleDetail = 2,
            Monitoring = 3,
            AssetBuildPipeLine = 4,
        }
    }
}
