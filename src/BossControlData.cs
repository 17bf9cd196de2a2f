/*
 * Holds the stored settings for one boss control point: its local transform, boss id and hit
 * points, track and distance values, two arrays of random attack entries for the normal and angry
 * states, the angry HP rate, the player distance and a show delay. Serialize hands each field to
 * the DataSerializer under a key equal to its field name. Each field is passed by ref so the
 * serializer can assign it.
 */
using UnityEngine;

/// <summary>
/// boss控码数据
/// </summary>
public class BossControlData : IDataSerializable 
{
    [DataSerializable]
    public Vector3 localPos = new Vector3();
    [DataSerializable]
    public Quaternion localRot = new Quaternion();
    [DataSerializable]
    public Vector3 localScale = new Vector3();
    [DataSerializable]
    public int bossId = 0;
    [DataSerializable]
    public int HP = 1;
    [DataSerializable]
    public float distance = 0;//小于此距离不生效
    [DataSerializable]
    public int curIndex = 0;//当前点
    [DataSerializable]
    public float deltaDistance = 0;//点之间的管理
    [DataSerializable]
    public float trackLength = 0;//轨道长度除以2的1-4，在其高度最小还是最大，1-4
    [DataSerializable]
    public float trackHeight;//加上基础高度
    [DataSerializable] // boss开启随机攻击数据
    public BossAttackRandomData[] bossAttackRandom;
    [DataSerializable] // boss狂暴状态开启随机攻击数据
    public BossAttackRandomData[] bossAngryAttackRandom;

    [DataSerializable]
    public float angryHpRate;
    [DataSerializable]
    public float playerDistance;
    [DataSerializable]
    public float showDelay = 0;

	public void Serialize (DataSerializer dataSerializer)
	{ 
		dataSerializer.Serialize("localPos",ref this.localPos);
		dataSerializer.Serialize("localRot",ref this.localRot);
		dataSerializer.Serialize("localScale",ref this.localScale);
		dataSerializer.Serialize("bossId", ref this.bossId);
		dataSerializer.Serialize("HP", ref this.HP);
		dataSerializer.Serialize("distance", ref this.distance);
		dataSerializer.Serialize("curIndex", ref this.curIndex);
		dataSerializer.Serialize("deltaDistance", ref this.deltaDistance);
		dataSerializer.Serialize("trackLength", ref this.trackLength);
		dataSerializer.Serialize("trackHeight", ref this.trackHeight);
		// Both attack arrays take the same default factory instance, which lets the serializer
		// create BossAttackRandomData elements when filling the arrays.
		dataSerializer.Serialize<BossAttackRandomData>("bossAttackRandom",ref this.bossAttackRandom, DefaultDataSerializableFactory<BossAttackRandomData>.Instance);
		dataSerializer.Serialize<BossAttackRandomData>("bossAngryAttackRandom",ref this.bossAngryAttackRandom, DefaultDataSerializableFactory<BossAttackRandomData>.Instance);
		dataSerializer.Serialize("angryHpRate", ref this.angryHpRate);
		dataSerializer.Serialize("playerDistance", ref this.playerDistance);
		dataSerializer.Serialize("showDelay", ref this.showDelay);
	}
}
