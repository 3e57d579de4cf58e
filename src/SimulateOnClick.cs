/*
 * When Escape is pressed and no object named ManagerMenu exists, clicks this object's Button, or
 * quits the application if it has none.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimulateOnClick : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if(GameObject.Find("ManagerMenu") == null)
            {
                if (GetComponent<Button>()) {
                    GetComponent<Button>().onClick.Invoke();
                }
                else {
                    Application.Quit();
                }
            }

        }
    }
}
