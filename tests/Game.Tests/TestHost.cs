using System;
using System.IO;
using UnityEngine;
using Xunit;
using Example;

// The common start of every test: clean settings, a fixed seed, no input, a fresh Lobby.
static class TestHost
{
	public static StringWriter output;
	static bool pathSet;

	public static void Setup()
	{
		if (!pathSet)
		{
			// Each process gets its own settings file, so test runs in separate processes never
			// share saved settings.
			Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".txt"));
			pathSet = true;
		}
		PlayerPrefs.DeleteAll();
		// A fixed seed makes every random choice repeat from run to run.
		UnityEngine.Random.InitState(7);
		Application.platform = RuntimePlatform.LinuxPlayer;
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", 0);
		foreach (string b in new[] { "Fire1", "Fire2", "Fire3" }) Input.SetButton(b, false);
		// The output is new for each test, so Clicked sees only this test's messages.
		output = new StringWriter();
		Host.output = output;
		Restart();
	}

	// a new start of the program: the statics as a new process has them, settings read again from the file
	public static void Restart()
	{
		Vars.natID = new int[2];
		Vars.teamSkill = new int[2];
		Vars.score = new int[2];
		Vars.ownTID = 0;
		Vars.ownPID = -1;
		Vars.selectedNat = 0;
		Vars.isGamePaused = Vars.isQuickMatch = Vars.isMouseControl = Vars.extratimeEnabled = false;
		Vars.showMenuOnStart = Vars.currentGroupToShow = Vars.currentLeagueToShow = 0;
		Vars.matchLength = Vars.difficulty = 0;
		Vars.soundsEnabled = Vars.offsideEnabled = Vars.lockPadPos = false;
		Vars.joystickCenterX = Vars.joystickCenterY = 0;
		WorldCupManager.groups = new Group[8];
		WorldCupManager.playoffMatches = new PlayoffMatch[4, 8];
		WorldCupManager.leagues = new League[4];
		WorldCupManager.fixtures = null;
		// Settings come back from the file, so a Restart alone keeps what an earlier part of the
		// test saved.
		PlayerPrefs.Reload();
		Host.Boot();
	}

	// a child (of a child ...) of the named object
	public static Transform Child(string name, params string[] path)
	{
		Transform t = Find(name).transform;
		foreach (string c in path) t = t.FindChild(c);
		return t;
	}

	public static bool Active(string name)
	{
		// Returns true if any object with the name is active, even when another object of that
		// name is not.
		foreach (GameObject go in Engine.objects)
			if (go.name == name && go.activeInHierarchy) return true;
		return false;
	}

	public static void Do(params string[] lines)
	{
		foreach (string line in lines) Host.Command(line);
	}

	// a click that changes menu, then the menu's animation
	public static void Menu(string button)
	{
		Do("click " + button, "frames 60");
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }
	public static string Sprite(string name)
	{
		Sprite s = Find(name).GetComponent<SpriteRenderer>().sprite;
		return s == null ? null : s.name;
	}
	public static bool OnScreen(string name)
	{
		Vector3 at = Find(name).transform.position;
		// Only objects within 10 units of the origin on both axes count as on screen.
		return Math.Abs(at.x) < 10 && Math.Abs(at.y) < 10;
	}
	/// <summary>
	/// This is false only if the host reported the button as not on the screen since Setup.
	/// </summary>
	public static bool Clicked(string button) { return !output.ToString().Contains("not on the screen: " + button); }

	/// <summary>
	/// These look the object up on every call, so after a scene load they give the new one.
	/// </summary>
	public static GameController Game { get { return Find("GameController").GetComponent<GameController>(); } }
	public static MenuHandler Menus { get { return Find("MenuHandler").GetComponent<MenuHandler>(); } }
	public static WorldCupManager Cup { get { return Find("WorldCupManager").GetComponent<WorldCupManager>(); } }

	// from the main menu to a quick match's first frames
	public static GameController StartQuickMatch()
	{
		Menu("MenuMainButton QuickMatch");
		Menu("MenuSelectTeamsButton Start");
		Do("click MenuTacticsButton Start", "frames 3");
		return Game;
	}

	// the players walk to their places at once: the kick-off whistle comes in a few frames
	public static void Kickoff(GameController gc)
	{
		for (int t = 0; t < 2; t++)
		{
			for (int p = 0; p < 10; p++) gc.playerTransform[t, p].position = gc.playerScripts[t, p].automovingCoords;
			gc.keeperTransform[t].position = gc.keeperScripts[t].automovingCoords;
		}
		// Waits at most 30 frames for the walk to end.
		for (int i = 0; i < 30 && gc.automoving > 0; i++) Engine.Frame();
		Assert.Equal(0, gc.automoving);
	}

	// quits the match from the pause menu, then the Lobby starts as if the match ended home-away
	public static void EndMatchAs(int home, int away)
	{
		Do("key Escape", "frames 60", "click MenuQuitButton Quit", "frames 1");
		Assert.Equal("Lobby", Engine.loadedScene);
		// The score is set after the Lobby has loaded and before its frames run, so the Lobby uses
		// it.
		Vars.score = new[] { home, away };
		Frames(60);
	}

	// from the tactics screen: our match, ended as a 3-0 win or a 0-3 loss
	public static void PlayOurMatch(bool win)
	{
		Do("click MenuTacticsButton Start", "frames 2");
		Assert.Equal("Game", Engine.loadedScene);
		// If we are away (ownTID 1) and win, ours is false and the match ends 0-3, an away win.
		bool ours = (Vars.ownTID == 0) == win;
		EndMatchAs(ours ? 3 : 0, ours ? 0 : 3);
	}

	public static void Near(Vector2 expected, Vector2 actual)
	{
		// Positions must match within 0.001.
		Assert.True(Vector2.Distance(expected, actual) < 0.001f, "expected " + expected + ", got " + actual);
	}

	public static string TextOf(Transform t) { return t.GetComponent<TextMesh>().text; }
	public static string SpriteOf(Transform t) { Sprite s = t.GetComponent<SpriteRenderer>().sprite; return s == null ? null : s.name; }
}
