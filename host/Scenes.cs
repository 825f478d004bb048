// The scenes 01_Init … 08_Credits built in code: the game's components and the fields they use.
using System.Collections.Generic;
using DG.Tweening;
using DorteTroUtils;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Builds each game scene in code from a builder method registered under that scene's name. Every
/// scene except Init starts with a CheckFramework object. The builders create the views, then fill
/// their public fields with child objects, sounds and buttons. Button names become the words that
/// "click" commands use.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		SceneManager.Register(SceneNames.Init, Init);
		SceneManager.Register(SceneNames.Intro, Intro);
		SceneManager.Register(SceneNames.StartMenu, StartMenu);
		SceneManager.Register(SceneNames.Game, Game);
		SceneManager.Register(SceneNames.Settings, Settings);
		SceneManager.Register(SceneNames.Languages, Languages);
		SceneManager.Register(SceneNames.Rewards, Rewards);
		SceneManager.Register(SceneNames.Credits, Credits);
	}

	/// <summary>
	/// A root object carrying CheckFramework, added first by every scene builder except Init.
	/// </summary>
	static void Check() => Obj("CheckFramework").AddComponent<CheckFramework>();

	static void Init()
	{
		// GameRoot is created only in the Init scene.
		Obj("GameRoot").AddComponent<GameRoot>();
		var view = Obj("Init").AddComponent<InitView>();
		view.cameraObject = Obj("InitCamera");
		view.cameraObject.AddComponent<Camera>();
	}

	static void Intro()
	{
		Check();
		var view = Obj("Intro").AddComponent<IntroView>();
		view.logo = Obj("logo", view.gameObject);
		// The "skip" button calls the intro view's skip handler directly.
		Button(view.gameObject, "skip", view.OnSkipClick);
	}

	static void StartMenu()
	{
		Check();
		GameObject root = Obj("StartMenu");
		var view = root.AddComponent<StartMenuView>();
		view.logoEN = Skeleton(root, "logoEN");
		view.logoJP = Skeleton(root, "logoJP");
		view.rhino = Skeleton(root, "rhino");
		view.clickSound = Sound(root, "clickSound");
		view.startSound = Sound(root, "startSound", 0.5f);
		Button(root, "play", view.OnGameClick, "play");
		view.settingsButton = Button(root, "settings", view.OnSettingsClick, "settings").gameObject;
		view.rewardButton = Button(root, "rewards", view.OnRewardsClick, "rewards").gameObject;
		view.creditsButton = Button(root, "credits", view.OnCreditsClick, "credits").gameObject;
		view.moreApps = Obj("moreApps", root);
		// The promo button is a child of moreApps, and its object also gets an FSPromoButton
		// component, which is what the view stores.
		view.promoButton = Button(view.moreApps, "promo", view.OnPromoButton, "more_apps").gameObject.AddComponent<FSPromoButton>();
		SoundButton(root);
		// The popup is its own root object, not a child of StartMenu, and has its own close
		// button.
		var popup = Obj("MoreAppsPopup").AddComponent<MoreAppsPopupView>();
		popup.promoButton = Add<CallaRio>(popup.gameObject, "callaRio");
		Label(popup.gameObject, "moreAppsTitle", "more_apps");
		Button(popup.gameObject, "closePopup", popup.OnClose);
	}

	/// <summary>
	/// Used by both StartMenu and Settings. Each call makes its own SoundButton with on and off
	/// icons and a "sound" button.
	/// </summary>
	static void SoundButton(GameObject parent)
	{
		var sound = Obj("SoundButton", parent).AddComponent<SoundButtonView>();
		sound.onIcon = Obj("soundOn", sound.gameObject);
		sound.offIcon = Obj("soundOff", sound.gameObject);
		sound.clickSound = Sound(sound.gameObject, "soundClick");
		Button(sound.gameObject, "sound", sound.OnSoundClick);
	}

	static void Settings()
	{
		Check();
		GameObject root = Obj("Settings");
		var view = root.AddComponent<SettingsView>();
		Label(root, "title", "settings");
		Label(root, "languageLabel", "language");
		view.dropdown = Add<Dropdown>(root, "language");
		// Registering the handler here lets "choose language <index>" set the value and then run
		// OnLanguageClick.
		Actions.dropdowns[view.dropdown] = view.OnLanguageClick;
		view.clickSound = Sound(root, "clickSound");
		Button(root, "reset", view.OnResetClick, "reset");
		Button(root, "back", view.OnBackClick, "back");
		SoundButton(root);
	}

	static void Languages()
	{
		Check();
		GameObject root = Obj("Languages");
		var view = root.AddComponent<LanguagesView>();
		Label(root, "title", "language");
		// One "lang_<locale>" button per supported language. The foreach variable is fresh for
		// each pass, so each lambda passes its own locale.
		foreach (string locale in Language.supportedLanguages)
		{
			Button(root, "lang_" + locale, () => view.OnLanguageClick(locale));
		}
		Button(root, "back", view.OnBackClicked, "back");
	}

	static void Rewards()
	{
		Check();
		// The tutorial brick is no reward: its TutorialBrickView needs the game's camera.
		List<string> ids = Prefabs.BrickIds().FindAll(id => !id.Contains("tutorial"));
		for (int i = 0; i < ids.Count; i++)
		{
			// Rewards are laid out in three columns. x = i % 3 * 4 - 4 gives -4, 0 and 4, and y =
			// i / 3 * 5 + 2 gives 2, 7, 12 and so on, so i = 4 sits at (0, 7).
			var tower = (GameObject)Object.Instantiate(Resources.Load("Bricks/" + ids[i]));
			tower.name = ids[i];
			tower.transform.position = new Vector3(i % 3 * 4 - 4, i / 3 * 5 + 2, 0);
		}
		GameObject root = Obj("Rewards");
		Label(root, "title", "rewards");
		var view = root.AddComponent<RewardsTowerView>();
		// The reward camera is a child of Rewards at local height 2.88.
		view.cam = Add<Camera>(root, "RewardCamera", 0, 2.88f);
		view.clickSound = Sound(root, "clickSound");
		Button(root, "back", view.OnBack, "back");
	}

	static void Credits()
	{
		Check();
		var back = Obj("Credits").AddComponent<BackButton>();
		back.clickSound = Sound(back.gameObject, "clickSound");
		// Tells the back button which scene it sits in.
		back.currentScene = SceneNames.Credits;
		Label(back.gameObject, "title", "credits");
		Button(back.gameObject, "back", back.OnBack, "back");
	}

	static void Game()
	{
		Check();
		// The game camera starts at (0, 13) with an orthographic size of 13. It is tagged
		// MainCamera, and the same Camera is passed to each view below that needs it.
		GameObject camera = Obj("GameCamera", null, 0, 13);
		camera.tag = "MainCamera";
		var cam = camera.AddComponent<Camera>();
		cam.orthographicSize = 13;
		var cameraView = camera.AddComponent<GameCameraView>();
		cameraView.gameCamera = camera;
		cameraView.cam = cam;
		cameraView.zoomSound = Sound(camera, "zoomSound", 1);

		// A static 8 by 2 box centred at y -1. It has no Rigidbody2D, so it does not move.
		Box(Obj("platform", null, 0, -1), 8, 2);
		var counter = Obj("Counter", null, 0, -6).AddComponent<CounterView>();
		// A trigger box 200 wide at y -6, below the platform, so it detects overlaps without
		// blocking.
		Box(counter.gameObject, 200, 10, true);
		counter.livesText = Add<Text>(counter.gameObject, "livesText");
		counter.gameOverPanel = Obj("gameOverPanel", counter.gameObject);
		counter.gameCamera = cam;
		counter.brickFail = Sound(counter.gameObject, "brickFail");

		// The dispenser sits at y 26, high above the platform. Bricks and the shadow are separate
		// root objects.
		var dispenser = Obj("Dispenser", null, 0, 26).AddComponent<DispenserView>();
		dispenser.gameCamera = cam;
		dispenser.bricksContainer = Obj("Bricks");
		dispenser.shadow = Obj("shadow");
		dispenser.specialBrickSound = Sound(dispenser.gameObject, "specialBrickSound");

		var score = Obj("Score").AddComponent<ScoreView>();
		score.highscore = Obj("highscoreIcon", score.gameObject);
		score.currentHight = Add<Text>(score.gameObject, "score");

		var lives = Obj("Lives").AddComponent<LivesView>();
		// Three hearts, each with an active "full" child and a hidden "empty" child.
		lives.hearts = new Heart[3];
		for (int i = 0; i < 3; i++)
		{
			lives.hearts[i] = Add<Heart>(lives.gameObject, "heart" + i);
			lives.hearts[i].activeHeart = Obj("full", lives.hearts[i].gameObject);
			lives.hearts[i].inactiveHeart = Hidden("empty", lives.hearts[i].gameObject);
		}

		var milestone = Obj("Milestone", null, 5, 0).AddComponent<MilestoneView>();
		milestone.rhinoBaby = Skeleton(milestone.gameObject, "babyRhino", 6, 0);
		milestone.target = Obj("target", milestone.gameObject);
		milestone.iceRay = Obj("iceRay", milestone.gameObject);
		milestone.gunSound = Sound(milestone.gameObject, "gunSound");
		milestone.babySound = Sound(milestone.gameObject, "babySound");

		var hero = Obj("HeroMeter").AddComponent<HeroMeterView>();
		hero.simpleSlider = Add<SimpleSlider>(hero.gameObject, "slider");
		hero.simpleSlider.back = Obj("back", hero.simpleSlider.gameObject);
		hero.simpleSlider.front = Obj("front", hero.simpleSlider.gameObject);
		hero.simpleSlider.mask = Obj("mask", hero.simpleSlider.gameObject);
		// The slider's bar height is 100.
		hero.simpleSlider.barHeight = 100;
		hero.button = Button(hero.gameObject, "hero", hero.OnButtonClick);
		hero.tutorialNotActiveButton = Button(hero.gameObject, "heroHint", hero.OnTutorialButtonClick);
		hero.shine = Hidden("shine", hero.gameObject);
		hero.powerBarFullSound = Sound(hero.gameObject, "powerBarFullSound");
		var powerBarHint = Obj("PowerBarHint").AddComponent<TutorialPowerBarView>();
		powerBarHint.finger = Obj("finger", powerBarHint.gameObject);
		// The hint shares the hero meter's hidden "shine" object instead of having its own.
		powerBarHint.shine = hero.shine;

		var highscore = Obj("Highscore").AddComponent<HighscoreView>();
		highscore.confetti = Particles(highscore.gameObject, "confetti");
		highscore.confetti.gameObject.SetActive(false);
		highscore.swag = Obj("swag", highscore.gameObject);
		highscore.yeahSound = Sound(highscore.gameObject, "yeahSound");

		var wind = Obj("Wind").AddComponent<WindView>();
		wind.windLeft = Obj("windLeft", wind.gameObject);
		wind.windRight = Obj("windRight", wind.gameObject);

		// Builds the rabbit, ufo, elephant and rhino hero pairs.
		Opponents();

		var elevator = Obj("Elevator", null, 0, 2.84f).AddComponent<ElevatorView>();
		elevator.rhino = Skeleton(elevator.gameObject, "elevatorRhino");
		foreach (string name in new[] { "arriveSound", "pressSound", "backgroundSound", "jump1Sound", "jump2Sound", "jump3Sound" })
		{
			// Sets each public field of that name through reflection. A name with no public field
			// of that name makes GetField return null, and SetValue then throws.
			typeof(ElevatorView).GetField(name).SetValue(elevator, Sound(elevator.gameObject, name));
		}
		elevator.frameLeft = Add<MeshRenderer>(elevator.gameObject, "frameLeft", -2, 0);
		elevator.frameRight = Add<MeshRenderer>(elevator.gameObject, "frameRight", 2, 0);
		// The elevator also gets the game camera.
		elevator._camera = cam;

		var intros = Obj("Intros").AddComponent<IntrosView>();
		// Nine intros, each an inactive DOTweenAnimation stored in the IntrosView field named the
		// same.
		foreach (string name in new[] { "rabbit", "ufo", "sticky", "heavy", "ice", "babyRhino", "elephant", "rhino", "rhinoButton" })
		{
			var intro = Add<DOTweenAnimation>(intros.gameObject, "intro_" + name);
			intro.gameObject.SetActive(false);
			typeof(IntrosView).GetField(name).SetValue(intros, intro);
		}
		intros.background = Obj("background", intros.gameObject);
		// Clicking "close" runs an empty action, so the button itself does nothing.
		intros.closeButton = Button(intros.background, "close", () => { });
		intros.swooshSound = Sound(intros.gameObject, "swooshSound");

		var tutorial = Obj("Tutorial").AddComponent<TutorialView>();
		tutorial.blocker = Button(tutorial.gameObject, "blocker", tutorial.OnBlockerClick).gameObject;
		tutorial.welcomeText = Label(tutorial.gameObject, "welcome", "welcome").gameObject;
		tutorial.fingerLeft = Obj("fingerLeft", tutorial.gameObject);
		tutorial.fingerRight = Obj("fingerRight", tutorial.gameObject);
		tutorial.fingerDown = Obj("fingerDown", tutorial.gameObject);

		var gameOver = Obj("GameOver").AddComponent<GameOverView>();
		gameOver.heightCount = Add<Text>(gameOver.gameObject, "heightCount");
		Label(gameOver.gameObject, "highscoreLabel", "highscore");
		gameOver.highscore = Add<Text>(gameOver.gameObject, "oldHighscore");
		gameOver.countSound = Sound(gameOver.gameObject, "countSound");
		// driveSound lasts 30 seconds.
		gameOver.driveSound = Sound(gameOver.gameObject, "driveSound", 30);

		// The Pause root is passed on to the background music view below.
		GameObject pauseView = Pause();
		Lottery();

		var music = Obj("Music").AddComponent<BackgroundMusicView>();
		music.gameObject.AddComponent<AudioSource>();
		// villainSound lasts 60 seconds. The music pitch range is 1 to 1.5.
		music.villainSound = Sound(music.gameObject, "villainSound", 60);
		music.minPitch = 1;
		music.maxPitch = 1.5f;
		music.clickSound = Sound(music.gameObject, "clickSound");
		music.pauseView = pauseView;

		Obj("Landscape").AddComponent<LandscapeView>();
		var sky = Obj("Sky").AddComponent<SkyAnimationController>();
		// Each call to SkyDecorations builds new prefabs for the sky to spawn.
		sky.spawnObjects = Prefabs.SkyDecorations();
	}

	/// <summary>
	/// Builds a left and a right instance of each opponent under its view's root and stores them in
	/// that view's left and right fields.
	/// </summary>
	static void Opponents()
	{
		var rabbits = Obj("Rabbit").AddComponent<RabbitView>();
		var ufos = Obj("Ufo").AddComponent<UfoView>();
		var elephants = Obj("Elephant").AddComponent<ElephantView>();
		var heroes = Obj("RhinoHero").AddComponent<RhinoHeroView>();
		heroes.activateSound = Sound(heroes.gameObject, "activateSound");
		foreach (bool left in new[] { true, false })
		{
			// side is -1 on the left and 1 on the right and mirrors every x, so the left rabbit
			// starts at x -14 and the right one at 14.
			float side = left ? -1 : 1;
			var rabbit = Add<Rabbit>(rabbits.gameObject, left ? "rabbitLeft" : "rabbitRight", 14 * side, 0);
			rabbit.isLeft = left;
			rabbit.skeletonAnimation = Skeleton(rabbit.gameObject, "skeleton");
			rabbit.exhaustParticles = Particles(rabbit.gameObject, "exhaust");
			rabbit.exhaustParticlesBroken = Particles(rabbit.gameObject, "exhaustBroken");
			// On the left the path runs (-10,0), (-7,0), (-10,6), (-14,12), which is four points
			// and so four seconds.
			rabbit.pathTween = Path(rabbit.gameObject, (10 * side, 0), (7 * side, 0), (10 * side, 6), (14 * side, 12));
			if (left) rabbits.rabbitLeft = rabbit;
			else rabbits.rabbitRight = rabbit;

			var ufo = Add<Ufo>(ufos.gameObject, left ? "ufoLeft" : "ufoRight", 14 * side, 0);
			ufo.isLeft = left;
			ufo.skeletonAnimation = Skeleton(ufo.gameObject, "skeleton");
			ufo.exhaustParticlesBroken = Particles(ufo.gameObject, "exhaustBroken");
			// Each ufo gets its own "slimes" container, and both containers sit under the Ufo
			// root.
			ufo.slimeContainer = Obj("slimes", ufos.gameObject);
			ufo.shootSound = Sound(ufo.gameObject, "shootSound");
			ufo.pathTween = Path(ufo.gameObject, (10 * side, 0), (7 * side, 0), (10 * side, 6), (14 * side, 12));
			if (left) ufos.ufoLeft = ufo;
			else ufos.ufoRight = ufo;

			var elephant = Add<ElephantAnimation>(elephants.gameObject, left ? "elephantLeft" : "elephantRight", 14 * side, 0);
			elephant.isLeft = left;
			elephant.skeletonAnimation = Skeleton(elephant.gameObject, "skeleton");
			elephant.wind = Obj("wind", elephant.gameObject);
			elephant.blowSound = Sound(elephant.gameObject, "blowSound", 5);
			elephant.fallingSound = Sound(elephant.gameObject, "fallingSound");
			// The elephant path ends low at y -12, while the rabbit and ufo paths end high at y
			// 12.
			elephant.pathTween = Path(elephant.gameObject, (10 * side, 0), (7 * side, 0), (7 * side, -4), (14 * side, -12));
			if (left) elephants.elephantLeft = elephant;
			else elephants.elephantRight = elephant;

			// Heroes start higher, at y 8.
			var hero = Add<RhinoHero>(heroes.gameObject, left ? "heroLeft" : "heroRight", 14 * side, 8);
			hero.isLeft = left;
			hero.skeletonAnimation = Skeleton(hero.gameObject, "skeleton");
			hero.fightcloud = Skeleton(hero.gameObject, "fightcloud");
			hero.poseHighlight = Particles(hero.gameObject, "poseHighlight");
			hero.rhinoEffectCover = Add<SpriteRenderer>(hero.gameObject, "effectCover");
			foreach (string name in new[] { "poseSound", "fightSound", "disappearSound", "successSound", "rhinoToCloudSound" })
			{
				// Same reflection rule as for the elevator: each name must be a public field of
				// RhinoHero.
				typeof(RhinoHero).GetField(name).SetValue(hero, Sound(hero.gameObject, name));
			}
			// The hero's path has six points, so it lasts six seconds.
			hero.pathTween = Path(hero.gameObject, (12 * side, 4), (4 * side, 2), (7 * side, 0), (4 * side, 1), (8 * side, 8), (14 * side, 14));
			if (left) heroes.rhinoHeroLeft = hero;
			else heroes.rhinoHeroRight = hero;
		}
	}

	/// <summary>
	/// Returns the Pause root. The pause button is built under a separate "PauseButton" root rather
	/// than under Pause.
	/// </summary>
	static GameObject Pause()
	{
		GameObject root = Obj("Pause");
		var view = root.AddComponent<PauseView>();
		view.clickSound = Sound(root, "clickSound");
		view.pauseButton = Button(Obj("PauseButton"), "pause", view.Show).gameObject;
		Label(root, "title", "pause");
		Button(root, "pauseClose", view.OnClose);
		Button(root, "pauseRestart", view.OnRestart, "restart");
		Button(root, "pauseHome", view.OnHome, "home");
		Button(root, "pauseRewards", view.OnRewards, "rewards");
		return root;
	}

	/// <summary>The scratch card sits apart at (300, 300) with a camera of its own.</summary>
	static void Lottery()
	{
		// Everything here is placed relative to (300, 300).
		GameObject root = Obj("Lottery", null, 300, 300);
		var view = root.AddComponent<LotteryView>();
		root.AddComponent<Animator>();
		view.scratchArea = Obj("scratchArea", root);
		Label(view.scratchArea, "scratch", "scratch");
		view.price = Obj("price", root);
		view.sadSmiley = Obj("sadSmiley", root);
		var lotteryCamera = Add<Camera>(root, "LotteryCamera");
		// The mask camera is a root object of its own placed at the same (300, 300).
		view.maskCamera = Obj("LotteryMaskCamera", null, 300, 300).AddComponent<RenderMaskTexture>();
		view.maskCamera.gameObject.AddComponent<Camera>();
		view.pool = Add<ParticlePool>(root, "pool");
		// The pool is scaled to 0.01 and clones the scratch piece prefab.
		view.pool.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		view.pool.clone = Prefabs.ScratchPiece();
		view.rewardEffects = Add<RubberReward>(root, "rewardEffects");
		view.rewardEffects.part_1 = Particles(view.rewardEffects.gameObject, "part1");
		view.rewardEffects.part_2 = Particles(view.rewardEffects.gameObject, "part2");
		// rewardView points at the same sadSmiley object as view.sadSmiley.
		view.rewardEffects.rewardView = view.sadSmiley;
		view.confetti = Particles(root, "confetti");
		view.confetti.gameObject.SetActive(false);
		view.winSound = Sound(root, "winSound", 1);
		view.looseSound = Sound(root, "looseSound", 1);
		view.appearSound = Sound(root, "appearSound");
		view.shineSound = Sound(root, "shineSound");
		view.clickSound = Sound(root, "clickSound");
		Button(root, "lotteryRestart", view.OnRestart, "restart");
		Button(root, "lotteryHome", view.OnHome, "home");
		Button(root, "lotteryRewards", view.OnRewards, "rewards");

		// The scratcher uses the lottery camera and moves a "brush" object that starts 8 units
		// below the card's centre.
		var brush = Add<BrushController>(root, "scratcher");
		brush.cam = lotteryCamera;
		brush.brush = Obj("brush", root, 0, -8);
		// Tag "Brush", layer 10, a kinematic body and a 1.2 radius circle. Layer 10 is not one of
		// the pairs Launcher ignores, so the brush can touch the layer-9 pieces.
		brush.brush.tag = "Brush";
		brush.brush.layer = 10;
		brush.brush.AddComponent<Rigidbody2D>().isKinematic = true;
		brush.brush.AddComponent<CircleCollider2D>().radius = 1.2f;
		brush.particles = Particles(brush.gameObject, "particles");
		brush.scratchSound = Sound(brush.gameObject, "scratchSound", 1);

		var hint = Add<TutorialLotteryView>(root, "lotteryHint");
		hint.fingerLottery = Obj("finger", hint.gameObject);
	}
}
