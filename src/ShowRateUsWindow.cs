/*
 * Opens the rate window on launch 3, 11 or 22, as counted by ImagePreview, while the revive flag
 * is 0.
 */
using UnityEngine;

public class ShowRateUsWindow : MonoBehaviour {
    public GameObject rateUsWindow;
	// Use this for initialization
	void Start () {
	    if(PlayerPrefs.GetInt("ReviveButtonPressed")==0)
	    {
            if(PlayerPrefs.GetInt("GameLaunchedCount") == 3 || PlayerPrefs.GetInt("GameLaunchedCount") == 11 || PlayerPrefs.GetInt("GameLaunchedCount") == 22 )
            {
                // Raising the count stops a reload of this scene from opening the window again.
                PlayerPrefs.SetInt("GameLaunchedCount",PlayerPrefs.GetInt("GameLaunchedCount")+1);
                rateUsWindow.SetActive(true);
            }
	    }
	}
}
