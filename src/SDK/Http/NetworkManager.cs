/*
 * Sends a request body as an HTTP POST and buffers the reply as a Message whose Type is the
 * request's action. Each reader has its own buffer: a reply goes to the reader of the page it was
 * sent to (the red packet pages to RedPacketManager, the red coin pages to NewerRedCoinMessage),
 * and a reader is told apart by the file it reads from. A failed or timed-out request runs
 * errorHandlerAction on the main thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.Networking;

namespace com.bribevex.SDK.Http
{
    public static class NetworkManager
    {
        /// <summary>
        /// 请求页面 -> 读取其回复的类
        /// </summary>
        private static readonly Dictionary<string, string> _pageReaders = new Dictionary<string, string>
        {
            { "redPack.htm", "RedPacketManager" },
            { "commonTool.htm", "RedPacketManager" },
            { "platform.htm", "NewerRedCoinMessage" },
            { "junior.htm", "NewerRedCoinMessage" },
        };

        /// <summary>
        /// 读取者 -> 回复队列；没有读取者的页面的回复放在空名队列，谁都可以读
        /// </summary>
        private static readonly Dictionary<string, Queue<Message>> _bufferedMessages = new Dictionary<string, Queue<Message>>();

        private static bool _isInit;

        public static Action errorHandlerAction;

        public static void Init()
        {
            if (_isInit) return;

            _isInit = true;
            LogManager.Log("NetworkManager init on ", UnityMainThreadDispatcher.Instance.name);
        }

        /// <summary>
        /// POST发送，回复进入读取者的队列
        /// </summary>
        public static void SendMessage(string url, string type, byte[] body, int timeoutMs)
        {
            Init();
            UnityMainThreadDispatcher.Instance.StartCoroutine(Post(url, type, body, timeoutMs, GetQueue(GetReader(url))));
        }

        public static bool HasBufferedMessage([CallerFilePath] string readerFile = "")
        {
            return GetQueue(Path.GetFileNameWithoutExtension(readerFile)).Count > 0 || GetQueue(string.Empty).Count > 0;
        }

        /// <summary>
        /// 先进先出；没有时返回null
        /// </summary>
        public static Message GetBufferedMessage([CallerFilePath] string readerFile = "")
        {
            var queue = GetQueue(Path.GetFileNameWithoutExtension(readerFile));
            if (queue.Count > 0) return queue.Dequeue();

            queue = GetQueue(string.Empty);
            return queue.Count > 0 ? queue.Dequeue() : null;
        }

        public static string GetUDID()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        private static string GetReader(string url)
        {
            var page = url;
            var queryIndex = page.IndexOf('?');
            if (queryIndex >= 0) page = page.Substring(0, queryIndex);
            page = page.Substring(page.LastIndexOf('/') + 1);

            string reader;
            return _pageReaders.TryGetValue(page, out reader) ? reader : string.Empty;
        }

        private static Queue<Message> GetQueue(string reader)
        {
            Queue<Message> queue;
            if (!_bufferedMessages.TryGetValue(reader, out queue))
            {
                queue = new Queue<Message>();
                _bufferedMessages.Add(reader, queue);
            }

            return queue;
        }

        private static IEnumerator Post(string url, string type, byte[] body, int timeoutMs, Queue<Message> queue)
        {
            using (var request = new UnityWebRequest(url, "POST"))
            {
                request.uploadHandler = new UploadHandlerRaw(body);
                request.downloadHandler = new DownloadHandlerBuffer();
                request.SetRequestHeader("Content-Type", "application/json");
                request.timeout = Math.Max(1, (timeoutMs + 999) / 1000);

                yield return request.SendWebRequest();

                if (request.isNetworkError || request.isHttpError)
                {
                    LogManager.LogError("[NetworkManager]", type, " ", request.error);
                    errorHandlerAction?.Invoke();
                    yield break;
                }

                queue.Enqueue(new Message { Type = type, Payload = request.downloadHandler.data ?? new byte[0] });
            }
        }
    }
}
