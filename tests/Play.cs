using System;
using System.IO;
using System.Linq;
using GameStats;
using UnityEngine;
using Xunit;

// The player loop is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins with the stand-in's reset, cleared PlayerPrefs and a fresh game, with the
/// player's build list, and reads what the stand-in prints.
/// </summary>
public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter();

	protected Play()
	{
		Player.Reset();
		PlayerPrefs.DeleteAll();
		Stats.Zero();
		Stats.isPaused = Stats.isGameModeA = false;
		Stats.wolfPose = "RD";
		Player.SetScenes(Scenes.BuildList());
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Player.Frame();
	}

	protected static void Wait(float seconds)
	{
		Program.Wait(seconds);
	}

	protected static void Tap(string name)
	{
		Program.Tap(name);
	}

	protected static void Escape()
	{
		Program.Escape();
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string Text(string name)
	{
		return Get<TextMesh>(name).text;
	}

	/// <summary>
	/// Whether that sound has been played; Sounds is kept through loads, so the first one found
	/// is the one that plays.
	/// </summary>
	protected static bool Played(string sound)
	{
		return GameObject.Find("Sounds").transform.FindChild(sound).audio.isPlaying;
	}

	/// <summary>
	/// The active spawned items, each with the Animation that moves it: its own, or child 0's
	/// for the "Anti" items.
	/// </summary>
	protected static Animation[] Items()
	{
		return Player.Objects.Where(o => o.name.EndsWith("(Clone)") && o.activeSelf).Select(o => o.GetComponent<Animation>() ?? o.transform.GetChild(0).GetComponent<Animation>()).ToArray();
	}

	protected static GameObject[] Clones(string name)
	{
		return Player.Objects.Where(o => o.name == name + "(Clone)" && o.activeSelf).ToArray();
	}
}
