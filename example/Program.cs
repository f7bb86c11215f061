// The program's start: registers the scenes, loads the Splash and runs the engine stand-in's
// player loop on commands typed one a line (see README.md).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Player.SetScenes(Scenes.BuildList());
		Application.LoadLevel("Splash");
		Player.Frame();
		string line;
		while (!Player.HasQuit && (line = Console.ReadLine()) != null)
			Run(line.Trim());
		PlayerPrefs.Save();
	}

	public static void Run(string command)
	{
		string[] words = command.Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : string.Empty;
		if (words[0] == "wait")
			Wait(float.Parse(argument, CultureInfo.InvariantCulture));
		else if (words[0] == "tap")
			Tap(argument);
		else if (words[0] == "escape")
			Escape();
		else if (words[0] == "focus")
			Player.Focus(argument == "on");
		else if (words[0] == "show")
			Show();
		else if (words[0] != string.Empty)
			Console.WriteLine("commands: wait S, tap NAME, escape, focus off, focus on, show");
	}

	/// <summary>
	/// Frames for that many seconds of unscaled time.
	/// </summary>
	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 60) && !Player.HasQuit; i++)
			Player.Frame();
	}

	/// <summary>
	/// A press on the centre of the active object of that name, one frame, a release, one frame.
	/// </summary>
	public static void Tap(string name)
	{
		if (!Press(name))
			return;
		Player.MouseUp();
		Player.Frame();
	}

	/// <summary>
	/// A press held on the centre of the active object of that name for one frame.
	/// </summary>
	public static bool Press(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Console.WriteLine("no " + name + " on screen");
			return false;
		}
		Camera camera = Camera.main;
		float pixels = Screen.height / (2 * camera.orthographicSize);
		Vector3 offset = target.transform.position - camera.transform.position;
		Player.MouseDown(new Vector3(Screen.width / 2f + offset.x * pixels, Screen.height / 2f + offset.y * pixels, 0));
		Player.Frame();
		return true;
	}

	public static void Escape()
	{
		Player.KeyDown(KeyCode.Escape);
		Player.Frame();
		Player.KeyUp(KeyCode.Escape);
		Player.Frame();
	}

	/// <summary>
	/// The scene's name, then each active object's path from its root, with its text where it
	/// has some.
	/// </summary>
	public static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		foreach (GameObject o in Player.Objects)
			if (o.transform.parent == null)
				Show(o.transform, string.Empty);
	}

	static void Show(Transform t, string path)
	{
		if (!t.gameObject.activeSelf)
			return;
		path += t.name;
		TextMesh text = t.GetComponent<TextMesh>();
		Console.WriteLine(text != null && text.text != string.Empty ? path + " \"" + text.text + "\"" : path);
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), path + "/");
	}
}
