/*
 * Turns taps on named button sprites, and the Escape key, into game actions. OnMouseDown branches
 * on the host object's name, so one script serves the pause, final-result and pause-menu buttons.
 * Menu changes go through IngameMenuHandler.ShowMenu, and clicks are dropped while its isAnimating
 * flag is set, so a second change can't start mid-slide. Setting toggles write Vars and
 * PlayerPrefs together and swap the checkbox sprite, using checkBox[0] for on and checkBox[1] for
 * off.
 */
using UnityEngine;

public class IngameButtonHandler : MonoBehaviour
	{
	private IngameMenuHandler ingameMenuHandler;
	private GameController gameController;
	
	private void Start()
		{
		// Both objects must exist under these exact names when Start runs.
		ingameMenuHandler = GameObject.Find("IngameMenuHandler").GetComponent<IngameMenuHandler>();
		gameController = GameObject.Find("GameController").GetComponent<GameController>();
		}
	
	private void Update ()
		{	
		// Every instance reacts to Escape. After the first PauseClick calls ShowMenu, isAnimating
		// is set, so the later calls in the same frame return early.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			PauseClick();
			}
		}
	
	private void OnMouseDown ()
		{
		if (ingameMenuHandler.isAnimating) {
			return;
			}
		
		string btnName = gameObject.name;	//Gets the name of the current object
		
		//Pause button
		if (btnName == "PauseButton") {
			PauseClick();
			}
		
		//final menu buttons		
		if (btnName == "MenuFinalResultButton Rematch") {
			// Places 10 outfield players per team, and both keepers, at random points with x in -6
			// to -5 and y in 0 to 0.5 before InitNewGame restarts the match.
			for (int team=0; team<2; team++) {
				for (int player=0; player<10; player++) {
					gameController.playerTransform[team,player].position = new Vector3 (-6+Random.Range(0,1f),  Random.Range(0, 0.5f) , 0);
					}
				}
			for (int team=0; team<2; team++) {
				gameController.keeperTransform[team].position = new Vector3 (-6+Random.Range(0,1f),  Random.Range(0, 0.5f) , 0);
				}
			gameController.InitNewGame();
			ingameMenuHandler.ShowMenu(IngameMenuID.MenuNull);
			}
				
		if (btnName == "MenuFinalResultButton Continue") {
			// Puts every player and keeper at its automovingCoords before ContinueClick, then
			// hides the menu and requests an interstitial ad.
			for (int team=0; team<2; team++) {
				for (int player=0; player<10; player++) {
					gameController.playerTransform[team,player].position = gameController.playerScripts[team,player].automovingCoords;
					}
				}
			for (int team=0; team<2; team++) {
				gameController.keeperTransform[team].position = gameController.keeperScripts[team].automovingCoords;
				}
			gameController.ContinueClick();
			
			ingameMenuHandler.ShowMenu(IngameMenuID.MenuNull);
			
			gameController.adsGameObject.RequestInterstital();
			}
		
		//quit menu buttons
		if (btnName == "MenuQuitButton DecCamera") {
			// Size moves in steps of 0.1 and is clamped to [2, 3], so 2.05 - 0.1 = 1.95 becomes 2.
			// It is saved under "cameraSize", and InitCamera re-reads it.
			Camera.main.orthographicSize -= 0.1f;
			if (Camera.main.orthographicSize < 2) {
				Camera.main.orthographicSize = 2;
				}
			PlayerPrefs.SetFloat("cameraSize", Camera.main.orthographicSize);
			
			//reset camera
			ingameMenuHandler.cameraFollow.InitCamera();
			}
		if (btnName == "MenuQuitButton IncCamera") {
			Camera.main.orthographicSize += 0.1f;
			if (Camera.main.orthographicSize > 3) {
				Camera.main.orthographicSize = 3;
				}
			PlayerPrefs.SetFloat("cameraSize", Camera.main.orthographicSize);
			
			//reset camera
			ingameMenuHandler.cameraFollow.InitCamera();
			}
		if (btnName == "MenuQuitButton Sounds") {
			if (Vars.soundsEnabled) {
				Vars.soundsEnabled = false;
				PlayerPrefs.SetInt("sound", 0);	//0 sound off, 1 sound on
				GameObject.Find("MenuQuitButton Sounds").GetComponent<SpriteRenderer>().sprite = ingameMenuHandler.checkBox[1];
				// Turning sound off stops playback. Turning it on restarts the crowd sound and
				// sets nextHornTime with the integer Random.Range, giving 30 to 59.
				gameController.soundManager.StopSounds();
				}
			else {
				Vars.soundsEnabled = true;
				PlayerPrefs.SetInt("sound", 1);	//0 sound off, 1 sound on
				GameObject.Find("MenuQuitButton Sounds").GetComponent<SpriteRenderer>().sprite = ingameMenuHandler.checkBox[0];
				
				gameController.soundManager.PlaySound(SoundID.CROWD);
				gameController.soundManager.nextHornTime = Random.Range(30, 60);
				}
			}
			
		if (btnName == "MenuQuitButton LockPad") {
			if (Vars.lockPadPos) {
				Vars.lockPadPos = false;
				PlayerPrefs.SetInt("lockPadPos", 0);	//0 is off, 1 is on
				GameObject.Find("MenuQuitButton LockPad").GetComponent<SpriteRenderer>().sprite = ingameMenuHandler.checkBox[1];	
				}
			else {
				Vars.lockPadPos = true;
				PlayerPrefs.SetInt("lockPadPos", 1);	//0 is off, 1 is on
				GameObject.Find("MenuQuitButton LockPad").GetComponent<SpriteRenderer>().sprite = ingameMenuHandler.checkBox[0];
				}
			}
		
		if (btnName == "MenuQuitButton Quit") {
			// Records a 3-0 score against the side indexed by Vars.ownTID before leaving the
			// match.
			if (Vars.ownTID == 0) {
				Vars.score[0] = 0;
				Vars.score[1] = 3;
				}
			else {
				Vars.score[0] = 3;
				Vars.score[1] = 0;
				}

			// Joystick position and the ad request happen before LoadLevel switches to the Lobby
			// scene.
			ingameMenuHandler.SaveJoysticPosition();
			
			gameController.adsGameObject.RequestInterstital();

			Application.LoadLevel("Lobby");
			}
		}
	
	/// <summary>
	/// Ignored while the final menu is visible or a menu is sliding. Otherwise it toggles
	/// Vars.isGamePaused, and before showing the quit menu it syncs both checkbox sprites with the
	/// current Vars values.
	/// </summary>
	private void PauseClick()
		{
		//if user later clicks to quit menu before the game ends itn would be a bug
		//so we ignore the click - hide pause menu 
		if (gameController.finalMenuVisible)	{
			return;
			}
		
		if (ingameMenuHandler.isAnimating) {
			return;
			}
		
		if (Vars.isGamePaused) {
			Vars.isGamePaused = false;
			ingameMenuHandler.ShowMenu(IngameMenuID.MenuNull);	//HideMenu		
			}
		else {
			//sound checkBox
			if (Vars.soundsEnabled) {
				GameObject.Find("MenuQuitButton Sounds").GetComponent<SpriteRenderer>().sprite = ingameMenuHandler.checkBox[0];
				}
			else {
				GameObject.Find("MenuQuitButton Sounds").GetComponent<SpriteRenderer>().sprite = ingameMenuHandler.checkBox[1];
				}
			
			//pad checkBox
			if (Vars.lockPadPos) {
				GameObject.Find("MenuQuitButton LockPad").GetComponent<SpriteRenderer>().sprite = ingameMenuHandler.checkBox[0];
				}
			else {
				GameObject.Find("MenuQuitButton LockPad").GetComponent<SpriteRenderer>().sprite = ingameMenuHandler.checkBox[1];
				}
			
			Vars.isGamePaused = true;
			ingameMenuHandler.ShowMenu(IngameMenuID.MenuQuit);
			}
		}
	
	}
