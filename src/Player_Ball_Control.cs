/*
 * Drives the player's ball, which rides on the platform until a tap or click launches it and then
 * moves at a fixed speed set by power-up states. Update handles the launch and the speed timers.
 * FixedUpdate handles the visual state, the size timer and the speed clamp. The collision
 * callbacks steer bounces off the platform and borders, pass block hits to Block_Part_Control and
 * handle losing the ball at the bottom. Each timed state counts down and reverts to its default at
 * zero. Start caches components and the camera's Level_Data_Control, so it must run first.
 */
using UnityEngine;
using UnityEngine.UI;
public class Player_Ball_Control : MonoBehaviour {

	Collider lastCollider;
	public enum BallMovement {
		StickToPlatform,
		Free
	}
	public BallMovement ballMovement;
	public enum BallStates {
		Normal,
		Fire,
		Shield,
		Supercharged
	}
	public BallStates ballState;
	public enum BallSizes {
		Small,
		Medium,
		Large
	}
	public BallSizes ballSize;
	public enum BallSpeeds {
		Slow,
		Default,
		Fast
	}
	public BallSpeeds ballSpeed;
	/// <summary>
	/// Each timer gets a Const copy in Start, which refills it when its state ends.
	/// </summary>
	public float fireBallTimer = 5f;
	float fireballTimerConst;
	public float sizeTimer = 10f;
	float sizeTimerConst;
	Vector3 originalBallScale = new Vector3 (1f, 1f, 1f);
	/// <summary>
	/// Current speed limit; from the base of 6 it becomes 3.6 when slow and 9.6 when fast.
	/// </summary>
	float maxVelocity = 6f;
	float maxVelocityConst = 6f;
	/// <summary>
	/// Kept equal to maxVelocity squared by SetMaxVelocity, so FixedUpdate can compare squared
	/// speeds.
	/// </summary>
	float sqrMaxVelocity;
	public float velocityTimer = 10f;
	float velocityTimerConst;
	public float shieldTimer = 10f;
	float shieldTimerConst;
	/// <summary>
	/// Visual children, one per BallStates value, matched by object name in CheckBallState.
	/// </summary>
	public GameObject[] balls;
	public GameObject ballArrow;
	GameObject mainCamera;
	Transform transform;
	Collider2D collider2D;
	AudioSource audio;
	Rigidbody2D rb;
	Level_Data_Control cachedLevel_Data_Control;
	public AudioClip[] hitSounds;
	// Use this for initialization
	void Start () {
		audio = this.GetComponent <AudioSource> ();
		collider2D = this.GetComponent <Collider2D> ();
		transform = GetComponent<Transform> ();
		rb = GetComponent<Rigidbody2D> ();
		mainCamera = Camera.main.gameObject;
		cachedLevel_Data_Control = mainCamera.GetComponent <Level_Data_Control> ();

		shieldTimerConst = shieldTimer;
		velocityTimerConst = velocityTimer;
		sizeTimerConst = sizeTimer;
		fireballTimerConst = fireBallTimer;

		SetMaxVelocity(maxVelocity);
	}
	
