/*
 * Snaps a horizontal house carousel one page (offsetAmmount) at a time. Start restores the
 * position saved under FocusOn:worldNumber from housePositions and caches the content offsets as
 * the resting page. Each Swipe call either commits a page once the content has moved a full page
 * from rest, or keeps it gliding at a fixed velocity that FixedUpdate re-applies while
 * isScrolling. The counter text and arrow buttons follow number, the 1-based page index kept
 * within 1..max. ButtonPress starts the same glide from the arrows.
 */
using UnityEngine;
using UnityEngine.UI;

public class FixedScroll : MonoBehaviour {
	private Vector2 currentOffsetMax;
	private Vector2 currentOffsetMin;
	private Vector2 velocity;
	private int number = 1;

	public ScrollRect scrollView;
	public bool isScrolling;
	public int max = 6;
	public Text housesCounter;
	public float offsetAmmount = 1280;
	public Button[] pointerArrows = new Button[2];

	public int worldNumber = 1;
	public Vector2[] housePositions = new Vector2[6];

	void Start () {
		if(!PlayerPrefs.HasKey("FocusOn:"+worldNumber))
			PlayerPrefs.SetInt("FocusOn:"+worldNumber, 0);
		// The saved FocusOn index is 0-based, must be below housePositions.Length, and sets number
		// to index + 1.
		MoveToLastPlayedHouse(PlayerPrefs.GetInt("FocusOn:"+worldNumber));
		housesCounter.text = number + "/" + max;
		// Read after the saved position is applied, so the restored page becomes the rest point
		// that Swipe measures from.
		currentOffsetMax = GetComponent<RectTransform>().offsetMax;
		currentOffsetMin = GetComponent<RectTransform>().offsetMin;

		CheckArrows();
	}

	void MoveToLastPlayedHouse(int houseIndex) {
		GetComponent<RectTransform>().anchoredPosition = housePositions[houseIndex];
		number = houseIndex+1;
	}
	void FixedUpdate () {
		if (isScrolling) {
			scrollView.velocity = velocity;
		}
	}

	public void Swipe () {
		// Triggers when the content has moved left by a full page, with 1 unit of slack. For
		// example, with rest 0 and offsetAmmount 1280 it commits once offsetMax.x reaches -1279;
		// the new rest becomes -1280 and the count moves to the next house.
		if(GetComponent<RectTransform>().offsetMax.x <= currentOffsetMax.x - offsetAmmount + 1) {
			scrollView.StopMovement();
			isScrolling = false;
			currentOffsetMax.x -= offsetAmmount;
			currentOffsetMin.x -= offsetAmmount;
			GetComponent<RectTransform>().offsetMax = currentOffsetMax;
			GetComponent<RectTransform>().offsetMin = currentOffsetMin;
			// number stops at max even if the content moves further.
			if(number+1 <= max && number+1 >= 1) {
				number++;
			}
			housesCounter.text = number + "/" + max;
			CheckArrows();
		}
		else if(GetComponent<RectTransform>().offsetMax.x >= currentOffsetMax.x + offsetAmmount - 1) {
			scrollView.StopMovement();
			isScrolling = false;
			currentOffsetMax.x += offsetAmmount;
			currentOffsetMin.x += offsetAmmount;
			GetComponent<RectTransform>().offsetMax = currentOffsetMax;
			GetComponent<RectTransform>().offsetMin = currentOffsetMin;
			if(number-1 >= 1) {
				number--;
			}
			housesCounter.text = number + "/" + max;
			CheckArrows();
		}
		else {
			// Between pages, any drift of more than 1 unit keeps the content gliding at 2560 units
			// per second in that direction. On the first frame of the glide, the matching arrow's
			// animation is replayed.
			if(GetComponent<RectTransform>().offsetMax.x > currentOffsetMax.x + 1) {
				velocity = new Vector2(2560, 0);
				if(!isScrolling) {
					isScrolling = true;
					pointerArrows[0].animation.Rewind();
					pointerArrows[0].animation.Play();
				}
			}
			if(GetComponent<RectTransform>().offsetMax.x < currentOffsetMax.x - 1) {
				velocity = new Vector2(-2560, 0);
				if(!isScrolling) {
					isScrolling = true;
					pointerArrows[1].animation.Rewind();
					pointerArrows[1].animation.Play();
				}
			}
		}
	}

	/// <summary>
	/// Only the boundary arrow is disabled, and both are re-enabled only when number lies strictly
	/// between 1 and max, so with max 1 only the left arrow is turned off.
	/// </summary>
	void CheckArrows() {
		if(number == 1) {
			pointerArrows[0].interactable = false;
		}
		else if(number == max) {
			pointerArrows[1].interactable = false;
		}
		else if(number > 1 && number < max) {
			foreach(Button btn in pointerArrows) {
				if(!btn.interactable){
					btn.interactable = true;
				}
			}
		}
	}

	/// <summary>
	/// "left" pushes the content right (+2560) and "right" pushes it left; committing the page is
	/// left to Swipe. The glide is cancelled for "left" when anchoredPosition.x equals half of
	/// offsetMax.x, and for "right" when anchoredPosition.x is -1440.
	/// </summary>
	public void ButtonPress(string direction){
		if(direction == "left") {
			pointerArrows[0].animation.Rewind();
			pointerArrows[0].animation.Play();
			velocity = new Vector2(2560, 0);
			if(!isScrolling) {
				isScrolling = true;
				if(GetComponent<RectTransform>().anchoredPosition.x == GetComponent<RectTransform>().offsetMax.x / 2) {
					isScrolling = false;
				}
			}
		}

		if(direction == "right") {
			pointerArrows[1].animation.Rewind();
			pointerArrows[1].animation.Play();
			velocity = new Vector2(-2560, 0);
			if(!isScrolling) {
				isScrolling = true;
				if(GetComponent<RectTransform>().anchoredPosition.x == -1440) {
					isScrolling = false;
				}
			}
		}
	}
}
