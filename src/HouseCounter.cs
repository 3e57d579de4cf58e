/*
 * Shows a "current/max" counter. CurrentHouseCounter applies a step such as +1 or -1 only if the
 * result stays within 1..max, then refreshes the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HouseCounter : MonoBehaviour {

	private int number = 1;

	public int max = 10;

	void Start () {
		GetComponent<Text>().text = number+"/"+max;
	}

	public void CurrentHouseCounter(int current) {
		if(number+current <= max && number+current >= 1) {
			number += current;
		}
		GetComponent<Text>().text = number+"/"+max;
	}
}
