// Stand-in for Unity 4.6's static services (not Unity's code): time, input fed by the host,
// application and device, PlayerPrefs in a file, Resources by registered path, and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
		/// <summary>
		/// Fixed at FrameTime and read-only; in Unity it can be set.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
		public static float time { get { return (float)Engine.time; } }
	}

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		internal static KeyCode? keyUp;
		internal static Touch? touch;

		public static bool GetKeyUp(KeyCode key) { return keyUp == key; }
		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
		/// <summary>
		/// The index is ignored and the single touch is returned; with no touch, reading Value
		/// throws.
		/// </summary>
		public static Touch GetTouch(int index) { return touch.Value; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string loadedLevelName { get { return Engine.LoadedLevel; } }

		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		/// <summary>
		/// Quit does not write PlayerPrefs to the file, unlike Unity, which saves them when the
		/// application quits; here only Save writes them.
		/// </summary>
		public static void Quit()
		{
			Engine.SendToAll("OnApplicationQuit");
			Engine.QuitRequested = true;
		}
	}

	/// <summary>No network here: the request never completes and reports no error.</summary>
	public class WWW
	{
		public readonly string url;
		public WWW(string url) { this.url = url; }
		public bool isDone { get { return false; } }
		public string error { get { return null; } }
		public void Dispose() { }
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
	}

	/// <summary>Keys kept in the file that PLAYERPREFS_FILE names (playerprefs.txt by default).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (var line in File.ReadAllLines(FilePath).Where(l => l.Contains('\t')))
							values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
				}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		static string Get(string key) { string value; return Values.TryGetValue(key, out value) ? value : null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(Get(key), out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { float v; return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void Save() { File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "\t" + kv.Value)); }
	}

	/// <summary>Assets that the host registered by path; a registered object is kept out of the scene.</summary>
	public static class Resources
	{
		internal static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

		public static void Register(string path, Object asset) { assets.Add(new KeyValuePair<string, Object>(path, Engine.Prefab(asset))); }

		static Object As(Object asset, Type type)
		{
			if (type.IsInstanceOfType(asset)) return asset;
			var go = asset as GameObject;
			return go != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
		}

		public static Object Load(string path) { return assets.Where(a => a.Key == path).Select(a => a.Value).FirstOrDefault(); }
		public static T Load<T>(string path) where T : Object { return (T)As(Load(path), typeof(T)); }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return assets.Where(a => a.Key.StartsWith(path + "/")).Select(a => (T)As(a.Value, typeof(T))).Where(a => a != null).ToArray();
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}
}
