/*
 * Slides a settings panel in or out by playing legacy animation clips on ButtonContainer.
 * Interacted records a request only when none is pending and no clip is playing. FixedUpdate then
 * plays the clip for the current state and switches between Hiden and Showing.
 */
using UnityEngine;

public class SettingsButton : MonoBehaviour {

    public enum ContainerState {
    Hiden,
    Showing,
    Pressed,
    Swiped
}
    public ContainerState containerState;
    public bool interacted;

    void Start () {
        containerState = ContainerState.Hiden;
    }
    void FixedUpdate () {
        if (interacted == true && ButtonContainer.animation.isPlaying == false) {
            switch (containerState) {
            case ContainerState.Hiden :
                ButtonContainer.animation.Play ("SettingsSlideIn");
                containerState = ContainerState.Showing;
                break;
            case ContainerState.Showing :
                ButtonContainer.animation.Play ("SettingsSlideOut");
                containerState = ContainerState.Hiden;
                break;
            default:
                break;
            }
            // The request clears only once a clip reports it is playing, so in the Pressed or
            // Swiped states it stays pending.
            if(interacted == true && ButtonContainer.animation.isPlaying == true)
            {
                interacted = false;
            }
        }
    }

    public void Interacted (bool answer) {
        if (interacted == false && ButtonContainer.animation.isPlaying == false) {
            interacted = answer;
        }
    }

    public GameObject ButtonContainer;
}
