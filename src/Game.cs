/*
 * Loads the scene named Other whenever Escape (the Android back key) is pressed.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel ("Other");
		}
	}
}
