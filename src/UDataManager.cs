/*
 * Loads every text asset under Resources/CFG once, turns each into a list of UDataBase objects,
 * and keeps them in static tables for lookup. The static constructor runs Initialize on first use
 * of the type. For each file, ParseConfig searches the loaded assemblies, except the listed ones,
 * for a type whose simple name equals the asset name, hands both to UDataParser, and stores the
 * result keyed by that name. The lookups then scan those tables by id or, through CheckProperty,
 * by a named field value.
 */
using MiniJSON;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using System;

/// <summary>
/// 数据文件解析
/// 该类加载 Resources/CFG 下的配置并将其转换成对象
/// </summary>
public class UDataManager : Singleton<UDataManager>
{
    /// <summary>
    /// Simple assembly names skipped during the type search, which also keeps engine and library
    /// types from matching a config name.
    /// </summary>
    private static string[] ignoreAssemblyList = new string[] {
        "UnityScript.Lang","Boo.Lang.Parser","Boo.Lang","Boo.Lang.Compiler","SyntaxTree.VisualStudio.Unity.Messaging"
        ,"UnityEditor.iOS.Extensions.Xcode","Unity.IvyParser","System.Xml.Linq","ICSharpCode.NRefactory","UnityScript","Unity.DataContract"
        ,"Unity.SerializationLogic","Mono.Cecil","SyntaxTree.VisualStudio.Unity.Bridge","UnityEditor.OSXStandalone.Extensions","UnityEditor.WindowsStandalone.Extensions"
        ,"UnityEditor.LinuxStandalone.Extensions","UnityEditor.WebGL.Extensions","UnityEditor.Metro.Extensions","UnityEditor.WP8.Extensions"
        ,"UnityEditor.iOS.Extensions","UnityEditor.Android.Extensions","UnityEditor.Graphs","XMLParser","UToolsEditor"
        ,"SoundConfig","HowinEditor","Howin","UnityEditor.Networking","UnityEngine.Networking","UnityEditor.UI"
        ,"UnityEngine.UI","UnityEditor.Advertisements","Unity.PackageManager","Mono.Security","System.Xml","System.Configuration"
        ,"System","System.Core","I18N.CJK","I18N","Unity.Locator","UnityEditor","UnityEngine","mscorlib"
    };

    /// <summary>
    /// Keyed by config asset name, which is also the simple name of the element type; a file with
    /// no matching type adds no entry.
    /// </summary>
    static Dictionary<string, List<UDataBase>> Datas = new Dictionary<string, List<UDataBase>>();
    /// <summary>
    /// Remembers which table a requested type resolved to through the subclass fallback in
    /// GetValueById&lt;T&gt;.
    /// </summary>
    static Dictionary<Type, string> Types_Cache = new Dictionary<Type, string>();

    static bool HasIntialized = false;

    /// <summary>
    /// Runs before the first static member access, so the data loads lazily; the HasIntialized flag
    /// stops a later explicit Initialize call from loading twice.
    /// </summary>
    static UDataManager()
    {
        Initialize();
    }

