using System.Collections.Generic;

/// <summary>
/// The factory for data of one class: every stored item is a T, type number 0.
/// </summary>
public class DefaultDataSerializableFactory<T> : IDataSerializableFactory where T : IDataSerializable, new()
{
    private static DefaultDataSerializableFactory<T> factory = new DefaultDataSerializableFactory<T>();
    public static DefaultDataSerializableFactory<T> Instance
    {
        get { return factory; }
    }

    public int GetSerializableType(IDataSerializable data)
    {
        return 0;
    }

    public IDataSerializable GetInstance(int type)
    {
        return new T();
    }

    public Dictionary<int, string> GetTypes()
    {
        Dictionary<int, string> dict = new Dictionary<int, string>();
        dict[0] = typeof(T).Name;
        return dict;
    }
}
