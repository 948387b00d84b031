/*
 * Checks the decisions of the game's rule code: table order for groups and leagues, offside marks
 * and line-referee flags, set-piece exclusion areas, restarts after the ball leaves play, and the
 * penalty shoot-out. Most tests start a match through the test host, then place the ball and
 * players by writing their transforms. They then call controller methods or advance frames and
 * read fields, sprite names and screen text. Each test sets the shared values it relies on, such
 * as Vars.offsideEnabled, Vars.score and gc.homeSide, before using them.
 */
using UnityEngine;
using Xunit;
using static TestHost;

// The rules the game rests on: table order, offsides, restarts, the penalty shoot-out.
[Collection("Game")]
public class RuleTests
{
	/// <summary>
	/// Writes one table row straight into the points, goals-for and goals-against arrays at index
	/// i, so a table can be set up without playing matches; the League overload does the same for
	/// the larger table.
	/// </summary>
	static void Row(Group g, int i, int pts, int gf, int ga) { g.pts[i] = pts; g.gf[i] = gf; g.ga[i] = ga; }
	static void Row(League l, int i, int pts, int gf, int ga) { l.pts[i] = pts; l.gf[i] = gf; l.ga[i] = ga; }

	[Fact]
	public void Tables_SortByPointsThenGoalDifferenceThenGoalsForThenName()
	{
		Group g = new Group(new[] { 10, 11, 12, 13 }, new[] { "Alpha", "Bravo", "Charlie", "Delta" });
		Row(g, 0, 1, 9, 0);
		Row(g, 1, 3, 2, 1);
		Row(g, 2, 3, 3, 2);
		Row(g, 3, 3, 4, 1);
		g.SortGroup();
		// Delta leads on difference (+3 against +1), and Charlie beats Bravo on goals for (3
		// against 2) at equal difference. Alpha's nine goals cannot make up for fewer points.
		// Checking the IDs, goals and points as well shows that all the parallel arrays are
		// reordered together.
		Assert.Equal(new[] { "Delta", "Charlie", "Bravo", "Alpha" }, g.natNames);
		Assert.Equal(new[] { 13, 12, 11, 10 }, g.natIDs);
		Assert.Equal(new[] { 4, 3, 2, 9 }, g.gf);
		Assert.Equal(new[] { 3, 3, 3, 1 }, g.pts);

		League l = new League();
		// Index i gets ID 20 + i and a name counting back from TeamP, so index 0 is TeamP and
		// index 15 is TeamA; the ten untouched teams stand level at 0-0-0 and are split by name
		// alone.
		for (int i = 0; i < 16; i++) l.AddTeam(20 + i, "Team" + (char)('P' - i));
		Row(l, 0, 3, 1, 0);		// TeamP
		Row(l, 1, 3, 1, 0);		// TeamO: level with TeamP, first by name
		Row(l, 2, 3, 2, 1);		// TeamN: same difference, more goals
		Row(l, 3, 3, 2, 0);		// TeamM: better difference
		Row(l, 15, 0, 0, 2);	// TeamA: first by name, but the worst difference
		Row(l, 14, 0, 5, 5);	// TeamB: level with the rest but more goals
		l.SortGroup();
		// Untouched TeamC to TeamL fill slots 5 to 14, between TeamB (difference 0, five goals)
		// and TeamA (difference -2); TeamM came from index 3 and TeamB from index 14, hence IDs 23
		// and 34.
		Assert.Equal(new[] { "TeamM", "TeamN", "TeamO", "TeamP", "TeamB", "TeamC" }, l.natNames[0..6]);
		Assert.Equal("TeamL", l.natNames[14]);
		Assert.Equal("TeamA", l.natNames[15]);
		Assert.Equal(new[] { 23, 22, 21, 20, 34, 33 }, l.natIDs[0..6]);
		Assert.Equal(2, l.ga[15]);
	}

	// every player in a row across the halfway line, away from the ball
	static void LineUp(GameController gc)
	{
		// Home players stand on whole x values and away players half a unit over, all at y = 0, so
		// each scenario only moves the players it uses; the two resets clear marks and control
		// left from the previous setup.
		gc.ballTransform.position = new Vector3(0, 0.5f, 0);
		for (int t = 0; t < 2; t++)
			for (int p = 0; p < 10; p++)
				gc.playerTransform[t, p].position = new Vector3(-5 + p + 0.5f * t, 0, 0);
		gc.ResetOffside();
		gc.ResetController();
	}

	static string RefSprite(GameController gc, int r)
	{
		// The tests tell a raised flag by the sprite frame name the line referee shows.
		return gc.lineRefTransform[r].FindChild("Sprites").FindChild("spriteRenderer").GetComponent<SpriteRenderer>().sprite.name;
	}

