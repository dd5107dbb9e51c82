/*
 * Shows the endless-mode results. When enabled, it reads the current wave and sets roll-up targets
 * for the score, the time bonus and the completed waves. It then reveals the parts in steps one
 * second apart, each scheduled by Invoke with a method name decoded at runtime. One step compares
 * the completed waves with the stored best and saves and submits any new record. Disabling hides
 * every part before the next showing.
 */
using UnityEngine;

public class DialogEndless : MonoBehaviour
{
    public GameObject obScore;
    public GameObject obTime;
    public GameObject obWave;
    public GameObject obHighWave;
    public GameObject ui;
    public Score score;
    public TimeController time;
    int highWave;
    int wave;
    private const int pointPerTime = 15;
	void Start () 
    {
	}
    void OnEnable()
    {
        wave = SingletonGame<LevelManager>.Instance.GetWave();
        obScore.GetComponent<RollNumber>().end = score.score;
        obScore.GetComponent<RollNumber>().SetRoll();

        obTime.GetComponent<RollNumber>().end = time.timebonus;
        obTime.GetComponent<RollNumber>().SetRoll();

        // Completed waves are the current wave minus one, the same value ShowTime compares with
        // the best, so wave 5 gives 4.
        obWave.GetComponent<RollNumber>().end = wave - 1;
        obWave.GetComponent<RollNumber>().SetRoll();

        Invoke(EncryptManager.decode("MAcCWTQJHwY="), 1f);
    }
    void OnDisable()
    {
        DeactiveAll();
    }
    void DeactiveAll()
    {
        obScore.SetActive(false);
        obTime.SetActive(false);
        obWave.SetActive(false);
        obHighWave.SetActive(false);
        ui.SetActive(false);
    }

    void ShowWave()
    {
        obWave.SetActive(true);
        obHighWave.SetActive(true);
        Invoke(EncryptManager.decode("MAcCWTALBhEO"), 1f);
    }
    void ShowScore()
    {
         obScore.SetActive(true);
         Invoke(EncryptManager.decode("MAcCWTcBBAY="), 1f);
    }
    void ShowTime()
    {
        obTime.SetActive(true);
        highWave = PlayerPrefs.GetInt(EncryptManager.decode("KwYKRjQJHwY="), 0);
        Invoke(EncryptManager.decode("MAcCWTYh"), 1f);
        // Only a strict improvement is recorded: a best of 4 and wave 6 give a new best of 5.
        if (highWave < wave - 1)
        {
            highWave = wave - 1;
            PlayerPrefs.SetInt(EncryptManager.decode("KwYKRjQJHwY="), highWave);
            SingletonGame<GPSManager>.Instance.PutHighestWave(highWave);
            Invoke(EncryptManager.decode("Nh8JTxcNIQoMDT1NHBoK"), 1f);
        }
    }
    void ShowUI()
    {
        ui.SetActive(true);
    }
    void UpdateHighScore()
    {
        obHighWave.GetComponent<RollNumber>().UpdateHighWave();
    }
}
