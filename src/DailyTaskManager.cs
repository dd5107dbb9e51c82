/*
 * Tracks the gold earned today in four modes for the daily task, capping each mode at 1000. The
 * totals live in static fields mirrored to PlayerPrefs. Once a gift date exists, Start compares
 * today with the task's stored date: a later day or year zeroes the totals and claim flags, and
 * the same day reloads them. Other code adds earnings through UpdateData and reads the
 * notification state and the total through the static getters.
 */
using UnityEngine;
using System;

public class DailyTaskManager : MonoBehaviour
{

    public static int goldCampaign;
    public static int goldEndless;
    public static int goldBoss;
    public static int goldPVP;
    public static int coutMake;
	// Use this for initialization
	void Start ()
    {
        if (PlayerPrefs.GetInt("Day", 0) != 0)
        {
            StartCheck();
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void StartCheck()
    {
        // The day of the last reset, kept apart from the gift's "Day", which only an accepted gift
        // moves on; until a first reset it is the gift's day.
        int day = PlayerPrefs.GetInt("TaskDay", PlayerPrefs.GetInt("Day"));
        int year = PlayerPrefs.GetInt("TaskYear", PlayerPrefs.GetInt("Year"));
        if (System.DateTime.Now.Year < year)
        {
            return;
        }
        else if (System.DateTime.Now.Year > year || System.DateTime.Now.DayOfYear > day)
        {
            StartNew();
        }
        // This test uses the old day, so after a reset it reloads only when the new day number
        // equals it. A same-year day earlier than the stored one neither resets nor reloads.
        if (System.DateTime.Now.DayOfYear == day)
        {
            UpdateValue();
        }
    }

    void StartNew()
    {
        // The statics must be zeroed before UpdateData runs, because it adds to them; this way it
        // writes zeros instead of saving yesterday's totals.
        goldPVP = 0;
        goldEndless = 0;
        goldCampaign = 0;
        goldBoss = 0;
        UpdateData(0, 0, 0, 0);
        coutMake = 0;
        PlayerPrefs.SetInt("ClickOne", 0);
        PlayerPrefs.SetInt("ClickTwo", 0);
        PlayerPrefs.SetInt("ClickThree", 0);
        PlayerPrefs.SetInt("ClickFour", 0);
        PlayerPrefs.SetInt("CoutMake", 0);
        PlayerPrefs.SetInt("TaskDay", System.DateTime.Now.DayOfYear);
        PlayerPrefs.SetInt("TaskYear", System.DateTime.Now.Year);
    }

    public static void UpdateValue()
    {
        goldCampaign = PlayerPrefs.GetInt("DTCampaign", 0);
        goldEndless = PlayerPrefs.GetInt("DTEndless", 0);
        goldBoss = PlayerPrefs.GetInt("DTBoss", 0);
        goldPVP = PlayerPrefs.GetInt("DTPVP", 0);
        coutMake = PlayerPrefs.GetInt("CoutMake", 0);
    }

    public static void UpdateData(int gCampaign, int gEndless, int gBoss, int gPVP)
    {
        goldCampaign += gCampaign;
        // Each mode stops at 1000, so the sum of all four tops out at 4000.
        if (goldCampaign > 1000)
        {
            goldCampaign = 1000;
        }
        PlayerPrefs.SetInt("DTCampaign", goldCampaign);
        goldEndless += gEndless;
        if (goldEndless > 1000)
        {
            goldEndless = 1000;
        }
        PlayerPrefs.SetInt("DTEndless", goldEndless);
        goldBoss += gBoss;
        if (goldBoss > 1000)
        {
            goldBoss = 1000;
        }
        PlayerPrefs.SetInt("DTBoss", goldBoss);
        goldPVP += gPVP;
        if (goldPVP > 1000)
        {
            goldPVP = 1000;
        }
        PlayerPrefs.SetInt("DTPVP", goldPVP);
    }

    public static bool GetNotifiCation()
    {
        // Counts gold not yet used up by claimed rewards: a total of 2500 with one claim gives
        // 2500 - 1000 = 1500, so the notification shows.
        if ((goldBoss + goldCampaign + goldEndless + goldPVP - coutMake * 1000) >= 1000)
        {
            return true;
        }
        else return false;
    }
    public static int GetAllGoldMake()
    {
        return (goldBoss + goldCampaign + goldEndless + goldPVP);
    }
}
