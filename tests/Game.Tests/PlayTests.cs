/*
 * Plays the game through TestHost the way a player would, one fact per feature: the lobby and its
 * settings, quick-match setup, a full match, keyboard and touch control, the pause menu, the world
 * cup, the league, star unlocks, sounds, the camera and the outside links. Each test starts with
 * Setup and then drives the game with typed host commands, menu clicks and frames. It checks the
 * result through on-screen text and sprite names, Vars, PlayerPrefs and the managers' static
 * state. Restart boots the host again on the same PlayerPrefs, which is how saving is checked. The
 * class joins the "Game" collection because all of this state is static and shared.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TestHost;

// One test for each thing the game offers, played through the host the way a player would.
[Collection("Game")]
public class PlayTests
{
	/// <summary>
	/// The nation list the menus index with Vars.natID and Vars.selectedNat.
	/// </summary>
	static List<Nation> Nations { get { return WorldCupManager._nations; } }

	[Fact]
	public void LobbyStarts_MainMenuShows_SettingsLoadFromPlayerPrefs()
	{
		// With empty PlayerPrefs the settings take their defaults: match length index 1 (3 min),
		// difficulty 0 and the default pad centre. A frame runs after each boot before Vars is
		// read.
		Setup();
		Frames(1);
		Assert.Contains("scene Lobby", output.ToString());
		Assert.True(OnScreen("MenuMain"));
		Assert.False(OnScreen("MenuOptions"));
		Assert.True(Vars.soundsEnabled && Vars.lockPadPos && Vars.offsideEnabled);
		Assert.Equal(1, Vars.matchLength);
		Assert.Equal(0, Vars.difficulty);
		Assert.Equal(14.5833f, Vars.joystickCenterX);

		// Each setting is written to PlayerPrefs and the host booted again, so the second set of
		// asserts proves the lobby reads them back rather than keeping the old Vars.
		PlayerPrefs.SetInt("sound", 0);
		PlayerPrefs.SetInt("lockPadPos", 0);
		PlayerPrefs.SetFloat("joystickCenterX", 20.5f);
		PlayerPrefs.SetFloat("joystickCenterY", 30.25f);
		PlayerPrefs.SetInt("offsideEnabled", 0);
		PlayerPrefs.SetInt("matchLength", 2);
		PlayerPrefs.SetInt("difficulty", 2);
		Restart();
		Frames(1);
		Assert.False(Vars.soundsEnabled || Vars.lockPadPos || Vars.offsideEnabled);
		Assert.Equal(20.5f, Vars.joystickCenterX);
		Assert.Equal(30.25f, Vars.joystickCenterY);
		Assert.Equal(2, Vars.matchLength);
		Assert.Equal(2, Vars.difficulty);
		Assert.True(OnScreen("MenuMain"));
	}

	[Fact]
	public void Options_LengthOffsidesSounds_SavedAndBackOnNextStart()
	{
		Setup();
		Menu("MenuMainButton Options");
		Assert.True(OnScreen("MenuOptions"));
		Assert.Equal("Match Length 3 min", Text("MenuOptionsText MatchLength"));
		Assert.Equal("checkBox_0", Sprite("MenuOptionsButton Offsides"));
		// The length starts at index 1. The first DecTime gives 0 ("1 min") and the second stays
		// at 0, so the lower end holds.
		Do("click MenuOptionsButton DecTime", "click MenuOptionsButton DecTime");
		Assert.Equal("Match Length 1 min", Text("MenuOptionsText MatchLength"));
		Assert.Equal(0, Vars.matchLength);
		Do("click MenuOptionsButton IncTime", "click MenuOptionsButton IncTime");
		Assert.Equal("Match Length 5 min", Text("MenuOptionsText MatchLength"));
		// Two Inc clicks take 2 to 3 ("10 min"), and the second stays at 3, so the upper end holds
		// too.
		Do("click MenuOptionsButton IncTime", "click MenuOptionsButton IncTime");
		Assert.Equal("Match Length 10 min", Text("MenuOptionsText MatchLength"));
		Assert.Equal(3, Vars.matchLength);
		// After these clicks checkBox_1 stands for off and checkBox_0 for on.
		Do("click MenuOptionsButton Offsides", "click MenuOptionsButton Sounds");
		Assert.False(Vars.offsideEnabled || Vars.soundsEnabled);
		Assert.Equal("checkBox_1", Sprite("MenuOptionsButton Offsides"));
		Assert.Equal("checkBox_1", Sprite("MenuOptionsButton Sounds"));
		Menu("MenuOptionsButton Back");
		Assert.True(OnScreen("MenuMain"));

		// After a reboot the options menu must show the saved state. Clicking Sounds again turns
		// it back on and stores 1 under "sound".
		Restart();
		Frames(1);
		Assert.Equal(3, Vars.matchLength);
		Assert.False(Vars.offsideEnabled || Vars.soundsEnabled);
		Menu("MenuMainButton Options");
		Assert.Equal("Match Length 10 min", Text("MenuOptionsText MatchLength"));
		Assert.Equal("checkBox_1", Sprite("MenuOptionsButton Offsides"));
		Do("click MenuOptionsButton Sounds");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void QuickMatchSetup_TeamsTacticsDifficulty_StartLoadsGame()
	{
		Setup();
		Menu("MenuMainButton QuickMatch");
		Assert.True(OnScreen("MenuSelectTeams"));
		Assert.True(Vars.isQuickMatch);
		// The star sprite index is AISkill - 1, so skills 1..5 show stars_0..stars_4.
		Nation home = Nations[Vars.natID[0]], away = Nations[Vars.natID[1]];
		Assert.Equal(home.longname, Text("MenuSelectTeamsText HomeTeam"));
		Assert.Equal(away.longname, Text("MenuSelectTeamsText AwayTeam"));
		Assert.Equal(away.longname, Sprite("MenuSelectTeams FlagAway"));
		Assert.Equal("stars_" + (home.AISkill - 1), Sprite("MenuSelectTeams StarsHome"));

		// The home nation is set to the last one to check the wrap. Inc goes from Count - 1 to 0,
		// and Dec from 0 goes back to Count - 1.
		Vars.natID[0] = Nations.Count - 1;
		Do("click MenuSelectTeamsButton IncHome");
		Assert.Equal(0, Vars.natID[0]);
		Assert.Equal(Nations[0].longname, Text("MenuSelectTeamsText HomeTeam"));
		Assert.Equal(Nations[0].longname, Sprite("MenuSelectTeams FlagHome"));
		Do("click MenuSelectTeamsButton DecHome");
		Assert.Equal(Nations.Count - 1, Vars.natID[0]);
		// Away nation 4 with one Dec gives nation 3, whose stars, name and later formation and
		// keeper skin are checked.
		Vars.natID[1] = 4;
		Do("click MenuSelectTeamsButton DecAway");
		Assert.Equal("stars_" + (Nations[3].AISkill - 1), Sprite("MenuSelectTeams StarsAway"));
		Assert.Equal(Nations[3].longname, Text("MenuSelectTeamsText AwayTeam"));

		Menu("MenuSelectTeamsButton Start");
		Assert.True(OnScreen("MenuTactics"));
		FormationManager fm = Menus.formationManager;
		Formations form = Nations[Nations.Count - 1].formation;
		Assert.Equal(form, Vars.formations[0]);
		Assert.Equal(fm.FormationToString(form), Text("MenuTacticsText TacticHome"));
		// The test moves its own copy of the formation with ChangeFormation(form, true), the same
		// step the click must take, and compares the two.
		Do("click MenuTacticsButton IncTacticHome");
		form = fm.ChangeFormation(form, true);
		Assert.Equal(form, Vars.formations[0]);
		Assert.Equal(fm.FormationToString(form), Text("MenuTacticsText TacticHome"));
		// Each of the ten home position buttons must sit where GetButtonPos places that
		// formation's position and side.
		for (int i = 0; i < 10; i++)
			Assert.Equal((Vector3)fm.GetButtonPos(fm.GetPosition(form, i), fm.GetSide(form, i)), Child("ButtonsHome", "Button" + i).localPosition);
		// The away tactic button does nothing: the click is not taken and the away formation stays
		// the nation's own.
		Do("click MenuTacticsButton IncTacticAway");
		Assert.False(Clicked("MenuTacticsButton IncTacticAway"));
		Assert.Equal(Nations[3].formation, Vars.formations[1]);

		// Difficulty starts at Easy (0), where Dec stays. One Inc gives Normal, and two more stop
		// at Hard (2), which is also saved.
		Assert.Equal("Difficulty: Easy", Text("MenuTactics DifficultyText"));
		Do("click MenuTacticsButton DecDifficulty");
		Assert.Equal(0, Vars.difficulty);
		Do("click MenuTacticsButton IncDifficulty");
		Assert.Equal("Difficulty: Normal", Text("MenuTactics DifficultyText"));
		Do("click MenuTacticsButton IncDifficulty", "click MenuTacticsButton IncDifficulty");
		Assert.Equal("Difficulty: Hard", Text("MenuTactics DifficultyText"));
		Assert.Equal(2, PlayerPrefs.GetInt("difficulty"));

		// Start loads the Game scene, which takes one frame.
		Do("click MenuTacticsButton Start", "frames 1");
		Assert.Equal("Game", Engine.loadedScene);
		Assert.Contains("scene Game", output.ToString());
		Assert.Equal(Nations[3].skinPreset, Vars.keeperSkin[1]);
	}

	/// <summary>
	/// Counts active objects by exact name; prefab copies carry the "(Clone)" suffix, as in
	/// "Player_(Clone)".
	/// </summary>
	static int CountActive(string name)
	{
		int n = 0;
		foreach (GameObject go in Engine.objects)
			if (go.name == name && go.activeInHierarchy) n++;
		return n;
	}

	// runs frames until the final result menu shows (half time or full time)
	static void PlayPeriod(GameController gc)
	{
		// Up to 8000 frames for a half. 400 running frames read 9..11 minutes, so a minute is
		// about 40 frames and a 45-minute half about 1800. The extra 60 frames let the result menu
		// settle.
		for (int i = 0; i < 8000 && !gc.finalMenuVisible; i++) Engine.Frame();
		Assert.True(gc.finalMenuVisible);
		Frames(60);
	}

	[Fact]
	public void Match_IntroKickoffClockHalfAndFullTime_BackToLobby()
	{
		Setup();
		// Match length 0 (1 min) is saved before the reboot so the match uses it.
		PlayerPrefs.SetInt("matchLength", 0);
		Restart();
		GameController gc = StartQuickMatch();
		Do("button Fire2 on");
		// Ten outfield players per team, two keepers, two line referees and one ball. The logos
		// show the teams during the intro, before the clock runs.
		Assert.Equal(20, CountActive("Player_(Clone)"));
		Assert.Equal(2, CountActive("Keeper_(Clone)"));
		Assert.Equal(2, CountActive("LineRef_(Clone)"));
		Assert.Equal(1, CountActive("Ball_(Clone)"));
		Assert.True(Active("LogoH") && Active("LogoA"));
		Assert.Equal(Nations[Vars.natID[0]].shortname, Child("LogoH", "Teamname").GetComponent<TextMesh>().text);
		Assert.False(gc.timerEnabled);

		for (int i = 0; i < 1500 && !gc.timerEnabled; i++) Engine.Frame();
		Assert.True(gc.timerEnabled);
		Assert.False(Active("LogoH") || Active("LogoA"));
		Vector3 kickoffSpot = gc.ballTransform.position;
		// 1 minute a match: 0.66 s of running clock a match minute
		for (int ticking = 0; ticking < 400; Engine.Frame())
			if (gc.timerEnabled) ticking++;
		Assert.InRange(int.Parse(Text("TimeText")), 9, 11);
		Assert.NotEqual(kickoffSpot, gc.ballTransform.position);

		// After the first half: period 1, clock "45+", and the result menu with the score and no
		// Rematch. The pause button has no effect while that menu shows.
		PlayPeriod(gc);
		Assert.Equal(1, gc.period);
		Assert.Equal("45+", Text("TimeText"));
		Assert.True(OnScreen("MenuFinalResult"));
		Assert.Equal(Vars.score[0] + "-" + Vars.score[1], Text("MenuFinalResult Text"));
		Assert.Equal("" + Vars.score[0], Text("ScoreTextH"));
		Assert.False(OnScreen("MenuFinalResultButton Rematch"));
		Do("click PauseButton");
		Assert.False(Vars.isGamePaused);

		// Continue starts period 2 with the clock at "45". At the end of the second half the clock
		// reads "90+" and Rematch is offered.
		Menu("MenuFinalResultButton Continue");
		Assert.Equal(2, gc.period);
		Assert.Equal("45", Text("TimeText"));
		PlayPeriod(gc);
		Assert.Equal("90+", Text("TimeText"));
		Assert.Equal(Vars.score[0] + "-" + Vars.score[1], Text("MenuFinalResult Text"));
		Assert.True(OnScreen("MenuFinalResultButton Rematch"));

		// a rematch starts again at 0, and can be paused
		Menu("MenuFinalResultButton Rematch");
		Assert.Equal(1, gc.period);
		Assert.Equal("0", Text("TimeText"));
		// The first click pauses. The second click and ContinueClick leave the pause before the
		// rematch is played on.
		Menu("PauseButton");
		Assert.True(Vars.isGamePaused);
		Menu("PauseButton");
		gc.ContinueClick();
		PlayPeriod(gc);
		Menu("MenuFinalResultButton Continue");
		Assert.Equal("Lobby", Engine.loadedScene);
		Assert.True(OnScreen("MenuMain"));
	}

	[Fact]
	public void Keyboard_MoveSwitchShootScore_AndTouchPadOnPhone()
	{
		Setup();
		GameController gc = StartQuickMatch();
		Kickoff(gc);
		Frames(40);
		// Forty frames after kick-off one of our ten players, 0..9, is controlled and flagged
		// isPlayer.
		int own = Vars.ownPID;
		Assert.InRange(own, 0, 9);
		Assert.True(gc.playerScripts[0, own].isPlayer);

		// the ball goes to another of ours: he becomes the controlled player
		int other = own == 9 ? 8 : 9;
		gc.ballTransform.position = gc.playerTransform[0, other].position + new Vector3(0.05f, 0, 0);
		Frames(40);
		Assert.Equal(other, Vars.ownPID);
		Assert.True(gc.playerScripts[0, other].isPlayer);
		Assert.False(gc.playerScripts[0, own].isPlayer);

		// the axis moves him
		Transform player = gc.playerTransform[0, other];
		float x = player.position.x;
		// Thirty frames at full right axis must move him more than 0.2 to the right.
		Do("axis Horizontal 1", "frames 30");
		Assert.True(player.position.x > x + 0.2f);
		Do("axis Horizontal 0");

		// Fire2 passes to a team-mate, Fire3 slides
		gc.ballTransform.position = player.position;
		// With the ball at his feet, three frames of Fire2 pass it. The ball moves, he is stored
		// as the team's last controller and some team-mate is marked to receive it.
		Do("frames 3", "button Fire2 on", "frames 3", "button Fire2 off");
		Assert.True(gc.ballScript.speed > 0);
		Assert.Equal(other, gc.lastControllersPID[0]);
		bool receiver = false;
		for (int p = 0; p < 10; p++) receiver |= gc.playerScripts[0, p].isReceivingAutopass;
		Assert.True(receiver);
		Do("button Fire3 on", "frames 3", "button Fire3 off");
		bool sliding = false;
		for (int p = 0; p < 10; p++) sliding |= gc.playerScripts[0, p].slideTackle;
		Assert.True(sliding);
		Frames(60);

		// the stick let go as Fire1 is: he shoots the way he runs
		gc.ballTransform.position = player.position;
		// The stick is released in the same frame as Fire1. The shot must still take his running
		// direction, speed 0.069 to 3 places. With x moving by cos and y by minus sin as in
		// TempBall, 300..360 is rightwards and up.
		Do("axis Horizontal 1", "frames 10", "button Fire1 on", "frames 4", "axis Horizontal 0", "button Fire1 off", "frames 2");
		Assert.Equal(0.069f, gc.ballScript.speed, 3);
		Assert.Equal(gc.playerScripts[0, Vars.ownPID].direction, gc.ballScript.angle);
		Assert.InRange(gc.ballScript.angle, 300, 360);
		// The ball is stopped so the shot does not carry into the next step.
		gc.ballScript.speed = gc.ballScript.zSpeed = gc.ballScript.height = 0;
		Frames(60);

		// in front of the opponents' goal: Fire1 held, then let go, shoots into the net
		float goalY = gc.homeSide == 1 ? -7.2f : 7.2f, dir = goalY > 0 ? 1 : -1;
		gc.keeperTransform[0].position = gc.keeperTransform[1].position = new Vector3(-5, 0, 0);
		player.position = new Vector3(0, goalY - dir * 1.2f, 0);
		gc.ballTransform.position = new Vector3(0, goalY - dir * 1.1f, 0);
		Do("axis Vertical " + dir, "frames 5", "button Fire1 on", "frames 4", "button Fire1 off", "frames 60");
		Assert.Equal(1, Vars.score[0]);
		Assert.Equal("1", Text("ScoreTextH"));
		Do("axis Vertical 0");

		// a phone: a touch moves the pad's centre, a held touch moves the player, a touch on A is Fire1
		Do("platform Android");
		Vars.lockPadPos = false;
		Kickoff(gc);
		Joystick pad = gc.GetComponent<Joystick>();
		Do("touch 100 100 Began", "frames 1");
		Assert.Equal(100 * 100f / Screen.width, Vars.joystickCenterX, 3);
		Assert.True(Vector2.Distance(new Vector2(100, 100), pad.GetJoystickCenter()) < 0.01f);
		float moved = 0;
		// A touch held 100 pixels right of the centre must move the controlled player right. He is
		// read again each frame because control can pass to another player.
		for (int i = 0; i < 60; i++)
		{
			player = gc.playerTransform[0, Vars.ownPID];
			x = player.position.x;
			Do("touch 200 100 Moved", "frames 1");
			moved += player.position.x - x;
		}
		Assert.True(moved > 0.2f);
		// A touch near the right edge at y 280 is button A (index 0) in that frame only. With no
		// touch in the next frame it reads off.
		Do("touch " + (Screen.width - 100) + " 280 Stationary", "frames 1");
		Assert.True(pad.GetButton(0));
		Do("frames 1");
		Assert.False(pad.GetButton(0));
		// a quick tap on A counts in the frame it begins
		Do("touch " + (Screen.width - 100) + " 280 Began", "frames 1");
		Assert.True(pad.GetButton(0));

		// rolling right, just above or just below 0 degrees, the ball spins the same way
		int[] spin = new int[2];
		for (int i = 0; i < 2; i++)
		{
			gc.ballTransform.position = new Vector3(-4.5f, 0, 0);
			gc.ballScript.angle = i == 0 ? 10 : 350;
			gc.ballScript.speed = 0.1f;
			Frames(1);
			// The frame number is read from the sprite name after its underscore, as the sheets
			// name their sprites sheet_index.
			int before = int.Parse(SpriteOf(Child("Ball_(Clone)", "Sprites", "ball")).Split('_')[1]);
			Frames(1);
			spin[i] = (int.Parse(SpriteOf(Child("Ball_(Clone)", "Sprites", "ball")).Split('_')[1]) - before + 7) % 7;
		}
		Assert.Equal(spin[0], spin[1]);
	}

	[Fact]
	public void PauseMenu_ZoomSoundsLockPad_QuitCountsAsLost()
	{
		Setup();
		GameController gc = StartQuickMatch();
		Kickoff(gc);
		// Escape pauses and opens the quit menu without quitting. Over 120 paused frames neither
		// the clock nor the ball may change.
		Do("key Escape", "frames 60");
		Assert.True(Vars.isGamePaused);
		Assert.True(OnScreen("MenuQuit"));
		Assert.False(Engine.quitRequested);
		Assert.Equal("checkBox_0", Sprite("MenuQuitButton Sounds"));
		string clock = Text("TimeText");
		Vector3 ball = gc.ballTransform.position;
		Frames(120);
		Assert.Equal(clock, Text("TimeText"));
		Assert.Equal(ball, gc.ballTransform.position);

		Camera camera = Camera.main;
		Assert.Equal(2.5f, camera.orthographicSize, 3);
		// The zoom moves 0.1 a click. From 2.5, five clicks reach 3 and the other two stop there.
		// From 3, ten clicks reach 2 and two more hold. Each end value is also saved.
		for (int i = 0; i < 7; i++) Do("click MenuQuitButton IncCamera");
		Assert.Equal(3f, camera.orthographicSize, 3);
		Assert.Equal(3f, PlayerPrefs.GetFloat("cameraSize"), 3);
		for (int i = 0; i < 12; i++) Do("click MenuQuitButton DecCamera");
		Assert.Equal(2f, camera.orthographicSize, 3);
		Assert.Equal(2f, PlayerPrefs.GetFloat("cameraSize"), 3);

		// The first AudioSource is the looping crowd source. Turning sounds off stops it and saves
		// 0 under "sound".
		AudioSource crowd = Find("SoundManager").GetComponent<AudioSource>();
		Assert.True(crowd.isPlaying);
		Do("click MenuQuitButton Sounds");
		Assert.False(Vars.soundsEnabled);
		Assert.False(crowd.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
		Assert.Equal("checkBox_1", Sprite("MenuQuitButton Sounds"));
		Do("click MenuQuitButton LockPad");
		Assert.False(Vars.lockPadPos);
		Assert.Equal(0, PlayerPrefs.GetInt("lockPadPos", 1));

		// a minute in the pause menu, sounds back on: the crowd again, the horn not at once
		Frames(3600);
		Do("click MenuQuitButton Sounds");
		Assert.True(crowd.isPlaying);
		// Escape in the pause menu resumes the game rather than quitting, and the ball moves
		// again.
		Do("key Escape", "frames 60");
		Assert.False(Engine.quitRequested);
		Assert.False(Vars.isGamePaused);
		Assert.False(OnScreen("MenuQuit"));
		Assert.DoesNotContain("horn", Played());
		Assert.NotEqual(ball, gc.ballTransform.position);

		// Quitting from the pause menu returns to the lobby and counts as a 0-3 loss.
		Do("click PauseButton", "frames 60", "click MenuQuitButton Quit", "frames 1");
		Assert.Equal("Lobby", Engine.loadedScene);
		Assert.Equal(new[] { 0, 3 }, Vars.score);
	}

	[Fact]
	public void WorldCupNew_OnlyCupTeams_LockedShowLockText_GroupsDrawnAndBrowsed()
	{
		Setup();
		Menu("MenuMainButton WorldCup");
		Assert.True(OnScreen("MenuSelectWCTeam"));
		Assert.Equal("Algeria", Text("MenuSelectWCTeamText Team"));
		Assert.Equal("Algeria", Sprite("MenuSelectWCTeam Flag"));
		HashSet<string> shown = new HashSet<string>();
		// Thirty-two Inc clicks show every cup team once and land back on index 0. A team with
		// AISkill above 1 shows the lock text for AISkill - 1, hides its stars and hides Select.
		for (int i = 0; i < 32; i++)
		{
			Do("click MenuSelectWCTeamButton Inc");
			Nation n = Nations[Vars.selectedNat];
			Assert.True(n.isWorldCupTeam);
			Assert.True(shown.Add(Text("MenuSelectWCTeamText Team")));
			bool locked = n.AISkill > 1;
			Assert.Equal(locked ? Menus.GetLockedString(n.AISkill - 1) : "", Text("MenuSelectWCTeamText Locked"));
			Assert.Equal(!locked, Find("MenuSelectWCTeam Stars").GetComponent<SpriteRenderer>().enabled);
			Assert.Equal(!locked, OnScreen("MenuSelectWCTeamButton Select"));
		}
		Assert.Equal(0, Vars.selectedNat);
		// Dec from index 0 wraps to USA, which is locked, so its Select click is not taken. One
		// Inc returns to Algeria, which can be chosen.
		Do("click MenuSelectWCTeamButton Dec");
		Assert.Equal("USA", Text("MenuSelectWCTeamText Team"));
		Assert.Equal("Win 1 game to unlock", Text("MenuSelectWCTeamText Locked"));
		Do("click MenuSelectWCTeamButton Select");
		Assert.False(Clicked("MenuSelectWCTeamButton Select"));
		Do("click MenuSelectWCTeamButton Inc");
		Menu("MenuSelectWCTeamButton Select");

		Assert.True(OnScreen("MenuGroups"));
		// All 32 cup teams are drawn into the groups, each exactly once.
		HashSet<int> drawn = new HashSet<int>();
		foreach (Group g in WorldCupManager.groups)
			foreach (int id in g.natIDs)
				Assert.True(Nations[id].isWorldCupTeam && drawn.Add(id));
		Assert.Equal(32, drawn.Count);
		int own = Cup.GetOwnGroupID();
		Group group = WorldCupManager.groups[own];
		Assert.Equal("Group " + "ABCDEFGH"[own], Text("MenuGroupsText Group"));
		List<string> names = new List<string>(group.natNames);
		// With no games played, the table is expected in ordinal name order. Our team is yellow,
		// and every points cell is "0".
		names.Sort(string.CompareOrdinal);
		for (int i = 0; i < 4; i++)
		{
			TextMesh team = Child("MenuGroups TableNodes", "TableNode" + (i + 1), "TableNodeTeam").GetComponent<TextMesh>();
			Assert.Equal(names[i], team.text);
			Assert.Equal(team.text == "Algeria" ? Color.yellow : Color.white, team.color);
			Assert.Equal("0", Child("MenuGroups TableNodes", "TableNode" + (i + 1), "TableNodeP").GetComponent<TextMesh>().text);
		}
		// The first fixture reads "home-away" with long names, and "-" as its result until it is
		// played.
		Assert.Equal(Nations[group.fixtures[0, 0]].longname + "-" + Nations[group.fixtures[0, 1]].longname, Child("MenuGroups FixtureNodes", "FixtureNode1", "TextTeams").GetComponent<TextMesh>().text);
		Assert.Equal("-", Child("MenuGroups FixtureNodes", "FixtureNode1", "TextResult").GetComponent<TextMesh>().text);

		// From any group at most seven steps reach A or H. Eight Dec clicks stop at A, and eight
		// Inc clicks stop at H (index 7).
		for (int i = 0; i < 8; i++) Do("click MenuGroupsButton Dec");
		Assert.Equal("Group A", Text("MenuGroupsText Group"));
		Assert.Equal(WorldCupManager.groups[0].natNames[0], Child("MenuGroups TableNodes", "TableNode1", "TableNodeTeam").GetComponent<TextMesh>().text);
		for (int i = 0; i < 8; i++) Do("click MenuGroupsButton Inc");
		Assert.Equal("Group H", Text("MenuGroupsText Group"));
		Assert.Equal(7, Vars.currentGroupToShow);
	}

	/// <summary>
	/// A text snapshot of the selected nation, each group's members and points, and each playoff
	/// pair with its result, with "-" for an empty playoff slot. It shows whether a reboot restores
	/// the cup.
	/// </summary>
	static string CupState()
	{
		string s = Vars.selectedNat + ":";
		foreach (Group g in WorldCupManager.groups) s += string.Join(",", g.natIDs) + "/" + string.Join(",", g.pts) + ";";
		foreach (PlayoffMatch p in WorldCupManager.playoffMatches) s += p == null ? "-" : p.natIDs[0] + "v" + p.natIDs[1] + "=" + p.result[0] + ":" + p.result[1] + ";";
		return s;
	}


	[Fact]
	public void WorldCupPlayedThrough_GroupsPlayoffsComputedRounds_SavedAndContinued()
	{
		Setup();
		Menu("MenuMainButton WorldCup");
		Menu("MenuSelectWCTeamButton Select");
		for (int day = 0; day < 3; day++)
		{
			Menu("MenuGroupsButton Continue");
			Assert.True(OnScreen("MenuTactics"));
			Assert.Contains(0, Vars.natID);
			Assert.False(Vars.extratimeEnabled);
			PlayOurMatch(true);
			Assert.True(OnScreen("MenuGroups"));
			Assert.Equal(1, PlayerPrefs.GetInt("SavedGame"));
			foreach (Group g in WorldCupManager.groups)
				for (int f = 0; f < 6; f++) Assert.Equal(f < 2 * day + 2, g.results[f, 0] != -1);
			Group own = WorldCupManager.groups[Cup.GetOwnGroupID()];
			// Our fixture on that day is 2*day or 2*day+1, whichever holds nation 0. Its result
			// reads "3-0" when we are home and "0-3" when away.
			int ours = own.fixtures[2 * day, 0] == 0 || own.fixtures[2 * day, 1] == 0 ? 2 * day : 2 * day + 1;
			Assert.Equal(own.fixtures[ours, 0] == 0 ? "3-0" : "0-3", TextOf(Child("MenuGroups FixtureNodes", "FixtureNode" + (ours + 1), "TextResult")));
			int last = int.MaxValue;
			for (int i = 1; i <= 4; i++)
			{
				int pts = int.Parse(TextOf(Child("MenuGroups TableNodes", "TableNode" + i, "TableNodeP")));
				Assert.True(pts <= last);
				last = pts;
			}
			Assert.Equal("Algeria", TextOf(Child("MenuGroups TableNodes", "TableNode1", "TableNodeTeam")));
			// Points must not rise down the table, and Algeria leads with 3, 6 and then 9.
			Assert.Equal("" + 3 * (day + 1), TextOf(Child("MenuGroups TableNodes", "TableNode1", "TableNodeP")));
		}

		Menu("MenuGroupsButton Continue");
		Assert.True(OnScreen("MenuPlayoffs"));
		// Round 0 has eight matches, each showing the away flag and no result yet. Extra time is
		// on from the playoffs.
		for (int j = 0; j < 8; j++)
		{
			Assert.Equal(Nations[WorldCupManager.playoffMatches[0, j].natIDs[1]].longname, SpriteOf(Child("MenuPlayoffs Round0", "MenuPlayoffs Match" + j, "MenuPlayoffs FlagA")));
			Assert.Equal("", TextOf(Child("MenuPlayoffs Round0", "MenuPlayoffs Match" + j, "MenuPlayoffsText ResultH")));
		}
		Menu("MenuPlayoffsButton Continue");
		Assert.True(OnScreen("MenuTactics"));
		Assert.True(Vars.extratimeEnabled);
		PlayOurMatch(true);
		Assert.True(OnScreen("MenuPlayoffs"));
		Assert.True(Cup.IsPlayoffRoundPlayed(0) && Cup.IsOurTeamPlayingPlayoffRound(1));
		Assert.NotEqual("", TextOf(Child("MenuPlayoffs Round0", "MenuPlayoffs Match0", "MenuPlayoffsText ResultH")));

		// The saved cup must come back unchanged through Continue on the world-cup select menu.
		string saved = CupState();
		Restart();
		Menu("MenuMainButton WorldCup");
		Assert.True(OnScreen("MenuWorldCupSelect"));
		Menu("MenuWorldCupSelectButton Continue");
		Assert.True(OnScreen("MenuGroups"));
		Assert.Equal(saved, CupState());
		Menu("MenuGroupsButton Continue");
		Assert.True(OnScreen("MenuPlayoffs"));

		Menu("MenuPlayoffsButton Continue");
		// We lose round 1 and drop out. Later rounds are then worked out from the playoffs menu
		// without loading the Game scene.
		PlayOurMatch(false);
		Assert.True(Cup.IsPlayoffRoundPlayed(1));
		Assert.False(Cup.IsOurTeamPlayingPlayoffRound(2));
		Menu("MenuPlayoffsButton Continue");
		Assert.Equal("Lobby", Engine.loadedScene);
		Assert.True(OnScreen("MenuPlayoffs"));
		Assert.True(Cup.IsPlayoffRoundPlayed(2) && Cup.DoesPlayoffRoundExists(3));
		Menu("MenuPlayoffsButton Continue");
		Assert.True(Cup.IsPlayoffRoundPlayed(3));
		Assert.NotEqual("", TextOf(Child("MenuPlayoffs Round3", "MenuPlayoffs Match0", "MenuPlayoffsText ResultH")));
		// The save stays until the final has been shown. The next Continue clears SavedGame and
		// returns to the main menu.
		Assert.Equal(1, PlayerPrefs.GetInt("SavedGame"));
		Menu("MenuPlayoffsButton Continue");
		Assert.Equal(0, PlayerPrefs.GetInt("SavedGame"));
		Assert.True(OnScreen("MenuMain"));
	}

	[Fact]
	public void LeagueNew_AnyNation_FourDivisionsTablesAndFixtures()
	{
		Setup();
		Menu("MenuMainButton League");
		Assert.True(OnScreen("MenuSelectLeagueTeam"));
		Assert.Equal("Algeria", Text("MenuSelectLeagueTeamText Team"));
		// In the league any nation can be chosen. Dec from Algeria wraps to the last nation, and
		// two Inc clicks reach Argentina, whose stars_4 means AISkill 5.
		Do("click MenuSelectLeagueTeamButton Dec");
		Assert.Equal(Nations[Nations.Count - 1].longname, Text("MenuSelectLeagueTeamText Team"));
		Do("click MenuSelectLeagueTeamButton Inc", "click MenuSelectLeagueTeamButton Inc");
		Assert.Equal("Argentina", Text("MenuSelectLeagueTeamText Team"));
		Assert.Equal("stars_4", Sprite("MenuSelectLeagueTeam Stars"));
		Assert.True(OnScreen("MenuSelectLeagueTeamButton Select"));
		Menu("MenuSelectLeagueTeamButton Select");

		Assert.True(OnScreen("MenuLeagues"));
		Assert.Equal(1, PlayerPrefs.GetInt("SavedGameLeague"));
		// Four divisions of 16 distinct nations each, every one with that division number.
		for (int d = 0; d < 4; d++)
		{
			HashSet<int> ids = new HashSet<int>(WorldCupManager.leagues[d].natIDs);
			Assert.Equal(16, ids.Count);
			foreach (int id in ids) Assert.Equal(d, Nations[id].division);
		}
		Assert.Equal("Division 1", Text("MenuLeaguesText TableDivision"));
		Assert.Equal("table0", Sprite("MenuLeagues Separators"));
		List<string> names = new List<string>(WorldCupManager.leagues[0].natNames);
		names.Sort(string.CompareOrdinal);
		for (int i = 0; i < 16; i++)
			Assert.Equal(names[i], TextOf(Child("MenuLeagues TableNodes", "TableNode" + (i + 1), "TableNodeTeam")));
		// Dec at Division 1 stays there. The separator sprite differs by division: table0 for the
		// first, table1 for the third, table2 for the fourth.
		Do("click MenuLeaguesButton Dec");
		Assert.Equal("Division 1", Text("MenuLeaguesText TableDivision"));
		Do("click MenuLeaguesButton Inc", "click MenuLeaguesButton Inc");
		Assert.Equal("Division 3", Text("MenuLeaguesText TableDivision"));
		Assert.Equal("table1", Sprite("MenuLeagues Separators"));
		Assert.Contains(TextOf(Child("MenuLeagues TableNodes", "TableNode1", "TableNodeTeam")), WorldCupManager.leagues[2].natNames);
		Do("click MenuLeaguesButton Inc", "click MenuLeaguesButton Inc");
		Assert.Equal("Division 4", Text("MenuLeaguesText TableDivision"));
		Assert.Equal("table2", Sprite("MenuLeagues Separators"));
		Assert.True(OnScreen("MenuLeaguesButton Continue"));

		Menu("MenuLeaguesButton Continue");
		Assert.True(OnScreen("MenuFixtures"));
		League own = WorldCupManager.leagues[0];
		bool ours = false;
		for (int m = 0; m < 8; m++)
		{
			Transform node = Child("MenuFixtures FixtureNodes", "FixtureNode" + (m + 1));
			TextMesh home = node.FindChild("FixtureHomeTeam").GetComponent<TextMesh>();
			// Pairs in fixtures[0].tIDs are indexes into the league's natIDsForFixtures: match m
			// uses tIDs[2m] at home and tIDs[2m+1] away, so match 3 uses tIDs[6] and tIDs[7].
			Assert.Equal(Nations[own.natIDsForFixtures[WorldCupManager.fixtures[0].tIDs[m * 2]]].longname, home.text);
			Assert.Equal(Nations[own.natIDsForFixtures[WorldCupManager.fixtures[0].tIDs[m * 2 + 1]]].longname, TextOf(node.FindChild("FixtureAwayTeam")));
			Assert.Equal("", TextOf(node.FindChild("FixtureHomeRes")));
			ours |= home.text == "Argentina" && home.color == Color.yellow || TextOf(node.FindChild("FixtureAwayTeam")) == "Argentina";
		}
		Assert.True(ours);
		Assert.True(OnScreen("MenuFixturesButton Play"));
		Assert.False(OnScreen("MenuFixturesButton Continue"));
	}

	[Fact]
	public void LeaguePlayedThrough_RoundsPointsNewSeason_SavedAndContinued()
	{
		Setup();
		Menu("MenuMainButton League");
		Menu("MenuSelectLeagueTeamButton Select");
		// Algeria's league is index 1. With 16 teams a season is 15 rounds, and Continue on the
		// tables leads to the next round's fixtures.
		Assert.Equal(1, Cup.GetOwnLeagueID());
		for (int round = 0; round < 15; round++)
		{
			Menu("MenuLeaguesButton Continue");
			Menu("MenuFixturesButton Play");
			Assert.True(OnScreen("MenuTactics"));
			Assert.Contains(0, Vars.natID);
			PlayOurMatch(true);
			Assert.True(OnScreen("MenuFixtures"));
			Assert.True(OnScreen("MenuFixturesButton Continue"));
			Assert.False(OnScreen("MenuFixturesButton Play"));
			Menu("MenuFixturesButton Continue");
			Assert.True(OnScreen("MenuLeagues"));
			Assert.Equal(round + 1, Cup.GetLeagueFixtureRound());
			for (int d = 0; d < 4; d++)
			{
				int apps = 0;
				foreach (int a in WorldCupManager.leagues[d].apps) apps += a;
				// Every team plays once a round, so each division's appearances add up to 16 per
				// round: 16, 32, ... 240.
				Assert.Equal(16 * (round + 1), apps);
			}
			Assert.Equal("Algeria", TextOf(Child("MenuLeagues TableNodes", "TableNode1", "TableNodeTeam")));
			Assert.Equal("" + 3 * (round + 1), TextOf(Child("MenuLeagues TableNodes", "TableNode1", "TableNodeP")));
			if (round == 0)
			{
				for (int m = 0; m < 8; m++)
					Assert.Equal(Cup._results[1, m, 0].ToString(), TextOf(Child("MenuFixtures FixtureNodes", "FixtureNode" + (m + 1), "FixtureHomeRes")));
				// After round 1 the table is saved as text, and a reboot with Continue must
				// restore the same order, points and round count.
				string table = string.Join(",", WorldCupManager.leagues[1].natIDs) + string.Join(",", WorldCupManager.leagues[1].pts);
				Restart();
				Menu("MenuMainButton League");
				Assert.True(OnScreen("MenuLeagueSelect"));
				Menu("MenuLeagueSelectButton Continue");
				Assert.True(OnScreen("MenuLeagues"));
				Assert.Equal(1, Cup.GetLeagueFixtureRound());
				Assert.Equal(table, string.Join(",", WorldCupManager.leagues[1].natIDs) + string.Join(",", WorldCupManager.leagues[1].pts));
				Assert.Equal("3", TextOf(Child("MenuLeagues TableNodes", "TableNode1", "TableNodeP")));
			}
		}
		// After the last round only NewSeason is offered. Winning the second league moves us to
		// index 0, and the new season starts at round 0 with zero points and is saved.
		Assert.False(OnScreen("MenuLeaguesButton Continue"));
		Assert.True(OnScreen("MenuLeaguesButton NewSeason"));
		Menu("MenuLeaguesButton NewSeason");
		Assert.Equal(0, Cup.GetOwnLeagueID());
		Assert.Equal(0, Cup.GetLeagueFixtureRound());
		Assert.Equal("Division 1", Text("MenuLeaguesText TableDivision"));
		Assert.Equal("0", TextOf(Child("MenuLeagues TableNodes", "TableNode1", "TableNodeP")));
		Assert.True(OnScreen("MenuLeaguesButton Continue"));
		Restart();
		Menu("MenuMainButton League");
		Menu("MenuLeagueSelectButton Continue");
		Assert.Equal(0, Cup.GetOwnLeagueID());
	}

	[Fact]
	public void StarLevelsUnlock_GoalWinRoundOf16QuarterFinal_Saved()
	{
		Setup();
		Menu("MenuMainButton WorldCup");
		Menu("MenuSelectWCTeamButton Select");
		// the first two matchdays reckoned as played and won
		for (int day = 0; day < 2; day++)
		{
			Group own = WorldCupManager.groups[Cup.GetOwnGroupID()];
			int f = own.fixtures[2 * day, 0] == 0 || own.fixtures[2 * day, 1] == 0 ? 2 * day : 2 * day + 1;
			Vars.score = own.fixtures[f, 0] == 0 ? new[] { 1, 0 } : new[] { 0, 1 };
			Cup.CalculateResults();
		}
		Assert.Equal(4, Cup.GetFixtureRound());

		Menu("MenuGroupsButton Continue");
		Do("click MenuTacticsButton Start", "frames 2");
		GameController gc = Game;
		Kickoff(gc);
		// We attack downwards when ownTID 0 meets homeSide 1, or ownTID 1 meets homeSide 0. The
		// ball is put at 7.3 beyond that goal line (7.2) so it counts as our goal.
		bool attacksDown = (Vars.ownTID == 0) == (gc.homeSide == 1);
		gc.ballTransform.position = new Vector3(0, attacksDown ? -7.3f : 7.3f, 0);
		Frames(2);
		Assert.Equal(1, Vars.score[Vars.ownTID]);
		// The first goal unlocks star 1 and starts the UnlockMover, while star 2 stays locked.
		Assert.Equal(0, PlayerPrefs.GetInt("isLockedStar1", 1));
		Assert.Equal(1, Find("UnlockMover").GetComponent<UnlockMover>().isAnimating);
		Assert.Equal(1, PlayerPrefs.GetInt("isLockedStar2", 1));

		// A 3-0 win unlocks star 2, and as the third group win it also reaches the round of 16 and
		// unlocks star 3. The star sprite shows stars_3 until a round-of-16 win unlocks star 4.
		EndMatchAs(Vars.ownTID == 0 ? 3 : 0, Vars.ownTID == 0 ? 0 : 3);
		Assert.Equal(0, PlayerPrefs.GetInt("isLockedStar2", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("isLockedStar3", 1));
		Assert.Equal(1, PlayerPrefs.GetInt("isLockedStar4", 1));
		Assert.Equal(1, Find("UnlockMover").GetComponent<UnlockMover>().isAnimating);
		Assert.Equal("stars_3", Sprite("StarRenderer"));

		Menu("MenuGroupsButton Continue");
		Menu("MenuPlayoffsButton Continue");
		PlayOurMatch(true);
		Assert.Equal(0, PlayerPrefs.GetInt("isLockedStar4", 1));
		Assert.Equal("stars_4", Sprite("StarRenderer"));

		Restart();
		Frames(1);
		// After a reboot all five star levels read unlocked, so Argentina, locked before, now has
		// no lock text and can be selected.
		Assert.Equal(new[] { false, false, false, false, false }, Menus.isStarLocked);
		Menu("MenuMainButton WorldCup");
		Menu("MenuWorldCupSelectButton New");
		Do("click MenuSelectWCTeamButton Inc");
		Assert.Equal("Argentina", Text("MenuSelectWCTeamText Team"));
		Assert.Equal("", Text("MenuSelectWCTeamText Locked"));
		Assert.True(OnScreen("MenuSelectWCTeamButton Select"));
	}

	/// <summary>
	/// Everything both SoundManager sources recorded, the crowd source first.
	/// </summary>
	static List<string> Played()
	{
		List<string> all = new List<string>();
		foreach (AudioSource source in Find("SoundManager").GetComponents<AudioSource>()) all.AddRange(source.played);
		return all;
	}

	// kick-off, the crowd's horn, a goal: what the match's sound manager plays
	static List<string> PlayKickoffHornGoal()
	{
		GameController gc = StartQuickMatch();
		Kickoff(gc);
		// A horn time of 0 makes the first unpaused frame sound the horn. The ball at y 7.3 past
		// the goal line scores once.
		gc.soundManager.nextHornTime = 0;
		gc.ballTransform.position = new Vector3(0, 7.3f, 0);
		Frames(3);
		Assert.Equal(1, Vars.score[0] + Vars.score[1]);
		return Played();
	}

	[Fact]
	public void Sound_EffectsPlayed_SilentWhenSoundsOff()
	{
		Setup();
		List<string> played = PlayKickoffHornGoal();
		// Two sources. The crowd loops and is started only once because PlaySound leaves a crowd
		// clip that is already playing. The whistle, horn and goal go to the other source.
		Assert.Equal(2, Find("SoundManager").GetComponents<AudioSource>().Length);
		AudioSource crowd = Find("SoundManager").GetComponent<AudioSource>();
		Assert.True(crowd.loop && crowd.isPlaying);
		Assert.Equal(new[] { "crowd" }, crowd.played);
		foreach (string sound in new[] { "crowd", "whistle", "horn", "goal" }) Assert.Contains(sound, played);

		PlayerPrefs.SetInt("sound", 0);
		Restart();
		// With "sound" saved as 0, PlaySound returns at once and Update skips the horn, so nothing
		// is recorded.
		Assert.Empty(PlayKickoffHornGoal());
	}

	[Fact]
	public void Camera_FollowsBallWithinPitch_AtSavedZoom()
	{
		Setup();
		PlayerPrefs.SetFloat("cameraSize", 9);
		Restart();
		GameController gc = StartQuickMatch();
		Camera camera = Camera.main;
		// The saved zoom of 9 is clamped to the maximum of 3. Eight clicks of 0.1 then give 2.2.
		Assert.Equal(3f, camera.orthographicSize, 3);
		Do("key Escape", "frames 60");
		for (int i = 0; i < 8; i++) Do("click MenuQuitButton DecCamera");
		Assert.Equal(2.2f, camera.orthographicSize, 3);

		gc.ballTransform.position = new Vector3(1, 2, 0);
		Frames(60);
		Assert.Equal(1f, camera.transform.position.x, 2);
		Assert.Equal(2f, camera.transform.position.y, 2);
		gc.ballTransform.position = new Vector3(5.3f, -7.2f, 0);
		Frames(60);
		// the view's edges stay half a unit outside the touchline (5.4) and the goal line (7.2)
		Assert.Equal(5.9f - 2.2f * Screen.width / Screen.height, camera.transform.position.x, 2);
		Assert.Equal(-(7.7f - 2.2f), camera.transform.position.y, 2);
	}

	[Fact]
	public void Links_FacebookAndStoresOpenTheirURLs_NoStoreLinksOnPhones()
	{
		Setup();
		// Each main-menu link button writes "open" and its address through Engine.onOpenURL.
		Do("click MenuMainButton Facebook", "click MenuMainButton Android", "click MenuMainButton IPhone");
		string opened = output.ToString();
		Assert.Contains("open https://www.facebook.com/", opened);
		Assert.Contains("open https://play.google.com/store/apps/details?id=", opened);
		Assert.Contains("open https://itunes.apple.com/", opened);

		Do("platform Android");
		Restart();
		// The output is cleared after the reboot, so only clicks on the phone count. There the
		// store buttons open nothing and the Android one is hidden, while the Facebook link still
		// opens.
		output.GetStringBuilder().Clear();
		Frames(1);
		Assert.False(Find("MenuMainButton Android").GetComponent<SpriteRenderer>().enabled);
		Do("click MenuMainButton Android", "click MenuMainButton IPhone");
		Assert.DoesNotContain("open ", output.ToString());
		Do("click MenuMainButton Facebook");
		Assert.Contains("open https://www.facebook.com/", output.ToString());
	}
}
