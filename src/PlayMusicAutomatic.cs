using UnityEngine;

public class PlayMusicAutomatic : MonoBehaviour {
	
	public AudioSource audio;
	
	// Use this for initialization
	void Start () {
		// Music plays unless the musicOn setting is stored as something other than 1; a missing
		// setting counts as on.
		if (audio && PlayerPrefs.GetInt("musicOn", 1) == 1)
		{
			audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
