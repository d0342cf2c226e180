/*
 * Reads text assets from Resources as bytes, as a MemoryStream or as a UTF-8 string, with each
 * layer built on the one below: LoadToString calls LoadToMemory, which calls LoadToBytes. Paths
 * are stripped of their extension before loading, so callers can pass file names with one. The
 * async versions chain callbacks in the same way and report results only through the callback,
 * which may be null.
 */
using System.Collections;
using System.IO;
using System.Text;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.shell
{
    public class RTextAssetLoader
    {
        public static byte[] LoadToBytes(string resourcePath)
        {
            var cardAssets = Resources.Load<TextAsset>(PathUtils.GetPathWithoutExtension(resourcePath));
            // A missing asset returns null and logs, and each outer layer logs again, so one
            // failed LoadToString writes three error lines.
            if (null == cardAssets)
            {
                LogManager.LogError("file[" + resourcePath + "] fail to LoadToBytes");
                return null;
            }

            return cardAssets.bytes;
        }

        public static MemoryStream LoadToMemory(string resourcePath)
        {
            var bytes = LoadToBytes(resourcePath);
            if (null == bytes)
            {
                LogManager.LogError("file[" + resourcePath + "] fail to LoadToMemory");
                return null;
            }

            return new MemoryStream(bytes);
        }

        public static string LoadToString(string resourcePath)
        {
            var memroyStream = LoadToMemory(resourcePath);
            if (null == memroyStream)
            {
                LogManager.LogError("file[" + resourcePath + "] fail to LoadToString");
                return null;
            }

            return Encoding.UTF8.GetString(memroyStream.ToArray());
        }

        public static IEnumerator LoadToBytesAsync(string resourcePath, System.Action<byte[]> callback = null)
        {
            var request = Resources.LoadAsync<TextAsset>(PathUtils.GetPathWithoutExtension(resourcePath));
            yield return new WaitUntil(() => request.isDone);
            // No error is logged at this level; a missing asset reaches the callback as null and
            // the wrappers log it.
            if (null != callback)
                callback(null != request.asset ? ((TextAsset) request.asset).bytes : null);
        }

        public static IEnumerator LoadToMemoryAsync(string resourcePath, System.Action<MemoryStream> callback = null)
        {
            System.Action<byte[]> bytesCallback = null;
            if (null != callback)
            {
                bytesCallback = obj =>
                {
                    if (null == obj)
                    {
                        LogManager.LogError("file[" + resourcePath + "] fail to LoadToMemory");
                        callback.Invoke(null);
                        return;
                    }

                    callback(new MemoryStream(obj));
                };
            }

            // With no callback, bytesCallback stays null and the load still runs, but its result
            // is not used.
            yield return LoadToBytesAsync(resourcePath, bytesCallback);
        }

        public static IEnumerator LoadToStringAsync(string resourcePath, System.Action<string> callback = null)
        {
            System.Action<MemoryStream> memroyStreamCallback = null;
            if (null != callback)
            {
                memroyStreamCallback = obj =>
                {
                    if (null == obj)
                    {
                        LogManager.LogError("file[" + resourcePath + "] fail to LoadToString");
                        // On failure the async string loader passes string.Empty, while
                        // LoadToString returns null.
                        callback(string.Empty);
                        return;
                    }

                    callback(Encoding.UTF8.GetString(obj.ToArray()));
                };
            }

            yield return LoadToMemoryAsync(resourcePath, memroyStreamCallback);
        }
    }
}
