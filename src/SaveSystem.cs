/*
 * Saves and loads the game as one binary file under the persistent data path: an int version
 * followed by whatever PersistentData writes. SaveGame builds the whole file in memory and then
 * writes it out. LoadGame reads the version first and hands the rest to PersistentData.Load.
 */
using UnityEngine;
using System.IO;


public class CSaveFileHeader {
	public const int m_nVersion = 16;
	
}

public static class SaveSystem {
	public const int m_nMinimumCompatibleVersion = 8;
	
	public static string getSaveFilePath() {
		string sPath = Application.persistentDataPath;
		string sFullFilePath = sPath + "/WordGameSave.sav";
		return sFullFilePath;
	}
	
	
	
	public static bool bHasSaveFile() {
		return File.Exists(getSaveFilePath());
	}
	
	public static void SaveGame() {
		string sFullFilePath = getSaveFilePath();
		
		
		//	 Create my save buffer ;)
		System.IO.MemoryStream rVec = new System.IO.MemoryStream();
		// This is a binary writer, it is like <<
		System.IO.BinaryWriter rBiWriter = new System.IO.BinaryWriter(rVec);
		
		// The version must come first, because LoadGame reads it before anything else.
		rBiWriter.Write(CSaveFileHeader.m_nVersion);
		PersistentData.Save(rBiWriter);
		
		rVec.Seek(0, SeekOrigin.Begin);
		// FileMode.Create truncates any existing file, so each save fully replaces the last.
		FileStream file = new FileStream(sFullFilePath, FileMode.Create);
		rVec.WriteTo(file);
		file.Close();
		
		rBiWriter.Close();
		rVec.Close();
		
	}
	
	public static void LoadGame() {
		Debug.Log("Loading Game");
		string sFullFilePath = getSaveFilePath();
		
		if (File.Exists(sFullFilePath)) {
			FileStream file = new FileStream(sFullFilePath, FileMode.Open);
			BinaryReader rReader = new BinaryReader(file);
			try {
				int nFileVersion = rReader.ReadInt32();
				
				// Files below version 8 are only logged and never loaded. Any file at version 8 or
				// above, including ones newer than 16, goes to PersistentData.Load.
				if (nFileVersion >= m_nMinimumCompatibleVersion) {
					
					PersistentData.Load(rReader, nFileVersion);
					Debug.Log("Game loaded properly.");
				} else {
					Debug.Log("Game version is too old to load!");
					
				}
			} finally {
				rReader.Close();
				file.Close();
			}
		} else {
			Debug.Log("vLoadGame:: Unable to open file: " + sFullFilePath);
			
		}
	}
}
