/*
 * Slides a fixed set of menu panels in and out of view and fills the tournament screens with data
 * read from WorldCupManager. Each panel is parked at (hidePos, 0) and the visible one sits at the
 * origin; ShowMenu only records a target, and Update then runs AnimateMenus each frame until the
 * target arrives. Start reads Vars.showMenuOnStart to pick the first screen: 0 shows the main
 * menu, 1 processes a World Cup group or playoff result and may unlock stars, and 2 shows league
 * fixtures with results. Settings and star unlock flags are read from and written to PlayerPrefs.
 */
using UnityEngine;

public class MenuHandler : MonoBehaviour {
    /// <summary>
    /// Found by object name in Start; it supplies results, fixture rounds and playoff state, while
    /// table rows come from WorldCupManager's static arrays.
    /// </summary>
    private WorldCupManager worldCupManager;
    /// <summary>
    /// Taken from this same GameObject in Awake, so any value assigned in the inspector is
    /// replaced.
    /// </summary>
    public FormationManager formationManager;
    /// <summary>
    /// Looked up by name in Start, which replaces any inspector value.
    /// </summary>
    public AdsGameObject adsGameObject;
    /// <summary>
    /// Panel transforms: a hidden panel sits at x = hidePos, and the shown one sits at the origin.
    /// </summary>
    private Transform menuMain;
    private Transform menuOptions;
	private Transform menuSelectTeams;
	private Transform menuWorldCupSelect;
	private Transform menuSelectWCTeam;
	private Transform menuLeagueSelect;
	private Transform menuSelectLeagueTeam;
    private Transform menuGroups;
    private Transform menuLeagues;
    private Transform menuPlayoffs;
    private Transform menuTactics;
    private Transform menuFixtures;
	private Transform menuLoading;
    /// <summary>
    /// Replaced in Start by every sprite found under the Resources paths "stars" and "checkBox".
    /// </summary>
    public Sprite[] stars;
	public Sprite[] checkBox;
    /// <summary>
    /// True while a transition is running; Update calls AnimateMenus only while it is set.
    /// </summary>
    public bool isAnimating;
    /// <summary>
    /// Target panel of the running transition; currentMenu names the panel on screen and only
    /// changes when the transition finishes.
    /// </summary>
    private MenuID menuToShow;
    private MenuID currentMenu;
    /// <summary>
    /// Only indices 1 to 4 are used; index 0 is never written and stays false.
    /// </summary>
    public bool[] isStarLocked;
    /// <summary>
    /// Separator sprites "table0" to "table2", chosen in ShowLeague by division index.
    /// </summary>
    private Sprite[] tables = new Sprite[3];

	private UnlockMover unlockMover;

	/// <summary>
	/// Hidden panels wait at +hidePos on x, and the outgoing panel slides toward -hidePos, so each
	/// transition moves one panel in from the right and the other out to the left.
	/// </summary>
	private float hidePos = 20;

    /// <summary>
    /// Runs before Start, so the Vars settings are loaded before any screen setup reads them.
    /// </summary>
    void Awake() {
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Vars.isMouseControl = true;
        formationManager = GetComponent<FormationManager>();
        LoadSettings();
    }

