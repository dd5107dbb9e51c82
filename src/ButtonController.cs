/*
 * Turns a sprite with a collider into a button: hovering enlarges it by 10%, releasing restores
 * the scale, plays the optional SoundFollow and uses SendMessage to call the method whose name
 * equals the chosen Method value. The handlers change static state on ItemManager and GameManager,
 * spend or grant gold through GoldInapp, show ads through AdmobManager, open dialogs and load
 * scenes. The serialized gob and gob2 objects take a different role per button, such as a popup to
 * toggle, a message receiver or a counter label. Start must run before the first hover so
 * saveScale holds the resting scale.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;

public class ButtonController : MonoBehaviour
{
    /// <summary>
    /// Each name must match a method of this class exactly, since a click sends
    /// methodName.ToString(). SendMessage also reaches private handlers such as ResumeAds, so
    /// renaming either side breaks that button and logs a missing-receiver error.
    /// </summary>
    public enum Method
    {
        Home,
        HomeNotAds,
        Play,
        Replay,
        NextLevel,
        Relife,
        ExitGame,
        Resume,
        Pause,
        ChoseLevel,
        Setting,
        Invite,
        LeadBoard,
        Sound,
        Music,
        ClosePopup,
        CrossAds,
        StartGame,
        ActiveLife,
        ActivePower,
        ActiveSuper,
        InApp,
        YesPopup,
        NoPopup,
        Control,
        PositionDrag,
        EndLess,
        ShopUpgrade,

        ResumeAds,
        HomeVictory,
        NextVictory,
        ReplayVictory,
        RelifeGold,
        DoubleGold,

        DailyTask,
        Achiverment,
        FreeGold,

        ActiveShied,
        ActiveBoom
    }
    [HideInInspector]
    public int level;
    /// <summary>
    /// Chosen in the Inspector; it picks which handler a click calls and which branches of OnEnable
    /// and Update apply.
    /// </summary>
    public Method methodName;

    /// <summary>
    /// Resting scale captured in Start; restoring it on exit and on click keeps repeated hovers
    /// from compounding the 1.1 factor.
    /// </summary>
    private Vector3 saveScale;
    /// <summary>
    /// Its role depends on the button: the pause or settings panel, the sound or music indicator, a
    /// popup that receives messages, the object enabled on replay, or the holder of an
    /// UpdateTextValue.
    /// </summary>
    public GameObject gob;
    public SoundFollow sound;
    /// <summary>
    /// Marks a button on the endless-mode screen; StartGame then loads a separate scene and the
    /// revive paths write a flag to PlayerPrefs.
    /// </summary>
    public bool endless;
    public bool bossLevel;
    /// <summary>
    /// The item counter whose child TextMesh shows "x" plus the count, or an object the revive
    /// paths move to a fixed position.
    /// </summary>
    public GameObject gob2;
    /// <summary>
    /// goldPower prices both the gold revive and the super item, and goldSuper prices the shield;
    /// the life, power and boom items use literal prices.
    /// </summary>
    public const int goldLife = 8000;
    public const int goldPower = 2000;
    public const int goldSuper = 3000;
    void Start()
    {
        saveScale = transform.localScale;
    }
    /// <summary>
    /// Hides a revive button as soon as it is enabled if GameManager.relifeInlevel shows a revive
    /// was already used in this level.
    /// </summary>
    void OnEnable()
    {
        if (methodName == Method.Relife)
        {
            if (GameManager.relifeInlevel)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (methodName == Method.Pause)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // Escape only pauses while time is running, so a second press while paused does
                // nothing; Escape never resumes.
                if (Time.timeScale != 0)
                {
                    Pause();
                }
            }
        }
        if (methodName == Method.Sound)
        {
            // Re-shows gob every frame while the stored sound setting is 0; it is never hidden
            // here, so hiding is left to Sound().
            if (PlayerPrefs.GetInt(EncryptManager.decode("MAAYQAc="), 0) == 0)
            {
                gob.SetActive(true);
            }
        }
        if (methodName == Method.Music)
        {
            if (PlayerPrefs.GetInt(EncryptManager.decode("LhoeRwA="), 0) == 0)
            {
                gob.SetActive(true);
            }
        }
    }

    public void OnMouseEnter()
    {
        // Multiplies the current scale rather than setting it, so the size stays right only
        // because exit and click restore saveScale.
        transform.localScale *= 1.1f;
    }

    public void OnMouseExit()
    {
        transform.localScale = saveScale;
    }

    public void OnMouseUpAsButton()
    {
        if (sound != null)
        {
            sound.PlaySound();
        }
        transform.localScale = saveScale;
        // The sound and scale restore run before dispatch, so they still happen when the handler
        // hides this object or loads a scene.
        this.gameObject.SendMessage(methodName.ToString(), SendMessageOptions.RequireReceiver);
    }
    public void InApp()
    {
        Singleton<DialogInapp>.Instance.Show(0);
    }
    public void YesPopup()
    {
        // Forwards a message to gob; with DontRequireReceiver, a gob lacking that handler ignores
        // the click.
        gob.SendMessage(EncryptManager.decode("LAEuQgoLAjoOFg=="), SendMessageOptions.DontRequireReceiver);
    }
    public void NoPopup()
    {
        gob.SendMessage(EncryptManager.decode("LAEuQgoLAi0E"), SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Three-way toggle for the life item. If active, it turns off and returns one to numLife; if
    /// inactive with stock, it turns on and takes one; with no stock it opens the buy dialog at
    /// 5000 gold. Example: numLife 2 and inactive gives active with 1 left, and a second click
    /// gives inactive with 2. Either way the counter and label refresh at the end.
    /// </summary>
    public void ActiveLife()
    {
        ImageChange img = GetComponent<ImageChange>();
        if (ItemManager.life)
        {
            ItemManager.life = false;
            img.ChangeImage(0);
            ItemManager.numLife++;
        }
        else
        {
            if (ItemManager.numLife > 0)
            {
                ItemManager.life = true;
                img.ChangeImage(1);
                ItemManager.numLife--;
            }
            else
            {
                Singleton<DialogBuyItem>.Instance.Show(2, 5000, () =>
                {
                    // Rechecks the balance when the dialog confirms, deducts 5000 and activates
                    // the item without touching numLife, so a later toggle-off adds one to the
                    // count.
                    if (Singleton<GoldInapp>.Instance.CheckGold(5000))
                    {
                        Singleton<GoldInapp>.Instance.UpdateGold(-5000);
                        ItemManager.life = true;
                        img.ChangeImage(1);
                    }
                });
            }
        }
        // update so ship
        Singleton<ItemManager>.Instance.UpdateNumLife(false);
        gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numLife;
    }
    /// <summary>
    /// Wraps DialogConfirm so callers can pass just a message and a yes action; NoAction defaults
    /// to null.
    /// </summary>
    public void ShowDialog(string mes, Action YesAction, Action NoAction = null)
    {
        Singleton<DialogConfirm>.Instance.Show(mes, YesAction, NoAction);
    }
    /// <summary>
    /// Same toggle as ActiveLife on powerUp and numPower; buying costs 1000 gold and opens the
    /// dialog with index 0.
    /// </summary>
    public void ActivePower()
    {
        ImageChange img = GetComponent<ImageChange>();
        if (ItemManager.powerUp)
        {
            ItemManager.powerUp = false;
            img.ChangeImage(0);
            ItemManager.numPower++;
        }
        else
        {
            if (ItemManager.numPower > 0)
            {
                ItemManager.powerUp = true;
                img.ChangeImage(1);
                ItemManager.numPower--;

            }
            else
            {
                Singleton<DialogBuyItem>.Instance.Show(0, 1000, () =>
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(1000))
                    {
                        Singleton<GoldInapp>.Instance.UpdateGold(-1000);
                        ItemManager.powerUp = true;
                        img.ChangeImage(1);
                    }
                });
            }
        }
        // update so ship
        Singleton<ItemManager>.Instance.UpdateNumPower(false);
        gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numPower;
    }

    /// <summary>
    /// Same toggle pattern; the dialog shows and deducts goldPower (2000).
    /// </summary>
    public void ActiveSuper()
    {
        ImageChange img = GetComponent<ImageChange>();
        if (ItemManager.superPower)
        {
            ItemManager.superPower = false;
            img.ChangeImage(0);
            ItemManager.numSuper++;
        }
        else
        {
            if (ItemManager.numSuper > 0)
            {
                ItemManager.superPower = true;
                img.ChangeImage(1);
                ItemManager.numSuper--;

            }
            else
            {
                Singleton<DialogBuyItem>.Instance.Show(1, goldPower, () =>
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(goldPower))
                    {
                        Singleton<GoldInapp>.Instance.UpdateGold(-goldPower);
                        ItemManager.superPower = true;
                        img.ChangeImage(1);
                    }
                });
            }
        }
        // update so ship
        Singleton<ItemManager>.Instance.UpdateNumSuper(false);
        gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numSuper;
    }
    /// <summary>
    /// Leaves a level for the home scene: clears the pause flag and all five active item flags,
    /// restores full volume and normal time, which Pause sets to 0, and shows an interstitial
    /// before loading. Active flags are cleared without returning their item to the counts.
    /// </summary>
    public void Home()
    {
        ItemManager.isPause = false;
        ItemManager.activeBoom = false;
        ItemManager.activeInvi = false;
        ItemManager.life = false;
        ItemManager.powerUp = false;
        ItemManager.superPower = false;
        AudioListener.volume = 1f;
        // Without this the home scene would load with time still frozen if the game was paused.
        Time.timeScale = 1;
        Singleton<AdmobManager>.Instance.ShowInterstitial();
        SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
    }
    /// <summary>
    /// Same reset as Home but with no interstitial; NextLevel and NextVictory fall back to it after
    /// the last level.
    /// </summary>
    public void HomeNotAds()
    {
        ItemManager.activeBoom = false;
        ItemManager.activeInvi = false;
        ItemManager.life = false;
        ItemManager.powerUp = false;
        ItemManager.superPower = false;
        AudioListener.volume = 1f;
        ItemManager.isPause = false;
        SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
    }
    //boom and shield
    public void ActiveBoom()
    {
        ImageChange img = GetComponent<ImageChange>();
        if (ItemManager.activeBoom)
        {
            ItemManager.activeBoom = false;
            img.ChangeImage(0);
            ItemManager.numBoom++;
        }
        else
        {
            if (ItemManager.numBoom > 0)
            {
                ItemManager.activeBoom = true;
                img.ChangeImage(1);
                ItemManager.numBoom--;

            }
            else
            {
                Singleton<DialogBuyItem>.Instance.Show(3, 4000, () =>
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(4000))
                    {
                        Singleton<GoldInapp>.Instance.UpdateGold(-4000);
                        img.ChangeImage(1);
                        ItemManager.activeBoom = true;
                    }
                });
            }
        }
        // update so ship
        Singleton<ItemManager>.Instance.UpdateNumBoom(false);
        gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numBoom;
    }
    /// <summary>
    /// Shield toggle driving activeInvi; the dialog shows and deducts goldSuper (3000).
    /// </summary>
    public void ActiveShied()
    {
        ImageChange img = GetComponent<ImageChange>();
        if (ItemManager.activeInvi)
        {
            ItemManager.activeInvi = false;
            img.ChangeImage(0);
            ItemManager.numShield++;
        }
        else
        {
            if (ItemManager.numShield > 0)
            {
                ItemManager.activeInvi = true;
                img.ChangeImage(1);
                ItemManager.numShield--;

            }
            else
            {
                Singleton<DialogBuyItem>.Instance.Show(4, goldSuper, () =>
                {
                    if (Singleton<GoldInapp>.Instance.CheckGold(goldSuper))
                    {
                        Singleton<GoldInapp>.Instance.UpdateGold(-goldSuper);
                        ItemManager.activeInvi = true;
                        img.ChangeImage(1);
                    }
                });
            }
        }
        // update so ship
        Singleton<ItemManager>.Instance.UpdateNumShield(false);
        gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numShield;
    }

    /// <summary>
    /// Closes the result panel two levels up the hierarchy and hides the gold display, then
    /// restarts. With no interstitial ready, a boss campaign reloads the BossCampaign scene and
    /// other modes enable gob. With one ready, the ad is shown and a boss campaign only sets
    /// ItemManager.isClickReplayBoss instead of loading here. Both boss paths clear relifeInlevel
    /// so the new attempt can revive again.
    /// </summary>
    public void Replay()
    {
        ItemManager.activeBoom = false;
        ItemManager.activeInvi = false;
        Singleton<GameManager>.Instance.HideGoldObj();
        this.transform.parent.parent.gameObject.SetActive(false);
        if (!Singleton<AdmobManager>.Instance.CheckInterstitial())
        {
            if (Singleton<GameManager>.Instance.bossCampaign)
            {
                GameManager.relifeInlevel = false;
                SceneManager.LoadScene("BossCampaign");
            }
            else
            {
                gob.SetActive(true);
            }
        }
        else
        {
            Singleton<AdmobManager>.Instance.ShowInterstitial();
            if (Singleton<GameManager>.Instance.bossCampaign)
            {
                GameManager.relifeInlevel = false;
                ItemManager.isClickReplayBoss = true;
            }
            else
            {
                gob.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Levels stop at 60: from 59 it moves to 60 and loads the level scene after an interstitial,
    /// while at 60 it goes home without an ad.
    /// </summary>
    public void NextLevel()
    {
        if (GameManager.levelScene < 60)
        {
            GameManager.levelScene++;
            Singleton<AdmobManager>.Instance.ShowInterstitial();
            SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));
        }
        else
        {
            this.HomeNotAds();
        }
    }
    /// <summary>
    /// Revive paid with goldPower (2000) gold, refused when relifeInlevel shows one was already
    /// used. On success it hides the parent panel, moves gob2 to a fixed spot, writes 1 to a stored
    /// key when endless, hides gob and shows DialogPauseAds. With too little gold, a confirm dialog
    /// offers the in-app store.
    /// </summary>
    public void RelifeGold()
    {
        if (GameManager.relifeInlevel)
        {
            Singleton<DialogConfirm>.Instance.Show("You can only be \n revived once per game.", null, null);
            return;
        }
        if (Singleton<GoldInapp>.Instance.CheckGold(goldPower))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-goldPower);
            this.transform.parent.gameObject.SetActive(false);
            gob2.transform.localPosition = new Vector3(-2.1f, -4.17f, 0f);
            if (endless)
            {
                PlayerPrefs.SetInt(EncryptManager.decode("MA4bSyQJBAY="), 1);
            }
            gob.SetActive(false);
            Singleton<DialogPauseAds>.Instance.Show();
        }
        else
        {
            this.ShowDialog("Not enough gold.\n Buy more?", () =>
            {
                this.InApp();
            });
        }
    }
    /// <summary>
    /// Reached through the rewarded-video callback in Relife; it does the same hiding,
    /// repositioning and dialog as the gold revive without charging.
    /// </summary>
    void RelifeDone()
    {
        this.transform.parent.gameObject.SetActive(false);
        gob2.transform.localPosition = new Vector3(-2.1f, -4.17f, 0f);
        if (endless)
        {
            PlayerPrefs.SetInt(EncryptManager.decode("MA4bSyQJBAY="), 1);
        }
        Singleton<DialogPauseAds>.Instance.Show();
        gob.SetActive(false);
    }
    /// <summary>
    /// Tries a rewarded video first, then an interstitial, and shows a connection message when
    /// neither is ready. The once-per-level check runs only after an ad source is found, so with no
    /// ads the connection message appears even after a revive.
    /// </summary>
    public void Relife()
    {
        if (Singleton<AdmobManager>.Instance.CheckVideo())
        {
            if (GameManager.relifeInlevel)
            {
                Singleton<DialogConfirm>.Instance.Show("You can only be \n revived once per game.", null, null);
                return;
            }
            Singleton<AdmobManager>.Instance.ShowVideo(() => RelifeDone());
            // The button hides itself right after the video starts, so it cannot be pressed again
            // while the ad plays.
            this.gameObject.SetActive(false);
        }
        else
        {
            // When this stored setting is nonzero an interstitial is requested first; the check on
            // the next line can still fail if loading has not finished.
            if (PlayerPrefs.GetInt(EncryptManager.decode("MQoAQRUNKAcY"), 0) != 0)
            {
                Singleton<AdmobManager>.Instance.RequestInterstitial();
            }
            if (Singleton<AdmobManager>.Instance.CheckInterstitial())
            {
                if (GameManager.relifeInlevel)
                {
                    Singleton<DialogConfirm>.Instance.Show("You can only be \n revived once per game.", null, null);
                    return;
                }
                this.transform.parent.gameObject.SetActive(false);
                gob2.transform.localPosition = new Vector3(-2.1f, -4.17f, 0f);
                if (endless)
                {
                    PlayerPrefs.SetInt(EncryptManager.decode("MA4bSyQJBAY="), 1);
                }
                gob.SetActive(false);
                Singleton<AdmobManager>.Instance.ShowInterstitial();
                Singleton<DialogPauseAds>.Instance.Show();
            }
            else
            {
                Singleton<DialogConfirm>.Instance.Show("Please check your \n internet connection", null, null);
            }
        }

    }
    public void ExitGame()
    {
        ItemManager.activeBoom = false;
        ItemManager.activeInvi = false;
        ItemManager.life = false;
        ItemManager.startShip = 0;
        Application.Quit();
    }
    /// <summary>
    /// Reverses Pause: hides the pause panel and restores time, volume and the isPause flag.
    /// </summary>
    public void Resume()
    {
        gob.SetActive(false);
        Time.timeScale = 1;
        ItemManager.isPause = false;
        AudioListener.volume = 1f;
    }
    /// <summary>
    /// Only pauses while GameManager.state is Playing, so Escape on a result screen is ignored.
    /// Time.timeScale 0 freezes scaled movement, AudioListener.volume 0 mutes all audio, and
    /// isPause mirrors the state for other code.
    /// </summary>
    public void Pause()
    {
        if (GameManager.state != GameManager.State.Playing)
        {
            return;
        }
        gob.SetActive(true);
        Time.timeScale = 0;
        ItemManager.isPause = true;
        AudioListener.volume = 0f;
    }
    public void Invite()
    {
        SingletonGame<FBManager>.Instance.InviteFriend();
    }
    public void LeadBoard()
    {
        SingletonGame<GPSManager>.Instance.AuthenticateAndShowLeaderBoard();
    }
    public void Setting()
    {
        gob.SetActive(true);
    }
    public void Play()
    {
        ChoseLevel();
    }
    /// <summary>
    /// Play ends here too; an interstitial is shown only for buttons marked bossLevel.
    /// </summary>
    public void ChoseLevel()
    {
        if (bossLevel)
        {
            Singleton<AdmobManager>.Instance.ShowInterstitial();
        }
        SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));
    }
    /// <summary>
    /// Toggles the stored sound setting between 0 and 1 and keeps gob active exactly when it is 0.
    /// Example: 0 becomes 1 and gob hides; the next click sets 0 and shows it.
    /// </summary>
    public void Sound()
    {
        if (PlayerPrefs.GetInt(EncryptManager.decode("MAAYQAc="), 0) == 0)
        {
            PlayerPrefs.SetInt(EncryptManager.decode("MAAYQAc="), 1);
            gob.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.decode("MAAYQAc="), 0);
            gob.SetActive(true);
        }
    }
    public void Music()
    {
        if (PlayerPrefs.GetInt(EncryptManager.decode("LhoeRwA="), 0) == 0)
        {
            PlayerPrefs.SetInt(EncryptManager.decode("LhoeRwA="), 1);
            gob.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt(EncryptManager.decode("LhoeRwA="), 0);
            gob.SetActive(true);
        }
    }
    public void ClosePopup()
    {
        gob.SetActive(false);
    }
    public void CrossAds()
    {
        gob.SendMessage(EncryptManager.decode("LAEuQgoLAiUHCg9aMgwc"), SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Both branches set DialogItemManager.check before loading. Endless mode also resets to 0 the
    /// stored key the revives set to 1 and clears relifeInlevel, so a new run can revive once more;
    /// campaign mode leaves relifeInlevel unchanged.
    /// </summary>
    public void StartGame()
    {

        if (endless)
        {
            DialogItemManager.check = true;
            PlayerPrefs.SetInt(EncryptManager.decode("MA4bSyQJBAY="), 0);
            GameManager.relifeInlevel = false;
            SceneManager.LoadScene(EncryptManager.decode("LwAMSgoGDiYFASJLABs="));
        }
        else
        {
            DialogItemManager.check = true;
            SceneManager.LoadScene(EncryptManager.decode("LwAMSgoGDg=="));
        }
    }
    /// <summary>
    /// The drag mode changes first and gob's UpdateTextValue refreshes afterwards, so the text is
    /// redrawn after the change.
    /// </summary>
    public void Control()
    {
        Singleton<ItemManager>.Instance.ChangeDrag();

        gob.GetComponent<UpdateTextValue>().UpdateText();

    }
    public void PositionDrag()
    {
        Singleton<ItemManager>.Instance.ChangePositionDrag();
        gob.GetComponent<UpdateTextValue>().UpdateText();

    }
    public void ShopUpgrade()
    {
        SceneManager.LoadScene(EncryptManager.decode("Nh8KXAIMDA=="));
    }
    public void EndLess()
    {
        SceneManager.LoadScene("EndLessChose");
    }
    /// <summary>
    /// Private and reached through the click dispatch: unfreezes time, asks GameManager to revive
    /// the player and hides the pause-ads dialog.
    /// </summary>
    void ResumeAds()
    {
        ItemManager.isPause = false;
        Time.timeScale = 1;
        Singleton<GameManager>.Instance.Relife();
        Singleton<DialogPauseAds>.Instance.Hide();
    }
    /// <summary>
    /// After a win, a rating prompt may replace the interstitial, but only when statusFirstGame is
    /// set, levelScene is 4, 7 or 10, and RateGame is still 0. Both answers load home; yes also
    /// stores RateGame 1 and opens the rating link. Otherwise an interstitial is shown and home
    /// loads.
    /// </summary>
    void HomeVictory()
    {
        ItemManager.isPause = false;
        AudioListener.volume = 1f;
        if (ItemManager.statusFirstGame)
        {
            if (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10)
            {
                if (PlayerPrefs.GetInt("RateGame", 0) == 0)
                {
                    Singleton<DialogConfirm>.Instance.Show("Do you like our game ? \n Rate it!", () =>
                    {
                        PlayerPrefs.SetInt("RateGame", 1);
                        Application.OpenURL("itms-apps://itunes.apple.com/app/id0000000000");
                        SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
                    }, () =>
                    {
                        SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
                    });
                    return;
                }
            }
        }
        Singleton<AdmobManager>.Instance.ShowInterstitial();
        SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
    }
    /// <summary>
    /// Same cap as NextLevel plus the rating prompt of HomeVictory. Example: at level 7 with
    /// RateGame 0 the prompt shows and either answer moves to 8 and loads without an ad; at level 8
    /// the interstitial shows instead.
    /// </summary>
    void NextVictory()
    {
        if (GameManager.levelScene < 60)
        {
            if (ItemManager.statusFirstGame)
            {
                if (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10)
                {
                    if (PlayerPrefs.GetInt("RateGame", 0) == 0)
                    {
                        Singleton<DialogConfirm>.Instance.Show("Do you like our game ? \n Rate it!", () =>
                        {
                            PlayerPrefs.SetInt("RateGame", 1);
                            Application.OpenURL("itms-apps://itunes.apple.com/app/id0000000000");
                            GameManager.levelScene++;
                            SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));

                        }, () =>
                        {
                            GameManager.levelScene++;
                            SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));
                        });
                        return;
                    }
                }
            }
            GameManager.levelScene++;
            Singleton<AdmobManager>.Instance.ShowInterstitial();
            SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));
        }
        else
        {
            this.HomeNotAds();
        }
    }
    /// <summary>
    /// Same rating prompt as HomeVictory; every path closes the result panel two levels up and
    /// enables gob, with an interstitial only when no prompt appears.
    /// </summary>
    void ReplayVictory()
    {
        Singleton<GameManager>.Instance.HideGoldObj();
        if (ItemManager.statusFirstGame)
        {
            if (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10)
            {
                if (PlayerPrefs.GetInt("RateGame", 0) == 0)
                {
                    Singleton<DialogConfirm>.Instance.Show("Do you like our game ? \n Rate it!", () =>
                    {
                        PlayerPrefs.SetInt("RateGame", 1);
                        Application.OpenURL("itms-apps://itunes.apple.com/app/id0000000000");
                        this.transform.parent.parent.gameObject.SetActive(false);
                        gob.SetActive(true);
                    }, () =>
                    {
                        this.transform.parent.parent.gameObject.SetActive(false);
                        gob.SetActive(true);
                    });
                    return;
                }
            }
        }
        Singleton<AdmobManager>.Instance.ShowInterstitial();
        this.transform.parent.parent.gameObject.SetActive(false);
        gob.SetActive(true);
    }
    /// <summary>
    /// Hides the button before starting the video, so the reward can be claimed once per showing;
    /// when the video completes, DoubleGoldDone adds GameManager.goldMake to the balance.
    /// </summary>
    public void DoubleGold()
    {
        if (Singleton<AdmobManager>.Instance.CheckVideo())
        {
            this.gameObject.SetActive(false);
            Singleton<AdmobManager>.Instance.ShowVideo(() => DoubleGoldDone());
        }
        else
        {
            Singleton<DialogConfirm>.Instance.Show("Please check your \n internet connection", null, null);
        }
    }
    void DoubleGoldDone()
    {
        Singleton<GoldInapp>.Instance.UpdateGold(GameManager.goldMake);
    }
    /// <summary>
    /// Loads scenes by literal names, which must match scenes in the build.
    /// </summary>
    public void DailyTask()
    {
        SceneManager.LoadScene("DailyTask");
    }
    public void Achiverment()
    {
        SceneManager.LoadScene("Achivement");
    }
    /// <summary>
    /// Grants 100 gold per completed video; unlike DoubleGold the button stays visible, so it can
    /// be used repeatedly.
    /// </summary>
    public void FreeGold()
    {
        if (Singleton<AdmobManager>.Instance.CheckVideo())
        {
            Singleton<AdmobManager>.Instance.ShowVideo(() => FreeGoldDone());
        }
        else
        {
            Singleton<DialogConfirm>.Instance.Show("No Video to show", null, null);
        }
    }
    void FreeGoldDone()
    {
        Singleton<GoldInapp>.Instance.UpdateGold(100);
    }
}
