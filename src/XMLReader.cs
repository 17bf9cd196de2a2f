using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads data of type T from an XML text asset in Resources.
/// </summary>
public static class XMLReader<T> where T : class
{
    /// <summary>
    /// The data in Resources/path, or null when there is no such file.
    /// </summary>
    public static T ImportXMLDataInPlayingMode(string path)
    {
        TextAsset text = Resources.Load<TextAsset>(path);
        if (text == null)
            return null;
        using (StringReader reader = new StringReader(text.text))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
