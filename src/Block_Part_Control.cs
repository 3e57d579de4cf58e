/*
 * One piece of a block: it forwards Fire and ammunition triggers and ball contacts to the parent
 * Block_Control, and it carries out the launch, toggle and sound actions that controller requests.
 * Start must run first, since it caches components and the local position used when the block is
 * repaired.
 */
using UnityEngine;

public class Block_Part_Control : MonoBehaviour {
	/// <summary>
	/// Local position captured in Start; the parent's repair restores it.
	/// </summary>
	public Vector3 originalPosition;
	Collider2D collider2D;
	Rigidbody2D rigidbody2D;
	Transform transform;
	AudioSource audio;
	SpriteRenderer sprite;
	Block_Control cachedBlock_Control;
	Block_Part_Control cachedBlock_Part_Control;
	// Use this for initialization
	void Start () {
		sprite = GetComponent <SpriteRenderer>();
		cachedBlock_Control = GetComponentInParent<Block_Control>();
		cachedBlock_Part_Control = GetComponent<Block_Part_Control>();
		audio = GetComponent <AudioSource> ();
		transform = GetComponent<Transform> ();
		collider2D = GetComponent<Collider2D> ();
		rigidbody2D = GetComponent<Rigidbody2D> ();
		// Disabling the AudioSource when MuteSFX is 1 also makes PlaySFX skip it.
		if(PlayerPrefs.HasKey("MuteSFX") && PlayerPrefs.GetInt("MuteSFX") == 1 && audio != null){
			audio.enabled = false;
		}
		originalPosition = transform.localPosition;
	}
	void Update () {
		// Beyond x = ±10 or below y = -7, the part returns to originalPosition, is deactivated and
		// lowers the parent's aliveChilds.
		if(transform.position.y < -7 || transform.position.x > 10 || transform.position.x < -10){
			transform.position = originalPosition;
			cachedBlock_Control.aliveChilds --;
			this.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// The part becomes dynamic with its collider off and gets a random push: x in [-100, 100) and
	/// y in [100, 200).
	/// </summary>
	public void LaunchPart(){
		PlaySFX ();
		rigidbody2D.isKinematic = false;
		collider2D.enabled = false;
		
		rigidbody2D.AddForce(new Vector2(Random.Range(-100,100),Random.Range (100,200)));
	}
	public void TogglePartOn(){
		
		collider2D.enabled = true;
		PlaySFX();
		sprite.enabled = true;
	}
	public void TogglePartOff(){
		this.gameObject.SetActive(false);
	}
	public void PlaySFX(){
		if(audio != null && audio.enabled && PlayerPrefs.GetInt("MuteSFX") == 0){
			audio.Play();
		}
	}
	public void OnCollisionWithBall(Collider2D collision){
		cachedBlock_Control.Collision(collision.gameObject,cachedBlock_Part_Control);
	}
	/// <summary>
	/// After a Fire report this part's collider is switched off, so it reports no further contacts.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider){
		if(collider.gameObject.name == "Fire"){
			cachedBlock_Control.Collision(collider.gameObject,cachedBlock_Part_Control);
			collider2D.enabled = false;
		}
		if(collider.gameObject.tag == "LaunchedAmmunition"){
			cachedBlock_Control.Collision(collider.gameObject,cachedBlock_Part_Control);
		}
	}
}
