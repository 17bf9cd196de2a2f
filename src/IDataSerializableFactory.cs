using System.Collections.Generic;

/// <summary>
/// Makes the instance for a stored type number, and gives the number to store for an instance.
/// </summary>
public interface IDataSerializableFactory
{
    int GetSerializableType(IDataSerializable data);
    IDataSerializable GetInstance(int type);
    Dictionary<int, string> GetTypes();
}
