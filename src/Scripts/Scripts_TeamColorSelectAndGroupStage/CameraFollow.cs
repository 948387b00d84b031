using UnityEngine;

/// <summary>
/// Follows the ball with the main camera, keeping the view inside the pitch.
/// The zoom (orthographic size) comes from PlayerPrefs "cameraSize", 2..3.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	private const float defaultSize = 2.5f;
	private const float minSize = 2f;
	private const float maxSize = 3f;
	
	//pitch edges: touchlines (Ball throw-in check) and goal lines, and a margin around them so lines and goals show
	private const float touchline = 5.4f;
	private const float goalLine = 7.2f;
	private const float margin = 0.5f;
	
	private const float smoothTime = 0.15f;
	private const float maxSpeed = 100f;
	
	private Camera cam;
	private GameController gameController;
	private Vector3 velocity;
	
	void Awake()
	{
		cam = GetComponent<Camera>();
	}
	
	void Start()
	{
		GameObject controllerObject = GameObject.FindGameObjectWithTag("GameController");
		if(controllerObject != null)
			gameController = controllerObject.GetComponent<GameController>();
		
		InitCamera();
	}
	
	void Update()
	{
		if(gameController == null || gameController.ballTransform == null)
			return;
		
		Vector3 target = ClampToPitch(gameController.ballTransform.position);
		transform.position = Vector3.SmoothDamp(transform.position, target, ref velocity, smoothTime, maxSpeed, Time.deltaTime);
		
		//the view may not leave the pitch while catching up either
		transform.position = ClampToPitch(transform.position);
	}
	
	/// <summary>
	/// Applies the saved zoom and puts the camera straight onto the ball (or keeps it inside the pitch)
	/// </summary>
	public void InitCamera()
	{
		cam.orthographicSize = Mathf.Clamp(PlayerPrefs.GetFloat("cameraSize", defaultSize), minSize, maxSize);
		velocity = Vector3.zero;
		
		Vector3 target = transform.position;
		if(gameController != null && gameController.ballTransform != null)
			target = gameController.ballTransform.position;
		
		transform.position = ClampToPitch(target);
	}
	
	/// <summary>
	/// Camera position for the given point such that the view stays inside the pitch; keeps the camera's z
	/// </summary>
	private Vector3 ClampToPitch(Vector3 point)
	{
		float halfHeight = cam.orthographicSize;
		float halfWidth = cam.orthographicSize * Screen.width / Screen.height;
		
		return new Vector3(ClampAxis(point.x, touchline + margin - halfWidth), ClampAxis(point.y, goalLine + margin - halfHeight), transform.position.z);
	}
	
	/// <summary>
	/// Clamps to -limit..limit, or centres when the view is wider than the pitch
	/// </summary>
	private float ClampAxis(float value, float limit)
	{
		if(limit <= 0)
			return 0;
		
		return Mathf.Clamp(value, -limit, limit);
	}
}
