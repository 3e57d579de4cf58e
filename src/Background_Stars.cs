using UnityEngine;

public class Background_Stars : MonoBehaviour{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
