/*
 * Drives one footballer each step. Several routines pick a target point, wantedCoords: joystick
 * input for the human-controlled player, formation positioning, pressing, autopass receiving,
 * set-piece duties and dribbling around opponents. MovePlayer then steers toward that point with a
 * turn limit, acceleration, braking and an arrival slowdown. FixedUpdate runs these in a fixed
 * order, so a later writer of wantedCoords overrides an earlier one; it also kicks, passes, throws
 * in, takes corners, free kicks and penalties, and slide tackles through the shared GameController
 * and its ball script. Update only reads input, picks the animation sprite and turns the arrow.
 * Speed is a distance per fixed step, and every heading comes from GetAngle.
 */
using UnityEngine;

/// <summary>
/// Needs a child named Sprites with children spriteRenderer and arrow, plus scene objects tagged
/// SpriteManager and GameController. Awake and Start look these up by name and tag.
/// </summary>
public class Player : MonoBehaviour 
{
    private TextMesh textMesh;
    private SpriteRenderer spriteRenderer;
    private SpriteRenderer arrow;
    /// <summary>
    /// Child that holds the visible sprites. Update copies the root position into it every frame
    /// and sets a depth from y.
    /// </summary>
    private Transform spritesTransform;
    private SpriteManager spriteManager;
    private Transform arrowTransform;
    /// <summary>
    /// Taken from the GameController's object, so every Player uses the same joystick. AutoMoving
    /// on any player sets its power to 0.
    /// </summary>
    private Joystick joystick;

    /// <summary>
    /// Start reassigns this from the object tagged GameController, so any value set in the
    /// inspector is replaced.
    /// </summary>
    public GameController gameController;

    private int m_DBID;
    /// <summary>
    /// Team index. The code treats it as 0 or 1: it selects the row of playerTransform,
    /// playerScripts and Vars.teamSkill, and it decides which goal the player attacks.
    /// </summary>
    private int m_tID;
    /// <summary>
    /// Index within the team. The loops here treat each team as ten slots, 0 to 9, and skip this
    /// index when they look for teammates.
    /// </summary>
    private int m_pID;

    /// <summary>
    /// Largest change of heading, in degrees, that MovePlayer applies in one fixed step while the
    /// target lies within 113 degrees of the heading.
    /// </summary>
    public float maxTurning = 7f;
    /// <summary>
    /// Speed added per fixed step while the target is farther than 0.01. From rest it takes 15
    /// steps to reach the 0.018 cap of skill 1.
    /// </summary>
    public float maxAcceleration = 0.0012f;

    public float controlSpeedDecrease = 0.005f;

    /// <summary>
    /// Distance moved per fixed step along direction. The speed setter clamps negative values to 0,
    /// so repeated deceleration stops the player instead of reversing it.
    /// </summary>
    private float m_speed;
    /// <summary>
    /// Heading in degrees, in the same convention as GetAngle: 0 is +x, 90 is -y, 180 is -x and 270
    /// is +y.
    /// </summary>
    private float m_direction;

    /// <summary>
    /// Bearing from the player to wantedCoords. MovePlayer refreshes it every step before steering.
    /// </summary>
    private float m_angle;
    /// <summary>
    /// Point that MovePlayer steers toward. Several routines write it within the same FixedUpdate,
    /// and the last write wins.
    /// </summary>
    private Vector2 m_wantedCoords;

    private bool m_isPlayer;

    /// <summary>
    /// Destination of a scripted move. AutoMoving copies it into wantedCoords until the player is
    /// within 0.01 of it.
    /// </summary>
    private Vector3 m_automovingCoords;
    /// <summary>
    /// Adds up speed times frame time. ChangeFrames advances the run cycle each time this passes
    /// 0.004.
    /// </summary>
    private float m_frameCounter;

    /// <summary>
    /// Run-cycle step, 0 to 3. Steps 1 and 3 select the two stride sprites; steps 0 and 2 select
    /// the base sprite.
    /// </summary>
    private int m_frameInc;
    private bool m_automoving;

    /// <summary>
    /// While this is above 0, both human kicking routines refuse to touch the ball.
    /// </summary>
    private int m_touchDelay;

    /// <summary>
    /// Fixed steps left lying down after a tackle. SlideTackle sets it to 50 and FixedUpdate counts
    /// it down. While it is positive, MovePlayer does not steer and ChangeFrames shows the fall
    /// sprites.
    /// </summary>
    private int m_fallDelay;
    /// <summary>
    /// True while sliding. SlideTackle moves the player itself and ends the slide when speed
    /// reaches 0; MovePlayer does not steer in the meantime.
    /// </summary>
    private bool m_slideTackle;
    /// <summary>
    /// Radius within which a sliding player knocks down opponents and strikes the ball.
    /// </summary>
    public float tackleArea = 0.13f;
    /// <summary>
    /// While true, MovePlayer walks the player out of a set-piece zone instead of pushing it to the
    /// zone edge, and human slide tackles are refused.
    /// </summary>
    private bool m_automoveFromFreekickArea;

    private bool m_offside;

    public int DBID
    {
        get { return m_DBID; }
        set { m_DBID = value; }
    }

    public int pID
    {
        get { return m_pID; }
        set { m_pID = value; }
    }

    public int tID
    {
        get { return m_tID; }
        set { m_tID = value; }
    }

    public bool automoveFromFreekickArea
    {
        get { return m_automoveFromFreekickArea; }
        set { m_automoveFromFreekickArea = value; }
    }

    public bool offside
    {
        get { return m_offside; }
        set { m_offside = value; }
    }

    public bool slideTackle
    {
        get { return m_slideTackle; }
        set { m_slideTackle = value; }
    }

    public int fallDelay
    {
        get { return m_fallDelay; }
        set { m_fallDelay = value; }
    }

    public int touchDelay
    {
        get { return m_touchDelay; }
        set { m_touchDelay = value; }
    }

    public float frameCounter
    {
        get { return m_frameCounter; }
        set { m_frameCounter = value; }
    }

    public int frameInc 
    {
        get { return m_frameInc; }
        set { m_frameInc = value; }
    }

    public bool automoving
    {
        get { return m_automoving; }
        set { m_automoving = value; }
    }

    public Vector3 automovingCoords
    {
        get { return m_automovingCoords; }
        set { m_automovingCoords = value; }
    }

    public Vector2 wantedCoords
    {
        get { return m_wantedCoords; }
        set { m_wantedCoords = value; }
    }

    /// <summary>
    /// True for the player under human control. SetIsPlayer sets it and also shows or hides the
    /// arrow.
    /// </summary>
    public bool isPlayer
    {
        get { return m_isPlayer;}
        set 
        {            
            m_isPlayer = value;
        }
    }

    public float angle
    {
        get 
        {
            return m_angle;
        }
        set 
        {
            m_angle = value;
        }
    }

    public float direction
    {
        get 
        {
            return m_direction;
        }
        set 
        {
            m_direction = value;
        }
    }

    public float speed
    {
        get 
        {
            return m_speed;
        }
        set 
        {
            // Clamps at 0. For example, 0.0003 minus a 0.0005 deceleration stores 0, and that is
            // what ends a slide tackle.
            if(value < 0)
            {
                m_speed = 0;
            }
            else
            {
                m_speed = value;
            }           
        }
    }

    /// <summary>
    /// tID and pID must match this player's slot in the GameController arrays. The code reaches
    /// itself through playerScripts[tID, pID] and skips index pID in its teammate loops.
    /// </summary>
    public void InitPlayer(int _DBID, int _tID, int _pID)
    {
        DBID = _DBID;
        tID = _tID;
        pID = _pID;
    }
	
    /// <summary>
    /// Caches the child sprite objects and the SpriteManager. Awake runs before Start, so Start can
    /// already assign the arrow sprite.
    /// </summary>
    void Awake()
    {
        spritesTransform = transform.FindChild("Sprites");
        spriteRenderer = spritesTransform.transform.FindChild("spriteRenderer").GetComponent<SpriteRenderer>();
       
        spriteManager = GameObject.FindGameObjectWithTag("SpriteManager").GetComponent<SpriteManager>();
        arrowTransform = spritesTransform.transform.FindChild("arrow");
        arrow = spritesTransform.transform.FindChild("arrow").GetComponent<SpriteRenderer>();      
    }

	// Use this for initialization
	void Start ()
    {
        // GameController and its Joystick are looked up here, after every Awake has run.
        // SetIsPlayer and both update methods dereference gameController, so they rely on Start
        // having run.
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        joystick = gameController.GetComponent<Joystick>();

        arrow.sprite = spriteManager.arrow;

        // Gives each player a random starting phase for the run cycle: the counter in [0, 0.004]
        // and the step from 0 to 3, because the integer Random.Range excludes 4.
        frameCounter = Random.Range(0f, 0.004f);
        frameInc = Random.Range(0, 4);
    }
	
	// Update is called once per frame

