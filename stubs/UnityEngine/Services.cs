// Stand-in for Unity's engine services (UnityEngine): time, application, screen, input, debug
// output, resources and audio. Not a rebuild of the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1;
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		static string dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "save");

		public static int targetFrameRate;

		/// <summary>Stand-in only: set when Quit is called; the host ends on it.</summary>
		public static bool quitRequested;

		/// <summary>A setting here: PERSISTENT_DATA_PATH, or set by the host and the tests.</summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set => dataPath = value;
		}

		/// <summary>The language of the environment's locale.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentUICulture;
				while (!culture.IsNeutralCulture && culture.Parent != culture && culture.Parent != CultureInfo.InvariantCulture) culture = culture.Parent;
				return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
			}
		}

		public static void Quit()
		{
			quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
	}

	public enum KeyCode
	{
		A, Escape
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static bool mouseHeld;

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

		/// <summary>Stand-in only: the key goes down for the next frame and up in the one after.</summary>
		public static void PressKey(KeyCode key)
		{
			held.Add(key);
			down.Add(key);
		}

		internal static void EndFrame()
		{
			up.Clear();
			foreach (KeyCode key in down)
			{
				held.Remove(key);
				up.Add(key);
			}
			down.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
	}

	public static class StackTraceUtility
	{
		public static string ExtractStackTrace() => Environment.StackTrace;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>Stand-in only: the host registers the prefab that Load returns for the path.</summary>
		public static void Register(string path, GameObject prefab) => prefabs[path] = prefab;

		internal static void Clear() => prefabs.Clear();

		public static Object Load(string path) => Load(path, typeof(Object));

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		/// <summary>A TextAsset from Resources/&lt;path&gt;.json in the output; a registered prefab;
		/// else a blank placeholder object.</summary>
		public static Object Load(string path, Type type)
		{
			if (type.IsAssignableFrom(typeof(GameObject)) && prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = path };
			if (!type.IsAssignableFrom(typeof(GameObject))) return null;
			return prefabs[path] = EngineLoop.BuildPrefab(Path.GetFileName(path), root => { });
		}
	}

	public static class Shader
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		public static int PropertyToID(string name) => ids.TryGetValue(name, out int id) ? id : ids[name] = ids.Count + 1;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Plays nothing: it only keeps time, so isPlaying lasts the clip's length in real
	/// time (0 s without a clip).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		float end;

		public bool isPlaying => clip != null && Time.unscaledTime < end;
		public void Play() => PlayDelayed(0);
		public void PlayDelayed(float delay) => end = Time.unscaledTime + delay + (clip == null ? 0 : clip.length);
		public void Stop() => end = 0;
		public void Pause() => end = 0;
	}
}
