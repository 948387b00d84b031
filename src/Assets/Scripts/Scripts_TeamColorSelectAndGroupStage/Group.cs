/*
 * Keeps a four-team group's standings in parallel arrays indexed by slot, plus a fixed schedule of
 * six fixtures and their scores. AddPoints stores a fixture's score and credits both teams by
 * mapping their national ids back to slots. GetTeamnameToFixture and GetResultToFixture read the
 * schedule for display. SortGroup reorders all standings arrays together so slot 0 ranks first;
 * because fixtures store national ids rather than slots, they stay valid after sorting. natIDs and
 * natNames are the caller's arrays, so sorting reorders them in place.
 */
using UnityEngine;

public class Group
{
	public string[] natNames;	//countries names	
	public int[] natIDs;		//countries national ids

	public int[] apps;
	public int[] w;
	public int[] d;
	public int[] l;
	public int[] gf;
	public int[] ga;
	public int[] pts;

	public int[,] fixtures;	//6 fixtures in group, 2 teams per fixture
	public int[,] results;	

	public Group (int[] natIDs, string[] natNames)
		{
		this.natIDs = natIDs;	//countries national ids
		this.natNames = natNames;	//countries names

		apps = new int[4];	//appearenses
		w = new int[4];
		d = new int[4];
		l = new int[4];
		gf = new int[4];
		ga = new int[4];
		pts = new int[4];

		//init 6 fixtures	
		fixtures = new int[6,2];
		results  = new int[6, 2];
		for (int k = 0; k < 6; k++)	{
			// Only column 0 is checked by GetResultToFixture, so marking it alone flags a fixture
			// as unplayed.
			results[k,0] = -1;	//-1 is no result
			}
		// Every slot meets each other slot once (0-1, 2-3, 0-2, 1-3, 0-3, 1-2), so each team plays
		// three fixtures.
		fixtures[0,0] = natIDs[0];
		fixtures[0,1] = natIDs[1];
		
		fixtures[1,0] = natIDs[2];
		fixtures[1,1] = natIDs[3];
		
		fixtures[2,0] = natIDs[0];
		fixtures[2,1] = natIDs[2];
		
		fixtures[3,0] = natIDs[1];
		fixtures[3,1] = natIDs[3];
		
		fixtures[4,0] = natIDs[0];
		fixtures[4,1] = natIDs[3];
		
		fixtures[5,0] = natIDs[1];
		fixtures[5,1] = natIDs[2];			
		}
	
	//adds points to the slots, fixtuteID - number of fixture in group, score1-score2 like 3-0
	public void AddPoints (int fixtureID, int score1, int score2)
		{
		// Calling this twice for one fixture overwrites the stored score but adds the stats a
		// second time.
		results[fixtureID,0] = score1;
		results[fixtureID,1] = score2;
		int[] team;
		team = new int[2];
			
		// An id not found in natIDs maps to slot 0.
		team[0] = ConvertTID(fixtures[fixtureID,0]);
		team[1] = ConvertTID(fixtures[fixtureID,1]);
		apps[team[0]]++;
		apps[team[1]]++;
		gf[team[0]]+=score1;
		ga[team[0]]+=score2;
		gf[team[1]]+=score2;
		ga[team[1]]+=score1;
		// A win gives 3 points and a draw gives 1 to each side; for example, 2-2 adds one draw and
		// one point to both teams.
		if (score1 > score2)	{
			w[team[0]] ++;
			l[team[1]] ++;
			pts[team[0]] +=3;
			}
		else if (score1 < score2)	{
			l[team[0]] ++;
			w[team[1]] ++;
			pts[team[1]] +=3;
			}
		else	{
			d[team[0]] ++;
			d[team[1]] ++;
			pts[team[0]] ++;
			pts[team[1]] ++;
			}			
		}
	
	/// <summary>
	/// Does a linear search from national id to the current slot and returns 0 when there is no
	/// match.
	/// </summary>
	private int ConvertTID (int tID)
		{
		for (int i=0; i<4;i++)
			if (natIDs[i] == tID) return i;
		return 0;
		}
	
	/// <summary>
	/// Here tID is the side of the fixture (0 or 1), not a national id; an id not in the group
	/// gives an empty string.
	/// </summary>
	public string GetTeamnameToFixture(int fixID, int tID)
		{
		for (int i=0; i<4; i++) {
			if (fixtures[fixID,tID] == natIDs[i]) {
				return natNames[i];
				}
			}
		return "";
		}
	
	public string GetResultToFixture (int fixID)
		{
		if (results[fixID,0] == -1) {
			return "-"; //it means no result exist
			}
		else {
			return results[fixID,0]+"-"+results[fixID,1];
			}
		}
	
	public void SortGroup ()
		{
		// Each pair is compared once and exactly one team scores a point in temp, so temp counts
		// how many other teams a team outranks. Ranking is by points, then goal difference, then
		// goals scored, then name. For example, with 6, 6, 3 and 0 points, where the first team
		// has the better goal difference, temp is 3, 2, 1, 0.
		int[] temp = new int[4];
		for (int i=0; i<4; i++) {
			for (int j=i+1; j<4; j++) {
				if (pts[i]>pts[j]) {
					temp[i]++;
					}
				if (pts[i]<pts[j]) {
					temp[j]++;
					}
				if (pts[i]==pts[j]) {
					if ((gf[i]-ga[i])>(gf[j]-ga[j]))  {
						temp[i]++;
						}
					if ((gf[i]-ga[i])<(gf[j]-ga[j]))  {
						temp[j]++;
						}
					if ((gf[i]-ga[i])==(gf[j]-ga[j]))  {
						if(gf[i]==gf[j]) {
							// The name that sorts earlier by CompareTo ranks higher; equal names
							// credit j.
							if (natNames[i].CompareTo(natNames[j])<0) {
								temp[i]++;
								}
							else {
								temp[j]++;
								}
							}
						if(gf[i]>gf[j]) {
							temp[i]++;
							}
						if(gf[i]<gf[j]) {
							temp[j]++;
							}
						}
					}
				}
			}
		
		// Bubble sort on temp, descending, swapping every parallel array including temp itself so
		// each slot's data stays aligned.
		for (int i=3; i>0; i--)
			for (int j=0; j<i; j++)
				if (temp[j] < temp [j+1]) {
					string nameTemp = natNames[j];
					int natIDTemp = natIDs[j];
					int appsTemp = apps[j];
					int wTemp = w[j];
					int dTemp = d[j];
					int lTemp = l[j];
					int gfTemp = gf[j];
					int gaTemp = ga[j];
					int ptsTemp = pts[j];
					int tempTemp = temp[j];
					natNames[j] = natNames[j+1];
					natIDs[j] = natIDs[j+1];
					apps[j] = apps[j+1];
					w[j] = w[j+1];
					d[j] = d[j+1];
					l[j] = l[j+1];
					gf[j] = gf[j+1];
					ga[j] = ga[j+1];
					pts[j] = pts[j+1];
					temp[j] = temp[j+1];
					natNames[j+1] = nameTemp;
					natIDs[j+1] = natIDTemp;
					apps[j+1] = appsTemp;
					w[j+1] = wTemp;
					d[j+1] = dTemp;
					l[j+1] = lTemp;
					gf[j+1] = gfTemp;
					ga[j+1] = gaTemp;
					pts[j+1] = ptsTemp;
					temp[j+1] = tempTemp;
					}

		}
	
}
