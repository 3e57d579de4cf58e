/*
 * Fills the level title texts from a scene name of the form world_level, so 3_12 gives world 3 and
 * level 12, and makes both texts transparent; a name that fails to parse is caught and logged.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPreview : MonoBehaviour {

	public Text levelName;
	public Text levelId;

	
	// Use this for initialization
	void Start () {
		Color nCol = levelName.color;
		nCol.a = 0f;
		levelName.color  = nCol;
		levelId.color  = nCol;
		
		try
		{
			int worldNumber = int.Parse(Application.loadedLevelName.Substring(0,Application.loadedLevelName.IndexOf("_")));
			
			levelName.text = Syladex.Localization.GetString("World_Name_"+worldNumber);			
			
			int levelNumber = int.Parse(Application.loadedLevelName.Substring(Application.loadedLevelName.IndexOf("_")+1));
			
			levelId.text = Syladex.Localization.GetString("Level") + levelNumber.ToString();
		}
		catch
		{
			print("loading unknown level");
		}
	}
}
