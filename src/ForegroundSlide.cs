/*
 * Animates a foreground panel in FixedUpdate according to slideStatus. ChangeState sets the status
 * from the strings "Idle", "Increasing" or "Decreasing"; any other string leaves it unchanged.
 * Increasing widens each side's offset by 300*timeMultiplier units per second and grows
 * containerBackground's scale by timeMultiplier/2 per second until offsetMax.x reaches 200. With
 * 0.44 that takes about 1.5 seconds and adds about 0.33 to the scale. Decreasing reverses both
 * until offsetMax.x reaches 0, and then the state returns to Idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForegroundSlide : MonoBehaviour {

	public enum SlideStatus{
		Idle,
		Increasing,
		Decreasing
	}

	public SlideStatus slideStatus;
	public RectTransform containerBackground;
	public GameObject ScrollView;

	private Vector2 offset = new Vector2(300f, 0f);
	public float timeMultiplier = 0.44f;

	void Start () {
		slideStatus = SlideStatus.Idle;
	}

	public void ChangeState(string arg) {
		if(arg == "Idle")
			slideStatus = SlideStatus.Idle;
		if(arg == "Increasing")
			slideStatus = SlideStatus.Increasing;
		if(arg == "Decreasing")
			slideStatus = SlideStatus.Decreasing;
	}

	void FixedUpdate () {
		if(slideStatus == SlideStatus.Increasing) {
			// The bound is checked before moving, so the last step can pass 200 by up to one
			// frame's movement.
			if(GetComponent<RectTransform>().offsetMax.x >= 200) {
				slideStatus = SlideStatus.Idle;
			}
			else {
				containerBackground.localScale += new Vector3(1,1) * Time.deltaTime * timeMultiplier / 2;
				GetComponent<RectTransform>().offsetMax += offset * Time.deltaTime * timeMultiplier;
				GetComponent<RectTransform>().offsetMin -= offset * Time.deltaTime * timeMultiplier;
			}
		}
		if(slideStatus == SlideStatus.Decreasing) {
			if(GetComponent<RectTransform>().offsetMax.x <= 0) {
				slideStatus = SlideStatus.Idle;
			}
			else {
				containerBackground.localScale -= new Vector3(1,1) * Time.deltaTime * timeMultiplier / 2;
				GetComponent<RectTransform>().offsetMax -= offset * Time.deltaTime * timeMultiplier;
				GetComponent<RectTransform>().offsetMin += offset * Time.deltaTime * timeMultiplier;
			}
		}
	}
}
