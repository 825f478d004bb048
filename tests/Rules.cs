/*
 * Tests the brick, table, language and storage rules, then whole-game behaviour. The first tests
 * build a ConfigService directly from JSON rows through Service and Row and call its lookups. The
 * later ones start the host through Play's Game and Menu helpers, swap the live config's bricks
 * table mid-run, drop bricks, and then read the scene, the log and the saved user file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using Xunit;
using Object = UnityEngine.Object;

public class Rules : Play
{
	/// <summary>
	/// Only the bricks and tutorial tables are filled; every other table on the config keeps its
	/// default.
	/// </summary>
	static ConfigService Service(string bricks, string tutorial = "") => new ConfigService { bricks = Rows(bricks), tutorial = Rows(tutorial) };

	/// <summary>
	/// Row("a", 3, 1) yields {"id":"a","probability":3,"unlock_level":1,"reward_at":0}; reward
	/// defaults to 0.
	/// </summary>
	static string Row(string id, int probability, int unlock, int reward = 0) =>
		"{\"id\":\"" + id + "\",\"probability\":" + probability + ",\"unlock_level\":" + unlock + ",\"reward_at\":" + reward + "}";

	/// <summary>
	/// The first-session flags are off, so draws skip the tutorial and treasure paths unless a test
	/// turns a flag back on.
	/// </summary>
	static UserState Owner(params string[] bricks) => new UserState
	{
		isFirstSessionGamePlay = false, isFirstSessionLottery = false, isFirstSessionRhino = false, availableBricks = bricks.ToList()
	};

	/// <summary>
	/// Collects every result of RandomBrick, nulls included, for the given level.
	/// </summary>
	static List<string> Draws(ConfigService config, UserState user, int count, int level = 1) =>
		Enumerable.Range(0, count).Select(_ => config.RandomBrick(level, user)).ToList();

	[Fact]
	public void RandomBrickDrawsByWeightAmongUnlockedAvailableBricks()
	{
		// At level 1 only a (weight 3) and b (weight 1) qualify. c unlocks at 2, zero has weight
		// 0, never has unlock -1, and the user does not own missing. Out of 4000 draws, a is
		// expected about 3000, hence 2800 to 3200. At level 2 the weights are 3+1+4=8, so c is
		// expected about 2000.
		ConfigService config = Service(string.Join(",", Row("a", 3, 1), Row("b", 1, 1), Row("c", 4, 2), Row("zero", 0, 1), Row("never", 5, -1), Row("missing", 5, 1)));
		UserState user = Owner("a", "b", "c", "zero", "never");
		List<string> level1 = Draws(config, user, 4000);
		Assert.Equal(new[] { "a", "b" }, level1.Distinct().OrderBy(id => id));
		Assert.InRange(level1.Count(id => id == "a"), 2800, 3200);
		List<string> level2 = Draws(config, user, 4000, 2);
		Assert.Equal(new[] { "a", "b", "c" }, level2.Distinct().OrderBy(id => id));
		Assert.InRange(level2.Count(id => id == "c"), 1800, 2200);
		// A user owning no bricks gets null rather than an id.
		Assert.Null(config.RandomBrick(1, Owner()));
	}

	[Fact]
	public void TreasureComesOnTheEighthLevelOneDrawOfAFirstRhinoSessionOnly()
	{
		UserState first = Owner("a");
		first.isFirstSessionRhino = true;
		ConfigService config = Service(Row("a", 1, 1));
		// Three level-2 draws come first, so the test expects the treasure position to count only
		// level-one draws.
		Draws(config, first, 3, 2);
		List<string> draws = Draws(config, first, 20);
		// Index 7 is the eighth draw. The rabbit treasure appears exactly once in the 20 draws.
		Assert.Equal("3x3_tresor_rabbit", draws[7]);
		Assert.Single(draws, id => id != "a");
		// Without isFirstSessionRhino, no treasure is mixed in.
		Assert.All(Draws(Service(Row("a", 1, 1)), Owner("a"), 20), id => Assert.Equal("a", id));
	}

	[Fact]
	public void TutorialBricksComeInTableOrderAndTutorialIdsAreSkippedAfterTheGameplayTutorial()
	{
		// Tutorial rows carry only an id; order in the table is the dispense order.
		string tutorial = "{\"id\":\"3x1_tutorial\"},{\"id\":\"2x1_brick\"},{\"id\":\"2x2_box\"}";
		UserState user = Owner("a");
		user.isFirstSessionLottery = user.isFirstSessionGamePlay = true;
		// With both first-session flags set, all three tutorial ids come first and the weighted
		// table follows.
		Assert.Equal(new[] { "3x1_tutorial", "2x1_brick", "2x2_box", "a" }, Draws(Service(Row("a", 1, 1), tutorial), user, 4));
		user.isFirstSessionGamePlay = false;
		// A new config is built so the sequence starts over. Once the gameplay tutorial is done,
		// 3x1_tutorial is left out.
		Assert.Equal(new[] { "2x1_brick", "2x2_box", "a" }, Draws(Service(Row("a", 1, 1), tutorial), user, 3));
	}

	[Fact]
	public void NewRewardBrickComesFromTheLowestLevelNotOwnedElseNone()
	{
		// Reward levels are a=0, b=c=1, d=2, e=3. Owning a leaves b and c at the lowest level, so
		// 100 tries should yield both and nothing else.
		ConfigService config = Service(string.Join(",", Row("a", 1, 1, 0), Row("b", 1, 1, 1), Row("c", 1, 1, 1), Row("d", 1, 1, 2), Row("e", 1, 1, 3)));
		Assert.Equal(new[] { "b", "c" }, Enumerable.Range(0, 100).Select(_ => config.GetNewRewardBrick(new List<string> { "a" })).Distinct().OrderBy(id => id));
		Assert.Equal("d", config.GetNewRewardBrick(new List<string> { "a", "b", "c" }));
		Assert.Equal("e", config.GetNewRewardBrick(new List<string> { "a", "b", "c", "d" }));
		// When every reward brick is owned, the result is the empty string, not null.
		Assert.Equal("", config.GetNewRewardBrick(new List<string> { "a", "b", "c", "d", "e" }));
	}

	[Fact]
	public void TableLookupsTakeTheLastRowAtOrBelowTheLevelAndDefaultOtherwise()
	{
		var config = new ConfigService
		{
			milestones = Rows("{\"target_milestone\":1,\"distance\":8},{\"target_milestone\":2,\"distance\":10},{\"target_milestone\":5,\"distance\":15}"),
			herolevel = Rows("{\"level\":1,\"needed_bricks\":5},{\"level\":3,\"needed_bricks\":12}"),
			sessions = Rows("{\"id\":\"2x1_sticky\",\"needed_sessions\":1}"),
			global = Rows("{\"id\":\"lives\",\"value\":3}")
		};
		// Lookups pick the last row at or below the level. Level 4 falls between 2 and 5, so it
		// takes 10. Level 0 is below every row, so it takes 0.
		Assert.Equal(new[] { 0, 8, 10, 10, 15, 15 }, new[] { 0, 1, 2, 4, 5, 9 }.Select(config.MilestoneDistance));
		// Below the first hero row the default is 1, not 0.
		Assert.Equal(new[] { 1, 5, 5, 12, 12 }, new[] { 0, 1, 2, 3, 7 }.Select(config.HeroMeterFull));
		Assert.Equal(1, config.SessionsNeeded("2x1_sticky"));
		Assert.Equal(0, config.SessionsNeeded("2x1_brick"));
		Assert.Equal(3, config.GlobalSetting("lives"));
		Assert.Equal(0, config.GlobalSetting("unknown"));
	}

	[Fact]
	public void LanguageFallsBackToEnglishSubstitutesNamesAndReportsMissingTexts()
	{
		// An unknown code falls back to English and becomes current.
		Assert.Equal("en", Language.SetCurrent("xx"));
		Assert.Equal("en", Language.GetCurrent());
		Language.Instance().InjectLanguage("sv", new Dictionary<string, string> { { "hi", "Hej ${name}, ${other}" }, { "blank", "" } });
		Language.SetCurrent("sv");
		// Only placeholders with a supplied value are replaced; ${other} stays verbatim.
		Assert.Equal("Hej Bo, ${other}", Language.GetText("hi", new Dictionary<string, string> { { "name", "Bo" } }));
		Assert.Equal("", Language.GetText("blank"));
		Assert.Equal("", Language.GetText("gone"));
		// An empty value and an absent key both return "" and both log the not-found line.
		Assert.Contains("Language key: \"blank\" not found", Log);
		Assert.Contains("Language key: \"gone\" not found", Log);
	}

	[Fact]
	public void StorageSavesLoadsAndResetsTheUserFile()
	{
		// Play points persistentDataPath at a fresh temp folder, so Load starts with no file and
		// returns "".
		var storage = new StorageService();
		Assert.Equal("", storage.Load());
		storage.Save(new UserState { highscore = 12, language = "de" });
		// The second save replaces the first instead of merging.
		storage.Save(new UserState { highscore = 7, language = "fr" });
		UserState loaded = JsonMapper.ToObject<UserState>(storage.Load());
		Assert.Equal(7, loaded.highscore);
		Assert.Equal("fr", loaded.language);
		storage.Reset();
		Assert.False(File.Exists(SaveFile));
		Assert.Equal("", storage.Load());
	}

	[Theory]
	[InlineData("2x1_heavy", "2x1_slippery")]
	[InlineData("2x2_tresor_ufo", "3x3_tresor_rabbit")]
	public void SpecialAndTreasureBricksComeNineBricksApart(string first, string other)
	{
		Game(Returning(), "1x1_cube");
		// A table holding only the special brick makes it the next one dispensed. The following
		// table offers another special next to the cube, and the eight bricks after the first
		// special are asserted to be cubes.
		Table(Config, first);
		Drop();
		Table(Config, "1x1_cube", other);
		for (int i = 0; i < 8; i++) Drop();
		Assert.Equal(first + "(Clone)", Bricks[1]);
		Assert.All(Bricks.Skip(2).Take(8), id => Assert.Equal("1x1_cube(Clone)", id));
	}

	[Fact]
	public void TheFirstBrickCountsForTheSpacing()
	{
		// The starting table holds only 2x1_heavy, so the very first brick is special and the
		// spacing must count from it.
		Game(Returning(), "2x1_heavy");
		Table(Config, "1x1_cube", "2x1_slippery");
		for (int i = 0; i < 8; i++) Drop();
		Assert.All(Bricks.Skip(1).Take(8), id => Assert.Equal("1x1_cube(Clone)", id));
	}

	[Fact]
	public void BricksThatNeedMoreSessionsDoNotCome()
	{
		UserState user = Returning();
		// sessions=1 meets the cube's requirement of 1 but not the box's requirement of 2.
		user.sessions = 1;
		Menu(user);
		ConfigService config = Object.FindObjectOfType<StartMenuView>().config;
		// The table is set on the menu's config before play starts, so the first brick already
		// follows it.
		Table(config, "1x1_cube", "2x2_box");
		config.sessions = Rows("{\"id\":\"1x1_cube\",\"needed_sessions\":1},{\"id\":\"2x2_box\",\"needed_sessions\":2}");
		Do("click play", "run 1");
		for (int i = 0; i < 6; i++) Drop();
		Assert.All(Bricks, id => Assert.Equal("1x1_cube(Clone)", id));
	}

	[Fact]
	public void TheLastLifeEndsTheGameAndLivesStopAtZero()
	{
		Game(Returning(), "2x1_brick");
		CounterView counter = Object.FindObjectOfType<CounterView>();
		// Two deductions leave one life, so the game starts with three.
		for (int i = 0; i < 2; i++) counter.dispatcher.Dispatch(CounterView.DEDUCT_LIFE);
		Assert.Equal(1, Model.currentLives);
		// Returning starts at 5 sessions; the save must not yet show 6.
		Assert.False(File.Exists(SaveFile) && Saved.sessions == 6);
		counter.dispatcher.Dispatch(CounterView.DEDUCT_LIFE);
		Assert.Equal(6, Saved.sessions);
		// A further deduction after game over must not push lives below zero.
		counter.dispatcher.Dispatch(CounterView.DEDUCT_LIFE);
		Assert.Equal(0, Model.currentLives);
	}

	[Theory]
	[InlineData(50, false)]
	[InlineData(0, true)]
	public void ALostOrOutOfBricksLotteryGivesNothingAndRevealsTheLoss(int highscore, bool ownsAll)
	{
		UserState user = Returning();
		user.highscore = highscore;
		// Owning every shipped brick leaves no reward to give, which is the out-of-bricks case; a
		// highscore of 50 is the plain loss case.
		if (ownsAll) user.availableBricks = ShippedBricks.Select(b => (string)b["id"]).ToList();
		Game(user, "2x1_brick");
		Config.bricks = ShippedBricks;
		if (highscore == 0) Drop();
		Do("key A");
		RunUntil(() => Active("Lottery"));
		Assert.Contains(ownsAll ? "Loose, out of bricks" : "Warning: Loose", Log);
		// A loss must leave the saved brick list unchanged.
		Assert.Equal(user.availableBricks, Saved.availableBricks);
		Assert.False(Active("price"));
		Assert.True(Active("sadSmiley"));
		Scratch();
		Assert.False(Active("scratchArea"));
		LotteryView lottery = Object.FindObjectOfType<LotteryView>();
		Assert.True(lottery.looseSound.isPlaying);
		Assert.False(lottery.winSound.isPlaying);
		Assert.False(Active("confetti"));
		Assert.DoesNotContain("Exception", Log);
	}

	[Fact]
	public void TheRhinoIntroShowsOnceEvenForASecondRabbitInTheFirstRhinoSession()
	{
		UserState user = Returning();
		user.isFirstSessionRhino = true;
		// Clearing the intros lets the rhino intro trigger again.
		user.unlockedIntroIds.Clear();
		Game(user, "3x3_tresor_rabbit");
		Drop();
		Do("run 2.5", "click close");
		Drop();
		Do("run 1");
		// The game must not be left paused after the intro closes.
		Assert.Equal(1, UnityEngine.Time.timeScale);
		Assert.Equal(new[] { "RHINO" }, Saved.unlockedIntroIds);
	}

	[Fact]
	public void IntrosAskedForInOneFrameEachShowAndALaterIntroClosesCleanly()
	{
		UserState user = Returning();
		user.isFirstSessionRhino = true;
		user.unlockedIntroIds.Clear();
		Game(user, "3x3_tresor_rabbit");
		// The heavy table makes the next brick a special, so its intro is asked for in the same
		// frame as the rhino intro.
		Table(Config, "2x1_heavy");
		Drop();
		Do("run 2.5");
		Assert.True(Active("intro_rhino") && Active("intro_heavy"));
		Do("click close");
		Assert.False(Active("intro_rhino") || Active("intro_heavy"));
		Assert.Equal(1, UnityEngine.Time.timeScale);
		// The later intro must close without leaving the baby rhino view open or time stopped.
		Do("tap Milestone", "run 2.5", "click close", "run 0.5");
		Assert.False(Active("intro_babyRhino"));
		Assert.Equal(1, UnityEngine.Time.timeScale);
		Assert.DoesNotContain("Exception", Log);
	}
}
