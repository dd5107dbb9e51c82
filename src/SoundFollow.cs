/*
 * Plays the attached AudioSource according to two PlayerPrefs flags, where a stored 0, the
 * default, means on. Start caches them in the static isMusic and isSound, and may pick a random
 * clip and play it. With musicNotSound set, Update re-reads the music flag each frame, and
 * musicPlaying and musicPaused stop Play or Pause from repeating every frame.
 */
using UnityEngine;

public class SoundFollow : MonoBehaviour {
	public static bool isMusic;
	public static bool isSound;
	bool musicPlaying;
	bool musicPaused;
	public bool musicNotSound;
	public bool playOnAwake;
	public bool randomMusic;
	public AudioClip[] clips;
	void Start () {
		if (PlayerPrefs.GetInt (EncryptManager.decode("LhoeRwA="), 0) == 0)
			isMusic = true;
		else {
			isMusic = false;
		}
		if (PlayerPrefs.GetInt (EncryptManager.decode("MAAYQAc="), 0) == 0)
			isSound = true;
		else {
			isSound = false;
		}
		if (randomMusic)
			GetComponent<AudioSource> ().clip = clips [Random.Range (0, clips.Length)];
		if (playOnAwake)
			PlaySound ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!musicNotSound) {
			return;
		}
		if (PlayerPrefs.GetInt (EncryptManager.decode("LhoeRwA="), 0) == 0)
			PlayMusic ();
		else
			PauseMusic ();
	}

	void PlayMusic(){
		if(!musicPlaying)
			GetComponent<AudioSource>().Play ();
		musicPlaying = true;
		musicPaused = false;
	}
	void PauseMusic(){
		if(!musicPaused)
		GetComponent<AudioSource>().Pause ();
		musicPaused = true;
		musicPlaying = false;
	}
	public void PlaySound(){
		// Reads the stored flag directly, not the cached isSound.
		if((PlayerPrefs.GetInt (EncryptManager.decode("MAAYQAc="), 0)==0))
		GetComponent<AudioSource>().Play ();

	}
	public void StopSound(){
		GetComponent<AudioSource>().Stop ();
	}
}
