/*
 * Runs one play session in campaign, boss campaign, endless or versus play. Awake resets the
 * static state that carries across scenes, Start begins the chosen mode and spends the life item,
 * and Update acts once on each change of the static state: it pays gold, writes records and opens
 * the win or lose dialog. Other scripts drive it by setting GameManager.state, and Update compares
 * that with lastState, so a state that is set and then set back within one frame is never handled.
 * Versus results go through CheckWinLose, CheckWinLoseThis and Compare, and multiEnd lets only the
 * first result pay out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The play state of the scene; Update reacts once to each change of state.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public enum State { Playing, Pause, Stop, Win, GameOver, Die, WinMulti, LoseMulti }
    /// <summary>
    /// Static, so any script can set it without a reference, and it keeps its value across scene
    /// loads; Update turns each change into one action.
    /// </summary>
    public static State state;
    public static int levelScene = 1;
    /// <summary>
    /// True once this level's revive has been used; Relife sets it and Awake clears it only in
    /// plain campaign play.
    /// </summary>
    public static bool relifeInlevel;
    public static int difficultLevelBoss = 1;
    /// <summary>
    /// Gold paid by the last win or game over; in endless play it holds only the part not paid
    /// before.
    /// </summary>
    public static int goldMake;
    public static float timeGameOver;

    public bool bossCampaign, multiPlayer, endless;
    public bool checkEnemy;
    public GameObject dialogWin, dialogLose, goldObj;

    /// <summary>
    /// The state Update last acted on; Awake makes it equal to state, so the first frame does
    /// nothing.
    /// </summary>
    private State lastState;
    /// <summary>
    /// Set by the first versus result; after that neither ShowWinMulti nor ShowLoseMulti can pay or
    /// open a dialog again.
    /// </summary>
    private bool multiEnd;
    // Gold this run's game overs have paid already: a revive goes on with the same score.
    private int goldPaid;

    public override void Awake()
    {
        // state is static and would otherwise keep the last scene's value, such as GameOver, so
        // each new GameManager starts it at Playing.
        state = State.Playing;
        lastState = state;
        // Only plain campaign play takes its level from levelScene; the other modes leave
        // LevelManager's level and the drop flag as they are.
        if (!bossCampaign && !multiPlayer && !endless)
        {
            SingletonGame<LevelManager>.Instance.level = levelScene;
            ItemManager.checkDrop = false;
            // A new play of a level has its one revive again.
            relifeInlevel = false;
        }
    }

    void Start()
    {
        if (multiPlayer)
        {
            SingletonGame<LevelManager>.Instance.StartEndless();
            AchivermentManager.timesPlayPVP++;
            Singleton<AchivermentManager>.Instance.UpdateData();
            SingletonPhoton<MultiPlayerController>.Instance.SendLoadDone();
        }
        else if (endless)
        {
            // A stored value of 1 under this hidden key resumes the run that SaveEndless stored,
            // through StartSave; any other value starts a fresh endless run.
            if (PlayerPrefs.GetInt(EncryptManager.decode("MA4bSyQJBAY="), 0) == 1)
            {
                SingletonGame<LevelManager>.Instance.StartSave();
            }
            else
            {
                SingletonGame<LevelManager>.Instance.StartEndless();
            }
            AchivermentManager.timesPlayEndless++;
            Singleton<AchivermentManager>.Instance.UpdateData();
        }
        // Outside versus the loadout's life item gives one life more, with its icon, and is spent.
        if (!multiPlayer && ItemManager.life)
        {
            ItemManager.life = false;
            LifeManager lm = Singleton<LifeManager>.Instance;
            GameObject[] icons = { lm.life1, lm.life2, lm.life3 };
            // life1 to life3 are the icons for lives 0 to 2 before the increment. Example: life 2
            // shows life3 and becomes 3, while at 3 the count still rises but no icon is added.
            if (lm.life < icons.Length)
            {
                icons[lm.life].SetActive(true);
            }
            lm.life++;
        }
    }

    void Update()
    {
        if (ItemManager.isClickReplayBoss)
        {
            // Cleared before the load, so the request loads the scene only once.
            ItemManager.isClickReplayBoss = false;
            SceneManager.LoadScene("BossCampaign");
        }
        // Dead in versus: wait for the peer to pass this wave or to be out too.
        if (state == State.Die)
        {
            // Runs every frame while in Die, ahead of the change check, because the peer's wave
            // and life change without this state changing.
            CheckWinLoseThis(SingletonGame<LevelManager>.Instance.GetWave(), Singleton<LifeManager>.Instance.getTimeInWave());
        }
        // Past this point each state is acted on once, when it first differs from the one handled
        // last.
        if (state == lastState)
        {
            return;
        }
        lastState = state;
        if (state == State.Win)
        {
            if (bossCampaign)
            {
                dialogWin.SetActive(true);
            }
            else
            {
                WinCampaign();
            }
        }
        else if (state == State.GameOver)
        {
            if (endless)
            {
                // Example: a score of 1234 pays 123; after a revive, a game over at 2000 pays 200
                // - 123 = 77, so the run never pays the same points twice.
                goldMake = Singleton<Score>.Instance.score / 10 - goldPaid;
                goldPaid += goldMake;
                Singleton<GoldInapp>.Instance.UpdateGold(goldMake);
                DailyTaskManager.UpdateData(0, goldMake, 0, 0);
                // The wave being played when the run ends is not counted as passed.
                int waves = SingletonGame<LevelManager>.Instance.GetWave() - 1;
                if (waves > AchivermentManager.maxWavePassEndless)
                {
                    AchivermentManager.maxWavePassEndless = waves;
                }
                Singleton<AchivermentManager>.Instance.UpdateData();
            }
            dialogLose.SetActive(true);
        }
        else if (state == State.WinMulti)
        {
            ShowWinMulti();
        }
        else if (state == State.LoseMulti)
        {
            ShowLoseMulti();
        }
    }

    void WinCampaign()
    {
        // Integer division: a score of 1234 gives 123 gold, and a score under 10 gives none.
        goldMake = Singleton<Score>.Instance.score / 10;
        Singleton<GoldInapp>.Instance.UpdateGold(goldMake);
        if (goldObj != null)
        {
            goldObj.SetActive(true);
        }
        // True only when this level beats the best level passed so far, so replaying an old level
        // leaves the record unchanged.
        ItemManager.statusFirstGame = levelScene > AchivermentManager.levelPassCampaignMode;
        if (ItemManager.statusFirstGame)
        {
            AchivermentManager.levelPassCampaignMode = levelScene;
        }
        // Passing a level that is a multiple of 4 unlocks its boss, as ItemManager.UpdateValueBoss rounds.
        if (levelScene % 4 == 0 && levelScene > PlayerPrefs.GetInt("LevelBoss", 0))
        {
            PlayerPrefs.SetInt("LevelBoss", levelScene);
            PlayerPrefs.SetInt("LevelBossSee", levelScene);
            ItemManager.lvBoss = ItemManager.lvBossSee = levelScene;
        }
        AchivermentManager.timesVictoryCampaign++;
        Singleton<AchivermentManager>.Instance.UpdateData();
        DailyTaskManager.UpdateData(goldMake, 0, 0, 0);
        SingletonGame<GPSManager>.Instance.PutLevel(levelScene);
        dialogWin.SetActive(true);
    }

    /// <summary>
    /// After a revive: alive again with one life.
    /// </summary>
    public void Relife()
    {
        relifeInlevel = true;
        LifeManager lm = Singleton<LifeManager>.Instance;
        lm.isDie = false;
        lm.life1.SetActive(true);
        lm.UpdateLife(1);
        // Update sees a change from GameOver or Die and sets lastState to Playing, so a later
        // GameOver is handled again.
        state = State.Playing;
    }

    public void HideGoldObj()
    {
        if (goldObj != null)
        {
            goldObj.SetActive(false);
        }
    }

    /// <summary>
    /// Stores the wave and its variant for LevelManager.StartSave.
    /// </summary>
    public void SaveEndless()
    {
        PlayerPrefs.SetInt(EncryptManager.decode("MA4bSzQJHwY="), SingletonGame<LevelManager>.Instance.GetWave());
        PlayerPrefs.SetInt(EncryptManager.decode("MA4bSy0dBCwNMg9YFg=="), SingletonGame<LevelManager>.Instance.GetNumOfWave());
    }

    public void ShowWinMulti()
    {
        // The first result to arrive is final, and the repeated calls from the per-frame checks
        // return here.
        if (multiEnd)
        {
            return;
        }
        multiEnd = true;
        // Set here because CheckWinLose calls this directly; Update then sees WinMulti, calls this
        // again and returns at multiEnd.
        state = State.WinMulti;
        PlayerPrefs.SetInt("WinMulti", PlayerPrefs.GetInt("WinMulti", 0) + 1);
        // The winner gets twice the stake and the loser pays the stake once. Example: goldMulti 5
        // gives +10 here and -5 in ShowLoseMulti.
        int gold = ItemManager.goldMulti * 2;
        Singleton<GoldInapp>.Instance.UpdateGold(gold);
        DailyTaskManager.UpdateData(0, 0, 0, gold);
        SingletonGame<GPSManager>.Instance.PutPvP();
        dialogWin.SetActive(true);
    }

    public void ShowLoseMulti()
    {
        if (multiEnd)
        {
            return;
        }
        multiEnd = true;
        state = State.LoseMulti;
        PlayerPrefs.SetInt("LoseMulti", PlayerPrefs.GetInt("LoseMulti", 0) + 1);
        Singleton<GoldInapp>.Instance.UpdateGold(-ItemManager.goldMulti);
        SingletonGame<GPSManager>.Instance.PutPvP();
        dialogLose.SetActive(true);
    }

    /// <summary>
    /// The peer has no life left (called every frame).
    /// </summary>
    public void CheckWinLose(int peerWave, int peerTime)
    {
        if (multiEnd)
        {
            return;
        }
        LifeManager lm = Singleton<LifeManager>.Instance;
        int wave = SingletonGame<LevelManager>.Instance.GetWave();
        // With CheckLife true, this side wins once its wave passes peerWave and otherwise keeps
        // playing; with it false both sides are out and Compare decides.
        if (lm.CheckLife())
        {
            if (wave > peerWave)
            {
                ShowWinMulti();
            }
        }
        else
        {
            Compare(wave, lm.getTimeInWave(), peerWave, peerTime);
        }
    }

    /// <summary>
    /// This side has no life left.
    /// </summary>
    public void CheckWinLoseThis(int wave, int time)
    {
        if (multiEnd)
        {
            return;
        }
        MultiPeerInfo peer = Singleton<MultiPeerInfo>.Instance;
        // If the peer is out too, Compare decides; if the peer is alive on a later wave, this side
        // loses at once; otherwise it keeps waiting, since Update calls this each frame in Die.
        if (!peer.CheckLife())
        {
            Compare(wave, time, peer.getWave(), peer.getTimeInWave());
        }
        else if (peer.getWave() > wave)
        {
            ShowLoseMulti();
        }
    }

    // Both out: the higher wave wins, at equal waves the longer time; a full tie loses on both sides.
    void Compare(int wave, int time, int peerWave, int peerTime)
    {
        // Example: wave 5 at 40 seconds against wave 5 at 30 wins, and wave 4 against wave 5 loses
        // whatever the times.
        if (wave > peerWave || (wave == peerWave && time > peerTime))
        {
            ShowWinMulti();
        }
        else
        {
            ShowLoseMulti();
        }
    }
}
