/*
 * Slides three menu panels in and out. ShowMenu records a target and sets isAnimating; each frame,
 * Update then eases the current panel toward x = -hidePos and the target toward the origin. When
 * the target comes within 0.01 of the origin, all panels are parked at x = +hidePos, the target is
 * snapped back in and becomes currentMenu, and the animation ends. Hiding every menu is done by
 * showing MenuNull.
 */
using UnityEngine;

public class IngameMenuHandler : MonoBehaviour
	{

	private Transform menuNull;
	private Transform menuFinalResult;
	private Transform menuQuit;
	
	public Sprite[] checkBox;
	public CameraFollow cameraFollow;
	
	/// <summary>
	/// Public so IngameButtonHandler can ignore clicks during a slide.
	/// </summary>
	public bool isAnimating = false;
	private IngameMenuID menuToShow;
	private IngameMenuID currentMenu;
	/// <summary>
	/// Panels wait at +hidePos and leave toward -hidePos.
	/// </summary>
	private float hidePos = 20;		//how far it will fly the menu out of the screen
	
	private void Start()
		{
		menuNull = GameObject.Find ("MenuNull").transform;
		menuFinalResult = GameObject.Find ("MenuFinalResult").transform;
		menuQuit = GameObject.Find ("MenuQuit").transform;
		// Replaces any inspector value; index 0 is the enabled look and index 1 the disabled look.
		checkBox = Resources.LoadAll<Sprite>("checkBox");		
		cameraFollow = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFollow>();
		HideMenus();
		}

	private void Update ()
		{
		if (isAnimating) {
			AnimateMenus();
			}
		}
	
	private void AnimateMenus ()
		{
		//set menu to show (to be in the view) by its name
		Transform transformToShow = menuNull;
		Transform transformToHide = menuNull;
		
		if (currentMenu == IngameMenuID.MenuNull) {
			transformToHide = menuNull;
			}
		if (currentMenu == IngameMenuID.MenuFinalResult) {
			transformToHide = menuFinalResult;
			}
		if (currentMenu == IngameMenuID.MenuQuit) {
			transformToHide = menuQuit;
			}
		
		if (menuToShow == IngameMenuID.MenuNull) {
			transformToShow = menuNull;
			}
		if (menuToShow == IngameMenuID.MenuFinalResult) {
			transformToShow = menuFinalResult;
			}
		if (menuToShow == IngameMenuID.MenuQuit) {
			transformToShow = menuQuit;
			}
				
		// The factor deltaTime*10 moves a panel a fraction of its remaining gap each frame, about
		// a sixth at 60 fps, so the motion slows as it nears the end.
		transformToHide.localPosition = Vector3.Lerp(transformToHide.localPosition, new Vector3(-1*hidePos, 0, -0.3f), Time.deltaTime * 10);
		transformToShow.localPosition = Vector3.Lerp(transformToShow.localPosition, new Vector3(0, 0, -0.3f), Time.deltaTime * 10);
			
		if (Vector3.Distance(transformToShow.localPosition, new Vector3(0, 0, -0.3f)) < 0.01f) {
			// This also parks the panel just shown, so the next line must follow it to put the
			// target back at the origin.
			HideMenus();
			transformToShow.localPosition = new Vector3(0, 0, -0.3f);
			currentMenu = menuToShow;
			isAnimating = false;
			}
		}
	
	private void HideMenus()
		{
		menuNull.transform.localPosition = new Vector3(hidePos, 0, -0.3f);
		menuFinalResult.transform.localPosition = new Vector3(hidePos, 0, -0.3f);
		menuQuit.transform.localPosition = new Vector3(hidePos, 0, -0.3f);
		}
	
	public void ShowMenu (IngameMenuID menuID)
		{
		menuToShow = menuID;
		isAnimating = true;
		}
		
	public void SaveJoysticPosition ()
		{
		// Stores the current Vars joystick centre under fixed PlayerPrefs keys.
		PlayerPrefs.SetFloat("joystickCenterX", Vars.joystickCenterX);
		PlayerPrefs.SetFloat("joystickCenterY", Vars.joystickCenterY);
		}
		
	}
