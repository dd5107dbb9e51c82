/*
 * Wraps Unity's Social API to sign in the local user, report leaderboard scores and achievement
 * progress, and open the platform's leaderboard and achievement screens. Start signs in only when
 * both flags are set, while AuthenticateAndShowLeaderBoard signs in on demand before showing the
 * board. The Put methods build a value, some of them from PlayerPrefs, and send it through
 * PutScore to the LeaderBoards entry at a fixed index, so that list needs at least five entries.
 * Score reports ignore their result, and achievement reports act only on success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class GPSManager : SingletonGame<GPSManager>
{

    public bool IsActive;
    public bool IsAuthenticate;
    public List<string> LeaderBoards;

    /// <summary>
    /// Set to the platform user name after a successful sign-in; it stays empty until then.
    /// </summary>
    public string usernamePVP = string.Empty;
    /// <summary>
    /// Counts failed sign-ins for the whole run and is never reset, so later calls after two
    /// failures get no retries.
    /// </summary>
    private int signInRetries;
    // Start is called before the first frame update
    private void Start()
    {
        if (IsActive && IsAuthenticate)
        {
            Authenticate(null);
        }
    }


    private void Authenticate(Action callback)
    {
        Social.localUser.Authenticate((success) =>
        {
            if (success)
            {
                usernamePVP = Social.localUser.userName;

                if (callback != null)
                {
                    callback.Invoke();
                }

            }
            else if (signInRetries++ < 2)
            {
                // On failure sign-in is tried again at once, twice at most in a run; a retry drops
                // the caller's callback, so it runs only if its own attempt succeeds.
                Authenticate(null);
            }
        });
    }

    public void AuthenticateAndShowLeaderBoard()
    {
        // An already signed-in user skips the sign-in round trip.
        if (Social.localUser.authenticated) ShowAllLeaderBoard();
        else Authenticate(ShowAllLeaderBoard);
    }


    public void ShowLeaderBoard(string leaderBoard)
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAllLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }


    public void UnLockAchievement(string achievement, Action callBackSuccess)
    {
        // Unlocking reports 100 percent progress, and the callback runs only if the report
        // succeeds.
        PutAchivement(achievement, 100, callBackSuccess);
    }

    public void ShowAchievementUI()
    {
        Social.ShowAchievementsUI();
    }


    private static Action<IAchievement[]> ln;

    public void PutAchivement(string id, int value, Action callBackSuccess = null)
    {
        Social.ReportProgress(id, value, (success) => { if (success && callBackSuccess != null) callBackSuccess(); });
    }






    public void PutScore(long score, string leaderBoard)
    {
        Social.ReportScore(score, leaderBoard, (success) => { });
    }

    public void PutLevel(int level)
    {
        PutScore(level, LeaderBoards[0]);
    }

    public void PutHighestScore()
    {
        int totalScore = 0;
        // Adds 60 stored values whose keys are the decoded prefix followed by 1 through 60; a
        // missing key counts as 0.
        for (int i = 1; i <= 60; i++)
        {
            totalScore += PlayerPrefs.GetInt(EncryptManager.decode("KwYKRjALBhEO") + i, 0);
        }
        PutScore(totalScore, LeaderBoards[1]);
    }

    public void PutHighestWave(int wave)
    {
        PutScore(wave, LeaderBoards[2]);
    }

    public void PutHighStar()
    {
        // Each call raises the stored star total by one before reporting it, so calling it twice
        // for one event counts twice.
        int sumStar = PlayerPrefs.GetInt("SumStar", 0);
        sumStar++;
        PlayerPrefs.SetInt("SumStar", sumStar);
        PutScore(sumStar, LeaderBoards[3]);
    }

    public void PutPvP()
    {
        int wins = PlayerPrefs.GetInt("WinMulti", 0);
        int losses = PlayerPrefs.GetInt("LoseMulti", 0);
        // For example, 3 wins and 5 losses give -2, which becomes 0, so the board never receives a
        // negative value.
        int netWins = wins - losses;
        if (netWins < 0)
        {
            netWins = 0;
        }
        PutScore(netWins, LeaderBoards[4]);
    }


    public void GetALlAchiverment()
    {
        Social.LoadAchievements((IAchievement[] achievements) =>
        {
            // Writes each achievement's id, percent, completion flag and last report date to the
            // log; nothing is stored.
            if (achievements.Length > 0)
            {
                Debug.Log("Got " + achievements.Length + " achievement instances");
                string myAchievements = "My achievements:\n";
                foreach (IAchievement achievement in achievements)
                {
                    myAchievements +=
                        "\t" + achievement.id +
                        " " + achievement.percentCompleted +
                        " " + achievement.completed +
                        " " + achievement.lastReportedDate +
                        achievement.ToString() + " \n";
                }
                Debug.Log(myAchievements);
            }
            else
            {
                Debug.Log("Null");
            }

        });
    }



}
