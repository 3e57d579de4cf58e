/*
 * Runs one item whose behaviour depends on itemType. A bonus offers itself to an idle thief ghost
 * when it spawns, ammo moves forward by itself, and a bomb is defused by a click or by the ball.
 * Bonuses and bombs are removed once left of x = -10, and ammo once right of x = 10.
 * ItemReactionToCollision handles a catch, and DestroyMe removes the item.
 */
using UnityEngine;

public class Item_Control : MonoBehaviour
{
	public enum ItemType 
	{
		Bonus,
		Ammo,
		Bomb
	}

	public ItemType itemType;
	public AudioClip mySound;
	Animator cachedAC;

	Transform transform;
	Rigidbody2D rigidbody2D;
	Collider2D collider2D;
	float timer = 3f;

	AudioSource audio;

	void Start () 
	{
		collider2D = GetComponent<Collider2D>();
		audio = GetComponent<AudioSource> ();
		transform = GetComponent<Transform> ();
		rigidbody2D = GetComponent<Rigidbody2D> ();
		cachedAC = GetComponent<Animator> ();
		
		if(itemType == ItemType.Bonus)
		{
			FindThief();
		}	
	}

	/// <summary>
	/// Claims the first Thief ghost found in Idle state and sets it to MovingTo, so at most one
	/// thief chases each bonus; if no thief is idle, nothing happens.
	/// </summary>
	void FindThief()
	{
		GameObject[] ghosts = GameObject.FindGameObjectsWithTag ("Ghost");
		
		foreach (GameObject ghost in ghosts) 
		{	
			if(ghost.GetComponent<Ghost_Control>().ghostType == Ghost_Control.GhostType.Thief && 
			   ghost.GetComponent<Ghost_Control>().ghostState == Ghost_Control.GhostState.Idle)
			{
				print("gave thief target");
				ghost.GetComponent<Ghost_Control>().bonusToCatch = gameObject;
				ghost.GetComponent<Ghost_Control>().ghostState = Ghost_Control.GhostState.MovingTo;
				return;
			}
		}
		return;
	}
	
	void Update () 
	{
		if(itemType == ItemType.Bomb || itemType == ItemType.Bonus)
		{
			if(transform.position.x < -10f)
			{
				Destroy(gameObject);
			}
		}
		if(itemType == ItemType.Ammo)
		{
			// Translate works in local space, so the shot moves 8 units per second along its own
			// up axis.
			transform.Translate(Vector3.up * Time.deltaTime * 8);

			if(transform.position.x > 10f)
			{
				Destroy(gameObject);
			}
		}
		if(Input.GetMouseButtonDown(0))
		{
			// A zero-length ray from the click's world point returns whichever collider lies under
			// the cursor.
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);

			if(hit.collider == collider2D && hit.collider != null && itemType == ItemType.Bomb)
			{
				// Going kinematic and disabling the collider stop the bomb from moving or
				// triggering again while Poof plays.
				rigidbody2D.isKinematic = true;
				collider2D.enabled = false;
				cachedAC.SetBool("Poof", true);
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		if(collider.gameObject.tag == "PlayerBall" && itemType == ItemType.Bomb)
		{
			cachedAC.SetBool("Poof", true);
			rigidbody2D.isKinematic = true;
			collider2D.enabled = false;
		}
	}
	
	public void DestroyMe()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Only a non-ammo item touching the PlayerPlatform responds; the AudioSource is optional,
	/// hence the null check.
	/// </summary>
	public void ItemReactionToCollision(Collider2D collisionObject)
	{		
		if(collisionObject.gameObject.tag == "PlayerPlatform" && itemType != ItemType.Ammo)
		{			
			print("call");
			rigidbody2D.isKinematic = true;
			collider2D.enabled = false;			
			if (audio) {
				audio.Play ();
			}
			if(itemType == ItemType.Bonus)
			{
				cachedAC.SetBool("PickedUp", true);
			}
			if(itemType == ItemType.Bomb)
			{
				cachedAC.SetBool("Poof", true);
			}
		}


	}
}
