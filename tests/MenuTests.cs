/*
 * Drives the menu scripts through simulated clicks and key releases and checks saved prefs, static
 * game flags and scene objects. Each test starts from Home, which resets the engine and loads the
 * home scene with the given saved values. It then builds the objects a script needs with Obj, Pics
 * and Button and wires them into that script's fields. Click sends OnMouseUpAsButton to an object
 * and Escape releases the key and steps a frame, so scripts react as to real input. Statics kept
 * outside scene objects, ItemManager's loadout flags and Purchaser's store handles, are cleared by
 * hand before use.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using M = ButtonController.Method;

// Settings and pause, level select, loadout and go, the coin shop, the store.
public class MenuTests
{
    // The level select scene: levels 4..6 under a four-deep panel, the loadout dialog (item buttons, ship
    // slot and ship picker), the buy and confirm prompts, and the campaign/boss tabs.
    class LevelScene
    {
        /// <summary>
        /// Handles kept so a test can click parts of the built scene and read back what the scripts
        /// did to them.
        /// </summary>
        public GameObject custom, picker, boss, campaign;
        public LevelItem[] levels = new LevelItem[3];
        public ButtonController[] items = new ButtonController[5];
        public EventClickButton[] ships = new EventClickButton[6];
        public CheckBoss[] bosses = new CheckBoss[2];
        public EventClickButton bossTab, campaignTab;
        public ImageChange slot;
        public DialogBuyItem buy;
        public ButtonController buyYes;
        public DialogConfirm confirm;
    }

    // The home scene, loaded by ItemManager.Start with these saved values (key, value, ...).
    static void Home(params object[] prefs)
    {
        Host.Begin();
        // These loadout flags are static, held by the type rather than by a scene object, so one
        // test's picks would otherwise carry into the next.
        ItemManager.life = ItemManager.powerUp = ItemManager.activeBoom = false;
        // prefs alternate key and value, so ("Level", 5) sets Level to 5; an odd count would index
        // past the end, and a value that is not an int fails the cast.
        for (int i = 0; i < prefs.Length; i += 2)
        {
            PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
        }
        new GameObject().AddComponent<ItemManager>();
        Host.Frames(1);
    }

    /// <summary>
    /// Creates an empty object, optionally under parent; with active false it starts hidden, which
    /// is how dialogs and groups that scripts open later are set up.
    /// </summary>
    static GameObject Obj(GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject();
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Adds a SpriteRenderer and an ImageChange holding count separate 1x1 sprites, so a test can
    /// tell which index is shown by comparing the renderer's sprite with sprites[i].
    /// </summary>
    static ImageChange Pics(GameObject go, int count)
    {
        go.AddComponent<SpriteRenderer>();
        ImageChange images = go.AddComponent<ImageChange>();
        images.sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            images.sprites[i] = Sprite.Create(Texture2D.blackTexture, new Rect(0, 0, 1, 1), Vector2.zero);
        }
        return images;
    }

    /// <summary>
    /// A ButtonController on a new object, set to run method against gob when clicked.
    /// </summary>
    static ButtonController Button(M method, GameObject gob = null, GameObject parent = null)
    {
        ButtonController button = Obj(parent).AddComponent<ButtonController>();
        button.methodName = method;
        button.gob = gob;
        return button;
    }

    /// <summary>
    /// SendMessage calls OnMouseUpAsButton on each component of the object, which is how Unity
    /// reports a click released over it; the handler runs at once, before any frame.
    /// </summary>
    static void Click(Component c)
    {
        c.gameObject.SendMessage("OnMouseUpAsButton");
    }

    static void Escape()
    {
        // The key is released before the frame, so scripts reading input in Update see it during
        // that step.
        Engine.ReleaseKey(KeyCode.Escape);
        Host.Frames(1);
    }

    static DialogConfirm Confirm()
    {
        // The TextMesh sits on the dialog's own object, so tests read prompts straight from
        // confirm.txtMesh.
        DialogConfirm confirm = Obj().AddComponent<DialogConfirm>();
        confirm.txtMesh = confirm.gameObject.AddComponent<TextMesh>();
        return confirm;
    }

    static string Text(Component c)
    {
        // GetComponentInChildren also searches the object itself, so a TextMesh on c or on any
        // child is found.
        return c.GetComponentInChildren<TextMesh>().text;
    }

    static LevelScene Select()
    {
        LevelScene s = new LevelScene();
        s.confirm = Confirm();
        s.buy = Obj().AddComponent<DialogBuyItem>();
        s.buy.images = Pics(Obj(), 11);
        s.buy.goldText = Obj().AddComponent<TextMesh>();
        s.buyYes = Button(M.YesPopup, s.buy.gameObject);
        s.campaign = Obj();
        // row sits three objects below the campaign group, and each LevelItem under it is a
        // fourth.
        GameObject row = Obj(Obj(Obj(s.campaign))), ship = Obj();
        // The loadout dialog starts hidden; a level click or the test itself opens it.
        s.custom = Obj(null, false);
        for (int i = 0; i < 3; i++)
        {
            LevelItem level = s.levels[i] = Obj(row).AddComponent<LevelItem>();
            level.gameObject.AddComponent<Image>();
            level.level = 4 + i;
            level.obMove = ship;
            level.custom = s.custom;
            // One empty child per level; the lock check expects a locked level to hide it.
            Obj(level.gameObject);
        }
        DialogItemManager loadout = s.custom.AddComponent<DialogItemManager>();
        // This order fixes the item indexes the tests use: 0 life, 1 power, 2 super, 3 boom, 4
        // shield, matching the icon fields set below.
        M[] methods = { M.ActiveLife, M.ActivePower, M.ActiveSuper, M.ActiveBoom, M.ActiveShied };
        SpriteRenderer[] icons = new SpriteRenderer[5];
        for (int i = 0; i < 5; i++)
        {
            s.items[i] = Button(methods[i], null, s.custom);
            Pics(s.items[i].gameObject, 2);
            s.items[i].gob2 = Obj(s.items[i].gameObject);
            icons[i] = s.items[i].gob2.AddComponent<SpriteRenderer>();
            s.items[i].gob2.AddComponent<TextMesh>();
        }
        loadout.life = icons[0];
        loadout.powerUp = icons[1];
        loadout.superPower = icons[2];
        loadout.boom = icons[3];
        loadout.shied = icons[4];
        // The ship slot is a 7-sprite ImageChange nested inside a 2-sprite one under the dialog;
        // picking ship index 0 makes it show sprite 1.
        loadout.spaceShip = s.slot = Pics(Obj(Pics(Obj(s.custom), 2).gameObject), 7);
        // The picker starts hidden; tests open it before clicking a ship, and a pick closes it
        // again.
        s.picker = Obj(s.custom, false);
        DialogSpaceshipBegin picker = s.picker.AddComponent<DialogSpaceshipBegin>();
        picker.spaceShip = s.ships;
        picker.coutItem = new TextMesh[6];
        picker.spriteSpaceship = new SpriteRenderer[6];
        picker.showUi = s.slot;
        for (int i = 0; i < 6; i++)
        {
            s.ships[i] = Obj(s.picker).AddComponent<EventClickButton>();
            picker.coutItem[i] = s.ships[i].gameObject.AddComponent<TextMesh>();
            picker.spriteSpaceship[i] = s.ships[i].gameObject.AddComponent<SpriteRenderer>();
        }
        ChoselevelManager tabs = Obj().AddComponent<ChoselevelManager>();
        tabs.btnBoss = s.bossTab = Pics(Obj(), 1).gameObject.AddComponent<EventClickButton>();
        tabs.btnCampaign = s.campaignTab = Pics(Obj(), 1).gameObject.AddComponent<EventClickButton>();
        // Each tab has one sprite, so imgActive is the boss tab's and imgDeactive the campaign
        // tab's; after switching to campaign, the campaign tab shows the boss tab's sprite, the
        // active one.
        tabs.imgActive = s.bossTab.GetComponent<ImageChange>().sprites[0];
        tabs.imgDeactive = s.campaignTab.GetComponent<ImageChange>().sprites[0];
        tabs.groupBoss = s.boss = Obj(null, false);
        tabs.groupCampaign = s.campaign;
        tabs.dialogCustom = s.custom;
        for (int i = 0; i < 2; i++)
        {
            CheckBoss boss = s.bosses[i] = Obj(s.boss).AddComponent<CheckBoss>();
            // Bosses at levels 4 and 8: with Level saved as 5 only the first counts as reached.
            boss.lvBoss = 4 * (i + 1);
            boss.activeObj = Obj(boss.gameObject);
            boss.viewObj = Pics(Obj(boss.gameObject), 1).gameObject;
            // Starting black lets the test see a reached boss's view turn white.
            boss.viewObj.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0);
        }
        return s;
    }

    // Clears the store handles Purchaser keeps across resets, then starts it with these products.
    static void Store(params string[] ids)
    {
        foreach (string name in new[] { "m_StoreController", "m_StoreExtensionProvider" })
        {
            // Both fields are private statics, so reflection is used; nulling them makes Purchaser
            // set up a new store rather than keep the one from an earlier test.
            typeof(Purchaser).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        // Only gold gets a store price; the other ids fall back to defaultPrice, "$" plus the id's
        // length, so pack shows $4 and packsale $8.
        StandInStore.prices["gold"] = 0.99m;
        Purchaser purchaser = Obj().AddComponent<Purchaser>();
        foreach (string id in ids)
        {
            purchaser.m_IAPPackages.Add(new IAPPackage { productID = id, defaultPrice = "$" + id.Length });
        }
        // Two frames give the Purchaser's start time to run before any buttons are added.
        Host.Frames(2);
    }

    /// <summary>
    /// An InappButton for sku that grants coin, with its price label on the same object.
    /// </summary>
    static InappButton Buy(GameObject parent, string sku, int coin)
    {
        InappButton button = Obj(parent).AddComponent<InappButton>();
        button.sku = sku;
        button.coin = coin;
        button.coinText = button.gameObject.AddComponent<TextMesh>();
        return button;
    }

    /// <summary>
    /// Sound, music, control and drag-position toggles flip their saved values and views, and
    /// Escape acts according to the open panel, the back-button type and the game state.
    /// </summary>
    [Fact]
    public void SettingsAreStoredAndEscapePausesOrPrompts()
    {
        Home();
        string soundKey = EncryptManager.decode("MAAYQAc="), musicKey = EncryptManager.decode("LhoeRwA=");
        DialogConfirm confirm = Confirm();
        GameObject soundOn = Obj(), musicOn = Obj(), panel = Obj(null, false), front = Obj(), back = Obj(null, false);
        AudioSource click = Obj().AddComponent<AudioSource>(), music = Obj().AddComponent<AudioSource>();
        ButtonController sound = Button(M.Sound, soundOn);
        sound.sound = click.gameObject.AddComponent<SoundFollow>();
        music.gameObject.AddComponent<SoundFollow>().musicNotSound = true;
        UpdateTextValue[] labels = new UpdateTextValue[2];
        for (int i = 0; i < 2; i++)
        {
            labels[i] = Obj().AddComponent<UpdateTextValue>();
            labels[i].gameObject.AddComponent<TextMesh>();
            labels[i].position = i == 1;
            labels[i].textOn = "on";
            labels[i].textOff = "off";
        }
        CheckingTouch touch = Obj().AddComponent<CheckingTouch>();
        touch.title = Obj().AddComponent<TextMesh>();
        touch.content = Obj().AddComponent<TextMesh>();
        touch.boxButton = Obj().AddComponent<Collider2D>();
        touch.clButton = Obj().AddComponent<SpriteRenderer>();
        Host.Frames(1);
        // Starting state with nothing saved: music plays, the sound indicator shows, the control
        // label reads off and the touch box is disabled.
        Assert.True(music.isPlaying && soundOn.activeSelf);
        Assert.Equal("off", Text(labels[0]));
        Assert.False(touch.boxButton.enabled);

        Click(sound);
        Click(Button(M.Music, musicOn));
        Click(Button(M.Control, labels[0].gameObject));
        Click(Button(M.PositionDrag, labels[1].gameObject));
        // The click sound plays because sound is still on when Sound is clicked; the other effects
        // are checked a frame later.
        Assert.True(click.isPlaying);
        Host.Frames(1);
        // Each toggle stored 1, up from the unsaved 0.
        Assert.Equal(1, PlayerPrefs.GetInt(soundKey));
        Assert.Equal(1, PlayerPrefs.GetInt(musicKey));
        Assert.False(soundOn.activeSelf || musicOn.activeSelf || music.isPlaying);
        Assert.Equal("on", Text(labels[0]));
        Assert.Equal("on", Text(labels[1]));
        Assert.True(touch.boxButton.enabled);
        Assert.Equal(1f, touch.title.color.a);
        // With sound now off, a second Sound click plays nothing and turns sound back on, showing
        // its indicator again.
        click.Stop();
        Click(sound);
        Assert.False(click.isPlaying);
        Assert.True(soundOn.activeSelf);

        // Escape: no quit prompt over the open settings panel; once it is closed, the prompt and quit.
        EventBackButton quit = Obj().AddComponent<EventBackButton>();
        quit.obj = panel;
        // A type-2 back button swaps front and back on Escape, seen as back shown and front hidden
        // after the first Escape.
        EventBackButton swap = Obj().AddComponent<EventBackButton>();
        swap.type = 2;
        swap.obj = front;
        swap.obj2 = back;
        Click(Button(M.Setting, panel));
        Escape();
        Assert.DoesNotContain("quit", confirm.txtMesh.text ?? "");
        Assert.True(back.activeSelf && !front.activeSelf);
        Click(Button(M.ClosePopup, panel));
        Escape();
        Assert.Contains("quit", confirm.txtMesh.text);
        Click(Button(M.YesPopup, confirm.gameObject));
        Assert.True(Engine.QuitCalled);

        // In play Escape pauses (not once the level is over), Resume undoes it.
        GameObject pause = Obj(null, false);
        // This Pause button is never clicked; Escape alone opens the panel, and Resume is placed
        // inside it.
        Button(M.Pause, pause);
        ButtonController resume = Button(M.Resume, pause, pause);
        GameManager.state = GameManager.State.Playing;
        Escape();
        Assert.True(pause.activeSelf && ItemManager.isPause);
        // Pausing stops time and sound: timeScale and listener volume go to 0, and Resume sets
        // both back to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Click(resume);
        Assert.False(pause.activeSelf || ItemManager.isPause);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        // In the Win state Escape leaves the pause panel closed.
        GameManager.state = GameManager.State.Win;
        Escape();
        Assert.False(pause.activeSelf);
        Obj().AddComponent<EventBackButton>().type = 1;
        Escape();
        // Unity's == reports a destroyed object as null, so this shows pause no longer exists
        // after Escape with a type-1 back button present.
        Assert.True(pause == null);

        // Home from the pause panel: the home scene runs at full speed.
        GameManager.state = GameManager.State.Playing;
        // Pausing sets timeScale to 0, so the check after Home shows the next scene starts at full
        // speed.
        Click(Button(M.Pause, Obj(null, false)));
        Click(Button(M.Home));
        Host.Frames(1);
        Assert.Equal(1f, Time.timeScale);
        Host.NoErrors();
    }

    /// <summary>
    /// With Level saved as 5, level 4 is finished, 5 is current and 6 is locked.
    /// </summary>
    [Fact]
    public void LevelSelectOpensOnlyUnlockedLevels()
    {
        Home("Level", 5);
        GameManager.levelScene = 1;
        // Play loads the scene whose name is checked below; Select then builds that scene's
        // objects.
        Click(Button(M.Play));
        Host.Frames(1);
        Assert.Equal(EncryptManager.decode("IAcCXQYkDBUOCQ=="), SceneManager.GetActiveScene().name);
        LevelScene s = Select();
        Host.Frames(1);
        Image current = s.levels[1].GetComponent<Image>(), locked = s.levels[2].GetComponent<Image>();
        float alpha = current.color.a;
        // The current level's alpha differs three frames later, so its image animates; finished
        // levels stay opaque, and locked ones sit at 0.3 with their child hidden.
        Host.Frames(3);
        Assert.NotEqual(alpha, current.color.a);
        Assert.Equal(1f, s.levels[0].GetComponent<Image>().color.a);
        Assert.Equal(0.3f, locked.color.a);
        Assert.False(locked.transform.GetChild(0).gameObject.activeSelf);

        // A locked level ignores the click even after 2.5 s.
        Click(locked);
        Engine.Run(2.5f);
        Assert.Equal(1, GameManager.levelScene);
        Assert.False(s.custom.activeSelf);
        // Clicks on unlocked levels leave levelScene at 1 until the delay passes; then it becomes
        // 5 and the loadout opens.
        Click(s.levels[0]);
        Click(s.levels[1]);
        Assert.Equal(1, GameManager.levelScene);
        Engine.Run(2.5f);
        Assert.Equal(5, GameManager.levelScene);
        Assert.True(s.custom.activeSelf);

        // The boss tab answers after 2 s, and only from level 4; it uncovers the bosses seen so far.
        PlayerPrefs.SetInt("Level", 3);
        // Below the threshold the tab only raises a prompt naming the campaign, and the boss group
        // stays hidden.
        Click(s.bossTab);
        Assert.Contains("campaign", s.confirm.txtMesh.text);
        Assert.False(s.boss.activeSelf);
        PlayerPrefs.SetInt("Level", 5);
        Click(s.bossTab);
        Assert.True(s.boss.activeSelf);
        Assert.False(s.campaign.activeSelf || s.custom.activeSelf);
        // Level 5 reaches boss 4, so its cover is hidden and its view turned white, while boss 8
        // keeps its cover.
        Assert.False(s.bosses[0].activeObj.activeSelf);
        Assert.Equal(Color.white, s.bosses[0].viewObj.GetComponent<SpriteRenderer>().color);
        Assert.True(s.bosses[1].activeObj.activeSelf);
        Click(s.campaignTab);
        Assert.True(s.campaign.activeSelf && !s.boss.activeSelf);
        Assert.Equal(s.bossTab.GetComponent<ImageChange>().sprites[0], s.campaignTab.GetComponent<SpriteRenderer>().sprite);
        Host.NoErrors();
    }

    [Fact]
    public void LoadoutTakesStockOrGoldThenLoadsTheLevel()
    {
        Home("NumLife", 1, "NumSpaceship2", 1, "Gold", 500);
        LevelScene s = Select();
        s.custom.SetActive(true);
        Host.Frames(1);
        Assert.Equal("X1", Text(s.items[0]));
        // Life comes from the one in stock: the flag is set and the label drops from X1 to x0.
        Click(s.items[0]);
        Assert.True(ItemManager.life);
        Assert.Equal("x0", Text(s.items[0]));
        // No power in stock, so the buy dialog opens at 1000 gold, and Yes with only 500 grants
        // nothing.
        Click(s.items[1]);
        Assert.Equal("1000", s.buy.goldText.text);
        Click(s.buyYes);
        Assert.False(ItemManager.powerUp);
        // Gold becomes 500 + 1000 = 1500, and the second buy takes 1000, leaving the 500 checked
        // at the end.
        Singleton<GoldInapp>.Instance.UpdateGold(1000);
        Click(s.items[1]);
        Click(s.buyYes);
        Assert.True(ItemManager.powerUp);
        s.picker.SetActive(true);
        // Ship index 0 is ship 1, taken from NumSpaceship2 in stock, and the slot shows sprite 1.
        Click(s.ships[0]);
        Assert.False(s.picker.activeSelf);
        Assert.Equal(1, ItemManager.startShip);
        Assert.Equal(s.slot.sprites[1], s.slot.GetComponent<SpriteRenderer>().sprite);

        List<string> scenes = new List<string>();
        string loading = EncryptManager.decode("LwAMSgoGDg==");
        // Records each scene as it loads; when the loading scene appears it gets a
        // LoadingController on an Image object, and the level scene is expected to follow it.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            scenes.Add(scene.name);
            if (scene.name == loading)
            {
                Obj().AddComponent<Image>().gameObject.AddComponent<LoadingController>();
            }
        };
        Click(Button(M.StartGame));
        Host.Frames(8);
        Assert.Equal(new[] { loading, EncryptManager.decode("LwobSw8=") }, scenes);
        // Starting keeps the picks without refunds: stock stays used and gold stays at 500.
        Assert.True(ItemManager.life && ItemManager.powerUp);
        Assert.Equal(1, ItemManager.startShip);
        Assert.Equal(0, PlayerPrefs.GetInt("NumLife"));
        Assert.Equal(0, PlayerPrefs.GetInt("NumSpaceship2"));
        Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
        Host.NoErrors();
    }

    [Fact]
    public void LoadoutGivesBackOnToggleAndCancel()
    {
        Home("NumLife", 2, "NumBoom", 1, "NumSpaceship3", 1);
        LevelScene s = Select();
        s.custom.SetActive(true);
        Host.Frames(1);
        // Picking life a second time gives it back, so NumLife returns to 2.
        Click(s.items[0]);
        Click(s.items[0]);
        Assert.Equal(2, PlayerPrefs.GetInt("NumLife"));
        Click(s.items[0]);
        Click(s.items[3]);
        s.picker.SetActive(true);
        Click(s.ships[1]);
        Assert.Equal(1, PlayerPrefs.GetInt("NumLife"));
        Assert.Equal(0, PlayerPrefs.GetInt("NumBoom"));
        Assert.Equal(0, PlayerPrefs.GetInt("NumSpaceship3"));

        // Closing the dialog returns every pick: stock is restored, flags are cleared, startShip
        // goes back to 0 and the life button shows its unpicked sprite 0.
        Click(Button(M.ClosePopup, s.custom));
        Assert.Equal(2, PlayerPrefs.GetInt("NumLife"));
        Assert.Equal(1, PlayerPrefs.GetInt("NumBoom"));
        Assert.Equal(1, PlayerPrefs.GetInt("NumSpaceship3"));
        Assert.False(ItemManager.life || ItemManager.activeBoom);
        Assert.Equal(0, ItemManager.startShip);
        ImageChange life = s.items[0].GetComponent<ImageChange>();
        Assert.Equal(life.sprites[0], life.GetComponent<SpriteRenderer>().sprite);

        // Opened and closed with no ship picked: no ship is given.
        s.custom.SetActive(true);
        // startShip is 0 here, and closing must not credit a ship for it.
        Click(Button(M.ClosePopup, s.custom));
        Assert.Equal(0, PlayerPrefs.GetInt("NumSpaceship1"));
        Host.NoErrors();
    }

    [Fact]
    public void CoinShopSpendsGoldOnStock()
    {
        Home("Gold", 2500);
        GoldInapp gold = Obj().AddComponent<GoldInapp>();
        gold.mesh = Obj().AddComponent<TextMesh>();
        ItemController shop = Obj().AddComponent<ItemController>();
        // Fills each public field of ItemController with a new component of that field's type, so
        // every button and label exists without naming each one.
        foreach (FieldInfo field in typeof(ItemController).GetFields())
        {
            field.SetValue(shop, Obj().AddComponent(field.FieldType));
        }
        Host.Frames(1);
        Assert.Equal("2500", gold.mesh.text);
        Click(shop.btnPower);
        Click(shop.btnSpaceship3);
        Click(shop.btnHeath);
        // 2500 falls to 500 after power and spaceship 3; the health buy then changes nothing,
        // leaving NumLife at 0 and its label at X0.
        Assert.Equal("500", gold.mesh.text);
        Assert.Equal(1, PlayerPrefs.GetInt("NumPower"));
        Assert.Equal(1, PlayerPrefs.GetInt("NumSpaceship3"));
        Assert.Equal(0, PlayerPrefs.GetInt("NumLife"));
        Assert.Equal("X1", shop.power.text);
        Assert.Equal("X1", shop.spaceShip3.text);
        Assert.Equal("X0", shop.heath.text);
        Host.NoErrors();
    }

    [Fact]
    public void StoreGrantsOnlyPaidPurchases()
    {
        Home("ItemSale", 1);
        Store("gold", "pack", "packsale");
        DialogConfirm confirm = Confirm();
        DialogInapp shop = Obj().AddComponent<DialogInapp>();
        shop.coins = Pics(Obj(), 2).gameObject.AddComponent<EventClickButton>();
        shop.packs = Pics(Obj(), 2).gameObject.AddComponent<EventClickButton>();
        shop.items = Pics(Obj(), 2).gameObject.AddComponent<EventClickButton>();
        shop.groupCoins = Obj(shop.gameObject);
        shop.groupPacks = Obj(shop.gameObject);
        shop.groupItems = Obj(shop.gameObject);
        InappButton gold = Buy(shop.groupCoins, "gold", 5000), pack = Buy(shop.groupPacks, "pack", 1);
        Host.Frames(1);
        // Gold shows its store price; pack shows its default, "$" plus its length of 4.
        Assert.Equal("$0.99", gold.coinText.text);
        Assert.Equal("$4", pack.coinText.text);
        // InApp opens the coin group first; a tab click switches groups, and the chosen tab shows
        // sprite 1.
        Click(Button(M.InApp));
        Assert.True(shop.groupCoins.activeSelf && !shop.groupPacks.activeSelf);
        Click(shop.packs);
        Assert.True(shop.groupPacks.activeSelf && !shop.groupCoins.activeSelf);
        Assert.Equal(shop.packs.GetComponent<ImageChange>().sprites[1], shop.packs.GetComponent<SpriteRenderer>().sprite);

        Click(shop.coins);
        // Before payment is allowed, the purchase fails: the confirm shows one message and no gold
        // is given; once paid, the other message shows and the button's 5000 coins are saved.
        Click(gold);
        Host.Frames(1);
        Assert.Equal(EncryptManager.decode("Mw4UQwYGHUMtBAdCUg=="), confirm.txtMesh.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
        StandInStore.pays = true;
        Click(gold);
        Host.Frames(1);
        Assert.Equal(EncryptManager.decode("Mw4UQwYGHUM4EA1NFhscTg=="), confirm.txtMesh.text);
        Assert.Equal(5000, PlayerPrefs.GetInt("Gold"));

        // The sale dialog shows the sale pack at the sale price; No closes it, Yes buys that pack.
        DialogSaleItem sale = Obj().AddComponent<DialogSaleItem>();
        // Starts at y 10; Show slides it to 0 over the frames, and No or Yes moves it back to 10.
        sale.transform.position = new Vector3(0, 10, 0);
        sale.pack = new[] { Obj(sale.gameObject, false), Obj(sale.gameObject, false) };
        InappButton bundle = Buy(sale.pack[1], "pack", 7);
        bundle.saleactive = Obj(bundle.gameObject, false);
        bundle.saleactive.AddComponent<TextMesh>();
        Host.Frames(1);
        // Show gets the saved ItemSale, 1, the index of the pack that holds bundle.
        sale.Show(PlayerPrefs.GetInt("ItemSale"));
        Host.Frames(10);
        Assert.Equal(0f, sale.transform.position.y);
        // The sale label keeps pack's own price, $4, while the main label switches to packsale's
        // $8.
        Assert.Equal("$4", Text(bundle.saleactive.transform));
        Assert.Equal("$8", bundle.coinText.text);
        Click(Button(M.NoPopup, sale.gameObject));
        Assert.Equal(10f, sale.transform.position.y);
        Assert.False(sale.pack[1].activeSelf);
        sale.Show(1);
        Host.Frames(10);
        // Yes buys the sale pack with payment still allowed; the grant shows as 10 shields saved
        // and 10 in ItemManager.numPower.
        Click(Button(M.YesPopup, sale.gameObject));
        Host.Frames(1);
        Assert.Equal(10f, sale.transform.position.y);
        Assert.Equal(10, PlayerPrefs.GetInt("NumShield"));
        Assert.Equal(10, ItemManager.numPower);
        Host.NoErrors();
    }
}
