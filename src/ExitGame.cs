/*
 * Quits the application when ExitTheGame is called, for example from a button.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {

	public void ExitTheGame() {
		Application.Quit();
	}
}
