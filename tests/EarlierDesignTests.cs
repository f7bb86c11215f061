using System.Collections.Generic;
using System.Linq;
using GameStats;
using UnityEngine;
using Xunit;

/// <summary>
/// The earlier level design, which no scene of example/ holds: Generator (or GeneratorTest)
/// spawning bonus eggs that return through KillEgg, with Pause on Pause_ButtonOff, foul markers,
/// Rabbit and, where asked, an OK popup.
/// </summary>
public class EarlierDesignTests : Play
{
	static string[] items;
	static bool generatorTest, popup;

	/// <summary>
	/// The fields are static because Arrangement is a static Action; xUnit makes a new instance for
	/// each test, so this resets what an earlier test set.
	/// </summary>
	public EarlierDesignTests()
	{
		items = new[] { "ClueEgg", "HealthEgg", "Bomb" };
		generatorTest = popup = false;
		// All five levels use Arrangement, so LoadLevel works with any index from 0 to 4.
		Player.SetScenes(Enumerable.Range(1, 5).Select(i => Scenes.Scene("level_" + i, Arrangement)).ToArray());
	}

	static void Arrangement()
	{
		Scenes.Common();
		GameObject menu = Scenes.Make("Menu");
		Scenes.Make("DialogGround", menu.transform, false);
		Pause pause = Scenes.Make("Pause_ButtonOff", menu.transform).AddComponent<Pause>();
		pause.device = new Material();
		for (int i = 0; i < 7; i++)
			Scenes.Make("Piece" + i, pause.transform, false);
		Scenes.Make("Music").AddComponent<AudioSource>().volume = 0;
		Scenes.Make("adv");
		Scenes.Text("Scores");
		foreach (string tag in new[] { "First Foul", "Second Foul", "Third Foul" })
			Scenes.Make(tag).tag = tag;
		// At y = -20 the basket is below every clip, which runs from y 4 to -4, so nothing is
		// caught until Spawned moves it.
		Scenes.Button("Basket", 0, -20);
		GameObject prefabs = Scenes.Make("Prefabs", null, false);
		List<GameObject> eggs = new List<GameObject>();
		foreach (string item in items)
		{
			GameObject egg = Scenes.Make(item, prefabs.transform);
			eggs.Add(egg);
			if (item == "Bomb")
			{
				egg.tag = "Anti";
				Scenes.Make("Body", egg.transform).AddComponent<Animation>();
				continue;
			}
			if (item == "ClueEgg")
				egg.AddComponent<ClueBonusEgg>();
			else
				egg.AddComponent<HealthBonusEgg>();
			egg.AddComponent<Animation>();
			egg.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
			egg.AddComponent<Rigidbody2D>();
			// ClueEgg alone gets Splash as child 2; Whole is always child 0 and Broken child 1, as
			// the tests read them by index.
			foreach (string look in new[] { "Whole", "Broken", "Splash" }.Take(item == "ClueEgg" ? 3 : 2))
				Scenes.Make(look, egg.transform);
		}
		GameObject generator = Scenes.Make("Generator");
		generator.AddComponent<SpriteRenderer>();
		// Clips C0 to C3 fall at x = -6, -2, 2, 6, from y 4 to y -4 in 2 s.
		AnimationClip[] clips = Enumerable.Range(0, 4).Select(i => new AnimationClip("C" + i, 2, new Vector3(i * 4 - 6, 4, 0), new Vector3(i * 4 - 6, -4, 0))).ToArray();
		if (generatorTest)
		{
			GeneratorTest g = generator.AddComponent<GeneratorTest>();
			g.eggs = eggs.ToArray();
			g.clips = clips;
		}
		else
		{
			Generator g = generator.AddComponent<Generator>();
			g.eggs = eggs.ToArray();
			g.clips = clips;
		}
		Animation rabbit = Scenes.Make("Rabbit").AddComponent<Animation>();
		rabbit.gameObject.AddComponent<Rabbit>();
		rabbit.clip = new AnimationClip("Rabbit1", 1);
		rabbit.AddClip(new AnimationClip("Rabbit2", 1), "Rabbit2");
		Scenes.Text("RabbitsPhrase");
		Scenes.Make("RabbitBaloon").transform.localScale = Vector3.zero;
		if (popup)
			Scenes.Button("OK", 0, 2, Scenes.Make("Popup").transform).AddComponent<OK>();
	}

