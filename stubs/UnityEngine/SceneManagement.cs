// Stand-in for Unity's scene management (UnityEngine.SceneManagement), UI event system
// (UnityEngine.EventSystems) and AsyncOperation: scenes are built by the builders the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AsyncOperation
	{
		public float progress;
		public bool allowSceneActivation = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single, Additive
	}

	public class Scene
	{
		internal bool loaded;
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Scene> scenes = new List<Scene>();
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation operation)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();

		public static int sceneCount => scenes.Count;

		/// <summary>New objects go to the first loaded scene.</summary>
		internal static Scene activeScene => scenes.FirstOrDefault();

		/// <summary>Stand-in only: the host's builder makes the scene's objects.</summary>
		public static void Register(string name, Action build) => builders[name] = build;

		public static Scene GetSceneAt(int index) => scenes[index];

		/// <summary>The scene loads at the start of the next frame.</summary>
		public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) => pending.Add((name, mode, null));

		/// <summary>Progress stays at 0.9 until allowSceneActivation; the scene then loads in the next frame.</summary>
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
		{
			var operation = new AsyncOperation { progress = 0.9f };
			pending.Add((name, mode, operation));
			return operation;
		}

		/// <summary>Destroys the scene's objects at once.</summary>
		public static bool UnloadScene(string name)
		{
			Scene scene = scenes.FirstOrDefault(s => s.name == name);
			if (scene == null) return false;
			foreach (GameObject g in Engine.objects.Where(g => g.scene == scene && g.transform.parent == null).ToList()) Object.DestroyImmediate(g);
			scene.loaded = false;
			scenes.Remove(scene);
			return true;
		}

		internal static void ProcessPending()
		{
			foreach (var load in pending.ToList())
			{
				if (load.operation != null && !load.operation.allowSceneActivation) continue;
				pending.Remove(load);
				if (load.mode == LoadSceneMode.Single)
					foreach (Scene s in scenes.ToList()) UnloadScene(s.name);
				Load(load.name);
				if (load.operation != null) load.operation.progress = 1;
			}
		}

		static void Load(string name)
		{
			if (!builders.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder for it");
				return;
			}
			var scene = new Scene { name = name, loaded = true };
			scenes.Add(scene);
			Engine.building++;
			Engine.buildTarget = scene;
			try
			{
				build();
			}
			finally
			{
				Engine.building--;
				Engine.buildTarget = null;
			}
			foreach (GameObject root in Engine.objects.Where(g => g.scene == scene && g.transform.parent == null).ToList())
				if (root.inWorld && root.activeInHierarchy) Engine.Wake(root);
		}

		internal static void Clear()
		{
			scenes.Clear();
			pending.Clear();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();

		/// <summary>The host's taps on world objects never go through UI.</summary>
		public bool IsPointerOverGameObject() => false;
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	/// <summary>ConfigService imports this namespace and uses nothing of it; a namespace needs a type to exist.</summary>
	public class Leaderboard
	{
	}
}
