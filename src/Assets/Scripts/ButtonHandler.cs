using UnityEngine;

/// <summary>
/// Attached to each clickable menu object. OnMouseDown dispatches on the GameObject's own name, so
/// every branch below is tied to an exact scene object name. Renaming an object in the scene
/// silently disconnects its button.
/// </summary>
public class ButtonHandler : MonoBehaviour
{
	MenuHandler menuHandler;
	WorldCupManager worldCupManager;

	void Start ()
	{
		// Both lookups need objects with exactly these names in the loaded scene. If either is
		// missing, Find returns null and this line or the first click throws.
		menuHandler = GameObject.Find ("MenuHandler").GetComponent<MenuHandler>();
		worldCupManager = GameObject.Find("WorldCupManager").GetComponent<WorldCupManager>();
	}

	void OnMouseDown()
	{
		//if the GUI animation is not ready
		if(menuHandler.isAnimating)
		{
			// Clicks are ignored while the menu is animating, so a fast second tap cannot start a
			// transition from a half-shown screen.
			return;
		}
		
		// The name is compared against string literals with ordinal Equals, so case and spacing
		// must match the scene exactly.
		string buttonName = this.transform.gameObject.name;
		
		if(buttonName.Equals("MenuMainButton Rate"))
		{
		}
		
		//pressed the button to open the Android store page
		if(buttonName.Equals("MenuMainButton Android"))
		{
			// The store links only open on non-mobile players. On iPhone or Android this button
			// does nothing.
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) return;
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID");
		}
		
