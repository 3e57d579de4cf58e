/*
 * Shows a manager dialog when this object is enabled, using the dialog's enum name as a
 * PlayerPrefs key, so a showOnce dialog appears only the first time across sessions.
 */
using UnityEngine;

public class Manager_Call_Control : MonoBehaviour {

	public enum Dialogs{
		DontShow,
		/// <summary>
		/// Unity stores the chosen dialogName by index, so inserting entries mid-list changes what
		/// existing objects pick; renaming an entry changes its key.
		/// </summary>
		Introduction,Introduction2,Introduction3,Room_1_Start,Room_1_End,Life_Lost,Ghost_Encounter_1,Ghost_Encounter_2,
		Ghost_Builder_Encounter_1,Ghost_Mage_Encounter_1,Ghost_Shaman_Encounter_1,Manager_Chatter_1,Manager_Chatter_2,
		Manager_Chatter_3,Manager_Chatter_4,Manager_Chatter_5,Manager_Chatter_6,Manager_Chatter_7,Manager_Chatter_8,
		Manager_Chatter_9,Manager_Chatter_10,Manager_Chatter_11,Manager_Chatter_12,Manager_Chatter_13,
		Manager_Chatter_14,Manager_Chatter_15,Bonus_Explanation_Speed_Up,Bonus_Explanation_Speed_Down,
		Bonus_Explanation_Size_Up,Bonus_Explanation_Size_Down,Bonus_Explanation_Expand,Bonus_Explanation_Shrink,
		Bonus_Explanation_Minigun,Bonus_Explanation_Invert,Bonus_Explanation_Split,Bonus_Explanation_Shield,
		Bonus_Explanation_Clay,Bonus_Explanation_Freeze,Bonus_Explanation_Fireball,
		Manager_Chatter_16,Bomb_Touch_Explanation,Manager_Chatter_17,Manager_Chatter_18,Manager_Chatter_19,
		Manager_Chatter_20,Manager_Chatter_21,Manager_Chatter_22,Manager_Chatter_23
	}
	public Dialogs dialogName;
	public bool showOnce;
	public GameObject managerMenu=null;

	void OnEnable () {
		if (dialogName != Dialogs.DontShow)
		{
			if (!managerMenu)
			{
				// Without its own reference, it borrows the menu from the object tagged
				// DialogStarter, which must carry this component.
				managerMenu = GameObject.FindGameObjectWithTag("DialogStarter").GetComponent<Manager_Call_Control>().managerMenu;
			}
		ShowDialog();
		}
	}
	
	private void ShowDialog()
	{
		if (!PlayerPrefs.HasKey(dialogName.ToString()))
		{
		PlayerPrefs.SetInt(dialogName.ToString(),0);
		}
		
		// Shown when showOnce is off or the stored flag is still 0; the flag then becomes 1.
		if ((!showOnce) || ((showOnce) && (PlayerPrefs.GetInt(dialogName.ToString())<1)))
		{
			managerMenu.GetComponent<Manager_Control>().ShowDialog(dialogName.ToString());
		}
		if (showOnce)
		{
			PlayerPrefs.SetInt(dialogName.ToString(),1);
		}
	}
}
