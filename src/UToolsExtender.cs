/// <summary>
/// Linear searches over UResourceItem arrays, starting at index 0, for the first item whose key
/// equals the given string: ContainsKey reports whether one exists, and FindByKey returns it or
/// null.
/// </summary>
public static class UToolsExtender
{
    public static bool ContainsKey(this UResourceItem[] uResItems, string key)
    {
        for (int i = 0; i < uResItems.Length; ++i)
        {
            if (uResItems[i].key.Equals(key))
                return true;
        }
        return false;
    }

    public static UResourceItem FindByKey(this UResourceItem[] uResItems, string key)
    {
        for (int i = 0; i < uResItems.Length; ++i)
        {
            if (uResItems[i].key.Equals(key))
                return uResItems[i];
        }
        return null;
    }
}
