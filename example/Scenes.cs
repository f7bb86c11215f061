// The player's part: Unity builds each scene from a scene file, which is not part of the project;
// here each scene of the build list is built in code, with only the objects, names, child order
// and public fields that the scripts use. Art is left out.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each name becomes a child of the root Sounds object in every scene, created in this order,
	/// each with its own AudioSource.
	/// </summary>
	public static readonly string[] Sounds = { "Button", "Win", "Fall", "WolfOops", "Pick", "Explosion", "Lighting1", "Lighting2", "Lighting3", "Glue", "Life", "Fail", "RabbitSpeak", "TurnOn" };

	/// <summary>
	/// The menu entries of Resources/Localization/Russian.xml, one label each.
	/// </summary>
	static readonly string[] Labels = { "GameALabel", "GameBLabel", "PauseLabel", "SoundLabel", "MoreGamesLabel" };

	/// <summary>
	/// In build order: the levels first, as Generator and Pause load levels by index.
	/// </summary>
	public static KeyValuePair<string, Action>[] BuildList()
	{
		// Build indices follow this order: level_1 to level_5 are 0 to 4, Splash is 5 and
		// ChooseTheGame is 6, so a level's index is its number minus one.
		return new[]
		{
			Scene("level_1", Level), Scene("level_2", Level), Scene("level_3", Level), Scene("level_4", Level), Scene("level_5", Level),
			Scene("Splash", Splash), Scene("ChooseTheGame", Menu)
		};
	}

	public static KeyValuePair<string, Action> Scene(string name, Action build)
	{
		return new KeyValuePair<string, Action>(name, build);
	}

	public static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		// The parent is set while localPosition is still zero, so a position set afterwards is in
		// world terms; the child is appended, so children keep the order in which they are made.
		o.transform.parent = parent;
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// A thing that is tapped or caught: a box collider at a place of its own.
	/// </summary>
	public static GameObject Button(string name, float x, float y, Transform parent = null, bool active = true)
	{
		GameObject o = Make(name, parent, active);
		// World coordinates: under a parent the setter subtracts the parent's position, e.g. Yes
		// at (-1, 0) under GameA at (-8, 4.8) gets localPosition (7, -4.8).
		o.transform.position = new Vector3(x, y, 0);
		// The default size is 1 by 1, so a point within half a unit of (x, y) on both axes hits
		// it.
		o.AddComponent<BoxCollider2D>();
		return o;
	}

	public static TextMesh Text(string name, Transform parent = null, bool active = true)
	{
		return Make(name, parent, active).AddComponent<TextMesh>();
	}

	/// <summary>
	/// What every scene has: the main camera and the sounds.
	/// </summary>
	public static void Common()
	{
		GameObject camera = Make("Main Camera");
		// Camera.main finds the camera by this tag; with orthographicSize 5 and a 720-pixel screen
		// one unit is 72 pixels, so the Pause button at (-5, 4.8) is pressed at pixel (280,
		// 705.6).
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		GameObject sounds = Make("Sounds");
		foreach (string s in Sounds)
			Make(s, sounds.transform).AddComponent<AudioSource>();
	}

	static void Splash()
	{
		Common();
		Make("Splash").AddComponent<Splash>();
		GameObject quit = Make("Quit");
		// DialogGround is a hidden root object, not a child of Quit, handed to Quit through this
		// field.
		quit.AddComponent<Quit>().dialogGround = Make("DialogGround", null, false);
		Make("QuitText", quit.transform, false);
		Dialog(quit.transform);
	}

	static void Menu()
	{
		Common();
		GameObject menu = Make("Menu");
		Make("DialogGround", menu.transform, false);
		Pause pause = Button("Pause", -5, 4.8f, menu.transform).AddComponent<Pause>();
		pause.device = new Material();
		pause.ruTexture = new Texture { name = "ru" };
		pause.enTexture = new Texture { name = "en" };
		// Hidden children of Pause in this order, followed by the Yes and No that Dialog adds.
		foreach (string piece in new[] { "PauseScreen", "ResumeHint", "PausePiece1", "PausePiece2", "QuitText" })
			Make(piece, pause.transform, false);
		Dialog(pause.transform);
		Mode("GameA", -8, menu.transform).AddComponent<GameA>();
		Mode("GameB", -6.5f, menu.transform).AddComponent<GameB>();
		Make("Music").AddComponent<AudioSource>().volume = 0;
		Make("adv").transform.localScale = Vector3.zero;
		foreach (string label in Labels)
			Text(label).gameObject.AddComponent<LocalizeCurrentButton>();
		GameObject vote = Make("vote");
		// Scaled to zero but left active, so vote_y and vote_n are still found by GameObject.Find
		// and hit by Physics2D.Raycast, whose box test uses only size and position.
		vote.transform.localScale = Vector3.zero;
		vote.AddComponent<vote>();
		Button("vote_y", -1, -2, vote.transform);
		Button("vote_n", 1, -2, vote.transform);
		GameObject sound = Button("Sound", 7, 4.8f);
		sound.AddComponent<SoundButton>().soundSwitcherOn = Make("SoundOn", sound.transform);
		Button("OldNu", -3, -4).AddComponent<OldNu>();
		Button("QP", 3, -4).AddComponent<QP>();
	}

	/// <summary>
	/// A menu game-mode button: its light, its dialog text, Yes and No, all hidden.
	/// </summary>
	static GameObject Mode(string name, float x, Transform parent)
	{
		// Every mode button sits on the top row at y 4.8, with hidden Light, DialogText, Yes and
		// No children in that order.
		GameObject mode = Button(name, x, 4.8f, parent);
		Make("Light", mode.transform, false);
		Make("DialogText", mode.transform, false);
		Dialog(mode.transform);
		return mode;
	}

	static void Dialog(Transform parent)
	{
		Button("Yes", -1, 0, parent, false).AddComponent<Yes>();
		Button("No", 1, 0, parent, false).AddComponent<No>();
	}

	static void Level()
	{
		Common();
		MainScript main = Make("Game").AddComponent<MainScript>();
		// The poses index wolfs, clips, baskets and the controls below alike: 0 is LD, 1 LU, 2 RU,
		// 3 RD.
		string[] poses = { "LD", "LU", "RU", "RD" };
		Vector3[] baskets = { new Vector3(-4, -2, 0), new Vector3(-2, 1, 0), new Vector3(2, 1, 0), new Vector3(4, -2, 0) };
		main.wolfs = new GameObject[4];
		main.clips = new AnimationClip[4];
		for (int i = 0; i < 4; i++)
		{
			main.wolfs[i] = Make("Wolf_" + poses[i], null, false);
			Button("Basket", baskets[i].x, baskets[i].y, main.wolfs[i].transform);
			// From the top of the chute, past the basket, down to the ground, in 3 s.
			Vector3 top = new Vector3(Math.Sign(baskets[i].x) * 9, baskets[i].y + 2.5f, 0);
			// Four points give three stretches of 1 s each: for LD, with the basket at (-4, -2),
			// the clip runs (-9, 0.5), (-6.5, -0.75), (-4, -2), (-4, -5).
			main.clips[i] = new AnimationClip(poses[i], 3f, top, (top + baskets[i]) * 0.5f, baskets[i], new Vector3(baskets[i].x, -5, 0));
		}
		// Prefabs is hidden, so the kinds under it are inactive in the hierarchy while their own
		// flags stay true; a copy made by Instantiate lands at the root with that flag and is
		// active.
		GameObject prefabs = Make("Prefabs", null, false);
		string[] kinds = { "Egg", "Heart", "Glue", "Bomb", "Lightning" };
		main.eggs = new GameObject[kinds.Length];
		// Counts line up with kinds by index: 14 Egg, 1 Heart, 1 Glue, 2 Bomb, 2 Lightning.
		main.eggsCount = new[] { 14, 1, 1, 2, 2 };
		for (int i = 0; i < kinds.Length; i++)
		{
			GameObject egg = main.eggs[i] = Make(kinds[i], prefabs.transform);
			if (i < 3)
			{
				egg.AddComponent<Egg>();
			}
			else
			{
				// Bomb and Lightning carry the Anti tag on the outer object, while the script,
				// animation, collider, body and Whole and Broken parts go on the child Body.
				egg.tag = "Anti";
				egg = Make("Body", egg.transform);
				egg.AddComponent<BombAndLightning>();
			}
			egg.AddComponent<Animation>();
			egg.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
			egg.AddComponent<Rigidbody2D>();
			Make("Whole", egg.transform);
			Make("Broken", egg.transform);
		}
		main.wolfBomb = Make("WolfBomb", null, false);
		main.wolfLightning = Make("WolfLightning", null, false);
		main.glue = Make("GlueLayer", null, false);
		main.pause = Make("PauseScreen", null, false);
		main.adv = Make("adv", null, false);
		main.dialog = Make("Dialog", null, false);
		main.dialogText = Text("DialogText", main.dialog.transform);
		// The top-row Yes and No buttons of the level dialogs carry no script; their x places,
		// from -2 to 4, are 1.5 apart, so their 1-by-1 boxes do not overlap.
		Button("Yes", -2, 4.8f, main.dialog.transform);
		Button("No", -0.5f, 4.8f, main.dialog.transform);
		main.whatToDo = Make("WhatToDo", null, false);
		Button("No", 1, 4.8f, main.whatToDo.transform);
		main.advOnLose = Make("AdvOnLose", null, false);
		main.advOnLose.AddComponent<advOnLose>();
		Text("FinalScores", main.advOnLose.transform);
		Button("Yes", 2.5f, 4.8f, main.advOnLose.transform);
		Button("No", 4, 4.8f, main.advOnLose.transform);

		GameObject phrases = Make("Phrases");
		phrases.AddComponent<Phrases>();
		foreach (string balloon in new[] { "WolfBaloon", "RabbitBaloon", "RoboRabbitBaloon" })
			Make(balloon, phrases.transform, false);
		Text("Phrase", phrases.transform);
		Make("Light", Button("GameA", -8, 4.8f).transform, false);
		Make("Light", Button("GameB", -6.5f, 4.8f).transform, false);
		// Taken from loadedLevel: an index of 2 writes "400".
		Text("Scores").text = (Application.loadedLevel * 200).ToString();
		// Rows follow poses: the left pair at x -8, the right pair at x 8, the lower ones at y
		// -4.5 and the upper ones at y -3.
		float[,] controls = { { -8, -4.5f }, { -8, -3 }, { 8, -3 }, { 8, -4.5f } };
		for (int i = 0; i < 4; i++)
		{
			// Each control is named after its pose, with Released shown and Pressed hidden.
			GameObject control = Button(poses[i], controls[i, 0], controls[i, 1]);
			control.AddComponent<Conrols>();
			Make("Released", control.transform);
			Make("Pressed", control.transform, false);
		}
		Button("Pause", -5, 4.8f);
		GameObject sound = Button("Sound", -3.5f, 4.8f);
		sound.AddComponent<SoundButton>().soundSwitcherOn = Make("SoundOn", sound.transform);
		GameObject fouls = Make("Fouls");
		fouls.AddComponent<Fouls>();
		for (int i = 1; i <= 3; i++)
			Make("Foul" + i, fouls.transform, false);
		GameObject wolfsPhrases = Make("WolfsPharses");
		// The field is null when Resources.Load finds no WolfsPhrases file, or when what it
		// returns is not a TextAsset.
		wolfsPhrases.AddComponent<WolfsPharses>().phrasesAsset = Resources.Load("WolfsPhrases") as TextAsset;
		Text("WolfsBalloon", wolfsPhrases.transform);
	}
}