	/// <summary>
	/// The clip of each item that becomes active, frame by frame, for that long.
	/// </summary>
	static List<string>[] Spawns(float seconds)
	{
		// Sized at 60 entries per second, so 24 s gives 1440.
		List<string>[] frames = new List<string>[(int)(seconds * 60)];
		HashSet<Animation> active = new HashSet<Animation>();
		for (int i = 0; i < frames.Length; i++)
		{
			Player.Frame();
			Animation[] now = Items();
			// Only items that were not active in the frame before count, so an item reused after
			// deactivation counts again.
			frames[i] = now.Where(a => !active.Contains(a)).Select(a => a.clip.name).ToList();
			active = new HashSet<Animation>(now);
		}
		return frames;
	}

	static GameObject Spawned(string item)
	{
		GameObject egg = Clones(item).Single();
		// The digit of "Ck" gives x = k * 4 - 6, the clip's column: "C2" puts the basket at x = 2,
		// in the egg's path.
		GameObject.Find("Basket").transform.position = new Vector3(egg.GetComponent<Animation>().clip.name[1] * 4 - '0' * 4 - 6, 0, 0);
		return egg;
	}

	[Theory]
	[InlineData(true, 2, "C3")]
	[InlineData(true, 0, "C0")]
	[InlineData(false, 2, "C3")]
	public void GeneratorFadesInAndSpawnsOnItsDelayBarringTheFoulsClipInModeA(bool modeA, int fouls, string barred)
	{
		items = new[] { "HealthEgg" };
		// A fixed seed keeps the counts inside the asserted ranges from run to run.
		Random.seed = 3;
		Stats.isGameModeA = modeA;
		Stats.fouls = fouls;
		Stats.scores = 7;
		Load("level_1");
		Get<Generator>("Generator").delay = 1.2f;
		List<string>[] frames = Spawns(24);
		Assert.False(Get<SpriteRenderer>("Generator").enabled);
		Assert.InRange(frames.Sum(f => f.Count), 19, 21);
		Assert.InRange(Player.Objects.Count(o => o.name == "HealthEgg(Clone)"), 3, 4);
		// In mode A the barred clip never appears; otherwise it must appear at least once.
		Assert.Equal(modeA, !frames.Any(f => f.Contains(barred)));
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 2)]
	public void GeneratorSendsAntiItemsOneOrTwoAtATimeOnDifferentClips(bool modeA, int most)
	{
		items = new[] { "Bomb" };
		Random.seed = 5;
		Stats.isGameModeA = modeA;
		Stats.scores = 7;
		Load("level_1");
		Get<Generator>("Generator").delay = 0.5f;
		List<string>[] frames = Spawns(10).Where(f => f.Count > 0).ToArray();
		Assert.Equal(most, frames.Max(f => f.Count));
		// Items that appear in one frame must all be on different clips.
		Assert.All(frames, f => Assert.Equal(f.Count, f.Distinct().Count()));
	}

	[Theory]
	[InlineData(3, 6)]
	[InlineData(5, 3)]
	[InlineData(185, 1.4f)]
	[InlineData(915, 1.55f)]
	public void GeneratorDelayFollowsTheScore(int scores, float delay)
	{
		Stats.scores = scores;
		Load("level_1");
		Assert.Equal(delay, Get<Generator>("Generator").delay);
	}

	[Theory]
	[InlineData(0, 200, 1, 1.3f)]
	[InlineData(2, 600, 3, 1.65f)]
	[InlineData(1, 200, 1, 1)]
	[InlineData(4, 800, 4, 1)]
	public void GeneratorSpeedsUpAndFadesOutToTheNextLevelAtItsScore(int level, int scores, int next, float speed)
	{
		Stats.scores = scores;
		// Loaded by index, so level 0 is level_1.
		Application.LoadLevel(level);
		Wait(0.1f);
		Assert.Equal(next, Application.loadedLevel);
		Assert.Equal(level != next, Played("Win"));
		Assert.Equal(speed, Time.timeScale);
	}

	[Fact]
	public void GeneratorPausesThroughPauseAndPlaysTheMovieAtOneThousand()
	{
		Stats.scores = 1000;
		Load("level_1");
		Assert.Equal(1001, Stats.scores);
		Assert.True(Stats.isPaused && Shown("Piece0"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Movie: Clip.mp4", output.ToString());
	}

	[Fact]
	public void GeneratorTestSpawnsAndReusesOnItsOwnSchedule()
	{
		items = new[] { "HealthEgg" };
		generatorTest = true;
		Load("level_1");
		List<string>[] frames = Spawns(6);
		Assert.InRange(frames.Sum(f => f.Count), 19, 21);
		Assert.InRange(Player.Objects.Count(o => o.name == "HealthEgg(Clone)"), 1, 12);
	}

	[Theory]
	[InlineData(1.5f, 0.95f, 6.8f)]
	[InlineData(1, 1, 2.5f)]
	public void CaughtClueEggSlowsTheGameForAWhileThenReturns(float speed, float slowed, float stay)
	{
		items = new[] { "ClueEgg" };
		Load("level_1");
		Time.timeScale = Stats.gameSpeed = speed;
		GameObject egg = Spawned("ClueEgg");
		Wait(1);
		// Child 2 is Splash and child 0 is Whole.
		Assert.True(Played("Glue") && egg.transform.GetChild(2).gameObject.activeSelf && !egg.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(slowed, Time.timeScale, 3);
		// Moved back out of reach so the returning egg is not caught again.
		GameObject.Find("Basket").transform.position = new Vector3(0, -20, 0);
		Wait(stay);
		Assert.True(egg.activeSelf);
		Assert.Equal(slowed, Stats.gameSpeed, 3);
		Wait(1);
		Assert.False(egg.activeSelf);
		Assert.Equal(speed, Time.timeScale, 3);
	}

	[Fact]
	public void CaughtHealthEggTakesAFoulBackAndSavesProgress()
	{
		items = new[] { "HealthEgg" };
		Stats.scores = 450;
		Stats.fouls = 2;
		Load("level_1");
		GameObject egg = Spawned("HealthEgg");
		Wait(1);
		Assert.True(Played("Life"));
		Assert.False(egg.activeSelf);
		Assert.Null(GameObject.FindGameObjectWithTag("Second Foul"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("First Foul"));
		Assert.Equal(1, Stats.fouls);
		// The default of -1 makes a missing key fail the comparison instead of reading as 0.
		Assert.Equal(new[] { 2, 1, 1 }, new[] { "Level", "Fouls", "GameMode" }.Select(k => PlayerPrefs.GetInt(k, -1)));
	}

	[Theory]
	[InlineData("ClueEgg")]
	[InlineData("HealthEgg")]
	public void FallenBonusEggBreaksAndReturnsAfterASecond(string item)
	{
		items = new[] { item };
		Load("level_1");
		GameObject egg = Clones(item).Single();
		Wait(2.1f);
		Assert.True(Played("Fall") && egg.transform.GetChild(1).gameObject.activeSelf && !egg.transform.GetChild(0).gameObject.activeSelf);
		Wait(0.9f);
		Assert.True(egg.activeSelf);
		Wait(0.2f);
		Assert.False(egg.activeSelf);
	}

	[Fact]
	public void RabbitSpeaksWhenItsAnimationEndsAndWaitsWhilePaused()
	{
		Stats.isPaused = true;
		Load("level_1");
		Transform balloon = GameObject.Find("RabbitBaloon").transform;
		Wait(1.5f);
		Assert.Equal(string.Empty, Text("RabbitsPhrase"));
		Stats.isPaused = false;
		Player.Frame();
		Assert.Equal(Localization.phrases[0], Text("RabbitsPhrase"));
		Assert.True(Played("RabbitSpeak"));
		Assert.Equal(1, balloon.localScale.x);
		Wait(2.1f);
		Assert.Equal(string.Empty, Text("RabbitsPhrase"));
		Assert.Equal(0, balloon.localScale.x);
		Animation rabbit = Get<Animation>("Rabbit");
		Assert.True(rabbit.isPlaying);
		Assert.Equal("Rabbit2", rabbit.clip.name);
		Stats.scores = -1;
		Load("level_1");
		Wait(1.5f);
		Assert.Equal(string.Empty, Text("RabbitsPhrase"));
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Fact]
	public void OkPopupStopsTimeUntilPressedAndReleasedOnIt()
	{
		popup = true;
		Load("level_1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, GameObject.Find("Popup").transform.localScale.x);
		// Pressing on OK and releasing away from it must leave the popup up and time stopped.
		Program.Press("OK");
		Player.MouseMove(Vector3.zero);
		Player.Frame();
		Player.MouseUp();
		Player.Frame();
		Assert.True(Shown("OK"));
		Assert.Equal(0, Time.timeScale);
		Tap("OK");
		Assert.False(Shown("Popup"));
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(5)]
	[InlineData(-1)]
	public void OkPopupClosesOnEscapeAndIsRemovedWithoutAScore(int scores)
	{
		popup = true;
		Stats.scores = scores;
		Load("level_1");
		// With scores at -1 the popup must go without Escape.
		if (scores != -1)
			Escape();
		Player.Frame();
		Assert.False(Shown("Popup"));
		Assert.Equal(1, Time.timeScale);
	}
}
