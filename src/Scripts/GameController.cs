using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// References to preloaded prefab objects.
	/// </summary> 
	private GameObject playerObject, keeperObject, ballObject, lineRefObject;
	
	/// <summary>
	/// Reference to FormationManager script
	/// </summary> 
	public FormationManager formationManager;
	
	/// <summary>
	/// Reference to TextMesh, which shows match time
	/// </summary> 
	public TextMesh timeText;
	
	/// <summary>
	/// References to two TextMeshes, which show men score
	/// </summary>
	public TextMesh[] scoreText;
	
	/// <summary>
	/// Reference to sprite manager
	/// </summary>
	private SpriteManager spriteManager;
	
	/// <summary>
	/// Reference to ingameMenu Handler
	/// </summary>
	private IngameMenuHandler ingameMenuHandler;
	
	/// <summary>
	/// Reference to unlockMover which does all things when unlocking is needed
	/// </summary>
	private UnlockMover unlockMover;
	
	/// <summary>
	/// Reference to ads game object, which handles everything about interstital- and banner-ad loading and showing
	/// </summary>
	public AdsGameObject adsGameObject;
	
	
	/// <summary>
	/// References to transforms of players and keepers.
	/// </summary> 
	public Transform[,] playerTransform = new Transform[2,10];
	
	/// <summary>
	/// References to scripts of players and keepers.
	/// </summary> 
	public Player[,] playerScripts = new Player[2,10];
	
	/// <summary>
	/// References to transforms of keepers.
	/// </summary> 
	public Transform[] keeperTransform = new Transform[2];
	
	/// <summary>
	/// References to scripts of keepers.
	/// </summary>  
	public Keeper[] keeperScripts = new Keeper[2];
	
	/// <summary>
	/// References to transforms of line referees.
	/// </summary>  
	public Transform[] lineRefTransform = new Transform[2];
	
	/// <summary>
	/// References to scripts of line referees.
	/// </summary>  
	public LineRef[] lineRefScripts = new LineRef[2];
	
	
	/// <summary>
	/// Reference to sound manager
	/// </summary>  
	public SoundManager soundManager;
	
	/// <summary>
	/// Reference to joystick script
	/// </summary>  
	private Joystick joystick;
	
	/// <summary>
	/// Reference to ball transform
	/// </summary>  
	public Transform ballTransform;
	
	/// <summary>
	/// Reference to ball script
	/// </summary>  
	public Ball ballScript;
	
	/// <summary>
	/// Is automoving enabled
	/// 0 = OFF
	/// 1 = ON Start of game or after goal
	/// 2 = ON end of period
	/// 3 = ON Penalty
	/// </summary>  
	public int automoving;
	
	/// <summary>
	/// Indicates which side home team is playing
	/// 1 = left
	/// 2 = right
	/// </summary>  
	public int homeSide;
	
	/// <summary>
	/// Local value of kickoffTeam
	/// </summary> 
	public int kickoffTeamAtStart;
	
	/// <summary>
	/// Which team has kickoff
	/// 0 = home team
	/// 1 = away team
	/// </summary> 
	public int kickoff;
	
	/// <summary>
	/// Which period is currently ongoing
	/// 1 = first period, second period,
	/// 3 = extratime first half,
	/// 4 = extratime second half,
	/// </summary> 
	public int period;
	
	/// <summary>
	/// Enable/disable timer
	/// </summary> 
	public bool timerEnabled;
	
	/// <summary>
	/// Is penalties ongoing
	/// </summary> 
	public bool penalties;
	
	/// <summary>
	/// Which team is takign penalty
	/// 0 = home team
	/// 1 = away team
	/// </summary> 
	public int penaltyTID;
	
	/// <summary>
	/// Player ID of current penalty taker
	/// </summary> 
	public int penaltyPID;
	
	/// <summary>
	/// Penalty results
	/// </summary> 
	public int[,] penaltyResult;
	
	/// <summary>
	/// Are extra penalties been generated
	/// </summary> 
	public bool extraPenaltiesGenerated;
	
	/// <summary>
	/// Timestamp when goalsound should start playing
	/// </summary> 
	public float penaltyGoalSoundTime;
	
	/// <summary>
	/// Is it halftime routine now?
	/// </summary> 
	public bool isHalftimeRoutine;
	
	/// <summary>
	/// Is final menu visible
	/// </summary> 
	public bool finalMenuVisible;
	
	/// <summary>
	/// Counter which counts fraction seconds, so time can be minutecounter
	/// </summary> 
	private float timeCounter;
	
	/// <summary>
	/// minutecounter
	/// </summary> 
	private byte timeMins;
	
	/// <summary>
	/// Delay which is set when someone has scored a goal so ball can be moved to middle after delay has gone
	/// </summary> 
	public int ballInNetDelayer;

	/// <summary>
	/// Delay which is set when corner is taken, so keeper is been run after
	/// </summary> 
	public int keeperCornerWaitDelay;
	
	/// <summary>
	/// Delay which has to go before keeper reacts to new ball pos when distance shoots
	/// </summary> 
	public int keeperReaction;
	
	/// <summary>
	/// Array Which holds last two controller IDs
	/// 0 = currect
	/// 1 = previous
	/// </summary> 
	public int[] lastControllersTID, lastControllersPID;
	
	/// <summary>
	/// Teamorder IDs
	/// 0 = home team
	/// 1 = away team
	/// </summary>
	public int currentControllerTID;
	 
	/// <summary>
	/// Playerorder IDs of current controller
	/// </summary>
	public int currentControllerPID;
	
	/// <summary>
	/// Playerorder IDs of disabled Player
	/// </summary>
	public int disabledPID;
	
	/// <summary>
	/// Teamorder IDs of disabled Player
	/// </summary>
	public int disabledTID;
	
	/// <summary>
	/// Which keeper is going to dive for distance shoot
	/// </summary>
	public int keeperDistanceShot;
	
	/// <summary>
	/// Team ID who is taking throw-in
	/// -1 = none is taking
	/// </summary>
	public int throwInTID;
	
	/// <summary>
	/// Team ID who is taking goalkick
	/// -1 = none is taking
	/// </summary>
	public int goalkickTID;
	
	/// <summary>
	/// Team ID who is taking corner
	/// -1 = none is taking
	/// </summary>
	public int cornerTID;
	
	/// <summary>
	/// Team ID who is taking freekick
	/// -1 = none is taking
	/// </summary>
	public int freekickTID;
	
	/// <summary>
	/// Indicates that if human player is ordered to goto freekickpos by pressing send button
	/// </summary>
	public bool isPlayerOrderedToFreekick;
	
	/// <summary>
	/// Team who is taking current corner.
	/// </summary> 
	public int teamTakingCorner;
	
	/// <summary>
	/// Timestamp when next possible switchtime is
	/// </summary>
	public float nextPossibleSwitchTime;
	
	/// <summary>
	/// Indicates that player is not allowed to slide (delay)
	/// </summary>
	public float disableHumanPlayerSlideTimer;
	
	/// <summary>
	/// Is 2stars locked. Used for 2v2 onboarding
	/// </summary>
	public bool is2StarsLocked;
	
	/// <summary>
	/// How many times both teams has tried to score
	/// int[0] = home team
	/// int[1] = away team
	/// </summary>
	public int[] shotsTotal;
	
	/// <summary>
	/// How many times both teams has tried to score and balls has been on goal
	/// int[0] = home team
	/// int[1] = away team
	/// </summary>
	public int[] shotsOnGoal;
	
	/// <summary>
	/// Throw-in coordinates
	/// </summary>
	public Vector2 throwInCoords;
	
	/// <summary>
	/// Goalkick coordinates
	/// </summary>
	public Vector2 goalkickCoords;
	
	/// <summary>
	/// Coordinates for taking corner
	/// </summary>
	public Vector2 cornerCoords;
	
	/// <summary>
	/// Coordinates for taking freekick
	/// </summary>
	public Vector2 freekickCoords;
	
	/// <summary>
	/// Distance shot coordinates
	/// </summary>
	public Vector2 keeperDistanceCoords;

	/// <summary>
	/// Goal data list used in stats view
	/// </summary>
	public List<GoalData> goaldata;
	
	
	void Awake()
	{
		
		Application.targetFrameRate = 60;
		
		Vars.score = new int[2];
		shotsTotal = new int[2];
		shotsOnGoal = new int[2];
		lastControllersTID = new int[2];
		lastControllersPID = new int[2];
		
		//Loads prefabs to prefabObjects.
		playerObject = (GameObject)Resources.Load("Prefabs/Player_");
		keeperObject = (GameObject)Resources.Load("Prefabs/Keeper_");
		ballObject = (GameObject)Resources.Load("Prefabs/Ball_");
		lineRefObject = (GameObject)Resources.Load("Prefabs/LineRef_");
		
		formationManager = GetComponent<FormationManager>();
		
		// The penalty display is kept off screen until StartPenalties moves it to the origin.
		GameObject.Find("Penalties").transform.localPosition = new Vector2(9999, 9999);
	}
	
	void Start()
	{
		soundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		spriteManager = GameObject.FindGameObjectWithTag("SpriteManager").GetComponent<SpriteManager>();
		ingameMenuHandler = GameObject.Find("IngameMenuHandler").GetComponent<IngameMenuHandler>();
		adsGameObject = GameObject.Find("AdsGameObject").GetComponent<AdsGameObject>();
		unlockMover = GameObject.Find("UnlockMover").GetComponent<UnlockMover>();

		joystick = GetComponent<Joystick>();
		
		// Players, ball and keepers must exist before InitNewGame, which writes to them through
		// SetKickoffCoords.
		InstantiatePlayers();
		InstantiateBall();
		InstantiateLineRefs();
		InitNewGame();
		
		if(!Vars.isQuickMatch)
		{
			// A missing key defaults to 1, so the stars count as locked until a goal is scored.
			if(PlayerPrefs.GetInt("isLockedStar1",1) == 1)
				is2StarsLocked = true;
		}
		
		DisableLockPadPositionStuffOnWebPlayer();
	}
	
	void Update()
	{
		if(Vars.isGamePaused)
			return;
		
		//Quits game by backbutton on android, unless the pause button took it to resume
		if (Input.GetKeyDown(KeyCode.Escape) && !ingameMenuHandler.isAnimating)
			Application.Quit();
		
		//For testing purposes. Stops ball when key 'G' is pressed.
		if(Input.GetKey(KeyCode.G))
		{
			ballScript.speed = 0;
			ballScript.height = 0;
			ballScript.zSpeed = 0;
			ballTransform.position = playerTransform[Vars.ownTID, Vars.ownPID].position;
		}
		
		CountTime();
		
		SwitchOwnController();
	}
	
	void FixedUpdate()
	{
		if(Vars.isGamePaused)
			return;
		
		// The delays are counted in fixed steps, not frames, so they do not depend on the frame
		// rate.
		Automoving();
		Delayers();
		DecidePlayerWhichShouldPress();
	}
	
	/// <summary>
	/// Instantiates players.
	/// </summary>
	private void InstantiatePlayers()
	{
		GameObject playerClone, keeperClone;
		
		for(int t = 0; t < 2; t++)
		{
			// 11 players in each team
			for(int p = 0; p < 10; p++)
			{
				playerClone = (GameObject) Instantiate(playerObject);
				
				playerScripts[t, p] = playerClone.GetComponent<Player>();
				playerTransform[t, p] = playerClone.transform;
				playerTransform[t, p].position = new Vector3(-6 + Random.Range(0f,1f), Random.Range(0f, 0.5f), 0f);
				playerScripts[t, p].SetName(Vars.playerNames[t,p]);
				playerScripts[t, p].SetBody((byte)Random.Range(0,3));
				playerScripts[t, p].skinHairID = WorldCupManager._nations[Vars.natID[t]].GetSkinHairID();
				playerScripts[t, p].position = formationManager.GetPosition(Vars.formations[t], p);
				playerScripts[t, p].side = formationManager.GetSide(Vars.formations[t], p);
				playerScripts[t, p].InitPlayer(Vars.DBID[t,p], t, p);
			}
		}
		
		// keeper in each team
		for(int k = 0; k < 2; k++)
		{
			
			keeperClone = (GameObject) Instantiate(keeperObject);
			keeperScripts[k] = keeperClone.GetComponent<Keeper>();
			keeperScripts[k].kID = k;
			keeperTransform[k] = keeperClone.transform;
			keeperTransform[k].position = new Vector3(-6 + Random.Range(0f,1f), Random.Range(0f, 0.5f), 0f);
		}
	}
	
	/// <summary>
	/// Instantiates the ball.
	/// </summary>
	private void InstantiateBall()
	{
		GameObject ballClone;
		
		ballClone = (GameObject) Instantiate(ballObject);
		ballScript = ballClone.GetComponent<Ball>();
		ballTransform = ballClone.transform;
	}
	
	/// <summary>
	/// Instantiates the line refs.
	/// </summary>
	private void InstantiateLineRefs()
	{
		GameObject lineRefClone;
		for(int r = 0; r < 2; r++)
		{
			lineRefClone = (GameObject) Instantiate(lineRefObject);
			lineRefScripts[r] = lineRefClone.GetComponent<LineRef>();
			lineRefScripts[r].refID = r;
			lineRefTransform[r] = lineRefClone.transform;
		}
		
		lineRefTransform[0].position = new Vector3(-5.5f,4.5f,0f);
		lineRefTransform[1].position = new Vector3(5.5f,-4.5f,0f);
	}
	
	/// <summary>
	/// Enable automatically switching own controller when moving joystick
	/// </summary>
	private void SwitchOwnController()
	{
		if(automoving > 0)
			return;
		
		if(nextPossibleSwitchTime > Time.time)
			return;
		
		float nearest = 10000;
		float distance, theta, angle, temp;
		int ownNearest = -1;
		bool canBeTransferred;
		
		// Ensures a selected player: the nearest own player who is neither fallen nor sliding.
		if(Vars.ownPID == -1)
		{
			for(int p = 0; p < 10; p++)
			{
				if(playerScripts[Vars.ownTID, p].fallDelay > 0)
					continue;
				
				if(playerScripts[Vars.ownTID, p].slideTackle)
					continue;
				
				distance = Vector2.Distance(playerTransform[Vars.ownTID, p].position, ballTransform.position);
				
				if(distance < nearest)
				{
					nearest = distance;
					ownNearest = p;
				}
			}
			
			Vars.ownPID = ownNearest;
			
			playerScripts[Vars.ownTID, Vars.ownPID].SetIsPlayer(true);
		}
		
		// This only runs while the opponents (or nobody) hold the ball.
		if(currentControllerTID != Vars.ownTID)
		{
			distance = Vector2.Distance(playerTransform[Vars.ownTID, Vars.ownPID].position, ballTransform.position);
			
			ownNearest = -1;
			nearest = 10000;
			canBeTransferred = false;
			//Clampery AI check if ball is closer than 0.5
			if(distance > 0.5f)
			{
				// Turning by 180 - ballAngle puts the direction from the ball to our goal at 180.
				// A player within 67.5 degrees of that direction (112.5..247.5) is goal-side of
				// the ball. Example: ball (0,0), goal (0,7.2), player (0,3): both angles are 270,
				// so the turned angle is 180.
				float ballAngle = GetAngle(ballTransform.position, new Vector2(0f, GetYAxisToOurGoal()));
				float playerAngle = GetAngle(ballTransform.position, playerTransform[Vars.ownTID, Vars.ownPID].position);
				temp = 180 - ballAngle;
				angle = playerAngle + temp;

					// Wraps the turned angle back into [0, 360).
					if(angle >= 360)
						angle -= 360;
					if(angle < 0)
						angle += 360;
				
				// The current player counts as beaten only when he is not goal-side of the ball.
				// Only then is a goal-side teammate looked for.
				if(angle < 112.5f || angle > 247.5f)
					canBeTransferred = true;
				
				//Clampery AI check if ball is closer than 0.5 or player is behind right side of ball
				if(canBeTransferred == true)
				{
					for(int p = 0; p < 10; p++)
					{
						playerAngle = GetAngle(ballTransform.position, playerTransform[Vars.ownTID, p].position);
						temp = 180 - ballAngle;
						angle = playerAngle + temp;

						if(angle >= 360)
							angle -= 360;
						if(angle < 0)
							angle += 360;

						// Players outside the goal-side cone are skipped, so control only moves to
						// someone between the ball and our goal.
						if(angle < 112.5f || angle > 247.5f)
							continue;
						
						
						distance = Vector2.Distance(playerTransform[Vars.ownTID, p].position, ballTransform.position);
						if(distance < nearest)
						{
							nearest = distance;
							ownNearest = p;
						}
					}
				}
			}
			
			if(ownNearest != Vars.ownPID && ownNearest > -1)
			{
				if(Vars.ownPID > -1)
					playerScripts[Vars.ownTID, Vars.ownPID].SetIsPlayer(false);
				
				Vars.ownPID = ownNearest;
			
				playerScripts[Vars.ownTID, Vars.ownPID].SetIsPlayer(true);
			}
		}
		
		//PC-version user is controlling keeper, so playerselector must switchback to player which has been controlled earlier
		if(currentControllerTID == Vars.ownTID && currentControllerPID != Vars.ownPID)
		{
			if(Vars.ownPID > -1)
				playerScripts[Vars.ownTID, Vars.ownPID].SetIsPlayer(false);
			
			Vars.ownPID = currentControllerPID;
		
			playerScripts[Vars.ownTID, Vars.ownPID].SetIsPlayer(true);
		}
		
		//Touch users has changed controller to another when ball was in offside position and freekick is taken.
		if(currentControllerTID == -1)
		{
			nearest = 10000;
			ownNearest = -1;
			
			for(int p = 0; p < 10; p++)
			{
				if(playerScripts[Vars.ownTID, p].fallDelay > 0)
					continue;
				
				if(playerScripts[Vars.ownTID, p].slideTackle)
					continue;
				
				distance = Vector2.Distance(playerTransform[Vars.ownTID, p].position, ballTransform.position);
				
				if(distance < nearest)
				{
					nearest = distance;
					ownNearest = p;
				}
			}
			
			if(ownNearest != Vars.ownPID && ownNearest > -1)
			{
				if(Vars.ownPID > -1)
					playerScripts[Vars.ownTID, Vars.ownPID].SetIsPlayer(false);
				
				Vars.ownPID = ownNearest;
			
				playerScripts[Vars.ownTID, Vars.ownPID].SetIsPlayer(true);
			}
		}
	}
	
	/// <summary>
	/// Gets the y axis to our own goal.
	/// </summary>
	private float GetYAxisToOurGoal()
	{
		float tempY = 0;

		if(Vars.ownTID == 0 && homeSide == 1)
			tempY = 7.2f;
		if(Vars.ownTID == 0 && homeSide == 2)
			tempY = -7.2f;
		if(Vars.ownTID == 1 && homeSide == 1)
			tempY = -7.2f;
		if(Vars.ownTID == 1 && homeSide == 2)
			tempY = 7.2f;

		return tempY;
	}
	
	/// <summary>
	/// Checks if player is turning joystick completely opposite direction than ball - turn on his toes
	/// </summary>
	/// <returns><c>true</c>, if joystick turned opposite direction than ball angle was, <c>false</c> otherwise.</returns>
	private bool IsJoystickTurnedOppositeDirectionThanBallAngle()
	{
		// A joystick at its centre gives no direction.
		if(Vector2.Distance(joystick.joyTouch, joystick.GetJoystickCenter()) == 0)  
			return false;
		
		Vector2 dir = joystick.joyTouch - joystick.GetJoystickCenter();
		
		//Calculates controllers movementdirection angle
		float angle = GetAngle(transform.position, dir);

		
		// An angle of exactly 180 on either side never counts as opposite.
		if(ballScript.angle < 180 && angle > 180)
			return true;
		
		if(ballScript.angle > 180 && angle < 180)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Initializes the new game. Resets every such thing whose must be
	/// </summary>
	public void InitNewGame()
	{
		goaldata = new List<GoalData>();
		
		ballTransform.position = Vector2.zero;
		ballScript.speed = 0;
		ballScript.zSpeed = 0;
		ballScript.height = 0;
		
		timerEnabled = false;
		timeMins = 0;
		timeCounter = 0f;
		period = 1;
		finalMenuVisible = false;
		
		// Random.Range with ints excludes the upper bound, so homeSide is 1 or 2 and kickoff is 0
		// or 1.
		homeSide = Random.Range(1,3);
		kickoff = Random.Range(0,2);
		kickoffTeamAtStart = kickoff;
		
		Vars.score[0] = 0;
		Vars.score[1] = 0;
		
		// -1 makes SwitchOwnController pick the nearest player on the next Update.
		Vars.ownPID = -1;
		
		//freekicks
		throwInTID = -1;
		goalkickTID = -1;
		cornerTID = -1;
		freekickTID = -1;
		
		keeperDistanceShot = -1;
		
		//Controllderinfos
		currentControllerTID = -1;
		currentControllerPID = -1;
		
		ResetController();
		
		SetKickoffCoords();
		
		scoreText[0].text = string.Empty + Vars.score[0];
		scoreText[1].text = string.Empty + Vars.score[1];
		
		timeText.text = string.Empty + timeMins;
	}
	
	/// <summary>
	/// Sets delays which cannot go below zero.
	/// </summary>
	private void Delayers()
	{
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 10; p++)
			{
				if(playerScripts[t, p].touchDelay > 0)
					playerScripts[t, p].touchDelay--;
			}
		}
		
		for(int k = 0; k < 2; k++)
		{
			if(keeperScripts[k].touchDelay > 0)
				keeperScripts[k].touchDelay--;
		}
		
		if(ballInNetDelayer > 0)
		{
			--ballInNetDelayer;
			
			// The ball is moved only on the step the counter reaches zero.
			if(ballInNetDelayer == 0)
			{
				ballTransform.position = new Vector3(0,0,0);
			}
		}
	}
	
	/// <summary>
	/// Handles automoving - Doesn't make anything if automoving == 0
	/// </summary>
	public void Automoving()
	{
		if(automoving == 0)
			return;
		
		// Any player or keeper still automoving defers the whole routine to a later fixed step.
		// Nothing happens until everyone has arrived.
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 10; p++)
			{
				if(playerScripts[t, p].automoving)
					return;
			}
		}
		
		for(int k = 0; k < 2; k++)
		{
			if(keeperScripts[k].automoving)	
				return;
		}
		
		//When players has come kickoff postion
		//PLAY GAME!
		if(automoving == 1)
		{
			soundManager.PlaySound(SoundID.WHISTLE);
			automoving = 0;
			timerEnabled = true;
		}
		
		if(automoving == 3)
		{
			automoving = 0;
			soundManager.PlaySound(SoundID.WHISTLE);
			// The taker waits 3 to 5 seconds after the whistle before shooting.
			playerScripts[penaltyTID, penaltyPID].penaltyProcessTime = Time.time + Random.Range(3.0f, 5.0f);
			playerScripts[penaltyTID, penaltyPID].penaltyProcess = PenaltyProcess.WAITING_TO_SHOOT;
			
			// When the human's team shoots, control moves to the taker.
			if(Vars.ownTID == penaltyTID)
			{
				if(Vars.ownPID > -1)
					playerScripts[Vars.ownTID, Vars.ownPID].SetIsPlayer(false);

				Vars.ownPID = penaltyPID;

				playerScripts[Vars.ownTID, Vars.ownPID].SetIsPlayer(true);
			}
		}
	}
	
	/// <summary>
	/// Orders FREEKICK AI to correct position when freekick has been spotted
	/// </summary>
	public void OrderPlayerToFreekick(int _tID)
	{
		isPlayerOrderedToFreekick = true;
		// Starting at 100 means a player farther than 100 is never chosen, and tempPID falls back
		// to 0.
		float nearest = 100, distance;
		int tempPID = 0;
		
		if(cornerTID == -1)
		{
			for(int p = 0; p < 10; p++)
			{
				distance = Vector2.Distance(playerTransform[_tID, p].position, ballTransform.position);
				
				if(distance < nearest)
				{
					nearest = distance;
					tempPID = p;
				}
			}
			
			playerScripts[_tID, tempPID].AIWaitingOnFreekickPos = false;
			playerScripts[_tID, tempPID].AIGotoFreekickPos = true;
		}
		
		
		// Orders player(s) to defence position during corner
		if(cornerTID > -1)
		{
			
			int defTID = 0;
			byte counter = 0;
			
			if(cornerTID == 0)
				defTID = 1;
			else
				defTID = 0;
			
			for(int p = 9; p > -1; p--)
			{
				if(cornerTID == 99)
					continue;
				tempPID = p;
				break;
			}
			
			playerScripts[_tID, tempPID].AIWaitingOnFreekickPos = false;
			playerScripts[_tID, tempPID].AIGotoFreekickPos = true;
			
			for(int p = 0; p < 10; p++)
			{
				if(cornerTID == 99)
					continue;
				
				counter++;
				playerScripts[_tID, p].defPlayerDuringCorner = counter;
				if(counter == 4)
					break;
			}
			
			int hangersInOtherTeam = 0;
			for(int p = 9; p > -1; p--)
			{
				if(cornerTID == 99)
					continue;
				
				hangersInOtherTeam++;
				playerScripts[defTID, p].hangDuringCorner = true;
				if(hangersInOtherTeam == 2)
					break;
			}
			
			counter = 0;
			for(int p = 0; p < 10; p++)
			{
				if(cornerTID == 99)
					continue;
				counter++;
				playerScripts[defTID, p].defPlayerDuringCorner = counter;
				if(counter == 2)
					break;
			}
		}
	}
	
	/// <summary>
	/// Sets ordered player as freekick taker when freekick routine is ready or in progress
	/// </summary>
	public void SetPlayerToTakeFreekick()
	{
		float nearest = 100, distance;
		int tempPID = 0;
		int tempTID = 0;
		
		// A later assignment wins, so a freekick overrides a corner, which overrides a throw-in.
		// With none set, team 0 is used.
		if(throwInTID > -1)
			tempTID = throwInTID;
		if(cornerTID > -1)
			tempTID = cornerTID;
		if(freekickTID > -1)
			tempTID = freekickTID;
		
		for(int p = 0; p < 10; p++)
		{
			// If a teammate is already ordered to the spot, nothing changes.
			if(playerScripts[tempTID, p].AIGotoFreekickPos)
				return;
			
			distance = Vector2.Distance(playerTransform[tempTID, p].position, ballTransform.position);
			
			if(distance < nearest)
			{
				nearest = distance;
				tempPID = p;
			}
		}
		playerScripts[tempTID, tempPID].AIGotoFreekickPos = true;
	}
	
	private void CountTime()
	{
		if(!timerEnabled)
			return;
		
		timeCounter += Time.deltaTime;
		
		// One game minute passes per GetTimeScale() real seconds. The reset to 0 drops the
		// overshoot. Example: matchLength 2 gives 3.33 s per minute, so about 150 s per half.
		if(timeCounter > GetTimeScale())
		{
			timeMins++;
			timeCounter = 0f;
			
			string tempTime = string.Empty + timeMins;
			
			//Just for little drama
			if(period == 1 && timeMins >= 45)
				tempTime = "45+";
			if(period == 2 && timeMins >= 90)
				tempTime = "90+";
			if(period == 3 && timeMins >= 105)
				tempTime = "105+";
			if(period == 4 && timeMins >= 120)
				tempTime = "120+";
			
			timeText.text = string.Empty + tempTime;
		}
		
		// A period only ends while the ball is within 1.5 of the halfway line. Until then play
		// runs on and the clock shows "45+" and so on.
		if(!IsBallNearMidfield())
			return;
		
		if(period == 1 && timeMins >= 45)
		{
			// The menu is shown before EndPeriod. EndPeriod turns the timer off, so this branch
			// runs once.
			ShowFinalResultMenu();
			EndPeriod();
			//Playing interstital ad
			adsGameObject.ShowInterstital();
		}
		if(period == 2 && timeMins >= 90)
		{
			ShowFinalResultMenu();
			EndPeriod();
		}
		if(period == 3 && timeMins >= 105)
		{
			ShowFinalResultMenu();
			EndPeriod();
		}
		if(period == 4 && timeMins >= 120)
		{
			EndPeriod();
			// Penalties follow only when extra time is enabled and the score is level after period
			// 4.
			if(Vars.extratimeEnabled && Vars.score[0] == Vars.score[1])
			{
				StartPenalties();
			}
			else
			{
				ShowFinalResultMenu();
			}
		}
	}
	
	/// <summary>
	/// Shows final result menu
	/// </summary>
	private void ShowFinalResultMenu()
	{
		// The rematch button is shown only in a quick match after the second period. Otherwise it
		// is moved off screen.
		if(Vars.isQuickMatch && period == 2)
			GameObject.Find("MenuFinalResultButton Rematch").transform.localPosition = new Vector3(-1.25f,-0.8f,-0.1f);
		else
			GameObject.Find("MenuFinalResultButton Rematch").transform.localPosition = new Vector3(9999,9999,9999);
		
		GameObject.Find("MenuFinalResult Text").transform.GetComponent<TextMesh>().text = string.Empty + Vars.score[0] + "-" + Vars.score[1];
		finalMenuVisible = true;
		ingameMenuHandler.ShowMenu(IngameMenuID.MenuFinalResult);
	}
	
	private float GetTimeScale()
	{
		// Any matchLength outside 0..3 keeps the default of 3.33.
		float timeScale = 3.33f;
		
		if(Vars.matchLength == 0)
			timeScale = 0.66f;
		
		if(Vars.matchLength == 1)
			timeScale = 2.0f;
		
		if(Vars.matchLength == 2)
			timeScale = 3.33f;
		
		if(Vars.matchLength == 3)
			timeScale = 6.66f;
		
		return timeScale;
	}
	
	/// <summary>
	/// Routine when match end
	/// </summary>
	private void EndPeriod()
	{
		soundManager.PlaySound(SoundID.WHISTLE_PERIOD);
		soundManager.PlaySound(SoundID.WHISTLE_END);
		timerEnabled = false;
		automoving = 2;
		
		ResetOffside();
		RefFlagging(-1, 0);
		ResetController();
		
		SetAutomoveCoordsToBench();
		
		HideAllArrows();
	}
	
	private void EndPenalties()
	{
		ballTransform.position = new Vector2(0f, 5.76f);
		ballScript.speed = 0;
		ballScript.zSpeed = 0;
		ballScript.height = 0;
		soundManager.PlaySound(SoundID.WHISTLE_END);
		penalties = false;
		automoving = 2;
		
		ResetController();
		
		SetAutomoveCoordsToBench();

		HideAllArrows();
		
		ShowFinalResultMenu();
	}
	
	/// <summary>
	/// Start_s the penalties.
	/// </summary>
	private void StartPenalties()
	{
		GameObject.Find("Penalties").transform.localPosition = new Vector2(0, 0);
		
		timerEnabled = false;
		penaltyTID = Random.Range(0, 2);
		SetAutomoveCoordsToPenalties();
		
		penaltyResult = new int[2,5];
		
		penalties = true;
		
		//Penalty routine resets isReceivingAutoPass, since it is that kind of bug.
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 10; p++)
			{
				playerScripts[t, p].isReceivingAutopass = false;
				playerScripts[t, p].isPressing = false;
			}
		}
	}
	
	/// <summary>
	/// Sets coordinates and enables automoving of players and keepers for penalties.
	/// </summary>
	private void SetAutomoveCoordsToPenalties()
	{
		ballTransform.position = new Vector2(0f, 5.76f);
		ballScript.speed = 0;
		ballScript.zSpeed = 0;
		ballScript.height = 0;
		
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 10; p++)
			{
				playerScripts[t, p].automovingCoords = new Vector2(Random.Range(-1.0f,1.0f),Random.Range(-1.0f,1.0f));
				playerScripts[t, p].automoving = true;
				playerScripts[t, p].penaltyProcess = PenaltyProcess.NONE;
			}
		}
		
		// The taker is drawn at random for every kick, so the same player can shoot again.
		penaltyPID = Random.Range(0, 10);
		int tempNonTID;
		if(penaltyTID == 0)
			tempNonTID = 1;
		else
			tempNonTID = 0;

		
		// The taker stands 0.02 behind the ball at 5.76.
		playerScripts[penaltyTID, penaltyPID].automovingCoords = new Vector3(0, 5.74f, 0f);


		// The defending team's keeper goes on the line at 7.2. The other keeper waits aside at (3,
		// 6.7). Keeper 0 belongs to team 0 when homeSide is 1, otherwise to team 1.
		if((homeSide == 1 && tempNonTID == 0) || (homeSide == 2 && tempNonTID == 1))
		{
			keeperScripts[0].automovingCoords = new Vector3(0, 7.2f, 0f);
			keeperScripts[1].automovingCoords = new Vector3(3f, 6.7f, 0f);
		}
		else
		{
			keeperScripts[1].automovingCoords = new Vector3(0, 7.2f, 0f);
			keeperScripts[0].automovingCoords = new Vector3(3f, 6.7f, 0f);
		}

		for(int k = 0; k < 2; k++)
		{
			keeperScripts[k].automoving = true;
		}

		// Automoving then blows the whistle and arms the taker once everyone has arrived.
		automoving = 3;
	}
	
	/// <summary>
	/// Kicks ball to 
	/// </summary>
	public void DoPenalty(float _dir)
	{
		
		playerScripts[penaltyTID, penaltyPID].penaltyProcess = PenaltyProcess.WAITING_AFTER_SHOOT;
		playerScripts[penaltyTID, penaltyPID].penaltyProcessTime = Time.time + 2f;
		ballScript.DoLeftKick(1.0f, _dir, true);
		
		int keeperTID;
		// && binds tighter than ||, so this picks the keeper of the team not shooting.
		if(homeSide == 1 && penaltyTID == 0 || (homeSide == 2 && penaltyTID == 1))
			keeperTID = 1;
		else
			keeperTID = 0;
		
		// The dive side and dive speed are drawn independently of the shot direction _dir.
		int leftOrRight = Random.Range(0, 2);
		
		if(leftOrRight == 0)
		{
			keeperScripts[keeperTID].direction = 180;
			keeperScripts[keeperTID].script = 11;
		}
		else
		{
			keeperScripts[keeperTID].direction = 0;
			keeperScripts[keeperTID].script = 15;
		}
		
		leftOrRight = Random.Range(0, 2);

		if(leftOrRight == 0)
			keeperScripts[keeperTID].speed = 0.007f;
		else
			keeperScripts[keeperTID].speed = 0.018f;
		
		keeperScripts[keeperTID].divingDelay = 70;
	}
	
	public void SwitchPenaltyTurn()
	{
		// The goal box is |x| ≤ 0.66 and y between 7.2 and 7.42. Penalties are always taken at the
		// +y end. A slot holds 2 for a goal, 1 for a miss and 0 for not yet shot.
		if(ballTransform.position.x <= 0.66f && ballTransform.position.x >= -0.66f && ballTransform.position.y >= 7.2f && ballTransform.position.y <= 7.42f)
			penaltyResult[penaltyTID, GetPenaltyRound()] = 2;
		else
			penaltyResult[penaltyTID, GetPenaltyRound()] = 1;
		
		// The shift for sudden death happens before the icons are drawn, so the icons show the
		// shifted rows.
		CreateMorePenaltiesIfNeeded();
		SetPenaltyIcons();
		
		
		// All ten slots are filled and the goals differ, so the shootout is decided.
		if(GetCompletedShots() == 10 && GetPenaltyShotResult(0) != GetPenaltyShotResult(1))
		{
			if(GetPenaltyShotResult(0) > GetPenaltyShotResult(1))
				Vars.score[0]++;
			else
				Vars.score[1]++;
			
			scoreText[0].text = string.Empty + Vars.score[0];
			scoreText[1].text = string.Empty + Vars.score[1];
			EndPenalties();
		}
		else if(IsThereWinnerInPenaltyshootout())
		{
			if(GetPenaltyShotResult(0) > GetPenaltyShotResult(1))
				Vars.score[0]++;
			else
				Vars.score[1]++;
			
			scoreText[0].text = string.Empty + Vars.score[0];
			scoreText[1].text = string.Empty + Vars.score[1];
			
			EndPenalties();
		}
		else
		{
			if(Vars.ownPID > -1)
				playerScripts[Vars.ownTID, Vars.ownPID].SetIsPlayer(false);
			
			if(penaltyTID == 0)
				penaltyTID = 1;
			else
				penaltyTID = 0;
			// No winner yet, so the other team shoots. The old selection is cleared because
			// Automoving hands control to the new taker.
			SetAutomoveCoordsToPenalties();
		}
	}
	
	private void SetPenaltyIcons()
	{
		Transform penaltiesObjectH = GameObject.Find("PenaltiesH").transform;
		
		for(int p = 0; p < 5; p++)
			penaltiesObjectH.FindChild("Penalty" + p).transform.GetComponent<SpriteRenderer>().sprite = spriteManager.penalties[penaltyResult[0, p]];
		
		Transform penaltiesObjectA = GameObject.Find("PenaltiesA").transform;
		
		for(int p = 0; p < 5; p++)
			penaltiesObjectA.FindChild("Penalty" + p).transform.GetComponent<SpriteRenderer>().sprite = spriteManager.penalties[penaltyResult[1, p]];
	}
	
	private bool IsThereWinnerInPenaltyshootout()
	{
		bool out_ = false;
		int noneCounter = 0;
		
		if(GetPenaltyShotResult(0) == GetPenaltyShotResult(1))
			out_ = false;
		
		if(GetPenaltyShotResult(0) > GetPenaltyShotResult(1))
		{
			for(int i = 0; i < 5; i++)
			{
				if(penaltyResult[1,i] == 0)
					noneCounter++;
			}
			// The leader wins once the trailing team's empty slots could not close the gap.
			// Example: 3 goals against 1 with one empty slot gives 3 > 1 + 1.
			if(GetPenaltyShotResult(0) > (GetPenaltyShotResult(1) + noneCounter))
				out_ = true;
		}
		if(GetPenaltyShotResult(1) > GetPenaltyShotResult(0))
		{
			for(int i = 0; i < 5; i++)
			{
				if(penaltyResult[0,i] == 0)
					noneCounter++;
			}
			if(GetPenaltyShotResult(1) > (GetPenaltyShotResult(0) + noneCounter))
				out_ = true;
		}
		
		return out_;
	}
	
	private int GetPenaltyRound()
	{
		for(int i = 0; i < 5; i++)
		{
			if(penaltyResult[penaltyTID, i] == 0)
				return i;
		}
		// If the taker's row has no empty slot, this returns 0.
		return 0;
	}
	
	private bool CreateMorePenaltiesIfNeeded()
	{
		bool out_ = false;
		
		// After ten shots level, each row moves left one slot and slot 4 is cleared for the next
		// shot. Example: [2,1,2,2,1] becomes [1,2,2,1,0].
		if(GetCompletedShots() == 10 && GetPenaltyShotResult(0) == GetPenaltyShotResult(1))
		{
			for(int t = 0; t < 2; t++)
			{
				for(int n = 1; n < 5; n++)
					penaltyResult[t,n - 1] = penaltyResult[t,n];
			}
			
			for(int t = 0; t < 2; t++)
				penaltyResult[t, 4] = 0;
			
			extraPenaltiesGenerated = true;
			
			out_ = true;
		}
		
		return out_;
	}
	
	private int GetCompletedShots()
	{
		int shotCount = 0;
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 5; p++)
			{
				if(penaltyResult[t, p] > 0)
					shotCount++;
			}
		}
		
		return shotCount;
	}
	
	
	/// <summary>
	/// Gets the penalty shot result for tID
	/// </summary>
	/// <returns>The penalty shot result.</returns>
	private int GetPenaltyShotResult(int tID)
	{
		int tempScore = 0;
		
		// Once extra penalties exist, only slot 4 counts, so each sudden-death round compares just
		// the latest pair of shots.
		if(extraPenaltiesGenerated)
		{
			if(penaltyResult[tID, 4] == 2)
				tempScore++;
		}
		else
		{
			for(int p = 0; p < 5; p++)
			{
				if(penaltyResult[tID, p] == 2)
					tempScore++;
			}
		}
		return tempScore;
	}
	
	/// <summary>
	/// Hides all arrows (sets isPlayer = false on every player)
	/// </summary>
	public void HideAllArrows()
	{
		
		for(int p = 0; p < 10; p++)
			playerScripts[Vars.ownTID, p].SetIsPlayer(false);
		
	}
	
	/// <summary>
	/// Resets sliding flgas only (set false)
	/// </summary>
	private void ResetSlideTacklesAndFallDelays()
	{
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 10; p++)
			{
				playerScripts[t, p].slideTackle = false;
				playerScripts[t, p].fallDelay = 0;
			}
		}
	}
	
	/// <summary>
	/// Resets offsides.
	/// </summary>
	public void ResetOffside()
	{
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 10; p++)
				playerScripts[t, p].offside = false;
		}
	}
	
	/// <summary>
	/// Resets last controller infos. util kisko, hockey and handball
	/// </summary>
	public void ResetController()
	{
		for(int i = 0; i < 2; i++)
		{
			// -1 in both slots means no known toucher. AddGoalData then records no assist.
			lastControllersTID[i] = -1;
			lastControllersPID[i] = -1;
		}
	}
	
	/// <summary>
	/// Resets the autopassReceivers
	/// </summary>
	public void ResetAutopassReceivers()
	{
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 10; p++)
				playerScripts[t, p].isReceivingAutopass = false;
		}
	}
	
	/// <summary>
	/// Determines if player is autopassReceiver.
	/// </summary>
	/// <returns><c>true</c> if this instance is autopass receiver the specified tID pID; otherwise, <c>false</c>.</returns>
	/// <param name="tID">Team ID</param>
	/// <param name="pID">Player ID</param>
	public bool IsPlayerAutopassReceiver(int tID, int pID)
	{
		if(playerScripts[tID, pID].isReceivingAutopass)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Sets the passing delayer.
	/// </summary>
	/// <param name="tID">Team ID</param>
	/// <param name="pID">Player ID</param>
	public void SetPassingDelayer(int tID, int pID)
	{
		// The default 20 applies to any skill outside 1..5, and easy adds 30. Example: skill 4 on
		// difficulty 0 gives 45.
		int tempCount = 20;
		
		if(Vars.teamSkill[tID] == 1)
			tempCount = 30;
		
		if(Vars.teamSkill[tID] == 2)
			tempCount = 25;
		
		if(Vars.teamSkill[tID] == 3)
			tempCount = 20;
		
		if(Vars.teamSkill[tID] == 4)
			tempCount = 15;
		
		if(Vars.teamSkill[tID] == 5)
			tempCount = 10;
		
		if(Vars.difficulty == 0)
			tempCount += 30;
		
		playerScripts[tID, pID].passingDelayer = tempCount;
	}
	
	/// <summary>
	/// Update last controller infos
	/// int[] lastControllersTID, lastControllersPID;
	///
	///	int[0] = latest
	/// int[1] = previous (team and player)
	/// </summary>
	/// <param name="tID">Team ID</param>
	/// <param name="pID">Player ID</param>
	public void UpdateController(int tID, int pID)
	{
		// A repeat touch by the current holder changes nothing, so the passer stays recorded.
		if(pID == lastControllersPID[0] && tID == lastControllersTID[0])
			return;

		// The previous toucher is kept only when he is on the same team, so slot 1 holds the
		// teammate who passed. A change of team clears it.
		if(lastControllersTID[0] == tID)
		{
			lastControllersTID[1] = lastControllersTID[0];
			lastControllersPID[1] = lastControllersPID[0];
		}
		else
		{
			lastControllersTID[1] = -1;
			lastControllersPID[1] = -1;
		}
		
		lastControllersTID[0] = tID;
		lastControllersPID[0] = pID;

		//If robot receives pass from human player, reset previous controller infos so robot will be able to later score
		//goal and update goal-button controller infos. No need to reset first controller within team and reset only if
		//it is receiver.
		if(lastControllersTID[0] == lastControllersTID[1] && lastControllersPID[0] == lastControllersPID[1])
		{
			lastControllersTID[1] = -1;
			lastControllersPID[1] = -1;
		}
	}
	
	/// <summary>
	/// Determines whether this instance is throw in corner freekick.
	/// </summary>
	/// <returns><c>true</c> if this instance is throw in corner freekick; otherwise, <c>false</c>.</returns>
	public bool IsThrowInCornerFreekick()
	{
		if(throwInTID > -1)
			return true;
		
		if(goalkickTID > -1)
			return true;
		
		if(cornerTID > -1)
			return true;
		
		if(freekickTID > -1)
			return true;

		
		return false;
	}
	
	/// <summary>
	/// Adds the keeper reaction.
	/// </summary>
	public void AddKeeperReaction()
	{
		//if keepers has been waiting for corner, he wants out of line quickly
		if(keeperCornerWaitDelay > 0)
			keeperReaction = 20;
		else
			keeperReaction = 30;
	}
	
	/// <summary>
	/// Disables the freekick taker. Because same player will always be disabled after he sends, even if he has already control over another player, since timer starts when you are ordered to freekickposition
	/// </summary>
	/// <param name="tID">Team ID</param>
	/// <param name="pID">Player ID</param>
	public void DisableFreekickTaker(int tID, int pID)
	{
		if(freekickTID > -1 || cornerTID > -1)
		{
			disabledPID = pID;
			disabledTID = tID;
		}
	}
	
	/// <summary>
	/// Resets the freekick timer, Automoves players to normal formation and enables normal game
	/// </summary>
	public void ResetFreekickAndCorner()
	{
		// cornerTID is read before it is cleared, giving the keeper a short wait after a corner.
		// goalkickTID is not cleared here.
		if(cornerTID > -1)
			keeperCornerWaitDelay = 80;
		
		cornerTID = -1;
		throwInTID = -1;
		freekickTID = -1;
		
		
		ResetAutomoveFromFreekickArea();
		timerEnabled = true;
	}
	
	/// <summary>
	/// Resets the automove from freekick area. If freekick-receiver is in restart area right after restart (may happen), he must directed away from that area, so timer can go and player can be visible
	/// </summary>
	public void ResetAutomoveFromFreekickArea()
	{
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 10; p++)
			{
				playerScripts[t, p].automoveFromFreekickArea = false;
			}
		}
	}
	
	/// <summary>
	/// Resets the hangers and post players that were moved to that ORDs for corner play
	/// </summary>
	public void ResetHangersAndPostPlayers()
	{
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 10; p++)
			{
				playerScripts[t, p].hangDuringCorner = false;
				playerScripts[t, p].defPlayerDuringCorner = 0;
			}
		}
	}
	
	/// <summary>
	/// Checks if ball is already over goalline. But it goes right to goal that AI can get ready with keeper.
	/// </summary>
	public void CheckIfDistanceShoot()
	{
		// Only shots from within 3.7 of the halfway line are simulated.
		if(ballTransform.position.y > 3.7f || ballTransform.position.y < -3.7f)
			return;
		
		TempBall tempBall = new TempBall(ballTransform.position, ballScript.angle, ballScript.speed, ballScript.height, ballScript.zSpeed);
		tempBall.CalculateTempBall();
		
		// A predicted end beyond a goal line with |x| < 0.66 counts as on target. The keeper of
		// that end is sent to 7.17, just inside the line. Otherwise keeperDistanceShot keeps its
		// previous value.
		if(tempBall.coords.y > 7.2f || tempBall.coords.y < -7.2f)
		{
			if(tempBall.coords.x < 0.66f && tempBall.coords.x > -0.66f)
			{
				float tempY;
				if(tempBall.coords.y > 0)
				{
					keeperDistanceShot = 0;
					tempY = 7.17f;
				}
				else
				{
					keeperDistanceShot = 1;
					tempY = -7.17f;
				}
					
				keeperDistanceCoords = new Vector2(tempBall.coords.x , tempY);
			}
		}
	}
	
	/// <summary>
	/// Sets the controller within teams for keepers
	/// </summary>
	/// <param name="kID">Keeper ID</param>
	public void UpdateControllerKeeper(int kID)
	{
		if(kID == 0)
		{
			if(homeSide == 1)
			{
				// A keeper touch stores PID -1 for his team without shifting the previous toucher.
				lastControllersTID[0] = 0;
				lastControllersPID[0] = -1;
			}
			else
			{
				lastControllersTID[0] = 1;
				lastControllersPID[0] = -1;
			}
		}
		else
		{
			if(homeSide == 1)
			{
				lastControllersTID[0] = 1;
				lastControllersPID[0] = -1;
			}
			else
			{
				lastControllersTID[0] = 0;
				lastControllersPID[0] = -1;
			}
		}
	}
	
	/// <summary>
	/// Internal routine for clicked button when period ends
	/// </summary>
	public void ContinueClick()
	{
		//Clears player selectors
		if(Vars.ownPID > -1)
			playerScripts[Vars.ownTID, Vars.ownPID].SetIsPlayer(false);
		
		Vars.ownPID = -1;
		// Period is raised before the clock is set, so timeMins gets the first minute of the new
		// period.
		period++;
		ballScript.speed = 0;
		ballScript.zSpeed = 0;
		ballScript.height = 0;
		
		ballTransform.position = new Vector2(0f, 0f);
		
		cornerTID = -1;
		throwInTID = -1;
		freekickTID = -1;
		
		ResetOffside();
		
		HideAllArrows();
		
		finalMenuVisible = false;
		
		//Set time
		if(period == 2)
			timeMins = 45;
		if(period == 3)
			timeMins = 90;
		if(period == 4)
			timeMins = 105;
		
		timeText.text = string.Empty + timeMins;
		
		bool breakMatch = false;
		
		// After the second period the match ends, unless extra time is enabled and the score is
		// level.
		if(period == 3)
		{
			if(!Vars.extratimeEnabled)
				breakMatch = true;
			
			if(Vars.extratimeEnabled && Vars.score[0] != Vars.score[1])
				breakMatch = true;
		}

		if(period == 5 && Vars.extratimeEnabled && Vars.score[0] != Vars.score[1])
			breakMatch = true;
		
		//End of match
		if(breakMatch)
		{
			ingameMenuHandler.SaveJoysticPosition();
			adsGameObject.RequestInterstital();
			Application.LoadLevel("Lobby");
			return;
		}

		//Sides will be switched except extratimes
		if(homeSide == 1)
			homeSide = 2;
		else
			homeSide = 1;

		//Kickoff goes to other team
		if(kickoffTeamAtStart == 0)
			kickoff = 1;
		else
			kickoff = 0;

		//except on extratime
		if(period == 3)
			kickoff = kickoffTeamAtStart;

		// This must come after homeSide and kickoff change, because SetKickoffCoords reads both.
		SetKickoffCoords();//again formations to right position
		
		//Players goes to same stay away position like after goal
		for(int t = 0; t < 2; t++)
		{
			// Everyone jumps to the bench area and then automoves back to formation.
			for(int p = 0; p < 10; p++)
				playerTransform[t, p].position = new Vector3(-6 + Random.Range(0f,1f), Random.Range(0f, 0.5f), 0f);
		}
		
		for(int k = 0; k < 2; k++)
		{
			keeperTransform[k].position = new Vector3(-6 + Random.Range(0f,1f), Random.Range(0f, 0.5f), 0f);
		}
	}
	
	/// <summary>
	/// Determines whether ball is near midfield. Used to stop the game when turn starts
	/// </summary>
	private bool IsBallNearMidfield()
	{
		if(ballTransform.position.y < 1.5 && ballTransform.position.y > -1.5)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Sets coordinates and enables automoving for players and keepers after team has scored a goal.
	/// </summary>
	private void SetKickoffCoords()
	{
		bool onKickoffPosition;
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 10; p++)
			{
				if(t == kickoff)//if getting kickoff position check if that player has to be near to ball
					onKickoffPosition = true;
				else //staying on other side
					onKickoffPosition = false;

				playerScripts[t, p].automovingCoords = formationManager.GetKickoffPos(playerScripts[t, p].position, playerScripts[t, p].side, t, p, homeSide, onKickoffPosition);
				playerScripts[t, p].automoving = true;
			}
		}
		// Keeper 0 always takes the +y end and keeper 1 the -y end. Which team each keeper belongs
		// to depends on homeSide.
		keeperScripts[0].automovingCoords = new Vector3(0, 5.76f, 0f);
		keeperScripts[1].automovingCoords = new Vector3(0, -5.76f, 0f);
		keeperScripts[0].automoving = true;
		keeperScripts[1].automoving = true;
		// The timer stays off until Automoving sees everyone in place and blows the whistle.
		automoving = 1;
	}
	
	/// <summary>
	/// Sets coordinates and enables automoving for players and keepers on match bench.
	/// </summary>
	private void SetAutomoveCoordsToBench()
	{
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 10; p++)
			{
				playerScripts[t, p].automovingCoords = new Vector3(-6, 0f, 0f);
				playerScripts[t, p].automoving = true;
			}
		}
		for(int k = 0; k < 2; k++)
		{
			keeperScripts[k].automovingCoords = new Vector3(-6, 0f, 0f);
			keeperScripts[k].automoving = true;
		}
	}
	
	/// <summary>
	/// Determines which player should be pressing
	/// </summary>
	private void DecidePlayerWhichShouldPress()
	{
		//return if automoving
		if(automoving > 0)
			return;
		
		//return if timer is not running
		if(!timerEnabled)
			return;
		
		//return if restart is going on
		if(IsThrowInCornerFreekick())
			return;
		
		int opponentTID;
		int pressingPID = -1;
		int pressingTID = -1;

		float distance;
		float nearest;
		
		float startPressDelay = GetAIPressingDelay();
		
		//Decides opponent team and team/playernumbers
		if(Vars.ownTID == 0)
			opponentTID = 1;
		else
			opponentTID = 0;
		
		nearest = 10000;
		
		//Decides which players should be pressing (if pressing player doesnt exist) - Checks both teams
		if(currentControllerTID == -1)
		{
			for(int t = 0; t < 2; t++)
			{
				for(int p = 0; p < 10; p++)
				{
					distance = Vector3.Distance(playerTransform[t, p].position, ballTransform.position);
					if(distance < nearest)
					{
						nearest = distance;
						pressingTID = t;
						pressingPID = p;
					}
				}
			}
		}
			
		//first player to press
		if(pressingTID == opponentTID && !playerScripts[opponentTID, pressingPID].isPressing)
		{
			playerScripts[opponentTID, pressingPID].startPressingTimer = Time.time;
			playerScripts[opponentTID, pressingPID].isPressing = true;
		}
		
		pressingPID = -1;
		
		//If ball is near 16-box - poacher has to be set to exact position closest way. Uses normal delay because game starts to feel rough, if poacher is active from start
		if(IsBallNear16Box())
		{
			nearest = 10000;
			
			//Decides which defender will be second presser. Inform poacher about near criminal
			for(int p = 0; p < 10; p++)
			{
				if(playerScripts[opponentTID, p].slideTackle)
					continue;
				
				if(playerScripts[opponentTID, p].fallDelay > 0)
					continue;
				
				if(playerScripts[opponentTID, p].position != Position.D && playerScripts[opponentTID, p].position != Position.G)
					continue;
				
				distance = Vector3.Distance(playerTransform[opponentTID, p].position, ballTransform.position);

				if(distance < nearest)
				{
					nearest = distance;
					pressingPID = p;
				}
			}
			
			//first poacher to press
			if(pressingPID > -1 && !playerScripts[opponentTID, pressingPID].isPressing)
			{
				playerScripts[opponentTID, pressingPID].startPressingTimer = Time.time + startPressDelay;
				playerScripts[opponentTID, pressingPID].isPressing = true;
			}
		}
		
		nearest = 10000;
		
		//Decides which is true player to catch ball
		for(int p = 0; p < 10; p++)
		{
			if(playerScripts[opponentTID, p].slideTackle)
				continue;
			
			if(playerScripts[opponentTID, p].fallDelay > 0)
				continue;
			
			distance = Vector3.Distance(playerTransform[opponentTID, p].position, ballTransform.position);
			if(distance < nearest)
			{
				nearest = distance;
				pressingPID = p;
			}
		}
		
		
		//second player to press
		if(pressingPID > -1 && !playerScripts[opponentTID, pressingPID].isPressing)
		{
			playerScripts[opponentTID, pressingPID].startPressingTimer = Time.time + startPressDelay;
			playerScripts[opponentTID, pressingPID].isPressing = true;
		}
	}
	
	/// <summary>
	/// Gets the AIs pressing delay.
	/// </summary>
	/// <returns>The AIPressing delay.</returns>
	private float GetAIPressingDelay()
	{
		float tempDelay = 0;
		
		int tempSkill = 1;
		if(Vars.ownTID == 0)
			tempSkill = Vars.teamSkill[1];
		else
			tempSkill = Vars.teamSkill[0];
		
		if(tempSkill == 1)
			tempDelay = 1.5f;
		if(tempSkill == 2)
			tempDelay = 1.2f;
		if(tempSkill == 3)
			tempDelay = 0.9f;
		if(tempSkill == 4)
			tempDelay = 0.6f;
		if(tempSkill == 5)
			tempDelay = 0.3f;
		if(Vars.difficulty == 0)
			tempDelay += 2f;
		// Difficulty 2 replaces the whole table, and difficulty 0 adds 2 s. Example: skill 3 gives
		// 0.9 on normal, 2.9 on easy and 0.5 on hard. A skill outside 1..5 gives 0 (2 on easy).
		if(Vars.difficulty == 2)
		{
			if(tempSkill == 1)
				tempDelay = 0.9f;
			if(tempSkill == 2)
				tempDelay = 0.7f;
			if(tempSkill == 3)
				tempDelay = 0.5f;
			if(tempSkill == 4)
				tempDelay = 0.3f;
			if(tempSkill == 5)
				tempDelay = 0.1f;
		}
		
		return tempDelay;
	}
	
	/// <summary>
	/// If ball is near 16-box
	/// </summary>
	private bool IsBallNear16Box()
	{
		if(ballTransform.position.x > 2.82f || ballTransform.position.x < -2.82f)
			return false;

		// For the human's team this tests the end opposite the one GetYAxisToOurGoal returns, i.e.
		// the box that team attacks.
		if((Vars.ownTID == 0 && homeSide == 1) || (Vars.ownTID ==1 &&homeSide == 2))
		{
			if(ballTransform.position.y > -4.04f)
				return false;
		}

		if((Vars.ownTID == 0 && homeSide == 2) || (Vars.ownTID ==1 &&homeSide == 1))
		{
			if(ballTransform.position.y < 4.04f)
				return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Sets the disable movement for presser. Movement delayer prevents on going a bit unstable if pressing delay is too short
	/// </summary>
	public void SetDisableMovementForPresser()
	{
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 10; p++)
			{
				if(playerScripts[t, p].isPressing)
					playerScripts[t, p].disableMovementTimer = 20;
			}
		}
	}
	
	/// <summary>
	/// Adds the touch delay aftr shoot. So ball doesn't magically shoot self in someones foot
	/// </summary>
	public void AddTouchDelay()
	{
		for(int t = 0; t < 2; t++)
		{
			for(int p = 0; p < 10; p++)
				playerScripts[t, p].touchDelay = 25;
		}
	}
	
	/// <summary>
	/// Determines whether keeper has ball in possess delay.
	/// </summary>
	/// <returns><c>true</c> if keeper has ball in possess delay; otherwise, <c>false</c>.</returns>
	public bool IsKeeperBallInPossesDelay()
	{
		if(keeperScripts[0].ballInPossesDelay > 0 || keeperScripts[1].ballInPossesDelay > 0)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Moves the other players away from the freekick point. So clearly able to take freekick or getting corner kick. If any of the players are too near to restart point.
	/// </summary>
	/// <param name="action">1=throwIn,2=corner, 3=goalkick,4=freekick</param>
	public void SetAutomoveFromFreekickArea(int action)
	{
		//player has taken throw-in or corner, to check all other players in opponent team
		if(action == 2) // Corner
		{
			int tempTID;
			for(tempTID = 0; tempTID < 2; tempTID++)
			{
				if(cornerTID == tempTID)
					continue;
				
				for(int tempPID = 0; tempPID < 10; tempPID++)
				{
					// Only players of the non-taking team within 0.9 of the spot are sent away.
					if(Vector2.Distance(playerTransform[tempTID, tempPID].position, cornerCoords) < 0.9f)
						playerScripts[tempTID, tempPID].automoveFromFreekickArea = true;
				}
			}
		}
		
		if(action == 3)
		{
			// A goalkick or a keeper holding at the +y end (keeper 0) moves every player above y
			// 5.04, from both teams.
			if((homeSide == 1 && goalkickTID == 0) || (homeSide == 2 && goalkickTID == 1) || keeperScripts[0].divePossesDelay > 0 || keeperScripts[0].ballInPossesDelay > 0)
			{
				for(int tempTID = 0; tempTID < 2; tempTID++)
				{
					for(int tempPID = 0; tempPID < 10; tempPID++)
					{
						if(playerTransform[tempTID, tempPID].position.y > 5.04f)
							playerScripts[tempTID, tempPID].automoveFromFreekickArea = true;
					}
				}
			}
			
			if((homeSide == 1 && goalkickTID == 1) || (homeSide == 2 && goalkickTID == 0) || keeperScripts[1].divePossesDelay > 0 || keeperScripts[1].ballInPossesDelay > 0)
			{
				for(int tempTID = 0; tempTID < 2; tempTID++)
				{
					for(int tempPID = 0; tempPID < 10; tempPID++)
					{
						if(playerTransform[tempTID, tempPID].position.y < -5.04f)
							playerScripts[tempTID, tempPID].automoveFromFreekickArea = true;
					}
				}
			}
		}
		
		if(action == 4)
		{
			int tempTID;
			for(tempTID = 0; tempTID < 2; tempTID++)
			{
				if(freekickTID == tempTID)
					continue;
				
				for(int tempPID = 0; tempPID < 10; tempPID++)
				{
					if(Vector2.Distance(playerTransform[tempTID, tempPID].position, freekickCoords) < 0.9f)
						playerScripts[tempTID, tempPID].automoveFromFreekickArea = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Lets players to go their own halfdefine to wait kickoff, timer stops and ball goes to middle
	/// </summary>
	/// <param name="whichGoal">0=HomeGoal,1=AwayGoal</param>
	public void GoalRoutine(int whichGoal)
	{
		ResetOffside();
		RefFlagging(-1, 0);
		// The ball returns to the centre after 100 fixed steps, in Delayers.
		ballInNetDelayer = 100;
		timerEnabled = false;
		
		keeperDistanceShot = -1;
		
		// Keepers that are not diving stop at once.
		for(int k = 0; k < 2; k++)
		{
			if(keeperScripts[k].divingDelay == 0)
				keeperScripts[k].speed = 0;
		}
		
		//Home team goal
		if(whichGoal == 0)
		{
			if(homeSide == 1)
			{
				Vars.score[1]++;
				kickoff = 0;
				AddGoalData(2);
				if(lastControllersTID[0] == 1)
					AddShotToGoal(true);
				soundManager.PlaySound(SoundID.GOAL);
			}
			else
			{
				Vars.score[0]++;
				kickoff = 1;
				AddGoalData(1);
				if(lastControllersTID[0] == 0)
					AddShotToGoal(true);
				soundManager.PlaySound(SoundID.GOAL);
			}
		}
		//Away team goal
		else
		{
			if(homeSide == 1)
			{
				Vars.score[0]++;
				kickoff = 1;
				AddGoalData(1);
				if(lastControllersTID[0] == 0)
					AddShotToGoal(true);
				soundManager.PlaySound(SoundID.GOAL);
			}
			else
			{
				Vars.score[1]++;
				kickoff = 0;
				AddGoalData(2);
				if(lastControllersTID[0] == 1)
					AddShotToGoal(true);
				soundManager.PlaySound(SoundID.GOAL);
			}
		}
		
		scoreText[0].text = string.Empty + Vars.score[0];
		scoreText[1].text = string.Empty + Vars.score[1];
		
		// Slides and falls are cleared before the automove starts, so nobody stays down.
		ResetSlideTacklesAndFallDelays();

		SetKickoffCoords();

		Unlock2Stars();
	}
	
	/// <summary>
	/// Unlock2_s the stars. Kind of onboarding for Jalkis players
	/// </summary>
	private void Unlock2Stars()
	{
		if(Vars.showMenuOnStart != 1)
			return;
		
		if(!is2StarsLocked)
			return;
		
		// The first goal by the human's team unlocks the stars and saves the unlock.
		if((Vars.ownTID == 0 && Vars.score[0] > 0) || (Vars.ownTID == 1 && Vars.score[1] > 0))
		{
			is2StarsLocked = false;
			PlayerPrefs.SetInt("isLockedStar1", 0);
			
			unlockMover.ShowUnlockMenu(2);
		}
	}
	
	/// <summary>
	/// Adds the shot to goal.
	/// </summary>
	/// <param name="onGoal">If set to <c>true</c> on goal.</param>
	private void AddShotToGoal(bool onGoal)
	{
	}
	
	/// <summary>
	/// Adds the goal data.
	/// </summary>
	/// <param name="teamScored">Team scored.</param>
	private void AddGoalData(byte teamScored)
	{
		int DBID;
		int assistDBID = 0;
	
		int shooterID = lastControllersPID[0];
		int assisterID = lastControllersPID[1];
		int shooterTID = lastControllersTID[0];
		int assisterTID = lastControllersTID[1];

		// A PID of -1 (a keeper or an unknown toucher) records the scorer as DBID 0.
		if(shooterID > -1)
			DBID = playerScripts[shooterTID, shooterID].DBID;
		else
			DBID = 0;
		
		//Oma maali tai 0=tuntematon (kun robotti tippuu läpi)
		if(assisterID == -1)
		{
			goaldata.Add(new GoalData(timeMins, teamScored, DBID, 0));
			return;
		}

		//Meidän maali joka syötetty
		if(assisterTID == teamScored - 1)
			assistDBID = playerScripts[assisterTID, assisterID].DBID;

		//Oma maali
		if(shooterTID != teamScored-1)
			assistDBID = 0;

		goaldata.Add(new GoalData(timeMins, teamScored, DBID, assistDBID));
		
	}
	
	/// <summary>
	/// Checks the players in offside. line referees flags will be up or down
	/// </summary>
	public void CheckPlayersInOffside()
	{
		byte attackDirection = 0;
		
		ResetOffside(); 

		byte defendTID;
		int attackTID = lastControllersTID[0];
		int passerPID = lastControllersPID[0];
		bool offside = false;
		// freekickCoords is reused as the offside line. Starting at zero means the line is never
		// behind halfway. Keepers are not in playerTransform, so only outfield defenders set the
		// line.
		freekickCoords = Vector2.zero;
		if(attackTID == 0)
			defendTID = 1;
		else
			defendTID = 0;
			
		// attackDirection 1 means attacking toward +y, 2 toward -y.
		if(attackTID == 0 && homeSide == 1)
			attackDirection = 2;
		if(attackTID == 0 && homeSide == 2)
			attackDirection = 1;
		if(attackTID == 1 && homeSide == 1)
			attackDirection = 1;
		if(attackTID == 1 && homeSide == 2)
			attackDirection = 2;

		for(byte p = 0; p < 10; p++)
		{
			if(attackDirection == 1)
			{
				if(playerTransform[defendTID, p].position.y > freekickCoords.y)
					freekickCoords = playerTransform[defendTID, p].position;
			}
			else
			{
				if(playerTransform[defendTID, p].position.y < freekickCoords[1])
					freekickCoords = playerTransform[defendTID, p].position;
			}
		}
		
		// A passer ahead of the last defender moves the line up to himself.
		if(passerPID > -1)
		{
			if(attackDirection == 1)
			{
				if(playerTransform[attackTID, passerPID].position.y > freekickCoords.y)
					freekickCoords = playerTransform[attackTID, passerPID].position;
			}
			else
			{
				if(playerTransform[attackTID, passerPID].position.y < freekickCoords.y)
					freekickCoords = playerTransform[attackTID, passerPID].position;
			}
		}
		
		for(int p = 0; p < 10; p++)
		{
			// The passer himself is never flagged.
			if(p == passerPID)
				continue;
			
			if(attackDirection == 1)
			{
				if(playerTransform[attackTID, p].position.y > freekickCoords.y)
				{
					playerScripts[attackTID, p].offside = true;
					offside = true;
				}
			}
			else
			{
				if(playerTransform[attackTID, p].position.y < freekickCoords.y)
				{
					playerScripts[attackTID, p].offside = true;
					offside = true;
				}
			}
		}
		
		if(offside)
			RefFlagging(attackTID, 1);
		else
			RefFlagging(-1, 0);
	}
	
	/// <summary>
	/// Disables the lock pad position stuff on web player. It is second reason about lockpad on every scene in game.
	/// </summary>
	private void DisableLockPadPositionStuffOnWebPlayer()
	{
		// The lock pad is shown only on Android and iPhone.
		if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			GameObject.Find("MenuQuitButton LockPad").GetComponent<SpriteRenderer>().enabled = false;
			GameObject.Find("MenuQuitText LockPad").GetComponent<TextMesh>().text = string.Empty;
		}
		
	}
	
	
	/// <summary>
	/// Takes side of offside team, and sets flags in game options.
	/// </summary>
	/// <param name="tID">Team Id that offside is achieved</param>
	/// <param name="flagging">O = down, 1 = up</param>
	public void RefFlagging(int tID, int flagging)
	{
		if(!Vars.offsideEnabled)
			return;
		
		
		// -1 sets both referees at once, used to lower the flags.
		if(tID == -1)
		{
			lineRefScripts[0].SetFlagging(flagging);
			lineRefScripts[1].SetFlagging(flagging);
			return;
		}
		
		// The flag goes up on the referee in the half the offside team attacks. Referee 0 stands
		// at +y and referee 1 at -y.
		if(homeSide == 1 && tID == 0)
			lineRefScripts[1].SetFlagging(flagging);
		if(homeSide == 2 && tID == 0)
			lineRefScripts[0].SetFlagging(flagging);
			
		if(homeSide == 1 && tID == 1)
			lineRefScripts[0].SetFlagging(flagging);
		if(homeSide == 2 && tID == 1)
			lineRefScripts[1].SetFlagging(flagging);
	}
	
	
	//Funktio joka määrittää onko freekick passin tai ristin, funktion paluu arvolla 
	public bool CheckIfPassOrCross(Position pos, int tID, float plrDir, float goalDir)
    {
		float angle;
		//lasketaan palautuskulmaa vaadittavaa kulmaa
		float temp = 180 - plrDir;
		angle = goalDir + temp;
		
		if(angle >= 360)
			angle -= 360;
		if(angle < 0)
			angle += 360;
		
		//Jos pelaaja on maalia kohti päin, niin pitää laittaa pallon menoa alaspäin joka kasvattaa directioniin
		if(angle < 90f || angle > 270f)
			return true;
		
		//Ei haluta kaikkien pelaajien ampuvan vapareita, joten on 50% mahdollisuus ampumiseen		
		if(Random.Range(0, 100) > 50)
			return true;
		
		// A team attacking -y shoots whenever the ball is below y 3.
		if((tID == 0 && homeSide == 1) || (tID == 1 && homeSide == 2))
		{
			if(ballTransform.position.y < 3f)
				return true;
		}
		
		if((tID == 1 && homeSide == 1) || (tID == 0 && homeSide == 2))
		{
			if(ballTransform.position.y > -3f)
				return true;
		}
		
		return false;
    }
	
	/// <summary>
	/// Gets the angle.
	/// </summary>
	/// <returns>The angle.</returns>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	private float GetAngle(Vector2 from, Vector2 to)
	{
		Vector2 v = to - from;
		
		// Atan2(x, y) measures from +y, and the -90 turns this into 0 = +x, 90 = -y, 180 = -x, 270
		// = +y. This matches the ball's angle convention (x += cos, y -= sin). Negative results
		// are wrapped once into [0, 360).
		float angle = Mathf.Atan2(v.x,v.y)*Mathf.Rad2Deg - 90;
		
		if (angle < 0) 
			angle += 360;
		
		return angle;
	}
}
