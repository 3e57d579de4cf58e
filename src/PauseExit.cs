/*
 * Resumes play by setting the time scale back to 1 and starting a coroutine that logs a message,
 * then waits two seconds.
 */
using UnityEngine;
using System.Collections;

public class PauseExit : MonoBehaviour {
    public void ExitPause()
    {
        StartCoroutine(WaitBeforeContinue());
        Time.timeScale = 1;
    }
    IEnumerator WaitBeforeContinue()
    {
        print("waiting before continuing");
        yield return new WaitForSeconds(2);
    }
    
}
