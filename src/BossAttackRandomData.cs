/// <summary>
/// One entry of a boss's random attack table: which attack and how likely it is.
/// </summary>
public class BossAttackRandomData : IDataSerializable
{
    [DataSerializable]
    public int attackId = 0;
    [DataSerializable]
    public float rate = 0;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("attackId", ref this.attackId);
        dataSerializer.Serialize("rate", ref this.rate);
    }
}
