/*
 * Win dialog that reveals the level result step by step. OnEnable computes the bonus and total,
 * gives each RollNumber its end value, and starts a chain of Invoke calls whose method names are
 * decoded at runtime. Each step activates its row and schedules the next after a fixed delay.
 * OnDisable hides every row and the ui object, so the next opening starts from a blank dialog.
 */
using UnityEngine;

public class DialogWinController: MonoBehaviour
{
    public GameObject obScore;
    public GameObject obTime;
    public GameObject obBonusScore;
    public GameObject obTotalScore;
    public GameObject obHighScore;
    public GameObject ui;
    public Score score;
    public TimeController time;
    public int bonusScore = 10000;
    int highScore;
    int totalScore;
    const int pointPerTime = 15;
    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        // A zero bonus stays zero. Otherwise each bonus time unit takes 15 points off; for example
        // timebonus 200 gives 10000 - 3000 = 7000. The field keeps the full bonus for the next
        // opening.
        int bonus = bonusScore;
        if (bonusScore != 0)
        {
            bonus -= time.timebonus * pointPerTime;
        }
        totalScore = score.score + bonus;

        obScore.GetComponent<RollNumber>().end = score.score;
        obScore.GetComponent<RollNumber>().SetRoll();
        obTime.GetComponent<RollNumber>().end = time.timebonus;
        obTime.GetComponent<RollNumber>().SetRoll();
        obBonusScore.GetComponent<RollNumber>().end = bonus;
        obBonusScore.GetComponent<RollNumber>().SetRoll();
        obTotalScore.GetComponent<RollNumber>().end = totalScore;
        obTotalScore.GetComponent<RollNumber>().SetRoll();
        // Invoke looks up the method by name on this component, so each decoded string must match
        // a method name here exactly, or the chain stops at that step.
        Invoke(EncryptManager.decode("MAcCWTALBhEO"), 1.0f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDisable()
    {
        DeactiveAll();
    }

    void DeactiveAll()
    {
        obScore.SetActive(false);
        obTime.SetActive(false);
        obBonusScore.SetActive(false);
        obTotalScore.SetActive(false);
        obHighScore.SetActive(false);
        ui.SetActive(false);
    }

    void ShowScore()
    {
        obScore.SetActive(true);
        obHighScore.SetActive(true);
        Invoke(EncryptManager.decode("MAcCWTcBBAY="), 1.25f);
    }

    void ShowTime()
    {
        obTime.SetActive(true);
        Invoke(EncryptManager.decode("MAcCWSEHBxYY"), 1.25f);
    }

    void ShowBonus()
    {
        obBonusScore.SetActive(true);
        // A bonus field of 0 skips the time countdown and moves on after 0.5 seconds. Otherwise
        // the bonus row's begin is set to 10000, Roll is called on the time row with timebonus, 0
        // and 1.0, and the next step follows after 1 second.
        if (bonusScore == 0)
        {
            Invoke(EncryptManager.decode("MAcCWTcHHQIH"), 0.5f);
        }
        else
        {
            obBonusScore.GetComponent<RollNumber>().begin = 10000;
            obTime.GetComponent<RollNumber>().Roll(time.timebonus, 0, 1.0f);
            Invoke(EncryptManager.decode("MAcCWTcHHQIH"), 1.0f);
        }
    }

    void ShowTotal()
    {
        obTotalScore.SetActive(true);
        // The best total is stored per level under a decoded prefix followed by
        // GameManager.levelScene, read with default 0. A first win therefore counts as a new best
        // whenever its total is above 0.
        highScore = PlayerPrefs.GetInt(EncryptManager.decode("KwYKRjALBhEO") + GameManager.levelScene, 0);
        Invoke(EncryptManager.decode("MAcCWTYh"), 1.0f);
        // Only a strictly higher total is saved, reported through PutHighestScore, and followed by
        // one more decoded step. An equal total changes nothing.
        if (highScore < totalScore)
        {
            highScore = totalScore;
            PlayerPrefs.SetInt(EncryptManager.decode("KwYKRjALBhEO") + GameManager.levelScene, highScore);
            SingletonGame<GPSManager>.Instance.PutHighestScore();
            Invoke(EncryptManager.decode("Nh8JTxcNIQoMDT1NHBoK"), 1.0f);
        }
    }

    void ShowUI()
    {
        ui.SetActive(true);
    }

    void UpdateHighScore()
    {
        obHighScore.GetComponent<RollNumber>().UpdateHighScore();
    }
}