    /// <summary>
    /// Every GameObject.Find here needs the named object active in the scene, since Find returns
    /// null for inactive objects and the following member access would then throw.
    /// </summary>
    void Start() {
        bool showBanner = false;
        adsGameObject = GameObject.Find("AdsGameObject").GetComponent<AdsGameObject>();
        worldCupManager = GameObject.Find("WorldCupManager").GetComponent<WorldCupManager>();
		unlockMover = GameObject.Find ("UnlockMover").GetComponent<UnlockMover> ();
        menuMain = GameObject.Find("MenuMain").transform;
        menuOptions = GameObject.Find("MenuOptions").transform;
		menuSelectTeams = GameObject.Find ("MenuSelectTeams").transform;
		menuWorldCupSelect = GameObject.Find ("MenuWorldCupSelect").transform;
		menuSelectWCTeam = GameObject.Find ("MenuSelectWCTeam").transform;
		menuLeagueSelect = GameObject.Find ("MenuLeagueSelect").transform;
		menuSelectLeagueTeam = GameObject.Find ("MenuSelectLeagueTeam").transform;
        menuGroups = GameObject.Find("MenuGroups").transform;
        menuLeagues = GameObject.Find("MenuLeagues").transform;
        menuPlayoffs = GameObject.Find("MenuPlayoffs").transform;
        menuTactics = GameObject.Find("MenuTactics").transform;
        menuFixtures = GameObject.Find("MenuFixtures").transform;
		menuLoading = GameObject.Find("MenuLoading").transform;
		stars = Resources.LoadAll<Sprite>("stars");
		checkBox = Resources.LoadAll<Sprite>("checkBox");
        // Loads the sprites "table0", "table1" and "table2" into slots 0 to 2.
        for (int i = 0; i < 3; i++) {
            tables[i] = Resources.Load<Sprite>("table" + i);

        }
        // Parks every panel offscreen first, so that only the panel chosen below ends up at the
        // origin.
        HideMenus();
        LoadIsStarLocked();
		// Value 0: main menu, placed directly without animation.
		if (Vars.showMenuOnStart == 0) {
			menuMain.transform.position = new Vector2 (0, 0);
			currentMenu = MenuID.MenuMain;
			showBanner = true;
		}
        // Value 1: back from a World Cup match. A playoff round of -1 takes the group stage
        // branch; any other value is passed on as the round that was just played.
        if (Vars.showMenuOnStart == 1)
        {
            int currentPlayoffRound = worldCupManager.GetCurrentPlayoffRound();
			if (currentPlayoffRound == -1) {
				// ownTID picks which score slot belongs to the player; for example, ownTID 1 with
				// score {0, 2} gives 2 > 0 and unlocks level 2. A draw unlocks nothing.
				if ((Vars.ownTID == 0 && Vars.score [0] > Vars.score [1]) || (Vars.ownTID == 1 && Vars.score [1] > Vars.score [0])) {
						UnlockLevel (2);
				}
				// Results are calculated before ShowGroup so that the table shown includes the
				// match just played.
				worldCupManager.CalculateResults ();
				ShowGroup (worldCupManager.GetOwnGroupID ());
				menuGroups.transform.position = new Vector2 (0, 0);
				currentMenu = MenuID.MenuGroups;
				showBanner = true;
				// A fixture round of -1 leads to building the playoff tree; if the selected nation
				// appears in any of the 8 matches of round 0, level 3 is unlocked and the search
				// stops.
				if (worldCupManager.GetFixtureRound () == -1) {
					worldCupManager.GeneratePlayoffTree ();
					for (int j = 0; j < 8; j++) {
						if (WorldCupManager.playoffMatches [0, j].natIDs [0] == Vars.selectedNat || WorldCupManager.playoffMatches [0, j].natIDs [1] == Vars.selectedNat) {
							UnlockLevel (3);
							break;
						}
					}
				}
			} else {
				// Calculates the given round, rebuilds the tree, then scans the 4 matches at round
				// index 1 for the selected nation to unlock level 4. showBanner stays false on
				// this path.
				worldCupManager.CalculatePlayoffRound (currentPlayoffRound);
				worldCupManager.GeneratePlayoffTree ();
				for (int j = 0; j < 4; j++) {
					if (WorldCupManager.playoffMatches [1, j].natIDs [0] == Vars.selectedNat || WorldCupManager.playoffMatches [1, j].natIDs [1] == Vars.selectedNat) {
						UnlockLevel (4);
						break;
					}
				}
				SetPlayoffTreeData ();
				menuPlayoffs.transform.position = new Vector2 (0, 0);
				currentMenu = MenuID.MenuPlayoffs;
			}
            // Saves after either branch, so the results calculated above are persisted.
            worldCupManager.SaveData();
        }
        // Value 2: league. ShowFixtures(true) fills the played round and starts the slide toward
        // the fixtures panel; currentMenu is not set here and keeps its default value.
        if (Vars.showMenuOnStart == 2) {
			showBanner = true;
			worldCupManager.CalculateLeagueResults ();
			ShowFixtures (true);
		}

		if (showBanner) {
			adsGameObject.BannerVisible(true);
		}

		// The interstitial is requested on every Start, whichever branch ran.
		adsGameObject.ShowInterstital();

        HideLinkButtonsByPlatform();
    }

