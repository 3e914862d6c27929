/*
 * Shows a background on this object's RawImage by decoding image bytes stored as a TextAsset under
 * Resources, either at Start when preAssign is set or through Initialize. Before a level loads it
 * clears the image to black and destroys the texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DynamicBackground : MonoBehaviour
{
	public string FolderPath = "Backgrounds/MainLevel/";
	public bool preAssign;

	[HideInInspector]
	[SerializeField]string texName;

	/// <summary>
	/// Only the starting size; LoadImage resizes the texture to the decoded image.
	/// </summary>
	int BGx = 2, BGy = 2;
	public TextureFormat texFormat = TextureFormat.RGB24;

	RawImage mainBG;
	Texture2D mainBGTex;

	void Awake()
	{
		mainBG = GetComponent<RawImage>();
	}

	void Start ()
	{
		if (preAssign)
		{
			Initialize(texName);
		}
	}

	void OnEnable()
	{
		LevelLoader.beforeLevelLoad += HandlebeforeLevelLoad;
	}

	void OnDisable()
	{
		LevelLoader.beforeLevelLoad -= HandlebeforeLevelLoad;
	}

	void HandlebeforeLevelLoad (string level)
	{
		mainBG.texture = null;
		mainBG.color = Color.black;
		// Destroying the texture releases it before the level changes.
		Destroy(mainBGTex);
	}

	public void Initialize (string imageName)
	{
		StartCoroutine(LoadTexture(imageName));
	}

	IEnumerator LoadTexture(string imageName)
	{		
		// If no asset exists at FolderPath plus the name, the image is left unchanged.
		TextAsset textData = Resources.Load<TextAsset>(FolderPath + imageName);
		yield return null;

		if (textData != null)
		{
			byte[] data = textData.bytes;
			yield return null;

			mainBGTex = new Texture2D(BGx, BGy, texFormat, false);
			mainBGTex.LoadImage(data);
			mainBG.texture = mainBGTex;
			// White leaves the texture untinted, undoing the black set before level load.
			mainBG.color = Color.white;
		}
	}
}
