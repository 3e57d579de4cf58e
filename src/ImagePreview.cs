/*
 * Counts launches in player prefs and shows a preview image that matches the language. It then
 * starts an analytics session and loads MainMenu after five seconds. ShowRateUsWindow reads the
 * launch count and the revive flag set here.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ImagePreview : MonoBehaviour {
    public Sprite enPreview;
    public Sprite ruPreview;
    
    public string DetectLanguage()
    {
            return Application.systemLanguage.ToString();
    }


	// Use this for initialization
    TextAsset languageFile;
	void Start () {
        // On the first launch the count starts at 1 and the revive flag is cleared.
        if(!PlayerPrefs.HasKey("GameLaunchedCount"))
        {
            PlayerPrefs.SetInt("GameLaunchedCount",1);
            PlayerPrefs.SetInt("ReviveButtonPressed",0);
        }
        else
        {
            PlayerPrefs.SetInt("GameLaunchedCount",PlayerPrefs.GetInt("GameLaunchedCount")+1);
        }

        languageFile = (TextAsset)Resources.Load("Localization/" + DetectLanguage() + ".xml");
	    if (DetectLanguage() == "Russian")
	    {
	        gameObject.GetComponent<Image>().sprite = ruPreview;  
	    }
	    if (DetectLanguage() != "Russian")
	    {
	        gameObject.GetComponent<Image>().sprite = enPreview; 
	    }
        googleAnalytics.StartSession();
        StartCoroutine(showPreview());
	}

    public GoogleAnalyticsV3 googleAnalytics;
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator showPreview() {
        // WaitForSeconds runs on scaled time, so a time scale of zero would hold the preview.
        yield return new WaitForSeconds(5);
        Application.LoadLevel("MainMenu");
    }


}