    /// <summary>
    /// Escape is also what Unity reports for the Android back button, so back quits the app from
    /// any menu.
    /// </summary>
    void Update() {
        if (isAnimating) {
            AnimateMenus();
        }
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }

    /// <summary>
    /// Maps currentMenu to the outgoing panel and menuToShow to the incoming one; if no case
    /// matches, either of them falls back to menuMain.
    /// </summary>
    void AnimateMenus() {
        Transform startMenu = menuMain;
        Transform endMenu = menuMain;
        if (currentMenu == MenuID.MenuMain) {
            endMenu = menuMain;
        }
        if (currentMenu == MenuID.MenuOptions) {
            endMenu = menuOptions;
        }
		if (currentMenu == MenuID.MenuSelectTeams) {
			endMenu = menuSelectTeams;
		}
		if (currentMenu == MenuID.MenuWorldCupSelect) {
			endMenu = menuWorldCupSelect;
		}
		if (currentMenu == MenuID.MenuSelectWCTeam) {
			endMenu = menuSelectWCTeam;
		}
		if (currentMenu == MenuID.MenuLeagueSelect) {
			endMenu = menuLeagueSelect;
		}
		if (currentMenu == MenuID.MenuSelectLeagueTeam) {
			endMenu = menuSelectLeagueTeam;
		}
        if (currentMenu == MenuID.MenuGroups) {
            endMenu = menuGroups;
        }
        if (currentMenu == MenuID.MenuLeagues) {
            endMenu = menuLeagues;
        }
        if (currentMenu == MenuID.MenuPlayoffs) {
            endMenu = menuPlayoffs;
        }
        if (currentMenu == MenuID.MenuTactics) {
            endMenu = menuTactics;
        }
        if (currentMenu == MenuID.MenuFixtures) {
            endMenu = menuFixtures;
        }
		if (currentMenu == MenuID.MenuLoading) {
			endMenu = menuLoading;
		}
        if (menuToShow == MenuID.MenuMain) {
            startMenu = menuMain;
        }
        if (menuToShow == MenuID.MenuOptions) {
            startMenu = menuOptions;
        }
        if (menuToShow == MenuID.MenuSelectTeams) {
            startMenu = menuSelectTeams;
        }
        if (menuToShow == MenuID.MenuWorldCupSelect) {
            startMenu = menuWorldCupSelect;
        }
        if (menuToShow == MenuID.MenuSelectWCTeam) {
            startMenu = menuSelectWCTeam;
        }
        if (menuToShow == MenuID.MenuLeagueSelect) {
            startMenu = menuLeagueSelect;
        }
        if (menuToShow == MenuID.MenuSelectLeagueTeam) {
            startMenu = menuSelectLeagueTeam;
        }
        if (menuToShow == MenuID.MenuGroups) {
            startMenu = menuGroups;
        }
        if (menuToShow == MenuID.MenuLeagues) {
            startMenu = menuLeagues;
        }
        if (menuToShow == MenuID.MenuPlayoffs) {
            startMenu = menuPlayoffs;
        }
        if (menuToShow == MenuID.MenuTactics) {
            startMenu = menuTactics;
        }
        if (menuToShow == MenuID.MenuFixtures) {
            startMenu = menuFixtures;
        }
		if (menuToShow == MenuID.MenuLoading) {
			startMenu = menuLoading;
		}
        // Lerp with t = deltaTime * 10 covers a fixed share of the remaining distance each frame.
        // At 60 fps that is about 16.7%, so the 20-unit gap drops below 0.01 after about 42 frames
        // (0.7 s). If deltaTime is 0.1 s or more, t clamps to 1 and the panel snaps into place.
        endMenu.position = Vector2.Lerp(endMenu.position, new Vector2(0 - hidePos, 0), Time.deltaTime * 10);
        startMenu.position = Vector2.Lerp(startMenu.position, Vector2.zero, Time.deltaTime * 10);
        // HideMenus must run before the snap, because it also parks the incoming panel; the
        // outgoing panel jumps from the left back to +hidePos, ready for its next entry from the
        // right.
        if (Vector2.Distance(startMenu.position, Vector2.zero) < 0.01f) {
            HideMenus();
            startMenu.position = Vector2.zero;
            currentMenu = menuToShow;
            isAnimating = false;
        }
    }

