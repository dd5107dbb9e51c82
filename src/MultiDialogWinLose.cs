/*
 * Fills the end-of-match dialog with the time bonus, the local wave number from
 * LevelManager.GetWave and a gold figure of twice the stake, then shows the home object after
 * three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiDialogWinLose : MonoBehaviour {
	public TextMesh time, wave, gold;
	public GameObject home;

	// Use this for initialization
	void Start () {
		time.text = Singleton<TimeController>.Instance.timebonus + string.Empty;
		wave.text = SingletonGame<LevelManager>.Instance.GetWave() + string.Empty;

		// gold may be left unassigned, in which case only time and wave are filled.
		if (gold != null) {
			gold.text = string.Empty + (ItemManager.goldMulti * 2);
		}

		StartCoroutine (ShowUI ());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private IEnumerator ShowUI(){
		yield return new WaitForSeconds (3f);
		home.SetActive (true);
	}
}
