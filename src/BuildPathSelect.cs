/*
 * Component that only attaches an integer path id to its GameObject.
 */
using UnityEngine;

public class BuildPathSelect : MonoBehaviour {

	public int pathId;
}
