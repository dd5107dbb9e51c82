/*
 * Plays endless and boss rounds with the game's components inside a scene built by hand. MakeData
 * writes wave, rock and path data through the game's data makers. Scene lays out the pool, player,
 * score, timer and a GameManager, and Boss adds a boss that moves from a start point. Time moves
 * through Host.Frames and Engine.Run, and shots and hits are sent as OnTriggerEnter2D messages
 * rather than coming from physics contacts. Keys, tags and resource names are read through
 * EncryptManager.decode (D). Scene is called again from sceneLoaded handlers whenever a test loads
 * a scene.
 */
using System;
using System.IO;
using com.spacepuppy.AdManager;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// Endless, the boss fight, bomb and shield: a play scene's objects, run by frames.
public class EndlessBossTests
{
    static string D(string s) { return EncryptManager.decode(s); }

    static GameObject Go(string name = "", bool active = true, Transform parent = null)
    {
        // Active state and parent are set right away, so a component added later to an inactive
        // object does not wake until the object is activated.
        GameObject go = new GameObject(name);
        go.SetActive(active);
        go.transform.parent = parent;
        return go;
    }

    static T Add<T>(string name = "", bool active = true, Transform parent = null) where T : Component
    {
        return Go(name, active, parent).AddComponent<T>();
    }

    static GameObject Pooled(SpawnPool pool, string name, params Type[] types)
    {
        // Components go on the prefab before it is listed in the pool's prefabs, so every copy
        // spawned later carries them.
        GameObject p = Engine.Prefab(name);
        foreach (Type t in types) p.AddComponent(t);
        pool.prefabs.Add(p.transform);
        return p;
    }

    // Waves made at run time where SpawnEnemy and SpawnRock read them: enemies with CreateDataChicken
    // (Space), rocks with CreateDataRock (the object is named as the file), paths with LitJson.
    static void MakeData()
    {
        foreach (string r in new[] { "Jw4ZTyYGDA4SSg==", "Jw4ZTzEHCgg8BBhLXA==" })
            Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources", D(r)));
        CreateDataChicken chickens = Add<CreateDataChicken>("EndlessWave");
        CreateDataRock rocks = Add<CreateDataRock>("EndlessRocks.json");
        JsonData fly = JsonMapper.ToObject("[]");
        // Two enemies and two rocks, one in each column x = 0 and x = 1. Each enemy gets a path
        // entry with the same index.
        for (int i = 0; i < 2; i++)
        {
            Enemy e = Add<Enemy>("e", true, chickens.transform);
            e.hp = 2;
            e.pointForDie = 50;
            Stone s = Add<Stone>("s", true, rocks.transform);
            s.hp = s.speed = 1;
            s.pointForDie = 20;
            s.transform.localPosition = new Vector3(i, 8, 0);
            // Each path entry sets its flags false, four numbers to 0, one to 1 and one count to
            // 2, and runs from (i, 3) to (i, 2).
            JsonData f = new JsonData();
            foreach (string k in new[] { "ChwuWxUNGw==", "DwACXjMJHQs=", "CwYZegwuBRo=", "CRoAXjcHKgsKFw==", "DgAbSzcHKgsKFw==", "DQoaehoYDA==" })
                f[D(k)] = false;
            foreach (string k in new[] { "BwoBTxo8AA4ONhpPARw=", "BxofTxcBBg0jDBo=", "BwoBTxoiHA4b", "BxofTxcBBg0mChhLJwcsBxUX" })
                f[D(k)] = 0.0;
            f[D("BxofTxcBBg0mChhL")] = 1.0;
            f[D("FwAZTw84CBcDFg==")] = 2;
            f["x0"] = f["x1"] = (double)i;
            f["y0"] = 3.0;
            f["y1"] = 2.0;
            fly.Add(f);
        }
        // The path list is registered as a TextAsset under the decoded folder, prefix and
        // EndlessWave, the name SpawnEnemy reads through nameData.
        Engine.RegisterAsset(D("Jw4ZTyYGDA4SSg==") + D("Mw4ZRhBH") + "EndlessWave", new TextAsset(fly.ToJson()));
        // After the Space release, one step runs the makers. They and their children are then
        // destroyed, and Destroy only takes effect at the end of the next step, so no maker enemy
        // or rock is left in the scene.
        Engine.ReleaseKey(KeyCode.Space);
        Engine.Step();
        Object.Destroy(chickens.gameObject);
        Object.Destroy(rocks.gameObject);
        Engine.Step();
        GameObject wave = Engine.Prefab("wave");
        wave.AddComponent<ConfigEndless>();
        wave.AddComponent<SpawnEnemy>().nameData = "EndlessWave";
        // Only the waves the rules pick: first two waves of levels 5..8, and wave 13 of a resumed run.
        foreach (string n in new[] { "5-1", "6-1", "7-1", "8-1", "5-2", "6-2", "7-2", "8-2", "11-3" })
            Engine.RegisterAsset(D("LwobSw8=") + n, wave);
    }

