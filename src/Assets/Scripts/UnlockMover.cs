/*
 * Slides an unlock panel in from the right and then out to the left, as a three-state animation
 * that isAnimating drives each frame.
 */
using UnityEngine;

public class UnlockMover : MonoBehaviour {

	public int isAnimating;
	Vector3 currentVelocity;

	float hidePos = 20f;
	float orgZAxis;

	public Sprite[] stars;

	// Use this for initialization
	void Awake () {
		orgZAxis = transform.localPosition.z;
		// Starts off-screen at x = 20, so nothing shows until ShowUnlockMenu sets state 1.
		transform.localPosition = new Vector3(hidePos, 0, orgZAxis);
		stars = Resources.LoadAll<Sprite>("stars");
	}

	// Update is called once per frame
	void Update () {
		if(isAnimating > 0)
			AnimateMenus();
	}

	void AnimateMenus(){
		
		float smoothTime = 0.5f;
		float maxSpeed = 10f;
		// State 1 eases toward x = 0 and hands over to state 2 once within 0.01, so the panel
		// moves straight on without pausing.
		if(isAnimating == 1){
			transform.localPosition = Vector3.SmoothDamp(transform.localPosition, new Vector3( 0, 0, orgZAxis), ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
			if(Vector3.Distance(transform.localPosition, new Vector3( 0, 0, orgZAxis)) < 0.01f)
				isAnimating = 2;
		}
		
		if(isAnimating == 2){
			transform.localPosition = Vector3.SmoothDamp(transform.localPosition, new Vector3( -hidePos, 0, orgZAxis), ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
			
			if(Vector3.Distance(transform.localPosition, new Vector3( -hidePos, 0, orgZAxis)) < 0.1f){
				isAnimating =0;
				// Snapping back to x = 20 readies the panel for the next ShowUnlockMenu call.
				transform.localPosition = new Vector3(hidePos, 0, orgZAxis);

			}
		}
	}

	public void ShowUnlockMenu(int starAmount){
		isAnimating = 1;
		// The sprite changes only above 2 stars; for example, 3 picks stars[2].
		if(starAmount > 2)
			GameObject.Find("StarRenderer").GetComponent<SpriteRenderer>().sprite = stars[starAmount-1];


	}

}
