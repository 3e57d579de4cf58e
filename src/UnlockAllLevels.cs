/*
 * On start, stores a three-star score for levels 1–26 in each of three groups.
 */
using UnityEngine;

public class UnlockAllLevels : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{		
		for(int i = 1; i <= 3; i++)
		{
			for(int j = 1; j <= 26; j++)
			{
				// For example, i=2 and j=5 give the key "2_5_stars".
				PlayerPrefs.SetInt(i + "_" + j + "_" + "stars", 3);
			}
		}
	}
	
}
