// The player's actions, one a line; each input action is followed by one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Lean;
using LitJson;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

/// <summary>
/// Drives the running game from one text command at a time, for example "click play" or "drag 120
/// 40". Each command is looked up and acted on directly in the scene. The pointer position is kept
/// between commands, so a drag starts from where the last "down" or drag left off.
/// </summary>
public static class Actions
{
	/// <summary>What each dropdown's change calls, as the scene wires it.</summary>
	public static readonly Dictionary<Dropdown, Action> dropdowns = new Dictionary<Dropdown, Action>();
	/// <summary>
	/// Pointer position: "down" sets it, and each Drag step moves it, so a drag always starts from
	/// the last point reached.
	/// </summary>
	static Vector2 finger;

	/// <summary>
	/// The first word picks the action and the second word, or "" if there is none, is its
	/// argument. Blank lines and lines starting with # do nothing. Actions that break out of the
	/// switch get exactly one EngineLoop.Step afterwards. Run, drag, show, quit and unknown actions
	/// return early, so they add no frame here; run and drag step frames themselves.
	/// </summary>
	public static void Do(string line)
	{
		// Extra spaces are dropped, so "  click   play " gives ["click", "play"].
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "run":
				Run(float.Parse(arg, CultureInfo.InvariantCulture));
				return;
			case "click":
				// Takes the first button whose name matches. A missing or non-interactable button
				// only prints a message, and the frame after the switch still runs.
				Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == arg);
				if (button == null) Console.WriteLine("No active button " + arg);
				else if (!button.interactable) Console.WriteLine("Button " + arg + " is not interactable");
				else button.onClick.Invoke();
				break;
			case "choose":
				Dropdown dropdown = Object.FindObjectsOfType<Dropdown>().FirstOrDefault(d => d.name == arg);
				if (dropdown == null)
				{
					Console.WriteLine("No active dropdown " + arg);
					break;
				}
				// "choose <name> <index>" needs a third word. The value is set before the
				// registered handler runs, so the handler sees the new selection. The dropdown
				// must have an entry in dropdowns, as Scenes adds for the language dropdown.
				dropdown.value = int.Parse(words[2]);
				dropdowns[dropdown]();
				break;
			case "down":
				// "down x y" stores the point, so a later "drag" interpolates from here.
				finger = Point(words);
				LeanTouch.Down(finger);
				break;
			case "drag":
				Drag(Point(words));
				return;
			case "up":
				LeanTouch.Up();
				break;
			case "key":
				// The argument must be a KeyCode member name, for example "key Escape"; Enum.Parse
				// throws on any other name.
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				break;
			case "tap":
				GameObject target = Find(arg);
				if (target == null) Console.WriteLine("No active object " + arg);
				// The null-conditional calls skip both messages when no object matched, so only
				// the message above is printed.
				target?.SendMessage("OnMouseDown");
				target?.SendMessage("OnMouseUp");
				break;
			case "background":
				// Sends OnApplicationPause(true) to every object that has a Transform, as a pause
				// of the app would.
				foreach (Transform t in Object.FindObjectsOfType<Transform>()) t.gameObject.SendMessage("OnApplicationPause", true);
				break;
			case "show":
				// A bare "show" prints the summary; "show <name>" prints that object's subtree. An
				// unknown name prints nothing, because ShowTree returns on null.
				if (arg == "") Show();
				else ShowTree(Find(arg), "");
				return;
			case "quit":
				Application.Quit();
				return;
			default:
				Console.WriteLine("Unknown action: " + line);
				return;
		}
		EngineLoop.Step();
	}

	/// <summary>The finger moves there at most 30 pixels a frame, as a hand would.</summary>
	static void Drag(Vector2 to)
	{
		Vector2 from = finger;
		// One step per 30 pixels, rounded up, with at least one step. From (0,0) to (100,0) the
		// distance is 100, and 100/30 = 3.33 rounds up to 4 steps, at x = 25, 50, 75, 100. A zero
		// distance still makes one step.
		int steps = Math.Max(1, (int)Math.Ceiling(Vector3.Distance(from, to) / 30));
		for (int i = 1; i <= steps; i++)
		{
			finger = from + (to - from) * ((float)i / steps);
			LeanTouch.Drag(finger);
			EngineLoop.Step();
		}
	}

	/// <summary>
	/// Steps round(seconds / EngineLoop.FrameTime) frames. It stops early once the application has
	/// asked to quit, so nothing steps after a quit.
	/// </summary>
	public static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / EngineLoop.FrameTime) && !Application.quitRequested; i++) EngineLoop.Step();
	}

	/// <summary>
	/// Reads words[1] and words[2] with the invariant culture, so "1.5" parses the same whatever
	/// the machine's locale.
	/// </summary>
	static Vector2 Point(string[] words) => new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));

	/// <summary>
	/// Returns the first object with that name among those found, or null if there is none.
	/// </summary>
	static GameObject Find(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);

	/// <summary>
	/// Prints the scenes, views, non-empty texts, dropdown values, playing sounds, time settings,
	/// and the GameModel and UserState singletons as JSON.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("scenes: " + string.Join(", ", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name)));
		Console.WriteLine("views: " + string.Join(", ", Object.FindObjectsOfType<View>().Select(v => v.GetType().Name)));
		Console.WriteLine("texts: " + string.Join(", ", Object.FindObjectsOfType<Text>().Where(t => t.text != "").Select(t => t.name + "=\"" + t.text + "\"")));
		Console.WriteLine("dropdowns: " + string.Join(", ", Object.FindObjectsOfType<Dropdown>().Select(d => d.name + "=" + d.value)));
		Console.WriteLine("sounds: " + string.Join(", ", Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.name)));
		Console.WriteLine("time: " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s, timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
		Console.WriteLine("GameModel: " + JsonMapper.ToJson(Singleton.Get<GameModel>()));
		Console.WriteLine("UserState: " + JsonMapper.ToJson(Singleton.Get<UserState>()));
	}

	/// <summary>
	/// Recurses with two more spaces of indent per level. Skip(1) leaves out the first component,
	/// which on a GameObject is its Transform.
	/// </summary>
	static void ShowTree(GameObject g, string indent)
	{
		if (g == null) return;
		Console.WriteLine(indent + g.name + (g.activeSelf ? "" : " (inactive)") + " at " + g.transform.position + " scale " + g.transform.localScale
			+ " [" + string.Join(", ", g.GetComponents<Component>().Skip(1).Select(c => c.GetType().Name)) + "]");
		foreach (Transform child in g.transform) ShowTree(child.gameObject, indent + "  ");
	}
}
