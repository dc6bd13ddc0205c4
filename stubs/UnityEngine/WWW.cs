// Stand-in for the Unity engine's WWW: a real HTTP GET or POST, finished in the constructor.
// Setting: the environment variable GAME_SERVER (e.g. http://127.0.0.1:5080). Each URL's scheme and host are
// replaced by it, so the game's fixed content addresses reach the game server stand-in on this machine.
// No other address is used: without it, or with the device offline, the request fails as with no network.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        public string error;
        public string text = string.Empty;
        public Texture texture;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, byte[] postData)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server) || Application.internetReachability == NetworkReachability.NotReachable)
            {
                error = "Cannot resolve destination host";
                return;
            }
            var uri = new Uri(url);
            try
            {
                string target = server.TrimEnd('/') + uri.PathAndQuery;
                var response = postData == null ? client.GetAsync(target).Result
                    : client.PostAsync(target, new ByteArrayContent(postData)).Result;
                text = response.Content.ReadAsStringAsync().Result;
                if (response.IsSuccessStatusCode) texture = new Texture { name = Path.GetFileName(uri.AbsolutePath) };
                else error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }
}
