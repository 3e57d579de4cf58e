/*
 * Tracks the health of a block built from child Block_Part_Control objects and turns each ball,
 * ammunition or Fire hit into a reaction on those parts. Parts forward their contacts to
 * Collision. Collision lowers hitPoints and, depending on partBehavior, launches, swaps or
 * serially launches a part. At zero it drops the configured item, may spawn a ghost, launches
 * every part, records the block as destroyed and adds its score. Start caches the camera's
 * controllers and builds the part array, so it must run before any hit; setting blockState to
 * Repaired makes Update restore the parts and take the score back.
 */
using UnityEngine;

public class Block_Control : MonoBehaviour {
	public enum BlockType{
		Normal,
		Indestructible
	}
	/// <summary>
	/// Indestructible makes Collision ignore every hit.
	/// </summary>
	public BlockType blockType;
	/// <summary>
	/// Hits left; Start also uses it to scale the score, e.g. 3 hit points give 100 * 3 = 300
	/// points.
	/// </summary>
	public int hitPoints = 1;
	int hitPointsConst;
	public enum BlockState{
		Normal,
		Destroyed,
		Repaired,
		Repairing
	}
	public BlockState blockState;
	public enum Items{
		None,
		IncreaseBallSize,
		DecreaseBallSize,
		FireBall,
		SplitBall,
		IncreaseBallSpeed,
		DecreaseBallSpeed,
		Minigun,
		ShieldBall,
		Freeze,
		Clay,
		IncreasePlatformSize,
		DecreasePlatformSize,
		Invert,
	}
	public Items dropItem;
	public enum BlockPartBehavior{
		Explosion,
		Toggle,
		Serial
	}
	public BlockPartBehavior partBehavior;
	int blockScore  = 100;
	public enum SpawnGhost{
		None,
		Basic,
		Shaman,
		Builder,
		Mage
	}
	public SpawnGhost spawnedGhostType;
	/// <summary>
	/// Starts equal to the part count; Block_Part_Control lowers it when a part leaves the screen
	/// bounds.
	/// </summary>
	public int aliveChilds;
	/// <summary>
	/// Parts still counted as attached; once only one remains, further non-lethal hits shake it
	/// instead of removing it.
	/// </summary>
	int activeChilds;
	int activeChildsSaved;
	Block_Part_Control[] childs;
	/// <summary>
	/// Seconds a block may stay Repairing before Update sends it back to Destroyed.
	/// </summary>
	float repairingResetTimer = 3;
	Level_Data_Control cached_LevelData;
	Ghost_Spawn_Control cachedGhost_Spawn_Control;
	Drop_Items_Control cachedDrop_Items_Control;
	bool showScore = true;
	// Use this for initialization
	void Start () {
		cachedDrop_Items_Control = Camera.main.GetComponent <Drop_Items_Control> ();
		cachedGhost_Spawn_Control = Camera.main.GetComponent <Ghost_Spawn_Control> ();
		cached_LevelData = Camera.main.GetComponent <Level_Data_Control> ();
		// The first pass counts the children carrying Block_Part_Control so the array can be sized
		// exactly, and the second fills it in transform order.
		foreach(Transform child in this.transform){
			if(child.GetComponent <Block_Part_Control>()){
				activeChilds ++;
			}
		}
		childs = new Block_Part_Control[activeChilds];
		int i = 0;
		foreach(Transform child in this.transform){
			if(child.GetComponent <Block_Part_Control>()){
				childs[i] = child.GetComponent <Block_Part_Control>();
				i ++;
			}
		}
		blockScore = blockScore * hitPoints;
		hitPointsConst = hitPoints;
		activeChildsSaved = activeChilds;
		aliveChilds = activeChilds;
	}

