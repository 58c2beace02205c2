using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts by key, read from a text file under Resources with one "Key=Text" per line.
/// </summary>
public class TextDatabase : MonoBehaviour
{
	public string szTextFile = "TextDatabase";

	Dictionary<string, string> m_Texts;

	/// <summary>
	/// An unknown key gives an empty string.
	/// </summary>
	public string GetText(string szKey)
	{
		if (m_Texts == null)
			vLoadTexts();

		string szText;
		if (m_Texts.TryGetValue(szKey, out szText))
			return szText;

		Debug.Log("TextDatabase: no text for " + szKey);
		return string.Empty;
	}

	void vLoadTexts()
	{
		m_Texts = new Dictionary<string, string>();
		TextAsset asset = Resources.Load(szTextFile, typeof(TextAsset)) as TextAsset;
		if (asset == null)
		{
			Debug.Log("TextDatabase: text file not found: " + szTextFile);
			return;
		}

		foreach (string szLine in asset.text.Split('\n'))
		{
			int iEquals = szLine.IndexOf('=');
			if (iEquals > 0)
				m_Texts[szLine.Substring(0, iEquals).Trim()] = szLine.Substring(iEquals + 1).Trim();
		}
	}
}
