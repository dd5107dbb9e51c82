using System.IO;
using System.Linq;
using com.spacepuppy.AdManager;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using M = ButtonController.Method;

// Campaign play and what follows a level.
public class CampaignTests
{
    /// <summary>
    /// Decodes with the game's own EncryptManager, so keys, tags, prefab and scene names match the
    /// ones the game looks up.
    /// </summary>
    static string D(string s) { return EncryptManager.decode(s); }
    /// <summary>
    /// Export sets these keys of every flight entry to false; it sets the keys in flyTimes to 0.5.
    /// </summary>
    static readonly string[] flyFlags = { "ChwuWxUNGw==", "DwACXjMJHQs=", "CwYZegwuBRo=", "CRoAXjcHKgsKFw==", "DgAbSzcHKgsKFw==", "DQoaehoYDA==" };
    static readonly string[] flyTimes = { "BwoBTxo8AA4ONhpPARw=", "BxofTxcBBg0mChhL", "BxofTxcBBg0jDBo=", "BwoBTxoiHA4b", "BxofTxcBBg0mChhLJwcsBxUX" };
    /// <summary>
    /// Scene sets these fields (the enemy test also sets ship), and each Scene call replaces them,
    /// so they always refer to the latest scene.
    /// </summary>
    static GameObject ship, title, confirm, win, lose, pauseAds;

    // A fresh data folder of this test run holding the Resources folders the spawners read.
    internal static void DataFolder()
    {
        // The process id keeps separate test processes apart. An existing folder of this process
        // is deleted first, so each call (one per Scene) starts with empty folders.
        Application.dataPath = Path.Combine(Path.GetTempPath(), "campaign-tests" + System.Environment.ProcessId);
        if (Directory.Exists(Application.dataPath))
        {
            Directory.Delete(Application.dataPath, true);
        }
        // The first of these two Resources folders is also the prefix of the asset path Export
        // registers its flight data under.
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources", D("Jw4ZTyYGDA4SSg==")));
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources", D("Jw4ZTzEHCgg8BBhLXA==")));
    }

