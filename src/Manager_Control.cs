/*
 * Shows a localized dialogue one sentence at a time while the game is paused. ShowDialog activates
 * the object, and its OnEnable sets timeScale to 0 through the shared IngameMenuControl (or
 * directly without one). It then loads a script whose sentences are separated by "::". Each
 * ShowNextSentence call displays one sentence, setting the portrait and sound from an optional {n}
 * index before it. When the script is used up, it resets the portrait, hands unpausing to
 * IngameMenuControl (or sets timeScale 1 without one) and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Manager_Control : MonoBehaviour {

	public Image managerImage;
	public Text dialogText;
	public Button nextMsgBtn;
	public Sprite[] managerEmotions;

	public AudioClip[] managerSoundEmotions;

	//queue dialog
	private string locDialog;

	//timescale fix
	public IngameMenuControl cachedVer;

	void Start() {
	}

	void OnEnable() {
		if(cachedVer != null)
			cachedVer.SetTimeScale(0);
		else
			Time.timeScale = 0;
	}

	public void ShowDialog(string dialogName) {

		this.gameObject.SetActive(true);
		locDialog = Syladex.Localization.GetString(dialogName);
		ShowNextSentence();
	}

	public void ShowNextSentence () {

		if (locDialog.Length <= 0) {
			dialogText.text = string.Empty;
			managerImage.sprite = managerEmotions[0];

			if(cachedVer != null)
				cachedVer.ExitPause();
			else
				Time.timeScale = 1;

			this.gameObject.SetActive(false);
		}

		// Example: locDialog "{2}Hi::Bye::" shows "Hi" with emotion 2 and leaves "Bye::". Text
		// with no "::" after position 0 leaves the display unchanged.
		int sentencePos = locDialog.IndexOf("::");
		if (sentencePos > 0) {
			string sentence = locDialog.Substring(0, sentencePos);
			if(sentence.Contains("{") && sentence.Contains("}")) {
				int start = sentence.IndexOf("{") + 1;
				int end = sentence.IndexOf("}", start);
				int managerEmoNum =  int.Parse ( sentence.Substring(start, end-start) );
				managerImage.sprite = managerEmotions[managerEmoNum];
				// The sound lookup is wrapped so an emotion without a matching clip still shows
				// its sprite.
				try {
					audio.clip = managerSoundEmotions[managerEmoNum];
					audio.Play();
				}
				catch {
					print("no manager sound file");
				}
				sentence = sentence.Substring(sentence.IndexOf("}")+1);

			}
			dialogText.text = sentence;
			locDialog = locDialog.Substring(sentencePos+2);
		}
	}
}
