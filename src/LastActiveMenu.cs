/*
 * Remembers, in a static field that outlives scene loads, which menu container to reopen. On
 * Start, among children whose names contain "Container", only the one matching that name stays
 * active.
 */
using UnityEngine;

public class LastActiveMenu : MonoBehaviour {

	public static string lastActiveMenuName = "MainMenuContainer";

	void Start () {
		foreach(Transform go in transform) {
			if(go.gameObject.name.Contains("Container")) {
				if(go.gameObject.name.Equals(lastActiveMenuName)) {
					go.gameObject.SetActive(true);
				}
				else {
					go.gameObject.SetActive(false);
				}
			}
		}
	}

	public void SetCurrentMenuToLastActive(string menuName) {
		lastActiveMenuName = menuName;
	}
}
