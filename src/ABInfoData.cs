/*
 * Holds the bundle list parsed from text. The constructor only stores the text, so ReadAllVO must
 * run before Version, Count, the indexer or TryGetValue return anything. Each call rebuilds the
 * list in file order and the name lookup from scratch.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 资源列表：第一行为资源版本，之后每行一个资源包 "序号,名字,校验和,大小,依赖序号|依赖序号"，序号从 0 连续
/// </summary>
public class ABInfoData
{
    private string text = "";
    private ulong version;
    private List<ABInfoVO> list = new List<ABInfoVO>();
    private Dictionary<string, ABInfoVO> dic = new Dictionary<string, ABInfoVO>();

    public ABInfoData()
    {
    }

    public ABInfoData(string text)
    {
        this.text = text;
    }

    public ulong Version
    {
        get { return version; }
    }

    public int Count
    {
        get { return list.Count; }
    }

    public ABInfoVO this[int index]
    {
        get { return list[index]; }
    }

    public bool TryGetValue(string name, out ABInfoVO vo)
    {
        return dic.TryGetValue(name, out vo);
    }

    public void ReadAllVO()
    {
        list.Clear();
        dic.Clear();
        string[] lines = text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        if (lines.Length == 0)
            return;
        // A version line that fails to parse leaves version at 0 and parsing goes on.
        ulong.TryParse(lines[0].Trim(), out version);
        for (int i = 1; i < lines.Length; i++)
        {
            string[] parts = lines[i].Split(',');
            ABInfoVO vo = new ABInfoVO();
            // Unlike the version line, a bundle line with bad numbers or fewer than four fields
            // throws.
            vo.id = int.Parse(parts[0]);
            vo.name = parts[1];
            vo.crc = ulong.Parse(parts[2]);
            vo.size = uint.Parse(parts[3]);
            if (parts.Length > 4)
            {
                foreach (string dep in parts[4].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                    vo.dep.Add(int.Parse(dep));
            }
            list.Add(vo);
            // A repeated name replaces the earlier entry in the lookup, while the list keeps both.
            dic[vo.name] = vo;
        }
    }
}
