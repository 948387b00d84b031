/*
 * Moves a referee sprite along a fixed vertical line at x = ±5.5 and animates it. FixedUpdate
 * counts down the flag timer and steps the referee toward a target y taken from one team's extreme
 * player. Update then picks a sprite from speed, direction and flag state. SetFlagging freezes
 * movement, and state 2 clears itself after 100 fixed steps.
 */
using UnityEngine;

public class LineRef : MonoBehaviour {

	private GameController gameController;
	
	private SpriteRenderer refFrames;

	private SpriteManager spriteManager;

	private Vector2 wantedCoords;

	private Transform spritesTransform;

	public int refID;

	private int flagging = 0;

	public int flaggingTimer;
	
	private float frameCounter;

	private int frameInc;
	
	private float speed = 0f;

	private float direction;
	void  Awake (){
		spritesTransform = transform.FindChild("Sprites");
		
		refFrames = spritesTransform.transform.FindChild("spriteRenderer").GetComponent<SpriteRenderer>();
		
		spriteManager = GameObject.FindGameObjectWithTag("SpriteManager").GetComponent<SpriteManager>();

	}
	// Use this for initialization
	void  Start (){

		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	
	}
	
	// Update is called once per frame
	void  Update (){
		if (Vars.isGamePaused == true){
			return;
		}

		ChangeFrames();

		
		// Ties z to y so that sprites lower on the screen sort in front of higher ones.
		spritesTransform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y / 100f);

	}
	
	
	void  FixedUpdate (){

		if (Vars.isGamePaused == true){
			return;
		}

		// Only state 2 counts down; state 1 holds until SetFlagging changes it.
		if (flagging == 2){
			flaggingTimer--;
			if (flaggingTimer == 0){
				flagging = 0;
			}
		}
	
		MoveRef();

	
	}
	
	void ChangeFrames(){

		
		int frameOffset = 0;

		frameCounter += speed * Time.deltaTime;
		
		// speed is at most 0.02, so at 60 fps the counter gains about 0.00033 per frame and needs
		// roughly 13 frames per animation step.
		if (frameCounter > 0.004f){
			frameInc++;
			frameCounter = 0f;
			if (frameInc == 4){
				frameInc = 0;
			}
		}
		
		if (speed == 0f){
			frameInc = 0;
		}
		

		// MoveRef only sets 90 or 270, so these two ranges pick the down row (0) or the up row
		// (3).
		if (direction >= 67.5f && direction < 112.5f){
			frameOffset = 0;
		}
		
		if (direction >= 247.5f && direction < 292.5f){
			frameOffset = 3;
		}
		
		// A cycle of frameInc 0,1,2,3 shows base, base+1, base, base+2.
		if (frameInc == 1){
			frameOffset++;
		}
		if (frameInc == 3){
			frameOffset += 2;
		}
		

		// Flag poses replace the walk frames; each referee has its own pair at indices 6–9.
		if (refID == 0 && flagging == 1){
			frameOffset = 7;
		}
		if (refID == 0 && flagging == 2){
			frameOffset = 6;
		}
		if (refID == 1 && flagging == 1){
			frameOffset = 9;
		}
		if (refID == 1 && flagging == 2){
			frameOffset = 8;
		}
		
		refFrames.sprite = spriteManager.refSprites[frameOffset];

	}

	void MoveRef(){

		if (flagging > 0){
			return;
		}

		int sideOffset = 0;

		float X = 0f;
		float Y = 0f;


		if (refID == 0){
			X = -5.5f;
			if (gameController.homeSide == 1){
				sideOffset = 0;
			} else {
				sideOffset = 1;
			}
		
			// Y starts at 0, so if every tracked player is at or below 0 the target stays at 0.
			for (int i = 0; i < 10; i++){
				if (gameController.playerTransform[sideOffset, i].position.y > Y){
					Y = gameController.playerTransform[sideOffset, i].position.y;
					if (Y > 7.2f){
						Y = 7.2f;
					}
				}
			}
		} else {
			X = 5.5f;
			if (gameController.homeSide == 2){
				sideOffset = 0;
			} else {
				sideOffset = 1;
			}
		
			for (int i = 0; i < 10; i++){
				if (gameController.playerTransform[sideOffset, i].position.y < Y){
					Y = gameController.playerTransform[sideOffset, i].position.y;
					if (Y < -7.2f){
						Y = -7.2f;
					}
				}
			}
		}
		

		wantedCoords = new Vector2(X, Y);



		// Movement subtracts sin, so 270° (sin −1) raises y.
		if (wantedCoords.y > transform.position.y){
			direction = 270f;
		} else {
			direction = 90f;		
		}
		
		
		float dist = Vector2.Distance(transform.position, wantedCoords);
		
		speed = 0.00f;
		
		// Speed steps with distance, and under 0.02 it stays 0 to avoid jitter; for example, dist
		// 0.3 moves 0.01 per fixed step.
		if (dist < 0.1f && dist >= 0.02f){
			speed = 0.004f;
		}
		if (dist < 0.18f && dist >= 0.1f){
			speed = 0.006f;
		}
		if (dist < 0.26f && dist >= 0.18f){
			speed = 0.008f;
		}
		if (dist < 0.34f && dist >= 0.26f){
			speed = 0.01f;
		}
		if (dist < 0.42f && dist >= 0.34f){
			speed = 0.012f;
		}
		if (dist < 0.5f && dist >= 0.42f){
			speed = 0.014f;
		}
		if (dist < 0.58f && dist >= 0.5f){
			speed = 0.016f;
		}
		if (dist >= 0.58f){
			speed = 0.02f;
		}

		
		float XMov = Mathf.Cos(Mathf.Deg2Rad*direction)*speed;
		float newX = transform.position.x + XMov;
		float YMov = Mathf.Sin(Mathf.Deg2Rad*direction)*speed;
		float newY = transform.position.y - YMov;
		
		transform.position = new Vector2(newX, newY);
	}

	public void SetFlagging (int _flagging){
		flagging = _flagging;
		if (flagging == 2){
			flaggingTimer = 100;
		}
	}
}
