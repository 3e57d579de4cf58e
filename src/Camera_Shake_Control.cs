/*
 * Jitters the object by up to 0.01 on x and y each frame while shakeTime runs down, then snaps it
 * back to its Start position. ShakeIt restarts the countdown from the inspector value.
 */
using UnityEngine;

public class Camera_Shake_Control : MonoBehaviour {
	public float shakeTime = 1;
	float shakeTimeConst;
	float shakeStrength = 0.01f;
	Vector3 startingPosition;
	// Use this for initialization
	void Start () {
		startingPosition = transform.position;	
		shakeTimeConst = shakeTime;
	}
	
	// Update is called once per frame
	void Update () {
		if(shakeTime > 0){
			shakeTime -= Time.deltaTime;
			transform.position = new Vector3(transform.position.x + Random.Range(-shakeStrength,shakeStrength), transform.position.y + Random.Range(-shakeStrength,shakeStrength), transform.position.z);
		}
		if(shakeTime <= 0){
			transform.position = startingPosition;
		}
	}
	public void ShakeIt(){
		shakeTime = shakeTimeConst;
	}
}
