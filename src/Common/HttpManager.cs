/*
 * Runs two coroutine jobs on a shared coroutine host. One compresses the log files and posts the
 * last few zipped logs to the log upload URL; the other fetches a URL's text and hands it to a
 * callback. Each public method only starts its coroutine and returns. Each private wrapper lets an
 * IFix patch replace the iterator and otherwise returns the inner iterator that does the work. A
 * zip file is deleted only after its request finishes without error, so failed uploads stay on
 * disk for a later call.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using com.bribevex.SDK;
using DataPacker;
using IFix;
using UnityEngine;
using UnityEngine.Networking;

namespace com.bribevex.Common
{
    public class HttpManager
    {
        /// <summary>
        /// Caps how many zip files one upload pass sends.
        /// </summary>
        private const int UploadLogMaxNum = 5;

        public void UploadLogFiles()
        {
            if (IFix.WrappersManagerImpl.IsPatched(712))
            {
                IFix.WrappersManagerImpl.GetPatch(712).__Gen_Wrap_1(this);
                return;
            }
            ContextEntranceUtils.StaticStartCoroutine(WWWUpload());
        }

        private IEnumerator WWWUpload()
        {
            if (IFix.WrappersManagerImpl.IsPatched(2814))
            {
                return ((IEnumerator) IFix.WrappersManagerImpl.GetPatch(2814).__Gen_Wrap_123(this));
            }
            return WWWUploadInner();
        }

        private IEnumerator WWWUploadInner()
        {
            // Waits for compression first, so GetLogZipFiles sees the archives that step produces.
            yield return Singleton<LogManager>.Instance.CompressAllLogFiles();
            var logFilePaths = Singleton<LogManager>.Instance.GetLogZipFiles();
            if (logFilePaths == null)
            {
                LogManager.LogError("UploadLogFiles is null");
                yield break;
            }

            var url = PathUtils.LogUploadUrl;
            // Walks backwards from the last path and stops after UploadLogMaxNum entries. With 8
            // paths it sends indices 7 down to 3; with 3 paths it sends indices 2 down to 0.
            for (int i = logFilePaths.Length - 1; i >= 0 && i >= logFilePaths.Length - UploadLogMaxNum; --i)
            {
                var logFilePath = logFilePaths[i];
                if (logFilePath == null)
                {
                    LogManager.LogError("UploadLogFiles is null");
                    continue;
                }

                LogManager.Log("Start to UploadLogFiles ", logFilePath, ", size:", logFilePath.Length);
                if (!File.Exists(logFilePath))
                {
                    LogManager.LogError("Failed to CompressAllLogFiles " + logFilePath);
                    continue;
                }

                var file = FileUtils.ReadAllBytes(logFilePath);
                LogManager.Log(logFilePath, ", size is :", file.Length);
                var form = new WWWForm();
                // Each form carries the device platform, app version, device id and last account
                // name alongside the file bytes.
                form.AddField("platform", PlatformDevice.Instance.Platform);
                form.AddField("version", Version.GetAndroidAppVersion());
                form.AddField("udid", PlatformDevice.Instance.Udid);
                form.AddField("user", ManagerMediator.GameRecord.System.LastAccount);
                form.AddBinaryData("file", file.ToArray(), Path.GetFileName(logFilePath), "lzma");
                var www = new UnityEngine.WWW(url, form);
                // Polls once per frame until the request finishes.
                while (!www.isDone)
                    yield return null;

                // Only a successful upload deletes the local zip; after a failure the file stays
                // for the next pass.
                if (www.error != null)
                    LogManager.LogError("Failed to upload file[" + logFilePath + "] from [" + url + " because " + www.error);
                else if (File.Exists(logFilePath))
                    File.Delete(logFilePath);
                www.Dispose();
            }
        }

        public void DownloadFile(string remoteConfigUrl, Action<string> action)
        {
            if (IFix.WrappersManagerImpl.IsPatched(1626))
            {
                IFix.WrappersManagerImpl.GetPatch(1626).__Gen_Wrap_2(this, remoteConfigUrl, action);
                return;
            }
            ContextEntranceUtils.StaticStartCoroutine(WWWDownload(remoteConfigUrl, action));
        }

        private IEnumerator WWWDownload(string remoteConfigUrl, Action<string> action)
        {
            if (IFix.WrappersManagerImpl.IsPatched(1627))
            {
                return ((IEnumerator) IFix.WrappersManagerImpl.GetPatch(1627).__Gen_Wrap_136(this, remoteConfigUrl, action));
            }
            return WWWDownloadInner(remoteConfigUrl, action);
        }

        private IEnumerator WWWDownloadInner(string remoteConfigUrl, Action<string> action)
        {
            WWW www = new WWW(remoteConfigUrl);
            // Yielding the WWW suspends the coroutine until the download completes.
            yield return www;
            // A request error or an empty body ends the coroutine without calling action, so the
            // caller gets no callback on failure.
            if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
            {
                LogManager.LogError(www.error);
                www.Dispose();
                yield break;
            }

            // An exception thrown by action is logged instead of propagated, so the WWW below is
            // still disposed.
            try
            {
                action?.Invoke(www.text);
            }
            catch (Exception e)
            {
                LogManager.LogError(e);
            }
            www.Dispose();
        }
    }
}
