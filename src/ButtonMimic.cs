/*
 * Fakes a button press: OnClickMimic plays a PushButton animation, and OnMimicAnimationFinished
 * hides one set of objects and then shows the other, so an object in both lists ends up active.
 */
using UnityEngine;

public class ButtonMimic : MonoBehaviour {

	public GameObject[] gameObjectsToEnable;
	public GameObject[] gameObjectsToDisable;

	public void OnClickMimic() {
		if(animation)
			animation.Play("PushButton");
	}

	public void OnMimicAnimationFinished() {
		foreach(GameObject go in gameObjectsToDisable) {
			go.SetActive(false);
		}
		foreach(GameObject go in gameObjectsToEnable) {
			go.SetActive(true);
		}
	}
}
