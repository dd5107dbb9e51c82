/*
 * Holds the game's shared state as static fields and keeps several of them in step with
 * PlayerPrefs. Start loads the control settings, boss level, win rate, combat power and the five
 * item counts. It then keeps the object across scenes, stops screen sleep and loads a scene named
 * by an encoded string, so that load runs after all values are ready. The UpdateNum methods either
 * read a counter from PlayerPrefs (the default) or, called with false, write it back; other
 * classes use the false form after changing a count. Update counts down the free-spin seconds once
 * per second and saves them.
 */
using UnityEngine;

public class ItemManager : Singleton<ItemManager>
{
    public static bool powerUp = false;
    public static bool superPower = false;
    public static bool activeBoom = false;
    public static bool activeInvi = false;
    public static bool life = false;
    public static bool isDrag = false;
    public static bool isBottom = false;
    public static int lvBoss = 0;
    public static int lvBossSee = 0;
    public static bool checkDrop = false;
    public static bool isPause = false;
    public static bool isHomeKey = false;
    public static bool isInvi = false;
    public static int goldMulti = 0;
    public static bool loadSuccess = false;
    public static bool peerLoadSuccess = false;
    public static int combatPower = 0;
    public static int wlPercent = 0;
    public static bool isLoadingMulti = false;
    public static bool isPeerLoading = false;
    public static bool statusFirstGame = false;
    public static int startShip;
    public static bool isClickReplayBoss = false;
    public static bool isReconnect = false;
    /// <summary>
    /// In-memory item counts. A change is lost on exit unless the matching UpdateNum method is
    /// called with false.
    /// </summary>
    public static int numPower = 0,numSuper = 0,numLife = 0,numBoom = 0, numShield = 0;

    public int secFreeSpin = 0;
    /// <summary>
    /// Time left until the next free-spin tick; Update resets it to 1.
    /// </summary>
    float sec = 1f;


    /// <summary>
    /// With get true, loads the saved count into the static, or 0 if the key is absent; with false,
    /// saves the static. Example: after numShield += 10, calling this with false stores the new
    /// total.
    /// </summary>
    public void UpdateNumShield(bool get = true)
    {
        if (get)
        {
            numShield = PlayerPrefs.GetInt("NumShield", 0);
        }
        else
        {
            PlayerPrefs.SetInt("NumShield", numShield);
        }
    }


    public void UpdateNumBoom(bool get = true)
    {
        if (get)
        {
            numBoom = PlayerPrefs.GetInt("NumBoom", 0);
        }
        else
        {
            PlayerPrefs.SetInt("NumBoom", numBoom);
        }
    }
    
    public void UpdateNumLife(bool get = true)
    {
        if (get)
        {
            numLife = PlayerPrefs.GetInt("NumLife", 0);
        }
        else
        {
            PlayerPrefs.SetInt("NumLife", numLife);
        }
    }

    public void UpdateNumSuper(bool get = true)
    {
        if (get)
        {
            numSuper = PlayerPrefs.GetInt("NumSuper", 0);
        }
        else
        {
            PlayerPrefs.SetInt("NumSuper", numSuper);
        }
    }

    public void UpdateNumPower(bool get = true)
    {
        if (get)
        {
            numPower = PlayerPrefs.GetInt("NumPower", 0);
        }
        else
        {
            PlayerPrefs.SetInt("NumPower", numPower);
        }
    }

