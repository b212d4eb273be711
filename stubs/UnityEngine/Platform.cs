// Stand-in for Unity's player services: Application, Time, Input, Screen, Debug, PlayerPrefs, Resources, enums and yield types (Unity is not rebuilt here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
/// <summary>
/// Player services give fixed values, console output and files in local folders, with key state and
/// pending scene loads held by Engine.
/// </summary>
public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
public enum Space { World, Self }
public enum ForceMode2D { Force, Impulse }
public enum KeyCode {
	None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
	Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
	A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
	UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323, Mouse1, Mouse2
}
[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { internal Type t; public RequireComponent(Type t) { this.t = t; } }

public class YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
public sealed class Coroutine : YieldInstruction {
	internal MonoBehaviour behaviour;
	internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
	internal object waitingFor;
	internal float until;
	internal int frame;
	internal bool done;
	internal string method;
}
public class AsyncOperation : YieldInstruction {
	public bool isDone { get; internal set; }
	public float progress { get; internal set; }
}

public static class Time {
	public static float time { get; internal set; }
	public static float deltaTime { get; internal set; }
	public static float unscaledTime { get; internal set; }
	public static float unscaledDeltaTime { get; internal set; }
	public static float realtimeSinceStartup { get; internal set; }
	public static int frameCount { get; internal set; }
	public static float timeScale = 1;
}

public static class Input {
	public static bool GetKey(KeyCode k) { return Engine.keys.Contains(k); }
	/// <summary>
	/// This is true on every frame the key is held, while Unity's GetKeyDown is true only in the
	/// frame the key goes down; the string form below does the same.
	/// </summary>
	public static bool GetKeyDown(KeyCode k) { return Engine.keys.Contains(k); }
	public static bool GetKey(string n) { return GetKey(KeyNamed(n)); }
	public static bool GetKeyDown(string n) { return GetKey(KeyNamed(n)); }
	/// <summary>
	/// An unknown name falls back to KeyCode.None, where Unity throws ArgumentException.
	/// </summary>
	static KeyCode KeyNamed(string n) { KeyCode k; Enum.TryParse(n.Replace(" ", ""), true, out k); return k; }
}

public static class Screen {
	/// <summary>
	/// The screen is always 1280 by 720 here, whatever the window size.
	/// </summary>
	public static int width { get { return 1280; } }
	public static int height { get { return 720; } }
	public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Landscape;
}

public static class SystemInfo {
	public static string deviceModel { get { return "Unity stand-in player"; } }
}

public static class Application {
	public static string loadedLevelName { get; internal set; } = "";
	public static bool isEditor { get { return false; } }
	public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
	public static string persistentDataPath {
		get {
			var p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
			if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".goat-data");
			Directory.CreateDirectory(p);
			return p;
		}
	}
	public static void LoadLevel(string n) { Engine.pending = n; Engine.op = null; }
	public static AsyncOperation LoadLevelAsync(string n) { Engine.pending = n; return Engine.op = new AsyncOperation(); }
	/// <summary>
	/// OpenURL and Quit only print a line; no page opens and the process keeps running.
	/// </summary>
	public static void OpenURL(string u) { Console.WriteLine("Application.OpenURL: would open " + u); }
	public static void Quit() { Console.WriteLine("Application.Quit: the player would quit now"); }
}

public static class Debug {
	public static void Log(object m) { Console.WriteLine(m); }
	public static void LogWarning(object m) { Console.WriteLine("Warning: " + m); }
	public static void LogError(object m) { Console.Error.WriteLine("Error: " + m); }
	public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
}

public struct LayerMask {
	static string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "RegularGoat", "DeadGoat", "Coin", "DeadStuff" };
	public int value;
	public static implicit operator int(LayerMask m) { return m.value; }
	public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	public static int NameToLayer(string n) { return string.IsNullOrEmpty(n) ? -1 : Array.IndexOf(names, n); }
}

public static class PlayerPrefs {
	static Dictionary<string, object> values;
	static CultureInfo Invariant = CultureInfo.InvariantCulture;
	static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
	static Dictionary<string, object> Values { get { if (values == null) Load(); return values; } }
	internal static void Load() {
		values = new Dictionary<string, object>();
		if (File.Exists(FilePath)) foreach (var l in File.ReadAllLines(FilePath)) {
			var p = l.Split(' ');
			if (p.Length != 3) continue;
			var v = Uri.UnescapeDataString(p[2]);
			values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v, Invariant) : p[0] == "f" ? float.Parse(v, Invariant) : (object)v;
		}
	}
	public static void Save() { File.WriteAllLines(FilePath, Values.Select(e => (e.Value is int ? "i " : e.Value is float ? "f " : "s ") + Uri.EscapeDataString(e.Key) + " " + Uri.EscapeDataString(Convert.ToString(e.Value, Invariant)))); }
	static T Get<T>(string k, T v) { object o; return Values.TryGetValue(k, out o) && o is T ? (T)o : v; }
	public static int GetInt(string k, int v = 0) { return Get(k, v); }
	public static float GetFloat(string k, float v = 0) { return Get(k, v); }
	public static void SetInt(string k, int v) { Values[k] = v; }
	public static void SetFloat(string k, float v) { Values[k] = v; }
	public static bool HasKey(string k) { return Values.ContainsKey(k); }
}

public static class Resources {
	public static Object Load(string n) { return Load(n, typeof(Object)); }
	public static T Load<T>(string n) where T : Object { return Load(n, typeof(T)) as T; }
	public static Object Load(string n, Type t) {
		var p = Path.Combine(AppContext.BaseDirectory, "Resources", n);
		var dir = Path.GetDirectoryName(p);
		var f = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(p) + ".*").FirstOrDefault(x => !x.EndsWith(".meta")) : null;
		// Only text files come back, as TextAsset; any other requested type gives null, while
		// Unity also loads prefabs, textures and other assets.
		return f == null || !t.IsAssignableFrom(typeof(TextAsset)) ? null : new TextAsset { nm = Path.GetFileName(p), text = File.ReadAllText(f) };
	}
}
}
