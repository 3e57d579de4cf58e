/*
 * Spawns a copy of every Items prefab whose name equals the requested name at the given position,
 * and gives each copy that name.
 */
using UnityEngine;

public class Drop_Items_Control : MonoBehaviour {
	public GameObject[] Items;
	public void DropItemsAtPosition(string desired_Item_Name, Vector3 item_Pos){
		foreach(GameObject Item in Items){
			if(Item.name.Equals(desired_Item_Name)){
				GameObject item = Instantiate (Item,item_Pos,transform.rotation) as GameObject;
				item.name = desired_Item_Name;
			}
		}
	}

}