	void Update () {	
		// After the countdown the block returns to Destroyed, and the timer is set to 10 for the
		// next Repairing period.
		if(blockState == BlockState.Repairing){
			if(repairingResetTimer > 0){
				repairingResetTimer -= Time.deltaTime;
			}
			if(repairingResetTimer <= 0){
				blockState = BlockState.Destroyed;
				repairingResetTimer = 10;
			}
		}
		// Reactivates each child at its saved local position, re-enables its collider and sprite
		// and makes its body kinematic again so physics stops moving it. It then restores the
		// counters and hit points and subtracts the score that DestroyBlock added.
		if(blockState == BlockState.Repaired){
			foreach(Transform child in this.transform){
				child.gameObject.SetActive(true);
				child.localPosition = child.GetComponent <Block_Part_Control>().originalPosition;
				if(child.collider2D){
					child.collider2D.enabled = true;
				}
				if(child.GetComponent <SpriteRenderer>()){
					child.GetComponent <SpriteRenderer>().enabled = true;
				}
				if(child.rigidbody2D){
					child.rigidbody2D.isKinematic = true;
				}
			}
			activeChilds = activeChildsSaved;
			cached_LevelData.levelScore -= blockScore;
			hitPoints = hitPointsConst;
			blockState = BlockState.Normal;
		}
	}
	void DropItem(){
		if(dropItem != Items.None){
			cachedDrop_Items_Control.DropItemsAtPosition(dropItem.ToString(),transform.position);
		}
	}
	void BeginGhostSpawn(){
		cachedGhost_Spawn_Control.SpawnGhost("Ghost_"+spawnedGhostType.ToString(), this.transform.position);
	}
	/// <summary>
	/// Called by a part with the object that touched it and the part itself. A ball or ammunition
	/// costs one hit point, and the ammunition is destroyed; an object named Fire drops hit points
	/// straight to zero. Blocks already at zero ignore all of these.
	/// </summary>
	public void Collision(GameObject collider, Block_Part_Control collided){
		if(blockType != BlockType.Indestructible){
			if(collider.gameObject.tag == "PlayerBall" && hitPoints >= 1 || collider.gameObject.tag == "LaunchedAmmunition" && hitPoints >= 1){
				if(collider.gameObject.tag == "LaunchedAmmunition"){
					Destroy(collider.gameObject);
				}
				hitPoints --;
				if(hitPoints > 0){
					// A part is removed only while more than one is attached and only if the hit
					// part's collider is still on.
					if(activeChilds > 1){
						activeChilds --;
						if(collided.collider2D.enabled){
							if(partBehavior == BlockPartBehavior.Explosion){
								collided.LaunchPart();
							}
							// Hides the hit part. Then the first part in childs whose collider is
							// off gets its collider and sprite back, and its inactive children are
							// reactivated.
							if(partBehavior == BlockPartBehavior.Toggle){
								collided.TogglePartOff();
								bool shown = false;
								collided.gameObject.SetActive(false);
								foreach(Block_Part_Control part in childs){
									if(!part.collider2D.enabled && !shown){
										part.TogglePartOn();
										shown = true;
										foreach(Transform children in part.transform){
											if(!children.gameObject.activeSelf){
												children.gameObject.SetActive(true);
											}
										}
									}
								}
							}
							// Launches the first part in array order that is active and still
							// kinematic, which need not be the part that was hit.
							if(partBehavior == BlockPartBehavior.Serial){
								bool launched = false;
								foreach(Block_Part_Control part in childs){
									if(!launched && part.gameObject.activeSelf && part.rigidbody2D.isKinematic){
										part.LaunchPart();
										launched = true;
									}
								}
							}
						}
					}
					// Also runs in the same call that takes the count from 2 to 1. It plays a
					// sound, reactivates hidden grandchildren of every part and plays Shake if the
					// hit part has an animation.
					if(activeChilds == 1 && collided.collider2D.enabled){
						collided.PlaySFX();
						foreach(Transform child in this.transform){
							foreach(Transform children in child.transform){
								if(!children.gameObject.activeSelf){
									children.gameObject.SetActive(true);
								}
							}
						}
						if(collided.animation){
							collided.animation.Play("Shake");
						}
					}
				}
				// Every behavior launches all parts here, and activeChilds is cleared.
				if(hitPoints == 0){
					DropItem();
					if(spawnedGhostType != SpawnGhost.None){
						BeginGhostSpawn();
					}
					activeChilds = 0;
					foreach(Block_Part_Control part in childs){
						if(partBehavior == BlockPartBehavior.Explosion){
							part.LaunchPart();
						}
						if(partBehavior == BlockPartBehavior.Toggle){
							part.LaunchPart();
						}
						if(partBehavior == BlockPartBehavior.Serial){
							part.LaunchPart();
						}
					}
					SetStateToDestroyed();
					DestroyBlock();
				}
			}
			// Fire destroys the block in one contact, however many hit points remain.
			if(collider.gameObject.name == "Fire" && hitPoints >= 1){
				hitPoints = 0;
				if(hitPoints == 0){
					DropItem();
					if(spawnedGhostType != SpawnGhost.None){
						BeginGhostSpawn();
					}
					activeChilds = 0;
					foreach(Block_Part_Control part in childs){
						if(partBehavior == BlockPartBehavior.Explosion){
							part.LaunchPart();
						}
						if(partBehavior == BlockPartBehavior.Toggle){
							part.LaunchPart();
						}
						if(partBehavior == BlockPartBehavior.Serial){
							part.LaunchPart();
						}
					}
				}
				DestroyBlock();
				SetStateToDestroyed();
			}
		}
	}
	/// <summary>
	/// Marks the block and records it in the level's destroyedBlocksList.
	/// </summary>
	void SetStateToDestroyed(){
		blockState = BlockState.Destroyed;
		cached_LevelData.destroyedBlocksList.Add(this.gameObject);
	}
	/// <summary>
	/// The score is added on every destruction, but the popup only shows the first time. Clearing
	/// spawnedGhostType stops a repaired block from spawning another ghost.
	/// </summary>
	void DestroyBlock(){
		if(showScore){ //show scorepopup + only once
			cached_LevelData.ShowBlockScorePopUp(this.gameObject,blockScore);
			showScore = false;
		}
		cached_LevelData.levelScore += blockScore;
		spawnedGhostType = SpawnGhost.None;


	}
	/// <summary>
	/// The int overload excludes max, so Rnd(0, 3) yields 0, 1 or 2.
	/// </summary>
	int Rnd(int min, int max){
		return Random.Range(min, max);
	}
}
