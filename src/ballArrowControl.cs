/*
 * Turns this object about the view axis so its up direction points at the pointer's world
 * position, or straight away from it when the pointer is below y = -4.1.
 */
using UnityEngine;

public class ballArrowControl : MonoBehaviour {
    Vector3 input;
	// Use this for initialization
	void Start () {
        input = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}
	
	// Update is called once per frame
	void Update () {
        input = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (input.y < -4.1f)
        {
            transform.rotation = Quaternion.LookRotation(Vector3.forward, (input - transform.position)*-1);
        }
        else
            transform.rotation = Quaternion.LookRotation(Vector3.forward, input - transform.position);
	}
}
