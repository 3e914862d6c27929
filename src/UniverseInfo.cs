using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Info texts for the info panels (credits, planetary systems, planets), read from
/// XMLFiles/UniverseInfo.xml. Each entry holds the keys "Heading" and "Info".
/// </summary>
public class UniverseInfo : Singleton<UniverseInfo>
{
	Dictionary<string, Dictionary<string, string>> infoByID = new Dictionary<string, Dictionary<string, string>>();

	void Awake()
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load<TextAsset>("XMLFiles/UniverseInfo").text);

		foreach (XmlElement infoElem in doc.DocumentElement.GetElementsByTagName("Info"))
		{
			Dictionary<string, string> info = new Dictionary<string, string>();
			info.Add("Heading", infoElem.GetAttribute("Heading"));
			info.Add("Info", infoElem.InnerText);
			infoByID.Add(infoElem.GetAttribute("ID"), info);
		}
	}

	/// <summary>
	/// The entry for the ID, or null when there is none.
	/// </summary>
	public Dictionary<string, string> GetInfo(string id)
	{
		Dictionary<string, string> info;
		infoByID.TryGetValue(id, out info);
		return info;
	}
}
