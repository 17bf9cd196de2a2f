/*
 * Turns a JSON config text into typed rows. Init stores the row type and the text asset, and must
 * run before LoadConfig, which reads the text as a list of objects, passes each row dictionary to
 * the subclass's Parse and hands the result to Add. SetPropertyValue and SetFieldValue let Parse
 * write a raw JSON value into a member, converted by the member's type through GetValue.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using MiniJSON;

/// <summary>
/// 解析器父类
/// </summary>
abstract class IUDataParser
{
    private TextAsset data = null;
    protected Type type = null;

    public abstract List<object> Data { get; }

    /// <summary>
    /// 解析一条配置数据
    /// </summary>
    /// <param name="values"></param>
    /// <returns></returns>
    protected abstract object Parse(Dictionary<string, object> values);

    protected abstract void Add(object item);

    /// <summary>
    /// 设置数据类型和配置文本
    /// </summary>
    public virtual IUDataParser Init(Type t, TextAsset data)
    {
        type = t;
        this.data = data;
        return this;
    }

    protected void LoadConfig()
    {
        string json = data.text;
        // An empty or null text adds no rows.
        if (!string.IsNullOrEmpty(json))
        {
            var rows = Json.Deserialize(json) as List<object>;

            for (int i = 0; i < rows.Count; i++)
            {
                Dictionary<string, object> item = rows[i] as Dictionary<string, object>;
                Add(Parse(item));
            }
        }
    }

    protected void SetPropertyValue(PropertyInfo property, object owner, object value)
    {
        property.SetValue(owner, GetValue(property.PropertyType, value), null);
    }

    protected void SetFieldValue(FieldInfo field, object owner, object value)
    {
        field.SetValue(owner, GetValue(field.FieldType, value));
    }

    protected object GetValue(Type type, object _value)
    {
        if (type == typeof(string))
        {
            return _value;
        }
        else if (type == typeof(float))
        {
            return float.Parse(_value.ToString());
        }
        else if (type == typeof(int))
        {
            return int.Parse(_value.ToString());
        }
        else if (type == typeof(bool))
        {
            // A bool is stored as a number: "1" gives true, any other number, such as 0 or 2,
            // gives false.
            return (int.Parse(_value.ToString()) == 1);
        }
        // Any other type gets the JSON value unconverted.
        return _value;
    }
}
