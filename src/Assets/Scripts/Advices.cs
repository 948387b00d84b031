/*
 * Draws control hints over the game for the first eight seconds after the component starts,
 * skipping frames while the game is paused. On iPhone and Android three touch hints are placed
 * near the bottom-right corner; on other platforms one larger keyboard hint is drawn instead.
 */
using UnityEngine;

public class Advices : MonoBehaviour 
{
	public Texture advice1;
	public Texture advice2;
	public Texture advice3;
	public Texture adviceKeyb;
	
	private float adviceRadius = 10f;
	/// <summary>
	/// Positions are percentages of screen width, measured from the right and bottom edges to each
	/// hint's centre.
	/// </summary>
	private Vector2 advice1Pos = new Vector2(20,46);
	private Vector2 advice2Pos = new Vector2(20,20);
	private Vector2 advice3Pos = new Vector2(45,8);
	private Vector2 adviceKeybPos = new Vector2(32,20);
	
	private float drawAdvicesTime;

	void Start()
	{
		drawAdvicesTime = Time.time + 8f;
	}
	
	void OnGUI() 
	{
		if(Vars.isGamePaused)
			return; 
		
		if(Time.time > drawAdvicesTime)
			return;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			// The rect's corner is the centre minus one radius; on a 1000-pixel-wide screen this
			// hint's centre is 200 px from the right, 460 px from the bottom, and it is 200 px
			// square.
			GUI.DrawTexture(new Rect(Screen.width - ConvertPercent(advice1Pos.x) - ConvertPercent(adviceRadius), Screen.height - ConvertPercent(advice1Pos.y) - ConvertPercent(adviceRadius), ConvertPercent(adviceRadius * 2), ConvertPercent(adviceRadius * 2)), advice1, ScaleMode.ScaleToFit, true);   	
			GUI.DrawTexture(new Rect(Screen.width - ConvertPercent(advice2Pos.x) - ConvertPercent(adviceRadius), Screen.height - ConvertPercent(advice2Pos.y) - ConvertPercent(adviceRadius), ConvertPercent(adviceRadius * 2), ConvertPercent(adviceRadius * 2)), advice2, ScaleMode.ScaleToFit, true);   	
			GUI.DrawTexture(new Rect(Screen.width - ConvertPercent(advice3Pos.x) - ConvertPercent(adviceRadius), Screen.height - ConvertPercent(advice3Pos.y) - ConvertPercent(adviceRadius), ConvertPercent(adviceRadius * 2), ConvertPercent(adviceRadius * 2)), advice3, ScaleMode.ScaleToFit, true);   	
		}
		else
		{
			GUI.DrawTexture(new Rect(Screen.width - ConvertPercent(adviceKeybPos.x) - ConvertPercent(adviceRadius),Screen.height - ConvertPercent(adviceKeybPos.y) - ConvertPercent(adviceRadius), ConvertPercent(adviceRadius * 4), ConvertPercent(adviceRadius * 4)), adviceKeyb, ScaleMode.ScaleToFit, true);   	
		}
	}
	
	private float ConvertPercent(float val)
	{
		// Equals width × val / 100, so height percentages also scale by width; val 10 on an
		// 800-pixel-wide screen gives 80.
		return Screen.width / (100 / val);
	}
}
