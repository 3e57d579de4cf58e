/*
 * Drives the end-of-level panel. Start reads score and lives from Level_Data_Control on the main
 * camera, picks win or fail text and sound, and destroys every Ghost-tagged object. Update counts
 * the displayed score up over two seconds of scaled time, reveals a star every half second up to
 * the earned count, and grants coins once. On its first frame it also saves the best stars and
 * score under the scene name, opens the following level, may open hidden level 26, and logs each
 * world unlock to analytics once.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store.Ghostanoid;

namespace Soomla.Store.Ghostanoid{
	public class CompleteMenu : MonoBehaviour {
		
		/**
		 * Easy Tracking
		 */
		public GoogleAnalyticsV3 anal;
		
		private int levelCompleteScore;
		/// <summary>
		/// Player lives minus one. A value of 0 or more means the level was won, and remainingLives
		/// + 1 is the star count: 3 lives give 2 here and 3 stars.
		/// </summary>
		private int remainingLives;
		
		public Text resultText;
		public Text ScoreText;
		public Text goldText;
		
		public GameObject[] stars;
		public GameObject nextButton;
		public GameObject restartButton;
		public GameObject menuButton;
		private int starIndex;
		
		/// <summary>
		/// The displayed score, animated from 0 up to levelCompleteScore.
		/// </summary>
		private float displayedScore;
		private bool showInfo;
		
		public AudioClip winSound;
		public AudioClip failSound;
		
		public AudioSource countSFX;
		private bool played;
		
		private int goldToPlayer;
		
		public GameObject interestial;
		
		/// <summary>
		/// Seconds between star reveals in ShowCompletionRank.
		/// </summary>
		private float delay = 0.5f;
		
		/// <summary>
		/// Makes the coin grant run once, even though displayedScore stays at its target on
		/// every later frame.
		/// </summary>
		private bool giveGold = true;
		
		void Start () {
			interestial.SetActive(true);
			nextButton.SetActive(false);
			restartButton.SetActive(false);
			menuButton.SetActive(false);
			levelCompleteScore = Camera.main.GetComponent<Level_Data_Control>().levelScore;
			remainingLives = Camera.main.GetComponent<Level_Data_Control>().playerLives - 1;
			if(remainingLives >= 0) {
				resultText.text = Syladex.Localization.GetString("Level_Successful");
				audio.clip = winSound;
				audio.Play();
			}
			else {
				resultText.text = Syladex.Localization.GetString("Level_Failed");
				audio.clip = failSound;
				audio.Play();
			}
			GameObject[] ghostsToDestroy = GameObject.FindGameObjectsWithTag("Ghost");
			foreach(GameObject go in ghostsToDestroy) {
				Destroy(go);
			}
		}
		
		private void PlayCountSound() {
			if(!played) {
				countSFX.Play();
				played = true;
			}
		}
		
		void Update () {
			// Adding score*dt/2 each frame reaches the target in two seconds whatever the score;
			// for example, 10000 grows by 5000 per second.
			if(displayedScore < levelCompleteScore) {
				displayedScore += levelCompleteScore * Time.deltaTime/2;
				PlayCountSound();
			}
			if(displayedScore >= levelCompleteScore) {
				displayedScore = levelCompleteScore;
				if(starIndex <= remainingLives) {
					ShowCompletionRank();
				}
				// On a failed level goldToPlayer is still 0 here, so the grant gives nothing. On a
				// win, 12000 points give 2 coins through integer division.
				if(giveGold) {
					if(remainingLives >= 0)
						goldToPlayer = (int)displayedScore / 5000;
					StoreInventory.GiveItem(GhostanoidAssets.COIN_CURRENCY.ItemId, goldToPlayer);
					giveGold = false;
				}
			}
			if(!showInfo) {
				string levelName = Application.loadedLevelName;
				int underscoreIndex = levelName.IndexOf("_");
				// Parses the level number after the underscore of the scene name. For example,
				// "1_25" gives 25, which hides Next; below that, Next appears only on a win.
				int levelNumber =  int.Parse(levelName.Substring(underscoreIndex+1));
				if(levelNumber > 24) {
					nextButton.SetActive(false);
				}
				else if(remainingLives >= 0)
					nextButton.SetActive(true);
				showInfo = true;
				restartButton.SetActive(true);
				menuButton.SetActive(true);
				// Stars are remaining lives plus one, capped at 3, and a result is written only
				// when it beats the saved one.
				int stars = remainingLives + 1;
				if(stars > 3) stars = 3;
				if(stars > PlayerPrefs.GetInt(Application.loadedLevelName+"_stars")){
					PlayerPrefs.SetInt(Application.loadedLevelName+"_stars", stars);
					string currentLvl = Application.loadedLevelName;
					int worldEnd = currentLvl.IndexOf("_");
					int nextLevel = 0;
					// The following level, for example "1_8" after "1_7", is raised from a locked
					// -1 or a missing key to 0 so that it appears.
					if(worldEnd > 0) {
						nextLevel =  int.Parse(currentLvl.Substring(worldEnd+1));
						nextLevel++;
						currentLvl = currentLvl.Substring(0, worldEnd);
					}
					
					// The successor unlock runs only when the current level is 24 or lower; the
					// hidden-level check, which alone opens level 26, runs up to level 25.
					if(nextLevel <= 26) {
						if(nextLevel <= 25 && PlayerPrefs.GetInt(currentLvl+"_"+nextLevel+"_stars") <= 0) {
							PlayerPrefs.SetInt(currentLvl+"_"+nextLevel+"_stars", 0);
						}
						CheckSecretLevel();
					}
					
				}
				// The best score is kept per scene, and a lower score never overwrites it.
				if(PlayerPrefs.HasKey(Application.loadedLevelName+"_score")) {
					if(levelCompleteScore > PlayerPrefs.GetInt(Application.loadedLevelName+"_score")) {
						PlayerPrefs.SetInt(Application.loadedLevelName+"_score", levelCompleteScore);
					}
				}
				else PlayerPrefs.SetInt(Application.loadedLevelName+"_score", levelCompleteScore);
				if(!PlayerPrefs.HasKey("w_2_unlocked")) {
					PlayerPrefs.SetInt("w_2_unlocked", 0);
				}
				if(!PlayerPrefs.HasKey("w_3_unlocked")) {
					PlayerPrefs.SetInt("w_3_unlocked", 0);
				}
				// Fires when 2_1_stars reads 0 (GetInt also returns 0 for a missing key) and the
				// flag is still 0. Setting the flag to 1 first keeps the event from being sent
				// again.
				if(PlayerPrefs.GetInt("2_1_stars") == 0 && PlayerPrefs.GetInt("w_2_unlocked") == 0) {
					PlayerPrefs.SetInt("w_2_unlocked", 1);
					string category = "Unlock";
					string action = "Unlocked world";
					string label = "Player unlocked new world";
					int value = 2;
					anal.LogEvent(category, action, label, value);
					print("world 2 unlocked data send");
				}
				if(PlayerPrefs.GetInt("3_1_stars") == 0 && PlayerPrefs.GetInt("w_3_unlocked") == 0) {
					PlayerPrefs.SetInt("w_3_unlocked", 1);
					string category = "Unlock";
					string action = "Unlocked world";
					string label = "Player unlocked new world";
					int value = 3;
					anal.LogEvent(category, action, label, value);
					print("world 3 unlocked data send");
				}
			}
			// Only a win shows a coin preview, recomputed each frame from the animated score.
			if(remainingLives >= 0) {
				goldToPlayer = (int)displayedScore / 5000;
				goldText.text = "+" + goldToPlayer.ToString();
			}
			ScoreText.text = ((int)displayedScore).ToString();
			
		}
		/// <summary>
		/// Sums the stars of levels 1 to 25 in the current world. The hidden key world_26_stars is
		/// set to 0 only at exactly 75, which means three stars on every level.
		/// </summary>
		private void CheckSecretLevel(){
			int allStars = 0;
			string world = Application.loadedLevelName;
			int worldEnd = world.IndexOf("_");
			if(worldEnd > 0) {
				world = world.Substring(0, worldEnd);
			}
			for (int i = 1; i <= 25; i++) {
				if(PlayerPrefs.GetInt(world + "_" + i + "_stars") > 0) {
					allStars += PlayerPrefs.GetInt(world + "_" + i + "_stars");
				}
			}
			if(allStars == 75) {
				PlayerPrefs.SetInt(world +"_26_stars", 0);
			}
		}
		
		/// <summary>
		/// Called every frame while starIndex &lt;= remainingLives. Each half-second tick reveals
		/// the next star, and starIndex stops at 3, so stars needs three entries.
		/// </summary>
		private void ShowCompletionRank() {
			if(delay > 0) delay -= Time.deltaTime;	
			if(delay <= 0){
				delay = 0.5f;
				if(starIndex <= 2) {
					stars[starIndex].SetActive(true);
					starIndex++;
				}
			}
		}
	}
}
