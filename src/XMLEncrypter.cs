using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.IO;

/// <summary>
/// Encrypts or decrypts, in place, everything inside the root of PlanetSystemDetails.xml.
/// Application.dataPath maps to the Assets folder only in the editor.
/// </summary>
public class XMLEncrypter : MonoBehaviour
{
    private static string xmlFilePath;

    void Awake()
    {
        xmlFilePath = Application.dataPath + "/Resources/XMLFiles/PlanetSystemDetails.xml";
    }

    public void EncryptXML()
    {
        // The path is set in Awake; before that, both methods do nothing.
        if (xmlFilePath != null)
        {
            //Load xml file
            XmlDocument doc = new XmlDocument();
            // A null resolver stops external DTDs and entities from being fetched during load.
            doc.XmlResolver = null;
            Debug.Log(xmlFilePath);
            doc.Load(xmlFilePath);
            XmlElement rootElem = doc.DocumentElement;
            Debug.Log(rootElem.Name);
            Debug.Log(rootElem.ChildNodes.Count);
            //check if file is already encrypted
            if (doc.DocumentElement.ChildNodes.Count <= 1)
            {
                //File is already encrypted so don't encrypt
                Debug.Log("Skipping encryption");
                return;
            }

            //Get inner text of Planet_Systems element which contains all xml
            //data
            var inner = doc.DocumentElement.InnerXml;
            //encrypt the xml data
            var encrypted = Encrypt(inner);

            Debug.Log("Encrypted!");
            //delete all xml data
            doc.DocumentElement.RemoveAll();
            //add the encrypted text to the Planet_Systems element
            doc.DocumentElement.InnerXml = encrypted;
            //save using filepath
            doc.Save(xmlFilePath);
        }
    }

    public void DecryptXML()
    {
        if (xmlFilePath != null)
        {
            //Load xml file
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlFilePath);

            //check if file is already decrypted
            if (doc.DocumentElement.ChildNodes.Count > 1)
            {
                //File is already decrypted so don't decrypt
                return;
            }

            //decrypt contents into temporary string var
            var decrypt = Decrypt(doc.DocumentElement.InnerText);
            //set inner xml of Planet_Systems element which, currently contains
            //encrytped text, to decrypted info
            doc.DocumentElement.InnerXml = decrypt;
            //save using filepath
            doc.Save(xmlFilePath);
        }
    }

    //Reference Key
    private static string key = "KEY_PLACEHOLDER_32_BYTES_LONG___";

    //Encrypt xml file methods 
    public static string Encrypt(string toEncrypt)
    {
        // The UTF-8 key must be 16, 24 or 32 bytes long, or setting Key throws.
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);

        byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        // ECB takes no IV, so none is stored. Decrypt must use the same key, mode and padding.
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateEncryptor();
        // PKCS7 pads to whole 16-byte blocks: 20 bytes of XML becomes 32 bytes, which is 44 Base64
        // characters.
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    public static string Decrypt(string toDecrypt)
    {
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);

        // Throws on malformed Base64, and a wrong key fails when the padding is removed.
        byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateDecryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);

        return UTF8Encoding.UTF8.GetString(resultArray);
    }
}