    /// <summary>
    /// Assigning a Vector2 to a Vector3 position sets z to 0 for every panel.
    /// </summary>
    void HideMenus() {
        menuMain.transform.position = new Vector2(hidePos, 0);
        menuOptions.transform.position = new Vector2(hidePos, 0);
		menuSelectTeams.transform.position = new Vector2(hidePos, 0);
		menuWorldCupSelect.transform.position = new Vector2(hidePos, 0);
		menuSelectWCTeam.transform.position = new Vector2(hidePos, 0);
		menuLeagueSelect.transform.position = new Vector2(hidePos, 0);
		menuSelectLeagueTeam.transform.position = new Vector2(hidePos, 0);
        menuGroups.transform.position = new Vector2(hidePos, 0);
        menuLeagues.transform.position = new Vector2(hidePos, 0);
        menuPlayoffs.transform.position = new Vector2(hidePos, 0);
        menuTactics.transform.position = new Vector2(hidePos, 0);
        menuFixtures.transform.position = new Vector2(hidePos, 0);
		menuLoading.transform.position = new Vector2(hidePos, 0);
    }

    /// <summary>
    /// Only sets the target. A call during a running transition redirects it, while the panel still
    /// sliding out stays the one named by currentMenu.
    /// </summary>
    public void ShowMenu(MenuID menuID) {
        menuToShow = menuID;
        isAnimating = true;
    }

	/// <summary>
	/// Swaps tactics for loading at once, without animation, and leaves currentMenu and menuToShow
	/// unchanged.
	/// </summary>
	public void ShowLoadingMenu() {
		menuTactics.transform.position = new Vector2(hidePos, 0);
		menuLoading.transform.position = new Vector2(0, 0);
	
	}

