// Stand-in for the XMLParser plug-in: parses a document with System.Xml and gives one Hashtable per element,
// holding that element's attributes (name -> string value), in document order.
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class XMLParser
{
	public Hashtable[] ParseString(string xml)
	{
		XmlDocument document = new XmlDocument();
		try
		{
			document.LoadXml(xml);
		}
		catch (XmlException e)
		{
			Debug.Log("XMLParser: " + e.Message);
			return new Hashtable[0];
		}
		List<Hashtable> elements = new List<Hashtable>();
		foreach (XmlElement element in document.GetElementsByTagName("*"))
		{
			Hashtable attributes = new Hashtable();
			foreach (XmlAttribute attribute in element.Attributes)
				attributes[attribute.Name] = attribute.Value;
			elements.Add(attributes);
		}
		return elements.ToArray();
	}
}
