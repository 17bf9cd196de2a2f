/*
 * Holds one spawn point's type, id, show rate and duration.
 */
using UnityEngine;


public class SpawnBase : MonoBehaviour {
	
	[HideInInspector]
	public SpawnType type;
	
	public int spawnID = 1;
	
	public float showRate = 1f;
	
	public float duration = 0f;
	
}
