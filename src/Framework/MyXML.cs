using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads and writes the XML models (tables, asset lists, saved settings) through XmlSerializer.
/// A text that does not parse gives null (default) and an error in the log.
/// </summary>
public class MyXML
{
    public static T LoadXml<T>(TextAsset asset)
    {
        if (asset == null)
        {
            return default(T);
        }
        try
        {
            using (MemoryStream stream = new MemoryStream(asset.bytes))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
        catch (Exception e)
        {
            Helper.LogError("LoadXml " + typeof(T).Name + ": " + e.Message);
            return default(T);
        }
    }

    public static T LoadData<T>(string xml)
    {
        try
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
        catch (Exception e)
        {
            Helper.LogError("LoadData " + typeof(T).Name + ": " + e.Message);
            return default(T);
        }
    }

    public static string GetData<T>(T t)
    {
        using (StringWriter writer = new StringWriter())
        {
            new XmlSerializer(typeof(T)).Serialize(writer, t);
            return writer.ToString();
        }
    }
}
