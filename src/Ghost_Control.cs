/*
 * Drives one enemy ghost through a state machine in ghostState, with ghostType choosing which
 * per-frame behavior Update runs. Basic, Mage and Shaman ghosts wander and count down a cast
 * timer, then wait in Casting until FinishCasting spawns something. Builder ghosts claim a block
 * from Level_Data_Control's destroyed list and wait in Repairing until FinishRepairing. Thief
 * ghosts carry bonusToCatch upward. Hits lower hitPoints and switch to Hit or Death, and only
 * HitAnimationEnded and DeathAnimationEnded move a ghost on from those states.
 */
using UnityEngine;

public class Ghost_Control : MonoBehaviour {
	

	public enum GhostState{
		Invulnerable,
		Casting,
		Idle,
		Repairing,
		MovingTo,
		Hit,
		Death,
		HoldingItem
	}
	public GhostState ghostState;
	public enum GhostType{
		Basic,		
		Shaman,
		Builder,
		Mage,
		Thief
	}
	public GhostType ghostType;
	
	
	public GameObject[] castedItems;
	public GameObject[] castedGhosts;
	private GameObject blockToRepair;
	/// <summary>
	/// Cast timer value after Start's random offset; FinishCasting and HitAnimationEnded reload the
	/// countdown from it.
	/// </summary>
	private float castRateConst;
	
	public GameObject bonusToCatch;
	
	public AudioClip[] ghostEmergeSounds;
	public AudioClip[] ghostHitSounds;
	public AudioClip[] ghostDeadSounds;
	public AudioClip[] ghostLaughSounds;
	public float speed = 1f;
	public float hitPoints = 2f;
	public float castRate = 10f;
	/// <summary>
	/// Seconds an Invulnerable ghost waits before turning Idle; reset to 1 once used, so the next
	/// invulnerable spell lasts as long.
	/// </summary>
	private float gracePeriod = 1f;
	
	void Start () {
	
		// Integer Random.Range returns -10 to 9, so the offset is -1.0 to 0.9 seconds: a roll of
		// -3 turns 10 into 9.7.
		castRate += (Random.Range(-10,10)/10.0f);
		castRateConst = castRate;
		PlayEmergeSound();
		
	}
	private void PlayEmergeSound()
	{
		// The integer Range excludes its upper bound, so any clip can be picked; an empty array
		// throws here.
		audio.clip = ghostEmergeSounds[Random.Range(0,ghostEmergeSounds.Length)];
		audio.Play();
	}
	private void PlayHitSound()
	{
		audio.clip = ghostHitSounds[Random.Range(0,ghostHitSounds.Length)];
		audio.Play();
	}
	private void PlayDeadSound()
	{
		audio.clip = ghostDeadSounds[Random.Range(0,ghostDeadSounds.Length)];
		audio.Play();	
	}
	private void PlayLaughSound()
	{
		audio.clip = ghostLaughSounds[Random.Range(0,ghostLaughSounds.Length)];
		audio.Play();	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Beyond 5 units either side, the direction reverses; the sign of speed is what every
		// behavior reads to move and face.
		if (transform.localPosition.x>5f || transform.localPosition.x<-5f)
		{
			speed*=-1f;
		}
		
		// While Invulnerable, the trigger and collision handlers ignore hits.
		if (ghostState == GhostState.Invulnerable)
		{
			if (gracePeriod>0f)
			{
				gracePeriod-=Time.deltaTime;
			}
			if (gracePeriod<=0f)
			{
				gracePeriod = 1f;
				ghostState = GhostState.Idle;
			}
		}
		
		
		// Basic and Mage share one behavior, and FinishCasting treats them alike too.
		if (ghostType == GhostType.Basic || ghostType == GhostType.Mage)
		{
			BasicGhostBehavior();
		}
		if (ghostType == GhostType.Shaman)
		{
			ShamanGhostBehavior();
		}
		if (ghostType == GhostType.Builder)
		{
			BuilderGhostBehavior();
		}
		if (ghostType == GhostType.Thief)
		{
			ThiefGhostBehavior();
		}
	
	}
	
