/*
 * Keeps the nation table, a world cup and a four-division league in static fields, so they outlive
 * scene loads. NewWorldCup draws the 32 world cup nations into 8 groups of 4. CalculateResults
 * fills one matchday at a time, and GeneratePlayoffTree adds each knockout round once the round
 * before has a result. NewLeague builds one 15-round schedule over 16 slots, shared by all
 * divisions; CalculateLeagueResults and AddLeaguePoints play one round, and PrepareNewSeason swaps
 * three teams between neighbouring divisions. The match of Vars.selectedNat takes Vars.score, and
 * every other match is drawn by Goals. Both states are saved to PlayerPrefs as one comma-separated
 * list of ints and read back in the same order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// _results, data, loaded and loadPos belong to the instance, not the class, so the results from
/// CalculateLeagueResults reach the table only through AddLeaguePoints on the same instance.
/// </summary>
public class WorldCupManager : MonoBehaviour
{
	//all nations: name, short name, AI skill (stars), formation, skin, world cup team, division
	public static List<Nation> _nations = new List<Nation>
	{
		new Nation("Algeria", "ALG", 1, Formations._451, Nation.SkinPreset.ALL, true, 1),
		new Nation("Argentina", "ARG", 5, Formations._433, Nation.SkinPreset.SOUTHAMERICA, true, 0),
		new Nation("Australia", "AUS", 1, Formations._442, Nation.SkinPreset.WHITE, true, 2),
		new Nation("Austria", "AUT", 3, Formations._4231, Nation.SkinPreset.WHITE, false, 2),
		new Nation("Belgium", "BEL", 4, Formations._4231, Nation.SkinPreset.ALL, true, 0),
		new Nation("Bolivia", "BOL", 1, Formations._442, Nation.SkinPreset.SOUTHAMERICA, false, 3),
		new Nation("Bosnia and Herzegovina", "BIH", 3, Formations._442, Nation.SkinPreset.WHITE, true, 1),
		new Nation("Brazil", "BRA", 5, Formations._4231, Nation.SkinPreset.SOUTHAMERICA, true, 0),
		new Nation("Bulgaria", "BUL", 1, Formations._442, Nation.SkinPreset.WHITE, false, 3),
		new Nation("Cameroon", "CMR", 1, Formations._433, Nation.SkinPreset.ALL, true, 2),
		new Nation("Canada", "CAN", 1, Formations._442, Nation.SkinPreset.ALL, false, 3),
		new Nation("Chile", "CHI", 4, Formations._343, Nation.SkinPreset.SOUTHAMERICA, true, 0),
		new Nation("China", "CHN", 1, Formations._442, Nation.SkinPreset.ASIA, false, 3),
		new Nation("Colombia", "COL", 4, Formations._4231, Nation.SkinPreset.SOUTHAMERICA, true, 0),
		new Nation("Costa Rica", "CRC", 2, Formations._532, Nation.SkinPreset.SOUTHAMERICA, true, 1),
		new Nation("Croatia", "CRO", 3, Formations._4231, Nation.SkinPreset.WHITE, true, 0),
		new Nation("Czech Republic", "CZE", 2, Formations._4231, Nation.SkinPreset.WHITE, false, 2),
		new Nation("Denmark", "DEN", 3, Formations._433, Nation.SkinPreset.SCANDINAVIA, false, 1),
		new Nation("Ecuador", "ECU", 3, Formations._442, Nation.SkinPreset.SOUTHAMERICA, true, 1),
		new Nation("Egypt", "EGY", 2, Formations._4231, Nation.SkinPreset.ALL, false, 3),
		new Nation("England", "ENG", 4, Formations._4231, Nation.SkinPreset.ALL, true, 0),
		new Nation("Finland", "FIN", 1, Formations._442, Nation.SkinPreset.SCANDINAVIA, false, 3),
		new Nation("France", "FRA", 4, Formations._433, Nation.SkinPreset.ALL, true, 0),
		new Nation("Germany", "GER", 5, Formations._4231, Nation.SkinPreset.WHITE, true, 0),
		new Nation("Ghana", "GHA", 2, Formations._4411, Nation.SkinPreset.ALL, true, 1),
		new Nation("Greece", "GRE", 3, Formations._433, Nation.SkinPreset.WHITE, true, 1),
		new Nation("Honduras", "HON", 1, Formations._442, Nation.SkinPreset.SOUTHAMERICA, true, 2),
		new Nation("Hungary", "HUN", 1, Formations._4231, Nation.SkinPreset.WHITE, false, 3),
		new Nation("Iceland", "ISL", 1, Formations._442, Nation.SkinPreset.SCANDINAVIA, false, 3),
		new Nation("Iran", "IRN", 1, Formations._451, Nation.SkinPreset.ASIA, true, 1),
		new Nation("Ireland", "IRL", 2, Formations._442, Nation.SkinPreset.WHITE, false, 2),
		new Nation("Israel", "ISR", 1, Formations._4411, Nation.SkinPreset.WHITE, false, 3),
		new Nation("Italy", "ITA", 4, Formations._352, Nation.SkinPreset.WHITE, true, 0),
		new Nation("Ivory Coast", "CIV", 3, Formations._433, Nation.SkinPreset.ALL, true, 1),
		new Nation("Japan", "JPN", 2, Formations._4231, Nation.SkinPreset.ASIA, true, 1),
		new Nation("Mexico", "MEX", 3, Formations._532, Nation.SkinPreset.SOUTHAMERICA, true, 0),
		new Nation("Morocco", "MAR", 2, Formations._4141, Nation.SkinPreset.ALL, false, 3),
		new Nation("Netherlands", "NED", 5, Formations._532, Nation.SkinPreset.WHITE, true, 0),
		new Nation("New Zealand", "NZL", 1, Formations._433, Nation.SkinPreset.WHITE, false, 3),
		new Nation("Nigeria", "NGA", 2, Formations._442, Nation.SkinPreset.ALL, true, 1),
		new Nation("Northern Ireland", "NIR", 1, Formations._541, Nation.SkinPreset.WHITE, false, 3),
		new Nation("Norway", "NOR", 2, Formations._451, Nation.SkinPreset.SCANDINAVIA, false, 2),
		new Nation("Paraguay", "PAR", 2, Formations._442, Nation.SkinPreset.SOUTHAMERICA, false, 2),
		new Nation("Peru", "PER", 2, Formations._4231, Nation.SkinPreset.SOUTHAMERICA, false, 2),
		new Nation("Poland", "POL", 3, Formations._442, Nation.SkinPreset.WHITE, false, 1),
		new Nation("Portugal", "POR", 4, Formations._433, Nation.SkinPreset.WHITE, true, 0),
		new Nation("Romania", "ROU", 2, Formations._4231, Nation.SkinPreset.WHITE, false, 2),
		new Nation("Russia", "RUS", 3, Formations._4231, Nation.SkinPreset.WHITE, true, 1),
		new Nation("Saudi Arabia", "KSA", 1, Formations._451, Nation.SkinPreset.ASIA, false, 3),
		new Nation("Scotland", "SCO", 2, Formations._451, Nation.SkinPreset.WHITE, false, 2),
		new Nation("Senegal", "SEN", 2, Formations._442, Nation.SkinPreset.ALL, false, 3),
		new Nation("Serbia", "SRB", 2, Formations._352, Nation.SkinPreset.WHITE, false, 2),
		new Nation("Slovakia", "SVK", 2, Formations._4231, Nation.SkinPreset.WHITE, false, 2),
		new Nation("South Korea", "KOR", 2, Formations._4231, Nation.SkinPreset.ASIA, true, 1),
		new Nation("Spain", "ESP", 5, Formations._433, Nation.SkinPreset.WHITE, true, 0),
		new Nation("Sweden", "SWE", 3, Formations._442, Nation.SkinPreset.SCANDINAVIA, false, 1),
		new Nation("Switzerland", "SUI", 3, Formations._4231, Nation.SkinPreset.WHITE, true, 0),
		new Nation("Tunisia", "TUN", 2, Formations._433, Nation.SkinPreset.ALL, false, 3),
		new Nation("Turkey", "TUR", 2, Formations._4231, Nation.SkinPreset.WHITE, false, 2),
		new Nation("Ukraine", "UKR", 2, Formations._451, Nation.SkinPreset.WHITE, false, 2),
		new Nation("Uruguay", "URU", 4, Formations._442, Nation.SkinPreset.SOUTHAMERICA, true, 0),
		new Nation("USA", "USA", 3, Formations._4231, Nation.SkinPreset.ALL, true, 1),
		new Nation("Venezuela", "VEN", 1, Formations._442, Nation.SkinPreset.SOUTHAMERICA, false, 3),
		new Nation("Wales", "WAL", 2, Formations._352, Nation.SkinPreset.WHITE, false, 2)
	};

	//world cup, static so it survives the scene loads
	public static Group[] groups = new Group[8];
	/// <summary>
	/// Each row is a playoff round 0..3 and each column a match; slots a round does not use stay
	/// null, and round 3 uses slot 0 for the final and slot 1 for the match of the semi-final
	/// losers.
	/// </summary>
	public static PlayoffMatch[,] playoffMatches = new PlayoffMatch[4, 8];

	//league: 4 divisions, 15 rounds of 8 pairs of slots 0-15
	public static League[] leagues = new League[4];
	/// <summary>
	/// Each row holds 16 slot numbers in pairs (2m home, 2m+1 away); each League maps slots to
	/// nations through natIDsForFixtures, so one schedule serves all four divisions.
	/// </summary>
	public static Fixtures[] fixtures;
	/// <summary>
	/// Saved right after selectedNat in SaveLeagueData.
	/// </summary>
	static int leagueRound;

	//results of the current league round [division, match, home/away]
	public int[,,] _results = new int[4, 8, 2];

	/// <summary>
	/// Round r is built with matchesInRound[r - 1] / 2 winner pairings: 4, then 2, then 1 final,
	/// plus the match of the semi-final losers.
	/// </summary>
	static int[] matchesInRound = { 8, 4, 2, 2 };

	//values to save, and the values read back
	List<int> data = new List<int>();
	string[] loaded;
	int loadPos;

	//---------------- world cup ----------------

	public void NewWorldCup()
	{
		//draw the world cup teams at random
		List<int> teams = new List<int>();
		// The table marks exactly 32 nations as world cup teams, the 8 x 4 that the groups need.
		for(int i = 0; i < _nations.Count; i ++)
		{
			if(_nations[i].isWorldCupTeam) teams.Add(i);
		}
		for(int i = teams.Count - 1; i > 0; i --)
		{
			// Fisher-Yates shuffle: the integer Random.Range leaves out its upper bound, so i + 1
			// lets element i stay where it is.
			int j = Random.Range(0, i + 1);
			int temp = teams[i];
			teams[i] = teams[j];
			teams[j] = temp;
		}

		for(int g = 0; g < 8; g ++)
		{
			// Group g takes shuffled positions 4g..4g+3; for example, group 2 takes positions
			// 8..11.
			int[] natIDs = teams.GetRange(g * 4, 4).ToArray();
			groups[g] = new Group(natIDs, Names(natIDs));
		}

		playoffMatches = new PlayoffMatch[4, 8];
		SaveData();
	}

	/// <summary>
	/// Falls back to 0 when selectedNat is in no group, which looks the same as being in group 0.
	/// </summary>
	public int GetOwnGroupID()
	{
		for(int g = 0; g < 8; g ++)
		{
			for(int i = 0; i < 4; i ++)
			{
				if(groups[g].natIDs[i] == Vars.selectedNat) return g;
			}
		}
		return 0;
	}

	//first unplayed matchday (fixtures r and r+1), -1 if the group stage is over
	public int GetFixtureRound()
	{
		// The six fixture rows of a group form three matchdays of two rows (0-1, 2-3, 4-5). A row
		// counts as unplayed while its home result is -1.
		for(int r = 0; r < 6; r += 2)
		{
			for(int g = 0; g < 8; g ++)
			{
				if(groups[g].results[r, 0] == -1 || groups[g].results[r + 1, 0] == -1) return r;
			}
		}
		return -1;
	}

	//results of the current matchday in all groups
	public void CalculateResults()
	{
		// Must run while GetFixtureRound is not -1; rows round and round + 1 are filled in every
		// group.
		int round = GetFixtureRound();
		for(int g = 0; g < 8; g ++)
		{
			for(int f = round; f < round + 2; f ++)
			{
				int home = groups[g].fixtures[f, 0];
				int away = groups[g].fixtures[f, 1];
				if(home == Vars.selectedNat || away == Vars.selectedNat)
				{
					// Vars.score[0] is passed as the fixture's home goals, whichever side is ours.
					groups[g].AddPoints(f, Vars.score[0], Vars.score[1]);
				}
				else
				{
					groups[g].AddPoints(f, Goals(home, away), Goals(away, home));
				}
			}
		}
	}

	/// <summary>
	/// Can be called after every round: each round is built once, and only after the round before
	/// has a result.
	/// </summary>
	public void GeneratePlayoffTree()
	{
		//round of 16: a group winner meets the runner-up of the neighbouring group
		if(!DoesPlayoffRoundExists(0) && GetFixtureRound() == -1)
		{
			// After the sort, natIDs[0] is taken as the group winner and natIDs[1] as the
			// runner-up.
			for(int g = 0; g < 8; g ++) groups[g].SortGroup();
			for(int j = 0; j < 4; j ++)
			{
				// For j = 0, match 0 puts the winner of group 0 against the runner-up of group 1,
				// and match 4 does the reverse. Slots 0-3 and 4-7 merge only in the final, so the
				// top two of a group pair can meet again only there.
				playoffMatches[0, j] = new PlayoffMatch(groups[j * 2].natIDs[0], groups[j * 2 + 1].natIDs[1]);
				playoffMatches[0, j + 4] = new PlayoffMatch(groups[j * 2 + 1].natIDs[0], groups[j * 2].natIDs[1]);
			}
		}

		//later rounds: the winners of matches 2j and 2j+1 meet in match j
		for(int r = 1; r < 4; r ++)
		{
			if(DoesPlayoffRoundExists(r) || !IsPlayoffRoundPlayed(r - 1)) continue;

			// The bound gives 4, 2 and 1 matches for rounds 1, 2 and 3.
			for(int j = 0; j < matchesInRound[r - 1] / 2; j ++)
			{
				playoffMatches[r, j] = new PlayoffMatch(Winner(playoffMatches[r - 1, j * 2], true), Winner(playoffMatches[r - 1, j * 2 + 1], true));
			}
			//the final is match 0, the semi-final losers play match 1
			if(r == 3)
			{
				playoffMatches[3, 1] = new PlayoffMatch(Winner(playoffMatches[2, 0], false), Winner(playoffMatches[2, 1], false));
			}
		}
	}

	public bool DoesPlayoffRoundExists(int round)
	{
		// A round counts as built once its slot 0 is set, since every round is filled from slot 0
		// up.
		return playoffMatches[round, 0] != null;
	}

	public bool IsPlayoffRoundPlayed(int round)
	{
		// Match 0 stands for the whole round because CalculatePlayoffRound sets every match of a
		// round in one call.
		return DoesPlayoffRoundExists(round) && playoffMatches[round, 0].result[0] != -1;
	}

	public bool IsOurTeamPlayingPlayoffRound(int round)
	{
		// The round must be built first; an empty slot here throws a NullReferenceException.
		for(int m = 0; m < matchesInRound[round]; m ++)
		{
			if(playoffMatches[round, m].natIDs[0] == Vars.selectedNat || playoffMatches[round, m].natIDs[1] == Vars.selectedNat) return true;
		}
		return false;
	}

	//-1 until the playoffs exist, then the first round not played
	public int GetCurrentPlayoffRound()
	{
		// Call this after GeneratePlayoffTree. A played round whose next round is not built yet is
		// skipped like the rest, and the method then gives 3; it also gives 3 once the final is
		// played.
		if(!DoesPlayoffRoundExists(0)) return -1;
		for(int r = 0; r < 4; r ++)
		{
			if(DoesPlayoffRoundExists(r) && !IsPlayoffRoundPlayed(r)) return r;
		}
		return 3;
	}

	public void CalculatePlayoffRound(int round)
	{
		for(int m = 0; m < matchesInRound[round]; m ++)
		{
			PlayoffMatch match = playoffMatches[round, m];
			// Our match copies Vars.score as it stands, a draw included.
			if(match.natIDs[0] == Vars.selectedNat || match.natIDs[1] == Vars.selectedNat)
			{
				match.result[0] = Vars.score[0];
				match.result[1] = Vars.score[1];
			}
			else
			{
				match.result[0] = Goals(match.natIDs[0], match.natIDs[1]);
				// On a tie, one goal goes to the side at index Random.Range(0, 2), which is 0 or
				// 1, so 1-1 turns into 2-1 or 1-2.
				match.result[1] = Goals(match.natIDs[1], match.natIDs[0]);
				//no draws in the playoffs, one side wins on penalties
				if(match.result[0] == match.result[1]) match.result[Random.Range(0, 2)]++;
			}
		}
	}

	public void SaveData()
	{
		data.Clear();
		// The order written is selectedNat; then for each group natIDs, apps, w, d, l, gf, ga,
		// pts, fixtures and results; then 32 playoff slots of 4 values. LoadData reads this order
		// with no lengths stored, so both methods must change together.
		data.Add(Vars.selectedNat);
		for(int g = 0; g < 8; g ++)
		{
			Group group = groups[g];
			Put(group.natIDs, group.apps, group.w, group.d, group.l, group.gf, group.ga, group.pts);
			// foreach walks a 2D array row by row, the same order in which Get(int[,]) fills it
			// back.
			foreach(int value in group.fixtures) data.Add(value);
			foreach(int value in group.results) data.Add(value);
		}
		//all 4x8 playoff slots, -1 for an empty one
		foreach(PlayoffMatch match in playoffMatches)
		{
			// LoadData checks only the first of these four -1 values.
			if(match == null) Put(new int[] { -1, -1, -1, -1 });
			else Put(new int[] { match.natIDs[0], match.natIDs[1], match.result[0], match.result[1] });
		}

		PlayerPrefs.SetString("WorldCupData", DataToString());
		PlayerPrefs.SetInt("SavedGame", 1);
		PlayerPrefs.Save();
	}

	public void LoadData()
	{
		// With no saved data GetString gives an empty string, which splits into one empty value,
		// and the first Next then throws a FormatException.
		StartLoading("WorldCupData");
		Vars.selectedNat = Next();
		for(int g = 0; g < 8; g ++)
		{
			int[] natIDs = new int[4];
			Get(natIDs);
			Group group = new Group(natIDs, Names(natIDs));
			// Get fills the arrays the Group constructor made, so their lengths decide how many
			// values each one consumes.
			Get(group.apps, group.w, group.d, group.l, group.gf, group.ga, group.pts);
			Get(group.fixtures);
			Get(group.results);
			groups[g] = group;
		}

		playoffMatches = new PlayoffMatch[4, 8];
		for(int r = 0; r < 4; r ++)
		{
			for(int m = 0; m < 8; m ++)
			{
				int[] values = new int[4];
				Get(values);
				if(values[0] == -1) continue;
				playoffMatches[r, m] = new PlayoffMatch(values[0], values[1]);
				playoffMatches[r, m].result[0] = values[2];
				playoffMatches[r, m].result[1] = values[3];
			}
		}
	}

	//---------------- league ----------------

	public void NewLeague()
	{
		// The table puts 16 nations in each division 0..3, one for each schedule slot.
		for(int d = 0; d < 4; d ++) leagues[d] = new League();
		for(int i = 0; i < _nations.Count; i ++)
		{
			leagues[_nations[i].division].AddTeam(i, _nations[i].longname);
		}

		//round robin by the circle method: slot 15 stays, the others turn round it
		fixtures = new Fixtures[15];
		for(int r = 0; r < 15; r ++)
		{
			int[] tIDs = new int[16];
			// Slot 15 stays put and meets slot r, at home in even rounds and away in odd rounds:
			// round 0 is 15 against 0, and round 1 is 1 against 15.
			tIDs[0] = r % 2 == 0 ? 15 : r;
			tIDs[1] = r % 2 == 0 ? r : 15;
			for(int k = 1; k < 8; k ++)
			{
				//the home side alternates, so each slot plays home and away in turn
				int a = (r + k) % 15;
				// Each slot plays once per round. Because a + b equals 2r mod 15, slots i and j
				// below 15 meet only in the round where 2r equals i + j mod 15. For example, slots
				// 3 and 5 meet in round 4 with k = 1, and 3 plays at home.
				int b = (r - k + 15) % 15;
				tIDs[k * 2] = k % 2 == 0 ? a : b;
				tIDs[k * 2 + 1] = k % 2 == 0 ? b : a;
			}
			fixtures[r] = new Fixtures(tIDs);
		}

		leagueRound = 0;
		SaveLeagueData();
	}

	public int GetOwnLeagueID()
	{
		for(int d = 0; d < 4; d ++)
		{
			for(int i = 0; i < 16; i ++)
			{
				if(leagues[d].natIDs[i] == Vars.selectedNat) return d;
			}
		}
		return 0;
	}

	//0-14 the round to play, 15 the season is over
	public int GetLeagueFixtureRound()
	{
		return leagueRound;
	}

	//results of the current round in all divisions
	public void CalculateLeagueResults()
	{
		// leagueRound must be below 15, since fixtures has only rows 0..14.
		for(int d = 0; d < 4; d ++)
		{
			for(int m = 0; m < 8; m ++)
			{
				// Pair m is slot tIDs[2m] at home against tIDs[2m + 1] away, each mapped to a
				// nation id of division d.
				int home = leagues[d].natIDsForFixtures[fixtures[leagueRound].tIDs[m * 2]];
				int away = leagues[d].natIDsForFixtures[fixtures[leagueRound].tIDs[m * 2 + 1]];
				if(home == Vars.selectedNat || away == Vars.selectedNat)
				{
					// Only stored here; the table changes when AddLeaguePoints runs.
					_results[d, m, 0] = Vars.score[0];
					_results[d, m, 1] = Vars.score[1];
				}
				else
				{
					_results[d, m, 0] = Goals(home, away);
					_results[d, m, 1] = Goals(away, home);
				}
			}
		}
	}

	public void AddLeaguePoints()
	{
		for(int d = 0; d < 4; d ++)
		{
			for(int m = 0; m < 8; m ++)
			{
				int home = leagues[d].natIDsForFixtures[fixtures[leagueRound].tIDs[m * 2]];
				int away = leagues[d].natIDsForFixtures[fixtures[leagueRound].tIDs[m * 2 + 1]];
				// Applies the results stored for the current round, then moves on to the next
				// round. Calling it twice would apply the same results to the next round's pairs.
				leagues[d].AddPoints(_results[d, m, 0], _results[d, m, 1], home, away);
			}
		}
		leagueRound++;
	}

	//the bottom 3 of each division swap with the top 3 of the division below
	public void PrepareNewSeason()
	{
		// After sorting, natIDs[0..2] are taken as the top three and natIDs[13..15] as the bottom
		// three.
		for(int d = 0; d < 4; d ++) leagues[d].SortGroup();
		for(int d = 0; d < 3; d ++)
		{
			for(int i = 0; i < 3; i ++)
			{
				// For d = 0 and i = 0, division 0's index 13 and division 1's index 0 change
				// places; division 0 has no one above it and division 3 no one below it.
				int down = leagues[d].natIDs[13 + i];
				int up = leagues[d + 1].natIDs[i];
				leagues[d].ReplaceTeam(down, up, _nations[up].longname);
				leagues[d + 1].ReplaceTeam(up, down, _nations[down].longname);
			}
		}
		// The schedule stays the same for the new season, and nothing is saved until
		// SaveLeagueData runs.
		for(int d = 0; d < 4; d ++) leagues[d].ResetLeagueStats();
		leagueRound = 0;
	}

	public void SaveLeagueData()
	{
		data.Clear();
		data.Add(Vars.selectedNat);
		// The order written is selectedNat, leagueRound, nine arrays per division, then 15 fixture
		// rows of 16 slots; LoadLeagueData reads the same order.
		data.Add(leagueRound);
		for(int d = 0; d < 4; d ++)
		{
			League league = leagues[d];
			Put(league.natIDs, league.natIDsForFixtures, league.apps, league.w, league.d, league.l, league.gf, league.ga, league.pts);
		}
		for(int r = 0; r < 15; r ++) Put(fixtures[r].tIDs);

		PlayerPrefs.SetString("LeagueData", DataToString());
		PlayerPrefs.SetInt("SavedGameLeague", 1);
		PlayerPrefs.Save();
	}

	public void LoadLeagueData()
	{
		StartLoading("LeagueData");
		Vars.selectedNat = Next();
		leagueRound = Next();
		for(int d = 0; d < 4; d ++)
		{
			League league = new League();
			Get(league.natIDs, league.natIDsForFixtures, league.apps, league.w, league.d, league.l, league.gf, league.ga, league.pts);
			// Names are not saved; they are rebuilt from the nation ids.
			league.natNames = Names(league.natIDs);
			leagues[d] = league;
		}
		fixtures = new Fixtures[15];
		for(int r = 0; r < 15; r ++)
		{
			fixtures[r] = new Fixtures(new int[16]);
			Get(fixtures[r].tIDs);
		}
	}

	//---------------- helpers ----------------

	//goals of a team against another: five chances, the stronger side scores more often
	static int Goals(int natID, int otherNatID)
	{
		// The chance is a percent per try: equal skill gives 25, skill 5 against 1 gives 49, and 1
		// against 5 gives 1. With skills 1..5 it stays within 1..49, so goals run 0..5, with an
		// average of 1.25 for equal sides.
		int chance = 25 + 6 * (_nations[natID].AISkill - _nations[otherNatID].AISkill);
		int goals = 0;
		for(int i = 0; i < 5; i ++)
		{
			if(Random.Range(0, 100) < chance) goals++;
		}
		return goals;
	}

	//winner (or loser) of a played playoff match
	static int Winner(PlayoffMatch match, bool winner)
	{
		// A draw counts as an away win: with equal scores, winner true gives natIDs[1] and winner
		// false gives natIDs[0].
		bool homeWon = match.result[0] > match.result[1];
		return homeWon == winner ? match.natIDs[0] : match.natIDs[1];
	}

	static string[] Names(int[] natIDs)
	{
		string[] names = new string[natIDs.Length];
		for(int i = 0; i < natIDs.Length; i ++) names[i] = _nations[natIDs[i]].longname;
		return names;
	}

	void Put(params int[][] arrays)
	{
		foreach(int[] values in arrays)
		{
			foreach(int value in values) data.Add(value);
		}
	}

	string DataToString()
	{
		string[] values = new string[data.Count];
		for(int i = 0; i < data.Count; i ++) values[i] = data[i].ToString();
		// For example, the values 3, -1 and 12 become "3,-1,12".
		return string.Join(",", values);
	}

	void StartLoading(string key)
	{
		loaded = PlayerPrefs.GetString(key).Split(',');
		loadPos = 0;
	}

	int Next()
	{
		// Throws when the saved string holds fewer values than are read, or holds a value that is
		// not a number.
		return int.Parse(loaded[loadPos++]);
	}

	void Get(params int[][] arrays)
	{
		foreach(int[] values in arrays)
		{
			for(int i = 0; i < values.Length; i ++) values[i] = Next();
		}
	}

	void Get(int[,] values)
	{
		for(int i = 0; i < values.GetLength(0); i ++)
		{
			for(int j = 0; j < values.GetLength(1); j ++) values[i, j] = Next();
		}
	}
}
