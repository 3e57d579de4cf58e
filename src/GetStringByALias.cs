/*
 * On start, fills the attached Text with the localized string for alias.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetStringByALias : MonoBehaviour 
{
	public string alias;
	// Use this for initialization
	void Start () 
	{
		GetComponent<Text>().text = Syladex.Localization.GetString (alias);
	}

}
