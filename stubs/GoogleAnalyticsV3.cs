/*
 * Stand-in for the Google Analytics plug-in's component: it logs the session start and each
 * event with its four values, and sends nothing.
 */
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {

	public void StartSession() {
		Debug.Log("Analytics: session started");
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) {
		Debug.Log("Analytics: event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}
}