    // The play scene: pool, player, score, time, camera, kill sound, and a GameManager woken after
    // its mode flag is set; endless adds the LevelManager and DialogEndless, boss the two results.
    static GameManager Scene(bool endless)
    {
        // Static flags outlive scenes, so item states left by an earlier run are cleared first.
        ItemManager.isInvi = ItemManager.powerUp = ItemManager.superPower = ItemManager.isClickReplayBoss = false;
        SpawnPool pool = Add<SpawnPool>(PoolUtils.POOL_KEY);
        // The pooled enemy gets a body child whose ImageChange holds one sprite slot.
        GameObject enemy = Pooled(pool, D("JgEIQxomDBQ="), typeof(Enemy), typeof(EnemyFly), typeof(Collider2D));
        ImageChange img = Add<ImageChange>("img", true, Go("body", true, enemy.transform).transform);
        img.sprites = new Sprite[1];
        img.gameObject.AddComponent<SpriteRenderer>();
        Pooled(pool, D("JhcdQgwbAAwF"));
        Pooled(pool, "EffBossHit");
        // The rock prefab's SpriteRenderer sits on a child object.
        Add<SpriteRenderer>("r", true, Pooled(pool, D("MQAORQ=="), typeof(Stone)).transform);
        GameObject bullet = Pooled(pool, D("IRoBQjMECBoOFw=="), typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Collider2D), typeof(BulletController));
        bullet.tag = D("ARoBQg==");
        // The bullet gets seven sprite slots, and its own collider is the only entry of coll.
        bullet.GetComponent<BulletController>().imageBull = new Sprite[7];
        bullet.GetComponent<BulletController>().coll = new[] { bullet.GetComponent<Collider2D>() };

        PlayerController player = Add<PlayerController>("Ship");
        player.tag = D("MwMMVwYa");
        player.transform.position = new Vector3(0, -4, 0);
        LifeManager life = Add<LifeManager>();
        life.life = 3;
        life.life1 = new GameObject();
        life.life2 = new GameObject();
        life.life3 = new GameObject();
        Score score = Add<Score>();
        score.tag = D("MAwCXAY=");
        score.mesh = score.gameObject.AddComponent<TextMesh>();
        TimeController time = Add<TimeController>();
        CameraFollow cam = Add<CameraFollow>();
        cam.tag = D("Lg4EQCAJBAYZBA==");
        // CameraFollow is there for its tag, but it is disabled, so its Update does not run.
        cam.enabled = false;
        Add<SoundFollow>("ChickenKill").gameObject.AddComponent<AudioSource>();

