/*
 * Drifts each cloud sideways at its own speed, with even-indexed clouds starting leftward. Every
 * 15 seconds all directions flip. During the last second before a flip, speed is scaled by the
 * remaining time, so clouds slow toward a stop and then resume at full speed. cloudsSpeed needs at
 * least as many entries as clouds.
 */
using UnityEngine;

public class CloudsControl : MonoBehaviour {
	public GameObject[] clouds;
	public float[] cloudsSpeed;

	private float changeDirectionTimer = 15;

	void Start () {
		for(int i = 0; i < cloudsSpeed.Length; i++) {
			if(i%2 == 0) {
				cloudsSpeed[i] *= -1;
			}
		}
	}

	void Update () {
		DirectionTimer();
		int cloudsIndex = 0;
		foreach(GameObject go in clouds) {
			float multiplier = 0;
			if(changeDirectionTimer > 1) {
				multiplier = 1;
			}
			else {
				multiplier = changeDirectionTimer;
			}
			go.transform.Translate(Vector2.right * Time.deltaTime * (cloudsSpeed[cloudsIndex] * multiplier));
			cloudsIndex++;
		}
	}

	void DirectionTimer(){
		if(changeDirectionTimer > 0) changeDirectionTimer -= Time.deltaTime;
		if(changeDirectionTimer <= 0) {
			changeDirectionTimer = 15;
			for(int i = 0; i < cloudsSpeed.Length; i++) {
				cloudsSpeed[i] *= -1;
			}
		}
	}
}
