/*
 * Loads the Game scene whenever Escape is pressed, checked every frame.
 */
using UnityEngine;

public class Other : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("Game");
		}
	
	}
}
