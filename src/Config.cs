/*
 * Stores objects in PlayerPrefs as XML strings. Each entry's key is baseKey, an underscore, then
 * the caller's key. Save serializes with XmlSerializer into memory, trims the text and stores it.
 * Load deserializes the stored string with the given type and returns null when the key is absent.
 * A caller must pass Load the same Type it gave Save for that key.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

public class Config
{
  private string baseKey;

  public Config(string baseKey)
  {
    this.baseKey = baseKey;
  }

  private XmlSerializerNamespaces GetNamespaces()
  {
    XmlSerializerNamespaces xsn = new XmlSerializerNamespaces();
    xsn.Add("xs", "http://www.w3.org/2001/XMLSchema");
    xsn.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
    return xsn;
  }

  private string TargetNamespace()
  {
    return "http://www.w3.org/2001/XMLSchema";
  }

  public bool Exists(string key)
  {
    return PlayerPrefs.HasKey(baseKey + "_" + key);
  }

  public System.Object Load(Type type, string key)
  {
    System.Object obj = null;
    XmlSerializer serializer = new XmlSerializer(type, TargetNamespace());
    
    if (Exists(key))
    {
      string xmlStr = PlayerPrefs.GetString(baseKey + "_" + key);
      StringReader stringReader = new StringReader(xmlStr);
      XmlTextReader xmlReader = new XmlTextReader(stringReader);
      // With XmlResolver set to null, the reader does not resolve external references while
      // parsing the stored text.
      xmlReader.XmlResolver = null;
      obj = serializer.Deserialize(xmlReader);

      xmlReader.Close();
      stringReader.Close();
    }
    return obj;
  }

  public void Save(System.Object values, Type type, string key)
  {
    XmlSerializer serializer = new XmlSerializer(type, TargetNamespace());
    MemoryStream stream = new MemoryStream();
    XmlTextWriter xmlWriter = new XmlTextWriter(stream, Encoding.UTF8);
    xmlWriter.Namespaces = true;

    serializer.Serialize(xmlWriter, values, GetNamespaces());

    xmlWriter.Close();
    stream.Close();
    
    byte[] data = stream.GetBuffer();
    string xmlStr = Encoding.UTF8.GetString(data);
    // The UTF-8 writer puts a byte-order mark before the XML, and GetBuffer returns the whole
    // internal buffer, which can end in unused zero bytes. Cutting from the first '<' to the last
    // '>' keeps only the document.
    xmlStr = xmlStr.Substring(xmlStr.IndexOf('<'));
    xmlStr = xmlStr.Substring(0, (xmlStr.LastIndexOf('>') + 1));

    PlayerPrefs.SetString(baseKey + "_" + key, xmlStr);
  }
}
