/*
 * Simulates and draws the match ball on a top-down pitch whose goal mouths lie near y = ±7.2 and
 * touchlines near x = ±5.4. Kick methods called from outside set the shared fields angle, speed
 * and zSpeed. Each FixedUpdate then moves the ball along angle, updates its height, and checks
 * offside whistles, player possession and line crossings in that order, writing restart team IDs,
 * coordinates and timers into GameController. Update only redraws: it lifts the ball sprite by
 * height, keeps the shadow on the ground and steps the rolling animation. Start must run first,
 * since every other method uses the references it finds.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    private GameController gameController;
    /// <summary>
    /// ball is the drawn sprite, offset upward by height; ballShadow stays at the ground position
    /// of the root transform.
    /// </summary>
    private SpriteRenderer ball;
    private SpriteRenderer ballShadow;
    private SpriteManager spriteManager;
    private Transform spritesTransform;

    private float m_height;
    /// <summary>
    /// Altitude above the pitch in world units. 0 is on the ground and 0.41 is the crossbar height
    /// used by the goal checks, so anything above it clears the bar.
    /// </summary>
    public float height;

    /// <summary>
    /// Distance travelled per FixedUpdate, in world units. MoveBall floors it at 0, and a value of
    /// 0 is how the restart and penalty logic recognises a stopped ball.
    /// </summary>
    public float speed;
    /// <summary>
    /// Vertical flight expressed as an angle in degrees: positive rises, negative falls, 0 is
    /// rolling. BallAltitudeCalculations adds sin(zSpeed) times a step size to height and keeps
    /// zSpeed within ±90.
    /// </summary>
    public float zSpeed;
    /// <summary>
    /// Direction in degrees. MoveBall adds cos(angle) to x and subtracts sin(angle) from y, so 0
    /// moves toward +x, 90 toward -y, 180 toward -x and 270 toward +y; GetAngle returns values in
    /// the same convention.
    /// </summary>
    public float angle;

    /// <summary>
    /// Accumulates speed times frame time until it passes a threshold in ChangeFrames; frameID
    /// indexes the seven rolling sprites, 0 to 6.
    /// </summary>
    private float frameCounter;
    private int frameID = 0;

    void Start ()
    {
        // Child lookups by name: if "Sprites", "ball" or "ballShadow" is missing, the chained
        // calls throw a NullReferenceException and nothing below runs.
        spritesTransform = transform.FindChild("Sprites");
        ball = spritesTransform.transform.FindChild("ball").GetComponent<SpriteRenderer>();
        ballShadow = spritesTransform.transform.FindChild("ballShadow").GetComponent<SpriteRenderer>();

        // Both controllers are found by tag, so an object carrying each tag must exist in the
        // scene when Start runs.
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        spriteManager = GameObject.FindGameObjectWithTag("SpriteManager").GetComponent<SpriteManager>();
        ballShadow.sprite = spriteManager.ballShadow;
    }

    void Update()
    {
        // While paused the sprite stays where it was last drawn.
        if (Vars.isGamePaused)
        {
            return;
        }

        //If ball is in the air!, put it above player!
        if (height > 0.41f)
        {
            // Above crossbar height the sprite is drawn at z -0.7, a different draw depth from the
            // 0.1 used on the ground, so a high ball is layered apart from what it passes over.
            ball.transform.position = new Vector3(transform.position.x, transform.position.y + height, -0.7f);
        }
        else if (gameController.keeperScripts[0].ballInPossesDelay > 0)
        {
            // While either keeper's ballInPossesDelay runs, the ball is lifted a fixed 0.1 instead
            // of by height. Keeper 0 gets z -0.1 and keeper 1 gets z 0.1, and keeper 0 is checked
            // first.
            ball.transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, -0.1f);
        }
        else if (gameController.keeperScripts[1].ballInPossesDelay > 0)
        {
            ball.transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, 0.1f);
        }
        else
        {
            // Low ball with no keeper holding it: lifted by height at z 0.1.
            ball.transform.position = new Vector3(transform.position.x, transform.position.y + height, 0.1f);
        }

        //Apply to shadow
        ballShadow.transform.position = new Vector3(transform.position.x, transform.position.y, 0.2f);

        // Animation runs every rendered frame after positioning and uses the speed and angle left
        // by the last FixedUpdate.
        ChangeFrames();
    }

    void FixedUpdate ()
    {
        //Pause
        if (Vars.isGamePaused)
        {
            return;
        }

        // MoveBall runs first so the offside, possession and line checks all see the position
        // reached this step; BallControl can then overwrite speed and angle with the controlling
        // player's values.
        MoveBall ();
        WhistlePossibleOffside();
        BallControl();
        Lines();
	}

    private void ChangeFrames()
    {
        // Picks the rolling sprite from angle and speed. Directions within 45° of the x axis use
        // ballHorizontal and the rest ballVertical; exact values such as 45 or 135 fall into
        // vertical. Frames step backwards when the ball heads toward +x (below 45 or above 315) or
        // toward +y (225 to 315), and forwards otherwise, so the roll follows the direction.
        bool isHorizontal = false;
        bool isForwardRotation = true;

        if ((angle < 45f)
            || ((angle > 135f) && (angle < 225f))
            || (angle > 315f)
            )
        {
            isHorizontal = true;
        }

        if ((angle < 45f) || (angle > 315f))
        {
            isForwardRotation = false;
        }

        if ((angle > 225f) && (angle < 315f))
        {
            isForwardRotation = false;
        }

        // Faster balls reach the threshold sooner. Example: speed 0.05 and a 0.02 s frame add
        // 0.001, which passes 0.0008, so the sprite advances that frame; at speed 0 it never
        // changes.
        frameCounter += speed * Time.deltaTime;

        if (frameCounter > 0.0008f)
        {
            // Reset to 0 rather than reduced, so at most one frame step happens per rendered frame
            // however fast the ball is.
            frameCounter = 0f;

            if (isForwardRotation)
            {
                frameID++;
            }
            else
            {
                frameID--;
            }

            // Wraps 0–6 in both directions, so both sprite arrays need at least seven entries.
            if (frameID > 6)
            {
                frameID = 0;
            }

            if (frameID < 0)
            {
                frameID = 6;
            }
        }

        if (isHorizontal)
        {
            ball.sprite = spriteManager.ballHorizontal[frameID];
        }
        else
        {
            ball.sprite = spriteManager.ballVertical[frameID];
        }
    }

    //Loop every player that is flagged to be in offside'
    //Is some player is close to the ball

    private void WhistlePossibleOffside()
    {
        // Whistles offside when a player flagged offside comes within 0.15 of the ball. It is
        // skipped when offside is disabled, after a goal, during a restart or while players are
        // auto-moving. The free kick goes to the other team, and only the first flagged player
        // found, team 0 before team 1, is handled per step.
        if (!Vars.offsideEnabled) { return; }

        if (gameController.ballInNetDelayer > 0) { return; }

        if (gameController.IsThrowInCornerFreekick()) { return; }

        if (gameController.automoving > 0) { return; }

        int y;
        int x;
        float newCoordsX, newCoordsY;

        for (y=0;y<2;y++)
        {
            for (x=0;x<10;x++)
            {
                if (gameController.playerScripts[y, x].offside == true)
                {
                    if (Vector2.Distance(gameController.playerTransform[y, x].position, transform.position) <= 0.15f)
                    {
                        newCoordsX = gameController.playerTransform[y, x].position.x;
                        // The x comes from the offside player; the y is the one already stored in
                        // freekickCoords, not the player's own y.
                        newCoordsY = gameController.freekickCoords.y;

                        // x is pulled to ±5.3 only once it passes ±5.4; values between 5.3 and 5.4
                        // stay. Example: 5.5 becomes 5.3, while 5.35 is kept.
                        if (newCoordsX > 5.4f)
                        {
                            newCoordsX = 5.3f;
                        }

                        if (newCoordsX < -5.4f)
                        {
                            newCoordsX = -5.3f;
                        }

                        // y is clamped to ±6.1, nearer the middle than the goal kick spot at ±6.48
                        // and the corner spot at ±7.13.
                        if (newCoordsY > 6.1f)
                        {
                            newCoordsY = 6.1f;
                        }

                        if (newCoordsY < -6.1f)
                        {
                            newCoordsY = -6.1f;
                        }

                        gameController.freekickCoords = new Vector2 (newCoordsX, newCoordsY);

                        // 4 is the value passed for this offside free kick; corners pass 2 and
                        // goal kicks 3.
                        gameController.SetAutomoveFromFreekickArea(4);
                    
                        // Team indexes are 0 and 1; the free kick goes to the opponent of team y.
                        if (y == 0) { gameController.freekickTID = 1; }
                        else { gameController.freekickTID = 0; }

                        gameController.timerEnabled = false;

                        // The offending team and 2 are passed here, while line-outs and possession
                        // changes pass (-1, 0).
                        gameController.RefFlagging(y, 2);
                        gameController.soundManager.PlaySound(SoundID.WHISTLE);

                        // Offside flags and autopass receivers are cleared so no second whistle or
                        // stale pass target survives the restart.
                        gameController.ResetOffside();
                        gameController.ResetAutopassReceivers();

                        // Return after the first whistle so later flagged players in the same step
                        // cannot overwrite the free kick.
                        return;
                    }
                }
            }
        }
    }

    //LINES
    private void Lines ()
    {
        // Detects the ball leaving the pitch, except during auto-moving, after a goal, while a
        // restart is already pending or in a shootout. Throw-in is tested before corner and goal
        // kick. For a ball past a goal line with homeSide 1 or 2 and lastControllersTID[0] of 0 or
        // 1, exactly one of corner or goal kick applies.
        if (gameController.automoving > 0) { return; }

        if (gameController.ballInNetDelayer > 0) { return; }

        if (gameController.IsThrowInCornerFreekick() == true) { return; }

        //If its penalties cancel
        if (gameController.penalties == true) { return; }

        // A ball past both a touchline and a goal line becomes a throw-in, because this check
        // returns first.
        if (CheckIfThrowIn() == true)
        {
            return;
        }

        if (CheckIfCorner() == true)
        {
            return;
        }

        if (CheckIfGoalkick() == true)
        {
            return;
        }
    }

    private bool CheckIfThrowIn ()
    {
        // A throw-in is given when the ball's x passes ±5.435. The restart goes on the line at
        // ±5.4, with y clamped to ±6.7. Example: a ball out at (5.5, 7.0) gives throwInCoords
        // (5.4, 6.7).
        bool throwIn = false;
        float newLinesPos = 0;
        float newCoords = 0;

        if (transform.position.x < -5.435f)
        {
            newLinesPos = -5.4f;
            newCoords = transform.position.y;
            throwIn = true;
        }

        if (transform.position.x > 5.435f)
        {
            newLinesPos = 5.4f;
            newCoords = transform.position.y;
            throwIn = true;
        }

        if (throwIn == true)
        {    
            if (newCoords > 6.7f)
            {
                newCoords = 6.7f;
            }

            if (newCoords < -6.7f)
            {
                newCoords = -6.7f;
            }

            // The throw goes to the team that is not lastControllersTID[0]; any value other than 0
            // there gives the throw to team 0.
            if (gameController.lastControllersTID[0] == 0)
            {
                gameController.throwInTID = 1;
            }
            else
            {
                gameController.throwInTID = 0;
            }

            gameController.ResetOffside();
            gameController.ResetAutopassReceivers();

            // Cleared so SetBallToFreekickCoords places the ball and orders a taker once the ball
            // stops.
            gameController.isPlayerOrderedToFreekick = false;

            //receive ball!
            gameController.throwInCoords = new Vector2 (newLinesPos, newCoords);
            gameController.timerEnabled = false;

            gameController.keeperDistanceShot = -1;

            gameController.RefFlagging(-1, 0);

            // Keepers that are not mid-dive are stopped; a diving keeper keeps its speed.
            if (gameController.keeperScripts[0].divingDelay == 0) { gameController.keeperScripts[0].speed = 0f; }
            if (gameController.keeperScripts[1].divingDelay == 0) { gameController.keeperScripts[1].speed = 0f; }

            // Every restart sets teamTakingCorner to -1 except a corner, which stores the taking
            // team.
            gameController.teamTakingCorner = -1;
        }

        return throwIn;
    }

    private bool CheckIfCorner ()
    {
        // A corner is given when the ball crosses a goal line (|y| > 7.235) last touched by the
        // team defending that end. With homeSide 1 that is team 0 at the top or team 1 at the
        // bottom; with homeSide 2 it is the reverse. The kick is placed at x ±5.33 on the ball's
        // side and y ±7.13.
        bool corner = false;
        float newLinesPos = 0;
        float newCoords = 0;

        if ((transform.position.y > 7.2349997f) )
        {
            // The keeper at this end is stopped (unless diving) even when the outcome is a goal
            // kick rather than a corner.
            if (gameController.keeperScripts[1].divingDelay == 0) { gameController.keeperScripts[1].speed = 0f; }

            if ((gameController.homeSide == 1) && (gameController.lastControllersTID[0] == 0))
            {
                gameController.cornerTID = 1;
                newCoords = 7.13f;
                corner = true;
            }

            if ((gameController.homeSide == 2) && (gameController.lastControllersTID[0] == 1)) {
                gameController.cornerTID = 0;
                newCoords = 7.13f;
                corner = true;
            }
        }

        if ((transform.position.y < -7.2349997f))
        {
            if (gameController.keeperScripts[0].divingDelay == 0) { gameController.keeperScripts[0].speed = 0f; }

            if ((gameController.homeSide == 1) && (gameController.lastControllersTID[0] == 1))
            {
                gameController.cornerTID = 0;
                newCoords = -7.13f;
                corner = true;
            }

            if ((gameController.homeSide == 2) && (gameController.lastControllersTID[0] == 0))
            {
                gameController.cornerTID = 1;
                newCoords = -7.13f;
                corner = true;
            }
        }

        if (corner == true)
        {
            // x > 0 picks the right-hand flag; a ball at exactly x 0 goes to the left one.
            if (transform.position.x > 0)
            {
                newLinesPos = 5.33f;
            }
            else
            {
                newLinesPos = -5.33f;
            }

            //receive ball!
            gameController.ResetOffside();
            gameController.ResetAutopassReceivers();

            gameController.isPlayerOrderedToFreekick = false;

            gameController.cornerCoords = new Vector2 (newLinesPos, newCoords);
            gameController.timerEnabled = false;

            gameController.RefFlagging(-1, 0);
            // 2 is the value passed for corners.
            gameController.SetAutomoveFromFreekickArea(2);

            gameController.keeperDistanceShot = -1;

            if (gameController.keeperScripts[0].divingDelay == 0) { gameController.keeperScripts[0].speed = 0f; }
            if (gameController.keeperScripts[1].divingDelay == 0) { gameController.keeperScripts[1].speed = 0f; }

            // Unlike the other restarts, this records which team takes the corner.
            gameController.teamTakingCorner = gameController.cornerTID;
        }

        return corner;
    }

    private bool CheckIfGoalkick()
    {
        // A goal kick is given when the ball crosses a goal line last touched by the attacking
        // side, the exact complement of the corner conditions. The ball is placed at y ±6.48 and x
        // ±1.1, on the side it went out.
        bool goalkick = false;
        float newLinesPos = 0;
        float newCoords = 0;

        if ((transform.position.y > 7.2349997f))
        {
            if ((gameController.homeSide == 1) && (gameController.lastControllersTID[0] == 1))
            {
                gameController.goalkickTID = 0;
                newCoords = 6.48f;
                goalkick = true;
            }

            if ((gameController.homeSide == 2) && (gameController.lastControllersTID[0] == 0))
            {
                gameController.goalkickTID = 1;
                newCoords = 6.48f;
                goalkick = true;
            }
        }

        if ((transform.position.y < -7.2349997f))
        {
            if ((gameController.homeSide == 1) && (gameController.lastControllersTID[0] == 0))
            {
                gameController.goalkickTID = 1;
                newCoords = -6.48f;
                goalkick = true;
            }

            if ((gameController.homeSide == 2) && (gameController.lastControllersTID[0] == 1))
            {
                gameController.goalkickTID = 0;
                newCoords = -6.48f;
                goalkick = true;
            }
        }

        if (goalkick == true)
        {
            if (transform.position.x > 0)
            {
                newLinesPos = 1.1f;
            }
            else
            {
                newLinesPos = -1.1f;
            }

            //receive ball!
            gameController.ResetOffside();
            gameController.ResetAutopassReceivers();

            gameController.isPlayerOrderedToFreekick = false;

            gameController.goalkickCoords = new Vector2 (newLinesPos, newCoords);
            // 3 is the value passed for goal kicks; the throw-in does not call this.
            gameController.SetAutomoveFromFreekickArea(3);
            gameController.timerEnabled = false;

            gameController.keeperDistanceShot = -1;

            gameController.RefFlagging(-1, 0);

            if (gameController.keeperScripts[0].divingDelay == 0) { gameController.keeperScripts[0].speed = 0f; }
            if (gameController.keeperScripts[1].divingDelay == 0) { gameController.keeperScripts[1].speed = 0f; }

            gameController.teamTakingCorner = -1;
        }

        return goalkick;
    }

    private void MoveBall ()
    {
        //Speed
        int cycles = IsBallNearAtGoal();

        // The ball moves by speed along angle. Near a goal with a low ball, the step is split into
        // 10 substeps of speed / 10. The post, net and goal checks run only then, so they cannot
        // skip over the thin goal zones; elsewhere one step is taken. Example: speed 0.06 near
        // goal gives ten moves of 0.006.
        float tempXf;
        float tempYf;

        for (int y = 0; y < cycles; y++)
        {
            tempXf = Mathf.Cos(Mathf.Deg2Rad * angle) * (speed / cycles);
            tempXf = transform.position.x + tempXf;
            tempYf = Mathf.Sin(Mathf.Deg2Rad * angle) * (speed / cycles);
            tempYf = transform.position.y - tempYf;
            // z is written as 0 so the root stays on the ground plane; height is kept separately
            // and only shown by the sprite offset.
            transform.position = new Vector3(tempXf, tempYf, 0);

            //height
            BallAltitudeCalculations(cycles);

            //If ball is up - do not speed down!
            if (height <= 0)
            {
                //speed sedcrement!
                if (cycles == 1)
                {
                    // Friction applies only on the ground. Ten substeps of 0.00005 equal one step
                    // of 0.0005, so the slowdown per FixedUpdate is the same either way. Ignoring
                    // bounces, a 0.05 ground ball stops after about 100 steps.
                    speed -= 0.0005f;
                }
                else
                {
                    speed -= 0.00005f;
                }

            }

            // Floor at 0: a stopped ball is what triggers the restart placement and the penalty
            // turn switch below.
            if (speed < 0)
            {
                speed = 0f;
            }

            if (cycles == 10)
            {
                // Collision and goal checks run only in substep mode, that is near a goal at
                // height 0.5 or below.
                CheckIfBallHitsBar();
            }
        }

        //if ball is out of game and stops, set it to proper lines
        if ((speed <= 0) && (gameController.IsThrowInCornerFreekick()))
        {
            // Only once the ball stops does it jump to the restart spot, so a ball that went out
            // first rolls to a halt.
            SetBallToFreekickCoords();
        }

        if ((gameController.throwInTID > -1) && (speed <= 0))
        {
            // A stopped ball waiting for a throw-in loses any vertical motion.
            zSpeed = 0f;
        }

        //PENALTIES - SWITCH TURN - When ball stops after penalty kick - tune weird out bug
        if ((gameController.penalties == true) && (speed <= 0))
        {
            // In a shootout the turn passes once the ball has stopped, the taker is in
            // WAITING_AFTER_SHOOT and Time.time has passed penaltyProcessTime.
            if ((gameController.playerScripts[gameController.penaltyTID,gameController.penaltyPID].penaltyProcess == PenaltyProcess.WAITING_AFTER_SHOOT)
                && (Time.time > gameController.playerScripts[gameController.penaltyTID, gameController.penaltyPID].penaltyProcessTime))
            { 
                gameController.SwitchPenaltyTurn();
            }
        }

        //If ball is in upper net - play sound!
        if ((gameController.penalties == true) && (IsBallInUpperNet() == true))
        {
            // penaltyGoalSoundTime keeps the goal sound at least 5 seconds apart while the ball
            // sits in the net.
            if (Time.time > gameController.penaltyGoalSoundTime)
            { 
                gameController.penaltyGoalSoundTime = Time.time + 5;
                gameController.soundManager.PlaySound(SoundID.GOAL); 
            }
        }
    }

    private bool IsBallInUpperNet()
    {
        // True only inside the net behind the positive-y goal: |x| ≤ 0.66 and y from 7.2 to 7.42.
        if ((transform.position.x <= 0.66f) && (transform.position.x >= -0.66f)
            && (transform.position.y >= 7.2f) && (transform.position.y <= 7.42f))
        {
            return true;
        }

        return false;
    }

    private byte IsBallNearAtGoal ()
    {
        // Returns the substep count. It is 10 for a ball at height 0.5 or lower inside the box
        // around either goal mouth (|x| < 0.86, 6.9 < |y| < 7.5), otherwise 1. The byte is widened
        // to int by the caller.
        if (height > 0.5f) { return 1; }

        if ((transform.position.x < 0.86f) && (transform.position.x > -0.86f))
        {
            if ((transform.position.y > 6.9f) && (transform.position.y < 7.5f)) { return 10; }
            if ((transform.position.y < -6.9f) && (transform.position.y > -7.5f)) { return 10; }
        }

        return 1;
    }

    private void SetBallToFreekickCoords ()
    {
        // Moves a stopped ball to the pending restart. The checks run in the order throw-in, goal
        // kick, corner, free kick, and a later match overwrites an earlier position. Throw-ins,
        // corners and free kicks also order a taker once, guarded by isPlayerOrderedToFreekick;
        // the goal kick only places the ball.
        if ((gameController.throwInTID > -1) && (gameController.isPlayerOrderedToFreekick == false))
        {
            // Assigning a Vector2 to position sets z to 0.
            transform.position = gameController.throwInCoords;
            gameController.OrderPlayerToFreekick(gameController.throwInTID);
        }

        if (gameController.goalkickTID > -1)
        {
            transform.position = gameController.goalkickCoords;
        }

        if ((gameController.cornerTID > -1) && (gameController.isPlayerOrderedToFreekick == false))
        {
            transform.position = gameController.cornerCoords;
            gameController.OrderPlayerToFreekick(gameController.cornerTID);
        }

        if ((gameController.freekickTID > -1) && ( gameController.isPlayerOrderedToFreekick == false))
        {
            transform.position = gameController.freekickCoords;
            gameController.OrderPlayerToFreekick(gameController.freekickTID);
        }
    }

    //BOUNCES
    private void CheckIfBallHitsBar ()
    {
        //Keepers get bad redirects, but score goal!
        if (gameController.IsKeeperBallInPossesDelay()) { return; }

        // Runs each substep near a goal. Crossbar, posts, net roof, back and side netting are
        // tested before Goal(), so a bounce in this substep moves the ball before the goal test
        // sees it.
        TopPost();
        Post();
        TopNet();
        BackNet();
        SideNet();
        Goal();
    }

    private void TopPost()
    {
        // Crossbar collision is tested in the side view of (y, height), against the bar at y ±7.2
        // and height 0.41 with radius 0.055. It applies only for |x| ≤ 0.6875, the goal width plus
        // a margin.
        if (transform.position.x > 0.6875f) { return; }
        if (transform.position.x < -0.6875f) { return; }

        float ang;
        float bounceSpeed;
        float distanceMultiply;
        float distance;
        float yMove;

        if (Vector2.Distance(new Vector2(transform.position.y, height), new Vector2(-7.2f, 0.41f)) < 0.055f)
        {
            ang = GetAngle (new Vector2(-7.2f, 0.41f), new Vector2(transform.position.y, height));

            if (ang > 90) { ang = 180 - ang; }
            if (ang < -90) { ang = 0 - (180 + ang); }

            // bounceSpeed takes the larger of the ball's speed and |zSpeed| × 0.12 / 100. Example:
            // zSpeed -30 gives 0.036, so a 0.05 ball keeps 0.05.
            bounceSpeed = HeAngleToSpeed (zSpeed) / 100;

            if (speed > bounceSpeed) { bounceSpeed = speed; }

            // distanceMultiply is 0 for any finite ang, so distance is 0 and speed becomes
            // bounceSpeed. SpeedToHeAngle likewise returns 0, leaving zSpeed at 0 before the
            // halving.
            distanceMultiply = 0f * ang;
            if (distanceMultiply < 0f) { distanceMultiply = 0f - distanceMultiply; }

            distance = distanceMultiply * bounceSpeed;

            speed = bounceSpeed - distance;

            zSpeed = SpeedToHeAngle (bounceSpeed, ang);

            // Height is moved 0.056 × sin(ang) away from the bar height.
            height = 0.41f;
            yMove = Mathf.Sin(Mathf.Deg2Rad * ang) * 0.056f;
            height = height - yMove;

            // The ball is pushed 0.056 away from the bar on the side it came from. A ball at y
            // -7.17 (field side) gets angle 270 from GetAngle, sin -1, so y becomes -7.144; a ball
            // behind the bar goes to -7.256.
            ang = GetAngle (new Vector2(0f, -7.2f), new Vector2(0f, transform.position.y));

            yMove = Mathf.Sin(Mathf.Deg2Rad * ang) * 0.056f;
            float yy = -7.2f - yMove;
            transform.position = new Vector3 (transform.position.x, yy, transform.position.z);

            // Balls on the field side have their direction mirrored in y, since sin(360 - a) =
            // -sin(a): a shot at angle 90 heading into the goal leaves at 270.
            if (transform.position.y > -7.2f) { angle = 360 - angle; }

            // Each crossbar hit halves both speeds and plays the kick sound.
            speed *= 0.5f;
            zSpeed *= 0.5f;

            gameController.soundManager.PlaySound(SoundID.KICK);

            gameController.keeperDistanceShot = -1;
        }

        // The positive-y bar is handled the same way; here y below 7.2 is the field side and is
        // pushed to 7.144.
        if (Vector2.Distance(new Vector2(transform.position.y, height), new Vector2(7.2f, 0.41f)) < 0.055f)
        {
            ang = GetAngle (new Vector2(7.2f, 0.41f), new Vector2(transform.position.y, height));

            if (ang > 90) { ang = 180 - ang; }
            if (ang < -90) { ang = 0 - (180 + ang); }

            bounceSpeed = HeAngleToSpeed (zSpeed) / 100;

            if (speed > bounceSpeed) { bounceSpeed = speed; }

            distanceMultiply = 0f * ang;
            if (distanceMultiply < 0f) { distanceMultiply = 0f - distanceMultiply; }

            distance = distanceMultiply * bounceSpeed;

            speed = bounceSpeed - distance;

            zSpeed = SpeedToHeAngle (bounceSpeed, ang);

            height = 0.41f;
            yMove = Mathf.Sin(Mathf.Deg2Rad * ang) * 0.056f;
            height = height - yMove;

            ang = GetAngle(new Vector2(0f, 7.2f), new Vector2(0f, transform.position.y));

            yMove = Mathf.Sin(Mathf.Deg2Rad * ang) * 0.056f;
            float yy = 7.2f - yMove;
            transform.position = new Vector3 (transform.position.x, yy, transform.position.z);

            if (transform.position.y < 7.2f) { angle = 360 - angle; }

            speed *= 0.5f;
            zSpeed *= 0.5f;

            gameController.soundManager.PlaySound(SoundID.KICK);

            gameController.keeperDistanceShot = -1;
        }
    }

    private void Post()
    {
        // Posts are hit only at height 0.4375 or below. Each of the four posts at (±0.66, ±7.2) is
        // a circle of radius 0.055, tested in turn.
        if (height > 0.4375f) { return; }

        if (Vector2.Distance(new Vector2(-0.66f, -7.2f), transform.position) < 0.055f) { PostBounce(new Vector2(-0.66f, -7.2f)); }
        if (Vector2.Distance(new Vector2(0.66f, -7.2f), transform.position) < 0.055f) { PostBounce(new Vector2(0.66f, -7.2f)); }
        if (Vector2.Distance(new Vector2(-0.66f, 7.2f), transform.position) < 0.055f) { PostBounce(new Vector2(-0.66f, 7.2f)); }
        if (Vector2.Distance(new Vector2(0.66f, 7.2f), transform.position) < 0.055f) { PostBounce(new Vector2(0.66f, 7.2f)); }
    }

    private void PostBounce (Vector2 hitPos)
    {
        // The new direction points from the post to the ball, so the ball leaves radially. It is
        // then placed exactly 0.055 from the post along that direction, removing any overlap.
        // Example: touching (0.66, 7.2) from directly on its left gives angle 180 and x 0.605.
        angle = GetAngle (hitPos, transform.position);

        float tempXf = Mathf.Cos(Mathf.Deg2Rad * angle) * 0.055f;
        tempXf = hitPos.x + tempXf;

        float tempYf = Mathf.Sin(Mathf.Deg2Rad * angle) * 0.055f;
        tempYf = hitPos.y - tempYf;
        transform.position = new Vector3(tempXf, tempYf, 0);

        //decrease speed
        speed *= 0.5f;

        //Keepers get bad redirects
        gameController.keeperDistanceShot = -1;

        gameController.soundManager.PlaySound(SoundID.KICK);
    }

    private void TopNet()
    {
        // Roof of the net: a ball at height 0.41 to 0.4375 over either net (|x| ≤ 0.6875, |y| 7.2
        // to 7.42) is set just above, to 0.4385, or just below, to 0.409, depending on which half
        // of the band it is in. Both values lie outside the band, so the next substep skips this
        // check. Example: zSpeed -20 at height 0.43 gives height 0.4385 and zSpeed 10.
        if (height > 0.4375f) { return; }
        if (height < 0.41f) { return; }

        if ((transform.position.x <= 0.6875f) && (transform.position.x >= -0.6875f)
            && (transform.position.y >= 7.2f) && (transform.position.y <= 7.42f))
        {
            if (height > 0.4275f) { height = 0.4385f; } else { height = 0.409f; }
            zSpeed = 0f - (zSpeed / 2);
        }

        if ((transform.position.x <= 0.6875f) && (transform.position.x >= -0.6875f)
            && (transform.position.y <= -7.2f) && (transform.position.y >= -7.42f))
        {
            if (height > 0.4275f) { height = 0.4385f; } else { height = 0.409f; }
            zSpeed = 0f - (zSpeed / 2);
        }
    }

    private void BackNet()
    {
        // Back netting for low balls: between |y| 7.42 and 7.43 within the posts, the ball stops
        // dead and is pulled to ±7.419, just inside. The band is 0.01 deep, so it catches the ball
        // when a substep ends inside it.
        if (height > 0.41f) { return; }

        float yy;

        if ((transform.position.x <= 0.66f) && (transform.position.x >= -0.66f))
        {
            if ((transform.position.y >= 7.42f) && (transform.position.y <= 7.43f))
            {
                speed = 0;
                yy = 7.419f;
                transform.position = new Vector3 (transform.position.x, yy, transform.position.z);
            }

            if ((transform.position.y <= -7.42f) && (transform.position.y >= -7.43f))
            {
                speed = 0;
                yy = -7.419f;
                transform.position = new Vector3 (transform.position.x, yy, transform.position.z);
            }
        }
    }

    private void SideNet ()
    {
        // Side netting for low balls inside the net depth. The strips |x| 0.6325 to 0.6875 are
        // centred on the posts. A ball there is pushed out to ±0.6885 or in to ±0.6315, depending
        // on which side of 0.66 it is, and every case mirrors x and halves speed.
        if (height > 0.41f) { return; }

        if ((transform.position.y >= 7.2f) && (transform.position.y <= 7.42f))
        {
            if ((transform.position.x <= 0.6875f) && (transform.position.x >= 0.6325f))
            {
                if (transform.position.x > 0.66f)
                {
                    transform.position = new Vector3 (0.6885f, transform.position.y, transform.position.z);
                    // Both forms used at this goal equal 180 - angle, which flips the x component
                    // of the direction. Example: angle 10 becomes 170.
                    angle = 90 - (angle - 90);
                    speed *= 0.5f;
                }
                else
                {
                    transform.position = new Vector3 (0.6315f, transform.position.y, transform.position.z);
                    angle = 90 - angle + 90;
                    speed *= 0.5f;
                }
            }

            if ((transform.position.x >= -0.6875f) && (transform.position.x <= -0.6325f))
            {
                if (transform.position.x < -0.66f)
                {
                    transform.position = new Vector3 (-0.6885f, transform.position.y, transform.position.z);
                    angle = 90 - angle + 90;
                    speed *= 0.5f;
                }
                else
                {
                    transform.position = new Vector3 (-0.6315f, transform.position.y, transform.position.z);
                    angle = 90 - (angle - 90);
                    speed *= 0.5f;
                }
            }
        }

        if ((transform.position.y <= -7.2f) && (transform.position.y >= -7.42f))
        {
            if ((transform.position.x <= 0.6875f) && (transform.position.x >= 0.6325f))
            {
                if (transform.position.x > 0.66f)
                {
                    transform.position = new Vector3 (0.6885f, transform.position.y, transform.position.z);
                    // At the negative-y goal both forms equal 540 - angle, the same mirror as 180
                    // - angle plus a full turn. The result can exceed 360, which cos and sin in
                    // MoveBall treat as the same direction.
                    angle = 270 - angle + 270;
                    speed *= 0.5f;
                }
                else
                {
                    transform.position = new Vector3 (0.6315f, transform.position.y, transform.position.z);
                    angle = 270 - (angle - 270);
                    speed *= 0.5f;
                }
            }

            if ((transform.position.x >= -0.6875f) && (transform.position.x <= -0.6325f))
            {
                if (transform.position.x < -0.66f)
                {
                    transform.position = new Vector3 (-0.6885f, transform.position.y, transform.position.z);
                    angle = 270 - (angle - 270);
                    speed *= 0.5f;
                }
                else
                {
                    transform.position = new Vector3 (-0.6315f, transform.position.y, transform.position.z);
                    angle = 270 - angle + 270;
                    speed *= 0.5f;
                }
            }
        }
    }

    private void Goal()
    {
        // A goal is scored when a low ball (height 0.41 or below) is inside a goal: |x| ≤ 0.66 and
        // |y| between 7.235 and 7.42. The test is skipped during auto-moving, after a goal, while
        // a free kick is pending and in a shootout.
        if (gameController.automoving > 0) { return; }

        if (gameController.ballInNetDelayer > 0) { return; }

        if (gameController.freekickTID > -1) { return; }

        if (gameController.penalties == true) { return; }

        if (height > 0.41f) { return; }

        if (transform.position.x > 0.66f) { return; }
        if (transform.position.x < -0.66f) { return; }

        if (transform.position.y > 0)
        {
            if (transform.position.y > 7.42f) { return; }
            if (transform.position.y < 7.235f) { return; }
        }
        else
        {
            if (transform.position.y < -7.42f) { return; }
            if (transform.position.y > -7.235f) { return; }
        }

        // The positive-y goal passes 0 to GoalRoutine and the negative-y goal passes 1.
        if (transform.position.y > 0)
        {
            gameController.GoalRoutine(0);
        }
        else
        {
            gameController.GoalRoutine(1);
        }
    }

    //HELPERS
    private void BallAltitudeCalculations (int j)
    {
        // Advances height from zSpeed for one substep. With 10 substeps the constants are scaled
        // so a whole FixedUpdate behaves about the same: 0.9933^10 ≈ 0.935 against 0.933,
        // 1.0052^10 ≈ 1.053 against 1.052, and 0.008 × 10 = 0.08.
        float factor;
        float compensateFactor;
        float zSpeedDecrease;

        if (j == 1)
        {
            factor = 0.933f;
            compensateFactor = 1.052f;
            zSpeedDecrease = 0.08f;
        }
        else
        {
            factor = 0.9933f;
            compensateFactor = 1.0052f;
            zSpeedDecrease = 0.008f;
        }

        //ZSPEED
        if (zSpeed != 0)
        {
            // Height changes by sin(zSpeed) times the step size. Example: zSpeed 30 in single-step
            // mode adds 0.5 × 0.08 = 0.04.
            float tempYf = Mathf.Sin(Mathf.Deg2Rad * zSpeed) * zSpeedDecrease;
            height += tempYf;

            if (height < 0)
            {
                height = 0f;
            }
        }

        // Rising: the climb decays each step. Once it drops below 4, the ball switches to falling
        // at -3.67, and the falling block below runs in the same call.
        if (zSpeed > 0)
        {
            zSpeed *= factor;

            if (zSpeed < 4)
            {
                zSpeed = -3.67f;
            }
        }

        // Falling: the value is kept at -3.67 or lower, then grows in magnitude each step so the
        // drop accelerates. Example: -10 becomes -10.52 in single-step mode.
        if (zSpeed < 0)
        {
            if (zSpeed > -3.67)
            {
                zSpeed = -3.67f;
            }

            zSpeed *= compensateFactor;
        }

        if (zSpeed > 90)
        {
            zSpeed = 90;
        }

        if (zSpeed < -90)
        {
            zSpeed = -90;
        }

        // An airborne ball with almost no vertical motion is pushed into a fall at -4 so it cannot
        // hover.
        if ((height > 0) && ((zSpeed < 0.1f) && (zSpeed > -0.1f)))
        {
            zSpeed = -4f;
        }

        // Landing: 63 % of the downward zSpeed comes back as an upward bounce, and rolling speed
        // loses 0.01. Example: -20 becomes 12.6. A bounce below 4 ends the bouncing instead.
        if ((height <= 0) && (zSpeed < 0))
        {
            zSpeed *= 0.63f;

            height = 0;

            zSpeed = 0f - zSpeed;

            if (zSpeed < 4)
            {
                zSpeed = 0f;
            }
            else
            {
                speed -= 0.01f;
            }
        }
    }

    //BALLCONTROL
    private void BallControl()
    {
        // Decides possession every physics step. The current controller is cleared first, so it
        // stays -1 whenever nobody holds the ball this step. Nobody can control a ball above 0.15,
        // or during auto-moving, a restart, a keeper's hold or a shootout.
        gameController.currentControllerTID = -1;
        gameController.currentControllerPID = -1;

        //If ball is above 0.15f - dont control!
        if (height > 0.15f) { return; }

        //Cannot control ball when attack round
        if (gameController.automoving > 0) { return; }

        if (gameController.IsThrowInCornerFreekick()) { return; }

        if (gameController.IsKeeperBallInPossesDelay()) { return; }

        //If its penalties cancel
        if (gameController.penalties == true) { return; }

        int closestTID = -1;
        int closestPID = -1;

        int count;
        float maxDistance = 100f;
        float tempCloseDistance;
        int[] teamHasBallCount = new int[2];

        for (count = 0; count < 2; count++)
        {
            for (int loop = 0; loop < 10; loop++)
            {
                // Sliding, fallen and recently touched players, and the single disabled player,
                // cannot take the ball.
                if (gameController.playerScripts[count, loop].slideTackle == true) { continue; }
                if (gameController.playerScripts[count, loop].fallDelay > 0) { continue; }
                if (gameController.playerScripts[count, loop].touchDelay > 0) { continue; }
                if ((gameController.disabledTID == count) && (gameController.disabledPID == loop)) { continue; }

                tempCloseDistance = Vector3.Distance(gameController.playerTransform[count, loop].position, transform.position);

                // Each team's count of players within 0.1 of the ball decides whether possession
                // is clear or contested.
                if (tempCloseDistance < 0.1f)
                {
                    teamHasBallCount[count]++;
                }

                // The closest player within 0.1 wins; on equal distances the first found is kept,
                // because the comparison is strict.
                if ((tempCloseDistance < 0.1f) && (tempCloseDistance < maxDistance))
                {
                    maxDistance = tempCloseDistance;
                    closestTID = count;
                    closestPID = loop;
                }
            }
        }

        //if yes - jump
        if (closestPID == -1) { return; }

        //if only PID player can control - control - give possesion
        if (((teamHasBallCount[0] >= 1) && (teamHasBallCount[1] == 0)) || ((teamHasBallCount[1] >= 1) && (teamHasBallCount[0] == 0)))
        {
            // Only one team is near the ball, so the closest player dribbles it. The ball takes
            // the player's speed and direction, and the player is capped at GetMaxSpeed() minus
            // controlSpeedDecrease, so dribbling is slower than running free.
            speed = gameController.playerScripts[closestTID, closestPID].speed;
            angle = gameController.playerScripts[closestTID, closestPID].direction;

            //Limit speed
            if (gameController.playerScripts[closestTID, closestPID].speed > (gameController.playerScripts[closestTID, closestPID].GetMaxSpeed() - gameController.playerScripts[closestTID, closestPID].controlSpeedDecrease))
            {
                gameController.playerScripts[closestTID, closestPID].speed = gameController.playerScripts[closestTID, closestPID].GetMaxSpeed() - gameController.playerScripts[closestTID, closestPID].controlSpeedDecrease;
            }

            // The ball is set 0.0325 ahead of the player along its direction each step, using the
            // same cos and minus-sin convention as MoveBall.
            float tempXf = Mathf.Cos(Mathf.Deg2Rad * angle) * 0.0325f;
            tempXf = gameController.playerTransform[closestTID, closestPID].position.x + tempXf;

            float tempYf = Mathf.Sin(Mathf.Deg2Rad * angle) * 0.0325f;
            tempYf = gameController.playerTransform[closestTID, closestPID].position.y - tempYf;

            transform.position = new Vector2 (tempXf, tempYf);

            //Keepers get bad redirects
            gameController.keeperDistanceShot = -1;

            //togle offside to false for oponent
            if (closestTID == 0) { count = 1; }
            else { count = 0; }

            // Gaining the ball clears every opponent's offside flag.
            for (int loop = 0; loop < 10; loop++)
            {
                gameController.playerScripts[count, loop].offside = false;
            }

            gameController.playerScripts[closestTID, closestPID].isPressing = false;

            //update controller
            gameController.UpdateController(closestTID, closestPID);

            gameController.currentControllerTID = closestTID;
            gameController.currentControllerPID = closestPID;

            gameController.disabledTID = -1;
            gameController.disabledPID = -1;

            // If this player was the autopass target, a passing delay is set before the receiver
            // flags are cleared.
            if (gameController.IsPlayerAutopassReceiver(closestTID, closestPID)) { gameController.SetPassingDelayer(closestTID, closestPID); }
            gameController.ResetAutopassReceivers();
            gameController.ResetOffside();
            gameController.RefFlagging(-1, 0);

            gameController.teamTakingCorner = -1;
        }
        else
        {
            // Both teams are near, so the ball is contested. The challenger is the first other
            // eligible player within 0.1, in team then index order, and may be on either team.
            for (count = 0; count < 2; count++)
            {
                for (int loop = 0; loop < 10; loop++)
                {
                    if ((closestTID == count) && (closestPID == loop)) { continue; }
                    if (gameController.playerScripts[count, loop].slideTackle == true) { continue; }
                    if (gameController.playerScripts[count, loop].fallDelay > 0) { continue; }
                    if (gameController.playerScripts[count, loop].touchDelay > 0) { continue; }
                    if ((gameController.disabledTID == count) && (gameController.disabledPID == loop)) { continue; }

                    tempCloseDistance = Vector3.Distance(gameController.playerTransform[count, loop].position, transform.position);

                    if (tempCloseDistance < 0.1f)
                    {
                        // Both players get touchDelay 25 so neither can touch again at once. The
                        // ball is knocked along the challenger's direction at 0.03, the closest
                        // player is frozen by disableMovementTimer 20, and control passes to the
                        // challenger.
                        gameController.playerScripts[closestTID, closestPID].touchDelay = 25;
                        gameController.playerScripts[count, loop].touchDelay = 25;

                        gameController.playerScripts[closestTID, closestPID].touchDelay = 25;

                        angle = gameController.playerScripts[count, loop].direction;

                        InterceptBall(angle);

                        //Second jump
                        gameController.playerScripts[closestTID, closestPID].disableMovementTimer = 20;

                        gameController.UpdateController(count, loop);

                        gameController.disabledTID = -1;
                        gameController.disabledPID = -1;

                        gameController.ResetAutopassReceivers();
                        gameController.ResetOffside();
                        gameController.RefFlagging(-1, 0);
                        gameController.teamTakingCorner = -1;

                        return;
                    }
                }
            }
        }
    }

    //Helper
    private float GetAngle(Vector2 from, Vector2 to)
    {
        // Direction from one point to another in the ball's angle convention, in [0, 360).
        // Atan2(dx, dy) minus 90 maps +x to 0 and -y to 90. Example: from (0, 0) to (0, -1) gives
        // 180 - 90 = 90; to (0, 1) gives -90, wrapped to 270.
        Vector2 diference = to - from;
        float angle = Mathf.Atan2(diference.x, diference.y) * Mathf.Rad2Deg - 90f;

        if (angle < 0f)
        {
            angle = angle + 360f;
        }

        return angle;
    }

    private float SpeedToHeAngle(float pSpeed, float pAng)
    {
        // The product with 0f makes ang 0 for any finite pAng, so the result is 0 for finite
        // inputs.
        float ang = 0f * pAng;

        return (pSpeed * ang) / 0.12f;
    }

    private float HeAngleToSpeed(float heA)
    {
        // Absolute value of zSpeed × 0.12. Example: -25 gives 3, which TopPost then divides by
        // 100.
        heA = heA * 0.12f;
        if (heA < 0f) { heA = 0f - heA; }

        return heA;
    }

    //KICKS / PASSES /SHOOTS
    public void DoLeftKick(float power, float shootDirection, bool isLowShot)
    {
        // Starts a kick along shootDirection. Power below 32 gives a fixed speed of 0.069 with a
        // low (10) or higher (20) lift.
        angle = shootDirection;

        if (power < 32)
        {
            speed = 0.069f;
            if (isLowShot == true)
            {
                zSpeed = 10f;
            }
            else
            {
                zSpeed = 20f;
            }
            // This early return skips the teamTakingCorner reset at the end, so a soft kick leaves
            // it as it was.
            return;
        }
        else
        {
            // For stronger kicks, fPower = power / 15 + 7, the base speed is fPower / 200, and the
            // lift goes from 10 to 50 in steps of 10; higher lifts then lose more speed. Example:
            // power 120 gives fPower 15, speed 0.075 and zSpeed 40, then speed 0.075 - 0.026 =
            // 0.049.
            float fPower = (power / 15f) + 7;

            speed = fPower / 200;

            if (fPower >= 16) { zSpeed = 50; }
            if ((fPower >= 14) && (fPower < 16)) { zSpeed = 40; }
            if ((fPower >= 12) && (fPower < 14)) { zSpeed = 30; }
            if ((fPower >= 10) && (fPower < 12)) { zSpeed = 20; }
            if (fPower < 10) { zSpeed = 10; }

            // From zSpeed 5 upward the deduction is 0.006 plus 0.0025 per 5 of zSpeed. The exact
            // float comparisons match because zSpeed was just set to whole values.
            if (zSpeed <= 0) { speed -= 0.005f; }
            if (zSpeed == 5) { speed -= 0.0085f; }
            if (zSpeed == 10) { speed -= 0.011f; }
            if (zSpeed == 15) { speed -= 0.0135f; }
            if (zSpeed == 20) { speed -= 0.016f; }
            if (zSpeed == 25) { speed -= 0.0185f; }
            if (zSpeed == 30) { speed -= 0.021f; }
            if (zSpeed == 35) { speed -= 0.0235f; }
            if (zSpeed == 40) { speed -= 0.026f; }
            if (zSpeed == 45) { speed -= 0.0285f; }
            if (zSpeed == 50) { speed -= 0.031f; }
        }

        gameController.teamTakingCorner = -1;
    }

    public float ForceThrowinAngleToField(float angle)
    {
        // Keeps a throw-in pointed into the pitch. From the right touchline (x > 0), angles are
        // clamped to 91–269, the leftward half. From the left, 89 < angle ≤ 180 becomes 89 and 180
        // < angle < 271 becomes 271, the rightward half. Example: 120 becomes 89 from the left,
        // but stays 120 from the right.
        if (gameController.throwInCoords.x > 0f)
        {
            //right to left
            if (angle < 91) { angle = 91; }
            if (angle > 269) { angle = 269; }
        }
        else
        {
            //left to right
            if ((angle > 89) && (angle <= 180)) { angle = 89; }
            if ((angle < 271) && (angle > 180)) { angle = 271; }
        }

        return angle;
    }

    public void DoThrowin(float distance, float shootDirection)
    {
        // Maps the distance to the target into a power p, then into speed and lift. The distance
        // bands give p of 2, 4, 6, 8, 9 or 10. Example: distance 2.0 gives p 6, which selects
        // speed 0.0383 and zSpeed 15.
        float p = 2;

        angle = shootDirection;

        if (distance < 1.25f) { p = 2; }
        if ((distance < 1.75f) && (distance >= 1.25f)) { p = 4; }
        if ((distance < 2.3f) && (distance >= 1.75f)) { p = 6; }
        if ((distance < 2.8f) && (distance >= 2.3f)) { p = 8; }
        if ((distance < 3.15f) && (distance >= 2.8f)) { p = 9; }
        if (distance >= 3.15f) { p = 10;}

        // Same table as DoThrowinByPower: speed from 0.03 to 0.045 in steps of about 0.0017, lift
        // from 5 to 30.
        if (p > 9)
        {
            speed = 0.045f;
            zSpeed = 30f;
        }
        else if (p > 8)
        {
            speed = 0.0433f;
            zSpeed = 25f;
        }
        else if (p > 7)
        {
            speed = 0.0416f;
            zSpeed = 20f;
        }
        else if (p > 6)
        {
            speed = 0.04f;
            zSpeed = 20f;
        }
        else if (p > 5)
        {
            speed = 0.0383f;
            zSpeed = 15f;
        }
        else if (p > 4)
        {
            speed = 0.0366f;
            zSpeed = 15f;
        }
        else if (p > 3)
        {
            speed = 0.035f;
            zSpeed = 10f;
        }
        else if (p > 2)
        {
            speed = 0.0333f;
            zSpeed = 10f;
        }
        else if (p > 1)
        {
            speed = 0.0316f;
            zSpeed = 5f;
        }
        else
        { 
            speed = 0.03f;
            zSpeed = 5f;
        }
    }

    public void DoThrowinByPower (float p, float shootDirection)
    {
        // Same table driven directly by p: any p of 1 or less gives the weakest throw, and any p
        // above 9 the strongest.
        angle = shootDirection;

        if (p > 9)
        {
            speed = 0.045f;
            zSpeed = 30f;
        }
        else if (p > 8)
        {
            speed = 0.0433f;
            zSpeed = 25f;
        }
        else if (p > 7)
        {
            speed = 0.0416f;
            zSpeed = 20f;
        }
        else if (p > 6)
        {
            speed = 0.04f;
            zSpeed = 20f;
        }
        else if (p > 5)
        {
            speed = 0.0383f;
            zSpeed = 15f;
        }
        else if (p > 4)
        {
            speed = 0.0366f;
            zSpeed = 15f;
        }
        else if (p > 3)
        {
            speed = 0.035f;
            zSpeed = 10f;
        }
        else if (p > 2)
        {
            speed = 0.0333f;
            zSpeed = 10f;
        }
        else if (p > 1)
        {
            speed = 0.0316f;
            zSpeed = 5f;
        }
        else
        { 
            speed = 0.03f;
            zSpeed = 5f;
        }
    }

    public void DoCornerKick()
    {
        // Aims the corner from its quadrant toward the pitch: the right side uses 170 or 190 and
        // the left side 10 or 350. Each is within 10° of the goal line and tilted toward the
        // middle, and up to ±5° of randomness is then added.
        float angleTemp = 0;

        //left top
        if (transform.position.x > 0)
        {
            //top right
            if (transform.position.y > 0)
            {
                angleTemp = 170;
            }
            else //bot right
            {
                angleTemp = 190;
            }
        }
        else
        {
            //top left
            if (transform.position.y > 0)
            {
                angleTemp = 10;
            }
            else //bot left
            {
                angleTemp = 350;
            }
        }

        angleTemp += Random.Range(-5f, 5f);

        speed = 0.069f;
        // Speed is fixed at 0.069 and lift is random from 40 to 55, so corners are always lofted.
        zSpeed = 40 + Random.Range(0f, 15f);
        angle = angleTemp;
    }

    public void DoAutoPass(int tID, int pID, float passingDir)
    {
        // Passes to a teammate within 4 units. It first looks in a 45° cone around passingDir,
        // then, if nobody is there, in a 135° cone. The closest player in the cone gets the ball;
        // if nobody qualifies, the ball goes along the passer's facing direction at 0.05.
        int passPID = -1;

        bool[] playerLockedOnPassDirection = new bool[10];
        bool receiverWasFound = false;

        float relativeAngle;
        float rotateAngle;
        float relativeAngleFinal;

        //Search first only for 45 degrees in view

        int loop;
        for (loop=0;loop<10;loop++)
        {
            if (loop == pID) { continue; }

            if (Vector2.Distance(gameController.playerTransform[tID, pID].position, gameController.playerTransform[tID, loop].position) > 4) { continue; }

            relativeAngle = GetAngle (gameController.playerTransform[tID, pID].position, gameController.playerTransform[tID, loop].position);
            // Rotates so that passingDir maps to 180, giving a teammate in line with the pass a
            // relativeAngleFinal of 180. Example: passingDir 90 and a teammate at 100 give 100 +
            // 90 = 190, inside 157.5–202.5.
            rotateAngle = 180 - passingDir;
            relativeAngleFinal = relativeAngle + rotateAngle;

            // A single wrap is enough, because relativeAngle is in [0, 360) and rotateAngle is in
            // (-180, 180] for passingDir in [0, 360).
            if (relativeAngleFinal >= 360) { relativeAngleFinal -= 360; }
            if (relativeAngleFinal < 0) { relativeAngleFinal += 360; }

            if ((relativeAngleFinal < 157.5f) || (relativeAngleFinal > 202.5f)) { continue; }

            passPID = loop;
            receiverWasFound = true;
            playerLockedOnPassDirection[loop] = true;
        }

        if (receiverWasFound == false)
        {
            for (loop=0;loop<10;loop++)
            {
                if (loop == pID) { continue; }

                if (Vector2.Distance(gameController.playerTransform[tID,pID].position, gameController.playerTransform[tID,loop].position) > 4) { continue; }

                relativeAngle = GetAngle (gameController.playerTransform[tID, pID].position, gameController.playerTransform[tID, loop].position);
                rotateAngle = 180 - passingDir;
                relativeAngleFinal = relativeAngle + rotateAngle;

                if (relativeAngleFinal >= 360) { relativeAngleFinal -= 360; }
                if (relativeAngleFinal < 0) { relativeAngleFinal += 360; }

                if ((relativeAngleFinal < 112.5f) || (relativeAngleFinal > 247.5f)) { continue; }

                passPID = loop;
                receiverWasFound = true;
                playerLockedOnPassDirection[loop] = true;
            }
        }

        // No receiver: a plain pass along the player's facing direction, with zSpeed left as it
        // was.
        if (passPID == -1)
        {
            angle = gameController.playerScripts[tID, pID].direction;
            speed = 0.05f;
            gameController.teamTakingCorner = -1;
            return;
        }

        //Now determine closest to shooter from flagged possible receivers
        int freePlayerID = 0;
        float tempDistance;
        // At least one player is flagged once this point is reached, so freePlayerID is always
        // replaced.
        float closestPlayerDistance = 100000f;

        //find closest!
        for (loop=0;loop<10;loop++)
        {
            if (playerLockedOnPassDirection[loop] == false) { continue; }

            tempDistance = Vector2.Distance(gameController.playerTransform[tID,pID].position, gameController.playerTransform[tID,loop].position);

            if (tempDistance < closestPlayerDistance)
            {
                closestPlayerDistance = tempDistance;
                freePlayerID = loop;
            }
        }

        //Now pass the ball to this player
        passPID = freePlayerID;
        gameController.ResetAutopassReceivers();
        // Other receiver flags are cleared first so only this player is marked.
        gameController.playerScripts[tID,passPID].isReceivingAutopass = true;

        angle = GetAngle (gameController.playerTransform[tID,pID].position, gameController.playerTransform[tID,passPID].position);
        // Pass speed grows with distance: distance / 50 + 0.02, clamped to 0.04–0.065. Example: 2
        // units gives 0.06; 0.5 units gives 0.03, raised to 0.04; 4 units gives 0.1, cut to 0.065.
        speed = (Vector2.Distance(gameController.playerTransform[tID,pID].position, gameController.playerTransform[tID,passPID].position) / 50) + 0.02f;

        if (speed < 0.04f) { speed = 0.04f; }
        if (speed > 0.065f) { speed = 0.065f; }

        // Autopasses always roll along the ground.
        zSpeed = 0f;

        gameController.SetDisableMovementForPresser();


        gameController.teamTakingCorner = -1;
    }

    private void InterceptBall ( float shootDirection )
    {
        // A contested ball is knocked along the given direction at a slow 0.03 on the ground.
        speed = 0.03f;
        zSpeed = 0f;
        angle = shootDirection;
    }

    public bool isBallAtOpponetsKeeperArea(int tID)
    {
        // True when the ball is in a penalty area (|x| ≤ 2.82, |y| ≥ 5.04) at the end selected by
        // homeSide and tID. With homeSide 1, team 0 needs the negative-y area and team 1 the
        // positive one; homeSide 2 is the reverse. For other homeSide or tID values, either area
        // counts.
        if (transform.position.x > 2.82f) { return false; }
        if (transform.position.x < -2.82f) { return false; }

        // The middle band is excluded first; the remaining checks only choose the end.
        if ((transform.position.y < 5.04f) && (transform.position.y > -5.04f)) { return false;}

        if ((gameController.homeSide == 1) && (tID == 0))
        {
            if (transform.position.y > -5.04f) { return false; }
        }

        if ((gameController.homeSide == 1) && (tID == 1))
        {
            if (transform.position.y < 5.04f) { return false; }
        }

        if ((gameController.homeSide == 2) && (tID == 0))
        {
            if (transform.position.y < 5.04f) { return false; }
        }

        if ((gameController.homeSide == 2) && (tID == 1))
        {
            if (transform.position.y > -5.04f) { return false; }
        }

        return true;
    }
}
