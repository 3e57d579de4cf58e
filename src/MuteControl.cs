/*
 * Drives a mute toggle button. MuteSFX or MuteOST flips the saved 0/1 value, and Update redraws
 * the button every frame with the sprite at that index, so buttonStatesImg needs two entries.
 */
using UnityEngine;
using UnityEngine.UI;
public class MuteControl : MonoBehaviour {

    public Sprite[] buttonStatesImg;
    public bool SFX;
    public bool OST;
    void Update () {
        if (SFX)
        {
            GetComponent<Image>().sprite = buttonStatesImg[PlayerPrefs.GetInt("MuteSFX")];
        }
        if (OST)
        {
            // When both flags are set, the music setting's sprite wins.
            GetComponent<Image>().sprite = buttonStatesImg[PlayerPrefs.GetInt("MuteOST")];
        }
    }
    
    public void MuteSFX()
    {
        // A missing key is stored as 0, so the first press leaves sound unmuted; later presses
        // switch between 1 and 0.
        if (!PlayerPrefs.HasKey("MuteSFX"))
        {
            PlayerPrefs.SetInt("MuteSFX",0);
        }
        else
        {
            if (PlayerPrefs.GetInt("MuteSFX") == 1)
            {
                PlayerPrefs.SetInt("MuteSFX",0);
            }
            else PlayerPrefs.SetInt("MuteSFX",1);
        }
    }
    public void MuteOST()
    {
        if (!PlayerPrefs.HasKey("MuteOST"))
        {
            PlayerPrefs.SetInt("MuteOST",0);
        }
        else
        {
            if (PlayerPrefs.GetInt("MuteOST") == 1)
            {
                PlayerPrefs.SetInt("MuteOST",0);
            }
            else PlayerPrefs.SetInt("MuteOST",1);
        }
    }
    
}
