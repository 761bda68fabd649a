using System;

namespace Toolkit
{
    public class HttpEx
    {
        /// <summary>
        /// HTTP POST of body; returns the reply body, or null on failure. The setting
        /// GAME_SERVER_HOST, when set, replaces the host.
        /// </summary>
        public static byte[] post2(string host, int port, string path, byte[] body)
        {
            string h = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
            if (!string.IsNullOrEmpty(h)) host = h;
            string url = "http://" + host + ":" + port + (path.StartsWith("/") ? "" : "/") + path;
            try
            {
                using (var c = new System.Net.Http.HttpClient())
                {
                    c.Timeout = TimeSpan.FromSeconds(10);
                    using (var r = c.PostAsync(url, new System.Net.Http.ByteArrayContent(body)).GetAwaiter().GetResult())
                    {
                        if (r.IsSuccessStatusCode)
                            return r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
