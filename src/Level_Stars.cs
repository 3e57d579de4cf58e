/*
 * Shows a level entry's saved stars, keyed by the object's name plus "_stars". A missing key
 * defaults to 0 (open) for 1_1, 2_1 and 3_1, and to -1 (locked) otherwise. Locked entries
 * deactivate, the others show that many star objects, and particle emission is switched off unless
 * the count is 0.
 */
using UnityEngine;

public class Level_Stars : MonoBehaviour {

	public GameObject[] stars;
	public ParticleSystem particles;

	void Start () {
		if(!PlayerPrefs.HasKey(this.gameObject.name+"_stars")) {
			print("here");
			if(this.gameObject.name.Equals("1_1") || this.gameObject.name.Equals("2_1") || this.gameObject.name.Equals("3_1")) {
				PlayerPrefs.SetInt(this.gameObject.name+"_stars", 0);}
			else {
				PlayerPrefs.SetInt(this.gameObject.name+"_stars", -1);
			}
		}
		int level_Stars = PlayerPrefs.GetInt(this.gameObject.name+"_stars");
		if(level_Stars == -1) {
			print("not enough stars");
			gameObject.SetActive(false);
		}
		if(level_Stars >= 0) {
			for(int i = 0; i <= level_Stars - 1; i++) {
				stars[i].SetActive(true);
			}
		}
		if(level_Stars != 0) {
			particles.enableEmission = false;
		}
	}
}
