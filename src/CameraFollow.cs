/*
 * Fixes the main camera's aspect, restores normal time and manages first-run PlayerPrefs. When a
 * stored marker is 0, every pref is wiped and the marker is then set, so the wipe happens once. A
 * save past level 3 without NewGame gets seven LimitPower keys set to 1, and NewGame is then set
 * in every case.
 */
using UnityEngine;

using DG.Tweening;
using UnityEngine.SceneManagement;

public class CameraFollow : MonoBehaviour {
    public bool resetData;
    // Use this for initialization
    void Start () {
        // 0.5625 is 9/16, a portrait aspect independent of the device screen.
        Camera.main.aspect = 0.5625f;
        // Restores normal time in case a previous scene left it at 0.
        Time.timeScale = 1;

        if (PlayerPrefs.GetInt(EncryptManager.decode("IQoKRw0="), 0) == 0)
        {
            this.ResetAllData();
        }

        // Example: Level 5 with NewGame 0 sets all limit keys; Level 2 only sets NewGame, so this
        // branch can never run later for that save.
        if (PlayerPrefs.GetInt("NewGame", 0) == 0 && PlayerPrefs.GetInt("Level", 0) > 3)
        {
                PlayerPrefs.SetInt("NewGame", 1);
                PlayerPrefs.SetInt("LimitPower1", 1);
                PlayerPrefs.SetInt("LimitPower2", 1);
                PlayerPrefs.SetInt("LimitPower3", 1);
                PlayerPrefs.SetInt("LimitPower4", 1);
                PlayerPrefs.SetInt("LimitPower5", 1);
                PlayerPrefs.SetInt("LimitPower6", 1);
                PlayerPrefs.SetInt("LimitPower7", 1);
        }
        if (PlayerPrefs.GetInt("NewGame", 0) == 0)
        {
            PlayerPrefs.SetInt("NewGame", 1);
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
        {

        }
    }

    public void ShakeCamera()
    {
        transform.DOShakePosition(1, 0.5f, 10, 90, false);
    }
    void ResetAllData()
    {
        // DeleteAll must come before setting the marker; the reverse order would erase the marker
        // and wipe again on the next start.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt(EncryptManager.decode("IQoKRw0="), 1);
    }
}
