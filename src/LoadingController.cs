using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour {
	private AsyncOperation checkLoad;
	private Image imageUi;
	public bool endless, boss, multi;

	// Use this for initialization
	void Start () {
		// The scene chosen depends on the first true flag in order endless, boss, multi.
		imageUi = GetComponent<Image> ();
		if (endless) {
			checkLoad = SceneManager.LoadSceneAsync (EncryptManager.decode("JgEJYgYbGg=="));
		} else if (boss) {
			checkLoad = SceneManager.LoadSceneAsync ("BossCampaign");
		} else if (multi) {
			checkLoad = SceneManager.LoadSceneAsync ("MultiPlayerGame");
			ItemManager.isLoadingMulti = true;
		} else {
			checkLoad = SceneManager.LoadSceneAsync (EncryptManager.decode("LwobSw8="));
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Async progress alone stops short of full, so the bar is set to 1 once done.
		if (!checkLoad.isDone) {
			imageUi.fillAmount = checkLoad.progress;   
		} else {
			imageUi.fillAmount = 1;
		}
	}
}
