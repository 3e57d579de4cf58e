/*
 * Each time it is enabled, shows one randomly chosen icon and hides the others.
 */
using System;
using UnityEngine;

public class PauseMenuLinks : MonoBehaviour 
{
	public GameObject[] advertisingIcons;

	void OnEnable()
	{		
		// The integer Range excludes its maximum, so rand is always a valid index.
		int rand = UnityEngine.Random.Range(0, advertisingIcons.Length);
		int i = 0;
		foreach(GameObject advertisingIcon in advertisingIcons)
		{
			if (rand == i)
			{
				advertisingIcon.SetActive(true);
			} else 
			{
				advertisingIcon.SetActive(false);
			}
			i++;
		}
	}
}
