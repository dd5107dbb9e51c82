using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs one wave at a time: a wave is instantiated inactive, its title is shown for two seconds,
/// then it is activated; when the wave object is destroyed the index advances.
/// </summary>
public class LevelManager : SingletonGame<LevelManager> {
	private GameObject currentWave, wave;
	public int waveLength;
	public int level;
	private int waveIndex;
	private bool waveShown;
	public GameObject titleWave;
	private bool startCheckNull;
	public bool endless;
	public bool multiPlayer;
	private int waveNum;
	private int coutWave;

	// Use this for initialization
	void Start () {
		if (!endless) {
			Create ();
		}
	}
	public void StartEndless() {
		CreateEndless ();
	}

	public void StartSave() {
		waveIndex = PlayerPrefs.GetInt (EncryptManager.decode("MA4bSzQJHwY=")) - 1;
		CreateEndless (true);
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.state == GameManager.State.Win || GameManager.state == GameManager.State.Stop || GameManager.state == GameManager.State.WinMulti || GameManager.state == GameManager.State.LoseMulti) {
			return;
		}

		// Nothing is checked until the first wave exists, so a null currentWave before then is not
		// read as a cleared wave.
		if (!startCheckNull) {
			return;
		}

		if (currentWave != null) {
			if (!waveShown) {
				ShowWave ();
			} 
		} else {
			// waveShown is set by ShowWave, so the index advances once per shown wave, not every frame
			// the wave is null.
			if (waveShown) {
				waveIndex++;
				waveShown = false;
				// Only campaign can reach this; in endless waveIndex keeps growing past waveLength only if
				// waveLength is never matched.
				if (waveIndex == waveLength) {
					if (multiPlayer) {
						GameManager.state = GameManager.State.WinMulti;
					} else {
						GameManager.state = GameManager.State.Win;
					}
				} else {
					StartCoroutine (CreateWave ());
				}
			}
		}
	}

	public void CreateEndless(bool save = false) {
		if (save) {
			waveNum = PlayerPrefs.GetInt (EncryptManager.decode("MA4bSy0dBCwNMg9YFg=="));
		} else {
			waveNum = Random.Range (0, 4);
		}

		if (multiPlayer) {
			if (Singleton<LifeManager>.Instance.isDie) {
				return;
			}

			int[] waveData = SingletonPhoton<MultiPlayerController>.Instance.getDataWave();
			// Multiplayer tier rises every 5 waves: waveIndex = 7 gives level 4.
			int level = (waveIndex / 5) * 4;

			int bot, spawnNum;

			// Every fifth wave (waveIndex = 4, 9, 14...) is a boss wave; waveIndex = 9 gives bot 8 and reads
			// waveData[9].
			if ((waveIndex + 1) % 5 == 0) {
				Debug.Log("Step1--------------------------");
				bot = 4 * ((waveIndex / 5) + 1);
				spawnNum = waveData[(bot / 10) + 9];
				wave = (GameObject)Resources.Load ("DataBossMulti/LevelBoss" + bot + "-" + (spawnNum));
			} else {
				Debug.Log("Step2--------------------------");
				// waveData holds spawn numbers at 0..4 and bot offsets at 4..8 for the five non-boss
				// slots; the two ranges share index 4.
				bot = waveData[(waveIndex % 5) + 4] + level;
				spawnNum = waveData [waveIndex % 5];
				wave = (GameObject)Resources.Load (EncryptManager.decode("LwobSw8=") + bot + "-" + (spawnNum));
			}

			Debug.Log("Step3--------------------------");
			currentWave = Instantiate (wave, Vector3.zero, wave.transform.rotation);
			currentWave.GetComponent<ConfigEndless>().IsEndLess(waveIndex);

			currentWave.SetActive (false);
			startCheckNull = true;

			Singleton<LifeManager>.Instance.UpdateTime();

			SingletonPhoton<MultiPlayerController>.Instance.SendWave(waveIndex+1);

			// Being 10 or more waves ahead of the peer ends the match as a win.
			if (waveIndex - 9 >= Singleton<MultiPeerInfo>.Instance.getWave()) {
				Singleton<GameManager>.Instance.ShowWinMulti();
			}

			StartCoroutine(SendWave());
		} else {
			Debug.Log("Step4--------------------------");
			// Single-player tier rises every 10 waves, starting at 5: waveIndex = 12 gives level 9, plus
			// the random 0..3 waveNum.
			int level = (waveIndex / 10) * 4 + 5;
			int bot = level + waveNum;

			// Every tenth wave (waveIndex = 9, 19...) replaces bot with a boss id 4, 8, 12...
			if ((waveIndex + 1) % 10 == 0) {
				Debug.Log("Step5--------------------------");
				bot = 4 * ((waveIndex / 10) + 1);
			}

			Debug.Log("Step6--------------------------");	
			wave = (GameObject)Resources.Load (EncryptManager.decode("LwobSw8=") + bot + "-" + (waveIndex % 10 + 1));

			currentWave = Instantiate (wave, Vector3.zero, wave.transform.rotation);
			currentWave.GetComponent<ConfigEndless>().IsEndLess(waveIndex);

			currentWave.SetActive (false);
			startCheckNull = true;

			coutWave = waveIndex + 1;

			Singleton<GameManager>.Instance.SaveEndless();
		}
	}

	public int GetWave(){
		return coutWave;
	}

	public int GetNumOfWave() {
		return this.waveNum;
	}

	private void Create() {
		coutWave = waveIndex + 1;
		wave = (GameObject)Resources.Load (EncryptManager.decode("LwobSw8=") + level + "-" + (waveIndex+1));

		currentWave = Instantiate (wave, Vector3.zero, wave.transform.rotation);
		currentWave.SetActive (false);
		startCheckNull = true;
	}

	private IEnumerator CreateWave() {
		yield return new WaitForSeconds (1f);
		if (endless) {
			CreateEndless();
		} else {
			Create ();
			AchivermentManager.timesPassWaveCampaign++;
			Singleton<AchivermentManager>.Instance.UpdateData();
		}
		
	}

	/// <summary>
	/// The shown wave count lags the real index by 1.5 s in multiplayer.
	/// </summary>
	private IEnumerator SendWave() {
		yield return new WaitForSeconds (1.5f);
		coutWave = waveIndex+1;
	}

	public void UpdateWave() {
		coutWave = waveIndex + 1;
	}

	private void ShowWave() {
		if (endless) {
			titleWave.GetComponent<tk2dTextMesh> ().text = (waveIndex+1) + string.Empty;
		} else {
			titleWave.GetComponent<tk2dTextMesh> ().text = (waveIndex+1) + "/" + waveLength;
		}
		waveShown = true;
		titleWave.SetActive (true);
		// Calls Show by name after the title has been visible for two seconds.
		Invoke (EncryptManager.decode("MAcCWQ=="), 2f);
	}

	private void Show() {
		titleWave.SetActive (false);
		currentWave.SetActive (true);
	}
}
