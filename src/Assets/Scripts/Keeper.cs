/*
 * Runs one goalkeeper through a fixed chain of AI steps every physics tick, reading and writing
 * shared match state on GameController: ball speed, angle and position, goal-kick, corner and
 * free-kick markers, and the last controlling team. The keeper with kID 0 guards the goal at y
 * 7.20 and kID 1 the goal at y -7.20, and most tests are mirrored by kID. Steps steer by setting
 * direction, in degrees from GetAngle, and speed, which Move turns into a step; some steps instead
 * snap the transform onto a target. The per-frame Update turns direction, speed and the dive stage
 * in script into a sprite. Delay counters such as divingDelay, ballInPossesDelay and
 * keeperGoalkickScriptDelay count physics ticks and decide which steps may act.
 */
using UnityEngine;

public class Keeper : MonoBehaviour
{
  /// <summary>
  /// Reach, in world units, within which the keeper can deflect the ball in a dive or catch it;
  /// both checks measure the 2D distance between keeper and ball.
  /// </summary>
  float                   keeperBallPickupDistance = 0.16f;
  GameController          gameController;
  SpriteRenderer          spriteRenderer;
  Transform               spritesTransform;
  SpriteManager           spriteManager;
  /// <summary>
  /// Combined with gameController.homeSide to find the keeper's team: homeSide 1 puts kID 0 in team
  /// 0, homeSide 2 puts it in team 1, and kID 1 takes the other team.
  /// </summary>
  public int              kID;
  /// <summary>
  /// Animation and dive state: 0 is the normal walking set, 11 to 14 are the stages of a dive
  /// toward negative x and 15 to 18 the stages toward positive x. GKAIDiving steps through them and
  /// ChangeFrames picks sprites from them.
  /// </summary>
  public int              script;
  Vector3                 m_automovingCoords;
  /// <summary>
  /// When set, AutoMoving walks the keeper to automovingCoords at full speed and clears the flag on
  /// arrival.
  /// </summary>
  bool                    m_automoving;
  public float            maxAcceleration     = 0.0012f;
  public float            maxTurning          = 7f;
  /// <summary>
  /// Caps the step per physics tick. The AI steps add 0.0012 per tick, so from rest they reach the
  /// cap in 18 ticks (18 × 0.0012 = 0.0216, clamped to 0.0215).
  /// </summary>
  public float            maxSpeed            = 0.0215f;
  float                   m_speed;
  float                   m_direction;
  /// <summary>
  /// Collects speed × deltaTime; each time it passes 0.004, the walk-cycle step frameInc moves on
  /// through 0 to 3.
  /// </summary>
  float                   m_frameCounter;
  int                     m_frameInc;
  /// <summary>
  /// While above zero the keeper cannot deflect or catch the ball. It is set to 25 after a
  /// deflection or kick and cleared when a dive ends.
  /// </summary>
  int                     m_touchDelay;
  /// <summary>
  /// Ticks the keeper still holds the ball after a catch; the release kick happens when it reaches
  /// zero.
  /// </summary>
  int                     m_ballInPossesDelay;
  /// <summary>
  /// Ticks left in the current dive, started at 70. While above zero, positioning, pick-up,
  /// goal-kick and automove steps stand aside.
  /// </summary>
  int                     m_divingDelay;
  int                     m_divePossesDelay;
  /// <summary>
  /// Goal-kick state: 0 walks to the staging point beside the goal, 1 waits out
  /// keeperGoalkickScriptDelay, and 2 runs to the ball and kicks.
  /// </summary>
  int                     keeperGoalkickScript;
  int                     keeperGoalkickScriptDelay;



  public int divePossesDelay { get { return m_divePossesDelay; } set { m_divePossesDelay = value; } }
  public int divingDelay { get { return m_divingDelay; } set { m_divingDelay = value; } }
  public int ballInPossesDelay { get { return m_ballInPossesDelay; } set { m_ballInPossesDelay = value; } }
  public int touchDelay { get { return m_touchDelay; } set { m_touchDelay = value; } }
  public float frameCounter { get { return m_frameCounter; } set { m_frameCounter = value; } }
  public int frameInc { get { return m_frameInc; } set { m_frameInc = value; } }
  public float direction { get { return m_direction; } set { m_direction = value; } }
  public Vector3 automovingCoords { get { return m_automovingCoords; } set { m_automovingCoords = value; } }
  public bool automoving { get { return m_automoving; } set {  m_automoving = value; } }
  public float speed 
  { 
    get { return m_speed; }
    // Negative values clamp to 0, so callers can subtract from speed without going below rest; for
    // example, -0.01 is stored as 0.
    set
	{ 
	  if (value < 0) m_speed = 0; else m_speed = value;
	}
  }



