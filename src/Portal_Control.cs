/*
 * Moves the ball to the linked portal when it enters a trigger. It then switches off teleporting
 * at the arrival portal for two seconds, and Update counts that time down before turning it back
 * on.
 */
using UnityEngine;

public class Portal_Control : MonoBehaviour {
	
	public GameObject connectedPortal;
	public bool teleportBall = true;
	public float timer = 2f;
	
	void Start () 
	{
	}
	
	void Update () 
	{
		if(!teleportBall)
		{
			if(timer > 0)
			{
				timer -= Time.deltaTime;
			}
			if(timer <= 0)
			{
				timer = 2f;
				teleportBall = true;
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.gameObject.tag == "PlayerBall" && teleportBall)
		{
			collider.transform.position = connectedPortal.transform.position;
			// Without this, the destination's own trigger would send the ball straight back.
			connectedPortal.GetComponent<Portal_Control>().teleportBall = false;
		}
	}
}
