using System.Linq;
using GameStats;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Indices in this order put each pose's diagonal opposite two steps on, so (i + 2) % 4 maps LD
	/// to RU and LU to RD.
	/// </summary>
	static readonly string[] Poses = { "LD", "LU", "RU", "RD" };
	MainScript main;

	/// <summary>
	/// Opens a level at that score and closes its instructions; with a kind, only items of that
	/// kind fall (0 egg, 1 heart, 2 glue, 3 bomb, 4 lightning).
	/// </summary>
	void Begin(int scores = 0, int fouls = 0, string level = "level_1", int kind = -1, bool modeA = false)
	{
		// A fixed seed makes the chutes items take the same from run to run, which the chute
		// assertions depend on.
		Random.seed = 7;
		Stats.scores = scores;
		Stats.fouls = fouls;
		Stats.isGameModeA = modeA;
		Load(level);
		main = Get<MainScript>("Game");
		if (kind >= 0)
		{
			// A fresh array zeroes every other kind, so only the chosen kind can fall.
			main.eggsCount = new int[5];
			main.eggsCount[kind] = 20;
		}
		// Closing the instructions starts play and drops the first item, so the counts must be set
		// before this tap.
		Tap("No");
	}

	static Animation Falling()
	{
		// Single throws unless exactly one item is falling, so Catch only works with one item in
		// the air.
		return Items().Single();
	}

	/// <summary>
	/// Turns the wolf to the falling item's chute, or away from it, and lets it reach the basket
	/// or the ground.
	/// </summary>
	static void Catch(bool miss = false)
	{
		int chute = System.Array.IndexOf(Poses, Falling().clip.name);
		Tap(Poses[miss ? (chute + 2) % 4 : chute]);
		// The basket is reached sooner than the ground, hence the shorter wait for a catch.
		Wait(miss ? 3.2f : 2.5f);
	}

	[Fact]
	public void LevelStartsBehindTheInstructionsThenEggsAreCaughtOrBroken()
	{
		Stats.scores = 3;
		Stats.isGameModeA = true;
		Load("level_1");
		Assert.True(Shown("WhatToDo") && Played("Win"));
		Assert.Equal(0, Time.timeScale);
		// A default of -1 makes a missing key fail. Mode A is saved as GameMode 0.
		Assert.Equal(new[] { 3, 0, 0 }, new[] { "Scores", "Fouls", "GameMode" }.Select(k => PlayerPrefs.GetInt(k, -1)));
		Get<MainScript>("Game").eggsCount = new[] { 20, 0, 0, 0, 0 };
		Tap("No");
		Assert.False(Shown("WhatToDo"));
		Assert.Single(Clones("Egg"));
		Program.Press("LD");
		Transform control = GameObject.Find("LD").transform;
		Assert.True(Shown("Wolf_LD") && control.GetChild(1).gameObject.activeSelf && !control.GetChild(0).gameObject.activeSelf);
		Assert.Equal("LD", Stats.wolfPose);
		Player.MouseUp();
		Player.Frame();
		Assert.True(control.GetChild(0).gameObject.activeSelf && !control.GetChild(1).gameObject.activeSelf);
		Catch();
		Assert.Equal(4, Stats.scores);
		Assert.Equal("4", Text("Scores"));
		Assert.True(Played("Pick"));
		Assert.Equal(1.02f, Time.timeScale, 3);
		Wait(3.3f);
		Assert.Empty(Clones("Egg"));
		Wait(0.3f);
		Catch(true);
		Assert.True(Played("Fall") && Played("WolfOops"));
		Assert.Equal(1, Stats.fouls);
		Assert.NotEqual(string.Empty, Text("Phrase"));
		// A foul drops the speed back to 1 for about two seconds before it rises again.
		Assert.Equal(1, Time.timeScale);
		Wait(2);
		Assert.Equal(1.02f, Time.timeScale, 3);
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 3)]
	public void InModeAAnEggNeverTakesTheChuteOfTheFoulsAndBombsComingTogetherTakeTwo(bool modeA, int fouls)
	{
		Begin(7, fouls, kind: 0, modeA: modeA);
		for (int i = 0; i < 24; i++)
			main.SendMessage("PutEgg");
		string[] chutes = Clones("Egg").Select(e => e.GetComponent<Animation>().clip.name).ToArray();
		// That is the egg dropped on starting plus the 24 put here.
		Assert.Equal(25, chutes.Length);
		// Poses[fouls] is LU for one foul and RD for three. Mode B is expected to use that chute
		// with this seed.
		Assert.Equal(modeA, !chutes.Contains(Poses[fouls]));
		main.eggsCount = new[] { 0, 0, 0, 20, 0 };
		// Reseeding keeps the bomb draws independent of how many eggs came before.
		Random.seed = 2;
		for (int i = 0; i < 10; i++)
		{
			Animation[] before = Items();
			main.SendMessage("PutEgg");
			string[] put = Items().Except(before).Select(a => a.clip.name).ToArray();
			Assert.Equal(put.Length, put.Distinct().Count());
		}
	}

	[Theory]
	[InlineData(3, "Explosion", "WolfBomb")]
	[InlineData(4, "Lighting3", "WolfLightning")]
	public void CaughtBombOrLightningCostsAFoulAndStopsPlay(int kind, string sound, string wolf)
	{
		Begin(kind: kind);
		Catch();
		Assert.True(Played(sound) && Shown(wolf));
		Assert.Equal(1, Stats.fouls);
		Tap("Pause");
		// During the stop both the pause button and the wolf's controls are ignored.
		Tap("LU");
		Assert.False(Shown("Wolf_LU") || Shown("PauseScreen"));
		Wait(2);
		Tap("LU");
		Assert.True(Shown("Wolf_LU") && !Shown(wolf));
	}

	[Fact]
	public void ABombCannotBeCaughtOnceTheWolfLeavesItsChuteAndFallsFreely()
	{
		Begin(kind: 3);
		string chute = Falling().clip.name;
		Tap(chute);
		// (chute + 1) % 4 is a neighbouring chute. Leaving for it and coming back is expected to
		// lose the bomb.
		Tap(Poses[(System.Array.IndexOf(Poses, chute) + 1) % 4]);
		Tap(chute);
		Wait(3.2f);
		Assert.True(Played("Fall"));
		Assert.Equal(0, Stats.fouls);
	}

	[Theory]
	[InlineData(0, 0.5f)]
	[InlineData(100, 1)]
	public void CaughtGlueSlowsTheGameByHalfForTwelveSeconds(int step, float speed)
	{
		Begin(kind: 2);
		Catch();
		// Hearts from here on stop a second glue from renewing the slowdown.
		main.eggsCount = new[] { 0, 20, 0, 0, 0 };
		Assert.True(Played("Glue") && Shown("GlueLayer"));
		Assert.Equal(0.5f, Time.timeScale);
		// A score step sets the speed over the glue, which then gives nothing back.
		Stats.scores = step;
		Player.Frame();
		Stats.scores++;
		Assert.Equal(speed, Time.timeScale);
		// The glue lasts 12 seconds of game time, while this wait is in real seconds. At speed 0.5
		// that is 24 real seconds, so after 23 the layer is still up.
		Wait(12 / speed - 1);
		Assert.True(Shown("GlueLayer"));
		Wait(1.2f);
		Assert.False(Shown("GlueLayer"));
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(2, 1)]
	[InlineData(0, 0)]
	public void CaughtHeartTakesAFoulBack(int fouls, int left)
	{
		// With no fouls a heart leaves the count at 0 rather than going below it.
		Begin(fouls: fouls, kind: 1);
		Catch();
		Assert.True(Played("Life"));
		Assert.Equal(left, Stats.fouls);
	}

	[Theory]
	[InlineData("level_1", 199, "level_2")]
	[InlineData("level_4", 799, "level_5")]
	public void TheNextLevelLoadsOnceAtItsScore(string level, int scores, string next)
	{
		// A catch takes 199 to 200 and 799 to 800, the scores at which the next level opens.
		Begin(scores, level: level, kind: 0);
		Catch();
		Assert.Equal(next, Application.loadedLevelName);
		Assert.Equal(scores + 1, PlayerPrefs.GetInt("Scores"));
		Assert.True(Shown("WhatToDo"));
		Tap("No");
		// Waiting after closing the instructions checks that the level is not loaded a second
		// time.
		Wait(1);
		Assert.Equal(next, Application.loadedLevelName);
		Assert.False(Shown("WhatToDo"));
	}

	[Fact]
	public void AtOneThousandTheGameEndsWithTheMovie()
	{
		Begin(999, level: "level_5", kind: 0);
		Catch();
		// One catch from 999 is expected to leave 1001 here.
		Assert.Equal(1001, Stats.scores);
		Assert.True(Shown("PauseScreen"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Movie: Clip.mp4", output.ToString());
		Assert.DoesNotContain("Exception", output.ToString());
	}

	[Theory]
	[InlineData("Yes", "level_1")]
	[InlineData("No", "ChooseTheGame")]
	public void TheThirdFoulEndsTheGame(string answer, string scene)
	{
		Begin(42, 2, kind: 0);
		Catch(true);
		// The loss sound and screen come only after a two-second delay.
		Assert.False(Played("Fail") || Shown("AdvOnLose"));
		Wait(2);
		Assert.True(Played("Fail") && Shown("AdvOnLose"));
		Assert.Equal("42", Text("FinalScores"));
		// The saved score is deleted once the game is lost.
		Assert.False(PlayerPrefs.HasKey("Scores"));
		Tap("Pause");
		Assert.False(Shown("PauseScreen"));
		Tap(answer);
		Assert.Equal(scene, Application.loadedLevelName);
		// Yes starts again from zero, while No keeps the final score.
		Assert.Equal(answer == "Yes" ? 0 : 42, Stats.scores);
	}

	[Fact]
	public void PauseDialogsAndFocusStopPlay()
	{
		Begin(12, 1);
		Stats.scores = 13;
		Tap("Pause");
		Assert.True(Shown("PauseScreen"));
		// Pausing saves the current score. Losing focus below does the same and also pauses.
		Assert.Equal(13, PlayerPrefs.GetInt("Scores"));
		Assert.Equal(0, Time.timeScale);
		Tap("Pause");
		Assert.Equal(1, Time.timeScale);
		Stats.scores = 14;
		Player.Focus(false);
		Player.Focus(true);
		Assert.True(Shown("PauseScreen"));
		Assert.Equal(14, PlayerPrefs.GetInt("Scores"));
		Tap("Pause");
		Tap("GameB");
		Assert.Equal("Начать игру Б?", Text("DialogText"));
		Tap("No");
		Assert.False(Shown("Dialog"));
		Escape();
		Assert.Equal("Выйти из игры?", Text("DialogText"));
		Assert.True(Shown("adv"));
		Escape();
		Assert.False(Shown("Dialog") || Shown("adv"));
		Tap("GameA");
		Assert.Equal("Начать игру А?", Text("DialogText"));
		Tap("Yes");
		Player.Frame();
		Assert.True(Stats.isGameModeA && Shown("WhatToDo"));
		Assert.Equal(0, Stats.scores + Stats.fouls);
		Tap("No");
		Escape();
		Tap("Yes");
		Assert.True(Player.HasQuit);
	}

	[Theory]
	[InlineData("level_1", 3, "Заяц, я за тобой вообще-то.", "У меня здесь дел полно.", "RabbitBaloon")]
	[InlineData("level_5", 850, "Ты что с Зайцем  сделал?!", "Тебя вот на него поймал.", "RoboRabbitBaloon")]
	public void LevelDialogsTakeTurnsAndClear(string level, int scores, string wolf, string rabbit, string balloon)
	{
		// Starting one point short makes the line fire on reaching exactly this score.
		Begin(scores - 1, level: level);
		Stats.scores = scores;
		Player.Frame();
		Assert.True(Shown("WolfBaloon"));
		Assert.Equal(wolf, Text("Phrase"));
		Wait(1.6f);
		Assert.True(Shown(balloon) && !Shown("WolfBaloon"));
		Assert.Equal(rabbit, Text("Phrase"));
		Wait(1.6f);
		Assert.False(Shown(balloon));
		Assert.Equal(string.Empty, Text("Phrase"));
	}

	[Fact]
	public void RecordIsAnnouncedOnlyOverASavedOne()
	{
		// The first record is saved without being announced. Only beating a saved one is
		// announced.
		Begin(5);
		Stats.scores = 6;
		Player.Frame();
		Assert.Equal(string.Empty, Text("Phrase"));
		Assert.Equal(6, PlayerPrefs.GetInt("Record"));
		Begin(6);
		Stats.scores = 7;
		Player.Frame();
		Assert.Equal("Ха-ха, Волк, рекорд! РЕКО-О-ОРД!!!", Text("Phrase"));
	}

	[Fact]
	public void ANewItemIsAnnouncedOnceThenPickedRemarked()
	{
		Begin(kind: 1);
		Assert.True(Shown("RabbitBaloon"));
		Assert.NotEqual(string.Empty, Text("Phrase"));
		Catch();
		Assert.True(Shown("WolfBaloon"));
		Wait(3.6f);
		Assert.Single(Clones("Heart"));
		Assert.Equal(string.Empty, Text("Phrase"));
	}

	[Fact]
	public void FoulMarkersBlinkOutAndComeBack()
	{
		Begin(fouls: 1);
		Assert.True(Shown("Foul1") && Shown("Foul2") && !Shown("Foul3"));
		Stats.fouls = 0;
		Player.Frame();
		Assert.True(Shown("Foul1") && Shown("Foul2") && Shown("Foul3"));
		Stats.fouls = 1;
		// A new foul makes its marker blink before it stays hidden. It is still up at 0.7 s, gone
		// by 1.1 s and still gone at 2.7 s.
		Wait(0.7f);
		Assert.True(Shown("Foul3"));
		Wait(0.4f);
		Assert.False(Shown("Foul3"));
		Wait(1.6f);
		Assert.False(Shown("Foul3"));
		Assert.True(Shown("Foul2"));
		// Taking the foul back shows the marker again on the next frame.
		Stats.fouls = 0;
		Player.Frame();
		Assert.True(Shown("Foul3"));
	}

	[Fact]
	public void SoundsPlayFromTheirChildAndAreKeptThroughLoads()
	{
		Load("ChooseTheGame");
		SoundPlayer.PlaySound("Fall");
		SoundPlayer.PlaySound("Pick");
		GameObject sounds = GameObject.Find("Sounds");
		// Fall starts 0.275 s into its clip, while Pick starts from the beginning.
		Assert.Equal(0.275f, sounds.transform.FindChild("Fall").audio.time);
		Assert.Equal(0, sounds.transform.FindChild("Pick").audio.time);
		Assert.True(Played("Pick"));
		Load("level_1");
		// The Sounds object outlives the scene load, and the level's opening sound plays through
		// it.
		Assert.True(sounds);
		Assert.True(sounds.transform.FindChild("Win").audio.isPlaying);
	}

	[Fact]
	public void WolfLineShowsForFiveSecondsAtItsScore()
	{
		Begin(9);
		Transform balloon = GameObject.Find("WolfsPharses").transform;
		Stats.scores = 10;
		Player.Frame();
		Assert.Equal(1, balloon.localScale.x);
		Assert.Equal("Десяточка есть!", Text("WolfsBalloon"));
		// The line stays up for five seconds, and score 11 does not bring it back.
		Wait(4.9f);
		Assert.Equal(1, balloon.localScale.x);
		Wait(0.2f);
		Assert.Equal(0, balloon.localScale.x);
		Stats.scores = 11;
		Wait(0.5f);
		Assert.Equal(0, balloon.localScale.x);
	}
}
