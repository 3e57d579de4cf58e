/*
 * Plays the attached audio one second after start, then removes only this component.
 */
using UnityEngine;

public class LevelEnterSound : MonoBehaviour {
	
	private float delayTime=1f;
	
	void Start () {
	
	}
	
	
	void Update () {
	
		if (delayTime>0f)
		{
			delayTime-=Time.deltaTime;
		}
		
		if (delayTime<=0f)
		{
			audio.Play();
			Destroy(this);
		}
	}
}
