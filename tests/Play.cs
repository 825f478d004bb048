using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A clean world per test: a fresh save folder, captured output, the host's start and actions.</summary>
public abstract class Play : IDisposable
{
	protected static readonly string[] IntroIds = { "RABBIT", "UFO", "STICKY", "HEAVY", "ICE", "BABY_RHINO", "ELEPHANT", "RHINO", "RHINO_BUTTON" };
	protected static readonly string[] StartBricks = { "2x1_brick", "2x2_box", "3x1_plank", "1x1_cube", "3x1_tutorial", "2x1_heavy", "2x1_slippery", "2x1_sticky", "3x3_tresor_rabbit", "2x2_tresor_ufo", "3x2_tresor_elephant" };

	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "tower-" + Guid.NewGuid().ToString("N"));

	protected Play()
	{
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(dir, true);
	}

	protected string Log => output.ToString();
	protected string SaveFile => Path.Combine(dir, "user.json");
	protected UserState Saved => JsonMapper.ToObject<UserState>(File.ReadAllText(SaveFile));
	protected static UserState User => Singleton.Get<UserState>();
	protected static GameModel Model => Singleton.Get<GameModel>();

	protected static UserState Returning() => new UserState
	{
		isFirstSessionGamePlay = false, isFirstSessionLottery = false, isFirstSessionRhino = false, isTutorialRhinoButton = false,
		sessions = 5, unlockedIntroIds = IntroIds.ToList(), availableBricks = StartBricks.ToList()
	};

	/// <summary>Starts the host as Program does, as a returning user when one is given.</summary>
	protected void Start(UserState saved, params string[] scenes)
	{
		if (saved != null) File.WriteAllText(SaveFile, JsonMapper.ToJson(saved));
		Launcher.Start(scenes.Length > 0 ? scenes : new[] { SceneNames.Init });
	}

	/// <summary>Starts and waits for the start menu.</summary>
	protected void Menu(UserState saved)
	{
		Start(saved);
		Do("run 5");
	}

	/// <summary>From the menu into play, with the bricks table cut to these ids (each weight 1, level 1).</summary>
	protected void Game(UserState saved, params string[] bricks)
	{
		saved.availableBricks = saved.availableBricks.Union(bricks).ToList();
		Menu(saved);
		if (bricks.Length > 0) Table(Object.FindObjectOfType<StartMenuView>().config, bricks);
		Do("click play", "run 1");
	}

	/// <summary>Sets the bricks table to these ids (weight 1, level 1, no reward) and empties the tutorial table.</summary>
	protected static void Table(ConfigService config, params string[] bricks)
	{
		config.bricks = Rows(string.Join(",", bricks.Select(b => "{\"id\":\"" + b + "\",\"probability\":1,\"unlock_level\":1,\"reward_at\":0}")));
		config.tutorial = Rows("");
	}

	protected static JsonData[] ShippedBricks => JsonMapper.ToObject<JsonData[]>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "config", "bricks.json")));

	/// <summary>Scratches the whole screen in rows until the card is revealed (ten rows at most).</summary>
	protected static void Scratch()
	{
		Do("down 0 100");
		for (int i = 0; i < 10 && Active("scratchArea"); i++)
		{
			string y = " " + (100 + i % 8 * 250);
			Do(i % 2 == 0 ? "drag 0" + y : "drag 1080" + y, i % 2 == 0 ? "drag 1080" + y : "drag 0" + y);
		}
		Do("up");
		RunUntil(() => !Active("scratchArea"), 1);
	}

	protected static ConfigService Config => Object.FindObjectOfType<DispenserView>().config;

	protected static JsonData[] Rows(string json) => JsonMapper.ToObject<JsonData[]>("[" + json + "]");

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Actions.Do(line);
	}

	/// <summary>Moves the falling brick to the screen's left edge, then to x 0, and drags it down until it lands.</summary>
	protected static void Drop()
	{
		Brick brick = Object.FindObjectsOfType<Brick>().Last(b => !b.isDown);
		Do("down 1000 1500", "drag 0 1500", "drag 540 1500");
		for (int y = 1470; !brick.isDown && y > -3000; y -= 30) Do(y > 0 ? "drag 540 " + y : "run 0.05");
		Do("up", "run 0.1");
	}

	/// <summary>Runs tenths of seconds until done, at most the given seconds.</summary>
	protected static void RunUntil(Func<bool> done, float seconds = 20)
	{
		for (int i = 0; i < seconds * 10 && !done(); i++) Do("run 0.1");
	}

	protected static List<string> Scenes => Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToList();

	protected static string Text(string name) => Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.name == name)?.text;

	protected static bool Active(string name) => Object.FindObjectsOfType<Transform>().Any(t => t.name == name);

	protected static List<string> Bricks => Object.FindObjectsOfType<Brick>().Select(b => b.name).ToList();
}