	static bool[] Offside(GameController gc, int t)
	{
		bool[] flags = new bool[10];
		for (int p = 0; p < 10; p++) flags[p] = gc.playerScripts[t, p].offside;
		return flags;
	}

	[Fact]
	public void Offside_AttackersBeyondTheSecondLastDefenderAndTheBall_FlagUpOnlyWhenEnabled()
	{
		Setup();
		GameController gc = StartQuickMatch();
		gc.homeSide = 1;
		Vars.offsideEnabled = true;

		// home attacks downwards: the line is the lowest defender (-3) or the passer if lower
		LineUp(gc);
		gc.playerTransform[1, 0].position = new Vector3(1, -3, 0);
		gc.playerTransform[0, 5].position = new Vector3(0, -1, 0);
		gc.playerTransform[0, 1].position = new Vector3(-1, -4, 0);
		gc.playerTransform[0, 2].position = new Vector3(-2, -2.5f, 0);
		gc.playerTransform[0, 3].position = new Vector3(2, -3, 0);
		// Makes home player 5 the one on the ball, which the offside check takes as the passer.
		gc.UpdateController(0, 5);
		gc.CheckPlayersInOffside();
		// Home 1 at -4 is past the -3 line, while home 3 is level at -3 and home 2 is short at
		// -2.5, so only index 1 is marked.
		Assert.Equal(new[] { false, true, false, false, false, false, false, false, false, false }, Offside(gc, 0));
		Assert.DoesNotContain(true, Offside(gc, 1));
		// The offside line is kept as the y of the free kick that would follow.
		Assert.Equal(-3f, gc.freekickCoords.y);
		// The flag is read after one frame: referee 1 flags, and referee 0 must not show its own
		// flagging frame.
		Frames(1);
		Assert.Equal("referee_9", RefSprite(gc, 1));
		Assert.NotEqual("referee_7", RefSprite(gc, 0));

		// the passer beyond the defenders: the ball is the line
		gc.playerTransform[0, 5].position = new Vector3(0, -5, 0);
		// With the passer at -5 nobody is lower, so every mark clears and referee 1 lowers the
		// flag.
		gc.CheckPlayersInOffside();
		Assert.DoesNotContain(true, Offside(gc, 0));
		Frames(1);
		Assert.NotEqual("referee_9", RefSprite(gc, 1));

		// away attacks upwards, the other line referee flags
		LineUp(gc);
		gc.playerTransform[0, 4].position = new Vector3(1, 3, 0);
		gc.playerTransform[1, 6].position = new Vector3(0, 1, 0);
		gc.playerTransform[1, 7].position = new Vector3(-1, 3.5f, 0);
		gc.playerTransform[1, 8].position = new Vector3(-2, -4, 0);
		gc.UpdateController(1, 6);
		gc.CheckPlayersInOffside();
		// Away 7 at 3.5 is past home 4 at 3; away 8 at -4 is deep but behind its own attack, so
		// only index 7 is marked.
		Assert.Equal(new[] { false, false, false, false, false, false, false, true, false, false }, Offside(gc, 1));
		Frames(1);
		Assert.Equal("referee_7", RefSprite(gc, 0));

		// offsides off: the player is marked but no flag goes up
		gc.RefFlagging(-1, 0);
		Vars.offsideEnabled = false;
		gc.CheckPlayersInOffside();
		Assert.True(gc.playerScripts[1, 7].offside);
		Frames(1);
		Assert.NotEqual("referee_7", RefSprite(gc, 0));
	}

