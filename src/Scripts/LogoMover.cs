/*
 * Fills one team's logo, short name, star rating and flag sprites from the chosen nation, then
 * slides this object vertically across the screen once and hides the found logo object when it
 * passes the far edge. Start picks the team at index 0 or 1 by isLeft, places the object at its
 * start point and begins the motion. Update then calls Move each frame unless the game is paused.
 */
using UnityEngine;

public class LogoMover : MonoBehaviour {

	public bool isLeft;

	/// <summary>
	/// Set in Start and cleared once the far edge is passed, so the slide runs only once.
	/// </summary>
	bool isMoving;

	Transform _transform;

	SpriteManager spriteManager;

	void Start () {
		spriteManager = GameObject.FindGameObjectWithTag ("SpriteManager").GetComponent<SpriteManager>();
		if (isLeft)
		{
			_transform = GameObject.Find("LogoH").transform;
			_transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + WorldCupManager._nations[Vars.natID[0]].longname);
			_transform.FindChild("Teamname").transform.GetComponent<TextMesh>().text = WorldCupManager._nations[Vars.natID[0]].shortname;
			// teamSkill is read as 1-based here: a skill of 3 selects stars[2].
			_transform.FindChild("Stars").GetComponent<SpriteRenderer>().sprite = spriteManager.stars[Vars.teamSkill[0]-1];

			GameObject.Find("ScoreH").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + WorldCupManager._nations[Vars.natID[0]].longname);
			GameObject.Find("FlagH").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + WorldCupManager._nations[Vars.natID[0]].longname);
		}
		else
		{
			_transform = GameObject.Find("LogoA").transform;
			_transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + WorldCupManager._nations[Vars.natID[1]].longname);
			_transform.FindChild("Teamname").transform.GetComponent<TextMesh>().text = WorldCupManager._nations[Vars.natID[1]].shortname;
			_transform.FindChild("Stars").GetComponent<SpriteRenderer>().sprite = spriteManager.stars[Vars.teamSkill[1]-1];

			GameObject.Find("ScoreA").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + WorldCupManager._nations[Vars.natID[1]].longname);
			GameObject.Find("FlagA").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Flags/" + WorldCupManager._nations[Vars.natID[1]].longname);
		}

		ResetPosition ();

		isMoving = true;
	}

	void Update ()
	{
		if (Vars.isGamePaused)
			return;

		if (isMoving) {
			Move();
		}
	}

	public void ResetPosition() {
		if (isLeft) {
			// The left object starts above the screen and moves down; the right one starts below
			// and moves up.
			transform.position = new Vector3(-1f, 4f, -0.1f);
		}
		else {
			transform.position = new Vector3(1f, -4f, -0.1f);
		}
	}

	public void Move() {
		float speed = 4;
		if (isLeft) {
			// Between y 0 and 0.3 the speed drops from 4 to 0.1 units per second, so the logo
			// lingers near the centre for about 3 seconds.
			if (transform.position.y < 0.3f && transform.position.y > 0) {
				speed = 0.1f;
			}
			transform.Translate(-Vector2.up * speed * Time.deltaTime);
			if (transform.position.y < -4) {
				// Clearing isMoving stops Update from calling Move again after the logo is hidden.
				isMoving = false;
				_transform.gameObject.SetActive(false);
			}
		}
		else {
			if (transform.position.y > -0.3f && transform.position.y < 0)
				speed = 0.1f;
			transform.Translate (Vector2.up * speed * Time.deltaTime);
			if (transform.position.y > 4) {
				isMoving = false;
				_transform.gameObject.SetActive(false);
			}
		}
	}
}