	private void ThiefGhostBehavior()
	{
		// Faces the sprite by giving x scale the sign opposite to speed; a speed of zero leaves
		// the scale unchanged.
		if (speed>0f)
		{
		    if (transform.localScale.x>0f)
			{
				transform.localScale = new Vector2(-1f,1f);
			}
		}
		if (speed<0f)
		{
			if (transform.localScale.x<0f)
			{
				transform.localScale = (Vector2.right+Vector2.up);
			}
		}
		
		if (ghostState == GhostState.Idle)
		{
			// Idle drift: x moves at speed units per second while y bobs by cos(2x), also scaled
			// by speed; at x = 0 the step is diagonal, near x = 0.785 it is flat.
			transform.Translate(((Vector2.right+new Vector2(0,Mathf.Cos(transform.position.x*2)))*Time.deltaTime)*speed);
		}
		// MovingTo needs bonusToCatch already assigned; the ghost closes in at 12 units per
		// second.
		if (ghostState == GhostState.MovingTo)
		{
			float stepSpeed = 4f*Time.deltaTime*3f;
			transform.position = Vector2.MoveTowards(transform.position,bonusToCatch.transform.position,stepSpeed);
			// MoveTowards lands exactly on the target once it is within one step, so this test
			// does become true.
			if (transform.position == bonusToCatch.transform.position)
			{
				ghostState = GhostState.HoldingItem;
				// Kinematic keeps physics from pulling the bonus away while carried; the hit
				// handlers turn it back off to drop it.
				bonusToCatch.rigidbody2D.isKinematic = true;
			}
		}
		if (ghostState == GhostState.HoldingItem)
		{
			float stepSpeed = Time.deltaTime;
			// Rises one unit per second toward y = 3 and stays there.
			transform.position = Vector2.MoveTowards(transform.position,new Vector2(transform.position.x,3f),stepSpeed);
			try
			{
			// If the bonus no longer exists this access throws, and the ghost goes back to
			// wandering.
			bonusToCatch.transform.position = transform.position;
			}
			catch
			{
				ghostState = GhostState.Idle;
			}
		}
	}
	
	private void BasicGhostBehavior()
	{
		if (speed>0f)
		{
		    if (transform.localScale.x>0f)
			{
				transform.localScale = new Vector2(-1f,1f);
			}
		}
		if (speed<0f)
		{
			if (transform.localScale.x<0f)
			{
				transform.localScale = (Vector2.right+Vector2.up);
			}
		}
		
		// The cast timer only counts while Idle, so time in Hit or Casting does not count toward
		// the next cast.
		if (ghostState == GhostState.Idle)
		{
			if (castRate>0f)
			{
				castRate -= Time.deltaTime;
			}
			if (castRate<=0f)
			{
				GetComponent<Animator>().SetBool("Casting_Spell",true);
				PlayLaughSound();
				ghostState = GhostState.Casting;
				// Basic and Mage ghosts turn around as they start casting; the Shaman version does
				// not.
				speed *= -1f;
			}
		}
		
		// Tested again after the cast check, so the ghost does not move on the frame it switches
		// to Casting.
		if (ghostState == GhostState.Idle)
		{
			transform.Translate(((Vector2.right+new Vector2(0,Mathf.Cos(transform.position.x*2)))*Time.deltaTime)*speed);
		}
	}
	private void ShamanGhostBehavior()
	{
		if (speed>0f)
		{
		    if (transform.localScale.x>0f)
			{
				transform.localScale = new Vector2(-1f,1f);
			}
		}
		if (speed<0f)
		{
			if (transform.localScale.x<0f)
			{
				transform.localScale = (Vector2.right+Vector2.up);
			}
		}
		
		if (ghostState == GhostState.Idle)
		{
			if (castRate>0f)
			{
				castRate -= Time.deltaTime;
			}
			if (castRate<=0f)
			{
				GetComponent<Animator>().SetBool("Casting_Spell",true);
				PlayLaughSound();
				ghostState = GhostState.Casting;
			}
		}
		
		if (ghostState == GhostState.Idle)
		{
			transform.Translate(((Vector2.right+new Vector2(0,Mathf.Cos(transform.position.x*2)))*Time.deltaTime)*speed);
		}
	}
	private void BuilderGhostBehavior()
	{
		if (speed>0f)
		{
		    if (transform.localScale.x>0f)
			{
				transform.localScale = new Vector2(-1f,1f);
			}
		}
		if (speed<0f)
		{
			if (transform.localScale.x<0f)
			{
				transform.localScale = (Vector2.right+Vector2.up);
			}
		}
		
		if (ghostState == GhostState.Idle)
		{
			transform.Translate(Vector2.right*Time.deltaTime*speed);
			if (Camera.main.GetComponent<Level_Data_Control>().destroyedBlocksList.Count>0)
			{
				// Only the most recently destroyed block is considered; if another builder already
				// marked it Repairing, this one keeps wandering.
				blockToRepair = Camera.main.GetComponent<Level_Data_Control>().destroyedBlocksList[Camera.main.GetComponent<Level_Data_Control>().destroyedBlocksList.Count-1];
				if (blockToRepair.GetComponent<Block_Control>().blockState == Block_Control.BlockState.Destroyed)
				{
					// Marking it Repairing at once keeps other builders, which look for Destroyed,
					// from claiming the same block.
					blockToRepair.GetComponent<Block_Control>().blockState = Block_Control.BlockState.Repairing;
					ghostState = GhostState.MovingTo;
				}
			}
		}
		
		if (ghostState == GhostState.MovingTo)
		{
			float stepSpeed = Time.deltaTime*3f;
			transform.position = Vector2.MoveTowards(transform.position,blockToRepair.transform.position,stepSpeed);
			if (transform.position == blockToRepair.transform.position)
			{
				ghostState = GhostState.Repairing;
				// The ghost stays in Repairing until FinishRepairing is called.
				GetComponent<Animator>().SetBool("Working",true);
			}
		}
	}
	
