/*
 * Loads the scene named by the string argument, for example from a button event.
 */
using UnityEngine;

public class Load_Level : MonoBehaviour {

	public void LoadLevel(string lvlName) {
		Application.LoadLevel(lvlName);
	}
}
