/*
 * Waits about three seconds, then every frame creates a button for each of the five bonus goods
 * that has a positive balance and no live button yet, parenting it under this object.
 */
using UnityEngine;
using Soomla.Store;

public class UI_Bonuses_Control : MonoBehaviour {

/// <summary>
/// Seconds left before buttons appear; counted down by frame time and never reset.
/// </summary>
float timer = 3;

public GameObject enlargerPrefab;
public GameObject ballPrefab;
public GameObject fireballPrefab;
public GameObject minigunPrefab;
public GameObject ghostplosionPrefab;

private GameObject enlarger;
private GameObject ball;
private GameObject fireball;
private GameObject minigun;
private GameObject ghostplosion;


// Use this for initialization
void Start () {

}

// Update is called once per frame
void Update () {

//wait some seconds before creating bonus buttons
if(timer > 0f) {
timer -= Time.deltaTime;
} else {

//check if player has bonus and if button still does not exists - create it
if(StoreInventory.GetItemBalance("enlarger_good") > 0 && enlarger == null) {
enlarger = Instantiate(enlargerPrefab, enlargerPrefab.transform.position, transform.rotation) as GameObject;
// Passing false for worldPositionStays makes the prefab's own position act as a position local to
// this parent.
enlarger.transform.SetParent(transform, false);
}

if(StoreInventory.GetItemBalance("ball_good") > 0 && ball == null) {
ball = Instantiate(ballPrefab, ballPrefab.transform.position, transform.rotation) as GameObject;
ball.transform.SetParent(transform, false);
}

if(StoreInventory.GetItemBalance("fireball_good") > 0 && fireball == null) {
fireball = Instantiate(fireballPrefab, fireballPrefab.transform.position, transform.rotation) as GameObject;
fireball.transform.SetParent(transform, false);
}

if(StoreInventory.GetItemBalance("minigun_good") > 0 && minigun == null) {
minigun = Instantiate(minigunPrefab, minigunPrefab.transform.position, transform.rotation) as GameObject;
minigun.transform.SetParent(transform, false);
}

if(StoreInventory.GetItemBalance("ghostplosion_good") > 0 && ghostplosion == null) {
ghostplosion = Instantiate(ghostplosionPrefab, ghostplosionPrefab.transform.position, transform.rotation) as GameObject;
ghostplosion.transform.SetParent(transform, false);
}

}
}
}
