/*
 * Drives the player's paddle on every physics step. It first counts down the timed effects and
 * then moves the paddle toward the first touch, or toward the mouse when no touch is present,
 * within a clamped horizontal band. Pickups arrive through ChildTriggerEnter, which sets the
 * shared state fields (platformState, platformSize, clay, minigunState) and reloads their timers;
 * later FixedUpdate calls count those timers down and restore the normal values. A size change
 * switches which entry of platforms is active, and the minigun fires from barrels found by a path
 * built from the current size name. Store goods trigger the same effects through the Activate
 * methods, most of which take one unit of the matching item from the Soomla inventory.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Soomla;
using Soomla.Store;
using Soomla.Store.Ghostanoid;



public class Player_Platform_Control : MonoBehaviour {



	/// <summary>
	/// Only Normal and Inverted let MovePlatform move the paddle, so any other value, such as
	/// Frozen or WaitingForBall, holds it still. IgnoreTriggers also makes ChildTriggerEnter skip
	/// every pickup.
	/// </summary>
	public enum PlatformControl		{WaitingForBall, Frozen, Inverted, IgnoreTriggers, Normal}
	/// <summary>
	/// Value names must equal the names of the size objects, because ActivatePlatformOfSize,
	/// ActivateMinigun and MinigunShoots all compare against or build paths from
	/// platformSize.ToString().
	/// </summary>
	public enum PlatformSize		{Small, Normal, Large}
	/// <summary>
	/// Idle means no minigun. Each other state makes CheckPlatformStateTimers play its own
	/// animation whenever that animation is not already running.
	/// </summary>
	private enum MinigunStates		{Idle, Preparing, Shooting, Hiding}
	public PlatformControl 			platformState;
	/// <summary>
	/// Set when a mouse press lands on a Bomb-tagged collider. While it is set, the paddle ignores
	/// input until that touch ends or the mouse button is released.
	/// </summary>
	private bool					stop 						= false;
	public PlatformSize				platformSize;
	/// <summary>
	/// Holds one object per PlatformSize. Exactly one of them, the one named after the current
	/// size, is kept active.
	/// </summary>
	public GameObject[]				platforms;
	public float					largeSizeTimer				= 15.0f;
	/// <summary>
	/// Each Const field keeps the value its timer or counter had in Start, so a later reset
	/// restores the value set in the Inspector.
	/// </summary>
	private float					largeSizeTimerConst;
	public float					smallSizeTimer				= 30.0f;
	private float					smallSizeTimerConst;
	private MinigunStates	 		minigunState;
	public GameObject[]				minigunAmmoTypes;
	/// <summary>
	/// Counts remaining shots as a float. MinigunShoots chooses the barrel by the parity of the
	/// value after each decrement.
	/// </summary>
	public float					minigunAmmo					= 6.0f;
	private float					minigunAmmoConst;
	public bool						clay						= false;
	public float					clayTimer					= 5.0f;
	private float					clayTimerConst;
	/// <summary>
	/// Bounds the paddle's target x to the range from -2 to 2. A touch or click with y above 2 does
	/// not move the paddle at all.
	/// </summary>
	private float					inputPositionLimit			= 2.0f;
	public float					invertTimer					= 10.0f;
	private float					invertTimerConst;
	public float					frozenTimer					= 3.0f;
	private float					frozenTimerConst;
	/// <summary>
	/// Shadows the inherited Component.transform and stays null until Start fills it in.
	/// </summary>
	private Transform				transform;



	// Use this for initialization
	void Start () 
	{
		transform 				= GetComponent<Transform>();
		// The Inspector values are copied here, before any countdown, so that the resets restore
		// the full durations.
		largeSizeTimerConst 	= largeSizeTimer;
		smallSizeTimerConst 	= smallSizeTimer;
		minigunAmmoConst 		= minigunAmmo;
		clayTimerConst		 	= clayTimer;
		invertTimerConst		= invertTimer;
		frozenTimerConst		= frozenTimer;
	}

	void FixedUpdate() 
	{
		// Timers run before movement, so an effect that expires during this step, such as Frozen,
		// no longer blocks the movement in the same step.
		CheckPlatformStateTimers();
		MovePlatform();
	}

	void MovePlatform()
	{
		// While stop is set, the method returns early and goes on to normal control only once the
		// touch has ended or the mouse button is up.
		if (stop)
		{
			// Input.GetTouch(0) throws when there is no touch, so the catch branch checks the
			// mouse button instead.
			try
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					stop = false;
				}
				else
				{
					return;
				}
			}
			catch
			{
				if (!Input.GetMouseButton(0))
				{
					stop = false;
				}
				else
				{
					return;
				}
			}
		}

		// Since in mobile we use Touch instead of Mouse this is only for editor test
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 mousePosition3D;
			Vector2 mousePosition;
	        Vector2 v 				= Vector2.zero;
	        mousePosition3D 		= Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mousePosition 			= new Vector2(mousePosition3D.x, mousePosition3D.y);

	        // A zero-length direction makes the raycast report only a collider lying under the
	        // clicked point.
	        RaycastHit2D hit 		= Physics2D.Raycast(mousePosition, v);

	        if (hit.collider && hit.collider.tag == "Bomb")
	        {
	        	stop 				= true;

				return;
	        }
		}

		// FOR MOBILE DEVICES
		try
		{
			// Touch input is handled only while the finger is starting or moving. If there is no
			// touch, the exception sends control to the mouse branch below.
			if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Began)
			{
				// Check if Input is on user interface (GUI)... if so, don't do control
				if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
				{
					// The screen point is turned into world space before clamping. For example, a
					// touch at world x = 3.5 becomes 2, and one at -2.7 becomes -2.
					Vector3 touchPosition 					= Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

					//Limiting the possible position where player can 
					//put the paddle in order to avoid unfair deathes
					if (touchPosition.x >= inputPositionLimit)
					{
						touchPosition.x 					= inputPositionLimit;
					}

					if (touchPosition.x <= -inputPositionLimit)
					{
						touchPosition.x 					= -inputPositionLimit;
					}
					
					
					// Normal control
					if((platformState == PlatformControl.Normal) 
					   && touchPosition.y <= inputPositionLimit)
					{
						touchPosition.z						=  0.0f;
						// Keeping the paddle's own y and z = 0 means the paddle only slides
						// sideways, whatever height the touch was at.
						touchPosition.y						= transform.position.y;
						
						// Clay caps the movement at 3 units per second, scaled by Time.deltaTime.
						// Without clay the cap is 50, so the paddle reaches the finger almost at
						// once.
						if (clay)
						{
							// Delayed movement
							transform.position				= Vector3.MoveTowards(transform.position, 
							                                                      touchPosition, 
							                                                      Time.deltaTime * 3f);
						}
						if (!clay)
						{
							// Fast movement
							transform.position				= Vector3.MoveTowards(transform.position, 
							                                                      touchPosition, 
							                                                      Time.deltaTime * 50f);
						}
					}
					
					
					// Inverted control
					if((platformState == PlatformControl.Inverted)
					   && touchPosition.y <= inputPositionLimit)
					{
						// Mirrors the clamped x about zero, so a touch at x = 1.5 drives the
						// paddle toward -1.5. The target still lies within the same range.
						touchPosition.x						*= -1;
						
						touchPosition.z						=  0.0f;
						touchPosition.y						= transform.position.y;
						
						if (clay)
						{
							// Delayed movement
							transform.position				= Vector3.MoveTowards(transform.position, 
							                                                      touchPosition, 
							                                                      Time.deltaTime * 3f);
						}
						if (!clay)
						{
							// Fast movement
							transform.position				= Vector3.MoveTowards(transform.position, 
							                                                      touchPosition, 
							                                                      Time.deltaTime * 50f);
						}
					}


				}
			}
		}
		catch
		{
			// This is the mouse path, reached only when there is no touch. It repeats the touch
			// logic, but with a clay speed of 2 instead of 3.
			if(Input.GetMouseButton(0))
			{
				// Check if Input is on user interface (GUI)... if so, don't do control
				if (!EventSystem.current.IsPointerOverGameObject())
				{
					Vector3 touchPosition 					= Camera.main.ScreenToWorldPoint(Input.mousePosition);

					//Limiting the possible position where player can 
					//put the paddle in order to avoid unfair deathes
					if (touchPosition.x >= inputPositionLimit)
					{
						touchPosition.x 					= inputPositionLimit;
					}

					if (touchPosition.x <= -inputPositionLimit)
					{
						touchPosition.x 					= -inputPositionLimit;
					}


					// Normal control
					if((platformState == PlatformControl.Normal) 
					   && touchPosition.y <= inputPositionLimit)
					{
						touchPosition.z						=  0.0f;
						touchPosition.y						= transform.position.y;
						
						if (clay)
						{
							// Delayed movement
							transform.position				= Vector3.MoveTowards(transform.position, 
							                                                      touchPosition, 
							                                                      Time.deltaTime * 2f);
						}
						if (!clay)
						{
							// Fast movement
							transform.position				= Vector3.MoveTowards(transform.position, 
							                                                      touchPosition, 
							                                                      Time.deltaTime * 50f);
						}
					}

					
					// Inverted control
					if((platformState == PlatformControl.Inverted)
					   && touchPosition.x >= -inputPositionLimit && touchPosition.y <= inputPositionLimit)
					{
						touchPosition.x						*= -1;
						touchPosition.z						=  0.0f;
						touchPosition.y						= transform.position.y;

						if (clay)
						{
							// Delayed movement
							transform.position				= Vector3.MoveTowards(transform.position, 
							                                                      touchPosition, 
							                                                      Time.deltaTime * 2f);
						}
						if (!clay)
						{
							// Fast movement
							transform.position				= Vector3.MoveTowards(transform.position, 
							                                                      touchPosition, 
							                                                      Time.deltaTime * 50f);
						}
					}

				}
			}
		}
	}

	/// <summary>
	/// Called once per FixedUpdate, before movement. First, any timer whose effect is not active is
	/// restored to its full value, so the next activation starts fresh. Then each active effect is
	/// counted down and, at zero or below, turned off with its timer reloaded. Freeze and Invert
	/// share platformState, so only one of them can run at a time.
	/// </summary>
	void CheckPlatformStateTimers()
	{
		// Return to normal if it is not frozen
		if (platformState != PlatformControl.Frozen && frozenTimer != frozenTimerConst)
		{
			frozenTimer									= frozenTimerConst;
		}
		// Return to normal if it is not inverted
		if (platformState != PlatformControl.Inverted && invertTimer != invertTimerConst)
		{
			invertTimer									= invertTimerConst;
		}
		// Return to normal if it is not large
		if (platformSize != PlatformSize.Large && largeSizeTimer != largeSizeTimerConst)
		{
			largeSizeTimer								= largeSizeTimerConst;
		}
		// Return to normal if it is not small
		if (platformSize != PlatformSize.Small && smallSizeTimer != smallSizeTimerConst)
		{
			smallSizeTimer								= smallSizeTimerConst;
		}
		// Return to normal if it is not clay
		if (!clay && clayTimer != clayTimerConst)
		{
			clayTimer									= clayTimerConst;
		}
		
		
		
		if (platformState == PlatformControl.Frozen)
		{
			if (frozenTimer > 0.0f)
			{
				// With frozenTimer at 3 and a 0.02 second physics step, the freeze lasts about 150
				// steps before platformState returns to Normal.
				frozenTimer -= Time.deltaTime;
			}
			
			if (frozenTimer <= 0.0f)
			{
				platformState							= PlatformControl.Normal;
				frozenTimer								= frozenTimerConst;
			}
		}
		
		if (platformState == PlatformControl.Inverted)
		{
			if (invertTimer > 0.0f)
			{
				invertTimer -= Time.deltaTime;
			}
			
			if (invertTimer <= 0.0f)
			{
				platformState							= PlatformControl.Normal;
				invertTimer								= invertTimerConst;
			}
		}
		
		
		if (clay)
		{
			if (clayTimer > 0.0f)
			{
				clayTimer -= Time.deltaTime;
			}
			
			if (clayTimer <= 0.0f)
			{
				clay									= false;
				clayTimer								= clayTimerConst;
			}
		}
		
		
		// If minigun enabled.
		if (minigunState != MinigunStates.Idle)
		{
			// Only the minigun's visual states are driven here. Ammo is spent in MinigunShoots,
			// and state changes also come through MinigunStatesControl.
			if (minigunState == MinigunStates.Preparing && !animation.IsPlaying("PreparingGuns"))
			{
				animation.Play("PreparingGuns");
			}
			if (minigunState == MinigunStates.Shooting && !animation.IsPlaying("ShootingGuns"))
			{
				// Once the ammo reaches zero, the guns move to Hiding and the ammo is refilled for
				// the next activation.
				if (minigunAmmo > 0)
				{
					animation.Play("ShootingGuns");
				}
				else if (minigunAmmo <= 0)
				{
					minigunState							= MinigunStates.Hiding;
					minigunAmmo								= minigunAmmoConst;
				}
			}
			if (minigunState == MinigunStates.Hiding && !animation.IsPlaying("HidingGuns"))
			{
				animation.Play("HidingGuns");
			}
		}
		
		if (platformSize == PlatformSize.Small)
		{
			if (smallSizeTimer > 0.0f)
			{
				smallSizeTimer -= Time.deltaTime;
			}
			
			// When the shrink expires, the size returns to Normal and the matching object is
			// swapped in straight away.
			if (smallSizeTimer <= 0.0f)
			{
				smallSizeTimer						= smallSizeTimerConst;
				platformSize 						= PlatformSize.Normal;
				ActivatePlatformOfSize();
			}
		}
		
		if (platformSize == PlatformSize.Large)
		{
			if (largeSizeTimer > 0.0f)
			{
				largeSizeTimer -= Time.deltaTime;
			}
			
			if (largeSizeTimer <= 0.0f)
			{
				largeSizeTimer						= largeSizeTimerConst;
				platformSize 						= PlatformSize.Normal;
				ActivatePlatformOfSize();
			}
		}
	}

	/// <summary>
	/// Sets the minigun state directly, without checking the current state.
	/// </summary>
	void MinigunStatesControl(MinigunStates state)
	{
		minigunState = state;
	}

	/// <summary>
	/// Spends one shot, then chooses the barrel by parity. Starting from 6, the first shot leaves
	/// 5, an odd count, and fires from the right barrel; the next leaves 4 and fires from the left.
	/// Both barrels are looked up under the child named after the current size.
	/// </summary>
	void MinigunShoots()
	{
		minigunAmmo -= 1;
		if (minigunAmmo % 2 == 0.0f)
		{
			Instantiate(minigunAmmoTypes[0], transform.FindChild(platformSize.ToString() + "/Left/LeftGun/LeftBarrel").transform.position, transform.rotation);
		}
		if (minigunAmmo % 2 == 1.0f)
		{
			Instantiate(minigunAmmoTypes[0], transform.FindChild(platformSize.ToString() + "/Right/RightGun/RightBarrel").transform.position, transform.rotation);
		}
	}

	/// <summary>
	/// Enlarges every PlayerBall for 30 seconds.
	/// </summary>
	public void ActivateEnlarger()
	{
			try
			{
				GameObject[] ball	 		= GameObject.FindGameObjectsWithTag("PlayerBall");
				
				foreach (GameObject go in ball)
				{
						go.GetComponent<Player_Ball_Control>().ballSize 				= Player_Ball_Control.BallSizes.Large;
						go.GetComponent<Player_Ball_Control>().sizeTimer 				= 30.0f;
				}
				// The item is taken only if every ball was updated without an exception.
				StoreInventory.TakeItem("enlarger_good", 1);
			}
			catch
			{
				print ("No balls find");
			}
	}

	public void ActivateBall()
	{ 
		// Adds a life to the Level_Data_Control on the main camera, then takes one ball_good item.
		Camera.main.GetComponent<Level_Data_Control>().playerLives += 1;
		StoreInventory.TakeItem("ball_good", 1);
	}

	public void ActivateFireball()
	{
			try
			{
				// Affects a single ball. If none is found, the exception skips both the effect and
				// the TakeItem call.
				GameObject ball = GameObject.FindGameObjectWithTag("PlayerBall");
				ball.GetComponent<Player_Ball_Control>().ballState = Player_Ball_Control.BallStates.Fire;
				ball.GetComponent<Player_Ball_Control>().fireBallTimer = 5.0f;
				StoreInventory.TakeItem("fireball_good", 1);
			}
			catch
			{
				print ("No balls find");
			}
	}

	public void ActivateMinigun()
	{
		// Starts the minigun only when the active child named after the current size is found and
		// the paddle is not Small. Otherwise nothing is taken from the inventory.
		foreach (Transform child in transform)
		{
			// If platform is NOT small
			if (child.gameObject.activeSelf && child.name == platformSize.ToString() && platformSize != PlatformSize.Small)
			{
				minigunState = MinigunStates.Preparing;
				minigunAmmo = minigunAmmoConst;
				StoreInventory.TakeItem("minigun_good", 1);
			}
		}
	}

	public void ActivateGhostplosion()
	{
		// Calls Ghostplosion on every object tagged Ghost, then takes one item even when no ghosts
		// exist.
		GameObject[] ghosts = GameObject.FindGameObjectsWithTag("Ghost");
		foreach (GameObject ghost in ghosts)
		{
			ghost.GetComponent<Ghost_Control>().Ghostplosion();
		}
		StoreInventory.TakeItem("ghostplosion_good", 1);
	}

	// Sent by the child platform colliders
	public void ChildTriggerEnter(Collider2D collider, GameObject sentByPlatform)
	{
		// Each case is checked separately by the pickup's object name, or by tag in the Bomb case.
		// After that, any Item_Control on the collider gets its own reaction.
		if (platformState != PlatformControl.IgnoreTriggers)
		{
			#region Cases
			// Case: Increase Ball Size
			if (collider.gameObject.name == "IncreaseBallSize")
			{
				try
				{
					GameObject[] ball	 		= GameObject.FindGameObjectsWithTag("PlayerBall");
				
					foreach (GameObject go in ball)
					{
						go.GetComponent<Player_Ball_Control>().ballSize 				= Player_Ball_Control.BallSizes.Large;
						go.GetComponent<Player_Ball_Control>().sizeTimer 				= 30.0f;
					}
				}
				catch
				{
					print ("No balls find");
				}
			}
			// Case: Decrease Ball Size
			if (collider.gameObject.name == "DecreaseBallSize")
			{
				try
				{
					GameObject[] ball	 		= GameObject.FindGameObjectsWithTag("PlayerBall");
				
					foreach (GameObject go in ball)
					{
						go.GetComponent<Player_Ball_Control>().ballSize 				= Player_Ball_Control.BallSizes.Small;
						go.GetComponent<Player_Ball_Control>().sizeTimer 				= 30.0f;
					}
				}
				catch
				{
					print ("No balls find");
				}
			}
			
			// Case: Increase Ball Speed
			if (collider.gameObject.name == "IncreaseBallSpeed")
			{
				try
				{
					GameObject[] ball	 		= GameObject.FindGameObjectsWithTag("PlayerBall");
				
					foreach (GameObject go in ball)
					{
						// The two checks are not chained, yet speed still rises by only one step.
						// Default becomes Fast, and the Slow check then fails, while Slow becomes
						// Default.
						if (go.GetComponent<Player_Ball_Control>().ballSpeed == Player_Ball_Control.BallSpeeds.Default)
						{
							go.GetComponent<Player_Ball_Control>().ballSpeed 				= Player_Ball_Control.BallSpeeds.Fast;
						}
						if (go.GetComponent<Player_Ball_Control>().ballSpeed == Player_Ball_Control.BallSpeeds.Slow)
						{
							go.GetComponent<Player_Ball_Control>().ballSpeed 				= Player_Ball_Control.BallSpeeds.Default;
						}
						go.GetComponent<Player_Ball_Control>().velocityTimer 			= 10.0f;
					}
				}
				catch
				{
					print ("No balls find");
				}
			}
			// Case: Decrease Ball Speed
			if (collider.gameObject.name == "DecreaseBallSpeed")
			{
				try
				{
					GameObject[] ball	 		= GameObject.FindGameObjectsWithTag("PlayerBall");
				
					foreach (GameObject go in ball)
					{
						// The else if makes the speed fall by one step: Fast becomes Default,
						// Default becomes Slow, and Slow stays Slow. The timer is still reset to
						// 15.
						if (go.GetComponent<Player_Ball_Control>().ballSpeed == Player_Ball_Control.BallSpeeds.Fast)
						{
							go.GetComponent<Player_Ball_Control>().ballSpeed 				= Player_Ball_Control.BallSpeeds.Default;
						}
						else if (go.GetComponent<Player_Ball_Control>().ballSpeed == Player_Ball_Control.BallSpeeds.Default)
						{
							go.GetComponent<Player_Ball_Control>().ballSpeed 				= Player_Ball_Control.BallSpeeds.Slow;
						}
						go.GetComponent<Player_Ball_Control>().velocityTimer 			= 15.0f;
					}
				}
				catch
				{
					print ("No balls find");
				}
			}
			
			// Case: Fireball!
			if (collider.gameObject.name == "FireBall")
			{
				try
				{
					// Only one ball, the one found first, gets the fire state here, unlike the
					// shield and size cases, which loop over all balls.
					GameObject ball = GameObject.FindGameObjectWithTag("PlayerBall");
					ball.GetComponent<Player_Ball_Control>().ballState = Player_Ball_Control.BallStates.Fire;
					ball.GetComponent<Player_Ball_Control>().fireBallTimer = 5.0f;
				}
				catch
				{
					print ("No balls find");
				}
				
			}
			
			// Case: Shieldball!
			if (collider.gameObject.name == "ShieldBall")
			{
				try
				{
					GameObject[] ball	 		= GameObject.FindGameObjectsWithTag("PlayerBall");
				
					foreach (GameObject go in ball)
					{
						go.GetComponent<Player_Ball_Control>().ballState 				= Player_Ball_Control.BallStates.Shield;
						go.GetComponent<Player_Ball_Control>().shieldTimer 				= 10.0f;
					}
				}
				catch
				{
					print ("No balls find");
				}
			}
			
			// Case: Ballsplit!
			if (collider.gameObject.name == "SplitBall")
			{
				try
				{
					GameObject ball = GameObject.FindGameObjectWithTag("PlayerBall");
					
					// The copy is set to move freely and pushed up and to the right, while the
					// original ball is left unchanged.
					GameObject go = Instantiate(ball, ball.transform.position, ball.transform.rotation) as GameObject;
					go.GetComponent<Player_Ball_Control>().ballMovement 				= Player_Ball_Control.BallMovement.Free;
					go.rigidbody2D.AddForce(Vector2.up + Vector2.right);
				}
				catch
				{
					print ("No balls find");
				}
				
			}


			// Case: Increase Platform Size
			if (collider.gameObject.name == "IncreasePlatformSize" && minigunState == MinigunStates.Idle)
			{
				// Size changes are refused while the minigun is in any non-Idle state. A change
				// during the barrel animations would swap the object the barrels are looked up
				// under.
				if (platformSize == PlatformSize.Small)
				{
					platformSize = PlatformSize.Normal;
				}
				else if (platformSize == PlatformSize.Normal)
				{
					platformSize = PlatformSize.Large;
				}
				
				// The large timer is reloaded even on a Small to Normal step; it only counts down
				// once the size is Large.
				largeSizeTimer = largeSizeTimerConst;
				ActivatePlatformOfSize();
			}
			// Case: Decrease Platform Size
			if (collider.gameObject.name == "DecreasePlatformSize" && minigunState == MinigunStates.Idle)
			{
				if (platformSize == PlatformSize.Normal)
				{
					platformSize = PlatformSize.Small;
				}
				else if (platformSize == PlatformSize.Large)
				{
					platformSize = PlatformSize.Normal;
				}
				
				// Decreasing from Small leaves the size as it is, but ActivatePlatformOfSize still
				// runs and the small timer is reloaded.
				smallSizeTimer = smallSizeTimerConst;
				ActivatePlatformOfSize();
			}
			
			// Case: Minigun!
			if (collider.gameObject.name == "Minigun")
			{
				minigunState = MinigunStates.Preparing;
				minigunAmmo = minigunAmmoConst;
			}
			// Case: Clay!
			if (collider.gameObject.name == "Clay")
			{
				clay 				= true;
				clayTimer			= clayTimerConst;
			}
			// Case: Freeze!
			if (collider.gameObject.name == "Freeze")
			{
				platformState 		= PlatformControl.Frozen;
				frozenTimer			= frozenTimerConst;
			}
			// Case: Inverted!
			if (collider.gameObject.name == "Invert")
			{
				platformState 		= PlatformControl.Inverted;
				invertTimer			= invertTimerConst;
			}
			// Case Bomb!
			if (collider.gameObject.tag == "Bomb")
			{
				// A bomb costs one life and shows the OOPS text through the Level_Data_Control on
				// the main camera.
				Camera.main.GetComponent<Level_Data_Control>().playerLives -= 1;
				Camera.main.GetComponent<Level_Data_Control>().ShowOOPSText();
			}
			#endregion
			
			if (collider.GetComponent<Item_Control>())
			{
				// The item reacts against the collider of the child platform that reported the
				// hit.
				collider.GetComponent<Item_Control>().ItemReactionToCollision(sentByPlatform.collider2D);
			}
		}
	}

	/// <summary>
	/// Activates every entry of platforms whose name equals the current size name and deactivates
	/// all the others.
	/// </summary>
	void ActivatePlatformOfSize()
	{
		foreach (GameObject p in platforms)
		{
			if (p.name.Equals(platformSize.ToString()))
			{
				p.SetActive(true);
			}
			else
			{
				p.SetActive(false);
			}
		}
	}
}