	// Update is called once per frame
	void Update () {
		if (cachedLevel_Data_Control.playerLives > 0) {
			CheckBallMovement ();
			CheckBallSpeed ();
		}
		if(ballMovement == BallMovement.Free && ballArrow.activeSelf){
			ballArrow.SetActive(false);
		}
	}
	void FixedUpdate (){ //rigidbody
		if (cachedLevel_Data_Control.playerLives > 0) {
			CheckBallState ();
			CheckBallSize ();
		}
		if(ballMovement == BallMovement.Free){
			Vector2 velocity = rb.velocity;
			// A resting free ball more than 0.8 above the platform gets a (1,1) push so it starts
			// moving again. An exception, such as no Player_Platform, is swallowed.
			if(velocity.sqrMagnitude == 0){
				try{
					Vector2 playerPlatformPos = GameObject.Find("Player_Platform").transform.position;
					playerPlatformPos.y += 0.8f;
					if(this.transform.position.y > playerPlatformPos.y){
						rb.AddForce(new Vector2(1,1));
						print ("s");
					}
				}catch{
				}
			}
			
			// Rescales to exactly maxVelocity while keeping direction; with limit 6, a velocity
			// (3,4) of speed 5 becomes (3.6,4.8). A zero velocity normalizes to zero and stays
			// zero.
			if(velocity.sqrMagnitude != sqrMaxVelocity){ //speed limit
				rb.velocity = velocity.normalized * maxVelocity;
			}
		}
	}
	/// <summary>
	/// While stuck, the ball sits 0.6 above the PlayerPlatform-tagged object each frame with its
	/// aim arrow shown.
	/// </summary>
	void CheckBallMovement(){
		if (ballMovement == BallMovement.StickToPlatform){
			if(!ballArrow.activeSelf){
				ballArrow.SetActive(true);
			}
			try{
				Vector2 playerPlatformPos = GameObject.FindGameObjectWithTag("PlayerPlatform").transform.position;
				playerPlatformPos.y += 0.6f;
				this.transform.position = playerPlatformPos;
			}catch{
				print ("platform not found");
			}
			try{
				// Input.GetTouch(0) throws when there is no touch, so the catch falls back to a
				// mouse-button release.
				if(Input.GetTouch(0).phase == TouchPhase.Ended && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)){
					Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					// Releases at y 5 or higher are ignored. The force runs from the ball to the
					// release point and is flipped when it points down, so a point at (2,-3) from
					// the ball gives (-2,3).
					if(mousePos.y < 5){
						Vector2 playerBallPos = transform.position;
						mousePos -= playerBallPos;
						if(mousePos.y < 0){
							rb.AddForce(mousePos * -1);
						}else{
							rb.AddForce(mousePos);
						}
						GameObject.Find("Player_Platform").GetComponent<Player_Platform_Control>().platformState = Player_Platform_Control.PlatformControl.Normal;
						ballMovement = BallMovement.Free;
						ballArrow.SetActive(false);
					}
				}
			}catch{
				if(Input.GetMouseButtonUp(0) && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()){
					Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					
					if(mousePos.y < 5){
						Vector2 playerBallPos = transform.position;
						mousePos -= playerBallPos;
						
						if(mousePos.y < 0){
							rb.AddForce(mousePos * -1);
						}else{
							rb.AddForce(mousePos);
						}
						try{
							GameObject.Find("Player_Platform").GetComponent<Player_Platform_Control>().platformState = Player_Platform_Control.PlatformControl.Normal;
						}catch{
							print ("s");
						}
						
						ballMovement = BallMovement.Free;
						ballArrow.SetActive(false);
					}
				}
			}
		}
	}
	/// <summary>
	/// Sound plays only when MuteSFX exists and is 0. It uses the other object's AudioSource, or
	/// the ball's own for block parts and for objects without one.
	/// </summary>
	void PlayBallSfx(Collision2D collision){
		if(PlayerPrefs.HasKey("MuteSFX") && PlayerPrefs.GetInt("MuteSFX") == 0){
			if(collision.gameObject.audio != null && collision.gameObject.GetComponent <Block_Part_Control>() == null){
				collision.gameObject.audio.Play();
			}else{
				audio.Play();
			}
		}
	}
	/// <summary>
	/// Each limit is applied only when it differs, so SetMaxVelocity runs once per change. Slow and
	/// Fast share velocityTimer and fall back to Default when it runs out.
	/// </summary>
	void CheckBallSpeed(){
		if(ballSpeed == BallSpeeds.Slow){
			if(maxVelocity != maxVelocityConst * 0.6f){
				maxVelocity = maxVelocityConst * 0.6f;
				SetMaxVelocity(maxVelocity);
			}
			if(velocityTimer > 0){
				velocityTimer -= Time.deltaTime;
			}
			if(velocityTimer <= 0){
				ballSpeed = BallSpeeds.Default;
				velocityTimer = velocityTimerConst;
			}
		}
		if(ballSpeed == BallSpeeds.Default){
			if(maxVelocity != maxVelocityConst){
				maxVelocity = maxVelocityConst;
				SetMaxVelocity(maxVelocity);
			}
		}
		if(ballSpeed == BallSpeeds.Fast){
			if(maxVelocity != maxVelocityConst * 1.6f){
				maxVelocity = maxVelocityConst * 1.6f;
				SetMaxVelocity(maxVelocity);
			}
			if(velocityTimer > 0){
				velocityTimer -= Time.deltaTime;
			}
			if(velocityTimer <= 0){
				ballSpeed = BallSpeeds.Default;
				velocityTimer = velocityTimerConst;
			}
		}
	}
	/// <summary>
	/// Large scales to 1.5 and Small to 0.7. Both share sizeTimer and revert to Medium at scale 1.
	/// </summary>
	void CheckBallSize(){
		if(ballSize == BallSizes.Large){
			if(transform.localScale != originalBallScale * 1.5f){
				transform.localScale = originalBallScale * 1.5f;
			}
			if(sizeTimer > 0){
				sizeTimer -= Time.deltaTime;
			}
			if(sizeTimer <= 0){
				ballSize = BallSizes.Medium;
				sizeTimer = sizeTimerConst;
			}
		}
		if(ballSize == BallSizes.Medium){
			if(transform.localScale != originalBallScale){
				transform.localScale = originalBallScale;
			}
		}
		if(ballSize == BallSizes.Small){
			if(transform.localScale != originalBallScale * 0.7f){
				transform.localScale = originalBallScale * 0.7f;
			}
			if(sizeTimer > 0){
				sizeTimer -= Time.deltaTime;
			}
			if(sizeTimer <= 0){
				ballSize = BallSizes.Medium;
				sizeTimer = sizeTimerConst;
			}
		}
	}
	/// <summary>
	/// Refilling fireBallTimer whenever the state isn't Fire gives each Fire period the full time.
	/// Shield has its own timer; Supercharged has none here.
	/// </summary>
	void CheckBallState(){
		if(ballState != BallStates.Fire){
			if(fireBallTimer != fireballTimerConst){
				fireBallTimer = fireballTimerConst;
			}
		}
		foreach(GameObject ball in balls){
			if(ball.name.Equals(ballState.ToString())){
				ball.SetActive(true);
			}else{
				ball.SetActive(false);
			}
		}
		if(ballState == BallStates.Fire){
			if(fireBallTimer > 0){
				fireBallTimer -= Time.deltaTime;
			}
			if(fireBallTimer <= 0){
				ballState = BallStates.Normal;
				fireBallTimer = fireballTimerConst;
			}
		}
		if(ballState == BallStates.Shield){
			if(shieldTimer > 0){
				shieldTimer -= Time.deltaTime;
			}
			if(shieldTimer <= 0){
				ballState = BallStates.Normal;
				shieldTimer = shieldTimerConst;
			}
		}
	}
	public void SetMaxVelocity(float maxVel){
		maxVelocity = maxVel;
		sqrMaxVelocity = maxVel * maxVel;
	}
	void OnCollisionEnter2D (Collision2D collision){
		// Objects named Small, Normal or Large act as the platform. Each contact adds an upward
		// push plus a sideways one of sin(contact x − platform x), so a hit 0.5 right of centre
		// adds about 0.48 to the right.
		if(collision.gameObject.name == "Small" || collision.gameObject.name == "Normal" || collision.gameObject.name == "Large" ){
			foreach (ContactPoint2D contact in collision.contacts) {
				rb.isKinematic = true;
				rb.isKinematic = false;
				float force = Mathf.Sin(contact.point.x - collision.transform.position.x);
				rb.AddForce(Vector2.up + new Vector2(force,0));
			}
		}
		if(collision.gameObject.GetComponent <Block_Part_Control>() != null){
			collision.gameObject.GetComponent <Block_Part_Control>().OnCollisionWithBall(collider2D);
		}
		PlayBallSfx (collision);
		// Unless shielded, only the last PlayerBall-tagged ball costs a life. If lives remain, a
		// copy reset to default states is placed 0.5 above the platform, which waits for it. The
		// lives count drops and the OOPS text shows in either case.
		if(collision.gameObject.name == "bottom" && ballState != BallStates.Shield){
			GameObject[] playerBalls = GameObject.FindGameObjectsWithTag ("PlayerBall");
			if(playerBalls == null || playerBalls.Length <= 1 ){
				int playerLives = Camera.main.GetComponent<Level_Data_Control>().playerLives;
				if(playerLives > 0){
					Vector2 newBallPos = GameObject.Find("Player_Platform").transform.position;
					newBallPos.y += 0.5f;
					GameObject newBall = Instantiate(this.gameObject, newBallPos, transform.rotation) as GameObject;
					newBall.gameObject.name = "PlayerBall";
					newBall.GetComponent<Player_Ball_Control>().ballMovement = BallMovement.StickToPlatform;
					newBall.GetComponent<Player_Ball_Control>().ballState = BallStates.Normal;
					newBall.GetComponent<Player_Ball_Control>().ballSpeed = BallSpeeds.Default;
					newBall.GetComponent<Player_Ball_Control>().ballSize = BallSizes.Medium;
					GameObject.Find("Player_Platform").GetComponent<Player_Platform_Control>().platformState = Player_Platform_Control.PlatformControl.WaitingForBall;
					Destroy(this.gameObject);
				}
				Destroy(this.gameObject);
				Camera.main.GetComponent<Level_Data_Control>().playerLives--;
				Camera.main.GetComponent<Level_Data_Control>().ShowOOPSText();
			}else{
				Destroy(this.gameObject);
			}
		}
		// Nudges nearly flat paths. Vertical speed within 0.8 of zero gets a unit push up or down
		// on top of maxVelocity. Horizontal speed from 0 to 0.1 is pushed toward x = 0.
		if(collision.gameObject.tag == "borderZone"){
			if(collision.gameObject.audio != null){
				collision.gameObject.audio.Play();
			}
			if(rb.velocity.y >= 0){
				if(rb.velocity.y <= 0.8f){
					rb.velocity = (rb.velocity.normalized * maxVelocity) + (Vector2.up);
				}
			}
			if(rb.velocity.y <= 0){
				if(rb.velocity.y >= -0.8f){
					rb.velocity = (rb.velocity.normalized * maxVelocity) + (Vector2.up * -1);
				}
			}
			if(rb.velocity.x >= 0){
				if(rb.velocity.x <= 0.1f){
					if(rb.transform.position.x > 0){
						rb.velocity = (rb.velocity.normalized * maxVelocity) + (Vector2.right * -1);
					}
					if(rb.transform.position.x < 0){
						rb.velocity = (rb.velocity.normalized * maxVelocity) + (Vector2.right);
					}
				}
			}
		}
	}
	void OnCollisionStay2D (Collision2D collision){
		if(collision.gameObject.name == "Small" || collision.gameObject.name == "Normal" || collision.gameObject.name == "Large" ){
			foreach (ContactPoint2D contact in collision.contacts) {
				// A contact at least 0.45 from the platform centre pushes up and away by that
				// offset; a contact 0.6 left adds (-0.6, 1).
				if(collision.transform.position.x - contact.point.x >= 0.45f){
					rb.velocity = (rb.velocity.normalized * maxVelocity) + (Vector2.up ) + (Vector2.right * -1 * (collision.transform.position.x - contact.point.x)) ;
				}
				if(collision.transform.position.x - contact.point.x <= -0.45f){
					rb.velocity = (rb.velocity.normalized * maxVelocity) + (Vector2.up ) + (Vector2.right * (contact.point.x - collision.transform.position.x));
				}
			}
		}
		// Near-zero horizontal speed against a border is pushed toward the centre, and touching
		// the object named top pushes the ball down.
		if(collision.gameObject.tag == "borderZone"){
			if(rb.velocity.x >= -0.1f){
				if(rb.velocity.x <= 0.1f){
					if(rb.transform.position.x > 0){
						rb.velocity = (rb.velocity.normalized * maxVelocity) + (Vector2.right * -1);
					}
					if(rb.transform.position.x < 0){
						rb.velocity = (rb.velocity.normalized * maxVelocity) + (Vector2.right);
					}
				}
			}
			if(collision.gameObject.name == "top"){
				rb.velocity = (rb.velocity.normalized * maxVelocity) + (Vector2.up * -1);
			}
		}
	}
}
