/*
 * Sets a shader _Alpha value on chosen materials of one renderer while a Player-tagged collider is
 * inside the trigger, and puts it back to 1 on exit.
 */
using UnityEngine;

public class FadeTrigger : MonoBehaviour {
	[HowinInspectorLabel("要变化的材质球IDs，从0开始,用,分隔")]
	public string MaterialIds = "0";
	[HowinInspectorLabel("要变化的alpha值")]
	public float alpha = 0.5f;
	[HowinInspectorLabel("材质")]
	public Renderer render;
	private Material[] mats;
	private int[] matids;

	void Awake() {
		// "0,2" becomes indices 0 and 2; int.Parse throws on blank or non-numeric entries.
		string[] ids = MaterialIds.Split(',');
		matids = new int[ids.Length];
		for (int i = 0; i < ids.Length; i++) {
			matids[i]=int.Parse(ids[i]);
		}
		if(render!=null){
			mats = new Material[matids.Length];
			for (int i = 0; i < mats.Length; i++) {
				// Renderer.materials returns per-renderer instances, so the fade changes only this
				// renderer.
				mats[i] = render.materials[matids[i]];
			}
			
		}
		SetMatAlpha(1);
	}

	public void SetMatAlpha(float a){
		// Without a renderer, mats stays null and every alpha change does nothing.
		if(mats == null)
			return;
		for (int i = 0; i < mats.Length; i++) {
			if(mats[i]!=null){
				mats[i].SetFloat("_Alpha", a);
			}
		}
	}

	void OnTriggerEnter(Collider collider) {
		if(collider.CompareTag("Player")){
			SetMatAlpha(alpha);
		}
	}
	
	void OnTriggerExit(Collider collider) {
		if(collider.CompareTag("Player")){
			SetMatAlpha(1);
		}
	}
}
