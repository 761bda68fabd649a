// Stands in for the Unity 4 engine (UnityEngine): Debug, Time, Application, Screen, Input, PlayerPrefs,
// Resources, WWW, Physics, the yield instructions, enums and attributes, run headless.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace UnityEngine
{
	// Printed to standard output; errors and warnings carry a prefix.
	public static class Debug
	{
		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("WARNING: ", message); }
		public static void LogWarning(object message, Object context) { Write("WARNING: ", message); }
		public static void LogError(object message) { Write("ERROR: ", message); }
		public static void LogError(object message, Object context) { Write("ERROR: ", message); }
		public static void LogException(Exception e) { Write("ERROR: ", e); }
		public static void LogException(Exception e, Object context) { Write("ERROR: ", e); }
		static void Write(string prefix, object message)
		{
			Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}
	}

	// The engine's frame clock: Engine.Frame advances it.
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return time; } }
		public static float timeSinceLevelLoad { get { return time; } }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	// The stand-in plays a standalone player (not the editor, whose shortcuts skip the channel's
	// billing). Paths: see streamingAssetsPath and persistentDataPath.
	public static class Application
	{
		static string streaming, persistent;

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static int targetFrameRate = -1;
		public static bool runInBackground;

		// <repo>/Assets/StreamingAssets: env GAME_ASSETS_PATH, else the first folder holding
		// Assets/StreamingAssets walking up from the current directory, then from the program's folder.
		public static string streamingAssetsPath
		{
			get
			{
				if (streaming != null) return streaming;
				string env = Environment.GetEnvironmentVariable("GAME_ASSETS_PATH");
				if (!string.IsNullOrEmpty(env)) return streaming = env.TrimEnd('/', '\\');
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					{
						string p = Path.Combine(d.FullName, "Assets", "StreamingAssets");
						if (Directory.Exists(p)) return streaming = p;
					}
				return streaming = Path.Combine(Directory.GetCurrentDirectory(), "Assets", "StreamingAssets");
			}
		}
		public static string dataPath { get { return Path.GetDirectoryName(streamingAssetsPath); } }
		// env GAME_PERSISTENT_PATH, else a folder under the system temp dir.
		public static string persistentDataPath
		{
			get
			{
				if (persistent != null) return persistent;
				string env = Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH");
				string p = !string.IsNullOrEmpty(env) ? env.TrimEnd('/', '\\') : Path.Combine(Path.GetTempPath(), "game-client-data");
				Directory.CreateDirectory(p);
				return persistent = p;
			}
		}
		public static string temporaryCachePath { get { return persistentDataPath; } }
		internal static void ResetPaths() { streaming = null; persistent = null; }

		// No browser headless: the address is only logged.
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static float dpi { get { return 160f; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Delete = 127,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, End = 279,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Menu = 319
	}

	// No keyboard, mouse or touches headless: the host delivers input as messages instead.
	public static class Input
	{
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }
		public static float GetAxis(string axisName) { return 0f; }
		public static string inputString { get { return ""; } }
	}

	public sealed class SystemInfo
	{
		public static string deviceModel { get { return "Headless"; } }
		public static string deviceName { get { return "headless"; } }
		public static string deviceUniqueIdentifier { get { return "headless-device-0001"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public sealed class iPhoneSettings
	{
		public static bool screenCanDarken;
	}

	// In memory only; Engine.Reset forgets them.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { }
	}

	// Loads from the prefab builders registered with Engine.RegisterPrefab. A GameObject path nobody
	// registered gives null; an AudioClip gives a blank clip, a TextAsset a blank text.
	public class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			GameObject go = Engine.LoadPrefab(path);
			if (go != null)
			{
				if (systemTypeInstance.IsInstanceOfType(go)) return go;
				if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
				return null;
			}
			if (systemTypeInstance == typeof(AudioClip)) return new AudioClip { name = path };
			if (systemTypeInstance == typeof(TextAsset)) return new TextAsset { name = path };
			return null;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	// Stands on the map plane z = 0: the hit point is the ray's origin with z = 0 (no colliders are
	// tested; the hit carries no collider). Always reports a hit.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			// The ground: the plane y = 0 for a ray that crosses it, else the plane z = 0.
			Vector3 o = ray.origin, d = ray.direction;
			if (Mathf.Abs(d.y) > 1e-6f)
			{
				float t = -o.y / d.y;
				hitInfo.point = new Vector3(o.x + d.x * t, 0f, o.z + d.z * t);
				hitInfo.distance = Mathf.Abs(t);
				hitInfo.normal = Vector3.up;
				return true;
			}
			hitInfo.point = new Vector3(o.x, o.y, 0f);
			hitInfo.distance = Mathf.Abs(o.z);
			hitInfo.normal = Vector3.back;
			return true;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	// Fetches file:// and http:// addresses on a pool thread. A failure sets `error` (never throws).
	// When GAME_SERVER_HOST is set, http(s) requests go to that host instead of the one in the url,
	// so no run reaches an outside address.
	public sealed class WWW : IDisposable
	{
		static readonly System.Net.Http.HttpClient http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly string address;
		volatile bool done;
		byte[] data;
		string err;

		public WWW(string url)
		{
			address = url;
			Task.Run(() => Fetch());
		}

		void Fetch()
		{
			try
			{
				Uri uri = address.Contains("://") ? new Uri(address, UriKind.Absolute) : null;
				if (uri == null) data = File.ReadAllBytes(address);
				else if (uri.IsFile) data = File.ReadAllBytes(uri.LocalPath);
				else
				{
					string host = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
					if (!string.IsNullOrEmpty(host)) uri = new UriBuilder(uri) { Host = host }.Uri;
					using (var resp = http.GetAsync(uri).GetAwaiter().GetResult())
					{
						if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
						else data = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					}
				}
			}
			catch (Exception e)
			{
				err = e.GetBaseException().Message;
			}
			done = true;
		}

		public string url { get { return address; } }
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done && data != null ? data : new byte[0]; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		public void Dispose() { }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
