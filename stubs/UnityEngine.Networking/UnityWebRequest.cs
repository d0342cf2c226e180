// Stand-in for Unity's UnityWebRequest family: requests handed on to UnityStandIn.Net, completion seen by polling isDone.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using UnityStandIn;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";

        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        private readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Task<NetResponse> m_Task;
        private NetResponse m_Response;
        private UnityWebRequestAsyncOperation m_Operation;

        public UnityWebRequest() : this(null, kHttpVerbGET) { }
        public UnityWebRequest(string url) : this(url, kHttpVerbGET) { }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method)
        {
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; }
        /// <summary>Seconds; 0 waits as long as the stand-in allows (100 s).</summary>
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }


        /// <summary>As Unity: the string is url-encoded and sent as application/x-www-form-urlencoded.</summary>
        public static UnityWebRequest Post(string uri, string postData)
        {
            var request = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(),
                new UploadHandlerRaw(Encoding.UTF8.GetBytes(Uri.EscapeDataString(postData ?? ""))));
            request.uploadHandler.contentType = "application/x-www-form-urlencoded";
            return request;
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var request = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data));
            foreach (var h in formData.headers) request.SetRequestHeader(h.Key, h.Value);
            return request;
        }

        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        }

        public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData ?? "")); }

        /// <summary>
        /// A header set after SendWebRequest is stored here but never sent, because the headers are
        /// copied at send time. Unity throws InvalidOperationException instead.
        /// </summary>
        public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request cannot be sent again");
            var headers = new Dictionary<string, string>(m_Headers);
            byte[] body = uploadHandler?.data;
            if (body != null && !headers.ContainsKey("Content-Type") && uploadHandler.contentType != null)
                headers["Content-Type"] = uploadHandler.contentType;
            m_Task = Net.Send(method ?? kHttpVerbGET, url, body, headers, timeout);
            m_Operation = new UnityWebRequestAsyncOperation(this);
            return m_Operation;
        }

        public bool isDone
        {
            get
            {
                if (m_Response == null && m_Task != null && m_Task.IsCompleted)
                {
                    m_Response = m_Task.Result;
                    downloadHandler?.Receive(m_Response.Data);
                }
                return m_Response != null;
            }
        }

        public string error { get { return isDone ? m_Response.Error : null; } }
        public bool isNetworkError { get { return isDone && m_Response.NetworkError; } }
        public bool isHttpError { get { return isDone && !m_Response.NetworkError && m_Response.Code >= 400; } }

        public Result result
        {
            get
            {
                if (!isDone) return Result.InProgress;
                // This stub never gives DataProcessingError. Unity reports that value when the
                // download handler fails to process the received data.
                return isNetworkError ? Result.ConnectionError : isHttpError ? Result.ProtocolError : Result.Success;
            }
        }

        public void Dispose()
        {
            downloadHandler?.Dispose();
            uploadHandler?.Dispose();
        }
    }

    /// <summary>The AsyncOperation SendWebRequest returns; done when its request is.</summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

        public UnityWebRequest webRequest { get; private set; }

        public override bool isDone
        {
            get
            {
                if (webRequest.isDone) SetDone();
                return webRequest.isDone;
            }
        }
    }

    public class DownloadHandler : IDisposable
    {
        private byte[] m_Data;

        internal virtual void Receive(byte[] bytes) { m_Data = bytes; }

        public byte[] data { get { return m_Data; } }
        public string text { get { return m_Data == null ? null : Encoding.UTF8.GetString(m_Data); } }
        public bool isDone { get { return m_Data != null; } }

        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public static string GetContent(UnityWebRequest www) { return www.downloadHandler?.text; }
    }

    /// <summary>Keeps the bytes; the texture is a blank one of the PNG's size (no image decoding).</summary>
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture() { }
        /// <summary>
        /// The readable flag is ignored here. In Unity it decides whether the texture's pixels stay
        /// readable from script.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }

        public Texture2D texture
        {
            get
            {
                var d = data;
                bool png = d != null && d.Length >= 24 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G';
                // Data that is not PNG, including JPEG, gives a 2×2 texture here. Unity decodes
                // both PNG and JPEG, so a JPEG download has its real size there.
                int w = png ? d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19] : 2;
                int h = png ? d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23] : 2;
                var tex = new Texture2D(w, h);
                tex.LoadImage(d);
                return tex;
            }
        }

        /// <summary>
        /// A null or non-texture download handler gives null here. Unity throws in those cases
        /// instead of returning null.
        /// </summary>
        public static Texture2D GetContent(UnityWebRequest www) { return (www.downloadHandler as DownloadHandlerTexture)?.texture; }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return GetTexture(uri, false); }

        public static UnityWebRequest GetTexture(string uri, bool nonReadable)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(!nonReadable), null);
        }
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }
}
