using UnityEngine;

public class mathPlay : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        transform.localScale = new Vector2(Mathf.Cos(Time.unscaledTime), 1);
	}
}
