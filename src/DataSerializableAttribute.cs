using System;

/// <summary>
/// Marks a field that its class's Serialize method stores.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class DataSerializableAttribute : Attribute
{
}