	[Fact]
	public void SetPieces_AreaClearedOfTheOtherTeam_ResetRestartsPlay()
	{
		Setup();
		GameController gc = StartQuickMatch();
		LineUp(gc);
		Assert.False(gc.IsThrowInCornerFreekick());
		gc.throwInTID = 0;
		Assert.True(gc.IsThrowInCornerFreekick());
		gc.throwInTID = -1;
		gc.goalkickTID = 1;
		Assert.True(gc.IsThrowInCornerFreekick());
		gc.goalkickTID = -1;

		gc.cornerTID = 0;
		gc.cornerCoords = new Vector2(5.33f, 7.13f);
		gc.playerTransform[1, 0].position = new Vector3(5, 7, 0);
		gc.playerTransform[0, 0].position = new Vector3(5.1f, 7, 0);
		gc.playerTransform[1, 1].position = new Vector3(3, 7, 0);
		// With radius 2, away 0 is about 0.35 from the corner spot and moves; home 0 is as close
		// but on the taking side; away 1 is about 2.3 away.
		gc.SetAutomoveFromFreekickArea(2);
		Assert.True(gc.playerScripts[1, 0].automoveFromFreekickArea);
		Assert.False(gc.playerScripts[0, 0].automoveFromFreekickArea);
		Assert.False(gc.playerScripts[1, 1].automoveFromFreekickArea);

		gc.freekickTID = 1;
		gc.freekickCoords = new Vector2(0, -3);
		gc.playerTransform[0, 2].position = new Vector3(0.5f, -3, 0);
		gc.playerTransform[1, 2].position = new Vector3(0.2f, -3, 0);
		// Only the side not taking the kick moves: home 2 is 0.5 from the spot, inside the radius
		// of 4.
		gc.SetAutomoveFromFreekickArea(4);
		Assert.True(gc.playerScripts[0, 2].automoveFromFreekickArea);
		Assert.False(gc.playerScripts[1, 2].automoveFromFreekickArea);

		// a goal kick clears the goal area of both teams
		gc.homeSide = 1;
		gc.goalkickTID = 0;
		gc.playerTransform[0, 3].position = new Vector3(2, 5.5f, 0);
		gc.playerTransform[1, 3].position = new Vector3(-2, 5.5f, 0);
		gc.playerTransform[1, 4].position = new Vector3(-1, -5.5f, 0);
		// With homeSide 1, home's goal area is at the top, so both players at y 5.5 move whatever
		// their team; away 4 at the bottom stays.
		gc.SetAutomoveFromFreekickArea(3);
		Assert.True(gc.playerScripts[0, 3].automoveFromFreekickArea && gc.playerScripts[1, 3].automoveFromFreekickArea);
		Assert.False(gc.playerScripts[1, 4].automoveFromFreekickArea);
		gc.goalkickTID = -1;

		gc.throwInTID = 1;
		gc.timerEnabled = false;
		// The throw-in and the stopped timer are set just before, so the test sees the reset clear
		// them along with every automove mark.
		gc.ResetFreekickAndCorner();
		Assert.False(gc.IsThrowInCornerFreekick());
		Assert.Equal(80, gc.keeperCornerWaitDelay);
		Assert.True(gc.timerEnabled);
		for (int t = 0; t < 2; t++)
			for (int p = 0; p < 10; p++) Assert.False(gc.playerScripts[t, p].automoveFromFreekickArea);
	}

	[Fact]
	public void Restarts_ThrowInCornerGoalKickOffsideFreeKick_GoToTheOtherSideOfTheLastTouch()
	{
		Setup();
		GameController gc = StartQuickMatch();
		Kickoff(gc);
		gc.homeSide = 1;	// home defends the goal at the top

		LineUp(gc);
		gc.UpdateController(0, 3);
		// After a home touch, the ball beyond the side line at x 5.6 gives away a throw-in at x
		// 5.4 with y kept, and the clock stops.
		gc.ballTransform.position = new Vector3(5.6f, 2, 0);
		Frames(2);
		Assert.Equal(1, gc.throwInTID);
		Near(new Vector2(5.4f, 2), gc.throwInCoords);
		Assert.False(gc.timerEnabled);
		gc.throwInTID = -1;

		LineUp(gc);
		gc.UpdateController(0, 3);
		// Over the top line, which home defends, after a home touch: a corner for away on the
		// ball's side of the goal.
		gc.ballTransform.position = new Vector3(3, 7.3f, 0);
		Frames(2);
		Assert.Equal(1, gc.cornerTID);
		Near(new Vector2(5.33f, 7.13f), gc.cornerCoords);
		gc.cornerTID = -1;

		LineUp(gc);
		gc.UpdateController(1, 3);
		// The same line after an away touch gives home a goal kick on the ball's side, not a
		// corner.
		gc.ballTransform.position = new Vector3(-3, 7.3f, 0);
		Frames(2);
		Assert.Equal(0, gc.goalkickTID);
		Assert.Equal(-1, gc.cornerTID);
		Near(new Vector2(-1.1f, 6.48f), gc.goalkickCoords);
		gc.goalkickTID = -1;

		// an offside player reaches the ball: a free kick for the other team on the offside line
		foreach (bool enabled in new[] { false, true })
		{
			Vars.offsideEnabled = enabled;
			LineUp(gc);
			gc.playerTransform[1, 0].position = new Vector3(1, -3, 0);
			gc.playerTransform[0, 1].position = new Vector3(-1, -4, 0);
			gc.UpdateController(0, 5);
			gc.CheckPlayersInOffside();
			gc.ballTransform.position = gc.playerTransform[0, 1].position;
			gc.ballScript.speed = 0;
			Frames(2);
			// Disabled runs first, so the checks after the loop see the enabled result.
			Assert.Equal(enabled ? 1 : -1, gc.freekickTID);
		}
		Assert.Equal(-3f, gc.freekickCoords.y);
		Assert.False(gc.timerEnabled);
	}

	static void Shoot(GameController gc, bool scores)
	{
		int before = gc.penaltyTID;
		// The ball is centred on the top goal line to score, or placed two units wide to miss.
		gc.ballTransform.position = new Vector3(scores ? 0 : 2, 7.3f, 0);
		gc.SwitchPenaltyTurn();
		if (gc.penalties) Assert.NotEqual(before, gc.penaltyTID);
	}

