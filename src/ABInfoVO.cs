/*
 * Plain record of one bundle list entry; dep holds the ids of other entries, and bundle starts
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源列表中的一个资源包：序号、名字、校验和、大小（kb）、依赖的资源包序号，以及载入后的包
/// </summary>
public class ABInfoVO
{
    public int id;
    public string name;
    public ulong crc;
    public uint size;
    public List<int> dep = new List<int>();
    public AssetBundle bundle;
}
