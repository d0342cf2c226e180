// Stand-in for Unity's WWW and WWWForm: a download the frame loop sees finish through isDone (handed on to UnityStandIn.Net).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using UnityStandIn;

namespace UnityEngine
{
    /// <summary>GET (or POST with a form) started at construction; a yield instruction that waits until done.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly Task<NetResponse> m_Task;
        private NetResponse m_Response;

        public WWW(string url)
        {
            this.url = url;
            m_Task = Net.Send("GET", url, null, null, 0);
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            m_Task = Net.Send("POST", url, form.data, form.headers, 0);
        }

        public string url { get; private set; }

        public bool isDone
        {
            get
            {
                if (m_Response == null && m_Task.IsCompleted) m_Response = m_Task.Result;
                return m_Response != null;
            }
        }

        public override bool keepWaiting { get { return !isDone; } }

        /// <summary>null on success; the failure text otherwise (also for HTTP error codes, as Unity's WWW does).</summary>
        public string error { get { return isDone ? m_Response.Error : null; } }

        public byte[] bytes { get { return isDone ? m_Response.Data : new byte[0]; } }

        public string text
        {
            get
            {
                if (!isDone) return "";
                var data = m_Response.Data;
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                // The text is always read as UTF-8 with any byte-order mark dropped. Unity's WWW
                // takes the charset from the response's Content-Type header when one is given.
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        public void Dispose() { }
    }

    /// <summary>Form fields and files; sent as multipart/form-data when a file is added, else url-encoded.</summary>
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        private readonly List<(string name, byte[] data, string fileName, string mimeType)> m_Files = new List<(string, byte[], string, string)>();
        private readonly string m_Boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            m_Files.Add((fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        public Dictionary<string, string> headers
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "Content-Type", m_Files.Count > 0 ? "multipart/form-data; boundary=" + m_Boundary : "application/x-www-form-urlencoded" }
                };
            }
        }

        public byte[] data
        {
            get
            {
                if (m_Files.Count == 0)
                {
                    var parts = new List<string>();
                    foreach (var f in m_Fields) parts.Add(Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value));
                    return Encoding.UTF8.GetBytes(string.Join("&", parts));
                }
                using (var ms = new MemoryStream())
                {
                    void Write(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
                    foreach (var f in m_Fields)
                        Write("--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
                    foreach (var f in m_Files)
                    {
                        Write("--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"; filename=\"" + f.fileName +
                              "\"\r\nContent-Type: " + f.mimeType + "\r\n\r\n");
                        ms.Write(f.data, 0, f.data.Length);
                        Write("\r\n");
                    }
                    Write("--" + m_Boundary + "--\r\n");
                    return ms.ToArray();
                }
            }
        }
    }
}
