// Stands in for the game's update host: the HTTP server, port 80, that the client asks for its
// config data (`/10004/version`, `/10004/NAME.pb`), the client version (`/appVersion`) and the
// notice (`/notification.txt`). It answers GET with the files of one folder (GAME_UPDATE_DIR, else
// the `update` folder shipped beside this program); a table the folder lacks comes from
// Assets/StreamingAssets/pbs. Anything else is 404.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace GameServer
{
    public static class UpdateHost
    {
        /// <summary>The folder whose files are served.</summary>
        public static string Folder = Environment.GetEnvironmentVariable("GAME_UPDATE_DIR") ?? Path.Combine(AppContext.BaseDirectory, "update");

        /// <summary>Listens on GAME_SERVER_HOST (else 127.0.0.1), port 80, on a background thread.</summary>
        public static void Start()
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + (Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "127.0.0.1") + ":80/");
            listener.Start();
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c = listener.GetContext();
                    string file = Find(c.Request.Url.AbsolutePath.TrimStart('/'));
                    c.Response.StatusCode = file == null ? 404 : 200;
                    if (file != null)
                    {
                        byte[] body = File.ReadAllBytes(file);
                        c.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    c.Response.Close();
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        static string Find(string path)
        {
            if (path.Length == 0 || path.Contains("..")) return null;
            string file = Path.Combine(Folder, path);
            if (File.Exists(file)) return file;
            string pbs = Tables.FindDir();
            file = pbs == null ? null : Path.Combine(pbs, Path.GetFileName(path));
            return path.EndsWith(".pb") && File.Exists(file) ? file : null;
        }
    }
}
