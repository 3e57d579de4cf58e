/*
 * Deactivates its own object whenever DisableMyself is called.
 */
using UnityEngine;

public class OOPSControl : MonoBehaviour {

	public void DisableMyself() {
		this.gameObject.SetActive(false);
	}
}
