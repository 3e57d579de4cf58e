/*
 * Picks the Image sprite once in Start: the Russian sprite when the system language is Russian,
 * and the English one for every other language.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameNameLanguage : MonoBehaviour {

    public string DetectLanguage()
    {
            return Application.systemLanguage.ToString();
    }
    private TextAsset languageFile;
    public Sprite en;
    public Sprite ru;
	// Use this for initialization
	void Start () {
        languageFile = (TextAsset)Resources.Load("Localization/" + DetectLanguage());
        if (DetectLanguage() == "Russian")
        {
          gameObject.GetComponent<Image>().sprite = ru;  
        }
        if (DetectLanguage() != "Russian")
        {
            gameObject.GetComponent<Image>().sprite = en; 
        }
	}
}
