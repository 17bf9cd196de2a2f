/*
 * Serialize runs the item's own Serialize method with a writing instance, which fills a
 * JsonObject. It wraps that object with the factory's type number and encodes the result as UTF-8.
 * Deserialize parses the bytes, asks the factory for an instance by that number, and runs the same
 * method with a reading instance, so one method per class covers both directions. Every typed
 * overload goes through Value, which either writes the key or, when reading, assigns only if the
 * key exists. Nested items recurse through Write and Read with the same factory.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// Reads or writes one IDataSerializable by key. The bytes are UTF-8 JSON: an item is
/// {"type": n, "data": {key: value}}, where n is the item's factory type number; vectors,
/// quaternions and colours are number arrays, nested items and arrays of them are items again.
/// A key missing when reading leaves the field as it is.
/// </summary>
public class DataSerializer
{
    private readonly JsonObject data;
    /// <summary>
    /// This is fixed at construction, so an instance only writes or only reads.
    /// </summary>
    private readonly bool isReading;

    private DataSerializer(JsonObject data, bool isReading)
    {
        this.data = data;
        this.isReading = isReading;
    }

    /// <summary>
    /// An item's Serialize method can check this for steps that belong to only one direction.
    /// </summary>
    public bool IsReading
    {
        get { return isReading; }
    }

    public static byte[] Serialize(IDataSerializable item, IDataSerializableFactory factory)
    {
        return Encoding.UTF8.GetBytes(Write(item, factory).ToJsonString());
    }

    public static IDataSerializable Deserialize(byte[] bytes, IDataSerializableFactory factory)
    {
        // If the parsed root is not a JSON object, the as cast yields null and Read returns null.
        return Read(JsonNode.Parse(Encoding.UTF8.GetString(bytes)) as JsonObject, factory);
    }

    private static JsonObject Write(IDataSerializable item, IDataSerializableFactory factory)
    {
        // A null item becomes a null node, so the enclosing key holds JSON null.
        if (item == null)
            return null;
        DataSerializer writer = new DataSerializer(new JsonObject(), false);
        item.Serialize(writer);
        return new JsonObject { ["type"] = factory.GetSerializableType(item), ["data"] = writer.data };
    }

    private static IDataSerializable Read(JsonObject node, IDataSerializableFactory factory)
    {
        if (node == null)
            return null;
        IDataSerializable item = factory.GetInstance((int)node["type"]);
        // A missing or non-object "data" is read as an empty object, which leaves every field at
        // the value the new instance already had.
        item.Serialize(new DataSerializer(node["data"] as JsonObject ?? new JsonObject(), true));
        return item;
    }

    private void Value<T>(string key, ref T value, Func<T, JsonNode> write, Func<JsonNode, T> read)
    {
        // Writing replaces any earlier value under the same key. When reading, an absent key
        // leaves value untouched, so fields not in the JSON keep their current values.
        if (!isReading)
            data[key] = write(value);
        else if (data.TryGetPropertyValue(key, out JsonNode node))
            value = read(node);
    }

    /// <summary>
    /// Because of params, the vector overloads can pass separate components and the float[]
    /// overload can pass its whole array.
    /// </summary>
    private static JsonArray Numbers(params float[] values)
    {
        JsonArray array = new JsonArray();
        foreach (float v in values) array.Add(v);
        return array;
    }

    private static float NumberAt(JsonNode node, int i)
    {
        // This throws if the array has fewer elements than the type needs, for example a Vector3
        // stored as two numbers.
        return (float)node[i];
    }

    public void Serialize(string key, ref int value) { Value(key, ref value, v => v, n => (int)n); }
    public void Serialize(string key, ref float value) { Value(key, ref value, v => v, n => (float)n); }
    public void Serialize(string key, ref bool value) { Value(key, ref value, v => v, n => (bool)n); }
    /// <summary>
    /// A JSON null is read back as a null string rather than being cast.
    /// </summary>
    public void Serialize(string key, ref string value) { Value(key, ref value, v => v, n => n == null ? null : (string)n); }
    public void Serialize(string key, ref Vector3 value) { Value(key, ref value, v => Numbers(v.x, v.y, v.z), n => new Vector3(NumberAt(n, 0), NumberAt(n, 1), NumberAt(n, 2))); }
    public void Serialize(string key, ref Quaternion value) { Value(key, ref value, v => Numbers(v.x, v.y, v.z, v.w), n => new Quaternion(NumberAt(n, 0), NumberAt(n, 1), NumberAt(n, 2), NumberAt(n, 3))); }
    public void Serialize(string key, ref Color value) { Value(key, ref value, v => Numbers(v.r, v.g, v.b, v.a), n => new Color(NumberAt(n, 0), NumberAt(n, 1), NumberAt(n, 2), NumberAt(n, 3))); }
    /// <summary>
    /// Channels are stored as plain numbers and cast back to byte on reading, so 255 reads back as
    /// 255.
    /// </summary>
    public void Serialize(string key, ref Color32 value) { Value(key, ref value, v => Numbers(v.r, v.g, v.b, v.a), n => new Color32((byte)NumberAt(n, 0), (byte)NumberAt(n, 1), (byte)NumberAt(n, 2), (byte)NumberAt(n, 3))); }
    /// <summary>
    /// A null array is written as JSON null and read back as null; an empty array stays empty.
    /// </summary>
    public void Serialize(string key, ref int[] value) { Value(key, ref value, v => v == null ? null : new JsonArray(Array.ConvertAll(v, x => (JsonNode)x)), n => n == null ? null : n.AsArray().Select(x => (int)x).ToArray()); }
    public void Serialize(string key, ref float[] value) { Value(key, ref value, v => v == null ? null : Numbers(v), n => n == null ? null : n.AsArray().Select(x => (float)x).ToArray()); }

    public void Serialize(string key, ref Vector3[] value)
    {
        Value(key, ref value, v => v == null ? null : new JsonArray(Array.ConvertAll(v, x => (JsonNode)Numbers(x.x, x.y, x.z))),
            n => n == null ? null : n.AsArray().Select(x => new Vector3(NumberAt(x, 0), NumberAt(x, 1), NumberAt(x, 2))).ToArray());
    }

    public void Serialize(string key, ref Quaternion[] value)
    {
        Value(key, ref value, v => v == null ? null : new JsonArray(Array.ConvertAll(v, x => (JsonNode)Numbers(x.x, x.y, x.z, x.w))),
            n => n == null ? null : n.AsArray().Select(x => new Quaternion(NumberAt(x, 0), NumberAt(x, 1), NumberAt(x, 2), NumberAt(x, 3))).ToArray());
    }

    public void Serialize<T>(string key, ref T value, IDataSerializableFactory factory) where T : IDataSerializable
    {
        // A nested item is written as its own type and data object, so the factory rebuilds the
        // concrete type stored in the field.
        Value(key, ref value, v => Write(v, factory), n => (T)Read(n as JsonObject, factory));
    }

    public void Serialize<T>(string key, ref T[] value, IDataSerializableFactory factory) where T : IDataSerializable
    {
        Value(key, ref value, v => v == null ? null : new JsonArray(Array.ConvertAll(v, x => (JsonNode)Write(x, factory))),
            n => n == null ? null : n.AsArray().Select(x => (T)Read(x as JsonObject, factory)).ToArray());
    }

    public void Serialize<T>(string key, ref List<T> value, IDataSerializableFactory factory) where T : IDataSerializable
    {
        // The list is copied to an array and sent through the array overload. The last line runs
        // in both directions, so value always ends up as a new List. When reading with the key
        // absent, that new list holds the same items as before.
        T[] array = value == null ? null : value.ToArray();
        Serialize(key, ref array, factory);
        value = array == null ? null : new List<T>(array);
    }
}
