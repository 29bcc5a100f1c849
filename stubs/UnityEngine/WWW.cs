// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through HttpClient, finished as soon
// as it is made. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW
    {
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        /// <summary>
        /// Always true, because each constructor blocks until the response or file read is done;
        /// Unity's WWW loads in the background and reports false until then.
        /// </summary>
        public bool isDone { get { return true; } }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public WWW(string url) { Send(url, null); }

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            ByteArrayContent content = new ByteArrayContent(postData);
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url) { Content = content };
            foreach (DictionaryEntry h in headers)
                if (!request.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value))
                    content.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
            Send(url, request);
        }

        public WWW(string url, WWWForm form)
        {
            Send(url, new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) });
        }

        void Send(string url, HttpRequestMessage request)
        {
            try
            {
                if (request == null && url.StartsWith("file://"))
                {
                    bytes = File.ReadAllBytes(url.Substring("file://".Length));
                    return;
                }
                using (HttpResponseMessage response = client.Send(request ?? new HttpRequestMessage(HttpMethod.Get, url)))
                {
                    bytes = response.Content.ReadAsByteArrayAsync().Result;
                    foreach (var h in response.Headers.Concat(response.Content.Headers))
                        responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>A PNG gives its size from its header; other bytes give a blank texture.</summary>
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D();
                if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
                {
                    t.w = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                    t.h = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
                }
                return t;
            }
        }

        /// <summary>The request is done in the constructor, so there is nothing to release.</summary>
        public void Dispose() { }
    }
}