	void Update () 
    {
        // Update handles only input and visuals; the simulation runs in FixedUpdate. Both stop
        // while the game is paused.
        if (Vars.isGamePaused)
        {
            return;
        }

        // For the human-controlled player, joystick input sets wantedCoords once per rendered
        // frame. MovePlayer reads it in the next FixedUpdate unless a later routine there
        // overwrites it.
        if(isPlayer)
        {
            HandleControl();
        }

        ChangeFrames();
        if(isPlayer)
        {
            RotateArrow();
        }

        // The sprites follow the root position with z = y / 100, so depth follows vertical
        // position. A player at y = -3 gets z = -0.03; one at y = 2 gets 0.02.
        spritesTransform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y / 100);        
	}

    /// <summary>
    /// One simulation step. Timers tick first. The routines that choose wantedCoords then run in
    /// rising priority, then the ball actions run, and MovePlayer finally uses whatever target
    /// remains.
    /// </summary>
    void FixedUpdate()
    {
        if (Vars.isGamePaused)
        {
            return;
        }

        // Both counters count fixed steps, not seconds, and stop at 0.
        if (disableMovementTimer > 0)
        {
            disableMovementTimer--;
        }

        if (passingDelayer > 0)
        {
            passingDelayer--;
        }

        // Scripted movement and set-piece duties write wantedCoords first. Positioning returns
        // early for set-piece takers and players with corner duties, so their targets survive it.
        AutoMoving();              
        DoFreekick();
        CornerSpecialPlayers();

        // Formation targets apply only to computer-controlled players. The human player's target
        // came from HandleControl in Update.
        if (!isPlayer)
        {
            Positioning();
        }       
             

        // PowerCalculations is called with 1 before the human kick checks and with 2 at the very
        // end of the step. What each stage does is decided inside the Joystick.
        if (isPlayer)
        {
            joystick.PowerCalculations(1);
        }       

        if(isPlayer)
        {
            // BallKickingA shoots with joystick.power once button 0 is released. BallKickingC
            // passes while button 1 is held.
            BallKickingA();
        }

        if(isPlayer)
        {
            BallKickingC();
        }
                
        // Runs for every player. A human may start a slide here, and any player already sliding
        // moves, knocks down opponents and can strike the ball.
        SlideTackle();
        if(fallDelay > 0)
        {
            fallDelay -= 1;
        }

        // Pressing and autopass run after Positioning, so their ball-chasing target replaces the
        // formation spot.
        if(isPressing)
        {
            DoPressing();
        }

        if(isReceivingAutopass)
        {
            GotoAutoPass();
        }

        // For a computer-controlled ball holder, this overrides the target again with a dribble
        // point one unit ahead.
        if(!isPlayer)
        {
            DecideAIMovementIfBallController();
        }

        // Automatic shooting and passing happen only for teams other than Vars.ownTID.
        // Computer-controlled teammates of the human never shoot or pass on their own here.
        if(!isPlayer && Vars.ownTID != tID)
        {
            AIKickBall();
        }

        if (!isPlayer && Vars.ownTID != tID)
        {
            AIPassBall();
        }

        // Steering uses the wantedCoords left by all the routines above.
        MovePlayer();

        // Penalty handling runs after MovePlayer, so the heading it sets toward the ball is the
        // one ChangeFrames and the arrow show.
        if (gameController.penalties)
        {
            PenaltyStuff();
        }


        if (isPlayer)
        {
            joystick.PowerCalculations(2);
        }
    }
    /// <summary>
    /// Only WAITING_TO_SHOOT is acted on here. penaltyProcessTime is the Time.time after which a
    /// computer-controlled taker shoots.
    /// </summary>
    public PenaltyProcess penaltyProcess;
    public float penaltyProcessTime;
    private void PenaltyStuff()
    {
        StopPlayerAtPenalty();

        if (penaltyProcess == PenaltyProcess.WAITING_TO_SHOOT)
        {

            if (isPlayer)
            {
                // Joystick bearings below 90 are raised by 360 before the clamp to [225, 315]. The
                // lower-right quarter therefore clamps to 315 and the lower-left to 225. Pointing
                // right gives 0 + 360 = 360 and becomes 315; pointing straight down gives 90 and
                // becomes 225; pointing up gives 270 and is unchanged.
                float angle = GetAngle(joystick.GetJoystickCenter(), joystick.joyTouch);
                if (angle < 90)
                {
                    angle += 360;
                }

                if (angle < 225)
                {
                    angle = 225;
                }

                if (angle > 315)
                {
                    angle = 315;
                }

                // The arrow shows the clamped aim. RotateArrow does nothing during penalties, so
                // this rotation is kept.
                arrowTransform.eulerAngles = new Vector3(0f, 0f, -angle);

                if (joystick.GetButton(0))
                {
                    gameController.DoPenalty(angle);
                }
            }
            else
            {
                if (Time.time > penaltyProcessTime)
                {
                    // The integer Random.Range gives 245 to 294 degrees. That is a spread around
                    // 270 (+y), from 25 degrees toward -x to 24 degrees toward +x.
                    gameController.DoPenalty(Random.Range(245, 295));
                }
            }
        }
    }

    /// <summary>
    /// Turns the player to face the ball unless a scripted move is under way. During a scripted
    /// move, MovePlayer makes the player face its destination instead.
    /// </summary>
    private void StopPlayerAtPenalty()
    {
        if (automoving)
        {
            return;
        }

        direction = GetAngle(transform.position, gameController.ballTransform.position);
    }

    /// <summary>
    /// For the computer-controlled ball holder. It heads for the centre of the opponent goal line,
    /// bends around nearby opponents, and then sets wantedCoords one unit along the chosen heading.
    /// An opponent counts only if it is within 1 unit and within 45 degrees either side of the
    /// current heading.
    /// </summary>
    private void DecideAIMovementIfBallController()
    {
        if (gameController.currentControllerTID != tID)
        {
            return;
        }

        if(gameController.currentControllerPID != pID)
        {
            return;
        }

        // If homeSide is neither 1 nor 2, opponentGoalY stays 0 and the player heads for the
        // centre spot.
        int opponentTID = 0;
        float opponentGoalY = 0;

        if (tID == 0)
        {
            opponentTID = 1;
        }
        else
        {
            opponentTID = 0;
        }

        // Goal mapping used throughout: team 0 attacks -y when homeSide is 1 and +y when homeSide
        // is 2; team 1 does the reverse.
        if (tID == 0 && gameController.homeSide == 1)
        {
            opponentGoalY = -7.2f;
        }

        if (tID == 1 && gameController.homeSide == 1)
        {
            opponentGoalY = 7.2f;
        }

        if (tID == 0 && gameController.homeSide == 2)
        {
            opponentGoalY = 7.2f;
        }

        if (tID == 1 && gameController.homeSide == 2)
        {
            opponentGoalY = -7.2f;
        }

        float dir1 = GetAngle(transform.position, new Vector2(0, opponentGoalY));

        bool changed = false;
        float awayDir = 0f;
        for(int i = 0; i < 10; i++)
        {
            if(Vector2.Distance(transform.position, gameController.playerTransform[opponentTID, i].position) > 1)
            {
                continue;
            }

            float dir2 = GetAngle(transform.position, gameController.playerTransform[opponentTID, i].position);

            // Rotates the opponent's bearing so that the current heading lands on 180; a result
            // from 135 to 225 means the opponent is within 45 degrees of the heading. Example:
            // heading 270 and opponent at 300 give 180 - 270 = -90, then 300 - 90 = 210, which is
            // inside the cone.
            float deltaDir = 180 - dir1;
            float dir3 = dir2 + deltaDir;
            
            if(dir3 >= 360)
            {
                dir3 -= 360;
            }

            if (dir3 < 0)
            {
                dir3 += 360;
            }           

            if(dir3 < 135 || dir3 > 225)
            {
                continue;
            }

            // The first blocking opponent fixes the dodge side, and later opponents reuse it: dir3
            // above 180 picks -90, otherwise +90. Example: dir3 210 with the opponent at 300 gives
            // a new heading of 300 - 90 = 210.
            if(!changed)
            {
                if(dir3 > 180)
                {
                    awayDir = -90;
                }
                else
                {
                    awayDir = 90;
                }
                changed = true;
                
            }                     

            // The new heading is 90 degrees off the opponent's bearing. The cone test for the
            // remaining opponents uses it, so several blockers can turn the heading further.
            dir1 = dir2 + awayDir;

            
            if(dir1 >= 360)
            {
                dir1 -= 360;
            }

            if (dir1 < 0)
            {
                dir1 += 360;
            }  
        }


        // Same projection as Move: x adds the cosine and y subtracts the sine, so the target lies
        // one unit along dir1.
        float targetPointX = Mathf.Cos(Mathf.Deg2Rad * dir1) * 1f;
        targetPointX = transform.position.x + targetPointX;

        float targetPointY = Mathf.Sin(Mathf.Deg2Rad * dir1) * 1f;
        targetPointY = transform.position.y - targetPointY;

        wantedCoords = new Vector2(targetPointX, targetPointY);
    }

    /// <summary>
    /// Shot by the computer-controlled ball holder once the ball is within 3 units of the centre of
    /// the opponent goal line. There is no shot during penalties.
    /// </summary>
    private void AIKickBall()
    {
        if (gameController.currentControllerTID != tID)
        {
            return;
        }

        if (gameController.currentControllerPID != pID)
        {
            return;
        }

        if (gameController.penalties)
        {
            return;
        }

        float opponentGoalY = 0;

        if (tID == 0 && gameController.homeSide == 1)
        {
            opponentGoalY = -7.2f;
        }

        if (tID == 1 && gameController.homeSide == 1)
        {
            opponentGoalY = 7.2f;
        }

        if (tID == 0 && gameController.homeSide == 2)
        {
            opponentGoalY = 7.2f;
        }

        if (tID == 1 && gameController.homeSide == 2)
        {
            opponentGoalY = -7.2f;
        }

        if(Vector2.Distance(gameController.ballTransform.position, new Vector2(0, opponentGoalY)) < 3)
        {
            // Aims at x = ±0.56 on the ball's side, plus up to 0.2 of noise. For example, a ball
            // at x = 1 gives a target x in [0.36, 0.76].
            float targetPointX = 0f;

            if(gameController.ballTransform.position.x > 0)
            {
                targetPointX = 0.56f;
            }
            else
            {
                targetPointX = -0.56f;
            }

            targetPointX += Random.Range(-0.2f, 0.2f);

            bool targetModified = false;

            // If the defending keeper stands more than 0.5 off centre, the aim switches to a
            // random point in the opposite half, [-0.56, 0] or [0, 0.56], and targetModified is
            // passed to the kick. Keeper index 0 is read for the goal at positive y, and index 1
            // for the goal at negative y.
            if (opponentGoalY > 0)
            {
                if (gameController.keeperTransform[0].position.x > 0.5f)
                {
                    targetPointX = Random.Range(-0.56f, 0);
                    targetModified = true;
                }

                if (gameController.keeperTransform[0].position.x < -0.5f)
                {
                    targetPointX = Random.Range(0, 0.56f);
                    targetModified = true;
                }
            }
            else
            {
                if (gameController.keeperTransform[1].position.x > 0.5f)
                {
                    targetPointX = Random.Range(-0.56f, 0);
                    targetModified = true;
                }

                if (gameController.keeperTransform[1].position.x < -0.5f)
                {
                    targetPointX = Random.Range(0, 0.56f);
                    targetModified = true;
                }
            }

            float dir = GetAngle(gameController.ballTransform.position, new Vector2(targetPointX, opponentGoalY));
            gameController.ballScript.DoLeftKick(1f, dir, targetModified);

            // Bookkeeping shared by every kicking routine: the kicker becomes the controller, the
            // disabled player is cleared, the keeper reacts, set-piece state is reset, and the
            // offside and distance-shot checks run.
            gameController.AddTouchDelay();
            gameController.UpdateController(tID, pID);
            gameController.disabledPID = -1;
            gameController.disabledTID = -1;

            gameController.AddKeeperReaction();

            gameController.DisableFreekickTaker(tID, pID);
            gameController.ResetFreekickAndCorner();
            gameController.CheckPlayersInOffside();

            gameController.keeperDistanceShot = -1;
            gameController.CheckIfDistanceShoot();
        }
    }

    /// <summary>
    /// For a computer-controlled ball holder under pressure. When an opponent is within 0.5, the
    /// holder either passes with DoAutoPass or kicks toward the opponent goal, and it returns after
    /// the first such opponent. The method is skipped near the opponent keeper area, during
    /// penalties and while passingDelayer counts down.
    /// </summary>
    private void AIPassBall()
    {
        if (passingDelayer > 0)
        {
            return;
        }

        if (gameController.currentControllerTID != tID)
        {
            return;
        }

        if (gameController.currentControllerPID != pID)
        {
            return;
        }

        if (gameController.ballScript.isBallAtOpponetsKeeperArea(tID))
        {
            return;
        }

        if (gameController.penalties)
        {
            return;
        }

        int opponentTID = 0;
        if (tID == 0)
        {
            opponentTID = 1;
        }
        else
        {
            opponentTID = 0;
        }

        for(int i = 0; i < 10; i++)
        {
            if(Vector2.Distance(transform.position, gameController.playerTransform[opponentTID, i].position) > 0.5f)
            {
                continue;
            }
            
            // Uses y = ±6.4, inside the goal line at ±7.2, as the reference point passed to
            // CheckIfPassOrCross.
            float opponentGoalY = 0;

            if (tID == 0 && gameController.homeSide == 1)
            {
                opponentGoalY = -6.4f;
            }

            if (tID == 0 && gameController.homeSide == 2)
            {
                opponentGoalY = 6.4f;
            }

            if (tID == 1 && gameController.homeSide == 1)
            {
                opponentGoalY = 6.4f;
            }

            if (tID == 1 && gameController.homeSide == 2)
            {
                opponentGoalY = -6.4f;
            }

            // When this returns true, the player passes, but only if isTherePossiblePassReceiver
            // finds a teammate ahead. Otherwise the method returns without touching the ball.
            bool longPass = gameController.CheckIfPassOrCross(position, tID, direction, GetAngle(transform.position, new Vector2(0, opponentGoalY)));

            if(longPass)
            {
                if (!isTherePossiblePassReceiver())
                {
                    return;
                }

                gameController.ballScript.DoAutoPass(tID, pID, direction);
            }
            else
            {
                // Otherwise the player makes a power-150 kick toward a point within 0.2 of (0,
                // ±6.4), with an extra integer spread of -20 to 19 degrees.
                opponentGoalY += Random.Range(-0.2f, 0.2f);
                float targetX = Random.Range(-0.2f, 0.2f);

                float dir = GetAngle(transform.position, new Vector2(targetX, opponentGoalY));
                dir += Random.Range(-20, 20);
                gameController.ballScript.DoLeftKick(150f, dir, false);
            }
            // Unlike AIKickBall, which calls AddTouchDelay, this sets touchDelay 25 directly on
            // the slot [tID, pID].
            gameController.playerScripts[tID, pID].touchDelay = 25;
            gameController.UpdateController(tID, pID);
            gameController.disabledPID = -1;
            gameController.disabledTID = -1;

            gameController.AddKeeperReaction();
            gameController.DisableFreekickTaker(tID, pID);
            gameController.ResetFreekickAndCorner();
            gameController.CheckPlayersInOffside();

            gameController.keeperDistanceShot = -1;
            gameController.CheckIfDistanceShoot();

            return;
        }
    }

    /// <summary>
    /// True if any teammate other than this player is within 4 units and within 67.5 degrees either
    /// side of the current heading, using the same rotate-to-180 test. Example: heading 0 and a
    /// teammate at bearing 60 give 60 + 180 = 240, which lies inside [112.5, 247.5].
    /// </summary>
    private bool isTherePossiblePassReceiver()
    {
        for(int i = 0; i < 10; i++)
        {
            if(i == pID)
            {
                continue;
            }

            if(Vector2.Distance(transform.position, gameController.playerTransform[tID, i].position) > 4)
            {
                continue;
            }

            float targetDir = GetAngle(transform.position, gameController.playerTransform[tID, i].position);

            float deltaDir = 180 - direction;
            float finalDir = targetDir + deltaDir;

            if (finalDir >= 360)
            {
                finalDir -= 360;
            }

            if (finalDir < 0)
            {
                finalDir += 360;
            }

            if(finalDir < 180-67.5f || finalDir > 180+67.5f)
            {
                continue;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Chases the ball while isPressing is set. During scripted moves, before startPressingTimer
    /// and while movement is disabled, it returns without cancelling.
    /// </summary>
    private void DoPressing()
    {
        bool cancelPressing = false;

        if(gameController.automoving > 0)
        {
            return;
        }

        if (startPressingTimer > Time.time)
        {
            return;
        }

        if(disableMovementTimer > 0)
        {
            return;
        }

        // Any of these ends pressing by clearing isPressing: receiving an autopass, a set piece,
        // the keeper holding the ball, the player's own team in control, or a previous target more
        // than 2 away while a teammate is nearer the ball.
        if(isReceivingAutopass)
        {
            cancelPressing = true;
        }

        if(gameController.IsThrowInCornerFreekick())
        {
            cancelPressing = true;
        }

        if(gameController.IsKeeperBallInPossesDelay())
        {
            cancelPressing = true;
        }

        if(gameController.currentControllerTID == tID)
        {
            cancelPressing = true;
        }

        // wantedCoords here is still the target from an earlier step; it is replaced by the ball
        // position below.
        if(Vector2.Distance(wantedCoords, transform.position) > 2f && !IsPlayerNearestAtBall())
        {
            cancelPressing = true;
        }


        if(cancelPressing)
        {
            isPressing = false;
            return;
        }

        wantedCoords = gameController.ballTransform.position;

        // A loose ball (controller TID -1) is only chased, never tackled for.
        if(gameController.currentControllerTID == -1)
        {
            return;
        }

        // The integer Random.Range excludes the maximum, so at skill 1 the draw is 0 to 499.
        // Within 0.3 of the ball, a tackle then starts with chance 10/500 = 2% per step; skill 5
        // gives 10/300, about 3.3%.
        int randomChance = Random.Range(0, GetTackleProbability());

        if(gameController.currentControllerTID > -1 && randomChance < 10 && Vector2.Distance(transform.position, wantedCoords) < 0.3f)
        {
            StartSlideTackle();
        }
    }

    /// <summary>
    /// Compares against teammates only. A tie in distance still counts as nearest because the test
    /// uses strictly less than.
    /// </summary>
    private bool IsPlayerNearestAtBall()
    {
        float distance = Vector2.Distance(transform.position, gameController.ballTransform.position);

        for(int i = 0; i < 10; i++)
        {
            if(i == pID)
            {
                continue;
            }

            if(Vector2.Distance(gameController.playerTransform[tID, i].position, gameController.ballTransform.position) < distance)
            {
                return false;
            }

        }

        return true;
    }

    /// <summary>
    /// Upper bound of the tackle draw in DoPressing. Higher team skill gives a smaller bound and
    /// therefore more frequent tackles; a skill outside 1 to 5 falls back to 500.
    /// </summary>
    public int GetTackleProbability()
    {
        if(Vars.teamSkill[tID] == 1)
        {
            return 500;
        }
        if (Vars.teamSkill[tID] == 2)
        {
            return 450;
        }
        if (Vars.teamSkill[tID] == 3)
        {
            return 400;
        }
        if (Vars.teamSkill[tID] == 4)
        {
            return 350;
        }
        if (Vars.teamSkill[tID] == 5)
        {
            return 300;
        }

        return 500;
    }

    /// <summary>
    /// The autopass receiver runs to the ball, except during scripted moves, set pieces and keeper
    /// possession. HandleControl and Positioning return early and DoPressing cancels while
    /// isReceivingAutopass is set, so they do not replace this target.
    /// </summary>
    private void GotoAutoPass()
    {
        if (gameController.automoving > 0)
        {
            return;
        }

        if (gameController.IsThrowInCornerFreekick())
        {
            return;
        }

        if (gameController.IsKeeperBallInPossesDelay())
        {
            return;
        }

        wantedCoords = gameController.ballTransform.position;
    }

    /// <summary>
    /// While true, GotoAutoPass sends the player to the ball each step.
    /// </summary>
    public bool isReceivingAutopass = false;

    /// <summary>
    /// While true, ChangeFrames shows the throw-in sprites, which take precedence over running,
    /// sliding and falling.
    /// </summary>
    private bool throwInAnim = false;

    /// <summary>
    /// Time.time at which a computer taker plays the set piece, 3 or 4 seconds after reaching the
    /// spot.
    /// </summary>
    public float freekickTime = 0;

    /// <summary>
    /// Second index into spriteManager.plrSprites.
    /// </summary>
    public byte skinHairID;

    public bool isPressing;
    /// <summary>
    /// Fixed steps during which AIPassBall does nothing. FixedUpdate counts it down.
    /// </summary>
    public int passingDelayer;

    /// <summary>
    /// Fixed steps during which HandleControl, Positioning and DoPressing do nothing. FixedUpdate
    /// counts it down.
    /// </summary>
    public int disableMovementTimer;
    /// <summary>
    /// Time.time before which DoPressing waits.
    /// </summary>
    public float startPressingTimer;

    /// <summary>
    /// Marks this player as the taker of the current throw-in, corner or free kick. DoFreekick
    /// walks the player to the spot, and the flag is cleared when the ball is played.
    /// </summary>
    public bool AIGotoFreekickPos;
    /// <summary>
    /// Set when the taker reaches the spot, so the arrival block in DoFreekick runs once while the
    /// flag stays true.
    /// </summary>
    public bool AIWaitingOnFreekickPos;

    /// <summary>
    /// Sends the player to the centre spot during a corner. Positioning leaves such players alone.
    /// </summary>
    public bool hangDuringCorner;
    /// <summary>
    /// Value 1 stands at x = -0.66 and value 2 at x = 0.66 on the goal line the corner-taking team
    /// attacks, facing the ball. Players of the corner-taking team with a nonzero value go to the
    /// centre spot instead.
    /// </summary>
    public int defPlayerDuringCorner = 0; // 0 = ne, 1 = left, 2 = right

    public bool trySlideTackle;
    public int strength;
    public int stamina;

    /// <summary>
    /// Set-piece taker routine. The player walks to the throw-in, corner or free-kick spot, snaps
    /// onto it and faces a default direction; then the human aims or the computer picks a target,
    /// and finally the ball is played and set-piece state is cleared. If several set pieces are
    /// marked at once, free kick beats corner and corner beats throw-in, because the later
    /// assignment overwrites.
    /// </summary>
    private void DoFreekick()
    {
        if(!AIGotoFreekickPos)
        {
            return;
        }

        if(AIGotoFreekickPos && gameController.throwInTID > -1)
        {
            wantedCoords = gameController.throwInCoords;
        }

        if (AIGotoFreekickPos && gameController.cornerTID > -1)
        {
            wantedCoords = gameController.cornerCoords;
        }

        if (AIGotoFreekickPos && gameController.freekickTID > -1)
        {
            wantedCoords = gameController.freekickCoords;
        }

        // On arrival within 0.02, the taker snaps exactly onto the spot and stops. A computer
        // taker gets 3 or 4 whole seconds (integer Random.Range) before it plays.
        if (Vector2.Distance(transform.position, wantedCoords) < 0.02f && !AIWaitingOnFreekickPos)
        {
            AIWaitingOnFreekickPos = true;
            transform.position = wantedCoords;
            freekickTime = Time.time + Random.Range(3, 5);
            speed = 0f;

            if (gameController.cornerTID > -1)
            {
                direction = GetPlayerDirectionInCorner();               
            }
            else
            {
                direction = GetAngle(transform.position, new Vector2(0, GetYAxisToOpponentGoal()));
            }

            if(gameController.throwInTID > -1)
            {
                throwInAnim = true;
                // Throw-ins raise the ball to height 0.27 and switch on the throw-in sprites.
                gameController.ballScript.height = 0.27f;
            }

           

        }
        
        // Nothing more happens until the taker stands on the spot.
        if(Vector2.Distance(transform.position, wantedCoords) > 0.02f)
        {
            return;
        }

        if(gameController.throwInTID > -1 && AIWaitingOnFreekickPos)
        {
            if (isPlayer)
            {
                // An idle stick aims at the opponent goal. Otherwise the stick's offset from its
                // centre, added to the player position, gives the aim point; for throw-ins that
                // bearing is then passed through ForceThrowinAngleToField.
                if(Vector2.Distance(joystick.joyTouch, joystick.GetJoystickCenter()) == 0f)
                {
                    direction = GetAngle(transform.position, new Vector2(0, GetYAxisToOpponentGoal()));
                }
                else
                {
                    Vector2 direc = joystick.joyTouch - joystick.GetJoystickCenter() + new Vector2(transform.position.x, transform.position.y);
                    direction = GetAngle(transform.position, direc);
                    direction = gameController.ballScript.ForceThrowinAngleToField(direction);
                }
            }
            else
            {
                // Computer throw-ins face the nearest teammate.
                float[] dirpow = GetDirToClosestPlayerInThrowin();
                direction = dirpow[0];
            }
        }

        if (gameController.freekickTID > -1 && AIWaitingOnFreekickPos)
        {
            if (isPlayer)
            {
                if (Vector2.Distance(joystick.joyTouch, joystick.GetJoystickCenter()) == 0f)
                {
                    direction = GetAngle(transform.position, new Vector2(0, GetYAxisToOpponentGoal()));
                }
                else
                {
                    Vector2 direc = joystick.joyTouch - joystick.GetJoystickCenter() + new Vector2(transform.position.x, transform.position.y);
                    direction = GetAngle(transform.position, direc);
                }
            }
          
        }

        // && binds tighter than ||. The test therefore reads: a waiting computer taker whose delay
        // has passed, or a human taker with nonzero joystick power and button 0 not held.
        if (AIWaitingOnFreekickPos && Time.time > freekickTime && !isPlayer || (isPlayer && joystick.power > 0 && !joystick.GetButton(0)))
        {
           

            AIGotoFreekickPos = false;
            throwInAnim = false;
            if (gameController.throwInTID > -1)
            {
                if(isPlayer)
                {
                    if (Vector2.Distance(joystick.joyTouch, joystick.GetJoystickCenter()) == 0f)
                    {
                        direction = GetAngle(transform.position, new Vector2(0, GetYAxisToOpponentGoal()));
                    }
                    else
                    {
                        Vector2 direc = joystick.joyTouch - joystick.GetJoystickCenter() + new Vector2(transform.position.x, transform.position.y);
                        direction = GetAngle(transform.position, direc);
                        direction = gameController.ballScript.ForceThrowinAngleToField(direction);
                    }
                    // Human throw-in strength is joystick.power divided by 15. The computer's
                    // DoThrowin gets the distance to its receiver instead.
                    float thePower = joystick.power / 15f;
                    gameController.ballScript.DoThrowinByPower(thePower, direction);                    
                }
                else
                {
                    float[] dirPow = GetDirToClosestPlayerInThrowin();
                    gameController.ballScript.DoThrowin(dirPow[1], dirPow[0]);
                }
                gameController.AddTouchDelay();
                gameController.UpdateController(tID, pID);
                gameController.disabledPID = -1;
                gameController.disabledTID = -1;
                gameController.AddKeeperReaction();

                gameController.DisableFreekickTaker(tID, pID);
                gameController.ResetFreekickAndCorner();
                gameController.keeperDistanceShot = -1;
                gameController.CheckIfDistanceShoot();


                gameController.isPlayerOrderedToFreekick = false;
            }

            if(gameController.cornerTID > -1 || gameController.freekickTID > -1)
            {
                if (gameController.cornerTID > -1)
                {
                    gameController.ballScript.DoCornerKick();
                }
                else
                {
                    // Free kicks by players in position G or D are power-150 kicks with ±20
                    // degrees of noise; players in other positions pass with DoAutoPass.
                    if (position == Position.G || position == Position.D)
                    {
                        gameController.ballScript.DoLeftKick(150f, direction + Random.Range(-20f, 20f), false);
                    }
                    else
                    {
                        gameController.ballScript.DoAutoPass(tID, pID, direction);
                    }
                }

                gameController.AddTouchDelay();
                gameController.UpdateController(tID, pID);
                gameController.disabledPID = -1;
                gameController.disabledTID = -1;
                gameController.AddKeeperReaction();

                gameController.DisableFreekickTaker(tID, pID);
                // cornerTID is read before ResetFreekickAndCorner runs, so corners skip the
                // offside check.
                if (gameController.cornerTID == -1)
                {
                    gameController.CheckPlayersInOffside();
                }
                gameController.ResetFreekickAndCorner();
                gameController.keeperDistanceShot = -1;
                gameController.CheckIfDistanceShoot();

                gameController.isPlayerOrderedToFreekick = false;
                gameController.ResetHangersAndPostPlayers();
            }
        }
    }

    /// <summary>
    /// Returns the y of the goal line this team attacks, 7.2 or -7.2 depending on tID and homeSide,
    /// and 0 for any other homeSide.
    /// </summary>
    private float GetYAxisToOpponentGoal()
    {
        float nY = 0;

        if (tID == 0 && gameController.homeSide == 1)
        {
            nY = -7.2f;
        }

        if (tID == 0 && gameController.homeSide == 2)
        {
            nY = 7.2f;
        }

        if (tID == 1 && gameController.homeSide == 1)
        {
            nY = 7.2f;
        }

        if (tID == 1 && gameController.homeSide == 2)
        {
            nY = -7.2f;
        }

        return nY;
    }

    /// <summary>
    /// Heading for a corner taker by quadrant: 10 degrees off the x axis, pointing toward x = 0 and
    /// toward y = 0. At (3, 7) it returns 170; the cosine is negative and the sine positive, so
    /// Move goes toward -x and slightly down.
    /// </summary>
    private float GetPlayerDirectionInCorner()
    {
        float dir = 0;
       
        if (transform.position.x > 0)
        {
            if (transform.position.y > 0)
            {
                dir = 170;
            }
            else
            {
                dir = 190;
            }                                     
        }
        else
        {
            if (transform.position.y > 0)
            {
                dir = 10;
            }
            else
            {
                dir = 350;
            }
        }

        return dir;
    }

    /// <summary>
    /// Returns {bearing, distance} to the nearest teammate. It scans from 9 down to 0 with a strict
    /// less-than, so on a tie the higher index wins. The local pID hides the field, which is why
    /// the self test uses this.pID.
    /// </summary>
    private float[] GetDirToClosestPlayerInThrowin()
    {
        float minDist = 9999f;
        int pID = 0;

        for(int i = 9; i > -1; i--)
        {
            if(i == this.pID)
            {
                continue;
            }

            float dist = Vector2.Distance(transform.position, gameController.playerTransform[tID, i].position);

            if(Vector2.Distance(transform.position, gameController.playerTransform[tID, i].position) < minDist)
            {
                minDist = dist;
                pID = i;
            }
        }

        float[] values = new float[2];

        values[0] = GetAngle(transform.position, gameController.playerTransform[tID, pID].position);
        values[1] = minDist;

        return values;
    }

    /// <summary>
    /// Corner roles. Hangers go to the centre spot. On the defending team, role 1 or 2 stands on a
    /// post of the goal under attack, snapping there and facing the ball once within 0.02. On the
    /// corner-taking team, any role sends the player to the centre spot.
    /// </summary>
    private void CornerSpecialPlayers()
    {
        if(!hangDuringCorner && defPlayerDuringCorner == 0)
        {
            return;
        }

        if(hangDuringCorner)
        {
            wantedCoords = new Vector3(0, 0);
        }

        // Same goal mapping as GetYAxisToOpponentGoal, but for cornerTID, giving the goal the
        // corner-taking team attacks. With no corner (cornerTID -1) it stays 0.
        float attackingTeamGoalY = 0;
        if (gameController.cornerTID == 0 && gameController.homeSide == 1)
        {
            attackingTeamGoalY = -7.2f;
        }

        if (gameController.cornerTID == 0 && gameController.homeSide == 2)
        {
            attackingTeamGoalY = 7.2f;
        }

        if (gameController.cornerTID == 1 && gameController.homeSide == 1)
        {
            attackingTeamGoalY = 7.2f;
        }

        if (gameController.cornerTID == 1 && gameController.homeSide == 2)
        {
            attackingTeamGoalY = -7.2f;
        }

        if(tID != gameController.cornerTID)
        {

            if(defPlayerDuringCorner == 1)
            {
                wantedCoords = new Vector2(-0.66f, attackingTeamGoalY);

                if(Vector2.Distance(transform.position, wantedCoords) < 0.02f)
                {
                    direction = GetAngle(transform.position, gameController.ballTransform.position);
                    transform.position = wantedCoords;
                }
            }

            if(defPlayerDuringCorner == 2)
            {
                wantedCoords = new Vector2(0.66f, attackingTeamGoalY);

                if (Vector2.Distance(transform.position, wantedCoords) < 0.02f)
                {
                    direction = GetAngle(transform.position, gameController.ballTransform.position);
                    transform.position = wantedCoords;
                }
            }

        }
        else
        {
            if(defPlayerDuringCorner > 0)
            {
                wantedCoords = new Vector2(0, 0);
            }
        }
    }

    /// <summary>
    /// Picks a sprite index from the player's state and one of eight 45-degree heading sectors,
    /// centred on 0, 45, ..., 315. Running base frames per sector are 0, 18, 6, 21, 3, 15, 9, 12;
    /// slide frames are 32 to 39, fall frames 40 to 47, and throw-in frames 24 to 31, which
    /// override the rest. Sliding while down leaves index 0.
    /// </summary>
    private void ChangeFrames()
    {
        int frameToChange = 0;
        
        if(!slideTackle && fallDelay == 0)
        {
            // Run-cycle timing scales with speed. At 0.018 and a 1/60 s frame, the counter gains
            // 0.0003 per frame and passes 0.004 on about the 14th frame.
            frameCounter += speed * Time.deltaTime;

            if (frameCounter > 0.004f)
            {
                frameInc++;
                frameCounter = 0;

                if (frameInc == 4)
                {
                    frameInc = 0;
                }
            }

            // Standing still shows the base frame of the sector.
            if (speed == 0)
            {
                frameInc = 0;
            }

            if (direction < 22.5f || direction >= 337.5f)
            {
                frameToChange = 0;
            }

            if (direction >= 22.5f && direction < 67.5f)
            {
                frameToChange = 18;
            }

            if (direction >= 67.5f && direction < 112.5f)
            {
                frameToChange = 6;
            }

            if (direction >= 112.5f && direction < 157.5f)
            {
                frameToChange = 21;
            }

            if (direction >= 157.5f && direction < 202.5f)
            {
                frameToChange = 3;
            }

            if (direction >= 202.5f && direction < 247.5f)
            {
                frameToChange = 15;
            }

            if (direction >= 247.5f && direction < 292.5f)
            {
                frameToChange = 9;
            }

            if (direction >= 292.5f && direction < 337.5f)
            {
                frameToChange = 12;
            }


            // Over frameInc 0, 1, 2, 3 the cycle is base, base+1, base, base+2. For example,
            // running at heading 100 shows 6, 7, 6, 8.
            if (frameInc == 1)
            {
                frameToChange += 1;
            }

            if (frameInc == 3)
            {
                frameToChange += 2;
            }
        }
        

        if(slideTackle && fallDelay == 0)
        {
            if (direction < 22.5f || direction >= 337.5f)
            {
                frameToChange = 34;
            }

            if (direction >= 22.5f && direction < 67.5f)
            {
                frameToChange = 37;
            }

            if (direction >= 67.5f && direction < 112.5f)
            {
                frameToChange = 32;
            }

            if (direction >= 112.5f && direction < 157.5f)
            {
                frameToChange = 36;
            }

            if (direction >= 157.5f && direction < 202.5f)
            {
                frameToChange = 35;
            }

            if (direction >= 202.5f && direction < 247.5f)
            {
                frameToChange = 38;
            }

            if (direction >= 247.5f && direction < 292.5f)
            {
                frameToChange = 33;
            }

            if (direction >= 292.5f && direction < 337.5f)
            {
                frameToChange = 39;
            }
        }

        if(!slideTackle && fallDelay > 0)
        {
            if (direction < 22.5f || direction >= 337.5f)
            {
                frameToChange = 40;
            }

            if (direction >= 22.5f && direction < 67.5f)
            {
                frameToChange = 46;
            }

            if (direction >= 67.5f && direction < 112.5f)
            {
                frameToChange = 42;
            }

            if (direction >= 112.5f && direction < 157.5f)
            {
                frameToChange = 47;
            }

            if (direction >= 157.5f && direction < 202.5f)
            {
                frameToChange = 41;
            }

            if (direction >= 202.5f && direction < 247.5f)
            {
                frameToChange = 45;
            }

            if (direction >= 247.5f && direction < 292.5f)
            {
                frameToChange = 43;
            }

            if (direction >= 292.5f && direction < 337.5f)
            {
                frameToChange = 44;
            }
        }

        if(throwInAnim)
        {

            if (direction < 22.5f || direction >= 337.5f)
            {
                frameToChange = 30;
            }

            if (direction >= 22.5f && direction < 67.5f)
            {
                frameToChange = 29;
            }

            if (direction >= 67.5f && direction < 112.5f)
            {
                frameToChange = 24;
            }

            if (direction >= 112.5f && direction < 157.5f)
            {
                frameToChange = 28;
            }

            if (direction >= 157.5f && direction < 202.5f)
            {
                frameToChange = 31;
            }

            if (direction >= 202.5f && direction < 247.5f)
            {
                frameToChange = 27;
            }

            if (direction >= 247.5f && direction < 292.5f)
            {
                frameToChange = 25;
            }

            if (direction >= 292.5f && direction < 337.5f)
            {
                frameToChange = 26;
            }
        }

        // plrSprites is indexed by team, skinHairID and this frame index, so each entry needs at
        // least 48 frames.
        spriteRenderer.sprite = spriteManager.plrSprites[tID, skinHairID, frameToChange];
    }

    /// <summary>
    /// Gives or removes human control. It also moves gameController.nextPossibleSwitchTime 0.5 s
    /// ahead and shows the arrow only on the controlled player.
    /// </summary>
    public void SetIsPlayer(bool _enabled)
    {
        gameController.nextPossibleSwitchTime = Time.time + 0.5f;
        isPlayer = _enabled;
        arrow.enabled = _enabled;
    }

    /// <summary>
    /// Points the arrow along the heading. The z rotation is negated because headings grow
    /// clockwise on screen (90 is -y), while Unity's z rotation grows counterclockwise.
    /// </summary>
    private void RotateArrow()
    {
        if(gameController.penalties)
        {
            return;
        }

        arrowTransform.eulerAngles = new Vector3(0f, 0f, -direction);
    }

    /// <summary>
    /// Scripted move to automovingCoords. It sets the target each step; within 0.01 it snaps onto
    /// the spot, stops, turns toward the centre spot (0, 0) and ends. joystick.power is set to 0 on
    /// every step of the move, and that joystick is shared through the GameController.
    /// </summary>
    private void AutoMoving()
    {
        if(!automoving)
        {
            return;
        }

        joystick.power = 0;

        if(Vector3.Distance(automovingCoords, transform.position) < 0.01f)
        {
            transform.position = automovingCoords;
            wantedCoords = transform.position;
            automoving = false;
            speed = 0;
            direction = GetAngle(transform.position, Vector2.zero);
        }
        else
        {
            wantedCoords = automovingCoords;
        }


    }

    private void SlideTackle()
    {
       

        // A human may start a slide only in open play: no scripted move, set piece, penalty or
        // keeper possession. The player must also not be sliding or down already, not be leaving a
        // set-piece zone, be holding button 2, and be past the shared 0.5 s cooldown in
        // disableHumanPlayerSlideTimer.
        if(isPlayer && gameController.automoving == 0 && gameController.goalkickTID == -1 && gameController.throwInTID == -1 && gameController.cornerTID == -1 && gameController.freekickTID == -1 && !gameController.penalties && Time.time > gameController.disableHumanPlayerSlideTimer && !slideTackle && fallDelay == 0 && joystick.GetButton(2) && !automoveFromFreekickArea && !gameController.IsKeeperBallInPossesDelay())
        {
            float dist = Vector2.Distance(transform.position, gameController.ballTransform.position);
            
            // Refused while the ball is within 0.05 of the player.
            if (dist > 0.05f)
            {
                gameController.disableHumanPlayerSlideTimer = Time.time + 0.5f;
                StartSlideTackle();
            }
        }

        // A slide still faster than 0.01 floors each opponent within tackleArea who is not already
        // sliding or down: that opponent gets 50 fixed steps of fallDelay and speed 0.
        if (gameController.automoving == 0 && slideTackle && speed > 0.01f && !gameController.IsKeeperBallInPossesDelay())
        {
            byte opponent;
            if (tID == 0)
            {
                opponent = 1;
            }
            else
            {
                opponent = 0;
            }

            for (int i = 0; i < 10; i++)
            {
                if (gameController.playerScripts[opponent, i].slideTackle || gameController.playerScripts[opponent, i].fallDelay > 0)
                {
                    continue;
                }
                if (Vector2.Distance(transform.position, gameController.playerTransform[opponent, i].position) < tackleArea)
                {
                    gameController.playerScripts[opponent, i].fallDelay = 50;
                    gameController.playerScripts[opponent, i].speed = 0;
                }
            }
        }

        if(gameController.automoving == 0)
        {
            // A low ball (height below 0.1) within tackleArea is struck along the slide heading at
            // the slider's speed plus 0.015. This does not happen if this player is the one marked
            // disabled.
            if(gameController.ballScript.height < 0.1f && !gameController.IsKeeperBallInPossesDelay() && slideTackle)
            {
                if(gameController.disabledTID != tID || gameController.disabledPID != pID)
                {
                    if(!gameController.IsKeeperBallInPossesDelay() && Vector2.Distance(transform.position, gameController.ballTransform.position) < tackleArea)
                    {
                        gameController.disabledTID = -1;
                        gameController.disabledPID = -1;
                        gameController.ballScript.speed = speed + 0.015f;
                        gameController.ballScript.angle = direction;

                        gameController.AddKeeperReaction();
                        gameController.AddTouchDelay();
                        gameController.UpdateController(tID, pID);
                        gameController.CheckPlayersInOffside();
                        gameController.keeperDistanceShot = -1;
                    }
                }
            }
        }

        // Slides lose 0.0005 per step. A slide started at 0.018 runs at 0.018 + 0.015 = 0.033 and
        // lasts 66 steps.
        if(slideTackle)
        {
            speed -= 0.0005f;

            if (speed <= 0)
            {
                slideTackle = false;
            }

            Move();
        }
    }

    /// <summary>
    /// Adds a 0.015 burst on top of the current speed; a second call during a slide does nothing.
    /// The burst can exceed GetMaxSpeed because MovePlayer, which applies the cap, returns early
    /// while sliding.
    /// </summary>
    private void StartSlideTackle()
    {
        if (slideTackle)
        {
            return;
        }

        slideTackle = true;
        speed += 0.015f;
    }

    /// <summary>
    /// Advances one step of speed along direction. y is subtracted so that 90 degrees moves toward
    /// -y, matching GetAngle.
    /// </summary>
    private void Move()
    {
        float deltaX = Mathf.Cos(Mathf.Deg2Rad * direction) * speed;
        float xx = transform.position.x + deltaX;

        float deltaY = Mathf.Sin(Mathf.Deg2Rad * direction) * speed;
        float yy = transform.position.y - deltaY;

        transform.position = new Vector2(xx, yy);       
    }

    /// <summary>
    /// Steers toward wantedCoords and moves. The set-piece zone handling runs before the halftime,
    /// slide and fall early returns, so zones are enforced even on players that are not steering.
    /// </summary>
    public void MovePlayer()
    {
        if (automoveFromFreekickArea)
        {
            MovePlayerFromFreekickArea();
        }

        if(!automoveFromFreekickArea)
        {
            BlockEnterToFreekickArea();
        }

        if(gameController.isHalftimeRoutine)
        {
            return;
        }

        if(slideTackle)
        {
            return;
        }

        if(fallDelay > 0)
        {
            return;
        }

        angle = GetAngle(transform.position, wantedCoords);


        // Within 0.01 of the target there is no acceleration; the player coasts down by 0.0005 per
        // step without turning.
        float mAcceleration = GetAcceleration();

        if(mAcceleration == 0)
        {
            speed -= 0.0005f;
        }

        if (mAcceleration > 0)
        {
            // The target bearing is shifted so that the heading sits at 180. Outside 67 to 293,
            // which means more than 113 degrees off, the player brakes by 0.0015 per step and
            // turns only once stopped. Example: heading 0 with the target behind at 180 gives 360,
            // which wraps to 0, so the player brakes.
            float deltaDirection = 180 - direction;
            float employedAngle = angle + deltaDirection;

            if (employedAngle >= 360)
            {
                employedAngle -= 360;
            }

            if (employedAngle < 0)
            {
                employedAngle += 360;
            }

            if(employedAngle < 180 - 113 || employedAngle > 180 + 113)
            {
                if (speed > 0)
                {
                    speed -= 0.0015f;
                    mAcceleration = 0;
                }
                else
                {
                    direction = angle;
                }
            }
            else
            {

                // Otherwise the player turns by at most maxTurning per step. Heading 0 with a
                // target at 20 gives 200, which is above 187, so direction becomes 7; within ±7 of
                // the target bearing it snaps to that bearing.
                if (employedAngle >= 180 - maxTurning && employedAngle <= 180 + maxTurning)
                {
                    direction = angle;
                }
                else if (employedAngle < 180 - maxTurning)
                {
                    direction -= maxTurning;
                }
                else
                {
                    direction += maxTurning;
                }

                // The wrap uses > 360, so exactly 360 is kept; ChangeFrames treats it as the 0
                // sector.
                if (direction > 360)
                {
                    direction -= 360;
                }

                if (direction < 0)
                {
                    direction += 360;
                }
            }

            // After braking, mAcceleration is 0, so nothing is added that step.
            speed += mAcceleration;
        }

        float maxSpeed = GetMaxSpeed();

        if (speed > maxSpeed)
        {
            speed = maxSpeed;
        }

        // Scripted moves face the target directly, without the turn limit.
        if(automoving)
        {
            direction = angle;
        }

        // Arrival slowdown: within 0.058 of the target, speed is capped in bands 0.008 wide, from
        // 0.016 down to 0.004 inside 0.01. For example, at a distance of 0.03 the cap is 0.01.
        float distToReach = Vector2.Distance(transform.position, wantedCoords);

        if(distToReach < 0.01f && speed > 0.004f)
        {
            speed = 0.004f;
        }

        if(distToReach < 0.018f && distToReach >= 0.01f && speed > 0.006f)
        {
            speed = 0.006f;
        }

        if (distToReach < 0.026f && distToReach >= 0.018f && speed > 0.008f)
        {
            speed = 0.008f;
        }

        if (distToReach < 0.034f && distToReach >= 0.026f && speed > 0.01f)
        {
            speed = 0.01f;
        }

        if (distToReach < 0.042f && distToReach >= 0.034f && speed > 0.012f)
        {
            speed = 0.012f;
        }

        if (distToReach < 0.05f && distToReach >= 0.042f && speed > 0.014f)
        {
            speed = 0.014f;
        }

        if (distToReach < 0.058f && distToReach >= 0.05f && speed > 0.016f)
        {
            speed = 0.016f;
        }

        Move();
    }

    /// <summary>
    /// Speed cap per fixed step, taken from Vars.teamSkill: 0.018 for skill 1, rising by 0.0005 per
    /// level to 0.020 for skill 5; any other skill leaves 0. Teams other than Vars.ownTID lose
    /// 0.001 at difficulty 0 and gain 0.001 at difficulty 2.
    /// </summary>
    public float GetMaxSpeed()
    {
        float maxSpeed = 0;

        if (Vars.teamSkill[tID] == 1)
        {
            maxSpeed = 0.018f;
        }

        if (Vars.teamSkill[tID] == 2)
        {
            maxSpeed = 0.0185f;
        }

        if (Vars.teamSkill[tID] == 3)
        {
            maxSpeed = 0.019f;
        }

        if (Vars.teamSkill[tID] == 4)
        {
            maxSpeed = 0.0195f;
        }

        if (Vars.teamSkill[tID] == 5)
        {
            maxSpeed = 0.020f;
        }

        if (tID != Vars.ownTID)
        {
            if (Vars.difficulty == 0)
            {
                maxSpeed -= 0.001f;
            }

            if (Vars.difficulty == 2)
            {
                maxSpeed += 0.001f;
            }
        }

        return maxSpeed;
    }

    /// <summary>
    /// While the player is leaving a set-piece zone. During a free kick, the target is 1.25 past
    /// the kick spot along y, toward the goal the kicking team attacks; otherwise the target is the
    /// centre spot. The flag stays set until CheckIfStillInFreekickArea reports the player outside.
    /// </summary>
    private void MovePlayerFromFreekickArea()
    {
        if (gameController.freekickTID > -1)
        {
            float yydiff = 1.25f;

            if (gameController.homeSide == 1 && gameController.freekickTID == 1)
            {
                yydiff = 1.25f;
            }

            if (gameController.homeSide == 2 && gameController.freekickTID == 1)
            {
                yydiff = -1.25f;
            }

            if (gameController.homeSide == 1 && gameController.freekickTID == 0)
            {
                yydiff = -1.25f;
            }

            if (gameController.homeSide == 2 && gameController.freekickTID == 0)
            {
                yydiff = 1.25f;
            }


            wantedCoords = gameController.freekickCoords + new Vector2(0, yydiff);
        }
        else
        {
            wantedCoords = new Vector2(0, 0);
        }

        automoveFromFreekickArea = CheckIfStillInFreekickArea();
    }

    /// <summary>
    /// Returns false at the first zone rule that places the player outside it: 1.25 or more from an
    /// active corner or free-kick spot, or on the field side of y = ±5.04 during a goal kick or
    /// while a keeper delay is positive. Returns true when no test does.
    /// </summary>
    private bool CheckIfStillInFreekickArea()
    {
        if(gameController.cornerTID > -1 && Vector2.Distance(transform.position, gameController.cornerCoords) >= 1.25f)
        {
            return false;
        }

        if(gameController.freekickTID > -1 && Vector2.Distance(transform.position, gameController.freekickCoords) >= 1.25f)
        {
            return false;
        }

        if(gameController.goalkickTID > -1)
        {
            // Goal-kick side: team 0 with homeSide 1, or team 1 with homeSide 2, restricts y above
            // 5.04. The other pairings restrict y below -5.04.
            if((gameController.homeSide == 1 && gameController.goalkickTID == 0) || (gameController.homeSide == 2 && gameController.goalkickTID == 1))
            {
                if (transform.position.y <= 5.04f)
                {
                    return false;
                }
            }

            if ((gameController.homeSide == 1 && gameController.goalkickTID == 1) || (gameController.homeSide == 2 && gameController.goalkickTID == 0))
            {
                if (transform.position.y >= -5.04f)
                {
                    return false;
                }
            }
        }

        // Keeper 0's delays guard y above 5.04 and keeper 1's guard y below -5.04, whatever
        // homeSide is.
        if(gameController.keeperScripts[0].ballInPossesDelay > 0)
        {
            if (transform.position.y <= 5.04f)
            {
                return false;
            }
        }

        if (gameController.keeperScripts[1].ballInPossesDelay > 0)
        {
            if (transform.position.y >= -5.04f)
            {
                return false;
            }
        }

        if (gameController.keeperScripts[0].divePossesDelay > 0)
        {
            if (transform.position.y <= 5.04f)
            {
                return false;
            }
        }

        if (gameController.keeperScripts[1].divePossesDelay > 0)
        {
            if (transform.position.y >= -5.04f)
            {
                return false;
            }
        }



        return true;
    }

    /// <summary>
    /// Pushes players out of active set-piece zones every step. Players who are not taking the
    /// corner or free kick are moved radially to 1.25 from the spot. Everyone is held inside y =
    /// ±5.04 on the relevant end during goal kicks and keeper delays.
    /// </summary>
    private void BlockEnterToFreekickArea()
    {
        float angle;
        Vector2 restrictedArea;
        float deltaX;
        float deltaY;
        if (gameController.cornerTID > -1)
        {
            // A player of the team taking the corner returns from the whole method here. The
            // free-kick, goal-kick and keeper clamps below are then skipped for that player too,
            // and the free-kick test works the same way.
            if(gameController.cornerTID == tID)
            {
                return;
            }

            if (Vector2.Distance(transform.position, gameController.cornerCoords) < 1.25f)
            {
                // Projects the player onto the zone circle. A spot at (0, 0) and a player at (0.5,
                // 0) give bearing 0 and a new position of (1.25, 0).
                angle = GetAngle(gameController.cornerCoords, transform.position);
                
                restrictedArea = gameController.cornerCoords;

                deltaX = Mathf.Cos(Mathf.Deg2Rad * angle) * 1.25f;
                restrictedArea.x = restrictedArea.x + deltaX;

                deltaY = Mathf.Sin(Mathf.Deg2Rad * angle) * 1.25f;
                restrictedArea.y = restrictedArea.y - deltaY;

                transform.position = restrictedArea;
            }
        }

        if (gameController.freekickTID > -1)
        {
            if(gameController.freekickTID == tID)
            {
                return;
            }

            if (Vector2.Distance(transform.position, gameController.freekickCoords) < 1.25f)
            {
                angle = GetAngle(gameController.freekickCoords, transform.position);
                
                restrictedArea = gameController.freekickCoords;

                deltaX = Mathf.Cos(Mathf.Deg2Rad * angle) * 1.25f;
                restrictedArea.x = restrictedArea.x + deltaX;

                deltaY = Mathf.Sin(Mathf.Deg2Rad * angle) * 1.25f;
                restrictedArea.y = restrictedArea.y - deltaY;

                transform.position = restrictedArea;             
            }
        }

        if (gameController.goalkickTID > -1)
        {
            if ((gameController.homeSide == 1 && gameController.goalkickTID == 0) || (gameController.homeSide == 2 && gameController.goalkickTID == 1))
            {
                if (transform.position.y > 5.04f)
                {
                    transform.position = new Vector2(transform.position.x, 5.04f);
                }
            }

            if ((gameController.homeSide == 1 && gameController.goalkickTID == 1) || (gameController.homeSide == 2 && gameController.goalkickTID == 0))
            {
                if (transform.position.y < -5.04f)
                {
                    transform.position = new Vector2(transform.position.x, -5.04f);
                }
            }

            

           
        }

        if (gameController.keeperScripts[0].ballInPossesDelay > 0)
        {                                 
            if (transform.position.y > 5.04f)
            {
                transform.position = new Vector2(transform.position.x, 5.04f);
            }
        }

        if (gameController.keeperScripts[1].ballInPossesDelay > 0)
        {
            if (transform.position.y < -5.04f)
            {
                transform.position = new Vector2(transform.position.x, -5.04f);
            }
        }

        if (gameController.keeperScripts[0].divePossesDelay > 0)
        {
            if (transform.position.y > 5.04f)
            {
                transform.position = new Vector2(transform.position.x, 5.04f);
            }
        }

        if (gameController.keeperScripts[1].divePossesDelay > 0)
        {
            if (transform.position.y < -5.04f)
            {
                transform.position = new Vector2(transform.position.x, -5.04f);
            }
        }
    }

    /// <summary>
    /// Human movement target: the stick's offset from its centre is added to the player position.
    /// An idle stick leaves the target on the player, so GetAcceleration returns 0 and the player
    /// coasts to a stop.
    /// </summary>
    private void HandleControl()
    {
        if(gameController.automoving > 0)
        {
            return;
        }

        if(isReceivingAutopass)
        {
            return;
        }

        if(disableMovementTimer > 0)
        {
            return;
        }

        if(gameController.penalties)
        {
            return;
        }

        wantedCoords = joystick.joyTouch - joystick.GetJoystickCenter() + new Vector2(transform.position.x, transform.position.y);

        if (Vector2.Distance(joystick.joyTouch, joystick.GetJoystickCenter()) == 0f)
        {
            return;
        }
                
        // Chase assist: when the ball is between 0.1 and 1 away and within 45 degrees of the stick
        // direction (same rotate-to-180 test), the target becomes the ball itself.
        float distToBall = Vector2.Distance(transform.position, gameController.ballTransform.position);
        if (distToBall > 1 || distToBall < 0.1f)
        {
            return;
        }

        float angleByJoystick = GetAngle(joystick.GetJoystickCenter(), joystick.joyTouch);
        float angleByPlayerAndBall = GetAngle(transform.position, gameController.ballTransform.position);

        float deltaDir = 180 - angleByJoystick;
        float dir3 = angleByPlayerAndBall + deltaDir;


        if (dir3 >= 360)
        {
            dir3 -= 360;
        }

        if (dir3 < 0)
        {
            dir3 += 360;
        }

        if (dir3 < 135 || dir3 > 225)
        {
            return;
        }

        wantedCoords = gameController.ballTransform.position;

    }

    /// <summary>
    /// Human shot or long kick. It fires when button 0 is not held, joystick.power is nonzero and
    /// the ball is within 0.14 and no higher than 0.24, unless a set piece, delay, fall, slide,
    /// penalty or disabled flag blocks it.
    /// </summary>
    private void BallKickingA()
    {
        if(gameController.automoving > 0)
        {
            return;
        }

        if(gameController.throwInTID > -1)
        {
            return;
        }

        if(gameController.cornerTID > -1)
        {
            return;
        }

      

        if(gameController.IsKeeperBallInPossesDelay())
        {
            return;
        }

        if (joystick.GetButton(0))
        {
            return;
        }

        if(joystick.power == 0)
        {
            return;
        }

        if(touchDelay > 0)
        {
            return;
        }

        if(fallDelay > 0)
        {
            return;
        }

        if(slideTackle)
        {
            return;
        }

        if (gameController.disabledTID == tID && gameController.disabledPID == pID)
        {
            return;
        }

        if(gameController.penalties)
        {
            return;
        }

        if(gameController.ballScript.height > GetVolleyHeight())
        {
            return;
        }

        float distBallTransform = Vector3.Distance(transform.position, gameController.ballTransform.position);
        if (distBallTransform < GetKickingArea())
        {

            // Standing still, or with the stick idle, the kick follows the facing; otherwise it
            // follows the stick direction.
            if (speed == 0 || Vector2.Distance(joystick.GetJoystickCenter(), joystick.joyTouch) == 0)
            {
                gameController.ballScript.DoLeftKick(joystick.power, direction, false);
            }
            else
            {
                gameController.ballScript.DoLeftKick(joystick.power, GetAngle(joystick.GetJoystickCenter(), joystick.joyTouch), false);
            }

            gameController.AddTouchDelay();
            gameController.UpdateController(tID, pID);
            gameController.disabledPID = -1;
            gameController.disabledTID = -1;
            gameController.AddKeeperReaction();
            gameController.DisableFreekickTaker(tID, pID);
            gameController.ResetFreekickAndCorner();
            gameController.CheckPlayersInOffside();

            gameController.keeperDistanceShot = -1;
            gameController.CheckIfDistanceShoot();
            gameController.isPlayerOrderedToFreekick = false;
            gameController.ResetHangersAndPostPlayers();
            AIGotoFreekickPos = false;
            // Of the two human kicking routines, only this one also clears teamTakingCorner, which
            // stops Positioning from using corner spots.
            gameController.teamTakingCorner = -1;

            
        }
    }


    /// <summary>
    /// Human pass. While button 1 is held and the ball is in reach under the same guards as
    /// BallKickingA, DoAutoPass goes in the stick direction, or along the facing when the stick is
    /// idle.
    /// </summary>
    private void BallKickingC()
    {
        if (gameController.automoving > 0)
        {
            return;
        }

        if (gameController.throwInTID > -1)
        {
            return;
        }

        if (gameController.cornerTID > -1)
        {
            return;
        }

        

        if (gameController.IsKeeperBallInPossesDelay())
        {
            return;
        }

        if (!joystick.GetButton(1))
        {
            return;
        }

        if (touchDelay > 0)
        {
            return;
        }

        if (fallDelay > 0)
        {
            return;
        }

        if (slideTackle)
        {
            return;
        }

        if (gameController.disabledTID == tID && gameController.disabledPID == pID)
        {
            return;
        }

        if (gameController.penalties)
        {
            return;
        }

        if (gameController.ballScript.height > GetVolleyHeight())
        {
            return;
        }

        float distBallTransform = Vector3.Distance(transform.position, gameController.ballTransform.position);
        if (distBallTransform < GetKickingArea())
        {
            if (Vector2.Distance(joystick.GetJoystickCenter(), joystick.joyTouch) > 0)
            {
                gameController.ballScript.DoAutoPass(tID, pID, GetAngle(joystick.GetJoystickCenter(), joystick.joyTouch));
            }
            else
            {
                gameController.ballScript.DoAutoPass(tID, pID, direction);
            }

            gameController.playerScripts[tID, pID].touchDelay = 25;
            gameController.UpdateController(tID, pID);
            gameController.disabledPID = -1;
            gameController.disabledTID = -1;
            gameController.AddKeeperReaction();
            gameController.DisableFreekickTaker(tID, pID);
            gameController.ResetFreekickAndCorner();
            gameController.CheckPlayersInOffside();

            gameController.keeperDistanceShot = -1;
            gameController.CheckIfDistanceShoot();
            gameController.isPlayerOrderedToFreekick = false;
            gameController.ResetHangersAndPostPlayers();
            AIGotoFreekickPos = false;
        }
    }

    /// <summary>
    /// Formation target for computer players, chosen by situation in priority order: goal kick or
    /// keeper possession, then throw-in, free kick, corner, and finally open play around the ball.
    /// It skips scripted moves, set-piece takers, disabled movement, autopass receivers, corner
    /// duties and penalties.
    /// </summary>
    private void Positioning()
    {
        if(gameController.automoving > 0)
        {
            return;
        }

        if (AIGotoFreekickPos)
        {
            return;
        }

        if(disableMovementTimer > 0)
        {
            return;
        }

        if(isReceivingAutopass)
        {
            return;
        }

        if(hangDuringCorner)
        {
            return;
        }

        if(defPlayerDuringCorner > 0)
        {
            return;
        }

        if(gameController.penalties)
        {
            return;
        }

        if(gameController.goalkickTID > - 1 || gameController.IsKeeperBallInPossesDelay())
        {
           wantedCoords = gameController.formationManager.GetGoalkickPos(position, side, tID, gameController.homeSide);           
        }
        else
        {
            if (gameController.throwInTID > -1)
            {
                Vector3 wantedPos = gameController.formationManager.GetThrowinPos(position, side, tID, gameController.homeSide, gameController.throwInCoords);

                wantedCoords = new Vector2(wantedPos.x, wantedPos.y);
            }
            else if (gameController.freekickTID > -1)
            {
                Vector3 wantedPos = gameController.formationManager.GetWantedPos(position, side, tID, gameController.homeSide, gameController.freekickCoords, -1);

                wantedCoords = new Vector2(wantedPos.x, wantedPos.y);

                // In a free kick, a formation spot closer than 1.5 to the kick is pushed out along
                // the same line to 1.5. For example, a kick at (0, 0) and a spot at (0.6, 0.8),
                // distance 1, becomes (0.9, 1.2). A spot exactly on the kick gives a zero offset,
                // which normalizes to zero, so it stays there.
                if(Vector2.Distance(wantedCoords, gameController.freekickCoords) < 1.5f)
                {
                    Vector2 offset = wantedCoords - gameController.freekickCoords;
                    wantedCoords = gameController.freekickCoords + offset.normalized * 1.5f;
                }
            }
            else if (gameController.teamTakingCorner > -1)
            {
                Vector3 wantedPos = gameController.formationManager.GetCornerPos(tID, pID, gameController.homeSide, gameController.teamTakingCorner);
                wantedCoords = new Vector2(wantedPos.x, wantedPos.y);
            }
            else
            {
                Vector3 wantedPos = gameController.formationManager.GetWantedPos(position, side, tID, gameController.homeSide, gameController.ballTransform.position, gameController.currentControllerTID);

                wantedCoords = new Vector2(wantedPos.x, wantedPos.y);
            }
                                                
        }        
    }

    /// <summary>
    /// Zero within 0.01 of the target, which is also the tightest arrival band in MovePlayer;
    /// otherwise maxAcceleration.
    /// </summary>
    private float GetAcceleration()
    {
        if (Vector3.Distance(transform.position, wantedCoords) < 0.01f)
        {
            return 0;
        }

        return maxAcceleration;
    }

    /// <summary>
    /// Radius within which the human kicking routines reach the ball.
    /// </summary>
    private float GetKickingArea()
    {
        return 0.14f;
    }

    /// <summary>
    /// Balls higher than this are out of reach for the human kicks.
    /// </summary>
    private float GetVolleyHeight()
    {
        return 0.24f;
    }

    /// <summary>
    /// Bearing in degrees from 'from' to 'to', in [0, 360). Atan2(x, y) measures from +y, and
    /// subtracting 90 makes 0 point along +x, 90 along -y, 180 along -x and 270 along +y. Example:
    /// to - from = (0, 1) gives 0 - 90 = -90, which is raised to 270.
    /// </summary>
    private float GetAngle(Vector2 from, Vector2 to)
    {
        Vector2 vector = to - from;
        float angle = Mathf.Atan2(vector.x, vector.y) * Mathf.Rad2Deg - 90f;

        if (angle < 0)
        {
            angle += 360;
        }

        return angle;
    }

    /// <summary>
    /// Stretches the sprites vertically by 1.1 for body size 1 or 1.2 for body size 2. Other values
    /// leave the scale unchanged.
    /// </summary>
    public void SetBody(byte _bodySize)
    {
        if(_bodySize == 1)
        {
            spritesTransform.localScale = new Vector3(1f, 1.1f, 1f);
        }

        if (_bodySize == 2)
        {
            spritesTransform.localScale = new Vector3(1f, 1.2f, 1f);
        }
    }

    /// <summary>
    /// Formation role passed to formationManager. Positions G and D also make a free-kick taker
    /// kick long instead of passing.
    /// </summary>
    public Position position;

    /// <summary>
    /// Passed to formationManager together with position.
    /// </summary>
    public Side side;

    public void SetName(string _name)
    {
    }
}
