/*
 * Counts the visits to one screen type since its full-screen ad last showed. The enum value of
 * that type sets the count at which the ad is due.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class AdMobInterstial : MonoBehaviour {
	public enum InterstialShowWindow {
		MainMenu = 0,
		LevelEnd = 3,
	};
	public int viewsToShow;
	public int viewsCurrent;
	public InterstialShowWindow interstialWindow;


	public AdMobInterstial(InterstialShowWindow window){
		this.interstialWindow = window;
		// MainMenu gives 0, so the ad is due on every visit. With LevelEnd's 3, the count goes
		// 0→1→2→3 over three visits and the ad shows on the fourth.
		this.viewsToShow = (int)interstialWindow;
		this.viewsCurrent = 0;
	}

	public bool ContainsThisInterestial(InterstialShowWindow scene){

		return interstialWindow == scene;
	}


	public bool CheckRequirementsToShow(){
		// Only an exact match counts as due, so the count must be reset after each show.
		return this.viewsToShow == this.viewsCurrent;
	}

	public void ResetViews(){
		this.viewsCurrent = 0;
	}

	public void IncreaseViewsBy(int ammount){
		this.viewsCurrent += ammount;
	}



}
