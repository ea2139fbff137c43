// Stand-in for Unity's WWW: a real HTTP GET through HttpClient; a coroutine that yields it waits until it is done.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient _client = new HttpClient();

        readonly Task _request;
        byte[] _bytes = new byte[0];
        string _error;

        public WWW(string url) { _request = Get(url); }

        async Task Get(string url)
        {
            try
            {
                var response = await _client.GetAsync(url);
                _bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
        }

        public bool isDone { get { return _request.IsCompleted; } }

        public string error { get { return _error; } }

        public string text { get { return Encoding.UTF8.GetString(_bytes); } }

        /// <summary>
        /// Holds the raw bytes undecoded, whereas Unity decodes them as an image.
        /// </summary>
        public Texture2D texture { get { return new Texture2D { _bytes = _bytes }; } }
    }
}
