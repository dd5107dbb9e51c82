/*
 * Mirrors the opponent: each frame copies time, lives and wave from MultiPlayerController and
 * redraws them. Lives below 1 mark the peer dead and ask GameManager for a win/lose check with the
 * peer's wave and time; a peer ten or more waves ahead of the local GetWave makes this player
 * lose. LevelManager reads getWave for the reverse check. FadeLife blinks the peer's life icons
 * for six seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiPeerInfo : Singleton<MultiPeerInfo> {
	public GameObject life1, life2, life3;
	private int wave;
	private int timeInWave;
	public TextMesh txtWave, txtTime;
	public bool peerDie;
	private float sec;
	private bool startFade;
	private float timeFade;

	// Use this for initialization
	void Start () {
		
	}

	public void UpdateLife(int life) {
		if (life < 3) {
			life3.SetActive (false);
		}

		if (life < 2) {
			life2.SetActive (false);
		}

		if (life < 1) {
			life1.SetActive (false);
			peerDie = true;
			// Update feeds this every frame, so the check repeats on each frame while the peer's
			// life stays below 1.
			Singleton<GameManager>.Instance.CheckWinLose(wave, timeInWave);
		}
	}

	public void UpdateTime(int time) {
		timeInWave = time;
		// Same three-digit padding as the local timer: 5 shows "005".
		if (time < 10) {
			txtTime.text = "00" + time;
		} else if (time < 100) {
			txtTime.text = "0" + time;
		} else {
			txtTime.text = string.Empty + time;
		}
	}

	/// <summary>
	/// sec counts down one-second windows and timeFade drops by one at the end of each, starting
	/// from 6.
	/// </summary>
	public void FadeLife() {
		startFade = true;
		sec = 1f;
		timeFade = 6f;
		StartCoroutine (StopFade());
	}

	/// <summary>
	/// After six seconds the icons are set back to opaque white, whatever alpha the blinking left.
	/// </summary>
	private IEnumerator StopFade() {
		yield return new WaitForSeconds(6f);
		startFade = false;
		sec = 1f;
		timeFade = 6f;
		Color cl = Color.white;
		cl.a = 1;
		life1.GetComponent<SpriteRenderer>().color = cl;
		life2.GetComponent<SpriteRenderer>().color = cl;
		life3.GetComponent<SpriteRenderer>().color = cl;
	}

	private void Fade(float alphaStep) {
		Color cl = life1.GetComponent<SpriteRenderer>().color;
		// While timeFade is 6, 4 or 2 the step is negated and alpha falls; at 5, 3 or 1 it rises.
		// With a step of deltaTime / 2, alpha drops about 0.5 in one second and climbs back in the
		// next, three times over.
		if (timeFade % 2 == 0) {
			alphaStep = -1f * alphaStep;
		}
		cl.a += alphaStep;
		life1.GetComponent<SpriteRenderer>().color = cl;
		life2.GetComponent<SpriteRenderer>().color = cl;
		life3.GetComponent<SpriteRenderer>().color = cl;
	}

	public void UpdateWave(int wave) {
		this.wave = wave;
		// Pads to two digits: wave 7 shows "07".
		if (wave < 10) {
			txtWave.text = "0" + wave;
		} else {
			txtWave.text = string.Empty + wave;
		}

		// With a peer wave of 15 and a local wave of 5, 5 <= 5 holds and the local player loses.
		if (SingletonGame<LevelManager>.Instance.GetWave() <= wave - 10) {
			Singleton<GameManager>.Instance.ShowLoseMulti();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// These run before the state check, so the peer's figures keep refreshing after the match
		// has ended.
		UpdateTime (SingletonPhoton<MultiPlayerController>.Instance.timeInWave);
		UpdateLife (SingletonPhoton<MultiPlayerController>.Instance.life);
		UpdateWave (SingletonPhoton<MultiPlayerController>.Instance.wave);

		if (peerDie || GameManager.state == GameManager.State.WinMulti || GameManager.state == GameManager.State.LoseMulti) {
			return;
		}

		if (startFade) {
			sec -= Time.deltaTime;
			if (sec <= 0f) {
				sec = 1;
				timeFade -= 1;
			}
			Fade (Time.deltaTime / 2f);
		}
	}

	public bool CheckLife() {
		return !peerDie;
	}

	public int getTimeInWave() {
		return this.timeInWave;
	}

	public int getWave() {
		return this.wave;
	}
}
