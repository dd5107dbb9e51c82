/*
 * Tracks the local player's lives and, in multiplayer, a seconds counter for the current wave.
 * Losing lives hides the three icons as the count falls below 3, 2 and 1; reaching zero sets isDie
 * and either ends a single-player game or, in multiplayer, hands the current wave and time to
 * GameManager for a win/lose check. The counter ticks only in multiplayer, is reset by UpdateTime
 * when LevelManager builds a wave, and each change is sent to the peer.
 */
using UnityEngine;

public class LifeManager : Singleton<LifeManager> {
	public GameObject life1, life2, life3;
	public int life;
	public bool multi;
	public TextMesh txtTime;
	public int timeInWave;
	private float sec;
	public bool isDie;
	private bool checkconnect;
	private float timeCheckconnect;

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Sets life from outside without sending it or changing game state; icons are only ever
	/// hidden, so a higher value does not bring them back.
	/// </summary>
	public void UpdateLife(int life) {
		this.life = life;
		if (life < 3) {
			life3.SetActive (false);
		}

		if (life < 2) {
			life2.SetActive (false);
		}

		if (life < 1) {
			isDie = true;
			life1.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The per-second tick stops once this player is dead or the match result is known.
		if (!multi || isDie || GameManager.state == GameManager.State.WinMulti || GameManager.state == GameManager.State.LoseMulti) {
			return;
		}

		sec += Time.deltaTime;

		if (sec >= 1f) {
			sec = 0f;
			TimeUp ();
		}
	}

	public void UpdateTime() {
		timeInWave = 0;
		if (txtTime == null) {
			return;
		}

		// A reset counter always shows as "000".
		txtTime.text = "00" + timeInWave;

		SingletonPhoton<MultiPlayerController>.Instance.SendTimeInWave (timeInWave);
	}

	private void TimeUp() {
		// Counting waits until the peer has finished loading, so both sides start timing together.
		if (!SingletonPhoton<MultiPlayerController>.Instance.peerLoadDone || isDie) {
			return;
		}

		timeInWave++;
		if (txtTime == null) {
			return;
		}

		// Pads to three digits: 7 shows "007", 42 shows "042", 123 shows "123".
		if (timeInWave < 10) {
			txtTime.text = "00" + timeInWave;
		} else if (timeInWave < 100) {
			txtTime.text = "0" + timeInWave;
		} else {
			txtTime.text = string.Empty + timeInWave;
		}

		SingletonPhoton<MultiPlayerController>.Instance.SendTimeInWave (timeInWave);
	}

	public void LoseLife() {
		life -= 1;
		if (multi) {
			SingletonPhoton<MultiPlayerController>.Instance.SendLife(life);
		}
		if (life < 3) {
			life3.SetActive (false);
		}

		if (life < 2) {
			life2.SetActive (false);
		}

		if (life < 1) {
			life1.SetActive (false);
			isDie = true;
			if (!multi) {	
				GameManager.state = GameManager.State.GameOver;
			} else {
				GameManager.state = GameManager.State.Die;
				// The reported wave is LevelManager's coutWave, which is the one-based wave
				// number.
				Singleton<GameManager>.Instance.CheckWinLoseThis(SingletonGame<LevelManager>.Instance.GetWave(), timeInWave);
			}
		}
	}

	public bool CheckLife() {
		return !isDie;
	}

	public int getTimeInWave() {
		return this.timeInWave;
	}

	/// <summary>
	/// True only once life has gone below zero, one step later than isDie, which is set at zero.
	/// </summary>
	public bool CheckDie() {
		if (life > -1) {
			return false;
		}

		return true;
	}

	public void OnEnable() {
	}
}
