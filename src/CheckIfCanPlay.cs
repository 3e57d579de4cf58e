/*
 * Keeps the AudioSource on this object in step with the saved mute settings. It checks them on
 * enable and again every frame, so a toggle takes effect at once.
 */
using UnityEngine;

public class CheckIfCanPlay : MonoBehaviour {
    public bool checkSFX;
    public bool checkOST;
    
    void OnEnable()
    {
        // && binds tighter than ||, so each setting mutes only when its own flag is set.
        if (PlayerPrefs.GetInt("MuteSFX")==1 && audio && checkSFX || PlayerPrefs.GetInt("MuteOST")==1 && audio &&checkOST)
        {
            audio.mute = true;
        }
        else if (audio) audio.mute = false;

    }
    
    
    void Update () {
        if (PlayerPrefs.GetInt("MuteSFX")==1 && audio && checkSFX || PlayerPrefs.GetInt("MuteOST")==1 && audio &&checkOST)
        {
            audio.mute = true;
        }
        else if (audio) audio.mute = false;
    }
    
}
