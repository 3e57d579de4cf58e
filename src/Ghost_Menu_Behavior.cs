/*
 * Fades a menu ghost image in, then lets it wander. OnEnable makes it transparent and Emerging
 * each time it is shown, and Update sets its x scale to face the way it moved since the last
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ghost_Menu_Behavior : MonoBehaviour {
	
	public enum GhostState {
	    Emerging,
		Hiding,
		Stationary,
		Moving
	}
	public GhostState ghostState;
	
	
	private float xPos;
	private Vector2 nScale=new Vector2(1f,1f);
	
	// Use this for initialization
	void Start () {
		xPos = transform.position.x;
		
		Color nColor = GetComponent<Image>().color;
		nColor.a = 0f;
		GetComponent<Image>().color = nColor;
		
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x<xPos)
		{
			nScale.x = 1f;
		}
		if (transform.position.x>xPos)
		{
			nScale.x = -1f;
		}
		
		    GetComponent<RectTransform>().localScale = nScale;
	
		xPos = transform.position.x;
		
		
		StateControl();
	}
	
	void OnEnable()
	{
		Color nColor = GetComponent<Image>().color;
		nColor.a = 0f;
		GetComponent<Image>().color = nColor;
		transform.localScale = nScale;
		
		
		ghostState = GhostState.Emerging;
	}
	void StateControl()
	{
		if (ghostState == GhostState.Emerging)
		{
			if (GetComponent<Image>().color.a != 1f)
			{
				Color nColor = GetComponent<Image>().color;
				// Alpha grows by half the frame time, so 0 to 1 takes two seconds; the clamp lets
				// the test below switch to Moving.
				nColor.a += Time.deltaTime/2;
				if (nColor.a>=1f)
				{
					nColor.a = 1f;
				}
				GetComponent<Image>().color = nColor;
			}
			if (GetComponent<Image>().color.a>=1f)
			{ 
				ghostState = GhostState.Moving;
				
			}
		}
		if (ghostState == GhostState.Moving)
		{
			// Loops around: x speed follows cos(2y) and y speed sin(2x), each at most half a unit
			// per second.
			transform.Translate(Mathf.Cos(transform.position.y*2)*Time.deltaTime/2,Mathf.Sin(transform.position.x*2)*Time.deltaTime/2,0f);
		}
	}
}
