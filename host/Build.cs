// Small helpers for building scene objects in code, as Unity's editor would have laid them out.
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
	/// <summary>
	/// The local position is set after parenting, so x and y are relative to the parent; with no
	/// parent they are world coordinates.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform);
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>
	/// Creates a child object that holds the single component T and returns that component.
	/// </summary>
	public static T Add<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component => Obj(name, parent, x, y).AddComponent<T>();

	/// <summary>
	/// The child starts inactive; the caller activates it when needed.
	/// </summary>
	public static GameObject Hidden(string name, GameObject parent)
	{
		GameObject g = Obj(name, parent);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// The clip is named like its source and lasts length seconds, 0.2 by default, so anything that
	/// waits on a clip's length waits that long.
	/// </summary>
	public static AudioSource Sound(GameObject parent, string name, float length = 0.2f)
	{
		var sound = Add<AudioSource>(parent, name);
		sound.clip = new AudioClip { name = name, length = length };
		return sound;
	}

	/// <summary>
	/// The Image comes with every button. With a textID, a "&lt;name&gt;Label" child text is added;
	/// without one, the button has no text.
	/// </summary>
	public static Button Button(GameObject parent, string name, UnityAction onClick, string textID = null)
	{
		var button = Add<Button>(parent, name);
		button.gameObject.AddComponent<Image>();
		button.onClick.AddListener(onClick);
		if (textID != null) Label(button.gameObject, name + "Label", textID);
		return button;
	}

	/// <summary>A UI text whose TextIDHelper fills it from the language texts.</summary>
	public static Text Label(GameObject parent, string name, string textID)
	{
		var text = Add<Text>(parent, name);
		text.gameObject.AddComponent<TextIDHelper>().textID = textID;
		return text;
	}

	/// <summary>
	/// Adds a MeshRenderer next to the skeleton on the same object.
	/// </summary>
	public static SkeletonAnimation Skeleton(GameObject parent, string name, float x = 0, float y = 0)
	{
		var skeleton = Add<SkeletonAnimation>(parent, name, x, y);
		skeleton.gameObject.AddComponent<MeshRenderer>();
		return skeleton;
	}

	public static ParticleSystem Particles(GameObject parent, string name) => Add<ParticleSystem>(parent, name);

	/// <summary>A path through the given local points, one second a stretch.</summary>
	public static DOTweenPath Path(GameObject g, params (float x, float y)[] points)
	{
		var path = g.AddComponent<DOTweenPath>();
		path.wps = new List<Vector3>();
		foreach ((float x, float y) in points) path.wps.Add(new Vector3(x, y, 0));
		// One second per point, so the four-point opponent paths built in Scenes last 4 seconds
		// and the six-point hero path lasts 6.
		path.duration = points.Length;
		return path;
	}

	/// <summary>
	/// With trigger set, the box reports overlaps instead of blocking bodies.
	/// </summary>
	public static BoxCollider2D Box(GameObject g, float width, float height, bool trigger = false)
	{
		var box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}
}
