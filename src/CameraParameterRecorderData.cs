/*
 * Holds one recorded camera trigger: a name, local transform, type, collider center and radius,
 * and then one of two parameter groups chosen by useSpline. With useSpline false it carries fixed
 * camera parameters like those in CameraParamData, plus restore flags. With useSpline true it
 * carries a move type, an auto-close flag, arrays of positions, rotations and durations, and start
 * and end speeds. Serialize writes the shared fields first, then only the chosen group, then three
 * skill-push and timed-trigger fields.
 */
using UnityEngine;

public class CameraParameterRecorderData : IDataSerializable 
{
    [DataSerializable]
    public string name;
    [DataSerializable]
    public Vector3 localPosition;
    [DataSerializable]
    public Quaternion localRotation;
    [DataSerializable]
    public Vector3 localScale;
    [DataSerializable]
    public int type;
    [DataSerializable]
    public bool useSpline = false;

    [DataSerializable]
    public float distance;
    [DataSerializable]
    public float height;
    [DataSerializable]
    public float shiftAngle;
    [DataSerializable]
    public float distanceDamping;
    [DataSerializable]
    public float heightDamping;
    [DataSerializable]
    public float shiftDamping;
    [DataSerializable]
    public bool isFollowTarget = false;
    [DataSerializable]
    public float lerpDamping;
    [DataSerializable]
    public bool isAutoRotate = false;
    [DataSerializable]
    public bool restorePreParam = false;
    [DataSerializable]
    public Vector3 colliderCenter;
    [DataSerializable]
    public float colliderRadius;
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
    [DataSerializable]
    public bool restoreDamping = false;
    [DataSerializable]
    public int moveType = 0;
    [DataSerializable]
    public bool AutoClose;
    [DataSerializable]
    public Vector3[] mTransformsPos;
    [DataSerializable]
    public Quaternion[] mTransformsRot;

    [DataSerializable]
    public float[] duration;
    [DataSerializable]
    public float startSpeed;
    [DataSerializable]
    public float endSpeed;

    [DataSerializable]
    public bool isSkillPush; // 是否是技能拉近拉远
    [DataSerializable]
    public bool isTimeTrigger; // 是否是时间触发
    [DataSerializable]
    public float appearTime;   // 触发时间

	public void Serialize (DataSerializer dataSerializer)
	{ 
		dataSerializer.Serialize("name",ref this.name);
		dataSerializer.Serialize("localPosition",ref this.localPosition);
		dataSerializer.Serialize("localRotation",ref this.localRotation);
		dataSerializer.Serialize("localScale",ref this.localScale);
		dataSerializer.Serialize("type",ref this.type);
		// useSpline must stay serialized before the branch below, because its value selects which
		// group is exchanged. When the serializer assigns fields, moving this line later would
		// make the branch test the in-memory value instead of the stored flag.
		dataSerializer.Serialize("useSpline",ref this.useSpline);
		dataSerializer.Serialize("colliderCenter",ref this.colliderCenter);
		dataSerializer.Serialize("colliderRadius",ref this.colliderRadius);
		// Only one group is exchanged, and the other keeps whatever values the object already
		// holds. Key counts: with useSpline false there are 8 shared keys, 19 in this group and 3
		// trailing, 30 in all; with useSpline true there are 8 + 7 + 3 = 18.
		if (!useSpline)
		{
			dataSerializer.Serialize("distance",ref this.distance);
			dataSerializer.Serialize("height",ref this.height);
			dataSerializer.Serialize("shiftAngle",ref this.shiftAngle);
			dataSerializer.Serialize("distanceDamping",ref this.distanceDamping);
			dataSerializer.Serialize("heightDamping",ref this.heightDamping);
			dataSerializer.Serialize("shiftDamping",ref this.shiftDamping);
			dataSerializer.Serialize("isFollowTarget",ref this.isFollowTarget);
			dataSerializer.Serialize("lerpDamping",ref this.lerpDamping);
			dataSerializer.Serialize("isAutoRotate",ref this.isAutoRotate);
			dataSerializer.Serialize("restorePreParam",ref this.restorePreParam);
			// The stored key is spelled fileOfView; renaming it drops the stored value from existing
			// data.
			dataSerializer.Serialize("fileOfView",ref this.fieldOfView);
			dataSerializer.Serialize("farClipPlane",ref this.farClipPlane);
			dataSerializer.Serialize("targetPos",ref this.targetPos);
			dataSerializer.Serialize("targetRot",ref this.targetRot);
			dataSerializer.Serialize("targetPosDamping",ref this.targetPosDamping);
			dataSerializer.Serialize("targetRotDamping",ref this.targetRotDamping);
			dataSerializer.Serialize("fieldOfViewDamping",ref this.fieldOfViewDamping);
			dataSerializer.Serialize("farDamping",ref this.farDamping);
			// As with fileOfView, the stored key is spelled restoreDemping and differs from the
			// field name restoreDamping.
			dataSerializer.Serialize("restoreDemping",ref this.restoreDamping);
		}
		else
		{
			dataSerializer.Serialize("moveType",ref this.moveType);
			dataSerializer.Serialize("AutoClose",ref this.AutoClose);
			// mTransformsPos, mTransformsRot and duration are exchanged as independent arrays, and
			// nothing here ties their lengths together.
			dataSerializer.Serialize("mTransformsPos",ref this.mTransformsPos);
			dataSerializer.Serialize("mTransformsRot",ref this.mTransformsRot);
			dataSerializer.Serialize("duration",ref this.duration);
			dataSerializer.Serialize("startSpeed",ref this.startSpeed);
			dataSerializer.Serialize("endSpeed",ref this.endSpeed);
		}
		// These three keys follow either branch, so the skill-push and timed-trigger settings
		// exist in both modes.
		dataSerializer.Serialize("isSkillPush",ref this.isSkillPush);
		dataSerializer.Serialize("isTimeTrigger",ref this.isTimeTrigger);
		dataSerializer.Serialize("appearTime",ref this.appearTime);
	}
}
