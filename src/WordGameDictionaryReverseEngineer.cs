using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 
/// 
/// How the dictionary works.
/// 
/// 1. We store a complete list of all words in a list.
/// 2. We go trough the list and caluclate a hash from the word.
/// 3. Then we make a new entry for all words with the same hash(that is words with the same hash value is stored in the same entry).
/// 4. We sort the new list based on the hash value.
/// 
/// How to look up a word:
/// 
/// 1. We calculate a hash based from that word.
/// 2. We then do a binary search.
/// 3. If we find an entry that has the same hash as our new hash we check each word in that entry. If there is a word in the entry that is identical then we have found a match.
/// 
/// </summary>

public class WordGameDictionaryReverseEngineer : MonoBehaviour
{
	/// <summary>
	/// Same hash-only ordering as the game's comparer.
	/// </summary>
	private static WordEntryComparer m_WordEntryCompare = new WordEntryComparer();
	
	/// <summary>
	/// Contains all the words in the dictionary
	/// </summary>
	public List<WordGameDictionary.CWordEntry> m_allWords = new List<WordGameDictionary.CWordEntry>();

	public TextAsset DictionaryFile;

	
	public void Start()
	{
		vLoad();
		Debug.Log("Done loading.");
		if (DictionaryFile == null)
		{
			return;
		}
		// Writes a plain text copy of the loaded words next to the assets, named after the
		// dictionary asset.
		Save(DictionaryFile.name + ".txt");
		Debug.Log("Done saving.");
	}
	/// <summary>
	/// Load the dictionary.
	/// </summary>
	public void vLoad()
	{
		// Load the text asset and make it into a memory stream.
		TextAsset entryFile = DictionaryFile;
		
		if (entryFile == null)
		{
			Debug.Log("Failed to load resource file ");
			return;
		}
		
		MemoryStream memory = new MemoryStream(entryFile.bytes);
		BinaryReader reader = new BinaryReader(memory);
		
		m_allWords.Clear();

		int version = reader.ReadInt32();

		// Only the entry block is read; a leftover word list after it is not loaded.
		if (version >= lastCompatibleVersion)
		{
			int readWordCount = reader.ReadInt32();
			
			for (int i = 0; i < readWordCount; ++i)
			{
				WordGameDictionary.CWordEntry entry = new WordGameDictionary.CWordEntry();
				entry.m_hash = reader.ReadUInt32();
				// A single byte holds the count, as in the maker's file.
				int wordCount = (int)reader.ReadByte();
				
				for (int a = 0; a < wordCount; ++a)
				{
					entry.m_szWordList.Add(reader.ReadString());
				}
				
				m_allWords.Add(entry);
			}
		}

		reader.Close();
		memory.Close();
	}
	
	public bool bCheckWord(string checkWord)
	{
		WordGameDictionary.CWordEntry newEntry = new WordGameDictionary.CWordEntry();
		newEntry.vSetBaseWord(checkWord);
		
		int foundIndex = m_allWords.BinarySearch(newEntry, m_WordEntryCompare);
		
		// Index 0 is treated as not found, as in the game's lookup.
		if (foundIndex > 0)
		{
			List<string> szCheckList = m_allWords[foundIndex].m_szWordList;
			
			foreach (string szCompare in szCheckList)
			{
				if (string.Compare(szCompare, checkWord, true) == 0)
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	public bool bCheckWord_Slow(string checkWord)
	{
		foreach (WordGameDictionary.CWordEntry entry in m_allWords)
		{
			List<string> szCheckList = entry.m_szWordList;

			foreach (string szCompare in szCheckList)
			{
				if (string.Compare(szCompare, checkWord, true) == 0)
				{
					return true;
				}
			}
		}
		
		return false;
	}

	public const int lastCompatibleVersion = WordGameDictionary.minCompatibleVersion;
	public const int kVersion = WordGameDictionary.kVersion;

	/// <summary>
	/// Length bounds are inclusive; disallowed letters are matched case sensitively.
	/// </summary>
	public List<string> GetWordList(int nMinLength, int nMaxLength, string disallowedLetters = "")
	{
		List<string> wordReturn = new List<string>();
		foreach (WordGameDictionary.CWordEntry entry in m_allWords)
		{
			List<string> words = entry.m_szWordList;
			foreach (string word in words)
			{
				if (word.Length >= nMinLength && word.Length <= nMaxLength)
				{
					bool bValid = true;
					foreach (char c in word)
					{
						if (disallowedLetters.IndexOf(c) >= 0)
						{
							bValid = false;
							break;
						}
					}
					if (bValid)
					{
						wordReturn.Add(word);
					}
				}
			}
		}
		
		return wordReturn;
	}

	private void Save(string setFileName)
	{
		string path = Application.dataPath + "/" + setFileName;
		List<string> actualList = new List<string>();
		foreach (WordGameDictionary.CWordEntry entry in m_allWords)
		{
			foreach (string szWord in entry.m_szWordList)
			{
				actualList.Add(szWord);
			}
		}
		// Sorting merges the words from all hash entries into one ordered list.
		actualList.Sort();
		StreamWriter file = File.CreateText(path);
		foreach (string szWord in actualList)
		{
			// Each word is followed by a comma, so the file ends with one; the maker's split drops
			// the empty part.
			file.Write (szWord + ",");
		}
		file.Close ();
	}
	
	private class WordEntryComparer : IComparer<WordGameDictionary.CWordEntry>
	{
		public int Compare(WordGameDictionary.CWordEntry a, WordGameDictionary.CWordEntry b)
		{
			UInt32 hashA = a.m_hash;
			UInt32 hashB = b.m_hash;
			
			return hashA.CompareTo(hashB);
		}
	}
}
