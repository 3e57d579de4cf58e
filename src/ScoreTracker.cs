using UnityEngine;

public class ScoreTracker : MonoBehaviour {
    public int globalStars;
	// Use this for initialization
	void Start () {
	}
	void Update () {
	}
}
