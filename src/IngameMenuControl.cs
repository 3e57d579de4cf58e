/*
 * Owns game pause and scene changes. SetTimeScale(0) marks the game paused. ExitPause then waits
 * 1.5 real seconds, because scaled time is frozen, and restores timeScale 1 only if no new pause
 * arrived in the meantime. Main menu and restart loads first reset timeScale to 1, so the next
 * scene does not start frozen.
 */
using UnityEngine;
using System.Collections;

public class IngameMenuControl : MonoBehaviour {

	private enum PauseStates{
		Unpaused,
		Paused,
		ExitingPause	//добавлен - будем выходить из паузы
	}
	private PauseStates pauseState = PauseStates.Unpaused;

	public void SetTimeScale(float timeScale) {
		Time.timeScale = timeScale;
		if(timeScale == 0) pauseState = PauseStates.Paused;
	}

	public void ExitPause () {//set pause off
		if(pauseState == PauseStates.Paused) {
			StopAllCoroutines();
			StartCoroutine(WaitBeforeContinue());
		}
	}

	IEnumerator WaitBeforeContinue() {
		pauseState = PauseStates.ExitingPause;

		yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1.5f));

		// A SetTimeScale(0) during the wait sets the state back to Paused, which cancels this
		// resume.
		if(pauseState == PauseStates.ExitingPause) {
			Time.timeScale = 1;
			pauseState = PauseStates.Unpaused;
		}
	}

	public void LoadMainMenu() {
		CheckTimeScale();
		Application.LoadLevel("MainMenu");
	}

	public void LoadNextLevel() {
		try {
			Application.LoadLevel(Application.loadedLevel + 1);
		}
		catch {
			print("This is the last level!");
		}
	}

	public void Restart() {
		CheckTimeScale();
		Application.LoadLevel(Application.loadedLevel);
	}

	void CheckTimeScale() {
		if(Time.timeScale!= 1) {
			Time.timeScale = 1;
			print("checking time scale");
		}
	}
}


public static class CoroutineUtilities {
	public static IEnumerator WaitForRealTime(float delay) {   
		while(true) {
			// Uses realtimeSinceStartup, which keeps running while timeScale is 0. The outer loop
			// runs only once.
			float pauseEndTime = Time.realtimeSinceStartup + delay;
			while(Time.realtimeSinceStartup < pauseEndTime) {
				yield return 0;
			}
			break;
		}
	}
}