  void Awake()
  {
    // Expects a child named Sprites that holds a child named spriteRenderer. Awake runs on every
    // object before any Start, so these references exist before the first Update; the
    // GameController is fetched in Start.
    spritesTransform = transform.FindChild("Sprites");
	spriteRenderer = spritesTransform.transform.FindChild("spriteRenderer").GetComponent<SpriteRenderer>();
	spriteManager = GameObject.FindGameObjectWithTag("SpriteManager").GetComponent<SpriteManager>();
  }



  void Start()
  {
    gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
  }



  void Update()
  {
	// While paused, neither the walk animation nor the sprite position advances.
	if (Vars.isGamePaused) return;
    ChangeFrames();
	// The sprite child follows the root on x and y and takes z = y / 100 (y 7.2 gives 0.072), so
	// draw depth follows pitch height. The root itself stays at z 0 because Move writes a Vector2.
	spritesTransform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y/100);
  }




  void FixedUpdate()
  {
	if (Vars.isGamePaused) return;
    // Order matters. GKAIDecideIfToStartDive runs before GKAIDiving, so a dive set up this tick
    // already moves in the same tick. GKAIPositioning and GKAIKeeperPickUpBall come after the dive
    // step and skip while divingDelay is above zero.
    AutoMoving();
    StopKeeperMoving();
    GKAIGoalkick();
    GKAIGoToDistanceShot();
    GKAIDecideIfToStartDive();
    GKAIDiving();
    GKAIPositioning();
    GKAIKeeperPickUpBall();

	if (gameController.penalties) PenaltyStuff();

  }




  void PenaltyStuff()
  {
    StopKeeperAtPenalty();
  }




  void StopKeeperAtPenalty()
  {
    // During penalties the keeper keeps turning toward (0, 5.76) until it is automoving or the
    // shooter reaches WAITING_AFTER_SHOOT. Only direction is changed here; position and speed are
    // not touched.
    if (automoving) return;
	if (gameController.playerScripts[gameController.penaltyTID, gameController.penaltyPID].penaltyProcess == PenaltyProcess.WAITING_AFTER_SHOOT) return;
	direction = GetAngle(transform.position, new Vector2(0, 5.76f));
  }




  void ChangeFrames()
  {
    int frame = 0;
	// At maxSpeed 0.0215 and a 60 fps deltaTime of about 0.0167, each frame adds about 0.00036, so
	// the walk step advances roughly every 12 frames.
	frameCounter += speed * Time.deltaTime;
	if (frameCounter > 0.004f)
	{
	  frameInc++;
	  frameCounter = 0;
	  if (frameInc == 4) frameInc = 0;
	}
    // A stopped keeper always shows the standing frame for its facing.
    if (speed == 0) frameInc = 0;

	// Maps direction into eight 45° sectors, each with a base index into the normal sprite set.
	// Angles below 22.5, including negatives, and from 337.5 upward all give 0.
	if (direction < 22.5f || direction >= 337.5f) frame = 0;
    if (direction >= 22.5f && direction < 67.5f) frame = 18;
    if (direction >= 67.5f && direction < 112.5f) frame = 6;
    if (direction >= 112.5f && direction < 157.5f) frame = 21;
    if (direction >= 157.5f && direction < 202.5f) frame = 3;
    if (direction >= 202.5f && direction < 247.5f) frame = 15;
    if (direction >= 247.5f && direction < 292.5f) frame = 9;
    if (direction >= 292.5f && direction < 337.5f) frame = 12;
    // frameInc values 1 and 3 add 1 and 2, while 0 and 2 keep the base, so the cycle is base, +1,
    // base, +2. The highest index reached is 21 + 2 = 23.
    if (frameInc == 1) frame++;
    if (frameInc == 3) frame = frame + 2;
   
	Nation.SkinPreset skin;
    // The keeper of team 0 (kID 0 with homeSide 1, or kID 1 with homeSide 2) uses
    // Vars.keeperSkin[0]; the other keeper uses keeperSkin[1]. A WHITE preset selects the sprite
    // arrays ending in 0, and any other preset the arrays ending in 1.
    if (gameController.homeSide == 1 && kID == 0 || gameController.homeSide == 2 && kID == 1) skin = Vars.keeperSkin[0];
	else skin = Vars.keeperSkin[1];

	if (skin == Nation.SkinPreset.WHITE)
    {
	  if (script == 0) spriteRenderer.sprite = spriteManager.keeperNormalSprites0[frame];
	  else
	  {
	    // Dive stages use different sprite indices for a keeper in the positive-y half than in the
	    // negative-y half, except stages 14 and 18, which use indices 14 and 10 in both halves. A
	    // script value outside 0 and 11 to 18 leaves the current sprite in place.
	    if (transform.position.y > 0)
		{
		  if (script == 11) spriteRenderer.sprite = spriteManager.keeperSprites0[1];
		  if (script == 12) spriteRenderer.sprite = spriteManager.keeperSprites0[3];
		  if (script == 13) spriteRenderer.sprite = spriteManager.keeperSprites0[9];
		  if (script == 14) spriteRenderer.sprite = spriteManager.keeperSprites0[14];
		  if (script == 15) spriteRenderer.sprite = spriteManager.keeperSprites0[0];
		  if (script == 16) spriteRenderer.sprite = spriteManager.keeperSprites0[2];
		  if (script == 17) spriteRenderer.sprite = spriteManager.keeperSprites0[8];
		  if (script == 18) spriteRenderer.sprite = spriteManager.keeperSprites0[10];
		}
		else
		{
          if (script == 11) spriteRenderer.sprite = spriteManager.keeperSprites0[5];
		  if (script == 12) spriteRenderer.sprite = spriteManager.keeperSprites0[7];
		  if (script == 13) spriteRenderer.sprite = spriteManager.keeperSprites0[13];
		  if (script == 14) spriteRenderer.sprite = spriteManager.keeperSprites0[14];
		  if (script == 15) spriteRenderer.sprite = spriteManager.keeperSprites0[4];
		  if (script == 16) spriteRenderer.sprite = spriteManager.keeperSprites0[6];
		  if (script == 17) spriteRenderer.sprite = spriteManager.keeperSprites0[12];
		  if (script == 18) spriteRenderer.sprite = spriteManager.keeperSprites0[10];
		}
	  }
    }
    else
    {
	  if (script == 0) spriteRenderer.sprite = spriteManager.keeperNormalSprites1[frame];
	  else
	  {
	    if (transform.position.y > 0)
		{
		  if (script == 11) spriteRenderer.sprite = spriteManager.keeperSprites1[1];
		  if (script == 12) spriteRenderer.sprite = spriteManager.keeperSprites1[3];
		  if (script == 13) spriteRenderer.sprite = spriteManager.keeperSprites1[9];
		  if (script == 14) spriteRenderer.sprite = spriteManager.keeperSprites1[14];
		  if (script == 15) spriteRenderer.sprite = spriteManager.keeperSprites1[0];
		  if (script == 16) spriteRenderer.sprite = spriteManager.keeperSprites1[2];
		  if (script == 17) spriteRenderer.sprite = spriteManager.keeperSprites1[8];
		  if (script == 18) spriteRenderer.sprite = spriteManager.keeperSprites1[10];
		}
		else
		{
          if (script == 11) spriteRenderer.sprite = spriteManager.keeperSprites1[5];
		  if (script == 12) spriteRenderer.sprite = spriteManager.keeperSprites1[7];
		  if (script == 13) spriteRenderer.sprite = spriteManager.keeperSprites1[13];
		  if (script == 14) spriteRenderer.sprite = spriteManager.keeperSprites1[14];
		  if (script == 15) spriteRenderer.sprite = spriteManager.keeperSprites1[4];
		  if (script == 16) spriteRenderer.sprite = spriteManager.keeperSprites1[6];
		  if (script == 17) spriteRenderer.sprite = spriteManager.keeperSprites1[12];
		  if (script == 18) spriteRenderer.sprite = spriteManager.keeperSprites1[10];
		}
	  }
	}
   
  }




  void StopKeeperMoving()
  {
    // Counts down two match-wide delays held on GameController by one per tick. Every Keeper
    // instance running this decrements the same counters.
    if (gameController.keeperReaction > 0) gameController.keeperReaction--;
	if (gameController.keeperCornerWaitDelay > 0) gameController.keeperCornerWaitDelay--;
  }




  // ================ K E E P E R    S T U F F =========================================


  void GKAIDecideIfToStartDive()
  {
    // Decides whether to launch a dive this tick. Nothing starts during automoves, goal kicks,
    // penalties, a pending distance shot or a dive already in progress.
    if (gameController.automoving > 0) return;
    if (gameController.goalkickTID > -1) return;
	if (gameController.penalties) return;
    if (gameController.keeperDistanceShot > -1) return;


    if (divingDelay > 0) return;
	TempBall tempBall;
	float distance;


    // Only a ball within 1.30 of the centre in x and more than 6.2 from halfway in y, that is near
    // a goal, can trigger a dive.
    if (gameController.ballTransform.position.x > 1.30f || gameController.ballTransform.position.x < -1.30f) return;

    if (gameController.ballTransform.position.y < 6.2f && gameController.ballTransform.position.y > -6.2f) return;
    // The ball's angle must lie in a band around 270 for kID 0 (205 to 335) or around 90 for kID 1
    // (25 to 155). These are the directions Move treats as increasing and decreasing y, toward
    // each keeper's goal.
    if (kID == 0) if (gameController.ballScript.angle < 205 || gameController.ballScript.angle > 335) return; 
    if (kID == 1) if (gameController.ballScript.angle < 25 || gameController.ballScript.angle > 155) return; 
    // The ball must still be on the pitch side of the keeper.
    if (kID == 0) if (gameController.ballTransform.position.y > transform.position.y) return;
    if (kID == 1) if (gameController.ballTransform.position.y < transform.position.y) return;
    // No dive when the last controller was the keeper's own team, using the same kID and homeSide
    // mapping as GKKick.
    if (kID == 0) if (gameController.homeSide == 1) if (gameController.lastControllersTID[0] == 0) return;
    if (kID == 0) if (gameController.homeSide == 2) if (gameController.lastControllersTID[0] == 1) return;
    if (kID == 1) if (gameController.homeSide == 2) if (gameController.lastControllersTID[0] == 0) return;
    if (kID == 1) if (gameController.homeSide == 1) if (gameController.lastControllersTID[0] == 1) return;
    if (kID == 0 && gameController.ballScript.angle < 180) return;
    if (kID == 1 && gameController.ballScript.angle > 180) return;
    // Copies the ball's position, angle, speed, height and z speed into a TempBall and asks it for
    // a result at the keeper's y. Its coords and speed are then read; the live ball is not changed
    // here.
    tempBall = new TempBall(gameController.ballTransform.position, gameController.ballScript.angle, gameController.ballScript.speed, gameController.ballScript.height, gameController.ballScript.zSpeed);
    tempBall.CalculateTempBall2(transform.position.y);
    // A projected speed below 0.02, or a projected x within 0.20 of the keeper, means no dive, and
    // the keeper stays on positioning.
    if (tempBall.speed < 0.02f) return;
    if (tempBall.coords.x > transform.position.x-0.20f && tempBall.coords.x < transform.position.x+0.20f) return;

    // Dives toward the projected x: direction 180 with stage 11 when it lies at smaller x,
    // otherwise 0 with stage 15. Dive speed is a fraction of the ball's speed with a floor of
    // 0.015. For example, a point 0.30 away with ball speed 0.06 takes the over-0.05 branch: 0.06
    // / 5 = 0.012, raised to 0.015.
    if (tempBall.coords.x < transform.position.x)
	{
	  distance = transform.position.x - tempBall.coords.x;
	  if (distance <= 0.01f) speed = gameController.ballScript.speed / 8;
	  if (distance <= 0.03f && distance > 0.01f) speed = gameController.ballScript.speed / 7;
	  if (distance <= 0.05f && distance > 0.03f) speed = gameController.ballScript.speed / 6;
	  if (distance > 0.05f) speed = gameController.ballScript.speed / 5;
	  direction = 180;
	  // 70 ticks is the full dive that GKAIDiving counts down.
	  divingDelay = 70;
	  script = 11;
	  if (speed < 0.015f) speed = 0.015f;
	}
	else
	{
	   distance = tempBall.coords.x - transform.position.x;
	   if (distance <= 0.01f) speed = gameController.ballScript.speed / 8;
	   if (distance <= 0.03f && distance > 0.01f) speed = gameController.ballScript.speed / 7;
	   if (distance <= 0.05f && distance > 0.03f) speed = gameController.ballScript.speed / 6;
	   if (distance > 0.05f) speed = gameController.ballScript.speed / 5;
	   direction = 0;
	   divingDelay = 70;
	   script = 15;
	   if (speed < 0.015f) speed = 0.015f;
	}

  }




  void GKAIDiving()
  {
    // Advances a running dive. The stage changes when the counter reaches 60, 50 and 40; speed is
    // zeroed at 40, so the keeper lies still for the rest. At 0 the keeper returns to script 0
    // with touchDelay cleared.
    if (divingDelay == 0) return;
    divingDelay--;
	
	if (divingDelay == 60 && script == 11) script = 12;
    if (divingDelay == 50 && script == 12) script = 13;
    if (divingDelay == 40 && script == 13) { script = 14; speed = 0; }
    if (divingDelay == 0 && script == 14) { script = 0; touchDelay = 0; }

	if (divingDelay == 60 && script == 15) script = 16;
    if (divingDelay == 50 && script == 16) script = 17;
    if (divingDelay == 40 && script == 17) { script = 18; speed = 0; }
    if (divingDelay == 0 && script == 18) { script = 0; touchDelay = 0; }


    // Moves every dive tick at the speed set when the dive began, with no acceleration; from the
    // last stage on, speed is 0 and the keeper stays put.
    Move();
    // A ball at positive y with an angle under 180, or at negative y with an angle over 180, is
    // ignored. This mirrors the approach bands tested in GKAIDecideIfToStartDive.
    if (gameController.ballScript.angle < 180 && gameController.ballTransform.position.y > 0) return;
	if (gameController.ballScript.angle > 180 && gameController.ballTransform.position.y < 0) return;
    if (touchDelay > 0) return;
    if (Vector2.Distance(transform.position, gameController.ballTransform.position) > keeperBallPickupDistance) return;
	if (gameController.ballScript.height > 0.30f) return;

	// In penalties the ball keeps a third of its speed. Otherwise it loses 0.02, and a negative
	// result gets the 0.02 back, so a ball slower than 0.02 keeps its speed (0.015 → -0.005 →
	// 0.015).
	if (gameController.penalties)
	{
	  gameController.ballScript.speed = gameController.ballScript.speed / 3;
	  gameController.soundManager.PlaySound(SoundID.KEEPER_POWERSAVE);
	}
	else gameController.ballScript.speed -= 0.02f;

    if (gameController.ballScript.speed < 0) gameController.ballScript.speed += 0.02f;
    // Blocks a second deflection in this dive; the end of the dive clears it.
    touchDelay = 25;
    // In the positive-y half, a left dive (stages 11 to 14) sends the ball at 180 minus up to 22.5
    // and a right dive at 0 plus up to 22.5; in the negative-y half the offsets change sign.
    // During penalties in the positive-y half the angle is mirrored instead, to 360 minus the old
    // angle, so 250 becomes 110.
    if (transform.position.y > 0)
	{
	  if (gameController.penalties) gameController.ballScript.angle = 270 - gameController.ballScript.angle + 90; 
	  else
	  {
        if (script >= 11 && script <= 14) gameController.ballScript.angle = 180 - Random.Range(0, 22.5f);
        if (script >= 15 && script <= 18) gameController.ballScript.angle = 0 + Random.Range(0, 22.5f);
	  }
	}
	else
	{
	  if (script >= 11 && script <= 14) gameController.ballScript.angle = 180 + Random.Range(0, 22.5f);
	  if (script >= 15 && script <= 18) gameController.ballScript.angle = 0 - Random.Range(0, 22.5f);
	}
    // Folds the angle back into range; for example, 0 - 10 = -10 becomes 350.
    if (gameController.ballScript.angle > 360) gameController.ballScript.angle -= 360;
    if (gameController.ballScript.angle < 0) gameController.ballScript.angle += 360;
    gameController.ResetController();
    gameController.UpdateControllerKeeper(kID);	

  }



  void GKAIGoToDistanceShot()
  {
    // Runs only for the keeper named in keeperDistanceShot. It accelerates by 0.0012 per tick
    // toward keeperDistanceCoords, up to maxSpeed. Within 0.02 it snaps onto the point, stops and
    // faces the ball.
    if (gameController.keeperDistanceShot != kID) return;
    if (gameController.automoving > 0) return;
    float a = Vector2.Distance(transform.position, gameController.keeperDistanceCoords);
    if (a > 0.02f) 
	{
      speed += 0.0012f;
	  if (speed > maxSpeed) speed = maxSpeed;
	  direction = GetAngle(transform.position, gameController.keeperDistanceCoords);
      Move();
    }
	else 
	{
	  direction = GetAngle(transform.position, gameController.ballTransform.position);
      speed = 0;
      transform.position = gameController.keeperDistanceCoords;
	}
  }




  void GKAIGoalkick()
  {
    // Runs only while a goal kick is pending, the ball is still, no dive is running and no
    // outfield player is still leaving the free-kick area.
    if (gameController.automoving > 0) return;
    if (gameController.goalkickTID == -1) return;
    if (gameController.ballScript.speed > 0) return;


    if (divingDelay > 0) return;
	int a, b;
	for (a = 0; a < 2; a++) for (b = 0; b < 10; b++) if (gameController.playerScripts[a, b].automoveFromFreekickArea) return;

	int who;
    float[] coords = new float[2];
	// The sign of the kick's y picks the keeper (positive y gives kID 0). The staging point sits
	// 1.10 to the side of centre, on the kick's x side, on the goal line at ±7.20.
	if (gameController.goalkickCoords.y > 0)
	{
	  who = 0;
	  if (gameController.goalkickCoords.x < 0) coords[0] = -1.10f; else coords[0] = 1.10f;
	  coords[1] = 7.20f;
	}
	else
	{
	  who = 1;
      if (gameController.goalkickCoords.x < 0) coords[0] = -1.10f; else coords[0] = 1.10f;
      coords[1] = -7.20f;
	}
    if (kID != who) return;
    // State 0 accelerates toward the staging point. Within 0.03 the keeper snaps onto it, stops,
    // faces the pitch (90 at the top goal, 270 at the bottom) and starts a 100-tick wait.
    if (keeperGoalkickScript == 0)
	{
	  direction = GetAngle(transform.position, new Vector2(coords[0], coords[1]));
      speed += 0.0012f;
      if (speed > maxSpeed) speed = maxSpeed;
      Move();
      if (Vector2.Distance(transform.position, new Vector2(coords[0], coords[1])) < 0.03f) 
      {
        speed = 0;
		if (transform.position.y < 0) direction = 270;
		else direction = 90;
        transform.position = new Vector2(coords[0], coords[1]);
        keeperGoalkickScript = 1;
        keeperGoalkickScriptDelay = 100;
      }
	}
	
	// Runs in the same tick as the arrival above, so that tick already counts toward the 100.
	if (keeperGoalkickScript == 1)
    {
      keeperGoalkickScriptDelay--;
      if (keeperGoalkickScriptDelay == 0) keeperGoalkickScript = 2;
    }
	
	// State 2 runs to the ball and kicks within 0.03. Clearing goalkickTID ends this routine from
	// the next tick, and the state returns to 0 for the next goal kick.
	if (keeperGoalkickScript == 2)
	{
      direction = GetAngle(transform.position, gameController.goalkickCoords);
      speed += 0.0012f;
      if (speed > maxSpeed) speed = maxSpeed;
      Move();
      if (Vector2.Distance(transform.position, gameController.goalkickCoords) < 0.03f) 
      {
        GKKick();
        gameController.timerEnabled = true;
        gameController.ResetOffside();
        speed = 0;
        keeperGoalkickScript = 0;
        gameController.goalkickTID = -1;
	    gameController.ResetAutomoveFromFreekickArea();
      }
	}	
  }




  void GKAIPositioning()
  {
    // Skipped for distance shots, penalties, automoves, goal kicks, a ball in the net, dives, a
    // held ball and the half-time routine. Two rush rules are tried in order; if neither fires,
    // the keeper moves to a point on the line from goal centre to ball.
    if (gameController.keeperDistanceShot > -1) return;
	if (gameController.penalties) return;
    if (gameController.automoving > 0) return;
    if (gameController.goalkickTID > -1) return;
    if (gameController.ballInNetDelayer > 0) return;
    if (divingDelay > 0) return;
    if (ballInPossesDelay > 0) return;
	if (gameController.isHalftimeRoutine) return;


    float closest = 1000;
    float distance;
    bool ballOutOfPlay;
    // Beyond ±7.235 in y the ball counts as out of play for both rushes.
    if (gameController.ballTransform.position.y > 7.2349997f || gameController.ballTransform.position.y < -7.2349997f) ballOutOfPlay = true; else ballOutOfPlay = false;

    // First rush: a slow ball (under 0.02) within 2.82 of centre in x and beyond 5.04 toward this
    // keeper's goal, with no free kick or corner wait. The keeper charges only if it is strictly
    // closer to the ball than all 20 outfield players.
    if (gameController.keeperDistanceShot == -1)
    if (gameController.freekickTID == -1)
    if (gameController.ballScript.speed < 0.02f)
    if (gameController.keeperCornerWaitDelay == 0)
    if (!ballOutOfPlay)
    if (gameController.ballTransform.position.x > -2.82f)
    if (gameController.ballTransform.position.x < 2.82f)
    if (kID == 0 && gameController.ballTransform.position.y > 5.04f || kID == 1 && gameController.ballTransform.position.y < -5.04f)
	{
	  int team, player;
	  for (team = 0; team < 2; team++)
      for (player = 0; player < 10; player++)
      {
        distance = Vector2.Distance(gameController.playerTransform[team, player].position, gameController.ballTransform.position);
        if (distance < closest) closest = distance;
      }
      distance = Vector2.Distance(transform.position, gameController.ballTransform.position);
	  if (distance < closest)
      {
        speed += 0.0012f;
        if (speed > maxSpeed) speed = maxSpeed;
        direction = GetAngle(transform.position, gameController.ballTransform.position);
        Move();
		return;
	  }
    }
	
   
    // Second rush: a ball at any speed within 1.1 in x and beyond 6.48 toward the goal. The keeper
    // charges unless one of its own team's ten players is within 0.07 of the ball.
    if (gameController.keeperDistanceShot == -1)
    if (gameController.freekickTID == -1)
    if (gameController.keeperCornerWaitDelay == 0)
    if (!ballOutOfPlay)
    if (gameController.ballTransform.position.x > -1.1f)
    if (gameController.ballTransform.position.x < 1.1f)
    if (kID == 0 && gameController.ballTransform.position.y > 6.48f || kID == 1 && gameController.ballTransform.position.y < -6.48f)
	{
	  bool ownPlayerAtBall = false;
      int ownTeam = -1;
      if (kID == 0)
      {
        if (gameController.homeSide == 1) ownTeam = 0;
        if (gameController.homeSide == 2) ownTeam = 1;
      }
      else
      {
        if (gameController.homeSide == 2) ownTeam = 0;
        if (gameController.homeSide == 1) ownTeam = 1;
      }
      // With a homeSide other than 1 or 2 no team is found, and the whole positioning step stops
      // for this tick.
      if (ownTeam == -1) return;

      int player;
      for (player = 0; player < 10; player++)
      {
        if (Vector2.Distance(gameController.playerTransform[ownTeam, player].position, gameController.ballTransform.position) < 0.07f)
        {
          ownPlayerAtBall = true;
		  break;
		}
      }
      
	  if (!ownPlayerAtBall)
      {
        speed += 0.0012f;
        if (speed > maxSpeed) speed = maxSpeed;
        direction = GetAngle(transform.position, gameController.ballTransform.position);
        Move();
		return;
      }
    }
	
    if (gameController.keeperDistanceShot == kID) return; 


    // The default target is goal centre plus a fifth of the vector to the ball, in Move's angle
    // convention. For kID 0 with the ball at (0, 2.2): distance 5 and angle 90 give (0, 6.2). A
    // ball at (3, 7.2) gives angle 0 and (0.6, 7.2), later clamped to y 7.18.
    float[] target = new float[2];
    float offset;
    float angle;
    float goalY;
    if (kID == 0) goalY = 7.20f; else goalY = -7.20f;
    distance = Vector2.Distance(new Vector2(0, goalY), gameController.ballTransform.position);
    angle = GetAngle(new Vector2(0, goalY), gameController.ballTransform.position);
    offset = Mathf.Cos(Mathf.Deg2Rad * angle) * distance / 5;
    target[0] = 0 + offset;
    offset = Mathf.Sin(Mathf.Deg2Rad * angle) * distance / 5;
    target[1] = goalY - offset;
    // For a corner, or during the corner wait, the keeper stays centred on x.
    if (gameController.cornerTID > -1) target[0] = 0;
    if (gameController.keeperCornerWaitDelay > 0) target[0] = 0;
	// The y clamp to ±7.18 applies only in the ball's half; a ball at exactly y 0 leaves the
	// target unclamped.
	if (gameController.ballTransform.position.y > 0)
	if (target[1] > 7.18f) target[1] = 7.18f;
	if (gameController.ballTransform.position.y < 0)
	if (target[1] < -7.18f) target[1] = -7.18f;
    


    // Within 0.03 the keeper snaps onto the target, stops and faces the ball; otherwise it
    // accelerates toward the target.
    distance = Vector2.Distance(transform.position, new Vector2(target[0], target[1]));
    if (distance < 0.03f)
    {
      speed = 0;
      direction = GetAngle(transform.position, gameController.ballTransform.position);
      transform.position = new Vector2(target[0], target[1]); 
    }
    else
    {
      speed += 0.0012f;
      if (speed > maxSpeed) speed = maxSpeed;
      direction = GetAngle(transform.position, new Vector2(target[0], target[1]));
      Move();
    }
  }




  void GKAIKeeperPickUpBall()
  {
    // Handles catching and later releasing the ball. It is off during automoves, set pieces, a
    // ball in the net, dives and penalties.
    if (gameController.automoving > 0) return;
    if (gameController.cornerTID > -1) return;
    if (gameController.goalkickTID > -1) return;
    if (gameController.freekickTID > -1) return;
    if (gameController.ballInNetDelayer > 0) return;
    if (divingDelay > 0) return;
	if (gameController.penalties) return;

    // A catch needs a free keeper, a ball lower than 0.41, touchDelay at zero and the ball within
    // pickup reach.
    if (ballInPossesDelay == 0 && gameController.ballScript.height < 0.41f && touchDelay == 0)
    {
      if (Vector2.Distance(transform.position, gameController.ballTransform.position) > keeperBallPickupDistance) return;
      // If the keeper's own team last controlled the ball through a real player (PID above -1),
      // the keeper kicks it on at once instead of catching it.
      if (kID == 0)
      {
        if (gameController.homeSide == 1 && gameController.lastControllersTID[0] == 0 && gameController.lastControllersPID[0] > -1) { GKKick(); return; }
        if (gameController.homeSide == 2 && gameController.lastControllersTID[0] == 1 && gameController.lastControllersPID[0] > -1) { GKKick(); return; }
      }
      else
      {
        if (gameController.homeSide == 2 && gameController.lastControllersTID[0] == 0 && gameController.lastControllersPID[0] > -1) { GKKick(); return; }
        if (gameController.homeSide == 1 && gameController.lastControllersTID[0] == 1 && gameController.lastControllersPID[0] > -1) { GKKick(); return; }
      }
      // On a catch the ball stops, the holding timer starts at 100 and the match clock pauses. The
      // distance-shot, offside, flag and corner markers are cleared, and the ball is placed 0.01
      // in front of the keeper, facing the pitch.
      speed = 0;
      gameController.ballScript.speed = 0;
      ballInPossesDelay = 100;
      gameController.keeperDistanceShot = -1;
      gameController.ResetOffside();
      gameController.RefFlagging(-1, 0);
      gameController.timerEnabled = false;
      gameController.teamTakingCorner = -1;
      if (kID == 0)
    	  {
    	  direction = 90;
    	  gameController.ballTransform.position = new Vector2(transform.position.x, transform.position.y - .01f);}
      else
    	  {
    	  direction = 270;
    	  gameController.ballTransform.position = new Vector2(transform.position.x, transform.position.y + .01f);}
      gameController.SetAutomoveFromFreekickArea(3);
    }
	

    // The holding countdown waits while any outfield player is still leaving the free-kick area.
    if (ballInPossesDelay == 0) return;
	int a, b;
	for (a = 0; a < 2; a++) for (b = 0; b < 10; b++) if (gameController.playerScripts[a, b].automoveFromFreekickArea) return;
	
    ballInPossesDelay--;
    if (ballInPossesDelay > 0) return;

    // A ball within 0.055 of one of the four post positions (x ±0.66 on each goal line) is shifted
    // 0.055 toward the pitch centre before the kick. For example, (0.66, 7.20) heads at about 95.2
    // toward the origin and moves to about (0.655, 7.145).
    bool ballAtPost = false;
    if (Vector2.Distance(new Vector2(-0.66f, -7.20f), gameController.ballTransform.position) < 0.055f) ballAtPost = true;
    if (Vector2.Distance(new Vector2(0.66f, -7.20f), gameController.ballTransform.position) < 0.055f) ballAtPost = true;
    if (Vector2.Distance(new Vector2(-0.66f, 7.20f), gameController.ballTransform.position) < 0.055f) ballAtPost = true;
    if (Vector2.Distance(new Vector2(0.66f, 7.20f), gameController.ballTransform.position) < 0.055f) ballAtPost = true;
    if (ballAtPost)
    {
      float angle = 0;
	  float newX;
	  float newY;
      angle = GetAngle(gameController.ballTransform.position, Vector2.zero);
      newX = Mathf.Cos(Mathf.Deg2Rad * angle) * 0.055f;
      newX = gameController.ballTransform.position.x + newX;
      newY = Mathf.Sin(Mathf.Deg2Rad * angle) * 0.055f;
      newY = gameController.ballTransform.position.y - newY;
      gameController.ballTransform.position = new Vector2(newX, newY);
    }
    GKKick();
    gameController.timerEnabled = true;
  }




  void GKKick()
  {
    // Releases the ball away from the keeper's own goal at speed 0.055 and z speed 50. The
    // keeper's team is recorded as last controller before offside is checked. The int overload of
    // Random.Range excludes 40, so the angle lands in 70 to 109 for kID 0 or 250 to 289 for kID 1.
    gameController.ballScript.speed = 0.055f;
    gameController.ballScript.zSpeed = 50;
    gameController.ResetController();
    if (kID == 0 && gameController.homeSide == 1) gameController.lastControllersTID[0] = 0;
    if (kID == 0 && gameController.homeSide == 2) gameController.lastControllersTID[0] = 1;
    if (kID == 1 && gameController.homeSide == 1) gameController.lastControllersTID[0] = 1;
    if (kID == 1 && gameController.homeSide == 2) gameController.lastControllersTID[0] = 0;
    gameController.CheckPlayersInOffside();
    if (kID == 0) gameController.ballScript.angle = 90 + Random.Range(0, 40) - 20;
    else gameController.ballScript.angle = 270 + Random.Range(0, 40) - 20;
    // The keeper and all 20 outfield player scripts get touchDelay 25 at the release.
    touchDelay = 25;
    gameController.keeperDistanceShot = -1;
	int a, b;
	for (a = 0; a < 2; a++) for (b = 0; b < 10; b++) gameController.playerScripts[a, b].touchDelay = 25;
    gameController.ResetAutomoveFromFreekickArea();
    gameController.teamTakingCorner = -1;
  }

 


  void AutoMoving () 
  {
    // A scripted move at full maxSpeed with no acceleration, snapping onto the point within 0.03.
    // It is paused while a dive runs.
    if (!automoving) return;
    if (divingDelay > 0) return;
    if (Vector3.Distance(automovingCoords, transform.position) < 0.03f) 
    {
      transform.position = automovingCoords;
      automoving = false;
      speed = 0;
    }
    else
    { 
      direction = GetAngle(transform.position, automovingCoords);
      speed = maxSpeed;
      Move();
    }
  }




  void Move () 
  {
    // Steps speed units along direction: x grows with cos and y shrinks with sin, so 0 is +x, 90
    // is -y, 180 is -x and 270 is +y. For example, direction 90 at speed 0.02 moves y from 7.2 to
    // 7.18.
    float a = Mathf.Cos(Mathf.Deg2Rad * direction) * speed;
	float b;
	float c;
    b = transform.position.x + a;
    a = Mathf.Sin(Mathf.Deg2Rad * direction) * speed;
    c = transform.position.y - a;
    transform.position = new Vector2(b, c);
  }




  float GetAngle(Vector2 from, Vector2 to) 
  {
    // Inverse of Move: returns the direction from 0 up to 360 that Move would use to head from one
    // point to the other. Swapping Atan2's arguments and subtracting 90 gives Move's convention; a
    // target straight below gives 180 - 90 = 90.
    Vector2 v = to - from;
    float f = Mathf.Atan2(v.x, v.y) * Mathf.Rad2Deg - 90;
    if (f < 0) f += 360;
    return f;
  }




  void DivingAnimationEnabled2(bool enabled)
  {
    // true turns the SpriteRenderer component on and deactivates the Sprites object; false does
    // the reverse.
    if (enabled)
    {
	  spriteRenderer.enabled = true;
      spritesTransform.gameObject.SetActive(false);
    }
    else
    {
      spriteRenderer.enabled = false;
      spritesTransform.gameObject.SetActive(true);
    }
  }

}
