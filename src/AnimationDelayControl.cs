/*
 * Plays the object's legacy animation, and its audio if present, once after delay seconds.
 * delayConst keeps the starting delay so that disabling restores the countdown and re-enabling
 * plays it again. hideImage collapses the RectTransform to zero scale on enable, on disable and
 * just before playing.
 */
using UnityEngine;

public class AnimationDelayControl : MonoBehaviour {
	
	public float delay;
	private float delayConst;
	public bool hideImage;
	public bool startAnimation = true;

	void Start () {
		delayConst = delay;
		// Turned off so playback begins only when the countdown ends.
		animation.playAutomatically = false;
	}

	void OnEnable(){
		if(hideImage)
			gameObject.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);

		// startAnimation is false once the animation has played, so re-enabling resets the
		// countdown and arms it again.
		if(!startAnimation) {
			delay = delayConst;
			startAnimation = true;
		}
	}

	void OnDisable(){
		if(hideImage)
			gameObject.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);
		delay = delayConst;
	}

	void Update () {
		if(startAnimation) {
			// Counts scaled time, so a zero timeScale holds the animation back.
			if(delay > 0) delay -= Time.deltaTime;
			if(delay <= 0) {
				if(hideImage) 	gameObject.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);
				animation.Play();
				if(audio) {
					audio.Play();
				}
				startAnimation = false;
			}
		}
	}
}
