using UnityEngine;

public class GoToURL : MonoBehaviour {

	public void GoToURLMethod(string targetUrl) {
		Application.OpenURL("market://" + targetUrl);
	}

}
