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

public class WordGameDictionary
{
	/// <summary>
	/// One comparer is shared by every lookup; it orders entries by hash only.
	/// </summary>
	private static WordEntryComparer m_WordEntryCompare = new WordEntryComparer();
	
	/// <summary>
	/// Contains all the words in the dictionary
	/// </summary>
	public List<CWordEntry> m_allWords = new List<CWordEntry>();

	/// <summary>
	/// Contains words that are in the Dictionary.
	/// but isn't present in the WordEntry's
	/// </summary>
	public List<string> m_szMissingWordList = new List<string>();

	/// <summary>
	/// Load the dictionary.
	/// </summary>
	public void vLoad(string setfileName)
	{
		// Load the text asset and make it into a memory stream.
		TextAsset entryFile = Resources.Load(setfileName) as TextAsset;
		
		if (entryFile == null)
		{
			Debug.Log("Failed to load resource file ");
			return;
		}
		
		// The stream layout is a version int, an entry count, then per entry a uint hash, a byte
		// word count and the strings, then from kVersion on a count of leftover words.
		MemoryStream memory = new MemoryStream(entryFile.bytes);
		BinaryReader reader = new BinaryReader(memory);
		
		m_allWords.Clear();
		m_szMissingWordList.Clear();

		int version = reader.ReadInt32();

		// Files older than minCompatibleVersion are left unread, so the lists stay empty.
		if (version >= minCompatibleVersion)
		{
			int readWordCount = reader.ReadInt32();

			for (int i = 0; i < readWordCount; ++i)
			{
				CWordEntry entry = new CWordEntry();
				entry.m_hash = reader.ReadUInt32();
				// A single byte holds the count, so an entry carries at most 255 words.
				int wordCount = (int)reader.ReadByte();
				
				for (int a = 0; a < wordCount; ++a)
				{
					entry.m_szWordList.Add(reader.ReadString());
				}
				
				m_allWords.Add(entry);
			}

			// Files from 1100 up to below 1200 carry no leftover list, which is then left empty.
			if (version >= kVersion)
			{
				int nMissingWordCount = reader.ReadInt32();
				for (int i = 0; i < nMissingWordCount; i++)
				{
					m_szMissingWordList.Add(reader.ReadString());
				}
			}
		}
		
		reader.Close();
		memory.Close();
	}
	
	public bool bCheckWord(string checkWord)
	{
		// The probe entry holds the upper-cased word and its hash, matching how the maker stored
		// words.
		CWordEntry newEntry = new CWordEntry();
		newEntry.vSetBaseWord(checkWord);
		
		int foundIndex = m_allWords.BinarySearch(newEntry, m_WordEntryCompare);
		
		// Index 0 is treated as not found, so the entry in the first sorted slot is reached only
		// through the leftover list.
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

		// Words the maker could not find again by binary search were saved here, so they are
		// checked one by one.
		foreach (string szCompare in m_szMissingWordList)
		{
			if (string.Compare(szCompare, checkWord, true) == 0)
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Walks every entry in order; it ignores hashes and the leftover list.
	/// </summary>
	public bool bCheckWord_Slow(string checkWord)
	{
		foreach (CWordEntry entry in m_allWords)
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

	/// <summary>
	/// Returns words with a length from nMinLength to nMaxLength inclusive that contain none of the
	/// letters in disallowedLetters; the check is case sensitive and stored words are upper case.
	/// </summary>
	public List<string> GetWordList(int nMinLength, int nMaxLength, string disallowedLetters = "")
	{
		List<string> wordReturn = new List<string>();
		foreach (CWordEntry entry in m_allWords)
		{
			List<string> words = entry.m_szWordList;
			foreach (string word in words)
			{
				if (word.Length >= nMinLength && word.Length <= nMaxLength)
				{
					bool bValid = true;
					foreach(char c in word)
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
	
	public class CWordEntry
	{
		/// <summary>
		/// 
		/// The hash value for the base in the entry.
		/// 
		/// </summary>
		public UInt32 m_hash;

		/// <summary>
		/// 
		/// List of words that all have this value.
		/// 
		/// </summary>
		public List<string> m_szWordList = new List<string>();

		/// <summary>
		/// Multiplies by the prime, xors in each UTF-16 char, then adds one; all arithmetic wraps
		/// at 32 bits.
		/// </summary>
		public static UInt32 HashString(string szString)
		{
			const UInt32 offset_basis = 2166136261;
			const UInt32 md_prime = 16777619;
			UInt32 hash = offset_basis;

			int length = szString.Length;
			for (int i = 0; i < length; i++)
			{
				UInt32 c = szString[i];
				hash = ((hash * md_prime) ^ c) + 1;
			}
	
			return hash;
		}

		public void vSetBaseWord(string szWordBase)
		{
			// Upper-casing first makes the hash the same for any letter case.
			szWordBase = szWordBase.ToUpper();

			m_szWordList.Add(szWordBase);

			// The hash is set only on the first call, so later words added this way keep the first
			// word's hash.
			if (m_hash == 0)
			{
				m_hash = HashString(szWordBase);
			}
		}
	}
	
	public class WordEntryComparer : IComparer<CWordEntry>
	{
		public int Compare(CWordEntry a, CWordEntry b)
		{
			UInt32 hashA = a.m_hash;
			UInt32 hashB = b.m_hash;

			return hashA.CompareTo(hashB);
		}
	}

	public const int kVersion = 1200;
	public const int minCompatibleVersion = 1100;
}
