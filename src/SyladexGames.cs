/*
 * Toggles a slide-in panel with a screen shadow. Interacted(true) is accepted only while no
 * animation plays and no request is pending. The next FixedUpdate with the animation idle plays
 * SyladexSlideIn or SyladexSlideOut. Only once playback has started does it flip buttonState
 * between Hiden and Showing and clear the request, so a clip that fails to start is retried. Pressed
 * and Swiped are not handled by the switch.
 */
using UnityEngine;

public class SyladexGames : MonoBehaviour {

	public enum ButtonState {
		Hiden,
		Showing,
		Pressed,
		Swiped
	}

	public ButtonState buttonState;

	public bool interacted;
	public GameObject screenShadow;

	void Start () {
		buttonState = ButtonState.Hiden;
	}

	void FixedUpdate () {
		if(interacted) {
			if(!animation.isPlaying) {
				switch(buttonState) {
					case ButtonState.Hiden: 
						screenShadow.SetActive(true);
						animation.Play("SyladexSlideIn");
						if(animation.isPlaying) buttonState = ButtonState.Showing;
					break;
					case ButtonState.Showing:
						screenShadow.SetActive(false);
						animation.Play("SyladexSlideOut");
						if(animation.isPlaying) buttonState = ButtonState.Hiden;
					break;
				}
				if(interacted) {
					if(animation.isPlaying) {
						interacted = false;
					}
				}
			}
		}
	}

	public void Interacted(bool answer) {
		if(!interacted) {
			if(!animation.isPlaying) {
				interacted = answer;
			}
		}
	}
}
