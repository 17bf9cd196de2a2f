/*
 * Spins the object about its local axis at twice Speed degrees per second, draws that axis as a
 * blue gizmo, and stops updating while no camera sees its renderer.
 */
using UnityEngine;

public class GoldRot : MonoBehaviour {
	
	private Transform Self;
	
	public int Speed = 200;
	[HowinInspectorLabel("旋转轴向")]
	public Vector3 axis = Vector3.forward;
	
	// Use this for initialization
	void Start () {
		Self = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Rotate takes degrees in local space, so Speed 200 turns it 400 degrees per second.
		Self.Rotate(axis, Time.deltaTime * Speed * 2);
	}
	
	void OnDrawGizmos() {
        if (axis != Vector3.zero) {
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(transform.position, transform.position + axis.normalized * 2f);
        }
    }

    void OnBecameVisible() {
        this.enabled = true;
    }

    void OnBecameInvisible() {
        this.enabled = false;
    }
}
