/*
 * Turns touch input on Android and iOS, or keyboard axes and fire buttons elsewhere, into a
 * joystick position (joyTouch) and three button states. Update rebuilds these each frame, and
 * OnGUI clamps and draws the pad on mobile. Positions are kept as percentages of screen width in
 * Vars and converted to pixels through ConvertPercent. Other code reads the results through
 * GetJoystickCenter, joyTouch, GetButton and power. PowerCalculations builds up power while button
 * A is held.
 */
using UnityEngine;

public class Joystick : MonoBehaviour {
	

	public Texture touchBig, touchSmall, fireA, fireB, fireC;
	
	// Experimental multitouch stuff.
	private Vector2 joystickCenter, fireAPos = new Vector2(10.4167f, 29.1666f), fireBPos = new Vector2(10.4167f, 10.4167f), fireCPos = new Vector2(29.1666f, 10.4167f);
	public Vector2 joyTouch;
	private float fireButtonRadius = 8.33f, touchBigRadius = 8.33f, touchSmallRadius = 2.0833f, deadZone = 0.5f, touchArea = 41.25f;
	/// <summary>
	/// Pressed state for buttons A, B and C, indexed 0 to 2.
	/// </summary>
	private bool[] m_button;
	private float m_power;
	
	public float power
	{
		get
		{
	        return m_power;
		}
		set
		{
	        m_power = value;
		}
	}
	
	// Use this for initialization
	void Awake() {

		// Allocated in Awake so the array exists before Start, Update or GetButton first run.
		m_button = new bool[3];
	}
	
	void Start() {
		// Restores the pad position last stored in Vars, so a moved pad keeps its place.
		joystickCenter = new Vector2(Vars.joystickCenterX,Vars.joystickCenterY);
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			GameObject.Find("fireA").GetComponent<SpriteRenderer> ().enabled = true;
			GameObject.Find("fireB").GetComponent<SpriteRenderer> ().enabled = true;
			GameObject.Find("fireC").GetComponent<SpriteRenderer> ().enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			bool found = false;

			// Touch buttons count as pressed only while a touch covers them, so all are cleared
			// each frame.
			for (int i = 0; i < 3; i++) {
				m_button[i] = false;
			}
			
			foreach (Touch touch in Input.touches) {
				// Update Joystick
				if (!Vars.isGamePaused && !Vars.lockPadPos && touch.phase == TouchPhase.Began && Vector2.Distance (Vector2.zero, touch.position) < ConvertPercent (50)) {
					// Stores the new centre as percent of width; a new touch within half the
					// screen width of the bottom-left corner moves the pad there.
					Vars.joystickCenterX = GetPercent (touch.position.x);
					Vars.joystickCenterY = GetPercent (touch.position.y);
					joystickCenter = new Vector2 (Vars.joystickCenterX, Vars.joystickCenterY);
				}

				if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
					// Check if touch is in valid movement region
					if (Vector2.Distance (touch.position, GetJoystickCenter ()) < ConvertPercent (touchArea)) {
						// With several touches inside the area, the last one in Input.touches sets
						// joyTouch.
						found = true;
						joyTouch = touch.position;
					}
					// Dead zone: at 1920 px width, 0.5% is 9.6 px, and touches this close snap to
					// the centre.
					if (Vector2.Distance (touch.position, GetJoystickCenter ()) < ConvertPercent (deadZone)) {
						joyTouch = GetJoystickCenter ();
					}
				
					// Check if touch is a button press
					if (Vector2.Distance (touch.position, new Vector2 (Screen.width - ConvertPercent (fireAPos.x), ConvertPercent (fireAPos.y))) < ConvertPercent (fireButtonRadius)) {
						m_button [0] = true;
					}
					if (Vector2.Distance (touch.position, new Vector2 (Screen.width - ConvertPercent (fireBPos.x), ConvertPercent (fireBPos.y))) < ConvertPercent (fireButtonRadius)) {
						m_button [1] = true;
					}
					if (Vector2.Distance (touch.position, new Vector2 (Screen.width - ConvertPercent (fireCPos.x), ConvertPercent (fireCPos.y))) < ConvertPercent (fireButtonRadius)) {
						m_button [2] = true;
					}
				}
			}
			
