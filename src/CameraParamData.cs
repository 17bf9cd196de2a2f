/*
 * Holds one named set of camera parameters: follow distance, height and shift angle with their
 * damping, follow and auto-rotate flags, field of view and far clip plane, and target position and
 * rotation, each with its own damping. Serialize passes every field by ref to the DataSerializer
 * under a key equal to its field name, in declaration order. The key list therefore mirrors the
 * fields one for one.
 */
using UnityEngine;

public class CameraParamData : IDataSerializable 
{
    /// <summary>
    /// configName starts as a fixed Chinese label. Only it and the two flags isFollowTarget and
    /// isAutoRotate start with non-default values; every other field is zero until it is set or
    /// loaded.
    /// </summary>
    [DataSerializable]
    public string configName = "相机参数";
    [DataSerializable]
    public float distance;
    [DataSerializable]
    public float height;
    [DataSerializable]
    public float shiftAngle;
    [DataSerializable]
    public float distanceDamping;
    [DataSerializable]
    public float shiftDamping;
    [DataSerializable]
    public float heightDamping;
    [DataSerializable]
    public bool isFollowTarget = true;
    [DataSerializable]
    public float lerpDamping;
    [DataSerializable]
    public bool isAutoRotate = true;
    [DataSerializable]
    public float fieldOfView;
    [DataSerializable]
    public float farClipPlane;
    [DataSerializable]
    public Vector3 targetPos;
    [DataSerializable]
    public Vector3 targetRot;
    [DataSerializable]
    public float targetPosDamping;
    [DataSerializable]
    public float targetRotDamping;
    [DataSerializable]
    public float fieldOfViewDamping;
    [DataSerializable]
    public float farDamping;

	public void Serialize (DataSerializer dataSerializer)
	{ 
		dataSerializer.Serialize("configName",ref this.configName);
		dataSerializer.Serialize("distance",ref this.distance);
		dataSerializer.Serialize("height",ref this.height);
		dataSerializer.Serialize("shiftAngle",ref this.shiftAngle);
		dataSerializer.Serialize("distanceDamping",ref this.distanceDamping);
		dataSerializer.Serialize("shiftDamping",ref this.shiftDamping);
		dataSerializer.Serialize("heightDamping",ref this.heightDamping);
		dataSerializer.Serialize("isFollowTarget",ref this.isFollowTarget);
		dataSerializer.Serialize("lerpDamping",ref this.lerpDamping);
		dataSerializer.Serialize("isAutoRotate",ref this.isAutoRotate);
		dataSerializer.Serialize("fieldOfView",ref this.fieldOfView);
		dataSerializer.Serialize("farClipPlane",ref this.farClipPlane);
		dataSerializer.Serialize("targetPos",ref this.targetPos);
		dataSerializer.Serialize("targetRot",ref this.targetRot);
		dataSerializer.Serialize("targetPosDamping",ref this.targetPosDamping);
		dataSerializer.Serialize("targetRotDamping",ref this.targetRotDamping);
		dataSerializer.Serialize("fieldOfViewDamping",ref this.fieldOfViewDamping);
		dataSerializer.Serialize("farDamping",ref this.farDamping);
	}
}
