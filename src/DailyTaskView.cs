/*
 * Draws the daily task screen from DailyTaskManager's statics and pays out its four milestone
 * rewards. Start scales one progress bar per mode plus a total bar, then unlocks one button for
 * each 1000 of total gold. A button already claimed in PlayerPrefs shows its spent image;
 * otherwise it shows the active image and gets a click handler. Each handler pays its reward once,
 * saves the claim and raises the claim count that the notification check subtracts.
 */
using UnityEngine;

public class DailyTaskView : MonoBehaviour
{

    public Transform viewCampaign, viewBoss, viewEndless, viewPVP, viewAllCollection;
    public EventClickButton btn1000, btn2000, btn3000, btn4000;
    public SoundFollow done;
    bool click1, click2, click3, click4;
	// Use this for initialization
	void Start ()
    {
        // Each mode is capped at 1000, so gold / 1000 gives a bar width from 0 to 1; 400 gold
        // gives 0.4.
        viewCampaign.localScale = new Vector3(DailyTaskManager.goldCampaign / 1000f, 1, 1);
        viewBoss.localScale = new Vector3(DailyTaskManager.goldBoss / 1000f, 1, 1);
        viewEndless.localScale = new Vector3(DailyTaskManager.goldEndless / 1000f, 1, 1);
        viewPVP.localScale = new Vector3(DailyTaskManager.goldPVP / 1000f, 1, 1);
        // The total bar covers the full 4000 range, so 2000 gold gives a width of 2 * 1.025 =
        // 2.05.
        viewAllCollection.localScale = new Vector3(DailyTaskManager.GetAllGoldMake() / 1000f * 1.025f, 1, 1);
        // Integer division counts whole thousands: 2500 gives 2, which unlocks the first two
        // buttons.
        int cout = DailyTaskManager.GetAllGoldMake() / 1000;
        if (cout >= 1)
        {
            if (PlayerPrefs.GetInt("ClickOne",0) == 1)
            {
                btn1000.gameObject.GetComponent<ImageChange>().ChangeImage(0);
            }
            else
            {
                btn1000.gameObject.GetComponent<ImageChange>().ChangeImage(1);
                btn1000.OnClickButton += Btn1000ClickListen;
            }
        }
        if (cout >= 2)
        {
            if (PlayerPrefs.GetInt("ClickTwo", 0) == 1)
            {
                btn2000.gameObject.GetComponent<ImageChange>().ChangeImage(0);
            }
            else
            {
                btn2000.gameObject.GetComponent<ImageChange>().ChangeImage(1);
                btn2000.OnClickButton += Btn2000ClickListen;
            }
        }
        if (cout >= 3)
        {
            if (PlayerPrefs.GetInt("ClickThree", 0) == 1)
            {
                btn3000.gameObject.GetComponent<ImageChange>().ChangeImage(0);
            }
            else
            {
                btn3000.gameObject.GetComponent<ImageChange>().ChangeImage(1);
                btn3000.OnClickButton += Btn3000ClickListen;
            }
        }
        // This is reached only when all four modes sit at their 1000 cap, since the total cannot
        // exceed 4000.
        if (cout == 4)
        {
            if (PlayerPrefs.GetInt("ClickFour", 0) == 1)
            {
                btn4000.gameObject.GetComponent<ImageChange>().ChangeImage(0);
            }
            else
            {
                btn4000.gameObject.GetComponent<ImageChange>().ChangeImage(1);
                btn4000.OnClickButton += Btn4000ClickListen;
            }
        }
    }

    /// <summary>
    /// The rewards are 500, 1000, 2000 and 4000 gold. Each handler's flag blocks a second click in
    /// the same session, and the saved Click key keeps the button claimed after a reload.
    /// </summary>
    void Btn1000ClickListen()
    {
        if (click1) return;
        click1 = true;
        done.PlaySound();
        PlayerPrefs.SetInt("ClickOne",1);
        btn1000.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        Singleton<GoldInapp>.Instance.UpdateGold(500);
        // Every claim adds 1 to coutMake, whichever button it was, which lowers the unclaimed gold
        // GetNotifiCation counts by 1000.
        DailyTaskManager.coutMake++;
        PlayerPrefs.SetInt("CoutMake",DailyTaskManager.coutMake);

    }
    void Btn2000ClickListen()
    {
        if (click2) return;
        click2 = true;
        done.PlaySound();
        PlayerPrefs.SetInt("ClickTwo",1);
        btn2000.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        Singleton<GoldInapp>.Instance.UpdateGold(1000);
        DailyTaskManager.coutMake++;
        PlayerPrefs.SetInt("CoutMake",DailyTaskManager.coutMake);
    }
    void Btn3000ClickListen()
    {
        if (click3) return;
        click3 = true;
        done.PlaySound();
        PlayerPrefs.SetInt("ClickThree",1);
        btn3000.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        Singleton<GoldInapp>.Instance.UpdateGold(2000);
        DailyTaskManager.coutMake++;
        PlayerPrefs.SetInt("CoutMake",DailyTaskManager.coutMake);
    }
    void Btn4000ClickListen()
    {
        if (click4) return;
        click4 = true;
        done.PlaySound();
        PlayerPrefs.SetInt("ClickFour",1);
        btn4000.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        Singleton<GoldInapp>.Instance.UpdateGold(4000);
        DailyTaskManager.coutMake++;
        PlayerPrefs.SetInt("CoutMake",DailyTaskManager.coutMake);
    }
	void Update ()
    {
	
	}
}
