using UnityEngine;

public static class Vars
{
	public static int[] natID = new int[2];			//nation ids of home and away team
	public static int[] teamSkill = new int[2];		//AI skill (stars) of home and away team
	public static int[] score = new int[2];
	public static int ownTID;						//team we control, 0 home, 1 away
	public static int ownPID = -1;					//player we control, -1 none
	public static int selectedNat;					//our nation in world cup and league
	public static Formations[] formations = new Formations[2];
	public static Formations preferredFormation;
	public static Nation.SkinPreset[] keeperSkin = new Nation.SkinPreset[2];
	public static string[,] playerNames = new string[2, 10];
	public static int[,] DBID = new int[2, 10];

	public static bool isGamePaused;
	public static bool isQuickMatch;
	public static bool isMouseControl;
	public static bool extratimeEnabled;
	public static int showMenuOnStart;				//0 main menu, 1 world cup, 2 league
	public static int currentGroupToShow;
	public static int currentLeagueToShow;

	//settings, loaded from PlayerPrefs by MenuHandler
	public static int matchLength;					//0 = 1 min, 1 = 3 min, 2 = 5 min, 3 = 10 min
	public static int difficulty;					//0 easy, 1 normal, 2 hard
	public static bool soundsEnabled;
	public static bool offsideEnabled;
	public static bool lockPadPos;
	public static float joystickCenterX;
	public static float joystickCenterY;
}
