// Stand-in for the Unity engine's object model (UnityEngine): objects, components, the hierarchy,
// the lifecycle messages found by name, coroutines, Instantiate and Destroy. Not a rebuild of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => o != null;

		public static Object Instantiate(Object original) => Engine.Clone(original);

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object o)
		{
			if (o != null && !Engine.pendingDestroy.Contains(o)) Engine.pendingDestroy.Add(o);
		}

		public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.Where(g => g.inWorld && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		public override string ToString() => name;
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public string tag { get => owner.tag; set => owner.tag = value; }
		public override string name { get => owner.name; set => owner.name = value; }

		public T GetComponent<T>() => owner.GetComponent<T>();
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(coroutine);
			Engine.Advance(coroutine);
			return coroutine;
		}

		public void StopAllCoroutines() => Engine.StopCoroutines(this);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Scene scene;
		bool active = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			scene = Engine.building > 0 ? Engine.buildTarget : SceneManager.activeScene;
			components.Add(new Transform { owner = this });
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inWorld => !destroyed && scene != null && scene.loaded;

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was == activeInHierarchy || !inWorld || Engine.building > 0) return;
			if (value) Engine.Wake(this);
			else Engine.Disable(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.owner = this;
			components.Add(component);
			if (inWorld && Engine.building == 0 && activeInHierarchy && component is MonoBehaviour behaviour)
				Engine.Awaken(behaviour);
			return component;
		}

		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() =>
			Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();

		public void SendMessage(string methodName, object value = null)
		{
			// Behaviours that have not had Awake are skipped, and nothing is logged when no
			// behaviour has the method, unlike Unity, whose default RequireReceiver option logs an
			// error when there is no receiver.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.awoken && !b.destroyed).ToList())
				Engine.Call(b, methodName, value);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws for an
		/// undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.objects.FirstOrDefault(g => g.inWorld && g.activeInHierarchy && g.tag == tag);
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentTransform; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Vector3 position
		{
			// World position is the parent's position plus the local position scaled by the
			// parent's lossy scale, with no rotation applied, whereas Unity also applies the
			// parent's rotation.
			get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
			set => localPosition = parent == null ? value : Divide(value - parent.position, parent.lossyScale);
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 worldPosition = position, worldScale = lossyScale;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
				foreach (GameObject g in Engine.Tree(gameObject)) g.scene = newParent.gameObject.scene;
			}
			if (!worldPositionStays) return;
			position = worldPosition;
			localScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
		}

		/// <summary>Rotation is not modelled: LookAt and Rotate change nothing.</summary>
		public void LookAt(Vector3 target)
		{
		}

		public void Rotate(Vector3 angles)
		{
		}

		static Vector3 Divide(Vector3 a, Vector3 b) =>
			new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int lastFrame = -1;
		internal float waitUntil;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame
	{
	}

	/// <summary>
	/// Stand-in only, not Unity's API: the frame loop that the host and the tests run, and the
	/// calls that build scenes and prefabs without waking them.
	/// </summary>
	public static class EngineLoop
	{
		public const float FrameTime = 1f / 60;

		internal static event Action BeforeUpdate, AfterUpdate, AfterFrame, Resetting;

		/// <summary>Runs one frame: scene loads, Start, FixedUpdate and physics, Update,
		/// coroutines, tweens, end-of-frame coroutines and destroys.</summary>
		public static void Step()
		{
			Time.frameCount++;
			Time.unscaledTime += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			SceneManager.ProcessPending();
			BeforeUpdate?.Invoke();
			foreach (MonoBehaviour b in Engine.Live()) Engine.EnsureStarted(b);
			// FixedUpdate and the physics step run once per frame with the frame's delta time,
			// whereas Unity runs them at its fixed timestep, which can be zero or several times in
			// one frame.
			if (Time.deltaTime > 0)
			{
				foreach (MonoBehaviour b in Engine.Live()) Engine.Tick(b, "FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			// LateUpdate is never sent, unlike Unity, which calls it on enabled behaviours after
			// Update each frame.
			foreach (MonoBehaviour b in Engine.Live()) Engine.Tick(b, "Update");
			Engine.RunCoroutines(false);
			AfterUpdate?.Invoke();
			Engine.RunCoroutines(true);
			while (Engine.pendingDestroy.Count > 0)
			{
				Object o = Engine.pendingDestroy[0];
				Engine.pendingDestroy.RemoveAt(0);
				Engine.DestroyNow(o);
			}
			Input.EndFrame();
			AfterFrame?.Invoke();
		}

		/// <summary>Builds objects that belong to no scene (prefabs); they never wake.</summary>
		public static GameObject BuildPrefab(string name, Action<GameObject> build)
		{
			Engine.building++;
			Scene target = Engine.buildTarget;
			Engine.buildTarget = null;
			try
			{
				var root = new GameObject(name);
				build(root);
				return root;
			}
			finally
			{
				Engine.buildTarget = target;
				Engine.building--;
			}
		}

		/// <summary>Drops every object, scene, coroutine and setting: a clean world.</summary>
		public static void Reset()
		{
			foreach (GameObject g in Engine.objects.ToList()) g.destroyed = true;
			Engine.objects.Clear();
			Engine.coroutines.Clear();
			Engine.pendingDestroy.Clear();
			SceneManager.Clear();
			Time.time = Time.unscaledTime = Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			AudioListener.volume = 1;
			Application.quitRequested = false;
			Physics2D.Clear();
			Resources.Clear();
			Resetting?.Invoke();
		}
	}

	/// <summary>The world's state behind the stand-in.</summary>
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static int building;
		internal static Scene buildTarget;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Copies an object's tree with its components and their public fields; references
		/// into the tree point at the copies. The copy wakes once it is complete.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			Scene scene = building > 0 ? buildTarget : SceneManager.activeScene;
			building++;
			GameObject copy;
			try
			{
				copy = CopyTree(source, null, map);
				copy.name = source.name + "(Clone)";
				// Only public fields without [NonSerialized] are copied, and delegate fields are
				// skipped. Private [SerializeField] fields therefore keep what the parameterless
				// constructor gives, unlike Unity, which copies serialized private fields as well.
				foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
					foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
						if ((field.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(field.FieldType))
							field.SetValue(pair.Value, Map(field.GetValue(pair.Key), map));
				foreach (GameObject g in Tree(copy)) g.scene = scene;
			}
			finally
			{
				building--;
			}
			if (building == 0 && copy.inWorld && copy.activeInHierarchy) Wake(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
			{
				var component = (Component)Activator.CreateInstance(c.GetType());
				component.owner = copy;
				copy.components.Add(component);
				map[c] = component;
			}
			foreach (Transform child in source.transform.children.ToList())
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Map(item, map));
				return copy;
			}
			return value;
		}

		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}

		static IEnumerable<GameObject> ChildrenFirst(GameObject root) =>
			root.transform.children.ToList().SelectMany(child => ChildrenFirst(child.gameObject)).Append(root);

		/// <summary>Awake and enabled behaviours of active objects in loaded scenes.</summary>
		internal static List<MonoBehaviour> Live() =>
			objects.Where(g => g.inWorld && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => b.awoken && b.enabled).ToList();

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		/// <summary>Calls a lifecycle method or message by name, as Unity does, logging what it throws.</summary>
		internal static void Call(Component target, string name, params object[] args)
		{
			MethodInfo method = Find(target.GetType(), name);
			if (method == null) return;
			try
			{
				// A method written as an IEnumerator iterator, such as an IEnumerator Start, is
				// invoked but its enumerator is dropped, so none of its body runs, unlike Unity,
				// which runs it as a coroutine.
				method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}


		internal static void EnsureStarted(MonoBehaviour b)
		{
			if (b.started || b.destroyed || !b.gameObject.activeInHierarchy) return;
			b.started = true;
			Call(b, "Start");
		}

		internal static void Tick(MonoBehaviour b, string name)
		{
			if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) return;
			EnsureStarted(b);
			Call(b, name);
		}

		internal static void Awaken(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		/// <summary>Awake and OnEnable for the object's tree, children before their parent, as far
		/// as it stays active.</summary>
		internal static void Wake(GameObject root)
		{
			foreach (GameObject g in ChildrenFirst(root).ToList())
			{
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (!g.activeInHierarchy || !g.inWorld) break;
					if (b.destroyed) continue;
					if (!b.awoken) Awaken(b);
					else if (b.enabled) Call(b, "OnEnable");
				}
			}
		}

		internal static void Disable(GameObject root)
		{
			foreach (GameObject g in Tree(root).ToList())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken && !b.destroyed).ToList())
				{
					StopCoroutines(b);
					if (b.enabled) Call(b, "OnDisable");
				}
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g)
			{
				List<GameObject> tree = Tree(g).ToList();
				if (g.inWorld && g.activeInHierarchy) Disable(g);
				foreach (GameObject t in tree)
					foreach (MonoBehaviour b in t.components.OfType<MonoBehaviour>().Where(b => b.awoken && !b.destroyed).ToList())
						Call(b, "OnDestroy");
				g.transform.parent?.children.Remove(g.transform);
				foreach (GameObject t in tree)
				{
					t.destroyed = true;
					foreach (Component c in t.components) c.destroyed = true;
					objects.Remove(t);
				}
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b && b.awoken)
				{
					StopCoroutines(b);
					if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
					Call(b, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner)) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		/// <summary>Runs the routine to its next yield and records what it waits for.</summary>
		internal static void Advance(Coroutine c)
		{
			c.lastFrame = Time.frameCount;
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				c.done = true;
				Debug.LogException(e);
				return;
			}
			c.waitUntil = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				object current = c.routine.Current;
				if (c.done || c.owner.destroyed || current is WaitForEndOfFrame != endOfFrame) continue;
				if (!endOfFrame && (c.lastFrame == Time.frameCount || Time.time < c.waitUntil)) continue;
				// Any yielded value other than WaitForSeconds, WaitForEndOfFrame or an unfinished
				// Coroutine resumes on the next frame, so a yielded IEnumerator is not run as a
				// nested routine, as Unity would run it.
				if (current is Coroutine inner && !inner.done) continue;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}
	}
}
