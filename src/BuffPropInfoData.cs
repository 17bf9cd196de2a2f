/*
 * Holds the stored placement and settings of one buff item: its type, local transform, spawn id,
 * show rate, collider size, visibility flag and how long the buff lasts. Serialize exchanges these
 * with a DataSerializer under keys equal to the field names.
 */
using UnityEngine;

/// <summary>
/// Buff道具数据
/// </summary>
public class BuffPropInfoData : IDataSerializable 
{
    [DataSerializable]
    public int type = 0;
    [DataSerializable]
    public Vector3 localPosition = new Vector3();
    [DataSerializable]
    public Quaternion localRotation = new Quaternion();
    [DataSerializable]
    public Vector3 localScale = new Vector3();
    [DataSerializable]
    public int spawnID = 0;
    [DataSerializable]
    public float showRate = 1;
    [DataSerializable]
    public Vector3 colliderSize = Vector3.one;
    [DataSerializable]
    public bool isShow = true;
    [DataSerializable]
    public float buffKeepDuration;

	public void Serialize (DataSerializer dataSerializer)
	{ 
		dataSerializer.Serialize("type",ref this.type);
		dataSerializer.Serialize("localPosition",ref this.localPosition);
		dataSerializer.Serialize("localRotation",ref this.localRotation);
		dataSerializer.Serialize("localScale",ref this.localScale);
		dataSerializer.Serialize("spawnID",ref this.spawnID);
		// buffKeepDuration is serialized here, between spawnID and showRate, not in its
		// declaration order.
		dataSerializer.Serialize("buffKeepDuration", ref this.buffKeepDuration);
		dataSerializer.Serialize("showRate",ref this.showRate);
		dataSerializer.Serialize("colliderSize",ref this.colliderSize);
		dataSerializer.Serialize("isShow",ref this.isShow);
	}
}
