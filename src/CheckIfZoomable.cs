/*
 * Decides at start whether a house entry can be opened, using star counts saved in PlayerPrefs
 * under world_level_stars keys. If the required level has no saved count or a negative one, it
 * shows the lock and deactivates itself. With needAllStars it totals the stars of levels 1 to 25
 * of the world and shows the sum out of 75. At 75 or more it hides the star requirement and gives
 * level 26 of this world a count of 0, which Level_Stars shows as open.
 */
using UnityEngine;
using Soomla.Store.Ghostanoid;
using UnityEngine.UI;

public class CheckIfZoomable : MonoBehaviour {

	public bool needAllStars;
	public GameObject starsNeeded;
	public Text starsAmmount;
	public GameObject house_lock;
	public string currentWorld = "1";
	public string levelRequirements = "1";
	
	void Start() {

		string pointer = currentWorld +"_"+levelRequirements+"_stars";
		int houseStars = -1;

		if(PlayerPrefs.HasKey(pointer)) {
			houseStars = PlayerPrefs.GetInt(pointer);
		}

		if(houseStars < 0) {
			house_lock.SetActive(true);
			this.gameObject.SetActive(false);
		}

		if(needAllStars) {
			int allStars = 0;
			// A currentWorld such as "2_1" is cut at the underscore, so the sum reads keys
			// "2_1_stars" through "2_25_stars".
			string world = currentWorld;
			int worldEnd = world.IndexOf("_");
			if(worldEnd > 0) {
				world = world.Substring(0, worldEnd);
			}
			for (int i = 1; i <= 25; i++) {
				if(PlayerPrefs.GetInt(world + "_" + i + "_stars") > 0) {
					allStars += PlayerPrefs.GetInt(world + "_" + i + "_stars");
				}
			}
			if(starsAmmount != null) {
				starsAmmount.text = allStars+"/75";
			}
			if(allStars >= 75) {
				starsNeeded.SetActive(false);
				// GetInt returns 0 for a missing key, so the HasKey check below is what creates
				// the key when it is absent.
				if(PlayerPrefs.GetInt(currentWorld +"_26_stars") == -1) {
					PlayerPrefs.SetInt(currentWorld +"_26_stars", 0);
				}
				if(!PlayerPrefs.HasKey(currentWorld+"_26_stars")) {
					PlayerPrefs.SetInt(currentWorld +"_26_stars", 0);
				}
			}
		}
		
	}
}