    void Start()
    {
        UpdateValue();
        UpdateValueBoss();
        UpdateWLPercent();
        DontDestroyOnLoad(gameObject);
        UpdateCP();
        UpdateNumBoom();
        UpdateNumLife();
        UpdateNumPower();
        UpdateNumSuper();
        UpdateNumShield();       
        secFreeSpin = PlayerPrefs.GetInt("SecFreeSpin", 0);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        UnityEngine.SceneManagement.SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));        
    }

    void Update()
    {
        sec -= Time.deltaTime;
        if (sec <= 0)
        {
            // Decrements once per elapsed second and clamps at 0, so a value of 3 reaches 0 after
            // three seconds and stays there. The value is saved on every tick.
            secFreeSpin--;
            sec = 1;
            if (secFreeSpin < 0)
            {
                secFreeSpin = 0;
            }
            PlayerPrefs.SetInt("SecFreeSpin", secFreeSpin);
        }
    }

    /// <summary>
    /// Turns two saved ints into isDrag and isBottom: 0 or a missing key means false, and any other
    /// value means true.
    /// </summary>
    public void UpdateValue()
    {
        if (PlayerPrefs.GetInt(EncryptManager.decode("Khw5QRYLAQ=="), 0) == 0)
        {
            isDrag = false;
        }
        else
        {
            isDrag = true;
        }
        if (PlayerPrefs.GetInt(EncryptManager.decode("KhwvQRccBg4="), 0) == 0)
        {
            isBottom = false;
        }
        else
        {
            isBottom = true;
        }
    }

    /// <summary>
    /// Flips the saved drag setting, then reloads it so isDrag matches the stored value.
    /// </summary>
    public void ChangeDrag()
    {
        if (isDrag)
        {
            PlayerPrefs.SetInt(EncryptManager.decode("Khw5QRYLAQ=="), 0);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.decode("Khw5QRYLAQ=="), 1);
        }
        UpdateValue();
    }

    public void ChangePositionDrag()
    {
        if (isBottom)
        {
            PlayerPrefs.SetInt(EncryptManager.decode("KhwvQRccBg4="), 0);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.decode("KhwvQRccBg4="), 1);
        }
        UpdateValue();
    }

    public void UpdateValueBoss()
    {
        // Runs once, guarded by LevelBossCheck. When Level is above 4, both boss levels are set to
        // Level rounded down to a multiple of 4, e.g. Level 11 gives 11 / 4 = 2 and stores 8.
        if (PlayerPrefs.GetInt("Level", 0) > 4 && PlayerPrefs.GetInt("LevelBossCheck", 0) == 0)
        {
            int numLevelBoss = PlayerPrefs.GetInt("Level", 0) / 4;
            PlayerPrefs.SetInt("LevelBoss", numLevelBoss * 4);
            PlayerPrefs.SetInt("LevelBossSee", numLevelBoss * 4);
            PlayerPrefs.SetInt("LevelBossCheck",1);
        }
        lvBoss = PlayerPrefs.GetInt("LevelBoss", 0);
        lvBossSee = PlayerPrefs.GetInt("LevelBossSee", 0);
    }

    public void UpdateCP()
    {
        // Starts at 3000. For ships 1 to 7 it adds 100 per saved PowerUpShip and LimitPower step,
        // plus 1000 for each owned ship from 4 to 7. Example: ship 2 with power-up 3 and ship 5
        // owned gives 3000 + 300 + 1000 = 4300.
        combatPower = 3000;
        for(int i = 1;i < 8;++i)
        {
            combatPower += PlayerPrefs.GetInt("PowerUpShip" + i, 0) * 100;
            combatPower += PlayerPrefs.GetInt("LimitPower" + i, 0) * 100;
            if (i >= 4)
            {
                combatPower += 1000 * PlayerPrefs.GetInt("SpaceShip" + i, 0);
            }
        }
        PlayerPrefs.SetInt("CombatPower", combatPower);
    }
    public void UpdateWLPercent()
    {
        int win = PlayerPrefs.GetInt("WinMulti", 0);
        int lose = PlayerPrefs.GetInt("LoseMulti", 0);
        if (win + lose == 0)
        {
            wlPercent = 0;
        }
        else
        {
            // Integer percentage rounded down, e.g. 2 wins and 1 loss give 200 / 3 = 66. With no
            // games it is set to 0, which avoids dividing by zero.
            wlPercent = win * 100 / (win + lose);
        }
    }

    public int GetWL(bool isWin)
    {
        int win = PlayerPrefs.GetInt("WinMulti", 0);
        int lose = PlayerPrefs.GetInt("LoseMulti", 0);
        if (isWin)
        {
            return win;
        }
        else
        {
            return lose;
        }
    }

    /// <summary>
    /// Uses the same calculation as UpdateWLPercent, also storing the result in wlPercent.
    /// </summary>
    public int GetWLPercent()
    {
        int win = PlayerPrefs.GetInt("WinMulti", 0);
        int lose = PlayerPrefs.GetInt("LoseMulti", 0);
        if (win + lose == 0)
        {
            wlPercent = 0;
        }
        else
        {
            wlPercent = win * 100 / (win + lose);
        }
        return wlPercent;
    }
}
