/*
 * Makes the object named Player act on the configured swipe direction when it enters this trigger.
 */
using UnityEngine;

public class RoadChangeTrigger : MonoBehaviour{
	public SwipeDir swipeDir;
	void OnTriggerEnter(Collider collider) {
		if(collider.CompareTag("Player")&&collider.name.Equals("Player")){
			PlayerControl.Instance.HandleSwipe(swipeDir);
		}
	}
}
