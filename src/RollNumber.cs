/*
 * Counts a TextMesh number from begin to end over timeRoll seconds, or, when hightScore or
 * highWave is set, shows a stored PlayerPrefs value and blinks the children. Roll sets up a count
 * and Update advances it each frame until it finishes; UpdateHighScore and UpdateHighWave reset
 * the blink count before calling Fade.
 */
using UnityEngine;

public class RollNumber : MonoBehaviour {
	public int begin;
	public int end;
	float current;
	float speed;
	public bool hightScore;
	public bool highWave;
	int fadeCout = 5;
	public TextMesh mesh;
	float sec;
	float timeRoll=1f;
	bool rollDone;
	void Start () {
	
	}

	void OnEnable () {
		// Speed here is end minus begin per second, a one-second roll, unlike Roll, which divides
		// by its time.
		speed = end - begin;
		current = begin;
		if (hightScore) {
			rollDone = true;
			mesh.text = PlayerPrefs.GetInt (EncryptManager.decode("KwYKRjALBhEO") + GameManager.levelScene,0) + string.Empty;
		}
		if (highWave) {
			rollDone = true;
			mesh.text = PlayerPrefs.GetInt (EncryptManager.decode("KwYKRjQJHwY="),1) + string.Empty;
		}
	}

	public void SetRoll(){
		rollDone = false;
		begin = 0;
		current = begin;
	}
	void Update () {
		// Update stops once the roll is done.
		if (rollDone) {
			return;
		}
		sec += Time.deltaTime;
		if ((int)current != end) {
			current += Time.deltaTime * speed;
			// Stops on timeout or when current reaches zero or below; e.g. Roll(0, 100, 2) moves
			// 50 per second and snaps to 100 after two seconds.
			if (sec >= timeRoll || current <= 0) {
				current = end;
				begin = end;
				rollDone = true;
			}
			mesh.text = (int)current + string.Empty;

		}
	}

	public void Roll(int start,int finish,float time=1f){
		sec = 0;
		rollDone = false;
		begin = start;
		end = finish;
		speed = (end - begin) / time;
		current = begin;
		timeRoll = time;
	}

	public void UpdateHighScore(){
		fadeCout = 5;
		mesh.text = PlayerPrefs.GetInt (EncryptManager.decode("KwYKRjALBhEO") + GameManager.levelScene,0) + string.Empty;
		Fade ();
	}

	public void UpdateHighWave(){
		fadeCout = 5;
		mesh.text = PlayerPrefs.GetInt (EncryptManager.decode("KwYKRjQJHwY="),1) + string.Empty;
		Fade ();
	}
	void Fade(){
		for (int a = 0; a < transform.childCount; a++) {
			transform.GetChild (a).gameObject.SetActive (false);
		}
		Invoke (EncryptManager.decode("JQ4JS1E="), 0.15f);
	}
	void Fade2(){
		// Each pass re-shows the children and plans another blink; after five passes it stops. Each
		// update starts the count again.
		fadeCout--;
		for (int a = 0; a < transform.childCount; a++) {
			transform.GetChild (a).gameObject.SetActive (true);
		}
		if (fadeCout == 0)
			return;
		Invoke (EncryptManager.decode("JQ4JSw=="), 0.15f);
	}
}