	/// <summary>
	/// Drops the block from the shared list, which lowers the count Level_Data_Control compares for
	/// the win, marks it Repaired and frees the ghost; blockToRepair must be set.
	/// </summary>
	public void FinishRepairing()
	{
		ghostState = GhostState.Idle;
		GetComponent<Animator>().SetBool("Working",false);
		Camera.main.GetComponent<Level_Data_Control>().destroyedBlocksList.Remove(blockToRepair);
		blockToRepair.GetComponent<Block_Control>().blockState = Block_Control.BlockState.Repaired;
		blockToRepair = null;
	}
	/// <summary>
	/// Spawns at the ghost's position a random castedItems entry for Basic and Mage, always
	/// castedGhosts[0] for Shaman and nothing for the other types, then reloads the full cast
	/// timer.
	/// </summary>
	public void FinishCasting()
	{
		if (ghostType == GhostType.Basic || ghostType == GhostType.Mage)
		{
			Instantiate(castedItems[Random.Range(0,castedItems.Length)],transform.position,transform.rotation);
		}
		
		if (ghostType == GhostType.Shaman)
		{
			Instantiate(castedGhosts[0],transform.position,transform.rotation);
		}
		
		GetComponent<Animator>().SetBool("Casting_Spell",false);
		ghostState = GhostState.Idle;
		castRate = castRateConst;
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
	    if (collider.gameObject.tag == "borderZone")
		{
			speed*=-1f;
		}
		
		// Fire kills outright whatever hitPoints remain, unless the ghost is Invulnerable.
		if (collider.gameObject.name == "Fire")
		{
			if (ghostState != GhostState.Invulnerable)
			{
				ghostState = GhostState.Death;
				GetComponent<Animator>().SetBool("Death",true);
				// Disabling the collider stops further hits from reaching these handlers during
				// the death animation.
				gameObject.collider2D.enabled = false;
				PlayDeadSound();
			}
		}
		
		if (collider.gameObject.tag == "LaunchedAmmunition")
		{
			if (ghostState != GhostState.Invulnerable)
			{
				// The projectile is used up only when the hit counts; an Invulnerable ghost lets
				// it pass.
				Destroy(collider.gameObject);
				if (ghostType == GhostType.Thief)
				{
					if (bonusToCatch != null)
					{
					bonusToCatch.rigidbody2D.isKinematic = false;
					}
				}
				
				// With the default 2 hit points, the first hit leaves 1 and plays Hit; the second
				// reaches 0 and kills.
				hitPoints--;
				if (hitPoints>0f)
				{
					PlayHitSound();
					ghostState = GhostState.Hit;
					GetComponent<Animator>().SetBool("Hit",true);
					// Clearing these flags means a hit interrupts a cast or a repair.
					GetComponent<Animator>().SetBool("Casting_Spell",false);
					GetComponent<Animator>().SetBool("Working",false);
				}
				else
				{
					PlayDeadSound();
					ghostState = GhostState.Death;
					GetComponent<Animator>().SetBool("Death",true);
					gameObject.collider2D.enabled = false;
				}
			}
		}
	}
	/// <summary>
	/// Kills regardless of hitPoints or the Invulnerable state.
	/// </summary>
	public void Ghostplosion()
	{
		PlayDeadSound();
		ghostState = GhostState.Death;
		GetComponent<Animator>().SetBool("Death",true);
		gameObject.collider2D.enabled = false;
	}
	
	void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.tag == "PlayerBall")
		{
			if (ghostState != GhostState.Invulnerable)
			{
				if (ghostType == GhostType.Thief)
				{
					if (bonusToCatch != null)
					{
					bonusToCatch.rigidbody2D.isKinematic = false;
					}
				}
				hitPoints--;
				// The ball needs a Player_Ball_Control; a ball in its Fire state kills in one hit.
				if (collision.gameObject.GetComponent<Player_Ball_Control>().ballState == Player_Ball_Control.BallStates.Fire)
				{
					hitPoints=0f;
				}
				if (hitPoints>0f)
				{
					PlayHitSound();
					ghostState = GhostState.Hit;
					GetComponent<Animator>().SetBool("Hit",true);
					GetComponent<Animator>().SetBool("Casting_Spell",false);
					GetComponent<Animator>().SetBool("Working",false);
				}
				else
				{
					PlayDeadSound();
					ghostState = GhostState.Death;
					GetComponent<Animator>().SetBool("Death",true);
					gameObject.collider2D.enabled = false;
				}
			}
		}
	}
	
	public void HitAnimationEnded()
	{
		GetComponent<Animator>().SetBool("Hit",false);
		ghostState = GhostState.Idle;
		// Reloading the full timer means a hit delays the next cast.
		castRate = castRateConst;
	}
	public void DeathAnimationEnded()
	{
		Destroy(gameObject);
	}
}
