/*
 * Runs the seven-day login gift panel and keeps its progress in PlayerPrefs. On launch, Start
 * checks whether a new calendar day has come, advances the day index and the streak in memory, and
 * marks earlier slots as claimed. It then lights today's slot, slides the panel in and waits for
 * the accept button. Accepting saves the new state and grants that day's gold and item. After a
 * delay the panel slides out and the sale dialog opens with the item picked in Start.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class DailyGiftManager : MonoBehaviour
{
    public ImageChange[] listChange;
    public EventClickButton accept;
    public static bool checkDaily;
    bool giftAccepted;
    public static int dayReturn;
    int consecutiveDays;
    int activeDay;
    /// <summary>
    /// Gold for each gift day, indexed by dayReturn from 0 to 6; days 3 and 6 give no gold.
    /// </summary>
    int[] goldGift = { 500, 1000, 1000, 0, 1000, 2000, 0 };
    public SoundFollow begin;
    public SoundFollow makeEnd;
    public GameObject gold;
	// Use this for initialization
	void Start ()
    {
        // A stored Day of 0, the default, is treated as the first launch: today becomes the
        // reference and the cycle starts at slot 0.
        if (PlayerPrefs.GetInt("Day", 0) == 0)
        {
            PlayerPrefs.SetInt("Day", System.DateTime.Now.DayOfYear);
            PlayerPrefs.SetInt("Year", System.DateTime.Now.Year);
            PlayerPrefs.SetInt("DayReturn", 0);
            dayReturn = 0;
        }
        else
        {
            dayReturn = PlayerPrefs.GetInt("DayReturn", 0);
            consecutiveDays = PlayerPrefs.GetInt("AllDayReturn", 0);
            // If the clock shows a year earlier than the stored one, or a day of the stored year
            // that is not after the stored day, Start returns here. The slots are then not drawn,
            // the panel does not slide in and the accept button is never wired.
            if (System.DateTime.Now.Year < PlayerPrefs.GetInt("Year"))
            {
                return;
            }
            else if (System.DateTime.Now.Year == PlayerPrefs.GetInt("Year") && System.DateTime.Now.DayOfYear <= PlayerPrefs.GetInt("Day"))
            {
                return;
            }
            
            // The streak grows only when today is exactly the stored day plus one; any longer gap
            // resets it to 0.
            if (System.DateTime.Now.DayOfYear == (PlayerPrefs.GetInt("Day") + 1))
            {
                consecutiveDays++;
            }
            else
            {
                consecutiveDays = 0;
            }
            // The slot index wraps after the seventh day, so 6 goes back to 0.
            if (dayReturn < 6)
            {
                dayReturn++;
            }
            else
            {
                dayReturn = 0;
            }
            int item = UnityEngine.Random.Range(0, 9);

            PlayerPrefs.SetInt("ItemSale", item);
            // The advanced day is stored when the gift is accepted, so a launch that closes
            // without accepting leaves the cycle where it was.
            activeDay = PlayerPrefs.GetInt("ActiveDay", 0) + 1;
        }

        // listChange needs at least seven entries. Slots before today's are shown as claimed, and
        // today's slot fades.
        for (int i = 0; i < 7; i++)
        {
            if (i < dayReturn)
            {
                listChange[i].ChangeImage(1);
            }
            if (i == dayReturn)
            {
                listChange[i].Fade();
            }
        }
        begin.PlaySound();
        gold.SetActive(true);
        transform.DOMoveY(0, 0.5f).SetEase(Ease.OutQuad);
        accept.OnClickButton += HanderAcceptButton;
	}

    void HanderAcceptButton()
    {
        // The flag stops repeated clicks from granting the gift twice in one session.
        if (giftAccepted) return;
        giftAccepted = true;
        makeEnd.PlaySound();
        listChange[dayReturn].StopFade();
        listChange[dayReturn].ChangeImage(1);
        // Saving today as Day makes a later launch on the same day return early in Start.
        PlayerPrefs.SetInt("Day", System.DateTime.Now.DayOfYear);
        PlayerPrefs.SetInt("Year", System.DateTime.Now.Year);
        PlayerPrefs.SetInt("DayReturn", dayReturn);
        PlayerPrefs.SetInt("ActiveDay", activeDay);
        PlayerPrefs.SetInt("AllDayReturn", consecutiveDays);
        Singleton<GoldInapp>.Instance.UpdateGold(goldGift[dayReturn]);
        switch (dayReturn)
        {
            case 0:
                PlayerPrefs.SetInt("NumSpaceship2", PlayerPrefs.GetInt("NumSpaceship2", 0) + 1);
                break;

            case 1:
                ItemManager.numPower++;
                Singleton<ItemManager>.Instance.UpdateNumPower(false);
                break;

            case 2:
                ItemManager.numSuper++;
                Singleton<ItemManager>.Instance.UpdateNumSuper(false);
                break;

            case 3:
                PlayerPrefs.SetInt("NumSpaceship3", PlayerPrefs.GetInt("NumSpaceship3", 0) + 1);
                ItemManager.numShield++;
                Singleton<ItemManager>.Instance.UpdateNumShield(false);
                break;

            case 4:
                ItemManager.numBoom++;
                Singleton<ItemManager>.Instance.UpdateNumBoom(false);
                break;

            case 5:
                PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 1);
                break;

            case 6:
                PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
                ItemManager.numLife++;
                Singleton<ItemManager>.Instance.UpdateNumLife(false);
                break;
        }
        Invoke("HiddenGift", 1.5f);
    }
    void HiddenGift()
    {
        // Once the panel reaches y 14, ShowSaleItem hides the gold display and opens the sale
        // dialog with the item saved in Start, or item 0 if none was saved.
        transform.DOMoveY(14, 0.5f).SetEase(Ease.OutQuad).OnComplete(() => ShowSaleItem());
    }
    public void ShowSaleItem()
    {
        gold.SetActive(false);
        Singleton<DialogSaleItem>.Instance.Show(PlayerPrefs.GetInt("ItemSale", 0));
    }
	void Update ()
    {
	
	}
}