			// No touch in the movement area returns the stick to rest at the centre.
			if (!found) {
				joyTouch = GetJoystickCenter ();
			}
		} else {
			// Keyboard
			float moveHorizontal = Input.GetAxis ("Horizontal")*100;
			float moveVertical = Input.GetAxis ("Vertical")*100;
			
			joyTouch = GetJoystickCenter() + new Vector2(moveHorizontal,moveVertical);
			if (Input.GetButton ("Fire1")) {
				m_button[0] = true;
			} else {
				m_button[0] = false;
			}
			if (Input.GetButton ("Fire2")) {
				m_button[1] = true;
			} else {
				m_button[1] = false;
			}
			if (Input.GetButton ("Fire3")) {
				m_button[2] = true;
			} else {
				m_button[2] = false;
			}	
		}
	}

	/// <summary>
	/// Action 1 adds 4 per call while A is held, capped at 150 (the 38th call reaches 152 and is
	/// clamped). Any other action resets power to 0 once A is released.
	/// </summary>
	public void PowerCalculations(int action) {
		// Touch & Hold button A
		if (action == 1) {
			if (!m_button [0])
				return;
			power += 4f;
			if (power > 150)
				power = 150;
		} else {
			if (!m_button [0]) {
				power = 0;
			}
		}
	}
	
	void OnGUI () {		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			// Joystick Pad at center of screen
			if (!Vars.isGamePaused) {
			// GUI rectangles count y from the top, while touch positions count from the bottom,
			// hence Screen.height minus y.
			GUI.DrawTexture (new Rect (ConvertPercent(joystickCenter.x) - ConvertPercent(touchBigRadius),
			                           Screen.height - ConvertPercent(joystickCenter.y) - ConvertPercent (touchBigRadius),
			                           ConvertPercent (touchBigRadius * 2), ConvertPercent (touchBigRadius * 2)), touchBig, ScaleMode.ScaleToFit, true);
			}
			// Clamp the pad to the normalized magnitude * touchbigradius - touchSmallRadius
			float dist = Vector2.Distance(joyTouch,GetJoystickCenter());
			if (dist > ConvertPercent(deadZone) && dist > ConvertPercent(touchBigRadius) - ConvertPercent(touchSmallRadius)) {
				Vector2 posVector = joyTouch - GetJoystickCenter();
				// Keeps the knob inside the pad: at 1920 px width, its centre stays within 160 -
				// 40 = 120 px of the pad centre. Update overwrites this value next frame.
				joyTouch = posVector.normalized * (ConvertPercent(touchBigRadius) - ConvertPercent(touchSmallRadius)) + GetJoystickCenter();
			}
			// Joystick
			if (!Vars.isGamePaused) {
			GUI.DrawTexture (new Rect (joyTouch.x - ConvertPercent(touchSmallRadius),
			                           Screen.height - joyTouch.y - ConvertPercent(touchSmallRadius),
			                           ConvertPercent (touchSmallRadius * 2), ConvertPercent (touchSmallRadius * 2)), touchSmall, ScaleMode.ScaleToFit, true);
			}
			if (!Vars.isGamePaused) {
			GUI.DrawTexture (new Rect (Screen.width - ConvertPercent(fireAPos.x) - ConvertPercent(fireButtonRadius),
			                           Screen.height - ConvertPercent(fireAPos.y) - ConvertPercent (fireButtonRadius),
			                           ConvertPercent (fireButtonRadius * 2), ConvertPercent (fireButtonRadius * 2)), fireA, ScaleMode.ScaleToFit, true);
			}
			if (!Vars.isGamePaused) {
			GUI.DrawTexture (new Rect (Screen.width - ConvertPercent(fireBPos.x) - ConvertPercent(fireButtonRadius),
			                           Screen.height - ConvertPercent(fireBPos.y) - ConvertPercent (fireButtonRadius),
			                           ConvertPercent (fireButtonRadius * 2), ConvertPercent (fireButtonRadius * 2)), fireB, ScaleMode.ScaleToFit, true);
			}
			if (!Vars.isGamePaused) {
			GUI.DrawTexture (new Rect (Screen.width - ConvertPercent(fireCPos.x) - ConvertPercent(fireButtonRadius),
			                           Screen.height - ConvertPercent(fireCPos.y) - ConvertPercent (fireButtonRadius),
			                           ConvertPercent (fireButtonRadius * 2), ConvertPercent (fireButtonRadius * 2)), fireC, ScaleMode.ScaleToFit, true);
			}
		}
	}
	
	private float ConvertPercent(float val) {
		// Returns val percent of screen width in pixels, e.g. 50 on 1920 px gives 960. Both axes
		// use width, so positions scale with width only.
		return Screen.width / (100 / val);
	}
	
	private float GetPercent(float val) {
		// Inverse of ConvertPercent: 960 px on 1920 px width gives 50.
		return (100.0f / Screen.width) * val;
	}
	
	public Vector2 GetJoystickCenter() {
		return new Vector2(ConvertPercent(joystickCenter.x),ConvertPercent(joystickCenter.y));
	}
	
	public bool GetButton(int id) {
		// id must be 0, 1 or 2; other values are outside the array.
		return m_button[id];
	}
}
