/*
 * Kill zone: a Player-tagged collider entering it gets zero health and a falling death, and this
 * trigger is passed on for resurrection.
 */
using UnityEngine;

public class DeadTrigger : MonoBehaviour {
	public Vector3 resurrectPosition;
	void OnTriggerEnter(Collider collider) {
		if(collider.CompareTag("Player")){
			if(PlayerControl.Instance!=null){
				PlayerControl.Instance.character.healthy.HealthyValue = 0;
				if(BRAREDORInterface.instance != null)
					BRAREDORInterface.instance.OnPlayerHurt(0);
				PlayerControl.Instance.character.healthy.SetDead(DeathType.掉落死亡);
				PlayerControl.Instance.OnDead(DeathType.掉落死亡);
				PlayerControl.Instance.SetResurrectDistance(this);
			}
		}
	}

	public Vector3 GetResurrectPosition(){
		// The offset turns with this object. For example, offset (0,0,2) on an unrotated trigger
		// at (5,0,0) gives (5,0,2); scale is ignored.
		return transform.rotation * resurrectPosition + transform.position;
	}
}
