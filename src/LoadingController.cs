/*
 * Starts an asynchronous scene load chosen by the flags and shows its progress as the fill of this
 * object's Image. Flags are tested in the order endless, boss, multi, so the first one set wins;
 * with none set the default scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour {
	private AsyncOperation loadOperation;
	private Image imageUi;
	public bool endless, boss, multi;

	// Use this for initialization
	void Start () {
		imageUi = GetComponent<Image> ();
		if (endless) {
			loadOperation = SceneManager.LoadSceneAsync (EncryptManager.decode("JgEJYgYbGg=="));
		} else if (boss) {
			loadOperation = SceneManager.LoadSceneAsync ("BossCampaign");
		} else if (multi) {
			loadOperation = SceneManager.LoadSceneAsync ("MultiPlayerGame");
			ItemManager.isLoadingMulti = true;
		} else {
			loadOperation = SceneManager.LoadSceneAsync (EncryptManager.decode("LwobSw8="));
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!loadOperation.isDone) {
			imageUi.fillAmount = loadOperation.progress;   
		} else {
			// Once the load is done the bar is pinned to full.
			imageUi.fillAmount = 1;
		}
	}
}
