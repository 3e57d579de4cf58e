/*
 * Spawns every ghost prefab whose name matches, at the given position, renamed with a Ghost_
 * prefix; no match spawns nothing.
 */
using UnityEngine;

public class Ghost_Spawn_Control : MonoBehaviour {
	
	public GameObject[] ghosts;
	
	public void SpawnGhost(string ghost_Name, Vector3 ghost_Position)
	{
		foreach(GameObject ghost in ghosts)
		{
			if (ghost.name == ghost_Name)
			{ GameObject newGhost = Instantiate(ghost,ghost_Position,transform.rotation) as GameObject;
			newGhost.name = "Ghost_"+ghost_Name;
			}
		}
	}
}