        // The GameManager is added to an inactive object so endless and bossCampaign are set
        // before its Awake. Activating it at the end wakes it with the mode and dialogs in place.
        GameManager gm = Add<GameManager>("GameManager", false);
        gm.endless = endless;
        gm.bossCampaign = !endless;
        if (endless)
        {
            LevelManager lm = Add<LevelManager>();
            lm.endless = true;
            lm.titleWave = Add<tk2dTextMesh>().gameObject;
            // The endless lose dialog reads score and time and shows its numbers through four
            // RollNumber objects.
            DialogEndless dialog = Add<DialogEndless>("DialogEndless", false);
            dialog.score = score;
            dialog.time = time;
            dialog.obScore = Roll();
            dialog.obTime = Roll();
            dialog.obWave = Roll();
            dialog.obHighWave = Roll();
            // Only the high-wave roll is flagged highWave.
            dialog.obHighWave.GetComponent<RollNumber>().highWave = true;
            dialog.ui = new GameObject();
            gm.dialogLose = dialog.gameObject;
        }
        else
        {
            gm.dialogWin = BossResult(true);
            gm.dialogLose = BossResult(false);
        }
        gm.gameObject.SetActive(true);
        return gm;
    }

    static GameObject Roll()
    {
        // Each roll starts inactive and has its own TextMesh.
        RollNumber r = Add<RollNumber>("", false);
        r.mesh = r.gameObject.AddComponent<TextMesh>();
        return r.gameObject;
    }

    // DialogBossCampaign with its replay button under ui (the button hides its grandparent).
    static GameObject BossResult(bool win)
    {
        DialogBossCampaign d = Add<DialogBossCampaign>("", false);
        d.isWin = win;
        d.time = Add<TextMesh>();
        d.gold = Add<TextMesh>();
        d.timeObj = d.time.gameObject;
        d.goldObj = d.gold.gameObject;
        d.ui = Go("ui", false, d.transform);
        Add<ButtonController>("Replay", true, d.ui.transform).methodName = ButtonController.Method.Replay;
        return d.gameObject;
    }

    static Enemy Boss()
    {
        // The boss sits under a BossCampain object. With hp 4, one shot leaves the hp bar at 3/4.
        Enemy boss = Add<Enemy>("Boss", true, Add<BossCampain>().transform);
        boss.boss = true;
        boss.hp = 4;
        boss.hpBoss = new GameObject();
        boss.gameObject.AddComponent<UbhSpaceship>();
        BossMove move = boss.gameObject.AddComponent<BossMove>();
        move.startPoint = new GameObject().transform;
        move.startPoint.position = new Vector3(0, 3, 0);
        // The BossMove start point is (0, 3).
        move.coutMove = 2;
        return boss;
    }

    // A player bullet in flight meets the target (the engine's trigger).
    static void Shoot(Component target)
    {
        // Six frames pass first, so FindObjectOfType can find a bullet whose collider is handed to
        // the target.
        Host.Frames(6);
        target.SendMessage("OnTriggerEnter2D", Object.FindObjectOfType<BulletController>().GetComponent<Collider2D>());
    }

    static void Hit(Component player)
    {
        // Hands the player an enemy's collider, as if that enemy had touched the ship.
        player.SendMessage("OnTriggerEnter2D", Object.FindObjectOfType<Enemy>().GetComponent<Collider2D>());
    }

    [Fact]
    public void EndlessWavesAreSavedResumedHarderAndBestWaveKept()
    {
        Host.Begin();
        Host.Managers();
        MakeData();
        Scene(true);
        Host.Frames(1);
        tk2dTextMesh title = SingletonGame<LevelManager>.Instance.titleWave.GetComponent<tk2dTextMesh>();
        // The run starts at wave 1, stored under the encoded wave key, and counts one endless
        // play.
        Assert.Equal("1", title.text);
        Assert.Equal(1, PlayerPrefs.GetInt(D("MA4bSzQJHwY=")));
        Assert.Equal(1, PlayerPrefs.GetInt("timesPlayEndless"));
        // After 2.2 seconds both enemies of the first wave are in, each with hp 2.
        Engine.Run(2.2f);
        Enemy[] wave = Object.FindObjectsOfType<Enemy>();
        Assert.Equal(2, wave.Length);
        Assert.Equal(2f, wave[0].hp);
        foreach (Enemy e in wave)
        {
            Shoot(e);
            Shoot(e);
        }
        // With both enemies dead, the title moves to wave 2 and the stored wave becomes 2.
        Engine.Run(1.2f);
        Assert.Equal("2", title.text);
        Assert.Equal(2, PlayerPrefs.GetInt(D("MA4bSzQJHwY=")));

        // Three hits end the run: gold is a tenth of the score, the waves passed are the best.
        Engine.Run(2.2f);
        PlayerController player = Object.FindObjectOfType<PlayerController>();
        for (int i = 0; i < 3; i++)
            Hit(player);
        Engine.Run(4.5f);
        DialogEndless result = Object.FindObjectOfType<DialogEndless>();
        // Gold 10 is a tenth of the score of 100 from two enemies worth 50 each. The best wave
        // becomes 1, the one passed.
        Assert.Equal(10, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("maxWavePassEndless"));
        Assert.Equal(1, PlayerPrefs.GetInt(D("KwYKRjQJHwY=")));
        Assert.Equal("1", result.obHighWave.GetComponent<RollNumber>().mesh.text);
        Assert.True(result.ui.activeSelf);

        // Revived, the run goes on with its score: the next game over pays only the gold not paid yet.
        Add<ButtonController>().methodName = ButtonController.Method.ResumeAds;
        Object.FindObjectOfType<ButtonController>().SendMessage("OnMouseUpAsButton");
        Enemy enemy = Object.FindObjectOfType<Enemy>();
        Shoot(enemy);
        Shoot(enemy);
        int score = Singleton<Score>.Instance.score;
        Hit(player);
        Engine.Run(4.5f);
        // Gold and DTEndless both end at score/10 in total, so the second game over adds only
        // score/10 - 10.
        Assert.Equal(score / 10, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(score / 10, PlayerPrefs.GetInt("DTEndless"));

        // The endless chooser, offline: gated at level 4; a revived run (flag 1) may be resumed.
        MultiChoseLevel chooser = Add<MultiChoseLevel>("", false);
        chooser.btnOffline = Add<EventClickButton>();
        chooser.btnOnline1000 = chooser.btnOnline3000 = chooser.btnOnline5000 = Add<EventClickButton>();
        chooser.gameObject.SetActive(true);
        DialogConfirm confirm = Add<DialogConfirm>();
        confirm.txtMesh = confirm.gameObject.AddComponent<TextMesh>();
        SceneManager.sceneLoaded += (s, m) => Scene(true);
        Host.Frames(2);
        // Level 3 is below the gate, so the button only sets the confirm message.
        PlayerPrefs.SetInt("Level", 3);
        chooser.btnOffline.SendMessage("OnMouseUpAsButton");
        Assert.StartsWith("Please pass 3", confirm.txtMesh.text);
        PlayerPrefs.SetInt("Level", 5);
        // With the revived-run flag at 1, the button asks about resuming. Answering No sets the
        // flag back to 0.
        PlayerPrefs.SetInt(D("MA4bSyQJBAY="), 1);
        chooser.btnOffline.SendMessage("OnMouseUpAsButton");
        confirm.OnClickNo();
        Assert.Equal(0, PlayerPrefs.GetInt(D("MA4bSyQJBAY=")));
        PlayerPrefs.SetInt(D("MA4bSyQJBAY="), 1);
        // With wave 13 stored, answering Yes loads the scene at wave 13 and counts a second
        // endless play.
        PlayerPrefs.SetInt(D("MA4bSzQJHwY="), 13);
        PlayerPrefs.SetInt(D("MA4bSy0dBCwNMg9YFg=="), 2);
        chooser.btnOffline.SendMessage("OnMouseUpAsButton");
        confirm.OnClickYes();
        Host.Frames(2);
        Assert.Equal(D("LwAMSgoGDiYFASJLABs="), SceneManager.GetActiveScene().name);
        Assert.Equal("13", SingletonGame<LevelManager>.Instance.titleWave.GetComponent<tk2dTextMesh>().text);
        Assert.Equal(2, PlayerPrefs.GetInt("timesPlayEndless"));
        Engine.Run(2.2f);
        // The wave-13 enemy has hp 10, compared with 2 in wave 1.
        Assert.Equal(10f, Object.FindObjectOfType<Enemy>().hp);
        Host.NoErrors();
    }

    [Fact]
    public void BossKillPaysStarsAndGoldByDifficultyAndReplays()
    {
        Host.Begin();
        Host.Managers();
        // Level 3's boss at difficulty 2, shown as Medium, with one star already earned.
        GameManager.levelScene = 3;
        GameManager.difficultLevelBoss = 2;
        PlayerPrefs.SetInt("StarBoss3", 1);
        // With no ad fill, the replay below loads the scene straight away.
        AdsManager.Instance.fill = false;
        ModeTxt mode = Add<ModeTxt>("", false);
        mode.mesh = mode.gameObject.AddComponent<TextMesh>();
        mode.gameObject.SetActive(true);
        Assert.Equal("Medium", mode.mesh.text);
        int loads = 0;
        GameManager gm = Scene(false);
        Enemy boss = Boss();
        // Each load rebuilds the scene and boss and adds one to loads, so gm and boss always point
        // at the current ones.
        SceneManager.sceneLoaded += (s, m) =>
        {
            loads++;
            gm = Scene(false);
            boss = Boss();
        };

        // After 3.1 seconds the boss is at y 3 and has moved right of x 0.
        Engine.Run(3.1f);
        Assert.Equal(3f, boss.transform.position.y, 3);
        Assert.True(boss.transform.position.x > 0);
        Shoot(boss);
        Host.Frames(1);
        Assert.Equal(0.75f, boss.hpBoss.transform.localScale.x);
        for (int i = 0; i < 3; i++)
            Shoot(boss);
        Engine.Run(2);
        // The fourth hit wins. StarBoss3 rises from 1 to the difficulty 2, 1200 gold is paid and
        // shown, and the score stays 0.
        Assert.Equal(GameManager.State.Win, GameManager.state);
        Assert.Equal(2, PlayerPrefs.GetInt("StarBoss3"));
        Assert.Equal(1200, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("+1200", gm.dialogWin.GetComponent<DialogBossCampaign>().gold.text);
        Assert.Equal(0, Singleton<Score>.Instance.score);

        // Replay without an interstitial loads the boss scene at once; a repeat win pays a tenth.
        gm.dialogWin.GetComponentInChildren<ButtonController>().SendMessage("OnMouseUpAsButton");
        Host.Frames(1);
        Assert.Equal(1, loads);
        Assert.Equal("BossCampaign", SceneManager.GetActiveScene().name);
        for (int i = 0; i < 4; i++)
            Shoot(boss);
        // A second bullet in the same step as the killing one: the boss dies once.
        BulletController second = PoolUtils.Spawn<BulletController>(D("IRoBQjMECBoOFw=="), boss.transform.position, Quaternion.identity);
        second.dmg = 1;
        boss.SendMessage("OnTriggerEnter2D", second.GetComponent<Collider2D>());
        Engine.Run(2);
        // Both boss kills are counted once each. The star stays 2, and the repeat win adds 120, a
        // tenth of 1200, to reach 1320.
        Assert.Equal(2, AchivermentManager.coutBossKill);
        Assert.Equal(2, PlayerPrefs.GetInt("StarBoss3"));
        Assert.Equal(1320, PlayerPrefs.GetInt("Gold"));

        // With an interstitial ready, it is shown and the GameManager loads the scene after it.
        AdsManager.Instance.fill = true;
        Singleton<AdmobManager>.Instance.admobConfig.interShow = true;
        gm.dialogWin.GetComponentInChildren<ButtonController>().SendMessage("OnMouseUpAsButton");
        // With fill on, the replay click shows one interstitial, and the scene loads on the next
        // frame.
        Assert.Equal(1, AdsManager.Instance.interstitialsShown);
        Host.Frames(1);
        Assert.Equal(2, loads);
        Assert.False(ItemManager.isClickReplayBoss);
        Host.NoErrors();
    }

    [Fact]
    public void BombDestroysEveryEnemyAndRockAndShieldLastsTenSeconds()
    {
        Host.Begin();
        Host.Managers();
        MakeData();
        Scene(true);
        // SpawnRock reads the rock data MakeData wrote under EndlessRocks.
        Add<SpawnRock>().nameData = "EndlessRocks";
        Engine.Run(2.3f);
        Assert.Equal(2, Object.FindObjectsOfType<Enemy>().Length);
        Assert.Equal(2, Object.FindObjectsOfType<Stone>().Length);

        // The item buttons show in the slow motion of a lifted finger, both when both are armed.
        ItemManager.activeBoom = ItemManager.activeInvi = true;
        // The item buttons are checked at a time scale of 0.1.
        Time.timeScale = 0.1f;
        ItemInGamePlay items = Add<ItemInGamePlay>("", false, new GameObject().transform);
        items.objBoom = Go("", false);
        items.objInvisiable = Go("", false);
        items.objShied = Go("", false);
        items.source = items.gameObject.AddComponent<AudioSource>();
        items.gameObject.SetActive(true);
        Host.Frames(1);
        Assert.True(items.objBoom.activeSelf && items.objInvisiable.activeSelf);
        // With both items armed, the bomb button sits at x -150.
        Assert.Equal(-150f, items.objBoom.transform.localPosition.x);

        // The bomb clears two enemies at 50 points and two rocks at 20 points: 140. It also leaves
        // isInvi on until the next run of Engine.Run.
        items.BoomClick();
        Assert.False(items.objBoom.activeSelf);
        Engine.Run(11, 0.5f);
        Assert.Empty(Object.FindObjectsOfType<Enemy>());
        Assert.Empty(Object.FindObjectsOfType<Stone>());
        Assert.Equal(140, Singleton<Score>.Instance.score);
        Assert.True(ItemManager.isInvi);
        Engine.Run(11, 0.5f);
        Assert.False(ItemManager.isInvi);
        Assert.False(items.objBoom.activeSelf);
        // With the bomb spent, only the shield button stays, now at y 150.
        Assert.Equal(Vector3.up * 150, items.objInvisiable.transform.localPosition);

        // The shield: hits cost no life for ten (scaled) seconds.
        items.InviClick();
        Assert.True(items.objShied.activeSelf);
        Engine.Run(95, 0.5f);
        PlayerController player = Object.FindObjectOfType<PlayerController>();
        // Inside the shield time a hit leaves all 3 lives.
        Hit(player);
        Assert.Equal(3, Singleton<LifeManager>.Instance.life);
        Engine.Run(6, 0.5f);
        Assert.False(items.objShied.activeSelf);
        // Once the shield object is hidden, a hit costs one life, leaving 2.
        Hit(player);
        Assert.Equal(2, Singleton<LifeManager>.Instance.life);
        Host.NoErrors();
    }
}
