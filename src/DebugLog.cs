/*
 * Debug overlay that writes the current ground's obstacle name and ground move speed in the
 * top-left corner, getting GroundManager on the first OnGUI call.
 */
using UnityEngine;

public class DebugLog : MonoBehaviour
{
	GroundManager groundManager;
	void Start()
	{
		
	}
	
	void OnGUI()
	{
		if (groundManager == null)
			groundManager = GroundManager.instance;
		
		if (groundManager.curGround != null)
		{
			Obstacles o = groundManager.curGround.GetComponent<Obstacles>();
			if (o != null)
			{
				// This changes the shared skin's label size, so every GUI label drawn afterwards
				// is also 35.
				GUI.skin.label.fontSize = 35;
				string s = o.GetObstacleName();
				s += "_" + GroundManager.instance.curGround.GetComponent<Ground>().moveSpeed;
				GUI.Label(new Rect(0, 0, 800, 100), s);
			}
		}
	}
}
