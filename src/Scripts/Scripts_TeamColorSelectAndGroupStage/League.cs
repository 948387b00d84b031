using UnityEngine;

public class League
{
	public string[] natNames;		//countries names
	public int[] natIDs;			//countries national ids
	
	public int[] natIDsForFixtures;	//dedicated national ids for dynamic fixtures, can
									//be a color

	public int[] apps;
	public int[] w;
	public int[] d;
	public int[] l;
	public int[] gf;
	public int[] ga;
	public int[] pts;
	
	
	/// <summary>
	/// This holds up to 16 teams. A slot whose natID is -1 is free.
	/// </summary>
	public League ()
		{		
		natNames = new string[16];		//countries names	
		natIDsForFixtures = new int[16];
		natIDs = new int[16];		//countries national ids
		
		apps = new int[16];	//appearenses
		w = new int[16];
		d = new int[16];
		l = new int[16];
		gf = new int[16];
		ga = new int[16];
		pts = new int[16];
		
		//init 16 national ids for being able to check if team is already added
		//otherwise the generated tIDresult list will not work properly
		for (int i=0; i<16; i++)
			{
			// Team ids must never be -1, or AddTeam would treat the team as an empty slot.
			natIDs[i] = -1;
			}
		
		}
	
	//set initial party of league teams
	public void AddTeam (int tID, string name)
		{
		// When all 16 slots are taken the team is dropped. A repeated id takes a second slot.
		for (int i=0; i<16; i++)
			if (natIDs[i] == -1) {
				natIDs[i] = tID;
				natIDsForFixtures[i] = tID;
				natNames[i] = name;	
				break;
				}
		}
	
	//replaces a team by a new one, also in the fixture ids
	public void ReplaceTeam (int oldTID, int newTID, string newName)
		{		
		// In natIDs only the first match is renamed, but every match in natIDsForFixtures is
		// replaced.
		for (int i=0; i<16; i++)
			if (natIDs[i] == oldTID) {
				natIDs[i] = newTID;
				natNames[i] = newName;	
				break;
				}
		
		for (int i=0; i<16; i++)
			if (natIDsForFixtures[i] == oldTID) {
				natIDsForFixtures[i] = newTID;
				}				
		}	
	
	//reset all stats, pts if beginning of new season
	public void ResetLeagueStats ()
		{
		// Team ids and names are kept; only the stats are cleared.
		for (int i=0; i<16; i++) {
			apps[i] = 0;
			w[i] = 0;
			d[i] = 0;
			l[i] = 0;
			gf[i] = 0;
			ga[i] = 0;
			pts[i] = 0;
			}
		}
	
	//sort the group by scores - pts, gf-ga, gf 
	public void SortGroup()
		{
		// This uses the same ranking count as Group. All 16 slots need names before sorting,
		// because ties fall through to a name comparison.
		int[] temp = new int[16];
		//comparing nation with a next nation
		for (int i=0; i<16; i++) {
			for (int j=i+1; j<16; j++) {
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
					//if goal difference equal
					if ((gf[i]-ga[i])==(gf[j]-ga[j]))  {
						//if all goals equal compare by alfa
						if(gf[i]==gf[j]) {							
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
		
		// This sorts by temp in descending order, moving every stat array together.
		// natIDsForFixtures is not moved, so the fixture order stays as the teams were added.
		for (int i=15; i>0; i--)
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
	
	
	//adds points to the slots, score1-score2 like 3-0
	public void AddPoints (int score1, int score2, int tID0, int tID1)
		{
		int[] team;
		team = new int[2];
			
		//convert national id of team to index in array of nations as 15 is max, the id can be a huge number
		//assign players
		team[0] = ConvertTID(tID0);
		team[1] = ConvertTID(tID1);
			
			
		//gather facts
		apps[team[0]]++;
		apps[team[1]]++;
		gf[team[0]] += score1;
		ga[team[0]] += score2;
		gf[team[1]]+=score2;
		ga[team[1]]+=score1;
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
	
	//converts national id to index in array of teams
	private int ConvertTID (int tID)
		{
		for (int i=0; i<16;i++)
			if (natIDs[i] == tID) return i;
		// An unknown id falls back to index 0, so its stats land on whichever team sorts first.
		return 0;
		}
		
	}
