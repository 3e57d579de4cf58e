/*
 * Rises one unit per second while its image and text lose alpha over 0.8 seconds, so it is
 * transparent just as the timer destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score_POPUP : MonoBehaviour {

	public Text scoreText;
	private float timer = 0.8f;
	
	void FixedUpdate()
	{
		transform.position += Vector3.up*Time.deltaTime;
		
		Color fadeStep = new Color();
		fadeStep.a = Time.deltaTime/0.8f;
		GetComponent<Image>().color -= fadeStep;
		scoreText.color -= fadeStep;
		
		if (timer>0f)
		{
			timer-=Time.deltaTime;
		}
		if (timer<=0f)
		{
			Destroy(gameObject);
		}
	}
	
	public void SetScore(float score)
	{
		scoreText.text = score.ToString();
	}
}
