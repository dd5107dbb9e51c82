/*
 * Plays the boss result dialog as a timed sequence once it is enabled: after half a second it
 * shows the time bonus, after another half second the gold, then the buttons. On a win it raises
 * the level's boss star by one while it is below the chosen difficulty. It then pays either a full
 * or a replay reward and records it for the daily task and the achievements.
 */
using UnityEngine;
using System.Collections;

using DG.Tweening;

public class DialogBossCampaign : MonoBehaviour {

    public TextMesh time;
    public TextMesh gold;
    public GameObject timeObj,goldObj;
    public GameObject ui;
    public bool isWin;
	void OnEnable() 
    {
        Invoke("ShowTime", .5f);
	}
    IEnumerator ShowGold(int goldUp)
    {
        // Grants the gold half a second after the reward text appears.
        yield return new WaitForSeconds(.5f);
        Singleton<GoldInapp>.Instance.UpdateGold(goldUp);
    }
    void ShowTime()
    {
        timeObj.SetActive(true);

        time.text = Singleton<TimeController>.Instance.timebonus + "";
        Invoke("ShowGold", .5f);
    }
    void ShowGold()
    {
        goldObj.SetActive(true);
        if (isWin)
        {
            int starBoss = PlayerPrefs.GetInt("StarBoss" + GameManager.levelScene, 0);
            int goldUp = 0;
            // A star is earned only while the stored stars are below the difficulty, and only one
            // per win: 0 stars at difficulty 3 become 1.
            if (starBoss < GameManager.difficultLevelBoss)
            {
                starBoss++;
                PlayerPrefs.SetInt("StarBoss" + GameManager.levelScene, starBoss);
                // Multiplying before dividing keeps integer precision: level 3 at difficulty 2
                // gives (1000 + 200) * 2 / 2 = 1200.
                goldUp = (1000 + 100 * (GameManager.levelScene - 1))*GameManager.difficultLevelBoss/2;

                if(GameManager.difficultLevelBoss == 1)
                    AchivermentManager.levelBossEasyDefeat++;
                if(GameManager.difficultLevelBoss == 2)
                    AchivermentManager.levelBossMediumDefeat++;
                if(GameManager.difficultLevelBoss == 3)
                    AchivermentManager.levelBossHardDefeat++;

                SingletonGame<GPSManager>.Instance.PutHighStar();
            }
            else
            {
                // A replay pays a tenth of the full reward, so the same case gives 2400 / 20 =
                // 120.
                goldUp = (1000 + 100 * (GameManager.levelScene - 1)) * GameManager.difficultLevelBoss / 20;
            }
            gold.text = "+" + goldUp;
            DailyTaskManager.UpdateData(0, 0, goldUp, 0);
            StartCoroutine(ShowGold(goldUp));

            AchivermentManager.timesKillboss++;
            Singleton<AchivermentManager>.Instance.UpdateData();
        }
        Invoke("ShowUi", 0.5f);
    }
    void ShowUi()
    {
        ui.SetActive(true);
    }
    public void HiddenAll()
    {
        ui.SetActive(false);
       
        goldObj.SetActive(false);
        timeObj.SetActive(false);
    }
	void Update () {
	
	}
}
