/*
 * Reads and writes the asset bundle settings as key=value lines. ParseConfig overwrites version
 * and pathType from text and keeps the defaults for any key it doesn't find. SaveConfig writes
 * both back in the same form.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 资源包配置（Resources/AssetBundle/config）：每行 键=值，version 为资源版本前缀，pathType 为资源来源
/// </summary>
public class ABConfig
{
    public string version = "1.0";
    public ABPath pathType = ABPath.线上;

    public void ParseConfig(string text)
    {
        foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            // Splitting into at most two parts keeps any later '=' inside the value; lines with no
            // '=' are skipped.
            string[] keyValue = line.Split(new char[] { '=' }, 2);
            if (keyValue.Length != 2)
                continue;
            string key = keyValue[0].Trim();
            string value = keyValue[1].Trim();
            if (key == "version")
                version = value;
            else if (key == "pathType")
                pathType = (ABPath)Enum.Parse(typeof(ABPath), value);
        }
    }

    /// <summary>
    /// 把当前配置写成 Resources/AssetBundle/config.txt（编辑器中的位置）
    /// </summary>
    public void SaveConfig()
    {
        string dir = Application.dataPath + "/Resources/AssetBundle";
        Directory.CreateDirectory(dir);
        File.WriteAllText(dir + "/config.txt", "version=" + version + "\npathType=" + pathType + "\n");
    }
}
