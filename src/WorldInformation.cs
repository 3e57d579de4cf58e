/*
 * Shows one world's progress and lock state. The object's name is the world number and also the
 * prefix of its per-level pref keys. Start totals stars and scores for levels 1 to worldLevelCount
 * and adds the stars to the shared ScoreTracker on the main camera. It locks the world when that
 * total is below 25 stars times the world number. Update keeps showing the shortfall and unlocks
 * the world once other worlds' stars close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldInformation : MonoBehaviour {

	public enum WorldState {
		Locked,
		Unlocked
	}

	public WorldState worldState ;
	public Text scoreNumber;
	public Text levelsNumber;
	public Text starNumber;
	public Text starsNeeded;

	public int worldLevelCount = 1;
	public GameObject[] states;

	// Use this for initialization
	void Start () {
		int achievements = 0;
		int stars = 0;
		int levels = 0;
 		for (int i = 1; i <= worldLevelCount; i++) {
			// Only levels with stars count. A missing key reads as 0, and a score is added only
			// for a level that has stars.
			if(PlayerPrefs.GetInt(gameObject.name + "_"+ i +"_stars") > 0)
			{
				stars += PlayerPrefs.GetInt(gameObject.name + "_"+ i +"_stars");
				if(PlayerPrefs.HasKey( gameObject.name + "_"+ i +"_score"))
				{
					achievements += PlayerPrefs.GetInt(gameObject.name + "_"+ i +"_score");
				}
				levels++;
			}

		}

		Camera.main.GetComponent<ScoreTracker>().globalStars += stars;
		if(!gameObject.name.Equals("1")){
			// For example, world "3" needs 75 stars. The total holds only the stars of worlds
			// whose Start has already run, so Update checks again.
			if(Camera.main.GetComponent<ScoreTracker>().globalStars < int.Parse(gameObject.name)*25){
				worldState = WorldState.Locked;
				states[0].SetActive(true);
			}
			else{
				worldState = WorldState.Unlocked;
				states[1].SetActive(true);
			}
		}
		else{
			worldState = WorldState.Unlocked;
			states[1].SetActive(true);
		}
		if (worldState == WorldState.Unlocked) {
			scoreNumber.text = achievements.ToString ();
			levelsNumber.text = levels.ToString()+"/"+worldLevelCount.ToString ();
			starNumber.text = stars.ToString ();
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (worldState == WorldState.Locked) {
			int remaining = int.Parse (gameObject.name) * 25 - Camera.main.GetComponent<ScoreTracker>().globalStars;
			if(remaining <= 0)
			{
				UnlockWorld ();
			}
			else
			{
				starsNeeded.text = remaining.ToString ();
			}
		}
	}

	/// <summary>
	/// Works out the totals again without adding to globalStars a second time.
	/// </summary>
	void UnlockWorld () {
		states[0].SetActive(false);
		worldState = WorldState.Unlocked;
		states[1].SetActive(true);
		  
		int achievements = 0;
		int stars = 0;
		int levels = 0;
		for (int i = 1; i <= worldLevelCount; i++) {
			if(PlayerPrefs.GetInt(gameObject.name + "_"+ i +"_stars") > 0)
			{
				stars += PlayerPrefs.GetInt(gameObject.name + "_"+ i +"_stars");
				if(PlayerPrefs.HasKey( gameObject.name + "_"+ i +"_score"))
				{
					achievements += PlayerPrefs.GetInt(gameObject.name + "_"+ i +"_score");
				}
				levels++;
			}
			
		}
		scoreNumber.text = achievements.ToString ();
		levelsNumber.text = levels.ToString()+"/"+worldLevelCount.ToString ();
		starNumber.text = stars.ToString ();
	}
}