    /// <summary>
    /// 不指定查找对象类。适用于有唯一 ID 的对象
    /// eg:Sample sample = UDataManager.GetValueById(sampleId );
    /// </summary>
    public static UDataBase GetValueById(int id)
    {
        UDataBase r = null;
        List<UDataBase> d = null;
        // Scans the tables in dictionary order and returns the first match, so an id present in
        // two tables yields whichever table comes first.
        foreach (string key in Datas.Keys)
        {
            d = Datas[key];
            if (d == null || d.Count == 0)
                continue;
            // 遍历数据表里的对象
            for (int i = 0; i < d.Count; i++)
            {
                r = d[i];
                if (r.id == id)
                {
                    return r;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 根据配置表ID找到对应的模型数据范例
    /// Sample sample = GetValueById<Sample>( sampleId );
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T GetValueById<T>(int id) where T : UDataBase, new()
    {
        String type = typeof(T).Name;
        List<UDataBase> d = Datas.ContainsKey(type) ? Datas[type] : null;
        // 如果没找到，尝试向上型转型查找
        // 比如所请求的对象类型为派生类时。会找到其父类的数据列表
        if (d == null)
        {
            // When T names no table, a table cached by an earlier fallback is tried, then the
            // first table whose first element's type derives from T. Example: with a Hero table
            // and Hero derived from Unit, GetValueById<Unit> searches the Hero table and caches
            // that choice.
            if (Types_Cache.ContainsKey(typeof(T)))
            {
                d = Datas[Types_Cache[typeof(T)]];
            }
            if (d == null)
            {
                UDataBase r = null;
                foreach (string key in Datas.Keys)
                {
                    d = Datas[key];
                    if (d == null || d.Count == 0)
                        continue;
                    r = d[0];
                    if (r.GetType().IsSubclassOf(typeof(T)))
                    {
                        d = Datas[key];
                        Types_Cache[typeof(T)] = key;
                        break;
                    }
                }
            }
        }
        if (d == null)
            return null;
        UDataBase o = null;
        // 遍历数据表里的对象
        for (int i = 0; i < d.Count; i++)
        {
            o = d[i];
            if (o.id == id)
            {
                // The first element with a matching id wins and is returned cast to T.
                return o as T;
            }
        }
        return null;
    }

    /// <summary>
    /// 根据配置里的任何一项属性进行查找
    /// 使用示例：
    /// List<Hero> heros = UDataManager.Find<Hero>("name", "dianwei");
    /// </summary>
    public static List<T> Find<T>(string fieldName = "", string value = "") where T : UDataBase, new()
    {
        String type = typeof(T).Name;
        List<T> results = new List<T>();
        List<UDataBase> d = Datas.ContainsKey(type) ? Datas[type] : null;
        if (d == null)
            return results;

        // An empty field name returns the whole table. Unlike GetValueById<T> there is no subclass
        // fallback, so only a table named exactly after T is searched.
        if (string.IsNullOrEmpty(fieldName))
        {
            d.ForEach(delegate (UDataBase item)
            {
                results.Add(item as T);
            });
            return results;
        }

        UDataBase temp = null;
        for (int i = 0; i < d.Count; i++)
        {
            temp = d[i];
            if (temp == null)
                continue;
            if (temp.CheckProperty(fieldName, value))
                results.Add(temp as T);
        }
        return results;
    }
    /// <summary>
    /// 解析配置
    /// </summary>
    /// <param name="cfg"></param>
    private static void ParseConfig(TextAsset cfg)
    {
        // Types are matched by simple name only, and the method returns after the first match, so
        // a name found in several assemblies is parsed once.
        Assembly[] assemblys = AppDomain.CurrentDomain.GetAssemblies();
        Type[] types = null;
        List<object> items = null;
        for (int i = 0; i < assemblys.Length; i++)
        {
            if (ignoreAssemblyList.Contains(assemblys[i].GetName().Name))
                continue;
            types = assemblys[i].GetTypes();
            for (int j = 0; j < types.Length; j++)
            {
                if (types[j].Name == cfg.name)
                {
                    // Reading Data triggers the parsing on first access.
                    items = new UDataParser().Init(types[j], cfg).Data;
                    List<UDataBase> dataBaseItems = new List<UDataBase>();
                    for (int g = 0; g < items.Count; g++)
                    {
                        dataBaseItems.Add(items[g] as UDataBase);
                    }
                    Datas[cfg.name] = dataBaseItems;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 初始化工作。加载配置并解析游戏数据
    /// </summary>
    internal static void Initialize()
    {
        if (HasIntialized)
        {
            HowinLog.Error("已经初始化过数据了");
            return;
        }
        HasIntialized = true;

        TextAsset[] texts = Resources.LoadAll<TextAsset>("CFG");

        for (int i = 0; i < texts.Length; i++)
        {    // 解析配置文件
            // This one file is skipped by name.
            if (texts[i].name == "UDatapayConfig")
                continue;
            // A file that throws while parsing is logged and skipped, so the remaining configs
            // still load.
            try
            {
                ParseConfig(texts[i]);
            }
            catch(Exception e)
            {
                HowinLog.Error("解析配置文件 " + texts[i].name + "出错 => " + e.Message);
                continue;
            }
        }
    }
}
