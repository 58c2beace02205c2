using Parse;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SFXPlayer : MonoBehaviour 
{
	public AudioSource m_AudioSource;
	public enum Fade{In,Out}
	public UISprite	MusicOnSprite;
	public UISprite	MusicOffSprite;
	public UISprite SoundOnSprite;
	public UISprite SoundOffSprite;
	
	public string sPlayingMusic = "MapMusic";	// Trying to play scrolling map music to battle music 

	public float fBattleMusicVolume = 0.0f;
	
	
	public bool bStartMusic = false;
	public bool bStartFrontEndMusic = false;
	
	public float fWinStingerVolume = 0.1f;
	
	/// <summary>
	/// Short name to Resources path; keys must be unique because Add throws on a duplicate key.
	/// </summary>
	public Dictionary<string, string> m_PreloadSoundList = new Dictionary<string, string>();
	public Dictionary<string, AudioClip> m_LoadedSounds = new Dictionary<string, AudioClip>();
	
	void Awake()
	{
		// Set up a list of sound files to preload
		m_PreloadSoundList.Add("MapMusic", "Sounds/Mischievous_Map_loop");
		// Resources paths may contain spaces; the path must match the asset name exactly or the
		// clip is silently left unloaded.
		m_PreloadSoundList.Add("BattleMusic", "Sounds/Scheming Weasel faster");
		m_PreloadSoundList.Add("Fail", "Sounds/Lose");
		m_PreloadSoundList.Add("Win", "Sounds/Win");
		m_PreloadSoundList.Add("Tap", "Sounds/Button_Clicked");
		m_PreloadSoundList.Add("NoSelect", "Sounds/Paper_Crumple");
		m_PreloadSoundList.Add("Firework", "Sounds/Firework_1");
		m_PreloadSoundList.Add("ReadySetSound", "Sounds/Ready_Set");
		m_PreloadSoundList.Add("GoSound", "Sounds/Go");
		m_PreloadSoundList.Add("Buzzer", "Sounds/error");
		
		
		m_PreloadSoundList.Add("Scribbling", "Sounds/Pencil_Scribble_Loop");
		
		m_PreloadSoundList.Add("Cheer_A", "Sounds/Cheer_A");
		m_PreloadSoundList.Add("Cheer_B", "Sounds/Cheer_B");
		m_PreloadSoundList.Add("Cheer_C", "Sounds/Cheer_C");
		
		m_PreloadSoundList.Add("CashRegister", "Sounds/Cash_Register");
		m_PreloadSoundList.Add("Popup", "Sounds/Popup_Screen");
		// Same clip as NoSelect under a second key; paths may repeat, only keys must differ.
		m_PreloadSoundList.Add("Exit", "Sounds/Paper_Crumple");
		m_PreloadSoundList.Add("Wizard", "Sounds/Tutorial_Wizard");
		
		m_PreloadSoundList.Add("ScoreCount", "Sounds/Score_Count_loop");
		
		m_PreloadSoundList.Add("StarFill_1", "Sounds/Star_Fill_1");
		m_PreloadSoundList.Add("StarFill_2", "Sounds/Star_Fill_2");
		m_PreloadSoundList.Add("StarFill_3", "Sounds/Star_Fill_3");
		
		m_PreloadSoundList.Add("Level_Unlock", "Sounds/Level_Unlock");
		
		m_PreloadSoundList.Add("Piano_1", "Sounds/Letter_Tiles_01");
		m_PreloadSoundList.Add("Piano_2", "Sounds/Letter_Tiles_02");
		m_PreloadSoundList.Add("Piano_3", "Sounds/Letter_Tiles_03");
		m_PreloadSoundList.Add("Piano_4", "Sounds/Letter_Tiles_04");
		m_PreloadSoundList.Add("Piano_5", "Sounds/Letter_Tiles_05");
		m_PreloadSoundList.Add("Piano_6", "Sounds/Letter_Tiles_06");
		m_PreloadSoundList.Add("Piano_7", "Sounds/Letter_Tiles_07");
		m_PreloadSoundList.Add("Piano_8", "Sounds/Letter_Tiles_08");
		
		m_PreloadSoundList.Add("Marker", "Sounds/Marker_Scribble");
		
		m_PreloadSoundList.Add("Explosion", "Sounds/Snare");
		m_PreloadSoundList.Add("Erase", "Sounds/Erase_with_Poof");
		
		
		// Powerup sounds
		m_PreloadSoundList.Add("Turn_Update", "Sounds/Turn_Update");
		m_PreloadSoundList.Add("Summon", "Sounds/Summon");
		m_PreloadSoundList.Add("Split", "Sounds/Split");
		m_PreloadSoundList.Add("Double_Damage", "Sounds/Double_Damage");
		m_PreloadSoundList.Add("Freeze", "Sounds/Freeze");
		m_PreloadSoundList.Add("Death", "Sounds/Spell_Grim_Reaper_Death");
		m_PreloadSoundList.Add("Heal", "Sounds/Heal");
		m_PreloadSoundList.Add("Drain", "Sounds/Drain");
		m_PreloadSoundList.Add("Roulette", "Sounds/Rolodex_Spell");
		
		m_PreloadSoundList.Add("ClockAlarm", "Sounds/139958_soundauthor_clock-windup-bell-antique");
		
		m_PreloadSoundList.Add("Poison", "Sounds/Poison");
		m_PreloadSoundList.Add("Confuse", "Sounds/Confuse");
		m_PreloadSoundList.Add("Ink", "Sounds/Ink");
		m_PreloadSoundList.Add("Haste", "Sounds/whistle");

	}

	// Use this for initialization
	void Start () 
	{
		// Stored but not used for playback; the methods below use this object's own AudioSource.
		m_AudioSource = FindObjectOfType(typeof(AudioSource)) as AudioSource;
		
		//PreloadSounds
		foreach(string sSound in m_PreloadSoundList.Keys)
		{
			AudioClip ac =  Resources.Load(m_PreloadSoundList[sSound], typeof(AudioClip)) as AudioClip;
			
		// Missing clips are skipped here, so later direct lookups like
		// m_LoadedSounds["BattleMusic"] throw if that asset failed to load.
		if (ac != null)
			m_LoadedSounds.Add(sSound, ac);
		}
		
		
		
		// Missing key defaults to 1, so sound is on until the player turns it off; only sprites
		// are updated here.
		if(PlayerPrefs.GetInt("soundOn",1)==0)	// Player prefs acts a bit like a dictionary, we are hunting for the true false value presence to fail the test back to off.
		{
			if(SoundOnSprite!=null)
				SoundOnSprite.enabled = false;
			if(SoundOffSprite!=null)
				SoundOffSprite.enabled = true;
			//Set sound off
		}
		if(PlayerPrefs.GetInt("musicOn",1)==0)	// Player prefs acts a bit like a dictionary, we are hunting for the true false value presence to fail the test back to off.
		{
			if(MusicOnSprite!=null)
				MusicOnSprite.enabled = false;
			if(MusicOffSprite!=null)
				MusicOffSprite.enabled = true;
		}
		
		
		StartMusic();
	}
	
	public void StartMusic()
	{
		// Battle music takes priority; front-end music plays only when bStartMusic is false.
		if (bStartMusic == true)
		{
			if(PlayerPrefs.GetInt("musicOn",1)==1)
			{
				GetComponent<AudioSource>().clip = m_LoadedSounds["BattleMusic"];
				GetComponent<AudioSource>().loop = true;
				GetComponent<AudioSource>().pitch = 1;
				GetComponent<AudioSource>().volume = 1f; // Full volume for battle music
				GetComponent<AudioSource>().Play();
				sPlayingMusic = "BattleMusic";
			}
			else
			{
				Debug.Log("Music is off!");
			}
		}
		else
		{
			
			if (bStartFrontEndMusic == true && PlayerPrefs.GetInt("musicOn",1)==1)
			{
				GetComponent<AudioSource>().clip = m_LoadedSounds["MapMusic"];
				GetComponent<AudioSource>().loop = true;
				GetComponent<AudioSource>().pitch = 1;
				GetComponent<AudioSource>().volume = 1f; // Full volume for map music
				GetComponent<AudioSource>().Play();
				sPlayingMusic = "MapMusic";
			}
			
		}
		
	}
	
	public void MusicToggle()
	{
		// Played before the toggle, so the tap is heard only if sound is on.
		PlayNamedSound("Tap",0.2f,false);
		
		if(PlayerPrefs.GetInt("musicOn",1)==1)
		{
			PlayerPrefs.SetInt("musicOn", 0);
			PlayerPrefs.Save();
			// Unlike Start, these sprites are not null-checked; the toggle needs all four
			// assigned.
			MusicOnSprite.enabled = false;
			MusicOffSprite.enabled = true;
			StopMusic();
			
		}
		else
		{
			PlayerPrefs.SetInt("musicOn", 1);
			PlayerPrefs.Save();
			MusicOnSprite.enabled = true;
			MusicOffSprite.enabled = false;
			StartMusic();
		}
		
		// Also writes the binary save, although the setting itself lives in PlayerPrefs.
		SaveSystem.SaveGame();
	}
	
	public void SoundToggle()
	{
		PlayNamedSound("Tap",0.2f,false);
		
		if(PlayerPrefs.GetInt("soundOn",1)==1)
		{
			PlayerPrefs.SetInt("soundOn", 0);
			PlayerPrefs.Save();
			SoundOnSprite.enabled = false;
			SoundOffSprite.enabled = true;
		}
		else
		{
			PlayerPrefs.SetInt("soundOn", 1);
			PlayerPrefs.Save();
			SoundOnSprite.enabled = true;
			SoundOffSprite.enabled = false;
		}
		
		SaveSystem.SaveGame();
	}
	
	// This is the meat of the sound clip playing process. It handles the actual part of playing them
	// on a temporary audio source placed at this object's position, with the given volume and looping.
	AudioSource PlaySoundClip(AudioClip clip, float fVolume, bool bLoop) {
		
		GameObject tempAudioSrc = new GameObject("TempAudio");
		tempAudioSrc.transform.position = transform.position;
		AudioSource src = tempAudioSrc.AddComponent(typeof(AudioSource)) as AudioSource;
		src.clip = clip;
		
		if(bLoop)
		{
			src.loop = true;
		}
		
		src.volume = fVolume;
		
		
		src.Play();
		
		if(!bLoop)
		{
			// Looping sources are never destroyed here; the caller owns the returned source and
			// must clean it up.
			Destroy(tempAudioSrc, clip.length);
		}
		
		return src;
	}
	
	// This function allows you to externally play a sound clip from the global sound clip library.
	public AudioSource PlayNamedSound(string soundName, float fVolume = 1f, bool bLoop = false) {
		
		
		if(PlayerPrefs.GetInt("soundOn",1) == 0)
		{
			// Redundant with the check below, which returns null when sound is off, so this volume
			// is never played.
			fVolume = 0.0f;	// Toggle sound setting
		}
		
		
		
		
		// Logs only and continues, so a null dictionary still throws on ContainsKey.
		if( m_LoadedSounds == null )
		{   
			Debug.Log("Sounds are not loaded!");
		}
		
		if( m_LoadedSounds.ContainsKey(soundName) ) {
			if(PlayerPrefs.GetInt("soundOn",1) ==1)	// Only play sound if sound is on
			{
				return PlaySoundClip(m_LoadedSounds[soundName], fVolume, bLoop);
			}
		} else {
			Debug.Log("Named sound not found: " + soundName + "!");
		}
		
		return null;
	}
	
	// This function allows you to preload a single sound into memory, stored under the clip's name.
	// The sound should be available after calling preload.
	public void RequestPreload(string soundPath)
	{
		AudioClip clip = Resources.Load<AudioClip>(soundPath);
		if(clip != null)
		{
			// Keyed by the clip's asset name, not the path, so it may not match the short names
			// from Awake.
			if(m_LoadedSounds.ContainsKey(clip.name))
			{
				return;
			}
			
			m_LoadedSounds.Add(clip.name, clip);
		}
	}
	
	public void StopMusic()
	{
		// Requires sPlayingMusic to be a loaded key, or the lookup throws.
		GetComponent<AudioSource>().clip = m_LoadedSounds[sPlayingMusic];
		GetComponent<AudioSource>().Stop ();
		
	}
	
	
	public void SpeedUpMusic(float fSpeed)
	{
		GetComponent<AudioSource>().clip = m_LoadedSounds["BattleMusic"];
		GetComponent<AudioSource>().pitch = fSpeed;
	}
	
	public void StartScoreCount()
	{
		if (PlayerPrefs.GetInt("soundOn", 1) == 1)
		{
			GetComponent<AudioSource>().clip = m_LoadedSounds["ScoreCount"];
			GetComponent<AudioSource>().Play();
			// Volume is set after Play, so the first frame may play at the previous volume.
			GetComponent<AudioSource>().volume =0.5f;
		}
	}
	
	public void StopSound(string StopSoundName)
	{
		GetComponent<AudioSource>().clip = m_LoadedSounds[StopSoundName];
		GetComponent<AudioSource>().Stop ();
		
	}
	
	// Here we take control of the audio source on this object fade the named sound in or out as appropriate.
	public void StartFade(string soundName, Fade fadeType, float fadeTime, float fadeVolume)
	{
		StartCoroutine(FadeAudio(soundName, fadeType, fadeTime, fadeVolume));
	}
	
	IEnumerator FadeAudio(string soundName, Fade fadeType, float fadeTime, float fadeVolume)
	{
		GetComponent<AudioSource>().clip = m_LoadedSounds[soundName];
		float start = fadeType == (Fade.In) ? 0 : fadeVolume;
		float end = fadeType == (Fade.In) ? fadeVolume : 0;
		float i = 0.0f;
		// Progress per second; fadeTime must be above zero or step becomes infinite.
		float step = 1.0f/fadeTime;
		
		if(fadeType == Fade.In)
		{
			GetComponent<AudioSource>().Play();
		}
		while (i <= 1.0f) {
			i += step * Time.deltaTime;
			GetComponent<AudioSource>().volume = Mathf.Lerp(start, end, i);
			// One step a frame; the Lerp parameter is clamped to 1 at the end.
			yield return null;
		}
		if(fadeType == Fade.Out)
			GetComponent<AudioSource>().Stop ();
	}
}
