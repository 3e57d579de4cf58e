/*
 * Slides this object and the background into place as a level opens: Start lifts both 14 units.
 * Each physics step then moves them back toward their saved local positions at 3 units per second.
 * On arrival the component removes itself, leaving the object.
 */
using UnityEngine;

public class LevelEnter : MonoBehaviour {
	public Transform background;

	Vector3 startingPosofBackground;
	Vector3 startingPos;
	// Use this for initialization
	void Start () {
		startingPos = this.transform.localPosition;
		print (startingPos);
		startingPosofBackground = background.localPosition;
		Vector3 posA = this.transform.localPosition;
		posA.y += 14;
		Vector3 posB = background.localPosition;
		posB.y += 14;
		this.transform.localPosition = posA;
		print (this.transform.localPosition);
		background.localPosition = posB;
	}
	void FixedUpdate () {
		MoveEverything();
	}
	void MoveEverything(){
		this.transform.localPosition =  Vector3.MoveTowards(this.transform.localPosition, startingPos, Time.fixedDeltaTime * 3f);
		background.localPosition = Vector3.MoveTowards(background.localPosition, startingPosofBackground, Time.fixedDeltaTime * 3f);
		print (this.transform.localPosition);
		if(this.transform.localPosition == startingPos){
			Destroy(this);
		}
	}
}
