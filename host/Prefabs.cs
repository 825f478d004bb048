// The prefabs that Resources.Load asks for, built in code; the rest are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using static Build;

public static class Prefabs
{
	/// <summary>
	/// Loads config/bricks as a JSON array and returns each entry's "id" in table order.
	/// </summary>
	public static List<string> BrickIds()
	{
		var table = (TextAsset)Resources.Load("config/bricks", typeof(TextAsset));
		return JsonMapper.ToObject<JsonData[]>(table.text).Select(b => (string)b["id"]).ToList();
	}

	public static void Register()
	{
		// Each brick prefab is registered under "Bricks/<id>", which is the path Scenes.Rewards
		// loads.
		foreach (string id in BrickIds()) Resources.Register("Bricks/" + id, EngineLoop.BuildPrefab(id, root => Brick(root, id)));
		Resources.Register("carrot", EngineLoop.BuildPrefab("carrot", root =>
		{
			root.AddComponent<Rigidbody2D>();
			Box(root, 0.3f, 0.8f);
		}));
		Resources.Register("slime", EngineLoop.BuildPrefab("slime", root =>
		{
			root.AddComponent<Rigidbody2D>();
			root.AddComponent<CircleCollider2D>();
			var ball = root.AddComponent<StickyBall>();
			ball.trailRenderer = Obj("trail", root);
			ball.splashSound = Sound(root, "splashSound");
		}));
		// Registers CollisionParticles_01 to _03. Each removes itself one second after it appears.
		for (int i = 1; i <= 3; i++)
		{
			Resources.Register("CollisionParticles_0" + i, EngineLoop.BuildPrefab("CollisionParticles_0" + i, root => root.AddComponent<TimedAutoDestroy>().secondsUntilRemove = 1));
		}
	}

	/// <summary>Size from the id's "WxH_" prefix; the flags and the kind of brick from its name.</summary>
	static void Brick(GameObject root, string id)
	{
		// The part before the first underscore gives the size: an id such as "2x1_rabbit" gives
		// width 2 and height 1.
		string[] size = id.Split('_')[0].Split('x');
		float width = float.Parse(size[0]), height = float.Parse(size[1]);
		// Layer 8 is the brick layer that Launcher keeps from colliding with the scratch pieces on
		// layer 9.
		root.layer = 8;
		root.AddComponent<Rigidbody2D>();
		Box(root, width, height);
		root.AddComponent<AudioSource>().clip = new AudioClip { length = 0.2f };
		Brick brick;
		// "tutorial" is tested before "snowwhite", so an id containing both becomes a
		// TutorialBrick. Any other id gets a plain Brick.
		if (id.Contains("tutorial"))
		{
			brick = root.AddComponent<TutorialBrick>();
			root.AddComponent<TutorialBrickView>().tutorialBrick = (TutorialBrick)brick;
		}
		else if (id.Contains("snowwhite"))
		{
			var snowwhite = root.AddComponent<SnowwhiteBrick>();
			snowwhite.dwarfAnimations = Enumerable.Range(1, 3).Select(i => Skeleton(root, "dwarf" + i)).ToArray();
			brick = snowwhite;
		}
		else brick = root.AddComponent<Brick>();
		// These flags come from substrings of the id whatever the kind of brick, so one id can set
		// several of them.
		brick.triggersRabbit = id.Contains("rabbit");
		brick.triggersUfo = id.Contains("ufo");
		brick.triggersElephant = id.Contains("elephant");
		brick.rope = Obj("rope", root);
		brick.ice = Obj("ice", root);
		brick.alert = Obj("alert", root);
		// The collision effect sits under an inactive "fx" child.
		brick.CollisionParticlesFX.Add(Particles(Hidden("fx", root), "fx"));
		// The sprite child is scaled to the brick's width and height, matching the collider.
		Add<SpriteRenderer>(root, "sprite").transform.localScale = new Vector3(width, height, 1);
		Skeleton(root, "skeleton");
	}

	/// <summary>
	/// Builds a fresh list of three sky prefabs on each call.
	/// </summary>
	public static List<GameObject> SkyDecorations() => new List<GameObject>
	{
		EngineLoop.BuildPrefab("plane", root =>
		{
			root.AddComponent<SkyPlaneController>();
			Obj("planeSprite", root);
		}),
		EngineLoop.BuildPrefab("balloon", root =>
		{
			root.AddComponent<SkyBallonAnimator>();
			Obj("balloonSprite", root);
		}),
		EngineLoop.BuildPrefab("skyUfo", root => root.AddComponent<SkyUfoAnimator>())
	};

	/// <summary>One piece of the scratch card's cover.</summary>
	public static GameObject ScratchPiece() => EngineLoop.BuildPrefab("piece", root =>
	{
		// Layer 9 is the piece layer that Launcher keeps from colliding with itself and with
		// bricks.
		root.layer = 9;
		root.transform.localScale = new Vector3(0.2f, 0.2f, 1);
		root.AddComponent<SpriteRenderer>();
		// A gravity scale of 0 keeps the pieces where they are placed instead of letting them
		// fall.
		root.AddComponent<Rigidbody2D>().gravityScale = 0;
		root.AddComponent<CircleCollider2D>();
		root.AddComponent<CollisionParticle>();
	});
}
