using System;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>
/// XMLEncrypter encrypts and decrypts PlanetSystemDetails.xml in place, each skipping when
/// already done. It works on a copy of the file, never on the game's own data file.
/// </summary>
public class XmlEncrypterTests : HostTest
{
	readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));

	static string RootXml(string file)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(file);
		return doc.DocumentElement.InnerXml;
	}

	[Fact]
	public void TheDataFileRoundTripsAndEachWaySkipsWhenAlreadyDone()
	{
		string file = Path.Combine(dataDir, "Resources", "XMLFiles", "PlanetSystemDetails.xml");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources", "XMLFiles", "PlanetSystemDetails.xml"), file);
		try
		{
			Engine.Reset(SaveDir, dataDir);
			XMLEncrypter encrypter = new GameObject("Encrypter").AddComponent<XMLEncrypter>();
			string plain = RootXml(file);

			encrypter.DecryptXML();
			Assert.Equal(plain, RootXml(file));

			encrypter.EncryptXML();
			string encrypted = File.ReadAllText(file);
			Assert.DoesNotContain("PlanetarySystem", encrypted);
			encrypter.EncryptXML();
			Assert.Contains("Skipping encryption", Log.ToString());
			Assert.Equal(encrypted, File.ReadAllText(file));

			encrypter.DecryptXML();
			Assert.Equal(plain, RootXml(file));
		}
		finally
		{
			Directory.Delete(dataDir, true);
		}
	}
}
