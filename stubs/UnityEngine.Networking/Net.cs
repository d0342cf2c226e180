// Stand-in for the phone's network stack under WWW / UnityWebRequest: one HttpClient, host names mapped to loopback.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityStandIn
{
    /// <summary>What came back for one request (filled on a worker thread; read once the task is complete).</summary>
    public sealed class NetResponse
    {
        public long Code;
        public byte[] Data = new byte[0];
        public string Error;
        public bool NetworkError;
    }

    /// <summary>Sends the game's web requests. Only loopback and the host names in Settings.HostMap are ever called;
    /// any other host (a fixed IP address above all) fails at once as an unreachable host would.</summary>
    public static class Net
    {
        private static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { UseProxy = false, AllowAutoRedirect = true })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };
        private static int s_Pending;

        /// <summary>Web requests started and not yet complete (WWW and UnityWebRequest); the host waits on it between frames.</summary>
        public static int Pending { get { return Volatile.Read(ref s_Pending); } }

        /// <summary>The URL actually called for <paramref name="url"/>, or null when the host may not be called.</summary>
        public static Uri Resolve(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || (uri.Scheme != "http" && uri.Scheme != "https")) return null;
            if (Settings.HostMap.TryGetValue(uri.Host, out var target))
                return new Uri("http://" + target + uri.PathAndQuery);
            return uri.IsLoopback ? uri : null;
        }

        /// <summary>Starts one request; the task never faults.</summary>
        public static Task<NetResponse> Send(string method, string url, byte[] body, IDictionary<string, string> headers, int timeoutSeconds)
        {
            var uri = Resolve(url);
            if (uri == null)
                return Task.FromResult(new NetResponse { Error = "Cannot resolve destination host", NetworkError = true });
            Interlocked.Increment(ref s_Pending);
            return Run(method, uri, url, body, headers, timeoutSeconds);
        }

        private static async Task<NetResponse> Run(string method, Uri uri, string original, byte[] body, IDictionary<string, string> headers, int timeoutSeconds)
        {
            var result = new NetResponse();
            try
            {
                using (var cts = new CancellationTokenSource(timeoutSeconds > 0 ? TimeSpan.FromSeconds(timeoutSeconds) : TimeSpan.FromSeconds(100)))
                using (var request = new HttpRequestMessage(new HttpMethod(method), uri))
                {
                    string contentType = null;
                    request.Headers.TryAddWithoutValidation("X-Original-Host", new Uri(original).Authority);
                    if (headers != null)
                        foreach (var h in headers)
                        {
                            if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
                            else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    if (body != null)
                    {
                        request.Content = new ByteArrayContent(body);
                        if (contentType != null) request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    using (var response = await s_Client.SendAsync(request, cts.Token).ConfigureAwait(false))
                    {
                        result.Code = (long)response.StatusCode;
                        result.Data = await response.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
                        if (result.Code >= 400) result.Error = "HTTP/1.1 " + result.Code + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                result.Error = "Request timeout";
                result.NetworkError = true;
            }
            catch (Exception e)
            {
                result.Error = e is HttpRequestException ? "Cannot connect to destination host" : e.Message;
                result.NetworkError = true;
            }
            finally
            {
                Interlocked.Decrement(ref s_Pending);
            }
            return result;
        }
    }
}
