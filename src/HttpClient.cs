using System;
using System.Threading;

/// <summary>
/// Blocking HTTP GET for the data update. The setting GAME_SERVER_HOST, when set, replaces the host.
/// </summary>
public class HttpClient
{
    /// <summary>
    /// Returns the body of a 2xx reply, or null when all tries fail.
    /// </summary>
    public static byte[] get(string host, int port, string path, int tries)
    {
        string h = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
        if (!string.IsNullOrEmpty(h)) host = h;
        string url = "http://" + host + ":" + port + (path.StartsWith("/") ? "" : "/") + path;
        for (int i = 0; i < Math.Max(tries, 1); i++)
        {
            try
            {
                using (var c = new System.Net.Http.HttpClient())
                {
                    c.Timeout = TimeSpan.FromSeconds(10);
                    using (var r = c.GetAsync(url).GetAwaiter().GetResult())
                    {
                        if (r.IsSuccessStatusCode)
                            return r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        return null;
    }
}
