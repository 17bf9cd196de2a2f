/// <summary>
/// Data that reads and writes its fields through a DataSerializer, by key.
/// </summary>
public interface IDataSerializable
{
    void Serialize(DataSerializer dataSerializer);
}