	[Fact]
	public void Penalties_AfterLevelExtraTime_EndAsSoonAsOneSideCannotBeCaught()
	{
		Setup();
		Menu("MenuMainButton QuickMatch");
		Menu("MenuSelectTeamsButton Start");
		Vars.extratimeEnabled = true;	// as for a cup's knockout match
		// Extra time is set before Start; the three Continue clicks take play to period 4, whose
		// clock reads 105.
		Do("click MenuTacticsButton Start", "frames 3");
		GameController gc = Game;
		gc.ContinueClick();
		gc.ContinueClick();
		gc.ContinueClick();
		Frames(2);
		Assert.Equal("Game", Engine.loadedScene);
		Assert.Equal(4, gc.period);
		Assert.Equal("105", Text("TimeText"));
		Kickoff(gc);
		// Holding the ball still at the centre keeps the match goalless into the shoot-out; 3000
		// frames is only a cap.
		for (int i = 0; i < 3000 && !gc.penalties; i++)
		{
			gc.ballTransform.position = Vector3.zero;
			gc.ballScript.speed = 0;
			Engine.Frame();
		}
		Assert.True(gc.penalties);
		Assert.Equal("120+", Text("TimeText"));
		Assert.Equal(Vector3.zero, Find("Penalties").transform.localPosition);
		Assert.Equal(new int[2, 5], gc.penaltyResult);

		// our taker aims with the stick: pushed right, he shoots to the right of the goal, not the left
		Assert.Equal(Vars.ownTID, gc.penaltyTID);
		Kickoff(gc);
		Do("axis Horizontal 1", "button Fire1 on", "frames 2", "button Fire1 off", "axis Horizontal 0");
		Assert.Equal(315f, gc.ballScript.angle);
		int first = gc.penaltyTID;
		// The first side scores and the other misses each round. After round 3 it is 3-0 with two
		// kicks left to the trailing side, so the shoot-out ends.
		for (int round = 0; round < 3; round++)
		{
			Shoot(gc, true);
			Assert.True(gc.penalties);
			Shoot(gc, false);
		}
		Assert.False(gc.penalties);
		// The goalless result gets one goal for the shoot-out winner, shown in the final-result
		// text and the home score.
		Assert.Equal(1, Vars.score[first]);
		Assert.Equal(0, Vars.score[1 - first]);
		Assert.Equal(Vars.score[0] + "-" + Vars.score[1], Text("MenuFinalResult Text"));
		Assert.Equal("" + Vars.score[0], Text("ScoreTextH"));
		string winner = first == 0 ? "PenaltiesH" : "PenaltiesA", loser = first == 0 ? "PenaltiesA" : "PenaltiesH";
		// The winner's scored kick, the loser's missed one in the same slot and the loser's
		// untaken next slot each show a different frame.
		Assert.Equal("penalties_2", SpriteOf(Child(winner, "Penalty2")));
		Assert.Equal("penalties_1", SpriteOf(Child(loser, "Penalty2")));
		Assert.Equal("penalties_0", SpriteOf(Child(loser, "Penalty3")));

		Frames(60);
		Menu("MenuFinalResultButton Continue");
		Assert.Equal("Lobby", Engine.loadedScene);
	}

	[Fact]
	public void Penalties_LevelAfterFiveEach_GoOnInSuddenDeath()
	{
		Setup();
		GameController gc = StartQuickMatch();
		gc.penalties = true;
		gc.penaltyResult = new int[2, 5];
		gc.penaltyTID = 0;
		Vars.score = new[] { 2, 2 };
		for (int round = 0; round < 4; round++)
		{
			Shoot(gc, true);
			Shoot(gc, true);
		}
		Shoot(gc, false);
		Assert.True(gc.penalties);
		// Both sides miss their fifth kick and stand at 4-4, so sudden death begins: team 0 kicks
		// first again and the fifth column reads zero.
		Shoot(gc, false);
		Assert.True(gc.penalties && gc.extraPenaltiesGenerated);
		Assert.Equal(0, gc.penaltyTID);
		Assert.Equal(0, gc.penaltyResult[0, 4] + gc.penaltyResult[1, 4]);

		Shoot(gc, true);
		Shoot(gc, true);
		// Sudden death is decided only after a full pair of kicks, so team 0's goal alone does not
		// end it.
		Assert.True(gc.penalties);
		Shoot(gc, true);
		Assert.True(gc.penalties);
		Shoot(gc, false);
		Assert.False(gc.penalties);
		// Team 1's miss ends it, and team 0's extra goal turns 2-2 into 3-2.
		Assert.Equal(new[] { 3, 2 }, Vars.score);
	}
}
