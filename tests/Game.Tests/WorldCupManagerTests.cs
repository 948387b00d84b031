/*
 * Builds WorldCupManager directly on a new GameObject and drives its static groups,
 * playoffMatches, leagues and fixtures through its public methods. The tests check the league's
 * round-robin fixtures, group results and the playoff bracket, promotion and relegation, and
 * save/load round trips. Save/load is checked by comparing flat string snapshots of the statics
 * taken before saving and after loading. Each test clears PlayerPrefs first and sets
 * Vars.selectedNat and Vars.score before the calls under test.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class WorldCupManagerTests
{
	static WorldCupManager Make()
	{
		return new GameObject("WorldCupManager").AddComponent<WorldCupManager>();
	}

	/// <summary>
	/// with win true this gives the winner, with false the loser; on a level result the first side
	/// never counts as the winner, so true gives natIDs[1].
	/// </summary>
	static int Winner(PlayoffMatch p, bool win)
	{
		return (p.result[0] > p.result[1]) == win ? p.natIDs[0] : p.natIDs[1];
	}

	/// <summary>
	/// each array's elements end in ',' and each array in '|', so arrays of other lengths can't run
	/// together; 2D arrays come out row by row.
	/// </summary>
	static string Dump(params System.Array[] arrays)
	{
		StringBuilder sb = new StringBuilder();
		foreach (System.Array a in arrays)
		{
			foreach (object v in a) sb.Append(v).Append(',');
			sb.Append('|');
		}
		return sb.ToString();
	}

	static string CupState()
	{
		// selectedNat is part of the snapshot, so a load must restore it too; null playoff matches
		// are written as "-".
		string s = Vars.selectedNat + ";";
		foreach (Group g in WorldCupManager.groups)
			s += Dump(g.natIDs, g.natNames, g.apps, g.w, g.d, g.l, g.gf, g.ga, g.pts, g.fixtures, g.results);
		foreach (PlayoffMatch p in WorldCupManager.playoffMatches)
			s += p == null ? "-" : Dump(p.natIDs, p.result);
		return s;
	}

	static string LeagueState(WorldCupManager w)
	{
		string s = Vars.selectedNat + ";" + w.GetLeagueFixtureRound() + ";";
		foreach (League l in WorldCupManager.leagues)
			s += Dump(l.natIDs, l.natIDsForFixtures, l.natNames, l.apps, l.w, l.d, l.l, l.gf, l.ga, l.pts);
		foreach (Fixtures f in WorldCupManager.fixtures) s += Dump(f.tIDs);
		return s;
	}

	[Fact]
	public void LeagueFixtures_AreARoundRobinOfAllSlots()
	{
		PlayerPrefs.DeleteAll();
		Vars.selectedNat = 0;
		Make().NewLeague();

		HashSet<int> pairs = new HashSet<int>();
		int[] homeGames = new int[16];
		int[] streak = new int[16];	//home (+) or away (-) games in a row
		Assert.Equal(15, WorldCupManager.fixtures.Length);
		foreach (Fixtures f in WorldCupManager.fixtures)
		{
			Assert.Equal(16, f.tIDs.Length);
			Assert.Equal(16, new HashSet<int>(f.tIDs).Count);
			// a fixture holds 8 matches as pairs of slots, home first.
			for (int m = 0; m < 8; m++)
			{
				int a = f.tIDs[m * 2], b = f.tIDs[m * 2 + 1];
				Assert.InRange(a, 0, 15);
				Assert.InRange(b, 0, 15);
				// one key per unordered pair of slots 0..15, e.g. 3 and 12 give 3*16+12 = 60, so a
				// repeated meeting fails the Add.
				Assert.True(pairs.Add(System.Math.Min(a, b) * 16 + System.Math.Max(a, b)));
				homeGames[a]++;
				// a home game after away games starts the count again at 1; away games count down
				// from -1.
				streak[a] = streak[a] > 0 ? streak[a] + 1 : 1;
				streak[b] = streak[b] < 0 ? streak[b] - 1 : -1;
				// no slot plays three home or three away games in a row.
				Assert.True(streak[a] <= 2 && streak[b] >= -2);
			}
		}
		// 16*15/2 = 120, so every pair meets exactly once in the 15 rounds.
		Assert.Equal(120, pairs.Count);
		// 15 games each, split 7 and 8 between home and away.
		foreach (int h in homeGames) Assert.InRange(h, 7, 8);
	}

	[Fact]
	public void WorldCup_GroupStageAndPlayoffTreePairings()
	{
		PlayerPrefs.DeleteAll();
		WorldCupManager w = Make();
		Vars.selectedNat = 0;
		Vars.score[0] = 2;
		Vars.score[1] = 1;
		w.NewWorldCup();

		// each CalculateResults moves the group fixture round on by 2, and it is -1 once all three
		// are done.
		foreach (int r in new int[] { 0, 2, 4 })
		{
			Assert.Equal(-1, w.GetCurrentPlayoffRound());
			Assert.Equal(r, w.GetFixtureRound());
			w.CalculateResults();
		}
		Assert.Equal(-1, w.GetFixtureRound());
		Group own = WorldCupManager.groups[w.GetOwnGroupID()];
		for (int f = 0; f < 6; f++)
		{
			// every match with 0 on either side must end 2-1, as set in Vars.score.
			if (own.fixtures[f, 0] == 0 || own.fixtures[f, 1] == 0)
			{
				Assert.Equal(2, own.results[f, 0]);
				Assert.Equal(1, own.results[f, 1]);
			}
		}

		w.GeneratePlayoffTree();
		PlayoffMatch[,] pm = WorldCupManager.playoffMatches;
		// the first of each listed group meets the second of its neighbour group (index ^ 1), e.g.
		// entry 4 is group 1, whose winner meets group 0's runner-up.
		int[] winnerGroup = { 0, 2, 4, 6, 1, 3, 5, 7 };
		for (int m = 0; m < 8; m++)
		{
			Group a = WorldCupManager.groups[winnerGroup[m]];
			Group b = WorldCupManager.groups[winnerGroup[m] ^ 1];
			a.SortGroup();
			b.SortGroup();
			Assert.Equal(a.natIDs[0], pm[0, m].natIDs[0]);
			Assert.Equal(b.natIDs[1], pm[0, m].natIDs[1]);
		}

		int[] matches = { 8, 4, 2, 1 };
		for (int r = 1; r < 4; r++)
		{
			Assert.Equal(r - 1, w.GetCurrentPlayoffRound());
			// a round isn't drawn until the round before it is computed.
			Assert.False(w.DoesPlayoffRoundExists(r));
			w.CalculatePlayoffRound(r - 1);
			w.GeneratePlayoffTree();
			for (int j = 0; j < matches[r]; j++)
			{
				Assert.Equal(Winner(pm[r - 1, j * 2], true), pm[r, j].natIDs[0]);
				Assert.Equal(Winner(pm[r - 1, j * 2 + 1], true), pm[r, j].natIDs[1]);
			}
		}
		// round 3 holds a second match, between the two semi-final losers.
		Assert.Equal(Winner(pm[2, 0], false), pm[3, 1].natIDs[0]);
		Assert.Equal(Winner(pm[2, 1], false), pm[3, 1].natIDs[1]);

		w.CalculatePlayoffRound(3);
		Assert.True(w.IsPlayoffRoundPlayed(3));
		Assert.Equal(3, w.GetCurrentPlayoffRound());
	}

	[Fact]
	public void ComputedPlayoffResult_IsNeverLevel()
	{
		PlayerPrefs.DeleteAll();
		WorldCupManager w = Make();
		Vars.selectedNat = -1;
		// 50 runs, since results are random; every drawn match must have a winner.
		for (int n = 0; n < 50; n++)
		{
			WorldCupManager.playoffMatches = new PlayoffMatch[4, 8];
			for (int m = 0; m < 8; m++) WorldCupManager.playoffMatches[0, m] = new PlayoffMatch(m * 2, m * 2 + 1);
			w.CalculatePlayoffRound(0);
			foreach (PlayoffMatch p in WorldCupManager.playoffMatches)
				if (p != null) Assert.NotEqual(p.result[0], p.result[1]);
		}
	}

	[Fact]
	public void NewSeason_SwapsThreeUpAndThreeDown()
	{
		PlayerPrefs.DeleteAll();
		Vars.selectedNat = 0;
		WorldCupManager w = Make();
		w.NewLeague();
		League[] leagues = WorldCupManager.leagues;
		int[][] before = new int[4][];
		for (int d = 0; d < 4; d++)
		{
			// falling points put each division's table in index order, so slots 0..2 go up and
			// 13..15 go down.
			for (int i = 0; i < 16; i++) leagues[d].pts[i] = 100 - i;
			before[d] = (int[])leagues[d].natIDs.Clone();
		}

		w.PrepareNewSeason();

		for (int d = 0; d < 4; d++)
		{
			League l = leagues[d];
			Assert.Equal(16, new HashSet<int>(l.natIDs).Count);
			Assert.True(new HashSet<int>(l.natIDs).SetEquals(l.natIDsForFixtures));
			for (int i = 0; i < 16; i++)
			{
				// the top division keeps its first three and the bottom division its last three.
				bool stays = i < 3 ? d == 0 : (i >= 13 ? d == 3 : true);
				Assert.Equal(stays, System.Array.IndexOf(l.natIDs, before[d][i]) >= 0);
				if (!stays) Assert.Contains(before[d][i], leagues[i < 3 ? d - 1 : d + 1].natIDs);
				Assert.Equal(WorldCupManager._nations[l.natIDs[i]].longname, l.natNames[i]);
				Assert.Equal(0, l.pts[i]);
			}
		}
		Assert.Equal(0, w.GetLeagueFixtureRound());
	}

	[Fact]
	public void SaveThenLoad_RestoresTheCup()
	{
		PlayerPrefs.DeleteAll();
		WorldCupManager w = Make();
		Vars.selectedNat = 0;
		Vars.score[0] = 3;
		Vars.score[1] = 0;
		w.NewWorldCup();
		for (int r = 0; r < 3; r++) w.CalculateResults();
		w.GeneratePlayoffTree();
		w.CalculatePlayoffRound(0);
		w.GeneratePlayoffTree();
		w.SaveData();
		string saved = CupState();

		// statics are cleared and selectedNat changed, so equal snapshots show LoadData restored
		// them.
		WorldCupManager.groups = new Group[8];
		WorldCupManager.playoffMatches = new PlayoffMatch[4, 8];
		Vars.selectedNat = 5;
		Make().LoadData();

		Assert.Equal(saved, CupState());
		Assert.Equal(1, PlayerPrefs.GetInt("SavedGame"));
	}

	[Fact]
	public void SaveThenLoad_RestoresTheLeague()
	{
		PlayerPrefs.DeleteAll();
		WorldCupManager w = Make();
		Vars.selectedNat = 0;
		Vars.score[0] = 1;
		Vars.score[1] = 1;
		w.NewLeague();
		w.CalculateLeagueResults();
		w.AddLeaguePoints();
		w.SaveLeagueData();
		string saved = LeagueState(w);

		// a further round after saving must be undone by loading.
		w.CalculateLeagueResults();
		w.AddLeaguePoints();
		WorldCupManager.leagues = new League[4];
		WorldCupManager.fixtures = null;
		Vars.selectedNat = 5;
		WorldCupManager loaded = Make();
		loaded.LoadLeagueData();

		Assert.Equal(saved, LeagueState(loaded));
		Assert.Equal(1, PlayerPrefs.GetInt("SavedGameLeague"));
	}
}
