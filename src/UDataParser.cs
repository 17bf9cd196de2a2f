/*
 * Builds one object per JSON entry for the parser's target type. Data creates its list on first
 * read and then calls the inherited LoadConfig, Parse fills a new instance, and Add appends it to
 * that list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// 配置解析器：把 JSON 数组的每一项按字段名填入数据类型的一个实例
/// </summary>
class UDataParser : IUDataParser
{
    private List<object> items = null;

    public override List<object> Data
    {
        get
        {
            if (items == null)
            {
                items = new List<object>();
                LoadConfig();
            }
            return items;
        }
    }

    protected override object Parse(Dictionary<string, object> values)
    {
        // Needs a public parameterless constructor. Each key sets the public instance field of
        // that name, or else a writable public property, and keys that match neither are ignored.
        object item = Activator.CreateInstance(type);
        foreach (KeyValuePair<string, object> pair in values)
        {
            FieldInfo field = type.GetField(pair.Key, BindingFlags.Instance | BindingFlags.Public);
            if (field != null)
            {
                SetFieldValue(field, item, pair.Value);
                continue;
            }
            PropertyInfo property = type.GetProperty(pair.Key, BindingFlags.Instance | BindingFlags.Public);
            if (property != null && property.CanWrite)
            {
                SetPropertyValue(property, item, pair.Value);
            }
        }
        return item;
    }

    protected override void Add(object item)
    {
        items.Add(item);
    }
}