    /// <summary>
    /// Each prefab also gets a Collider2D, so its instances can be passed as the other collider of
    /// OnTriggerEnter2D, as Shoot and Hit do.
    /// </summary>
    internal static GameObject Prefab<T>(string name) where T : Component
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.AddComponent<T>();
        prefab.AddComponent<Collider2D>();
        return prefab;
    }

    // The scene's pool (PoolUtils.POOL_KEY) holding the given prefabs.
    internal static SpawnPool Pool(params GameObject[] prefabs)
    {
        // The object stays inactive while the name and prefab list are filled in, so the pool
        // already has them when it is enabled. Bonuses and PoolUtils.Spawn find it under this
        // name.
        GameObject go = new GameObject("Pool");
        go.SetActive(false);
        SpawnPool pool = go.AddComponent<SpawnPool>();
        pool.poolName = PoolUtils.POOL_KEY;
        pool.prefabs.AddRange(prefabs.Select(p => p.transform));
        go.SetActive(true);
        return pool;
    }

    static GameObject Child(GameObject parent, string name = "child", bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    // An enemy layout exported with the project's exporter (Space), and its flight paths.
    static void Export(string name, params int[] percents)
    {
        // Each percent gives one inactive enemy under the layout, worth 100 points and with 1 hp,
        // plus one flight entry in the JSON list, in the same order.
        GameObject layout = new GameObject(name);
        JsonData fly = JsonMapper.ToObject("[]");
        foreach (int p in percents)
        {
            Enemy e = Child(layout, "e", false).AddComponent<Enemy>();
            e.hp = 1;
            e.percentBonus = p;
            e.pointForDie = 100;
            e.isFire = true;
            JsonData f = new JsonData();
            foreach (string k in flyFlags) f[D(k)] = false;
            foreach (string k in flyTimes) f[D(k)] = 0.5;
            f[D("FwAZTw84CBcDFg==")] = 2;
            // Count is read before Add, so entry 0 gets x0 = x1 = 0 and entry 1 gets 1. y0 and y1
            // are 5 and 3 for every entry.
            f["x0"] = f["x1"] = fly.Count;
            f["y0"] = 5;
            f["y1"] = 3;
            fly.Add(f);
        }
        // This is the exporter. Scene releases Space for one frame to make it run, then destroys
        // the layouts.
        layout.AddComponent<CreateDataChicken>();
        Engine.RegisterAsset(D("Jw4ZTyYGDA4SSg==") + D("Mw4ZRhBH") + name, new TextAsset(fly.ToJson()));
    }

    static ButtonController Button(GameObject parent, M method, GameObject gob = null)
    {
        // The child is named after the method. gob is the object the button acts on, and gob2 is
        // always the parent.
        ButtonController b = Child(parent, method.ToString()).AddComponent<ButtonController>();
        b.methodName = method;
        b.gob = gob;
        b.gob2 = parent;
        return b;
    }

    static void Click(GameObject parent, M method)
    {
        // First throws if no button with this method exists under parent (inactive ones included).
        // The frame afterwards lets the click's effects run.
        parent.GetComponentsInChildren<ButtonController>(true).First(b => b.methodName == method).SendMessage("OnMouseUpAsButton");
        Host.Frames(1);
    }

    // The campaign play scene of a level with its waves: wave 9 holds two enemies (drop chances 0 and
    // 100), the others one enemy that never drops; wave 1 also holds an egg.
    static GameManager Scene(int level, int waves)
    {
        // These flags are static, so without this reset values from an earlier test or Scene call
        // would carry over.
        GameManager.levelScene = level;
        ItemManager.powerUp = ItemManager.superPower = ItemManager.isInvi = ItemManager.isClickReplayBoss = false;
        ItemManager.startShip = 0;
        DataFolder();
        Export("one", 0);
        Export("two", 0, 100);
        // One frame with Space released lets both exporters run. Their layouts are then destroyed,
        // so only enemies spawned by the waves remain.
        Engine.ReleaseKey(KeyCode.Space);
        Host.Frames(1);
        foreach (CreateDataChicken c in Object.FindObjectsOfType<CreateDataChicken>()) Object.Destroy(c.gameObject);

        GameObject enemy = Prefab<Enemy>(D("JgEIQxomDBQ="));
        enemy.AddComponent<EnemyFly>();
        Child(Child(enemy), "image").AddComponent<SpriteRenderer>().gameObject.AddComponent<ImageChange>().sprites = new Sprite[1];
        GameObject bullet = Prefab<BulletController>(D("IRoBQjMECBoOFw=="));
        bullet.tag = D("ARoBQg==");
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<Rigidbody2D>();
        bullet.GetComponent<BulletController>().coll = new[] { bullet.GetComponent<Collider2D>() };
        bullet.GetComponent<BulletController>().imageBull = new Sprite[8];
        GameObject bonus = Prefab<BonusController>(D("IQADWxA="));
        bonus.AddComponent<SpriteRenderer>();
        bonus.GetComponent<BonusController>().sprites = new Sprite[9];
        bonus.GetComponent<BonusController>().speed = 1;
        // All five prefabs go into the one pool PoolUtils.Spawn draws from, including the enemy
        // bullet prefab that Hit spawns.
        Pool(enemy, bullet, bonus, Prefab<EBull>(D("IRoBQiYGDA4S")), Prefab<EffectRelease>(D("JhcdQgwbAAwF")));
        GameObject first = null;
        // The loop counts down, so first ends on wave 1, which gets the egg. Wave 9 reads layout
        // "two" and every other wave reads "one". For level 8 the last name ends in "8-9".
        for (int w = waves; w > 0; w--)
        {
            first = Prefab<ConfigEndless>(D("LwobSw8=") + level + "-" + w);
            first.AddComponent<SpawnEnemy>().nameData = w == 9 ? "two" : "one";
            Engine.RegisterAsset(first.name, first);
        }
        EggController egg = Child(first, "egg").AddComponent<EggController>();
        egg.hp = egg.speed = 1;
        egg.point = 50;
        // After Shoot the first test finds this prefab's clone, chick(Clone).
        egg.chicken = Engine.Prefab("chick");

        ship = new GameObject("Ship");
        ship.tag = D("MwMMVwYa");
        ship.transform.position = new Vector3(0, -4, 0);
        ship.AddComponent<Player>();
        PowerController power = ship.AddComponent<PowerController>();
        power.pc = ship.AddComponent<PlayerController>();
        power.mesh = ship.AddComponent<TextMesh>();
        LifeManager life = new GameObject("Life").AddComponent<LifeManager>();
        // Three lives with one icon each; Hit(3) in the revive test uses them all.
        life.life = 3;
        life.life1 = Child(life.gameObject);
        life.life2 = Child(life.gameObject);
        life.life3 = Child(life.gameObject);
        Score score = new GameObject("Score").AddComponent<Score>();
        score.tag = D("MAwCXAY=");
        score.mesh = score.gameObject.AddComponent<TextMesh>();
        new GameObject("ChickenKill").AddComponent<AudioSource>().gameObject.AddComponent<SoundFollow>();
        confirm = new GameObject("Confirm");
        confirm.AddComponent<DialogConfirm>().txtMesh = confirm.AddComponent<TextMesh>();
        pauseAds = new GameObject("PauseAds");
        // Its ResumeAds button is the one Revive clicks to set time running again.
        pauseAds.transform.position = new Vector3(0, 10, 0);
        pauseAds.AddComponent<DialogPauseAds>();
        Button(pauseAds, M.ResumeAds);

        LevelManager levels = new GameObject("Levels").AddComponent<LevelManager>();
        // LevelManager plays this many waves, and the title shows wave/total, for example 1/9 and
        // then 9/9 in the first test.
        levels.waveLength = waves;
        levels.titleWave = title = Child(levels.gameObject, "title", false);
        title.AddComponent<tk2dTextMesh>();

        win = new GameObject("Win");
        win.SetActive(false);
        DialogWinController dialog = win.AddComponent<DialogWinController>();
        dialog.score = score;
        dialog.time = new GameObject("Time").AddComponent<TimeController>();
        // Five rolling numbers make children 0 to 4 of Win: score, time, bonus score, total and
        // high score. The ui child made after them is child 5. The tests read children 3, 4 and 5
        // by index, so this order must stay.
        GameObject[] rolls = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            rolls[i] = Child(win, "roll", false);
            rolls[i].AddComponent<RollNumber>().mesh = rolls[i].AddComponent<TextMesh>();
        }
        dialog.obScore = rolls[0];
        dialog.obTime = rolls[1];
        dialog.obBonusScore = rolls[2];
        dialog.obTotalScore = rolls[3];
        dialog.obHighScore = rolls[4];
        dialog.ui = Child(win, "ui", false);
        // Restart starts inactive and is the gob of every win button. The replay part of the
        // next-level test clicks its StartGame button.
        GameObject restart = new GameObject("Restart");
        restart.SetActive(false);
        Button(restart, M.StartGame);
        foreach (M m in new[] { M.HomeVictory, M.NextVictory, M.ReplayVictory, M.DoubleGold, M.NextLevel })
            Button(dialog.ui, m, restart);
        lose = new GameObject("Lose");
        lose.SetActive(false);
        // Relife is made first, so it is child 0 of Lose, the child the revive test reads by
        // index.
        foreach (M m in new[] { M.Relife, M.RelifeGold, M.Home })
            Button(lose, m, lose);

        GameObject go = new GameObject("GameManager");
        // The dialog and gold fields are filled while the object is inactive, so they are set
        // before GameManager is enabled.
        go.SetActive(false);
        GameManager gm = go.AddComponent<GameManager>();
        gm.dialogWin = win;
        gm.dialogLose = lose;
        gm.goldObj = Child(go, "gold", false);
        go.SetActive(true);
        return gm;
    }

    // The engine meets each enemy and egg on screen with one of the player's bullets.
    static void Shoot()
    {
        // The same bullet collider is sent to every enemy and egg. Export and Scene give them 1
        // hp, so this single hit is meant to kill each one.
        foreach (Component target in Object.FindObjectsOfType<Enemy>().Concat<Component>(Object.FindObjectsOfType<EggController>()).ToArray())
        {
            target.gameObject.SendMessage("OnTriggerEnter2D", Object.FindObjectOfType<BulletController>().GetComponent<Collider2D>());
        }
    }

    // Enemy bullets meet the ship.
    static void Hit(int times)
    {
        for (int i = 0; i < times; i++)
        {
            // Each hit is a fresh enemy bullet spawned at the ship through the pool. The one frame
            // after all hits lets lives and dialogs update.
            ship.SendMessage("OnTriggerEnter2D", PoolUtils.Spawn(D("IRoBQiYGDA4S"), ship.transform.position, Quaternion.identity).GetComponent<Collider2D>());
        }
        Host.Frames(1);
    }

    static int Bonuses()
    {
        // Inactive instances are counted too, so a bonus already picked up and deactivated still
        // counts.
        return PoolManager.Pools[PoolUtils.POOL_KEY].GetComponentsInChildren<BonusController>(true).Length;
    }

    [Fact]
    public void CampaignLevelPlaysItsWavesToTheWin()
    {
        Host.Begin();
        Host.Managers();
        GameManager gm = Scene(8, 9);
        // Stored best of 100 for level 8. The high score roll is set to roll as a high score, and
        // star is a child under it.
        PlayerPrefs.SetInt(D("KwYKRjALBhEO") + 8, 100);
        RollNumber best = win.transform.GetChild(4).GetComponent<RollNumber>();
        best.hightScore = true;
        best.end = 5;
        GameObject star = Child(best.gameObject);
        // Four seconds bring wave 1, whose enemy has already fired by then.
        Engine.Run(4);
        Assert.Equal("1/9", title.GetComponent<tk2dTextMesh>().text);
        Assert.Single(Object.FindObjectsOfType<Enemy>());
        Assert.NotEmpty(Object.FindObjectsOfType<EBull>());
        Shoot();
        Assert.Empty(Object.FindObjectsOfType<Enemy>());
        Assert.NotNull(GameObject.Find("chick(Clone)"));
        Assert.NotEmpty(Object.FindObjectsOfType<EffectRelease>());
        // 150 is the enemy's 100 points plus the egg's 50.
        Assert.Equal(150, Singleton<Score>.Instance.score);
        // Waves 2 to 8 hold one enemy each: 150 + 7 × 100 = 850. Their drop chance is 0, so no
        // bonus appears.
        for (int w = 2; w <= 8; w++)
        {
            Engine.Run(4);
            Shoot();
        }
        Assert.Equal(850, Singleton<Score>.Instance.score);
        Assert.Equal(0, Bonuses());
        Assert.Equal(GameManager.State.Playing, GameManager.state);

        // Wave 9 of level 8: the first kill drops the scripted ship, the sure-drop enemy a bonus.
        Engine.Run(4);
        Assert.Equal("9/9", title.GetComponent<tk2dTextMesh>().text);
        Assert.Equal(2, Object.FindObjectsOfType<Enemy>().Length);
        Shoot();
        Assert.Equal(2, Bonuses());
        // Type 4 is the dropped ship. Touching it sets the ship's bullet type to 4 and puts the
        // bonus away.
        BonusController ship4 = Object.FindObjectsOfType<BonusController>().First(b => b.type == 4);
        ship.SendMessage("OnTriggerEnter2D", ship4.GetComponent<Collider2D>());
        Assert.Equal(4, ship.GetComponent<PlayerController>().typeBull);
        Assert.False(ship4.gameObject.activeSelf);

        // Three frames after the last kill reach the win. The win saves gold, unlocks level 9 and
        // sets statusFirstGame.
        Host.Frames(3);
        Assert.Equal(GameManager.State.Win, GameManager.state);
        Assert.Equal(105, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(9, PlayerPrefs.GetInt("Level"));
        Assert.True(ItemManager.statusFirstGame);
        Assert.True(gm.goldObj.activeSelf);
        // timebonus is read now and compared later to show that the timer stopped at the win.
        int time = Singleton<TimeController>.Instance.timebonus;
        Engine.Run(1.5f);
        // After 1.5 s the high score roll shows the old best, 100.
        Assert.Equal("100", best.mesh.text);
        Engine.Run(4.5f);
        Assert.Equal(time, Singleton<TimeController>.Instance.timebonus);
        // The score is 1050 (850 plus the two wave-9 enemies) plus a bonus of 10000 less 15 per
        // unit of time. With time 40 that is 1050 + 10000 - 600 = 10450.
        int total = 1050 + 10000 - 15 * time;
        Assert.Equal(total, PlayerPrefs.GetInt(D("KwYKRjALBhEO") + 8));
        Assert.Equal(total + "", win.transform.GetChild(3).GetComponent<TextMesh>().text);
        Assert.True(win.transform.GetChild(5).gameObject.activeSelf);

        // Shown again over a lower stored best: the same total, and the new best blinks, then stops.
        PlayerPrefs.SetInt(D("KwYKRjALBhEO") + 8, 0);
        // Switching Win off and on starts its count-up again over the same score.
        win.SetActive(false);
        win.SetActive(true);
        Engine.Run(8);
        Assert.Equal(total, PlayerPrefs.GetInt(D("KwYKRjALBhEO") + 8));
        // With star switched off by hand, ten frames must not switch it back on.
        star.SetActive(false);
        for (int i = 0; i < 10; i++)
        {
            Host.Frames(1);
            Assert.False(star.activeSelf);
        }
        Host.NoErrors();
    }

    // An enemy as the spawner sets it up: its fire loop, its stun and its jumps at the ship.
    [Fact]
    public void EnemyFiresEveryTwoSecondsAtMostAndJumpsAndStunsOneAtATime()
    {
        Host.Begin();
        GameObject prefab = Prefab<Enemy>(D("JgEIQxomDBQ="));
        prefab.AddComponent<EnemyFly>();
        Child(Child(prefab), "image").AddComponent<SpriteRenderer>().gameObject.AddComponent<ImageChange>().sprites = new Sprite[1];
        Pool(prefab, Prefab<EBull>(D("IRoBQiYGDA4S")));
        ship = new GameObject("Ship");
        ship.tag = D("MwMMVwYa");
        ship.transform.position = new Vector3(0, -4, 0);
        // Spawned through the pool at (0, 3, 0), the enemy then gets its values from SetInfo and
        // starts with StartNew, as the spawner does.
        Transform t = PoolUtils.Spawn(D("JgEIQxomDBQ="), new Vector3(0, 3, 0), Quaternion.identity);
        Enemy enemy = t.GetComponent<Enemy>();
        EnemyFly fly = t.GetComponent<EnemyFly>();
        enemy.SetInfo(100, 0, 0, 0, 1, true, true, 1, 0, 0.5f);
        enemy.StartNew(0);
        // At most one shot per two seconds leaves room for three shots in 5.9 s (for example at 0,
        // 2 and 4 s), but not a fourth, which would need 6 s.
        Engine.Run(5.9f);
        Assert.Equal(3, Object.FindObjectsOfType<EBull>().Length);

        // Stunned, then reused: the next stun holds it still again.
        Vector3[] path = { new Vector3(0, 3, 0), new Vector3(1, 3, 0) };
        fly.StartFly(path, false, false, 1, true, 1, false, 0, false, 0, false, 0, 1, 5);
        // Stun comes right after the first StartFly, and the second StartFly reuses the same
        // enemy. The later Stun must still freeze it.
        fly.Stun();
        fly.StartFly(path, false, false, 1, true, 1, false, 0, false, 0, false, 0, 1, 5);
        Engine.Run(0.5f);
        fly.Stun();
        Vector3 at = t.position;
        Engine.Run(0.5f);
        Assert.Equal(at, t.position);

        // A hit jump runs past the time of the planned jump: one jump, then back to the path's end.
        Engine.Run(2.5f);
        // The hit comes 2.5 s later. 2.1 s after it the enemy must sit at path[1], (1, 3, 0).
        enemy.TakeDamage(1);
        Engine.Run(2.1f);
        Assert.Equal(path[1], t.position);
        Host.NoErrors();
    }

    // The ship control: the settings chosen on home steer the ship; a lifted finger slows time and shows the bomb.
    [Fact]
    public void ShipFollowsTheFingerAndLiftingItShowsTheBombInSlowMotion()
    {
        Host.Begin();
        Host.Managers();
        PlayerPrefs.SetInt(D("IQoKRw0="), 1);
        new GameObject("Items").AddComponent<ItemManager>();
        Host.Frames(1);
        GameObject home = new GameObject("Settings");
        home.AddComponent<TextMesh>();
        home.AddComponent<UpdateTextValue>();
        GameObject paused = Child(home, "paused", false);
        foreach (M m in new[] { M.Control, M.PositionDrag })
            Button(home, m, home);
        Button(home, M.Pause, paused);
        Button(home, M.Resume, paused);
        // Each click toggles its setting. Here the two clicks give drag control with the ship
        // above the finger, and the later clicks switch the settings back.
        Click(home, M.Control);
        Click(home, M.PositionDrag);
        ItemManager.activeBoom = true;
        Scene(1, 2);
        GameObject cam = new GameObject("Camera");
        cam.tag = D("Lg4EQCAJBAYZBA==");
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraFollow>();
        ItemInGamePlay items = Child(ship, "items", false).AddComponent<ItemInGamePlay>();
        items.objBoom = Child(items.gameObject, "boom", false);
        items.objInvisiable = Child(items.gameObject, "shield", false);
        items.objShied = Child(items.gameObject, "shieldOn", false);
        items.source = items.gameObject.AddComponent<AudioSource>();
        // ItemInGamePlay is switched on only after its objects and sound are set.
        items.gameObject.SetActive(true);
        Engine.Run(4);
        Assert.Single(Object.FindObjectsOfType<Enemy>());

        // Drag control, finger below: the ship sits above the finger, inside the play area.
        Engine.PressPointer(360, 640);
        Host.Frames(1);
        // A press at (360, 640) gives (0, 1, 0) here. The same press with the finger above gives
        // (0, -1, 0) later, so the offset is 1 unit either way.
        Assert.Equal(new Vector3(0, 1, 0), ship.transform.position);
        Engine.MovePointer(720, 0);
        Host.Frames(1);
        // The corner (720, 0) lies outside the play area, so the ship stops at x 2.1 and y -4.
        Assert.Equal(new Vector3(2.1f, -4, 0), ship.transform.position);

        // Lifted: slow motion and the armed bomb; touched again: full speed, no button.
        Engine.ReleasePointer();
        Host.Frames(1);
        // The bomb button shows because ItemManager.activeBoom was set before the scene.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.True(items.objBoom.activeSelf);
        Engine.PressPointer(360, 640);
        Host.Frames(1);
        Assert.Equal(1, Time.timeScale);
        Assert.False(items.objBoom.activeSelf);
        Engine.ReleasePointer();
        Host.Frames(1);
        items.BoomClick();
        // After BoomClick the bomb clears every enemy, and time stays slowed because no finger is
        // down.
        Engine.Run(15, 0.5f);
        Assert.Empty(Object.FindObjectsOfType<Enemy>());
        Assert.Equal(0.1f, Time.timeScale);

        // Drag control, finger above; then touch control, where the ship follows the finger's movement.
        Click(home, M.PositionDrag);
        Engine.PressPointer(360, 640);
        Host.Frames(1);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new Vector3(0, -1, 0), ship.transform.position);
        Click(home, M.Control);
        Engine.MovePointer(450, 800);
        Host.Frames(1);
        // Touch control moves the ship by the finger's movement. Going from (360, 640) to (450,
        // 800), 90 and 160 pixels, moves it by (0.703125, 1.25), from (0, -1) to (0.703125, 0.25).
        Assert.Equal(new Vector3(0.703125f, 0.25f, 0), ship.transform.position);

        // Paused, and after the win, a finger changes nothing.
        Engine.ReleasePointer();
        Click(home, M.Pause);
        Engine.PressPointer(0, 0);
        Host.Frames(1);
        Engine.ReleasePointer();
        Host.Frames(1);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Vector3(0.703125f, 0.25f, 0), ship.transform.position);
        Click(home, M.Resume);
        Engine.Run(4);
        Shoot();
        Engine.Run(6);
        Assert.Equal(GameManager.State.Win, GameManager.state);
        Engine.PressPointer(0, 0);
        Engine.Run(1);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new Vector3(0.703125f, 0.25f, 0), ship.transform.position);
        Host.NoErrors();
    }

    /// <summary>
    /// Four seconds bring the only wave's enemy and the egg, Shoot kills both, and six seconds more
    /// reach the win.
    /// </summary>
    static void Win(int level)
    {
        Scene(level, 1);
        Engine.Run(4);
        Shoot();
        Engine.Run(6);
        Assert.Equal(GameManager.State.Win, GameManager.state);
    }

    /// <summary>
    /// Clicking a revive button closes Lose and leaves time at 0 until PauseAds' ResumeAds is
    /// clicked. Play then resumes with one life.
    /// </summary>
    static void Revive(M method)
    {
        Click(lose, method);
        Engine.Run(0.3f);
        Assert.False(lose.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Click(pauseAds, M.ResumeAds);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(GameManager.State.Playing, GameManager.state);
        Assert.Equal(1, Singleton<LifeManager>.Instance.life);
    }

    [Fact]
    public void AfterAWinNextReplayOrHomeWithRatePromptOnFirstWins()
    {
        Host.Begin();
        // Interstitials are enabled, so interstitialsShown counts where the win buttons choose to
        // show one.
        Host.Managers().GetComponent<AdmobManager>().admobConfig.interShow = true;
        string home = D("KwAASw=="), levels = D("IAcCXQYkDBUOCQ==");
        PlayerPrefs.SetInt("LevelBoss", 8);
        Win(4);
        // Winning level 4 leaves the stored boss level at 8 rather than lowering it.
        Assert.Equal(8, PlayerPrefs.GetInt("LevelBoss"));
        // DoubleGold leaves 30 gold. HomeVictory on this first win then asks to rate, and No goes
        // home without an interstitial.
        Click(win, M.DoubleGold);
        Assert.Equal(30, PlayerPrefs.GetInt("Gold"));
        Click(win, M.HomeVictory);
        Assert.Contains("Rate", confirm.GetComponent<TextMesh>().text);
        confirm.GetComponent<DialogConfirm>().OnClickNo();
        Host.Frames(1);
        Assert.Equal(home, SceneManager.GetActiveScene().name);
        Assert.Equal(0, AdsManager.Instance.interstitialsShown);

        // Level 4 won again: no prompt, an interstitial, then the next level's select screen.
        Win(4);
        Click(win, M.NextVictory);
        Assert.Equal(1, AdsManager.Instance.interstitialsShown);
        Assert.Equal(5, GameManager.levelScene);
        Assert.Equal(levels, SceneManager.GetActiveScene().name);

        // First win of level 7, rated: the store page opens and the level restarts.
        Win(7);
        Click(win, M.ReplayVictory);
        confirm.GetComponent<DialogConfirm>().OnClickYes();
        Assert.Equal(1, PlayerPrefs.GetInt("RateGame"));
        Assert.Single(Engine.OpenedUrls);
        Assert.False(win.activeSelf);
        Click(GameObject.Find("Restart"), M.StartGame);
        Assert.Equal(D("LwAMSgoGDg=="), SceneManager.GetActiveScene().name);

        // After the last level, next goes home without an ad; its boss is unlocked.
        Win(60);
        // All four boss values reach 60: the two stored in PlayerPrefs and the two ItemManager
        // fields.
        Assert.Equal(new[] { 60, 60, 60, 60 }, new[] { PlayerPrefs.GetInt("LevelBoss"), PlayerPrefs.GetInt("LevelBossSee"), ItemManager.lvBoss, ItemManager.lvBossSee });
        Click(win, M.NextLevel);
        Assert.Equal(60, GameManager.levelScene);
        Assert.Equal(home, SceneManager.GetActiveScene().name);
        Assert.Equal(1, AdsManager.Instance.interstitialsShown);
        Host.NoErrors();
    }

    [Fact]
    public void ReviveComesOncePerLevelAndTheLifeItemGivesOneMore()
    {
        Host.Begin();
        Host.Managers();
        // 3000 gold, of which the gold revive takes 2000, leaving the 1000 checked below.
        Singleton<GoldInapp>.Instance.UpdateGold(3000);
        Scene(3, 1);
        Hit(3);
        Assert.Equal(GameManager.State.GameOver, GameManager.state);
        Assert.True(lose.activeSelf);
        Revive(M.RelifeGold);
        Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));

        // Dead again in the same level: the revive button hides and gold is refused.
        Hit(1);
        Assert.True(lose.activeSelf);
        // Child 0 of Lose is the Relife button, the first one Scene makes under it.
        Assert.False(lose.transform.GetChild(0).gameObject.activeSelf);
        Click(lose, M.RelifeGold);
        Assert.Contains("once", confirm.GetComponent<TextMesh>().text);
        Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
        Click(lose, M.Home);

        // The next play of a level revives again, by video, or by an ad when no video is ready.
        Scene(3, 1);
        Hit(3);
        Revive(M.Relife);
        Assert.Equal(1, AdsManager.Instance.videosShown);
        Hit(1);
        Click(lose, M.Home);
        Scene(3, 1);
        Hit(3);
        // A request made while fill is false leaves no video ready. Fill is then restored, Revive
        // still succeeds, and videosShown stays 1.
        AdsManager.Instance.fill = false;
        AdsManager.Instance.RequestRewardBasedVideo();
        AdsManager.Instance.fill = true;
        Revive(M.Relife);
        Assert.Equal(1, AdsManager.Instance.videosShown);
        Hit(1);
        Click(lose, M.Home);

        // The loadout's life item: one life more than the scene gives, with its icon, spent on this play.
        ItemManager.life = true;
        Scene(3, 1);
        LifeManager lives = Object.FindObjectOfType<LifeManager>();
        // The scene is set to 2 lives with the third icon off, so the item's extra life shows as
        // life3 switched back on.
        lives.life = 2;
        lives.life3.SetActive(false);
        Host.Frames(1);
        Assert.True(lives.life3.activeSelf);
        Assert.False(ItemManager.life);
        // With 3 lives, two hits leave the game running.
        Hit(2);
        Assert.Equal(GameManager.State.Playing, GameManager.state);
        Host.NoErrors();
    }
}
