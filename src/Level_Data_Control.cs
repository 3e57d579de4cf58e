/*
 * Holds one level's shared state: lives, score, game state and the destroyed-block list that
 * builder ghosts read and remove from. Start counts destructible blocks, and FixedUpdate ends the
 * game when the list reaches that count or lives run out. Update eases the shown score toward
 * levelScore.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Level_Data_Control : MonoBehaviour {

	public enum GameState	{
		Playing,
		Ended,
		Paused
	}
	public GameState gameState;
	
	private int blocksAmmount;
	public List<GameObject> destroyedBlocksList = new List<GameObject>();
	// Use this for initialization
	void Start () {
		informCont = canvasTransform.FindChild("InformationContainer") as RectTransform;
		GameObject[] blocksList = GameObject.FindGameObjectsWithTag("Block");
		foreach(GameObject block in blocksList)
		{
			// Each Block-tagged object needs a Block_Control; indestructible blocks are not
			// counted, so the level can end without them.
			if (block.GetComponent<Block_Control>().blockType != Block_Control.BlockType.Indestructible)
			{
				blocksAmmount++;
			}
		}
		
		if (!Application.loadedLevelName.Equals("testLevel"))
		{
			SetNewHouseFocus();
		}
	}
	
	private void SetNewHouseFocus()
	{
		int house = int.Parse(Application.loadedLevelName.Substring(0,Application.loadedLevelName.IndexOf("_")));
		int lvl = int.Parse(Application.loadedLevelName.Substring(Application.loadedLevelName.IndexOf("_")+1));
		int nextHouse = 0;
		// Level 1–4 gives 0, 5–8 gives 1, 9–13 gives 2, 14–20 gives 3, 21–25 gives 4, 26 gives 5;
		// above 26 no test holds and it stays 0.
		if (lvl<=26)		{			nextHouse = 5;		}		if (lvl<=25)		{			nextHouse = 4;		}		if (lvl<=20)		{			nextHouse = 3;		}		if (lvl<=13)		{			nextHouse = 2;		}		if (lvl<=8)		{			nextHouse = 1;		}		if (lvl<=4 )		{			nextHouse = 0;		}
		
		
		PlayerPrefs.SetInt("FocusOn:"+house,nextHouse);
		comboContainer.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
	
		try
		{
			livesText.text = playerLives.ToString();
		}	
		catch
		{
			print("lives not loaded");
		}
		
		
		// The shown score climbs 10 per frame and snaps to the target on overshoot or when
		// levelScore drops: from 95 toward 100 it reaches 105 and is clamped to 100 in the same
		// frame.
		if (previousScore<levelScore)
		{
			previousScore += 10;
		}
		if (previousScore>levelScore)
		{
			previousScore = levelScore;
		}
		scoreDisplayText.text = previousScore.ToString();
	}
	
	public int levelScore = 0;
	public Text scoreDisplayText;
	public Text livesText;
	public GameObject comboContainer;
	public Text ComboMultiplierText;
	public RectTransform canvasTransform;
	private RectTransform informCont;
	public GameObject ScorePopUp;
	private int previousScore=0;
	
	void FixedUpdate()
	{
		if (gameState == GameState.Playing)
		{
			// A level with no destructible blocks can end only by losing all lives.
			if ((destroyedBlocksList.Count == blocksAmmount && blocksAmmount>0) || playerLives<1)
			{
				GameObject[] playerBalls = GameObject.FindGameObjectsWithTag("PlayerBall");
				foreach(GameObject playerBall in playerBalls)
				{
					playerBall.GetComponent<Player_Ball_Control>().rigidbody2D.isKinematic = true;
				}
				Destroy(GameObject.FindGameObjectWithTag("MasterPlatform").GetComponent<Player_Platform_Control>());
				gameState = GameState.Ended;
			}
		}
		if (gameState == GameState.Ended)
		{
			GameMenu.SetActive(false);
			if (!CompleteMenu.activeSelf)
			{ Invoke("ShowCompleteMenu",0f);}
		}
	}
	public GameObject GameMenu;
	public GameObject CompleteMenu;

	private void ShowCompleteMenu()
	{
		CompleteMenu.SetActive(true);
	}

	public int playerLives = 3;
	
	public void ShowBlockScorePopUp(GameObject caller, float callerScore)
	{
		Vector2 ViewportPosition=Camera.main.WorldToViewportPoint(caller.transform.position);
		// Viewport coordinates run 0 to 1, and subtracting half the canvas puts the origin at its
		// center, so viewport (0.75, 0.5) on an 800 by 600 canvas gives (200, 0).
		Vector2 WorldObject_ScreenPosition=new Vector2(
	    ((ViewportPosition.x*canvasTransform.sizeDelta.x)-(canvasTransform.sizeDelta.x*0.5f)),
	    ((ViewportPosition.y*canvasTransform.sizeDelta.y)-(canvasTransform.sizeDelta.y*0.5f)));
		GameObject newPopUp = Instantiate(ScorePopUp,WorldObject_ScreenPosition,ScorePopUp.transform.rotation) as GameObject;
		// False keeps the computed values as local coordinates under the container.
		newPopUp.transform.SetParent(informCont,false);
		newPopUp.GetComponent<Score_POPUP>().SetScore(callerScore);
	}
	public GameObject OOPSText;
	public void ShowOOPSText()
	{
		if ( playerLives>0 )
		{
			GameObject newOOPS = Instantiate(OOPSText,OOPSText.transform.localPosition,OOPSText.transform.localRotation) as GameObject;
			newOOPS.transform.SetParent(informCont,false);
			newOOPS.SetActive(true);
		}
	}
	
	public int cccomboMultiplier = 1;
}
