/*
 * Stores ReviveButtonPressed as 1 in PlayerPrefs when DontShowRateUs is called.
 */
using UnityEngine;

public class ReviveButtonPressed : MonoBehaviour {

	public void DontShowRateUs() {
		PlayerPrefs.SetInt("ReviveButtonPressed", 1);
	}
}
