/*
 * Tests the online versus flow with the peer simulated. Open builds the start managers and the
 * chooser scene. Place fills each scene, as it loads, with the components the game scripts expect.
 * Match drives a stake-1000 match from either side up to its first frames of play. The peer's
 * actions reach this side as calls to MultiPlayerController's Receive methods, and
 * PhotonNetwork.SentRpcs shows what this side sent. Place stores the newest scene's objects in the
 * static fields, so those fields are valid only after the matching scene has loaded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

// Versus: MultiChoseLevel's online buttons and their gates, then a match over the Photon
// stand-in from the room to its result. The scenes are placed on sceneLoaded as the engine would;
// the peer's side is played by delivering its RPCs.
public class VersusTests
{
    /// <summary>
    /// Prefix for wave prefab paths, which are built as prefix + level + "-" + number.
    /// </summary>
    static readonly string wave = EncryptManager.decode("LwobSw8=");
    /// <summary>
    /// Names of the scenes Place has seen, in load order. Open resets the list for each test.
    /// </summary>
    static List<string> scenes;
    /// <summary>
    /// Read by Place when EndLessChose loads, to set isStartMulti.
    /// </summary>
    static bool connectAtStart;
    static MultiPlayerController net;
    static GameManager game;
    static LifeManager lives;
    static MultiPeerInfo peer;
    static DialogConfirm dialog;
    static MultiLocalProfile profile;

    /// <summary>
    /// Children start active by default. The inactive ones are objects the game reveals later:
    /// result dialogs, their home child and the wave title.
    /// </summary>
    static GameObject Child(GameObject parent, bool active = true)
    {
        GameObject go = new GameObject();
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static TextMesh Text(GameObject parent)
    {
        return Child(parent).AddComponent<TextMesh>();
    }

    /// <summary>
    /// Only the win dialog gets a gold text. The lose dialog leaves gold null.
    /// </summary>
    static GameObject Result(GameObject root, bool win)
    {
        GameObject d = Child(root, false);
        MultiDialogWinLose w = d.AddComponent<MultiDialogWinLose>();
        w.time = Text(d);
        w.wave = Text(d);
        w.gold = win ? Text(d) : null;
        w.home = Child(d, false);
        return d;
    }

    // Each scene's objects, built inactive and then activated so that Awake sees the set fields.
    static void Place(Scene scene, LoadSceneMode mode)
    {
        string name = scene.name;
        scenes.Add(name);
        GameObject root = new GameObject(name);
        root.SetActive(false);
        // Both chooser scenes get a MultiChoseLevel and a DialogConfirm, so dialog always holds
        // the newest scene's dialog.
        if (name == "EndLessChose" || name == "FindMatchMulti")
        {
            MultiChoseLevel chose = root.AddComponent<MultiChoseLevel>();
            chose.btnOffline = Child(root).AddComponent<EventClickButton>();
            chose.btnOnline1000 = Child(root).AddComponent<EventClickButton>();
            chose.btnOnline3000 = Child(root).AddComponent<EventClickButton>();
            chose.btnOnline5000 = Child(root).AddComponent<EventClickButton>();
            // Only the first chooser scene connects at start, and only when Open was asked to
            // connect.
            chose.isStartMulti = name == "EndLessChose" && connectAtStart;
            dialog = Child(root).AddComponent<DialogConfirm>();
            dialog.txtMesh = dialog.gameObject.AddComponent<TextMesh>();
            if (name == "EndLessChose")
            {
                // The network object is created once, in EndLessChose, outside the scene root.
                // Later scenes keep using it through net.
                GameObject photon = new GameObject("Photon");
                photon.AddComponent<PhotonView>();
                net = photon.AddComponent<MultiPlayerController>();
            }
            else
            {
                // Only FindMatchMulti shows the local profile that the first test reads.
                profile = root.AddComponent<MultiLocalProfile>();
                profile.nameLocal = Text(root);
                profile.cp = Text(root);
                profile.wlPercent = Text(root);
                profile.avata = Child(root).AddComponent<SpriteRenderer>();
            }
        }
        else if (name == "LoadingEndLessMulti")
        {
            root.AddComponent<Image>();
            root.AddComponent<LoadingController>().multi = true;
        }
        else if (name == "MultiPlayerGame")
        {
            game = root.AddComponent<GameManager>();
            game.multiPlayer = true;
            game.dialogWin = Result(root, true);
            game.dialogLose = Result(root, false);
            LevelManager levels = root.AddComponent<LevelManager>();
            levels.endless = levels.multiPlayer = true;
            levels.titleWave = Child(root, false);
            levels.titleWave.AddComponent<tk2dTextMesh>();
            lives = root.AddComponent<LifeManager>();
            lives.multi = true;
            // Three lives, which Die removes with three LoseLife calls.
            lives.life = 3;
            lives.txtTime = Text(root);
            lives.life1 = Child(root);
            lives.life2 = Child(root);
            lives.life3 = Child(root);
            peer = root.AddComponent<MultiPeerInfo>();
            peer.txtWave = Text(root);
            peer.txtTime = Text(root);
            // The peer's lives are GameObjects, and the tests check their activeSelf.
            peer.life1 = Text(root).gameObject;
            peer.life2 = Text(root).gameObject;
            peer.life3 = Text(root).gameObject;
            root.AddComponent<TimeController>();
        }
        root.SetActive(true);
    }

    // The LoadStart managers (signed in or not), then the versus chooser scene; 5000 gold, level 5,
    // one match won and one lost. Waves are empty: each clears as soon as it shows.
    static MultiChoseLevel Open(bool signIn = true, bool connect = true)
    {
        Host.Begin();
        scenes = new List<string>();
        connectAtStart = connect;
        // Added once per test, after Host.Begin.
        SceneManager.sceneLoaded += Place;
        // The profile shows only "Commander", the first nine characters of this name.
        StandInSocial.userName = "CommanderShepard";
        // Level 5 meets the online level gate, while 4 is refused. One win and one loss give the
        // 50% shown in the profile.
        PlayerPrefs.SetInt("Level", 5);
        PlayerPrefs.SetInt("Gold", 5000);
        PlayerPrefs.SetInt("WinMulti", 1);
        PlayerPrefs.SetInt("LoseMulti", 1);
        string data = EncryptManager.decode("Jw4ZTyYGDA4SSg==");
        // "[]" registers empty wave data under the name SpawnEnemy reads ("versus"). This is why
        // waves clear as soon as they show.
        Engine.RegisterAsset(data + "versus", new TextAsset("[]"));
        Engine.RegisterAsset(data + EncryptManager.decode("Mw4ZRhBH") + "versus", new TextAsset("[]"));
        GameObject managers = Host.Managers();
        managers.AddComponent<ItemManager>();
        GPSManager gps = managers.GetComponent<GPSManager>();
        // Both flags follow signIn together.
        gps.IsActive = gps.IsAuthenticate = signIn;
        Host.Frames(2);
        // Loaded only after two frames, so the managers have run first.
        SceneManager.LoadScene("EndLessChose");
        Host.Frames(3);
        return Singleton<MultiChoseLevel>.Instance;
    }

    static void Wave(string path)
    {
        GameObject prefab = Engine.Prefab(path);
        prefab.AddComponent<ConfigEndless>();
        // Every wave prefab reads the empty "versus" data.
        prefab.AddComponent<SpawnEnemy>().nameData = "versus";
        Engine.RegisterAsset(path, prefab);
    }

    // A match at stake 1000 up to the play scene's first frames. As master this side makes the wave
    // data when the peer joins; else it joins the peer's room and the peer's data (all 1) arrives.
    // Only the wave prefabs that data names are registered.
    static int[] Match(bool master)
    {
        MultiChoseLevel chose = Open();
        if (!master)
        {
            // The peer's room must exist before the tap for this side to join it rather than
            // become master.
            PhotonNetwork.StandInPeerOpensRoom();
        }
        chose.btnOnline1000.SendMessage("OnMouseUpAsButton");
        Host.Frames(3);
        // Wave data of 20 entries, all 1. As master it is replaced by what this side sent.
        int[] data = Enumerable.Repeat(1, 20).ToArray();
        if (master)
        {
            PhotonNetwork.StandInPeerJoins();
            // Exactly one ReceiveDataWave must have been sent. Its first argument is the wave
            // data.
            data = (int[])PhotonNetwork.SentRpcs.Single(r => r.method == "ReceiveDataWave").args[0];
            // Entries 4 and 5 give the level part of the path and entries 0 and 1 give the number
            // part.
            Wave(wave + data[4] + "-" + data[0]);
            Wave(wave + data[5] + "-" + data[1]);
        }
        else
        {
            net.ReceiveDataWave(data);
            // With all-ones data, these five prefabs are the paths the game asks for.
            foreach (string path in new[] { wave + "1-1", wave + "5-1", wave + "9-1", "DataBossMulti/LevelBoss4-1", "DataBossMulti/LevelBoss8-1" })
            {
                Wave(path);
            }
        }
        Engine.Run(3.5f);
        return data;
    }

    static void Sent(string method, int value)
    {
        // Checks the first argument of the newest RPC with that method name.
        Assert.Equal(value, PhotonNetwork.SentRpcs.Last(r => r.method == method).args[0]);
    }

    [Fact]
    public void OnlineMatchSharesWavesAndPaysTheWinner()
    {
        int[] data = Match(true);
        // Entries 4 to 8 of the wave data must each lie between 1 and 4.
        Assert.All(data.Skip(4).Take(5), offset => Assert.InRange(offset, 1, 4));
        // The first recorded load comes before the chooser and is skipped.
        Assert.Equal(new[] { "EndLessChose", "FindMatchMulti", "LoadingEndLessMulti", "MultiPlayerGame" }, scenes.Skip(1));
        Assert.Equal(new[] { "Commander", "30000", "50%" }, new[] { profile.nameLocal.text, profile.cp.text, profile.wlPercent.text });
        Assert.NotNull(profile.avata.sprite);
        Sent("ReceiveWave", 1);
        Assert.Contains(PhotonNetwork.SentRpcs, r => r.method == "ReceiveLoadDone");

        // The clock waits for the peer's scene; then both sides' wave, time and lives are shown.
        Engine.Run(1.2f);
        // With no ReceiveLoadDone from the peer, the clock still reads 000 after 1.2 seconds of
        // play.
        Assert.Equal("000", lives.txtTime.text);
        net.ReceiveLoadDone();
        net.ReceiveWave(1);
        net.ReceiveTimeInWave(7);
        net.ReceiveLife(2);
        Engine.Run(1.2f);
        // Once the peer's scene is ready, the clock counts, and it is shown with three digits.
        Assert.Equal("001", lives.txtTime.text);
        Sent("ReceiveTimeInWave", 1);
        // The peer's wave is shown with two digits and its time with three.
        Assert.Equal(new[] { "01", "007" }, new[] { peer.txtWave.text, peer.txtTime.text });
        // Peer life 2 leaves its first two markers on and hides the third.
        Assert.True(peer.life2.activeSelf);
        Assert.False(peer.life3.activeSelf);

        // The peer is out on wave 1: this side wins once it passes that wave.
        net.ReceiveLife(0);
        Host.Frames(2);
        // The peer being out does not end the match at once. This side must still pass the wave.
        Assert.Equal(GameManager.State.Playing, GameManager.state);
        Engine.Run(5);
        Assert.Equal(GameManager.State.WinMulti, GameManager.state);
        Sent("ReceiveWave", 2);
        Assert.Equal(2, PlayerPrefs.GetInt("WinMulti"));
        // Gold goes from 5000 to 7000, the 2000 shown on the win dialog. A loss takes it to 4000.
        Assert.Equal(7000, PlayerPrefs.GetInt("Gold"));
        Assert.Contains(("pvp", 1L), StandInSocial.scores);
        Assert.True(game.dialogWin.activeSelf);
        Assert.Equal("2000", game.dialogWin.GetComponent<MultiDialogWinLose>().gold.text);
        Host.NoErrors();
    }

    // Each gate answers with a prompt and starts nothing; its answer opens the way for the next tap.
    [Fact]
    public void OnlineButtonGatesLevelSignInConnectionAndGold()
    {
        // Signed out, not connected at start, with the 5000 stake so every gate can be reached.
        MultiChoseLevel chose = Open(false, false);
        GameObject button = chose.btnOnline5000.gameObject;
        PlayerPrefs.SetInt("Level", 4);
        button.SendMessage("OnMouseUpAsButton");
        Assert.Contains("4 levels", dialog.txtMesh.text);

        PlayerPrefs.SetInt("Level", 5);
        button.SendMessage("OnMouseUpAsButton");
        Assert.Contains("login", dialog.txtMesh.text);
        // After sign-in, Yes copies the user name into usernamePVP.
        Social.localUser.Authenticate(null);
        Host.Frames(1);
        dialog.OnClickYes();
        Assert.Equal("CommanderShepard", SingletonGame<GPSManager>.Instance.usernamePVP);

        button.SendMessage("OnMouseUpAsButton");
        Assert.Contains("Internet", dialog.txtMesh.text);
        Host.Frames(2);
        Assert.False(net.IsConnect());
        // While the Internet prompt is open the side stays unconnected. Choosing No is followed by
        // a connection.
        dialog.OnClickNo();
        Host.Frames(2);
        Assert.True(net.IsConnect());

        PlayerPrefs.SetInt("Gold", 4999);
        button.SendMessage("OnMouseUpAsButton");
        // 4999 gold is one short of the 5000 stake. Answering No enters no room and loads no
        // scene.
        Assert.Contains("gold", dialog.txtMesh.text);
        dialog.OnClickNo();
        Host.Frames(3);
        Assert.False(PhotonNetwork.inRoom);
        Assert.Equal(new[] { "EndLessChose" }, scenes.Skip(1));

        PlayerPrefs.SetInt("Gold", 5000);
        // Gold equal to the stake passes. The stake goes to ItemManager.goldMulti, a room is
        // joined and FindMatchMulti loads.
        button.SendMessage("OnMouseUpAsButton");
        Host.Frames(3);
        Assert.Equal(5000, ItemManager.goldMulti);
        Assert.True(PhotonNetwork.inRoom);
        Assert.Equal("FindMatchMulti", scenes.Last());
        Host.NoErrors();
    }

    // Ten waves ahead of the peer wins on the wave that makes it ten; ten behind loses at once.
    [Fact]
    public void TenWavesAheadWinsAndTenBehindLoses()
    {
        Match(false);
        net.ReceiveWave(1);
        // Stepping stops as soon as the state leaves Playing. The limit of 1500 steps bounds the
        // loop.
        for (int i = 0; i < 1500 && GameManager.state == GameManager.State.Playing; i++)
        {
            Engine.Step();
        }
        Assert.Equal(GameManager.State.WinMulti, GameManager.state);
        // The peer stays on wave 1, so reaching wave 11 puts this side ten ahead and wins.
        Sent("ReceiveWave", 11);
        Assert.Equal(7000, PlayerPrefs.GetInt("Gold"));

        Match(false);
        Engine.Run(2);
        // The peer on wave 10 is nine ahead and play goes on. Wave 11 makes it ten, and this side
        // loses.
        net.ReceiveWave(10);
        Host.Frames(2);
        Assert.Equal(GameManager.State.Playing, GameManager.state);
        net.ReceiveWave(11);
        Host.Frames(2);
        Assert.Equal(GameManager.State.LoseMulti, GameManager.state);
        Assert.Equal(2, PlayerPrefs.GetInt("LoseMulti"));
        Assert.Equal(4000, PlayerPrefs.GetInt("Gold"));
        Assert.True(game.dialogLose.activeSelf);
        Host.NoErrors();
    }

    /// <summary>
    /// Three LoseLife calls empty the three lives Place sets. Two frames follow so the state can
    /// change.
    /// </summary>
    static void Die()
    {
        lives.LoseLife();
        lives.LoseLife();
        lives.LoseLife();
        Host.Frames(2);
    }

    // Out of lives: this side waits while the peer plays on its wave and loses when the peer passes
    // it; with both out the higher wave wins, then the longer time in the wave. Leaving is out.
    [Fact]
    public void OutOfLivesComparesWaveThenTime()
    {
        Match(false);
        Engine.Run(2);
        net.ReceiveWave(1);
        Die();
        // This side is out but waits in Die, sending life 0, while the peer plays on wave 1.
        Assert.Equal(GameManager.State.Die, GameManager.state);
        Sent("ReceiveLife", 0);
        // The peer passing wave 1 ends the match as a loss for the side that is out.
        net.ReceiveWave(2);
        Host.Frames(2);
        Assert.Equal(GameManager.State.LoseMulti, GameManager.state);

        Match(false);
        // Five seconds of play here, against two in the other cases. The win over the peer's time
        // of 99 fits this side being on a higher wave.
        Engine.Run(5);
        net.ReceiveWave(1);
        Die();
        net.ReceiveTimeInWave(99);
        net.ReceiveLife(0);
        Host.Frames(2);
        Assert.Equal(GameManager.State.WinMulti, GameManager.state);

        Match(false);
        Engine.Run(2);
        net.ReceiveWave(1);
        net.ReceiveTimeInWave(5);
        Host.Frames(1);
        // The peer leaving does not end the match. This side keeps playing, and running out of
        // lives afterwards gives LoseMulti.
        PhotonNetwork.StandInPeerLeaves();
        Host.Frames(2);
        Assert.Equal(GameManager.State.Playing, GameManager.state);
        Die();
        Assert.Equal(GameManager.State.LoseMulti, GameManager.state);
        Host.NoErrors();
    }
}
