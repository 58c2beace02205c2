using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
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

public class WordGameDictionaryMaker : MonoBehaviour
{
	public TextAsset wordList;
	
	/// <summary>
	/// Written under Assets/Resources so Resources.Load can find it later by name.
	/// </summary>
	public string outputFileName = "NewAIDictionary.bytes";
	
	public IEnumerator Start()
	{
		// Nothing is built when no word list is assigned.
		if (wordList != null)
		{
			LoadWordList();
			if (finalWordList != null)
			{
				Debug.Log("Processing hash lists...");
				ProcessWords();
				Debug.Log("Finished processing hash lists.");
				Debug.Log("Verifying words.");
				Verify();
				Debug.Log("Verification complete.");
				Debug.Log("Saving to file..");
				Save(outputFileName);
				Debug.Log("Finished writing to file..");
			}
			else
			{
				Debug.LogError("Dictionary Maker could not load CSV words!");
			}
		}

		// The whole build runs in one frame; the coroutine ends at once.
		yield break;
	}

	private List<string> finalWordList = new List<string>();
	private List<string> missingWordList = new List<string>();

	private List<WordGameDictionary.CWordEntry> m_WordExportDB = new List<WordGameDictionary.CWordEntry>();
	
	private void Save(string setFileName)
	{
		// Application.dataPath points into the project only in the editor.
		string path = Application.dataPath + "/Resources/" + setFileName;
		MemoryStream memory = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(memory);
		
		writer.Write(WordGameDictionary.kVersion);
		writer.Write(m_WordExportDB.Count);

		foreach (WordGameDictionary.CWordEntry entry in m_WordExportDB)
		{
			writer.Write(entry.m_hash);
			
			// The count is cut to a byte; the loader reads the same single byte back.
			writer.Write((byte )entry.m_szWordList.Count);
			foreach(string szWord in entry.m_szWordList)
			{
				writer.Write(szWord);
			}
		}

		// The leftover list is written last, after the entries, as the loader expects for kVersion
		// files.
		writer.Write(missingWordList.Count);
		foreach (string szWord in missingWordList)
		{
			writer.Write(szWord);
		}
		
		// The whole buffer is built in memory first and then written to the file in one go.
		memory.Seek(0, SeekOrigin.Begin);
		FileStream file = new FileStream(path, FileMode.Create);
		memory.WriteTo(file);
		
		file.Close();
		memory.Close();
		writer.Close();
	}

	private void Verify()
	{
		// Every kept word is looked up the same way the game does, to find the ones the hash
		// search misses.
		missingWordList.Clear ();
		foreach (string word in finalWordList)
		{
			WordGameDictionary.CWordEntry newEntry = new WordGameDictionary.CWordEntry();
			newEntry.vSetBaseWord(word);
			int foundIndex = m_WordExportDB.BinarySearch(newEntry, m_WordEntryCompare);
			// Index 0 counts as missing here too, matching bCheckWord, as does an entry of the same
			// hash that lacks the word.
			if (foundIndex <= 0 || !m_WordExportDB[foundIndex].m_szWordList.Contains(word.ToUpper()))
			{
				Debug.LogError("Missing word in Binary Search: " + word);
				missingWordList.Add(word.ToUpper());
			}
		}
		Debug.Log("Verification shows " + missingWordList.Count + " words were missing.");
	}

	public void LoadWordList()
	{
		Debug.Log("Loading words list.");
		// store raw data
		rawWordList = wordList.text.Split(", \r\n".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
		
		// build list of words ideal for the game
		finalWordList.Clear();
		foreach (string word in rawWordList)
		{
			// Only words from 3 to 8 characters are kept.
			if (word.Length >= 3 && word.Length <= 8)
			{
				finalWordList.Add(word);
			}
		}
		
		Debug.Log("Loaded " + rawWordList.Length + " words, of which " + finalWordList.Count + " were selected.");
	}

	private string[] rawWordList;
	
	private void ProcessWords()
	{
		foreach (string word in finalWordList)
		{
			// Words go in upper case; the loader's lookup also upper-cases before hashing.
			AddWord(word.ToUpper());
		}

		// Entries are appended unsorted while adding, so the list is sorted only once, after all
		// words.
		SortWords();
	}
	
	public void SortWords()
	{
		m_WordExportDB.Sort(m_WordEntryCompare);
	}

	public void AddWord(string word)
	{
		WordGameDictionary.CWordEntry newEntry = new WordGameDictionary.CWordEntry();
		newEntry.vSetBaseWord(word);
		
		// This search runs on the list before it is sorted, so a word can start a new entry even
		// when its hash is already present.
		int foundIndex = m_WordExportDB.BinarySearch(newEntry, m_WordEntryCompare);
		
		if (foundIndex > 0)
		{
			// Words with equal hashes share one entry.
			m_WordExportDB[foundIndex].m_szWordList.Add(word);
		}
		else
		{
			m_WordExportDB.Add(newEntry);
		}
	}

	private static WordGameDictionary.WordEntryComparer m_WordEntryCompare = new WordGameDictionary.WordEntryComparer();

	public const int kVersion = WordGameDictionary.kVersion;
}
