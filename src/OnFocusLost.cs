/*
 * When the application loses focus and no active ManagerMenu object is found, it invokes this
 * object's Button click.
 */
using UnityEngine;

public class OnFocusLost : MonoBehaviour {

	void OnApplicationFocus( bool focusStatus  )
	{
		if(!focusStatus)
		{
			if(!GameObject.Find("ManagerMenu"))
				GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		}
	}
}
