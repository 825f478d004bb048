using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class Jobs : Play
{
	static readonly string[] MenuScenes = { SceneNames.Init, SceneNames.StartMenu };

	static Dictionary<string, string> Texts(string locale) => JsonMapper.ToObject<Dictionary<string, string>>(
		File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "languages", locale + ".json")));

	[Fact]
	public void Job01_StartUpMakesANewUserInTheSystemLanguageAndOpensTheMenuAfterFourSeconds()
	{
		// systemLanguage follows CurrentUICulture, so the new user gets German; the finally puts
		// the old culture back so later tests keep theirs.
		CultureInfo culture = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
		try
		{
			Start(null);
			Do("run 1");
			Assert.Contains("Init Config", Log);
			Assert.Equal(new[] { SceneNames.Init, SceneNames.Intro }, Scenes);
			Assert.Equal("de", User.language);
			Assert.Equal("de", Language.GetCurrent());
			// A new user owns only the shipped bricks whose reward_at is 0 or less.
			Assert.Equal(ShippedBricks.Where(b => (int)b["reward_at"] <= 0).Select(b => (string)b["id"]), User.availableBricks);
			// At 3.8 s the intro still shows; the next 0.4 s passes the four-second mark and the
			// menu replaces it.
			Do("run 2.8");
			Assert.Contains(SceneNames.Intro, Scenes);
			Do("run 0.4");
			Assert.Equal(MenuScenes, Scenes);
			Assert.Equal("Spielen", Text("playLabel"));
			Assert.False(Active("settings"));
		}
		finally
		{
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void Job01_SavedUserIsLoadedAndSkipOpensTheMenuAtOnce()
	{
		UserState user = Returning();
		user.language = "it";
		user.highscore = 42;
		Start(user);
		// Skip at 0.5 s opens the menu well before four seconds, and the saved highscore and
		// language survive start-up.
		Do("run 0.5", "click skip", "run 0.1");
		Assert.Equal(MenuScenes, Scenes);
		Assert.Equal(42, User.highscore);
		Assert.Equal("it", Language.GetCurrent());
	}

	[Fact]
	public void Job02_StartMenuShowsTheLogoByLanguageQuitsOnEscapeAndLoadsAfterTheClickSound()
	{
		UserState user = Returning();
		user.language = "ja";
		Menu(user);
		Assert.True(Active("logoJP"));
		Assert.False(Active("logoEN"));
		Assert.True(new[] { "settings", "rewards", "credits", "promo" }.All(Active));
		Do("click promo", "run 0.5");
		Assert.Contains("the store would open now (locale ja)", Log);
		Do("key Escape");
		Assert.True(Application.quitRequested);
		Application.quitRequested = false;
		// After 0.1 s the click sound still holds the menu; 0.2 s later Settings has replaced
		// StartMenu.
		Do("click settings", "run 0.1");
		Assert.Equal(MenuScenes, Scenes);
		Do("run 0.2");
		Assert.Equal(new[] { SceneNames.Init, SceneNames.Settings }, Scenes);
	}

	[Fact]
	public void Job03_LabelsShowTheTextsOfTheCurrentLanguageAndAnUnknownKeyIsReported()
	{
		UserState user = Returning();
		user.language = "fr";
		Menu(user);
		Dictionary<string, string> fr = Texts("fr");
		TextIDHelper[] labels = Object.FindObjectsOfType<TextIDHelper>();
		Assert.NotEmpty(labels);
		foreach (TextIDHelper label in labels) Assert.Equal(fr[label.textID], label.GetComponent<Text>().text);
		Assert.Equal("", Language.GetText("no_such_key"));
		Assert.Contains("Crashlytics report: LanguageKey Exception: Language key: \"no_such_key\" not found", Log);
	}

	[Fact]
	public void Job04_SettingsChangeTheLanguageResetTheUserAndGoBack()
	{
		UserState user = Returning();
		user.language = "de";
		user.highscore = 30;
		Menu(user);
		Do("click settings", "run 0.5");
		// In the settings list de sits at index 1 and fr at index 3.
		Assert.Equal(1, Object.FindObjectOfType<Dropdown>().value);
		Do("choose language 3");
		Assert.Equal("fr", Saved.language);
		Do("run 0.5");
		Assert.Equal(MenuScenes, Scenes);
		Assert.Equal(Texts("fr")["play"], Text("playLabel"));
		// Reset deletes the save file and starts the user over as a first-session player.
		Do("click settings", "run 0.5", "click reset");
		Assert.False(File.Exists(SaveFile));
		Assert.Equal(0, User.highscore);
		Assert.True(User.isFirstSessionGamePlay);
		Do("key Escape", "run 0.5");
		Assert.Equal(MenuScenes, Scenes);
	}

	[Fact]
	public void Job05_LanguagesScreenChangesTheLanguageAndReturnsToSettings()
	{
		Start(Returning(), SceneNames.Init, SceneNames.Languages);
		Do("run 0.5", "click lang_ja");
		Assert.Contains("Language changed: ja", Log);
		Assert.Equal("ja", Language.GetCurrent());
		Assert.Contains(SceneNames.Settings, Scenes);
		Assert.DoesNotContain(SceneNames.Languages, Scenes);
		// ja is index 11 in the settings list.
		Assert.Equal(11, Object.FindObjectOfType<Dropdown>().value);
	}

	[Fact]
	public void Job06_SoundButtonFlipsTheSoundAndSavesIt()
	{
		Menu(Returning());
		Do("click sound");
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Saved.soundIsOn);
		Assert.True(Active("soundOff"));
		Do("click sound");
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Saved.soundIsOn);
	}

	[Fact]
	public void Job07_DraggedBricksStackAndTheScoreCameraDispenserAndMusicFollow()
	{
		UserState user = Returning();
		user.highscore = user.oldHighscore = 10;
		Game(user, "2x3_tower");
		// Five 2x3_tower bricks, three units high each, give a score and height of 15, above the
		// highscore of 10, so the party is logged only once.
		for (int i = 0; i < 5; i++) Drop();
		Do("run 1");
		Assert.Equal("15", Text("score"));
		Assert.Equal(15, Model.currentHight);
		Assert.Equal(15, User.highscore);
		Assert.Single(Log.Split('\n'), l => l.Contains("Party"));
		// Bricks counts the five dropped ones plus the one waiting in the dispenser.
		Assert.Equal(6, Bricks.Count);
		Assert.All(Object.FindObjectsOfType<Brick>().Where(b => b.isDown), b => Assert.Equal(0, b.transform.position.x, 2));
		Assert.Equal(15, Object.FindObjectOfType<GameCameraView>().transform.position.y, 2);
		Assert.Equal(28, Object.FindObjectOfType<DispenserView>().transform.position.y, 2);
		// Pitch grows by 0.5 per 200 of height: 1 + 15 / 200 × 0.5 = 1.0375.
		Assert.Equal(1 + 15 / 200f * 0.5f, Object.FindObjectOfType<BackgroundMusicView>().GetComponent<AudioSource>().pitch, 3);
		Transform sky = Object.FindObjectOfType<SkyAnimationController>().transform;
		// The sky may take up to 32 s to add its first child.
		RunUntil(() => sky.childCount > 0, 32);
		Assert.True(sky.childCount > 0);
	}

	[Fact]
	public void Job08_ASpecialBrickShowsItsIntroOnceAndPlaysTheSpecialSound()
	{
		UserState user = Returning();
		user.unlockedIntroIds.Remove("HEAVY");
		Game(user, "2x1_heavy");
		Do("run 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("intro_heavy"));
		Assert.Contains("HEAVY", Saved.unlockedIntroIds);
		Do("run 2", "click close");
		Drop();
		Assert.True(Object.FindObjectOfType<DispenserView>().specialBrickSound.isPlaying);
		Do("run 1");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job09_StackingAboveTheMilestoneRaisesTheLevelFreezesTheTowerAndMovesTheMilestone()
	{
		UserState user = Returning();
		user.unlockedIntroIds.Remove("BABY_RHINO");
		Game(user, "2x3_tower");
		int first = Config.MilestoneDistance(1);
		// Drops stop on the brick that lifts the level, after ten at most; the next lines check
		// that it is the first to land above the milestone.
		for (int i = 0; i < 10 && Model.brickLevel == 1; i++) Drop();
		List<float> landed = Object.FindObjectsOfType<Brick>().Where(b => b.isDown).Select(b => b.transform.position.y).ToList();
		Assert.True(landed[^1] > first && landed[^2] <= first);
		Assert.Equal(2, Model.brickLevel);
		Do("run 2.5");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("intro_babyRhino"));
		Assert.All(Object.FindObjectsOfType<Brick>().Where(b => b.isDown), b => Assert.True(b.isFrozen));
		Do("click close", "run 3");
		// The new milestone sits the level-2 distance above the first one.
		Assert.Equal(first + Config.MilestoneDistance(2), Object.FindObjectOfType<MilestoneView>().transform.position.y, 2);
	}

	[Fact]
	public void Job10_ARabbitAttacksAndTheHeroDrivesItOff()
	{
		UserState user = Returning();
		user.isFirstSessionRhino = true;
		Game(user, "2x1_brick");
		for (int i = 0; i < 3; i++) Drop();
		// Table switches the brick dispensed next, so only the fourth drop is 3x3_tresor_rabbit.
		Table(Config, "3x3_tresor_rabbit");
		Drop();
		Table(Config, "2x1_brick");
		Drop();
		Do("run 4");
		Assert.Single(Object.FindObjectsOfType<Rabbit>());
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "carrot(Clone)");
		Assert.True(Object.FindObjectOfType<BackgroundMusicView>().villainSound.isPlaying);
		// While the rabbit is there the camera is zoomed out to 18; once it is gone the size is
		// back at 13.
		Assert.Equal(18, Object.FindObjectOfType<GameCameraView>().cam.orthographicSize, 2);
		Do("click hero", "run 1");
		Assert.Equal(2, Model.heroMeterLevel);
		Assert.Single(Object.FindObjectsOfType<RhinoHero>());
		Assert.False(Saved.isFirstSessionRhino);
		Assert.False(Active("PowerBarHint"));
		Do("run 12");
		Assert.Empty(Object.FindObjectsOfType<Rabbit>());
		Assert.Equal(13, Object.FindObjectOfType<GameCameraView>().cam.orthographicSize, 2);
		Assert.Equal(0, Object.FindObjectOfType<BackgroundMusicView>().villainSound.volume, 2);
	}

	[Fact]
	public void Job11_EachIntroPausesTheGameOnceAndARabbitShowsTheRhinoIntroInTheFirstRhinoSession()
	{
		UserState user = Returning();
		user.isFirstSessionRhino = true;
		user.unlockedIntroIds.Clear();
		Game(user, "3x3_tresor_rabbit");
		Drop();
		Do("run 1.5");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("intro_rhino"));
		Assert.Equal(new[] { "RHINO" }, Saved.unlockedIntroIds);
		Do("run 2", "click close");
		Assert.Equal(1, Time.timeScale);
		Do("tap Milestone", "run 0.5");
		Assert.True(Active("intro_babyRhino"));
		Do("run 2", "click close", "tap Milestone", "run 0.5");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job12_AFallenBrickCostsALifeAndGameOverCountsUpToTheLottery()
	{
		UserState user = Returning();
		user.highscore = user.oldHighscore = 1;
		Game(user, "1x2_column");
		for (int i = 0; i < 3; i++) Drop();
		Assert.True(Active("pause"));
		// The drag takes the brick to the bottom left of the screen, away from the tower, so it
		// falls and costs one of the three lives.
		Do("down 1000 1500", "drag 0 1500", "drag 0 100", "up");
		RunUntil(() => Model.currentLives < 3, 10);
		Assert.Contains("deduct life: 1x2_column(Clone)", Log);
		Heart[] hearts = Object.FindObjectOfType<LivesView>().hearts;
		Assert.Equal(new[] { true, true, false }, hearts.Select(h => h.active));
		Do("key A");
		Assert.Equal(6, Saved.sessions);
		Assert.Null(Object.FindObjectOfType<DispenserView>());
		RunUntil(() => Active("Lottery"));
		// Three 1x2 columns make a height of 6, which is saved as the old highscore while the
		// screen still shows the previous one.
		Assert.Equal("6", Text("heightCount"));
		Assert.Equal("1", Text("oldHighscore"));
		Assert.Equal(6, Saved.oldHighscore);
		Assert.Equal(1.1f, Object.FindObjectOfType<GameCameraView>().cam.orthographicSize, 2);
		Assert.False(Active("pause"));
	}

	[Fact]
	public void Job13_AWonLotteryGivesTheNextRewardBrickAndScratchingRevealsIt()
	{
		UserState user = Returning();
		user.isFirstSessionLottery = true;
		Game(user, "2x1_brick");
		// Set after Game, so the lottery draws from the shipped reward list.
		Config.bricks = ShippedBricks;
		Drop();
		Do("key A");
		RunUntil(() => Active("Lottery"));
		Assert.True(Active("lotteryHint"));
		string prize = User.availableBricks.Last();
		Assert.Contains(prize, new[] { "2x2_snowwhite", "3x2_castle" });
		Assert.Equal(User.availableBricks, Saved.availableBricks);
		Assert.True(Active(prize + "(Clone)"));
		Scratch();
		Assert.False(Active("scratchArea"));
		Assert.True(Active("confetti"));
		Assert.True(Object.FindObjectOfType<LotteryView>().winSound.isPlaying);
		Assert.False(Saved.isFirstSessionLottery);
		Do("click lotteryRestart", "run 0.5");
		Assert.Contains(SceneNames.Game, Scenes);
		Assert.Equal(3, Model.currentLives);
		Assert.NotNull(Object.FindObjectOfType<DispenserView>());
	}

	[Fact]
	public void Job14_PauseStopsTimeUntilCloseOrEscapeAndHomeLeavesWithTimeRunning()
	{
		Game(Returning(), "2x1_brick");
		Do("click pause");
		Assert.Equal(0, Time.timeScale);
		Do("click pauseClose");
		Assert.Equal(1, Time.timeScale);
		// Going to the background opens the Pause screen and stops time, as the pause button does.
		Do("background");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("Pause"));
		Do("key Escape", "run 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Active("Pause"));
		Assert.Contains(SceneNames.Game, Scenes);
		Do("click pause", "key Escape", "run 0.1");
		Assert.Equal(1, Time.timeScale);
		Do("click pause", "click pauseHome", "run 0.5");
		Assert.Equal(MenuScenes, Scenes);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Job15_FirstSessionTutorialRunsLeftRightDownAndIsSaved()
	{
		Start(null);
		Do("run 5", "click play", "run 2");
		Assert.Equal("3x1_tutorial(Clone)", Bricks.Single());
		Assert.True(Active("welcome"));
		Assert.False(Active("pause"));
		// The screen is 1080 wide, so from the middle at 540 a drag to 100 swipes left and a drag
		// to 1040 swipes right.
		Do("click blocker", "down 540 1500", "drag 100 1500", "up", "run 1");
		Assert.Contains("OnSwipeLeftDone", Log);
		Do("down 540 1500", "drag 1040 1500", "up", "run 1");
		Assert.Contains("OnSwipeRightDone", Log);
		// The tutorial is still open after two swipes; only the down swipe ends it and saves it.
		Assert.True(Saved.isFirstSessionGamePlay);
		Do("down 540 1500", "drag 540 1000", "up", "run 5");
		Assert.Contains("OnSwipeDownDone", Log);
		Assert.False(Saved.isFirstSessionGamePlay);
	}

	[Fact]
	public void Job16_EscapeDuringPlayGoesBackToTheMenu()
	{
		Game(Returning(), "2x1_brick");
		Do("key Escape", "run 0.5");
		Assert.Equal(MenuScenes, Scenes);
	}

	[Fact]
	public void Job17_RewardsScreenLocksMissingTowersScrollsAndPlaysATappedTower()
	{
		UserState user = Returning();
		user.availableBricks.Add("3x2_castle");
		Menu(user);
		Do("click rewards", "run 0.5");
		Assert.Equal(new[] { SceneNames.Init, SceneNames.Rewards }, Scenes);
		Transform Cover(string id) => Object.FindObjectsOfType<RewardTower>().Single(t => t.name == id).transform.Cast<Transform>().FirstOrDefault(c => c.name.StartsWith("Cover"));
		Assert.Null(Cover("3x2_castle"));
		Assert.Equal(2.7f, Cover("3x2_bridge").localScale.x, 3);
		Assert.Equal(1.8f, Cover("3x2_bridge").localScale.y, 3);
		Transform cam = Object.FindObjectOfType<RewardsTowerView>().cam.transform;
		Do("down 540 1800", "drag 540 100", "up");
		Assert.True(cam.position.y > 5);
		// Dragging back past the top stops the camera at its lower limit of 2.88; ten long upward
		// drags stop it at its upper limit of 85.
		Do("down 540 100", "drag 540 1900", "drag 540 1900", "up");
		Assert.Equal(2.88f, cam.position.y, 3);
		for (int i = 0; i < 10; i++) Do("down 540 1900", "drag 540 0", "up");
		Assert.Equal(85, cam.position.y, 3);
		Do("tap 3x2_castle");
		Assert.Equal("special", Object.FindObjectsOfType<RewardTower>().Single(t => t.name == "3x2_castle").GetComponentInChildren<Spine.Unity.SkeletonAnimation>().AnimationName);
		Do("click back", "run 0.5");
		Assert.Equal(MenuScenes, Scenes);
	}

	[Fact]
	public void Job18_CreditsGoBackOnBackAndOnEscape()
	{
		Menu(Returning());
		Do("click credits", "run 0.5");
		Assert.Equal(new[] { SceneNames.Init, SceneNames.Credits }, Scenes);
		Do("click back", "run 0.5");
		Assert.Equal(MenuScenes, Scenes);
		Do("click credits", "run 0.5", "key Escape", "run 0.5");
		Assert.Equal(MenuScenes, Scenes);
	}

	[Fact]
	public void Job19_MoreAppsPopupShowsOnEverySixthStart()
	{
		// Five starts count gameStarts up to 5 with no popup; the sixth shows it and sets the
		// count back to 0.
		for (int start = 1; start <= 5; start++)
		{
			Menu(null);
			Assert.Null(Object.FindObjectOfType<MoreAppsPopupView>());
			Assert.Equal(start, Saved.gameStarts);
		}
		Menu(null);
		Assert.NotNull(Object.FindObjectOfType<MoreAppsPopupView>());
		Assert.Equal(0, Saved.gameStarts);
		Do("click closePopup");
		Assert.Null(Object.FindObjectOfType<MoreAppsPopupView>());
	}

	[Fact]
	public void Job20_ASceneStartedAloneLoadsInitInItsPlace()
	{
		// Starting straight in Game loads Init in its place, which goes on to the intro without
		// building the game.
		Start(null, SceneNames.Game);
		Do("run 0.1");
		Assert.Equal(new[] { SceneNames.Init, SceneNames.Intro }, Scenes);
		Assert.Null(Object.FindObjectOfType<GameCameraView>());
	}
}
