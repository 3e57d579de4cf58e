/*
 * Drives one bonus button: each frame it sets the Image sprite to sprites[1] while the good for
 * myType has a positive balance and to sprites[0] otherwise. ActivateAndDestroyMe calls the
 * matching Activate method on the Player_Platform_Control of the object tagged "MasterPlatform",
 * but only when that balance is above zero; nothing here changes the balance or removes this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class UI_Bonus_Prefab_Control : MonoBehaviour {

/// <summary>
/// Each value reads the store good named after it plus "_good", e.g. minigun reads "minigun_good".
/// </summary>
public enum BonusTypes {enlarger, ball, fireball, minigun, ghostplosion};
public BonusTypes myType;

private GameObject platform;
private Image image;

/// <summary>
/// Needs at least two entries: index 0 for no stock, index 1 for stock.
/// </summary>
public Sprite[] sprites = new Sprite[2];

// Use this for initialization
void Start () {
// FindWithTag returns null when no object has the tag, so a later activation with a positive
// balance would throw.
platform = GameObject.FindWithTag("MasterPlatform");
image  = GetComponent<Image>();
}

// Update is called once per frame
void Update () {

if(myType == BonusTypes.enlarger) {
// The sprite comparison skips reassigning a sprite that is already correct; e.g. a balance of 3
// shows sprites[1], and once it reaches 0 the next frame shows sprites[0].
if(StoreInventory.GetItemBalance("enlarger_good") > 0 && image.sprite != sprites[1]) {
image.sprite = sprites[1];
} else if(StoreInventory.GetItemBalance("enlarger_good") <= 0 && image.sprite != sprites[0]) {
image.sprite = sprites[0];
}
}

if(myType == BonusTypes.ball) {
if(StoreInventory.GetItemBalance("ball_good") > 0 && image.sprite != sprites[1]) {
image.sprite = sprites[1];
} else if(StoreInventory.GetItemBalance("ball_good") <= 0 && image.sprite != sprites[0]) {
image.sprite = sprites[0];
}
}

if(myType == BonusTypes.fireball) {
if(StoreInventory.GetItemBalance("fireball_good") > 0 && image.sprite != sprites[1]) {
image.sprite = sprites[1];
} else if(StoreInventory.GetItemBalance("fireball_good") <= 0 && image.sprite != sprites[0]) {
image.sprite = sprites[0];
}
}

if(myType == BonusTypes.minigun) {
if(StoreInventory.GetItemBalance("minigun_good") > 0 && image.sprite != sprites[1]) {
image.sprite = sprites[1];
} else if(StoreInventory.GetItemBalance("minigun_good") <= 0 && image.sprite != sprites[0]) {
image.sprite = sprites[0];
}
}

if(myType == BonusTypes.ghostplosion) {
if(StoreInventory.GetItemBalance("ghostplosion_good") > 0 && image.sprite != sprites[1]) {
image.sprite = sprites[1];
} else if(StoreInventory.GetItemBalance("ghostplosion_good") <= 0 && image.sprite != sprites[0]) {
image.sprite = sprites[0];
}
}

}

public void ActivateAndDestroyMe() {
if(myType == BonusTypes.enlarger && StoreInventory.GetItemBalance("enlarger_good") > 0) {
platform.GetComponent<Player_Platform_Control>().ActivateEnlarger();

}

if(myType == BonusTypes.ball  && StoreInventory.GetItemBalance("ball_good") > 0) {
platform.GetComponent<Player_Platform_Control>().ActivateBall();

}

if(myType == BonusTypes.fireball && StoreInventory.GetItemBalance("fireball_good") > 0) {
platform.GetComponent<Player_Platform_Control>().ActivateFireball();

}

if(myType == BonusTypes.minigun && StoreInventory.GetItemBalance("minigun_good") > 0) {
platform.GetComponent<Player_Platform_Control>().ActivateMinigun();

}

if(myType == BonusTypes.ghostplosion  && StoreInventory.GetItemBalance("ghostplosion_good") > 0) {
platform.GetComponent<Player_Platform_Control>().ActivateGhostplosion();

}

}


}