    /// <summary>
    /// The group is sorted before drawing, so row i shows the team in sorted position i; the
    /// selected nation's whole row turns yellow.
    /// </summary>
    public void ShowGroup(int groupID) {
        Vars.currentGroupToShow = groupID;
        WorldCupManager.groups[groupID].SortGroup();
        for (int i = 0; i < 4; i++) {
            // The parent is looked up by name again on every pass, and FindChild needs the nodes
            // "TableNode1" to "TableNode4".
            Transform node = GameObject.Find("MenuGroups TableNodes").transform.FindChild("TableNode" + (i + 1)).transform;
            Color fontColor;
            if (WorldCupManager.groups[groupID].natIDs[i] == Vars.selectedNat) {
                fontColor = Color.yellow;
            } else {
                fontColor = Color.white;
            }
            node.FindChild("TableNodeTeam").GetComponent<TextMesh>().text = WorldCupManager.groups[groupID].natNames[i];
            node.FindChild("TableNodeA").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.groups[groupID].apps[i];
            node.FindChild("TableNodeW").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.groups[groupID].w[i];
            node.FindChild("TableNodeD").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.groups[groupID].d[i];
            node.FindChild("TableNodeL").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.groups[groupID].l[i];
            node.FindChild("TableNodeGF").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.groups[groupID].gf[i];
            node.FindChild("TableNodeGA").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.groups[groupID].ga[i];
            node.FindChild("TableNodeP").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.groups[groupID].pts[i];
            node.FindChild("TableNodeTeam").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeA").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeW").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeD").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeL").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeGF").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeGA").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeP").GetComponent<TextMesh>().color = fontColor;
        }

		// Group IDs outside 0 to 7 give an empty letter, which leaves "Group " as the header.
		GameObject.Find ("MenuGroupsText Group").GetComponent<TextMesh> ().text = "Group " + GetGroupLetter (groupID);

        // Six fixture rows are filled, each showing "home-away" names and the result string that
        // the group returns for that fixture index.
        for (int i = 0; i < 6; i++) {
            Transform node = GameObject.Find("MenuGroups FixtureNodes").transform.FindChild("FixtureNode" + (i + 1)).transform;
            node.FindChild("TextTeams").GetComponent<TextMesh>().text = WorldCupManager.groups[groupID].GetTeamnameToFixture(i, 0) + "-" + WorldCupManager.groups[groupID].GetTeamnameToFixture(i, 1);
            node.FindChild("TextResult").GetComponent<TextMesh>().text = WorldCupManager.groups[groupID].GetResultToFixture(i);
        }
    }

    /// <summary>
    /// Same row logic as ShowGroup, over 16 rows for the league at leagueID.
    /// </summary>
    public void ShowLeague(int leagueID) {
        Vars.currentLeagueToShow = leagueID;
        WorldCupManager.leagues[leagueID].SortGroup();
        for (int i = 0; i < 16; i++) {
            Transform node = GameObject.Find("MenuLeagues TableNodes").transform.FindChild("TableNode" + (i + 1)).transform;
            Color fontColor;
            if (WorldCupManager.leagues[leagueID].natIDs[i] == Vars.selectedNat) {
                fontColor = Color.yellow;
            } else {
                fontColor = Color.white;
            }
            node.FindChild("TableNodeTeam").GetComponent<TextMesh>().text = WorldCupManager.leagues[leagueID].natNames[i];
            node.FindChild("TableNodeA").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.leagues[leagueID].apps[i];
            node.FindChild("TableNodeW").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.leagues[leagueID].w[i];
            node.FindChild("TableNodeD").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.leagues[leagueID].d[i];
            node.FindChild("TableNodeL").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.leagues[leagueID].l[i];
            node.FindChild("TableNodeGF").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.leagues[leagueID].gf[i];
            node.FindChild("TableNodeGA").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.leagues[leagueID].ga[i];
            node.FindChild("TableNodeP").GetComponent<TextMesh>().text = string.Empty + WorldCupManager.leagues[leagueID].pts[i];
            node.FindChild("TableNodeTeam").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeA").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeW").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeD").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeL").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeGF").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeGA").GetComponent<TextMesh>().color = fontColor;
            node.FindChild("TableNodeP").GetComponent<TextMesh>().color = fontColor;
        }

        // The header shows leagueID + 1, so index 0 reads "Division 1".
        GameObject.Find("MenuLeaguesText TableDivision").GetComponent<TextMesh>().text = "Division " + (leagueID + 1);
        // Division 0 uses table0, divisions 1 and 2 use table1, and division 3 uses table2; any
        // other ID keeps the sprite from the previous call.
        if (leagueID == 0) {
            GameObject.Find("MenuLeagues Separators").GetComponent<SpriteRenderer>().sprite = tables[0];
        }
        if (leagueID == 1 || leagueID == 2) {
            GameObject.Find("MenuLeagues Separators").GetComponent<SpriteRenderer>().sprite = tables[1];
        }
        if (leagueID == 3) {
            GameObject.Find("MenuLeagues Separators").GetComponent<SpriteRenderer>().sprite = tables[2];
        }

        // Buttons are hidden by moving them to (9999, 9999). When the league fixture round is 15,
        // NewSeason takes Continue's place; otherwise Continue is shown.
        if (worldCupManager.GetLeagueFixtureRound() == 15) {
            GameObject.Find("MenuLeaguesButton Continue").transform.localPosition = new Vector3(9999, 9999, -0.1f);
            GameObject.Find("MenuLeaguesButton NewSeason").transform.localPosition = new Vector3(1.7f, -1.7f, -0.1f);
        }
        else {
            GameObject.Find("MenuLeaguesButton NewSeason").transform.localPosition = new Vector3(9999, 9999, -0.1f);
            GameObject.Find("MenuLeaguesButton Continue").transform.localPosition = new Vector3(1.7f, -1.7f, -0.1f);
        }
    }

    /// <summary>
    /// Round 0 has 8 match nodes, round 1 has 4, and rounds 2 and 3 have 2 each; the skip rules
    /// below keep j inside those counts.
    /// </summary>
    public void SetPlayoffTreeData() {
        for (int i = 0; i < 4; i++) {
            Transform roundNode = GameObject.Find("MenuPlayoffs Round" + i).transform;
            for (int j = 0; j < 8; j++) {
                if (i == 1 && j >= 4) {
                    continue;
                }
                if (i >= 2 && j >= 2) {
                    continue;
                }
                Transform matchNode = roundNode.FindChild("MenuPlayoffs Match" + j).transform;
                // Rounds that do not exist yet are blanked, clearing any flags and scores left
                // over from an earlier fill.
                if (!worldCupManager.DoesPlayoffRoundExists(i)) {
                    matchNode.FindChild("MenuPlayoffs FlagH").transform.GetComponent<SpriteRenderer>().sprite = null;
                    matchNode.FindChild("MenuPlayoffs FlagA").transform.GetComponent<SpriteRenderer>().sprite = null;
                    matchNode.FindChild("MenuPlayoffsText ResultH").transform.GetComponent<TextMesh>().text = string.Empty;
                    matchNode.FindChild("MenuPlayoffsText ResultA").transform.GetComponent<TextMesh>().text = string.Empty;
                }
                else {
                    // Flag sprites load from Resources "Flags/" plus the nation's longname; a
                    // missing sprite loads as null, which shows no flag.
                    matchNode.FindChild("MenuPlayoffs FlagH").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + WorldCupManager._nations[WorldCupManager.playoffMatches[i, j].natIDs[0]].longname);
                    matchNode.FindChild("MenuPlayoffs FlagA").transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + WorldCupManager._nations[WorldCupManager.playoffMatches[i, j].natIDs[1]].longname);
                    // Teams can be known before the round is played; scores are written only once
                    // it has been played.
                    if (worldCupManager.IsPlayoffRoundPlayed(i)) {
                        matchNode.FindChild("MenuPlayoffsText ResultH").transform.GetComponent<TextMesh>().text = string.Empty + WorldCupManager.playoffMatches[i, j].result[0];
                        matchNode.FindChild("MenuPlayoffsText ResultA").transform.GetComponent<TextMesh>().text = string.Empty + WorldCupManager.playoffMatches[i, j].result[1];
                    }
                    else {
                        matchNode.FindChild("MenuPlayoffsText ResultH").transform.GetComponent<TextMesh>().text = string.Empty;
                        matchNode.FindChild("MenuPlayoffsText ResultA").transform.GetComponent<TextMesh>().text = string.Empty;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps 0 to 7 onto "A" to "H"; any other value returns an empty string.
    /// </summary>
    private string GetGroupLetter(int groupID) {
        if (groupID == 0) {
            return "A";
        }
        if (groupID == 1) {
            return "B";
        }
        if (groupID == 2) {
            return "C";
        }
        if (groupID == 3) {
            return "D";
        }
        if (groupID == 4) {
            return "E";
        }
        if (groupID == 5) {
            return "F";
        }
        if (groupID == 6) {
            return "G";
        }
        if (groupID == 7) {
            return "H";
        }
        return string.Empty;
    }

    /// <summary>
    /// Defaults when a key is missing: sound on, lockPadPos on, joystick centre 14.5833 on both
    /// axes, offside on, matchLength 1 and difficulty 0. Any stored int other than 1 counts as
    /// false.
    /// </summary>
    void LoadSettings() {
        int value = PlayerPrefs.GetInt("sound", 1);
        if (value == 1) {
            Vars.soundsEnabled = true;
        } else {
            Vars.soundsEnabled = false;
        }
        
        value = PlayerPrefs.GetInt("lockPadPos", 1);
        if (value == 1) {
            Vars.lockPadPos = true;
        }
        else {
            Vars.lockPadPos = false;
        }
        
        Vars.joystickCenterX = PlayerPrefs.GetFloat("joystickCenterX", 14.5833f);
        Vars.joystickCenterY = PlayerPrefs.GetFloat("joystickCenterY", 14.5833f);
        
        value = PlayerPrefs.GetInt("offsideEnabled", 1);
        if (value == 1) {
            Vars.offsideEnabled = true;
        } else {
            Vars.offsideEnabled = false;
        }
        
        Vars.matchLength = PlayerPrefs.GetInt("matchLength", 1);
        Vars.difficulty = PlayerPrefs.GetInt("difficulty", 0);
    }
    
    /// <summary>
    /// Builds a new array on each call, so entries stored as 0 stay false. A missing key defaults
    /// to 1, which means locked until UnlockLevel writes 0.
    /// </summary>
    public void LoadIsStarLocked() {
        isStarLocked = new bool[5];
        for (int i = 1; i < 5; i++) {
            int value = PlayerPrefs.GetInt("isLockedStar" + i, 1);
            if (value == 1) {
                isStarLocked[i] = true;
            }
        }   
    }

    /// <summary>
    /// Level n clears stars 1 to n, both in memory and in PlayerPrefs, and passes n + 1 to the
    /// unlock menu. It acts only while star n is still locked, so repeated calls do not show the
    /// menu again. For example, UnlockLevel(3) with star 3 locked clears stars 1 to 3, shows 4, and
    /// leaves star 4 locked. Arguments other than 2, 3 and 4 do nothing.
    /// </summary>
    public void UnlockLevel(int _unlock) {
		if ((_unlock == 2) && isStarLocked[2]) {
			for (int i = 1; i < 3; i++) {
				isStarLocked[i] = false;
				PlayerPrefs.SetInt ("isLockedStar" + i, 0);
			}
			unlockMover.ShowUnlockMenu (3);
		}
		if ((_unlock == 3) && isStarLocked[3]) {
			for (int i = 1; i < 4; i++) {
				isStarLocked[i] = false;
				PlayerPrefs.SetInt ("isLockedStar" + i, 0);
			}
			unlockMover.ShowUnlockMenu (4);
		}
		if ((_unlock == 4) && isStarLocked[4]) {
			for (int i = 1; i < 5; i++) {
				isStarLocked[i] = false;
				PlayerPrefs.SetInt ("isLockedStar" + i, 0);
			}
			unlockMover.ShowUnlockMenu (5);
		}
	}

	/// <summary>
	/// Hint text for star counts 1 to 4; any other value returns an empty string.
	/// </summary>
	public string GetLockedString(int skillStars) {
		if (skillStars == 1) {
			return "Score 1 goal to unlock";
		}
		if (skillStars == 2) {
			return "Win 1 game to unlock";
		}
		if (skillStars == 3) {
			return "Advance to Round of 16 to unlock";
		}
		if (skillStars == 4) {
			return "Advance to quarter-finals to unlock";
		}
		return string.Empty;
	}

    /// <summary>
    /// Every fill uses the current league fixture round. tIDs[2i] and tIDs[2i + 1] are positions
    /// inside the own league's natIDsForFixtures, and those entries are the nation IDs used for
    /// names and highlighting; for example, slot i = 3 reads tIDs[6] as home and tIDs[7] as away.
    /// </summary>
    public void ShowFixtures(bool isRoundPlayed) {
        Transform fixtureNodes = GameObject.Find("MenuFixtures FixtureNodes").transform;
        int round = worldCupManager.GetLeagueFixtureRound();
        int ownLeagueID = worldCupManager.GetOwnLeagueID();
        Color fontColor;
        // Played round: scores come from _results[own league, slot, 0 or 1], and only Continue
        // stays on screen.
        if (isRoundPlayed) {
            for (int i = 0; i < 8; i++) {
                Transform node = fixtureNodes.transform.FindChild("FixtureNode" + (i + 1)).transform;
                node.FindChild("FixtureHomeTeam").GetComponent<TextMesh>().text = WorldCupManager._nations[WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[round].tIDs[i * 2]]].longname;
                node.FindChild("FixtureAwayTeam").GetComponent<TextMesh>().text = WorldCupManager._nations[WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[round].tIDs[i * 2 + 1]]].longname;
                if (WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[round].tIDs[i * 2]] == Vars.selectedNat) {
                    fontColor = Color.yellow;
                }
                else {
                    fontColor = Color.white;
                }
                node.FindChild("FixtureHomeTeam").GetComponent<TextMesh>().color = fontColor;
                if (WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[round].tIDs[i * 2 + 1]] == Vars.selectedNat) {
                    fontColor = Color.yellow;
                }
                else {
                    fontColor = Color.white;
                }
                node.FindChild("FixtureAwayTeam").GetComponent<TextMesh>().color = fontColor;
                // The result index is the slot number i, the same order as the fixture pairs
                // above.
                node.FindChild("FixtureHomeRes").GetComponent<TextMesh>().text = string.Empty + worldCupManager._results[worldCupManager.GetOwnLeagueID(), i, 0];
                node.FindChild("FixtureVSRes").GetComponent<TextMesh>().text = "-";
                node.FindChild("FixtureAwayRes").GetComponent<TextMesh>().text = string.Empty + worldCupManager._results[worldCupManager.GetOwnLeagueID(), i, 1];
            }
            GameObject.Find("MenuFixturesButton Back").transform.localPosition = new Vector3(9999, 9999, -0.1f);
			GameObject.Find("MenuFixturesButton Continue").transform.localPosition = new Vector3(1.7f, -1.7f, -0.1f);
			GameObject.Find("MenuFixturesButton Play").transform.localPosition = new Vector3(9999, 9999, -0.1f);
        }
        else {
            // Unplayed round: the same pairings with blank scores; Back and Play are shown, and
            // Continue is moved away.
            for (int i = 0; i < 8; i++) {
                Transform node = fixtureNodes.transform.FindChild("FixtureNode" + (i + 1)).transform;
                node.FindChild("FixtureHomeTeam").GetComponent<TextMesh>().text = WorldCupManager._nations[WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[round].tIDs[i * 2]]].longname;
                node.FindChild("FixtureAwayTeam").GetComponent<TextMesh>().text = WorldCupManager._nations[WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[round].tIDs[i * 2 + 1]]].longname;
                if (WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[round].tIDs[i * 2]] == Vars.selectedNat) {
                    fontColor = Color.yellow;
                }
                else {
                    fontColor = Color.white;
                }
                node.FindChild("FixtureHomeTeam").GetComponent<TextMesh>().color = fontColor;
                if (WorldCupManager.leagues[ownLeagueID].natIDsForFixtures[WorldCupManager.fixtures[round].tIDs[i * 2 + 1]] == Vars.selectedNat) {
                    fontColor = Color.yellow;
                }
                else {
                    fontColor = Color.white;
                }
                node.FindChild("FixtureAwayTeam").GetComponent<TextMesh>().color = fontColor;
                node.FindChild("FixtureHomeRes").GetComponent<TextMesh>().text = string.Empty;
                node.FindChild("FixtureVSRes").GetComponent<TextMesh>().text = string.Empty;
                node.FindChild("FixtureAwayRes").GetComponent<TextMesh>().text = string.Empty;
            }
			GameObject.Find("MenuFixturesButton Back").transform.localPosition = new Vector3(-2.3f, -1.7f, -0.1f);
			GameObject.Find("MenuFixturesButton Continue").transform.localPosition = new Vector3(9999, 9999, -0.1f);
			GameObject.Find("MenuFixturesButton Play").transform.localPosition = new Vector3(1.7f, -1.7f, -0.1f);
        }
        // Always ends by starting the slide toward the fixtures panel, so the panel animates in
        // after its contents are written.
        ShowMenu(MenuID.MenuFixtures);
    }

    /// <summary>
    /// On iPhone and Android, the two store link sprites are hidden. On other platforms the Rate
    /// sprite is hidden and its child text is blanked; only renderers and text change here.
    /// </summary>
    private void HideLinkButtonsByPlatform() {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
            GameObject.Find("MenuMainButton Android").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("MenuMainButton IPhone").GetComponent<SpriteRenderer>().enabled = false;
		} else {
			GameObject.Find ("MenuMainButton Rate").GetComponent<SpriteRenderer> ().enabled = false;
			GameObject.Find ("MenuMainButton Rate").transform.FindChild ("Text").GetComponent<TextMesh> ().text =  string.Empty;
		}
    }
}
