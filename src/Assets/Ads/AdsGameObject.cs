/*
 * Keeps one ad-handling object alive across scene loads: the first instance to wake registers
 * itself and persists, and any later copy destroys its own game object.
 */
using UnityEngine;

public class AdsGameObject : MonoBehaviour {

	private static AdsGameObject instance = null;
	private bool chartBoostInterstitialsEnabled = true;
	private bool interstitalRequested = false;

	public AdsGameObject()
	{
	}

	void Awake() {
		if(instance) {
			Destroy(gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// Any failed interstitial load turns the flag off, and nothing here turns it back on.
	/// </summary>
	void didFailToLoadInterstitialEvent(string location) {
		chartBoostInterstitialsEnabled = false;
	}
	
	public void ShowInterstital() {
	}
	
	public void RequestInterstital() {
	}
	
	public void BannerVisible(bool b) {

	}
}
