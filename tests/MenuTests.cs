using GameStats;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Theory]
	[InlineData(-1, "ChooseTheGame", 0)]
	[InlineData(150, "ChooseTheGame", 0)]
	[InlineData(250, "level_2", 200)]
	[InlineData(599, "level_3", 400)]
	[InlineData(600, "level_4", 600)]
	[InlineData(1001, "level_5", 800)]
	public void SplashWaitsThreeSecondsThenOpensTheMenuOrTheSavedBand(int saved, string scene, int scores)
	{
		// -1 stands for no saved score at all.
		if (saved >= 0)
			PlayerPrefs.SetInt("Scores", saved);
		PlayerPrefs.SetInt("Fouls", 2);
		PlayerPrefs.SetInt("GameMode", 1);
		Stats.isGameModeA = true;
		Load("Splash");
		Wait(2.9f);
		Assert.Equal("Splash", Application.loadedLevelName);
		Wait(0.2f);
		// A saved score opens its band's level at the band's start, for example 250 opens level_2
		// at 200 and 599 opens level_3 at 400. Scores of 1001 cap at level_5 with 800, and under
		// 200 go to the menu.
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(scores, Stats.scores);
		// Without a level to resume, the game falls back to mode A with no fouls. Otherwise
		// GameMode 1 restores mode B and the saved fouls.
		Assert.Equal(scores == 0, Stats.isGameModeA);
		Assert.Equal(scores == 0 ? 0 : 2, Stats.fouls);
	}

	[Fact]
	public void SplashQuitDialogOpensOnEscapeAndClosesOnEscapeOrNo()
	{
		Load("Splash");
		Escape();
		Assert.True(Shown("QuitText") && Shown("Yes") && Shown("No") && Shown("DialogGround"));
		Escape();
		Assert.False(Shown("QuitText") || Shown("No") || Shown("DialogGround"));
		Escape();
		Tap("No");
		Assert.False(Shown("QuitText") || Shown("DialogGround"));
		Escape();
		Tap("Yes");
		Assert.True(Player.HasQuit);
	}

	[Fact]
	public void MenuLabelsAndDeviceAreInRussian()
	{
		Load("ChooseTheGame");
		Player.Frame();
		Assert.Equal("ИГРА А", Text("GameALabel"));
		Assert.Equal("ЕЩЁ ИГРЫ", Text("MoreGamesLabel"));
		Pause pause = Get<Pause>("Pause");
		Assert.Same(pause.ruTexture, pause.device.mainTexture);
	}

	[Theory]
	[InlineData("GameA", true)]
	[InlineData("GameB", false)]
	public void GameModeIsConfirmedThenStartsLevelOne(string mode, bool isModeA)
	{
		Stats.isGameModeA = !isModeA;
		Stats.scores = 57;
		Load("ChooseTheGame");
		Tap(mode);
		Assert.True(Shown("Yes"));
		Assert.Equal(0, Time.timeScale);
		Tap("No");
		Assert.False(Shown("Yes"));
		Assert.Equal(1, Time.timeScale);
		Tap(mode);
		// Escape closes the confirmation and does not go on to open the quit dialog.
		Escape();
		Assert.False(Shown("Yes") || Shown("QuitText"));
		Assert.Equal(1, Time.timeScale);
		Tap(mode);
		Tap("Yes");
		Assert.Equal("level_1", Application.loadedLevelName);
		Assert.Equal(isModeA, Stats.isGameModeA);
		Assert.Equal(0, Stats.scores);
		// The first child of the chosen button marks it as selected.
		Assert.True(GameObject.Find(mode).transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void MenuPausesOnTapAndQuitsFromItsDialog()
	{
		Load("ChooseTheGame");
		AudioSource music = Get<AudioSource>("Music");
		Tap("Pause");
		Assert.True(Shown("PauseScreen") && Stats.isPaused);
		Assert.Equal(0, Time.timeScale);
		Tap("GameA");
		// Mode buttons are ignored while the menu is paused.
		Assert.False(Shown("Yes"));
		Tap("Pause");
		Assert.False(Shown("PauseScreen") || Stats.isPaused);
		Wait(3.5f);
		Assert.True(music.isPlaying);
		Assert.Equal(0.3f, music.volume);
		Escape();
		Assert.True(Shown("QuitText"));
		Assert.Equal(Vector3.one.x, GameObject.Find("adv").transform.localScale.x);
		Tap("No");
		Assert.False(Shown("QuitText"));
		// The banner shows only while the quit dialog is open. Closing that dialog returns to the
		// still-running pause, with the music down to 0.01.
		Assert.Equal(0, GameObject.Find("adv").transform.localScale.x);
		Assert.True(Shown("PauseScreen") && Stats.isPaused);
		Assert.Equal(0.01f, music.volume);
		Tap("Pause");
		Escape();
		Tap("Yes");
		Assert.True(Player.HasQuit);
	}

	[Theory]
	[InlineData(150, 3, 1, "level_4")]
	[InlineData(150, 3, 3, "ChooseTheGame")]
	[InlineData(0, 3, 1, "ChooseTheGame")]
	public void MenuResumesASavedLevelWhenTheMusicStarts(int scores, int level, int fouls, string scene)
	{
		Stats.scores = scores;
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("Fouls", fouls);
		Load("ChooseTheGame");
		// A saved Level n resumes level n + 1 at n × 200, so 3 gives level_4 at 600. No resume
		// happens with three fouls or a zero score.
		Wait(3.6f);
		Assert.Equal(scene, Application.loadedLevelName);
		if (scene == "level_4")
			Assert.Equal(600, Stats.scores);
	}

	[Fact]
	public void RatingPromptShowsOnTheThirdOpeningUntilVotedFor()
	{
		PlayerPrefs.SetInt("Launches", 1);
		Load("ChooseTheGame");
		Player.Frame();
		Assert.False(Shown("vote"));
		Load("ChooseTheGame");
		Player.Frame();
		// Each opening adds one launch, and the prompt shows on the third.
		Assert.Equal(1, GameObject.Find("vote").transform.localScale.x);
		Tap("vote_n");
		Assert.False(Shown("vote"));
		PlayerPrefs.SetInt("Launches", 14);
		Load("ChooseTheGame");
		Player.Frame();
		Tap("vote_y");
		Assert.False(Shown("vote"));
		Assert.Contains("OpenURL: market://details?id=com.Selretor.", output.ToString());
		// Voting yes sets the count far below any launch that shows the prompt, so it stays
		// hidden.
		Assert.Equal(-10000, PlayerPrefs.GetInt("Launches"));
		Load("ChooseTheGame");
		Player.Frame();
		Assert.False(Shown("vote"));
	}

	[Fact]
	public void StoreLinksOpenTheMarket()
	{
		Load("ChooseTheGame");
		Tap("OldNu");
		Tap("QP");
		Assert.Contains("OpenURL: market://details?id=com.selretor.wolfonfarm", output.ToString());
		Assert.Contains("OpenURL: market://search?q=pub:Syladex", output.ToString());
	}

	[Fact]
	public void SoundSwitchIsKeptForTheNextStart()
	{
		Load("ChooseTheGame");
		Tap("Sound");
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Shown("SoundOn"));
		Tap("Sound");
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Shown("SoundOn"));
		Tap("Sound");
		// The mute setting survives a restart of the player.
		Player.Reset();
		Load("ChooseTheGame");
		Player.Frame();
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Shown("SoundOn"));
	}
}