		//pressed the button to open the iPhone store page
		if(buttonName.Equals("MenuMainButton IPhone"))
		{
			// Same platform rule as the Android link: it is ignored on both mobile players.
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) return;
			Application.OpenURL("https://itunes.apple.com/us/app/counterattack-soccer/idYOUR_IOS_APP_ID");
		}
		
		//pressed the button to open the Facebook page
		if(buttonName.Equals("MenuMainButton Facebook"))
		{
			Application.OpenURL("https://www.facebook.com/YOUR_FACEBOOK_PAGE_ID");
		}
		
		//pressed the button to start a quick match
		if(buttonName.Equals("MenuMainButton QuickMatch"))
		{
			//set everything for a quickmatch
			Vars.isQuickMatch = true;
			// showMenuOnStart records the mode: 0 is quick match, 1 is world cup and 2 is league.
			// The tactics Back button relies on 1 and 2 to return to the right screen.
			Vars.showMenuOnStart = 0;
			// The integer Random.Range excludes its upper bound, so each pick is 0..Count-1. Home
			// and away are drawn independently and may be the same nation.
			Vars.natID[0] = Random.Range(0, WorldCupManager._nations.Count);
			Vars.natID[1] = Random.Range(0, WorldCupManager._nations.Count);
			// Must run after both natIDs are set, because it reads them to fill names, flags and
			// stars.
			SetQuickMatchData();

			//now show the team selection screen last
			menuHandler.ShowMenu(MenuID.MenuSelectTeams);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//pressed the button to start a world cup
		if(buttonName.Equals("MenuMainButton WorldCup"))
		{
			Vars.isQuickMatch = false;
			Vars.showMenuOnStart = 1;
			// GetInt returns 0 for a missing key, so a first run is treated as having no saved
			// world cup.
			if(PlayerPrefs.GetInt("SavedGame") == 0)
			{
				//start with the first country
				Vars.selectedNat = 0;
				SetWCTeamSelectionData();
				menuHandler.ShowMenu(MenuID.MenuSelectWCTeam);
			}
			else
			{
				//show the screen with new/continue
				menuHandler.ShowMenu(MenuID.MenuWorldCupSelect);
			}

			menuHandler.adsGameObject.ShowInterstital();
		}

		//pressed the button to start a single player league
		if(buttonName.Equals("MenuMainButton League"))
		{
			Vars.isQuickMatch = false;
			Vars.showMenuOnStart = 2;
			if(PlayerPrefs.GetInt("SavedGameLeague") == 0)
			{
				//start with the first country
				Vars.selectedNat = 0;
				SetLeagueTeamSelectionData();
				menuHandler.ShowMenu(MenuID.MenuSelectLeagueTeam);
			}
			else
			{
				//show the screen with new/continue
				menuHandler.ShowMenu(MenuID.MenuLeagueSelect);
			}
			
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//pressed the options button
		if(buttonName.Equals("MenuMainButton Options"))
		{
			// checkBox[0] is the ticked sprite and checkBox[1] the unticked one, matching the
			// toggle branches below. The checkbox state is refreshed before the options menu is
			// shown.
			if(Vars.offsideEnabled == true) GameObject.Find("MenuOptionsButton Offsides").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[0];
			else GameObject.Find("MenuOptionsButton Offsides").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[1];
			if(Vars.soundsEnabled == true) GameObject.Find("MenuOptionsButton Sounds").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[0];
			else GameObject.Find("MenuOptionsButton Sounds").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[1];
			GameObject.Find("MenuOptionsText MatchLength").GetComponent<TextMesh>().text = "Match Length " + ConvertMatchLength() + " min";
			menuHandler.ShowMenu(MenuID.MenuOptions);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the back button from the options menu
		if(buttonName.Equals("MenuOptionsButton Back"))
		{
			menuHandler.ShowMenu(MenuID.MenuMain);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the previous match time button
		if(buttonName.Equals("MenuOptionsButton DecTime"))
		{
			Vars.matchLength--;
			// matchLength is clamped to 0..3, the only indices ConvertMatchLength maps to minutes.
			// For example, pressing Dec at 0 stays at 0 and still shows "1 min".
			if(Vars.matchLength < 0) Vars.matchLength = 0;
			PlayerPrefs.SetInt("matchLength", Vars.matchLength);
			GameObject.Find("MenuOptionsText MatchLength").GetComponent<TextMesh>().text = "Match Length " + ConvertMatchLength() + " min";
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the next match time button
		if(buttonName.Equals("MenuOptionsButton IncTime"))
		{
			Vars.matchLength++;
			// The upper clamp is 3, which shows "10 min". Pressing Inc again keeps 3.
			if(Vars.matchLength > 3) Vars.matchLength = 3;
			PlayerPrefs.SetInt("matchLength", Vars.matchLength);
			GameObject.Find("MenuOptionsText MatchLength").GetComponent<TextMesh>().text = "Match Length " + ConvertMatchLength() + " min";
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the offside button
		if(buttonName.Equals("MenuOptionsButton Offsides"))
		{
			if(Vars.offsideEnabled == true)
			{
				Vars.offsideEnabled = false;
				PlayerPrefs.SetInt("offsideEnabled", 0);
				GameObject.Find("MenuOptionsButton Offsides").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[1];
			}
			else
			{
				Vars.offsideEnabled = true;
				PlayerPrefs.SetInt("offsideEnabled", 1);
				GameObject.Find("MenuOptionsButton Offsides").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[0];
			}
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the sound on/off button
		if(buttonName.Equals("MenuOptionsButton Sounds"))
		{
			if(Vars.soundsEnabled == true)
			{
				Vars.soundsEnabled = false;
				PlayerPrefs.SetInt("sound", 0);
				GameObject.Find("MenuOptionsButton Sounds").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[1];
			}
			else
			{
				Vars.soundsEnabled = true;
				PlayerPrefs.SetInt("sound", 1);
				GameObject.Find("MenuOptionsButton Sounds").GetComponent<SpriteRenderer>().sprite = menuHandler.checkBox[0];
			}
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//press the back button from quickmatch
		if(buttonName.Equals("MenuSelectTeamsButton Back"))
		{
			menuHandler.ShowMenu(MenuID.MenuMain);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//press the previous home team button
		if(buttonName.Equals("MenuSelectTeamsButton DecHome"))
		{
			//change the nation ID
			Vars.natID[0]--;
			// The selection wraps: stepping below 0 jumps to the last nation, and the Inc buttons
			// wrap from the last nation back to 0.
			if(Vars.natID[0] < 0) Vars.natID[0] = WorldCupManager._nations.Count-1;
			SetQuickMatchData();
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//press the next home team button
		if(buttonName.Equals("MenuSelectTeamsButton IncHome"))
		{
			//change the nation ID
			Vars.natID[0]++;
			if(Vars.natID[0] > WorldCupManager._nations.Count-1) Vars.natID[0] = 0;
			SetQuickMatchData();
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//press the previous away team button
		if(buttonName.Equals("MenuSelectTeamsButton DecAway"))
		{
			//change the nation ID
			Vars.natID[1]--;
			if(Vars.natID[1] < 0) Vars.natID[1] = WorldCupManager._nations.Count-1;
			SetQuickMatchData();
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//press the next away team button
		if(buttonName.Equals("MenuSelectTeamsButton IncAway"))
		{
			//change the nation ID
			Vars.natID[1]++;
			if(Vars.natID[1] > WorldCupManager._nations.Count-1) Vars.natID[1] = 0;
			SetQuickMatchData();
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//press the start button from quickmatch
		if(buttonName.Equals("MenuSelectTeamsButton Start"))
		{
			//setup the match before the tactic menu!
			Vars.formations[0] = WorldCupManager._nations[Vars.natID[0]].formation;
			Vars.formations[1] = WorldCupManager._nations[Vars.natID[1]].formation;
			// In quick match the player is always the home side (ownTID 0). This is why the away
			// tactic buttons are hidden below.
			Vars.ownTID = 0;
			Vars.teamSkill[0] = WorldCupManager._nations[Vars.natID[0]].AISkill;
			Vars.teamSkill[1] = WorldCupManager._nations[Vars.natID[1]].AISkill;
			// Extra time is off for quick, group and league matches. Only the playoff path enables
			// it.
			Vars.extratimeEnabled = false;

			//secondly init the tactics screen correctly
			InitTacticsScreen();
			// The tactics screen is shared by all modes, so this both hides one side's buttons and
			// re-enables the other's. A previous visit may have hidden the home side.
			HideTacticChangeButtons("Away");
			
			//now show the tacticscreen last
			menuHandler.ShowMenu(MenuID.MenuTactics);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the back button from worldcup selection menu
		if(buttonName.Equals("MenuWorldCupSelectButton Back"))
		{
			menuHandler.ShowMenu(MenuID.MenuMain);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the new button in the worldcup selection menu
		if(buttonName.Equals("MenuWorldCupSelectButton New"))
		{
			//start with the first country
			Vars.selectedNat = 0;
			SetWCTeamSelectionData();
			menuHandler.ShowMenu(MenuID.MenuSelectWCTeam);
			menuHandler.adsGameObject.ShowInterstital();
		}

		//have pressed the continue button in the worldcup selection menu
		if(buttonName.Equals("MenuWorldCupSelectButton Continue"))
		{
			string prefFormation = PlayerPrefs.GetString("preferredFormation");
			// The saved formation string is converted back before LoadData, so the resumed cup
			// uses the player's last chosen formation.
			Vars.preferredFormation = menuHandler.formationManager.StringToFormation(prefFormation);
			worldCupManager.LoadData();
			// LoadData must run before GetOwnGroupID so that the group shown belongs to the loaded
			// save.
			menuHandler.ShowGroup(worldCupManager.GetOwnGroupID());
			menuHandler.ShowMenu(MenuID.MenuGroups);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the back button from League selection menu
		if(buttonName.Equals("MenuLeagueSelectButton Back"))
		{
			menuHandler.ShowMenu(MenuID.MenuMain);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the new button in the league selection menu
		if(buttonName.Equals("MenuLeagueSelectButton New"))
		{
			//start with the first country
			Vars.selectedNat = 0;
			SetLeagueTeamSelectionData();
			menuHandler.ShowMenu(MenuID.MenuSelectLeagueTeam);
			menuHandler.adsGameObject.ShowInterstital();
		}

		//have pressed the continue button in the league selection menu
		if(buttonName.Equals("MenuLeagueSelectButton Continue"))
		{
			// The banner stays hidden while the league screens are up. The Leagues Back and
			// Continue buttons turn it back on.
			menuHandler.adsGameObject.BannerVisible(false);
			string prefFormation = PlayerPrefs.GetString("preferredFormation");
			Vars.preferredFormation = menuHandler.formationManager.StringToFormation(prefFormation);
			worldCupManager.LoadLeagueData();
			menuHandler.ShowLeague(worldCupManager.GetOwnLeagueID());
			menuHandler.ShowMenu(MenuID.MenuLeagues);
			menuHandler.adsGameObject.ShowInterstital();
		}

		
		//have pressed the back button from team selection screen
		if(buttonName.Equals("MenuSelectWCTeamButton Back"))
		{
			if(PlayerPrefs.GetInt("SavedGame") == 0)
			{
				menuHandler.ShowMenu(MenuID.MenuMain);
			}
			else
			{
				menuHandler.ShowMenu(MenuID.MenuWorldCupSelect);
			}
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the previous team button
		if(buttonName.Equals("MenuSelectWCTeamButton Dec"))
		{
			// This loop steps backwards, with wrap-around, until it reaches a nation flagged
			// isWorldCupTeam. The 9999 cap bounds the loop so a click cannot hang when no nation
			// has the flag.
			for(int i = 0; i < 9999; i ++)
			{
				Vars.selectedNat--;
				if(Vars.selectedNat < 0) Vars.selectedNat = WorldCupManager._nations.Count-1;
				// Example: with selectedNat 0 and nation Count-1 flagged, one press wraps to
				// Count-1 and stops there.
				if(WorldCupManager._nations[Vars.selectedNat].isWorldCupTeam) break;
			}
			SetWCTeamSelectionData();
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the next team button
		if(buttonName.Equals("MenuSelectWCTeamButton Inc"))
		{
			for(int i = 0; i < 9999; i ++)
			{
				Vars.selectedNat++;
				if(Vars.selectedNat > WorldCupManager._nations.Count-1) Vars.selectedNat = 0;
				if(WorldCupManager._nations[Vars.selectedNat].isWorldCupTeam) break;
			}
			SetWCTeamSelectionData();
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the select team button
		if(buttonName.Equals("MenuSelectWCTeamButton Select"))
		{
			// The preferred formation is saved before NewWorldCup starts the tournament.
			// isQuickMatch was cleared when this mode was entered, so the call does not return
			// early.
			SetPreferredFormation(WorldCupManager._nations[Vars.selectedNat].formation);
			worldCupManager.NewWorldCup();
			menuHandler.ShowGroup(worldCupManager.GetOwnGroupID());
			menuHandler.ShowMenu(MenuID.MenuGroups);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the back button from team selection screen
		if(buttonName.Equals("MenuSelectLeagueTeamButton Back"))
		{
			if(PlayerPrefs.GetInt("SavedGameLeague") == 0)
			{
				menuHandler.ShowMenu(MenuID.MenuMain);
			}
			else
			{
				menuHandler.ShowMenu(MenuID.MenuLeagueSelect);
			}
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the previous team button
		if(buttonName.Equals("MenuSelectLeagueTeamButton Dec"))
		{
			// Unlike world cup selection, league selection cycles through every nation with no
			// isWorldCupTeam filter.
			Vars.selectedNat--;
			if(Vars.selectedNat < 0) Vars.selectedNat = WorldCupManager._nations.Count-1;
			SetLeagueTeamSelectionData();
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the next team button
		if(buttonName.Equals("MenuSelectLeagueTeamButton Inc"))
		{
			Vars.selectedNat++;
			if(Vars.selectedNat > WorldCupManager._nations.Count-1) Vars.selectedNat = 0;
			SetLeagueTeamSelectionData();
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the select team button
		if(buttonName.Equals("MenuSelectLeagueTeamButton Select"))
		{
			menuHandler.adsGameObject.BannerVisible(false);
			SetPreferredFormation(WorldCupManager._nations[Vars.selectedNat].formation);
			worldCupManager.NewLeague();
			menuHandler.ShowLeague(worldCupManager.GetOwnLeagueID());
			menuHandler.ShowMenu(MenuID.MenuLeagues);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the back button from the groups screen
		if(buttonName.Equals("MenuGroupsButton Back"))
		{
			menuHandler.ShowMenu(MenuID.MenuMain);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the previous group button from the groups screen
		if(buttonName.Equals("MenuGroupsButton Dec"))
		{
			Vars.currentGroupToShow--;
			// Groups are clamped to 0..7 rather than wrapped, so Dec on group 0 just redraws group
			// 0.
			if(Vars.currentGroupToShow < 0) Vars.currentGroupToShow = 0;
			menuHandler.ShowGroup(Vars.currentGroupToShow);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the next group button from the groups screen
		if(buttonName.Equals("MenuGroupsButton Inc"))
		{
			Vars.currentGroupToShow++;
			if(Vars.currentGroupToShow > 7) Vars.currentGroupToShow = 7;
			menuHandler.ShowGroup(Vars.currentGroupToShow);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the continue button from the groups screen
		if(buttonName.Equals("MenuGroupsButton Continue"))
		{
			// A playoff round above -1 means the group stage is over. -1 means group matches
			// remain, which the tactics Back button also tests for.
			if(worldCupManager.GetCurrentPlayoffRound() > -1)
			{
				menuHandler.SetPlayoffTreeData();
				menuHandler.ShowMenu(MenuID.MenuPlayoffs);
				menuHandler.adsGameObject.BannerVisible(false);
			}
			else
			{
				//determine the teams for the match and the ai skill
				SetGroupTeams();
				Vars.formations[0] = WorldCupManager._nations[Vars.natID[0]].formation;
				Vars.formations[1] = WorldCupManager._nations[Vars.natID[1]].formation;
				// Must follow the two nation-default lines. It overwrites only the player's side
				// with the preferred formation, so the opponent keeps its nation default.
				Vars.formations[Vars.ownTID] = Vars.preferredFormation;
				Vars.extratimeEnabled = false;
				InitTacticsScreen();
				// Only the player's side keeps its formation buttons. The opponent's side is
				// hidden.
				if(Vars.ownTID == 0) HideTacticChangeButtons("Away");
				else HideTacticChangeButtons("Home");
				menuHandler.ShowMenu(MenuID.MenuTactics);
			}

			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the back button from myleague teams screen
		if(buttonName.Equals("MenuLeaguesButton Back"))
		{
			menuHandler.adsGameObject.BannerVisible(true);
			menuHandler.ShowMenu(MenuID.MenuMain);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the previous league button from myleague teams screen
		if(buttonName.Equals("MenuLeaguesButton Dec"))
		{
			Vars.currentLeagueToShow--;
			if(Vars.currentLeagueToShow < 0) Vars.currentLeagueToShow = 0;
			menuHandler.ShowLeague(Vars.currentLeagueToShow);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the next league button from myleague teams screen
		if(buttonName.Equals("MenuLeaguesButton Inc"))
		{
			Vars.currentLeagueToShow++;
			if(Vars.currentLeagueToShow > 3) Vars.currentLeagueToShow = 3;
			menuHandler.ShowLeague(Vars.currentLeagueToShow);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the continue button from myleague teams screen
		if(buttonName.Equals("MenuLeaguesButton Continue"))
		{
			menuHandler.adsGameObject.BannerVisible(true);
			menuHandler.ShowFixtures(false);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		if(buttonName.Equals("MenuLeaguesButton NewSeason"))
		{
			// The new season is saved before it is displayed, so leaving now still keeps the
			// prepared season.
			worldCupManager.PrepareNewSeason();
			worldCupManager.SaveLeagueData();
			menuHandler.ShowLeague(worldCupManager.GetOwnLeagueID());
			menuHandler.adsGameObject.ShowInterstital();
		}

		//have pressed the back button from the playoff tree
		if(buttonName.Equals("MenuPlayoffsButton Back"))
		{
			menuHandler.ShowGroup(worldCupManager.GetOwnGroupID());
			menuHandler.ShowMenu(MenuID.MenuGroups);
			menuHandler.adsGameObject.BannerVisible(true);
			menuHandler.adsGameObject.ShowInterstital();
		}

		//have pressed the continue button in the playoff tree
		if(buttonName.Equals("MenuPlayoffsButton Continue"))
		{
			//the final has been played -> the cup is over, back to the main menu
			if(worldCupManager.IsPlayoffRoundPlayed(3))
			{
				// Clearing SavedGame removes the Continue path for the finished cup. The early
				// return also skips the interstitial at the end of this handler.
				PlayerPrefs.SetInt("SavedGame", 0);
				menuHandler.ShowMenu(MenuID.MenuMain);
				menuHandler.adsGameObject.BannerVisible(true);
				return;
			}
			//we play the next playoff round
			else
			{
				// Rounds run 0..3 and round 3 is the final checked above. A round is either played
				// by the player through the tactics screen or simulated here.
				int roundToCalculate = worldCupManager.GetCurrentPlayoffRound();

				//if our team should play in the playoff round we show the tacticscreen
				if(worldCupManager.IsOurTeamPlayingPlayoffRound(roundToCalculate))
				{
					SetPlayoffTeams();
					Vars.formations[0] = WorldCupManager._nations[Vars.natID[0]].formation;
					Vars.formations[1] = WorldCupManager._nations[Vars.natID[1]].formation;
					Vars.formations[Vars.ownTID] = Vars.preferredFormation;
					Vars.extratimeEnabled = true;
					InitTacticsScreen();
					if(Vars.ownTID == 0) HideTacticChangeButtons("Away");
					else HideTacticChangeButtons("Home");
					menuHandler.ShowMenu(MenuID.MenuTactics);
					menuHandler.adsGameObject.BannerVisible(true);
				}
				//if our team is not playing, we simulate the playing round
				else
				{
					// Order matters: calculate the round, rebuild the tree from its results, save,
					// then redraw. The player stays on the playoff screen, and each further
					// Continue press advances one round.
					worldCupManager.CalculatePlayoffRound(roundToCalculate);
					worldCupManager.GeneratePlayoffTree();
					worldCupManager.SaveData();
					menuHandler.SetPlayoffTreeData();
				}
			}

			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the back button from the fixtures screen
		if(buttonName.Equals("MenuFixturesButton Back"))
		{
			menuHandler.adsGameObject.BannerVisible(false);
			menuHandler.ShowMenu(MenuID.MenuLeagues);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the play button in the fixture screen
		if(buttonName.Equals("MenuFixturesButton Play"))
		{
			//determine the teams for the match and the ai skill
			SetLeagueTeams();
			Vars.formations[0] = WorldCupManager._nations[Vars.natID[0]].formation;
			Vars.formations[1] = WorldCupManager._nations[Vars.natID[1]].formation;
			Vars.formations[Vars.ownTID] = Vars.preferredFormation;
			Vars.extratimeEnabled = false;
			InitTacticsScreen();
			if(Vars.ownTID == 0) HideTacticChangeButtons("Away");
			else HideTacticChangeButtons("Home");
			menuHandler.ShowMenu(MenuID.MenuTactics);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the continue button in the fixture screen
		if(buttonName.Equals("MenuFixturesButton Continue"))
		{
			//add the league points, save and show the league table
			menuHandler.adsGameObject.BannerVisible(false);
			// Points are added and saved before the table is drawn, so the table shows the updated
			// standings.
			worldCupManager.AddLeaguePoints();
			worldCupManager.SaveLeagueData();
			menuHandler.ShowLeague(worldCupManager.GetOwnLeagueID());
			menuHandler.ShowMenu(MenuID.MenuLeagues);
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the back button from tactic screen
		if(buttonName.Equals("MenuTacticsButton Back"))
		{
			//go back to the quickmatch team selection
			if(Vars.isQuickMatch)
			{
				menuHandler.ShowMenu(MenuID.MenuSelectTeams);
			}
			else
			{
				//back to worldcup menu
				if(Vars.showMenuOnStart == 1)
				{
					//back to the groups menu
					if(worldCupManager.GetCurrentPlayoffRound() == -1) menuHandler.ShowMenu(MenuID.MenuGroups);
					//back to the playoffs menu
					else
					{
						menuHandler.ShowMenu(MenuID.MenuPlayoffs);
						menuHandler.adsGameObject.BannerVisible(false);
					}
				}
				//back to league fixtures
				if(Vars.showMenuOnStart == 2)
				{
					menuHandler.ShowFixtures(false);
				}
			}

			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//press the previous home button
		if(buttonName.Equals("MenuTacticsButton DecTacticHome"))
		{
			Vars.formations[0] = menuHandler.formationManager.ChangeFormation(Vars.formations[0], false);
			// In quick match SetPreferredFormation returns at once, so changing a formation there
			// never alters the stored preference.
			SetPreferredFormation(Vars.formations[0]); //even if its AI form, we take it as preferred
			SetButtonPositions("Home");
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//press the next home button
		if(buttonName.Equals("MenuTacticsButton IncTacticHome"))
		{
			Vars.formations[0] = menuHandler.formationManager.ChangeFormation(Vars.formations[0], true);
			SetPreferredFormation(Vars.formations[0]);  //even if its AI form, we take it as preferred
			SetButtonPositions("Home");
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//press the previous away button
		if(buttonName.Equals("MenuTacticsButton DecTacticAway"))
		{
			Vars.formations[1] = menuHandler.formationManager.ChangeFormation(Vars.formations[1], false);
			SetPreferredFormation(Vars.formations[1]);  //even if its AI form, we take it as preferred
			SetButtonPositions("Away");
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//press the next away button
		if(buttonName.Equals("MenuTacticsButton IncTacticAway"))
		{
			Vars.formations[1] = menuHandler.formationManager.ChangeFormation(Vars.formations[1], true);
			SetPreferredFormation(Vars.formations[1]);  //even if its AI form, we take it as preferred
			SetButtonPositions("Away");
			menuHandler.adsGameObject.ShowInterstital();
		}
		
		//have pressed the match start button
		if(buttonName.Equals("MenuTacticsButton Start"))
		{
			//set the correct skins depending on the match
			for(int i = 0; i < 2; i ++) Vars.keeperSkin[i] = WorldCupManager._nations[Vars.natID[i]].skinPreset;
			
			//before we load the game set the pause flag to false
			Vars.isGamePaused = false;

			//before we load the game, request the interstital
			menuHandler.adsGameObject.RequestInterstital();
			// The interstitial is only requested here and the banner is hidden before the scene
			// switch. This handler never calls ShowInterstital for the start button.
			menuHandler.adsGameObject.BannerVisible(false);

			//and then load the game
			menuHandler.ShowLoadingMenu();
			// The loading menu is shown first so that it is visible while the Game scene loads.
			Application.LoadLevel("Game");
		}

		if(buttonName.Equals("MenuTacticsButton DecDifficulty"))
		{
			Vars.difficulty--;
			// Difficulty is clamped to 0..2, the three values SetDifficultyText names, and it is
			// persisted after every change.
			if(Vars.difficulty < 0) Vars.difficulty = 0;
			SetDifficultyText();
			PlayerPrefs.SetInt("difficulty", Vars.difficulty);
			menuHandler.adsGameObject.ShowInterstital();
		}

		if(buttonName.Equals("MenuTacticsButton IncDifficulty"))
		{
			Vars.difficulty++;
			if(Vars.difficulty > 2) Vars.difficulty = 2;
			SetDifficultyText();
			PlayerPrefs.SetInt("difficulty", Vars.difficulty);
			menuHandler.adsGameObject.ShowInterstital();
		}
	}
	
	/// <summary>
	/// Maps the stored index to minutes: 0→1, 1→3, 2→5, 3→10. Any other value yields an empty
	/// string, shown as "Match Length  min".
	/// </summary>
	string ConvertMatchLength()
	{
		if(Vars.matchLength == 0) return "1";
		if(Vars.matchLength == 1) return "3";
		if(Vars.matchLength == 2) return "5";
		if(Vars.matchLength == 3) return "10";
		return string.Empty;
	}
	
	void SetQuickMatchData()
	{
		GameObject.Find("MenuSelectTeamsText HomeTeam").transform.GetComponent<TextMesh>().text = WorldCupManager._nations[Vars.natID[0]].longname;
		GameObject.Find("MenuSelectTeamsText AwayTeam").transform.GetComponent<TextMesh>().text = WorldCupManager._nations[Vars.natID[1]].longname;
		// Flags are loaded from Resources by longname, so each flag sprite must be named exactly
		// like its nation's longname.
		GameObject.Find("MenuSelectTeams FlagHome").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + WorldCupManager._nations[Vars.natID[0]].longname);
		GameObject.Find("MenuSelectTeams FlagAway").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + WorldCupManager._nations[Vars.natID[1]].longname);
		// AISkill is 1-based and indexes stars with an offset of one. For example, AISkill 3 uses
		// stars[2], so AISkill 0 would index out of range.
		GameObject.Find("MenuSelectTeams StarsHome").transform.GetComponent<SpriteRenderer>().sprite = menuHandler.stars[WorldCupManager._nations[Vars.natID[0]].AISkill - 1];
		GameObject.Find("MenuSelectTeams StarsAway").transform.GetComponent<SpriteRenderer>().sprite = menuHandler.stars[WorldCupManager._nations[Vars.natID[1]].AISkill - 1];
	}

	void SetWCTeamSelectionData()
	{
		GameObject.Find("MenuSelectWCTeamText Team").transform.GetComponent<TextMesh>().text = WorldCupManager._nations[Vars.selectedNat].longname;
		GameObject.Find("MenuSelectWCTeam Flag").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + WorldCupManager._nations[Vars.selectedNat].longname);
		// For a locked star tier the stars are hidden and the Select button is moved to 9999,9999,
		// off-screen, so it cannot be tapped. The unlocked branch must put it back, or it stays
		// off-screen for the next team.
		if(menuHandler.isStarLocked[WorldCupManager._nations[Vars.selectedNat].AISkill - 1] == true)
		{
			GameObject.Find("MenuSelectWCTeamText Locked").GetComponent<TextMesh>().text = menuHandler.GetLockedString(WorldCupManager._nations[Vars.selectedNat].AISkill - 1);
			GameObject.Find("MenuSelectWCTeam Stars").transform.GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find("MenuSelectWCTeamButton Select").transform.localPosition = new Vector3(9999, 9999, -0.1f);
		}
		else
		{
			GameObject.Find("MenuSelectWCTeamText Locked").GetComponent<TextMesh>().text = string.Empty;
			SpriteRenderer spriteRenderer = GameObject.Find("MenuSelectWCTeam Stars").transform.GetComponent<SpriteRenderer>();
			spriteRenderer.enabled = true;
			spriteRenderer.sprite = menuHandler.stars[WorldCupManager._nations[Vars.selectedNat].AISkill - 1];
			GameObject.Find("MenuSelectWCTeamButton Select").transform.localPosition = new Vector3(1.6f, -1.7f, -0.1f);
		}
	}

	/// <summary>
	/// League team selection has no lock check. It always shows the stars and places Select at its
	/// normal position.
	/// </summary>
	void SetLeagueTeamSelectionData()
	{
		GameObject.Find("MenuSelectLeagueTeamText Team").transform.GetComponent<TextMesh>().text = WorldCupManager._nations[Vars.selectedNat].longname;
		GameObject.Find("MenuSelectLeagueTeam Flag").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + WorldCupManager._nations[Vars.selectedNat].longname);

		SpriteRenderer spriteRenderer = GameObject.Find("MenuSelectLeagueTeam Stars").transform.GetComponent<SpriteRenderer>();
		spriteRenderer.enabled = true;
		spriteRenderer.sprite = menuHandler.stars[WorldCupManager._nations[Vars.selectedNat].AISkill - 1];
		GameObject.Find("MenuSelectLeagueTeamButton Select").transform.localPosition = new Vector3(1.6f, -1.7f, -0.1f);
	}
	
	/// <summary>
	/// Both sides get flags and positions on every entry because the screen is shared by all modes
	/// and still holds the previous match's teams.
	/// </summary>
	void InitTacticsScreen()
	{
		//set flags to buttons for each country
		LoadButtonsOnTacticScreen("Home");
		LoadButtonsOnTacticScreen("Away");
		SetButtonPositions("Home");
		SetButtonPositions("Away");
		SetDifficultyText();
	}
	
	/// <summary>
	/// Only the ten outfield buttons, Button0..Button9, are repositioned. ButtonGK keeps its place.
	/// "Home" selects formations[0]; any other string selects formations[1].
	/// </summary>
	void SetButtonPositions(string team)
	{
		//set the correct button positions first
		Formations form;
		Position pos;
		Side side;
		if(team == "Home") form = Vars.formations[0];
		else form = Vars.formations[1];
		
		Transform buttonsParent = GameObject.Find("Buttons" + team).transform;
		for(int i = 0; i < 10; i ++)
		{
			// FindChild needs children named "Button0".."Button9" under "ButtonsHome" or
			// "ButtonsAway". A missing child throws on the next line.
			Transform child = buttonsParent.FindChild("Button" + i);
			pos = menuHandler.formationManager.GetPosition(form, i);
			side = menuHandler.formationManager.GetSide(form, i);
			child.transform.localPosition = menuHandler.formationManager.GetButtonPos(pos, side);
		}

		//then set the formation name text accordingly
		GameObject.Find("MenuTacticsText Tactic" + team).GetComponent<TextMesh>().text = menuHandler.formationManager.FormationToString(form);
	}
	
	void LoadButtonsOnTacticScreen(string team)
	{
		//first determine the name of the country we want to set flags for
		string countryName = "";
		if(team == "Home") countryName = WorldCupManager._nations[Vars.natID[0]].longname;
		else countryName = WorldCupManager._nations[Vars.natID[1]].longname;

		Transform buttonsParent = GameObject.Find("Buttons" + team).transform;
		// One flag sprite is loaded once and shared by the ten outfield buttons and the goalkeeper
		// button.
		Sprite spriteFlag = Resources.Load<Sprite>("Flags/" + countryName);
		for(int i = 0; i < 10; i ++) 
		{
			Transform child = buttonsParent.FindChild("Button" + i);
			child.transform.GetComponent<SpriteRenderer>().sprite = spriteFlag;
		}

		Transform child_GK = buttonsParent.FindChild("ButtonGK");
		child_GK.transform.GetComponent<SpriteRenderer>().sprite = spriteFlag;
	}
	
	/// <summary>
	/// teamToHide's Dec/Inc buttons lose both renderer and collider, so they are neither drawn nor
	/// clickable. The other side's buttons are explicitly re-enabled.
	/// </summary>
	void HideTacticChangeButtons(string teamToHide)
	{
		string team = string.Empty;
		if(teamToHide == "Home") team = "Away";
		else team = "Home";

		GameObject.Find("MenuTacticsButton DecTactic" + teamToHide).GetComponent<SpriteRenderer>().enabled = false;
		GameObject.Find("MenuTacticsButton DecTactic" + teamToHide).GetComponent<BoxCollider2D>().enabled = false;
		GameObject.Find("MenuTacticsButton IncTactic" + teamToHide).GetComponent<SpriteRenderer>().enabled = false;
		GameObject.Find("MenuTacticsButton IncTactic" + teamToHide).GetComponent<BoxCollider2D>().enabled = false;

		GameObject.Find("MenuTacticsButton DecTactic" + team).GetComponent<SpriteRenderer>().enabled = true;
		GameObject.Find("MenuTacticsButton DecTactic" + team).GetComponent<BoxCollider2D>().enabled = true;
		GameObject.Find("MenuTacticsButton IncTactic" + team).GetComponent<SpriteRenderer>().enabled = true;
		GameObject.Find("MenuTacticsButton IncTactic" + team).GetComponent<BoxCollider2D>().enabled = true;
	}
	
	/// <summary>
	/// Each fixture round holds 8 matches, stored as 16 team slots, with home at m*2 and away at
	/// m*2+1. Slots map to nation ids through natIDsForFixtures. If the player's nation is absent
	/// from the round, the match Vars are left unchanged.
	/// </summary>
	void SetLeagueTeams()
	{
		int roundToCalculate = worldCupManager.GetLeagueFixtureRound();
		int ownLeagueID = worldCupManager.GetOwnLeagueID();
		
		//go through all matches and set the correct teams
		for(int m = 0; m < 8; m ++)
		{
			//we are at home and teamskill 0
			if(WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[roundToCalculate].tIDs[m * 2]] == Vars.selectedNat)
			{
				Vars.natID[0] = WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[roundToCalculate].tIDs[m * 2]];
				Vars.natID[1] = WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[roundToCalculate].tIDs[m * 2 + 1]];
				Vars.ownTID = 0;
				Vars.teamSkill[0] = WorldCupManager._nations[Vars.natID[0]].AISkill;
				Vars.teamSkill[1] = WorldCupManager._nations[Vars.natID[1]].AISkill;
			}
			if(WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[roundToCalculate].tIDs[m * 2 + 1]] == Vars.selectedNat)
			{
				Vars.natID[0] = WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[roundToCalculate].tIDs[m * 2]];
				Vars.natID[1] = WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[roundToCalculate].tIDs[m * 2 + 1]];
				Vars.ownTID = 1;
				Vars.teamSkill[0] = WorldCupManager._nations[Vars.natID[0]].AISkill;
				Vars.teamSkill[1] = WorldCupManager._nations[Vars.natID[1]].AISkill;
			}
		}
	}
	
	/// <summary>
	/// Every group checks two consecutive rounds, round1 and round1+1. Within a group the round2
	/// assignments come last, so if the nation appears in both rounds, the round2 match is the one
	/// kept.
	/// </summary>
	void SetGroupTeams()
	{
		int round1 = worldCupManager.GetFixtureRound();
		int round2 = round1 + 1;

		for(int i = 0; i < 8; i ++)
		{
			//go through all match days -> we are at home and teamskill 0
			if(Vars.selectedNat == WorldCupManager.groups[i].fixtures[round1, 0])
			{
				// A home match sets ownTID 0. The teamSkill values are copied from each nation's
				// AISkill.
				Vars.natID[0] = WorldCupManager.groups[i].fixtures[round1, 0];
				Vars.natID[1] = WorldCupManager.groups[i].fixtures[round1, 1];
				Vars.ownTID = 0;
				Vars.teamSkill[0] = WorldCupManager._nations[Vars.natID[0]].AISkill;
				Vars.teamSkill[1] = WorldCupManager._nations[Vars.natID[1]].AISkill;
			}
			//we are away and teamskill 1
			if(Vars.selectedNat == WorldCupManager.groups[i].fixtures[round1, 1])
			{
				Vars.natID[0] = WorldCupManager.groups[i].fixtures[round1, 0];
				Vars.natID[1] = WorldCupManager.groups[i].fixtures[round1, 1];
				Vars.ownTID = 1;
				Vars.teamSkill[0] = WorldCupManager._nations[Vars.natID[0]].AISkill;
				Vars.teamSkill[1] = WorldCupManager._nations[Vars.natID[1]].AISkill;
			}
			//we are at home and teamskill 0
			if(Vars.selectedNat == WorldCupManager.groups[i].fixtures[round2, 0])
			{
				Vars.natID[0] = WorldCupManager.groups[i].fixtures[round2, 0];
				Vars.natID[1] = WorldCupManager.groups[i].fixtures[round2, 1];
				Vars.ownTID = 0;
				Vars.teamSkill[0] = WorldCupManager._nations[Vars.natID[0]].AISkill;
				Vars.teamSkill[1] = WorldCupManager._nations[Vars.natID[1]].AISkill;
			}
			//we are away and teamskill 1
			if(Vars.selectedNat == WorldCupManager.groups[i].fixtures[round2, 1])
			{
				Vars.natID[0] = WorldCupManager.groups[i].fixtures[round2, 0];
				Vars.natID[1] = WorldCupManager.groups[i].fixtures[round2, 1];
				Vars.ownTID = 1;
				Vars.teamSkill[0] = WorldCupManager._nations[Vars.natID[0]].AISkill;
				Vars.teamSkill[1] = WorldCupManager._nations[Vars.natID[1]].AISkill;
			}
		}
	}
	
	/// <summary>
	/// Round 0 scans all 8 matches, round 1 the first 4, and rounds 2 and up the first 2. The last
	/// match containing the player's nation sets the match Vars.
	/// </summary>
	void SetPlayoffTeams()
	{
		int currentRound = worldCupManager.GetCurrentPlayoffRound();
		for(int m = 0; m < 8; m ++)
		{
			//round 1 has only four matches
			if(currentRound == 1 && m >= 4) continue;
			//later rounds have only two matches
			if(currentRound >= 2 && m >= 2) continue;
			if(WorldCupManager.playoffMatches[currentRound, m].natIDs[0] == Vars.selectedNat)
			{
				Vars.natID[0] = WorldCupManager.playoffMatches[currentRound, m].natIDs[0];
				Vars.natID[1] = WorldCupManager.playoffMatches[currentRound, m].natIDs[1];
				Vars.ownTID = 0;
				Vars.teamSkill[0] = WorldCupManager._nations[Vars.natID[0]].AISkill;
				Vars.teamSkill[1] = WorldCupManager._nations[Vars.natID[1]].AISkill;
			}
			if(WorldCupManager.playoffMatches[currentRound, m].natIDs[1] == Vars.selectedNat)
			{
				Vars.natID[0] = WorldCupManager.playoffMatches[currentRound, m].natIDs[0];
				Vars.natID[1] = WorldCupManager.playoffMatches[currentRound, m].natIDs[1];
				Vars.ownTID = 1;
				Vars.teamSkill[0] = WorldCupManager._nations[Vars.natID[0]].AISkill;
				Vars.teamSkill[1] = WorldCupManager._nations[Vars.natID[1]].AISkill;
			}
		}
	}

	void SetPreferredFormation(Formations _form)
	{
		// In quick match the stored preference is never touched, so a quick match cannot change
		// the formation used in cup or league.
		if(Vars.isQuickMatch) return;
		Vars.preferredFormation = _form;
		// Saved as a string, which the Continue buttons turn back into a formation with
		// StringToFormation.
		PlayerPrefs.SetString("preferredFormation", menuHandler.formationManager.FormationToString(Vars.preferredFormation));
	}

	void SetDifficultyText()
	{
		// A difficulty outside 0..2 shows "Difficulty: " with no name.
		string difficultyString = string.Empty;
		if(Vars.difficulty == 0) difficultyString = "Easy";
		if(Vars.difficulty == 1) difficultyString = "Normal";
		if(Vars.difficulty == 2) difficultyString = "Hard";

		GameObject.Find("MenuTactics DifficultyText").GetComponent<TextMesh>().text = "Difficulty: " + difficultyString;
	}
}
