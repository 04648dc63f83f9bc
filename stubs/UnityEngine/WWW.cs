// The Unity engine's stand-in: WWW and WWWForm, doing real HTTP (HttpClient) on a background task.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
        readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        /// <summary>Extra request headers (Content-Type is set by the form itself).</summary>
        public Dictionary<string, string> headers { get { return m_headers; } }
        public byte[] data { get { return Encoding.UTF8.GetBytes(Encode()); } }
        internal string Encode()
        {
            return string.Join("&", m_fields.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value)));
        }
    }

    /// <summary>A GET (no data) or POST request started at construction; isDone turns true when the answer is in.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient s_client = new HttpClient();
        readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
        volatile bool m_done;
        byte[] m_bytes = new byte[0];
        string m_error;

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, WithContentType(form.headers)) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Interlocked.Increment(ref EngineHost.s_requests);
            Task.Run(() => Fetch(url, postData, headers ?? new Dictionary<string, string>()));
        }
        static Dictionary<string, string> WithContentType(Dictionary<string, string> h)
        {
            var d = new Dictionary<string, string>(h);
            if (!d.Keys.Any(k => k.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))) d["Content-Type"] = "application/x-www-form-urlencoded";
            return d;
        }

        async Task Fetch(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address);
                if (postData != null) req.Content = new ByteArrayContent(postData);
                foreach (var kv in headers)
                    if (!req.Headers.TryAddWithoutValidation(kv.Key, kv.Value) && req.Content != null)
                    {
                        req.Content.Headers.Remove(kv.Key);
                        req.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                    }
                using (HttpResponseMessage resp = await s_client.SendAsync(req, m_cancel.Token).ConfigureAwait(false))
                {
                    m_bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!resp.IsSuccessStatusCode) m_error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (OperationCanceledException) { m_error = "Aborted"; }
            catch (Exception e) { m_error = e.InnerException != null ? e.InnerException.Message : e.Message; }
            finally { m_done = true; Interlocked.Decrement(ref EngineHost.s_requests); }
        }

        public bool isDone { get { return m_done; } }
        /// <summary>
        /// Progress jumps from 0 to 1 only when the whole answer is in; Unity's WWW also reports
        /// the download's progress in between.
        /// </summary>
        public float progress { get { return m_done ? 1f : 0f; } }
        public string error { get { return m_done ? m_error : null; } }
        public string text { get { return m_done ? Encoding.UTF8.GetString(m_bytes) : ""; } }
        public void Dispose() { if (!m_done) m_cancel.Cancel(); }

        public static string EscapeURL(string s) { return HttpUtility.UrlEncode(s, Encoding.UTF8); }
        public static string UnEscapeURL(string s) { return HttpUtility.UrlDecode(s, Encoding.UTF8); }
    }
}
