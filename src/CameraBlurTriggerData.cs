/*
 * Holds the stored settings of one camera blur trigger: an on/off flag, distance, range, color and
 * lerp time, plus the trigger's local transform and collider center and size. Serialize passes
 * every field by ref to the DataSerializer under a key equal to its field name, in declaration
 * order.
 */
using UnityEngine;

public class CameraBlurTriggerData : IDataSerializable 
{
    [DataSerializable]
    public bool open = false;
    [DataSerializable]
    public float dis = 0;
    [DataSerializable]
    public float range = 0;
    /// <summary>
    /// color has no initializer, so it stays at all-zero components, transparent black, until it is
    /// set or loaded.
    /// </summary>
    [DataSerializable]
    public Color color;
    [DataSerializable]
    public float lerpTime;
    [DataSerializable]
    public Vector3 localPosition = new Vector3();
    [DataSerializable]
    public Quaternion  localRotation= new Quaternion();
    [DataSerializable]
    public Vector3 localScale= new Vector3();
    [DataSerializable]
    public Vector3 colcenter= new Vector3();
    [DataSerializable]
    public Vector3 colsize = new Vector3();

	public void Serialize (DataSerializer dataSerializer)
	{ 
		dataSerializer.Serialize("open",ref this.open);
		dataSerializer.Serialize("dis",ref this.dis);
		dataSerializer.Serialize("range",ref this.range);
		dataSerializer.Serialize("color",ref this.color);
		dataSerializer.Serialize("lerpTime",ref this.lerpTime);
		dataSerializer.Serialize("localPosition",ref this.localPosition);
		dataSerializer.Serialize("localRotation",ref this.localRotation);
		dataSerializer.Serialize("localScale",ref this.localScale);
		dataSerializer.Serialize("colcenter",ref this.colcenter);
		dataSerializer.Serialize("colsize",ref this.colsize);
	}
}
