/*
 * Waits seven seconds of scaled time after Start, then loads the Game scene.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(OpenNextScreen());
	}

    IEnumerator OpenNextScreen()
    {
        yield return new WaitForSeconds(7);
        Application.LoadLevel("Game");
    }

}
