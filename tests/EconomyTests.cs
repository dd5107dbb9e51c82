/*
 * Drives the economy screens through Unity components built by hand in each test. Helpers create
 * objects, fill the fields the components read, and fake clicks by sending OnMouseUpAsButton. Each
 * test starts from Host.Begin, may add the shared managers with Host.Managers, and then advances
 * frames with Host.Frames or simulated seconds with Engine.Run. It then checks PlayerPrefs keys,
 * static fields and transforms. Saved progress such as Gold, Day, Year and DayReturn lives in
 * PlayerPrefs, so helpers write those keys before a component's Start reads them.
 */
using System;
using System.Collections.Generic;
using com.spacepuppy.AdManager;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

// Daily gift, daily tasks, achievements, ads, sign-in and boards, Facebook.
public class EconomyTests
{
    /// <summary>
    /// The object takes the component type's name. Because the new object is active, AddComponent
    /// runs the component's Awake before this returns.
    /// </summary>
    static T Add<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    static ButtonController Button(ButtonController.Method method)
    {
        // ButtonController chooses its action from methodName, so the field is set here, before
        // any click message is sent.
        ButtonController button = Add<ButtonController>();
        button.methodName = method;
        return button;
    }

    static void Click(Component c)
    {
        // Sends the message Unity delivers when a collider is clicked and released over the same
        // object, so the click handler runs without any input.
        c.SendMessage("OnMouseUpAsButton");
    }

    static int Gold()
    {
        // A Gold key that was never written reads as 0.
        return PlayerPrefs.GetInt("Gold");
    }

    static SoundFollow Sound(string name = "Sound")
    {
        GameObject go = new GameObject(name);
        // The AudioSource is added before SoundFollow, so it is already on the object when
        // SoundFollow's Awake runs.
        go.AddComponent<AudioSource>();
        return go.AddComponent<SoundFollow>();
    }

    // A picture with two states (0 and 1); Shown tells which one it shows (-1: none yet).
    static ImageChange Picture()
    {
        ImageChange pic = Add<ImageChange>();
        pic.gameObject.AddComponent<SpriteRenderer>();
        pic.gameObject.AddComponent<Image>();
        // Both sprites cut the same 4x4 corner of one texture but are separate Sprite objects, so
        // Shown can tell the two states apart by reference.
        Texture2D t = Texture2D.blackTexture;
        pic.sprites = new[] { Sprite.Create(t, new Rect(0, 0, 4, 4), Vector2.zero), Sprite.Create(t, new Rect(0, 0, 4, 4), Vector2.zero) };
        return pic;
    }

    static int Shown(Component c)
    {
        // Looks up the renderer's current sprite in sprites. A renderer with no sprite, or with
        // one that is not in the list, gives -1.
        return Array.IndexOf(c.GetComponent<ImageChange>().sprites, c.GetComponent<SpriteRenderer>().sprite);
    }

    // The LoadStart managers with ItemManager, whose Start opens the home scene.
    static void Home()
    {
        Host.Begin();
        Host.Managers().AddComponent<ItemManager>();
        // One frame lets ItemManager's Start run before the test goes on.
        Host.Frames(1);
    }

    /// <summary>
    /// Stores the last gift day as day of year plus year, together with the cycle position. Gift
    /// tests set these keys before a DailyGiftManager starts.
    /// </summary>
    static void LastGift(DateTime day, int dayReturn)
    {
        PlayerPrefs.SetInt("Day", day.DayOfYear);
        PlayerPrefs.SetInt("Year", day.Year);
        PlayerPrefs.SetInt("DayReturn", dayReturn);
    }

    // The home scene's gift panel, waiting above the screen.
    static DailyGiftManager Gift()
    {
        DailyGiftManager gift = Add<DailyGiftManager>();
        // The tests read y 14 as hidden and y 0 as shown.
        gift.transform.position = new Vector3(0, 14, 0);
        // One picture per day of the seven-day cycle. dayReturn picks the day, as the asserts on
        // listChange show.
        gift.listChange = new ImageChange[7];
        for (int i = 0; i < 7; i++)
        {
            gift.listChange[i] = Picture();
        }
        gift.accept = Add<EventClickButton>();
        gift.begin = Sound();
        gift.makeEnd = Sound();
        gift.gold = new GameObject();
        // The gold object starts hidden.
        gift.gold.SetActive(false);
        return gift;
    }

    /// <summary>
    /// The last gift was yesterday at position 0. A first panel runs one frame and is destroyed,
    /// then a second one slides down to y 0 and moves the cycle to dayReturn 1. Day one is marked
    /// claimed while day two is still unset.
    /// </summary>
    [Fact]
    public void DailyGiftPaysTodayOnceThenOffersASale()
    {
        Home();
        LastGift(DateTime.Now.AddDays(-1), 0);
        DialogSaleItem sale = Add<DialogSaleItem>();
        sale.transform.position = new Vector3(0, 14, 0);
        // All nine packs start hidden, so the only active pack afterwards is the one the sale
        // dialog turned on.
        sale.pack = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            sale.pack[i] = new GameObject();
            sale.pack[i].SetActive(false);
        }
        // A launch closed without accepting leaves the cycle's day for the next launch.
        DailyGiftManager closed = Gift();
        Host.Frames(1);
        UnityEngine.Object.Destroy(closed.gameObject);
        DailyGiftManager gift = Gift();
        Host.Frames(20);
        Assert.Equal(0f, gift.transform.position.y, 3);
        Assert.Equal(1, DailyGiftManager.dayReturn);
        Assert.Equal(1, Shown(gift.listChange[0]));
        Assert.Equal(-1, Shown(gift.listChange[1]));

        // A second click checks that accept pays once: 1000 gold and one NumPower. Day two's
        // picture then switches to state 1.
        Click(gift.accept);
        Click(gift.accept);
        Assert.Equal(1000, Gold());
        Assert.Equal(1, PlayerPrefs.GetInt("NumPower"));
        Assert.Equal(1, Shown(gift.listChange[1]));
        // After 2.5 simulated seconds the gift panel is back at y 14. The sale dialog is at y 0
        // and shows the pack whose index was saved under ItemSale.
        Engine.Run(2.5f);
        Assert.Equal(14f, gift.transform.position.y, 3);
        Assert.Equal(0f, sale.transform.position.y, 3);
        Assert.True(sale.pack[PlayerPrefs.GetInt("ItemSale")].activeSelf);

        // Back home the same day: the panel stays away and pays nothing.
        DailyGiftManager again = Gift();
        // The panel has no gift to give today, so a click on accept pays nothing and the panel
        // stays at y 14.
        Host.Frames(20);
        Click(again.accept);
        Assert.Equal(14f, again.transform.position.y, 3);
        Assert.Equal(1000, Gold());
        Host.NoErrors();
    }

    [Fact]
    public void GiftCycleWrapsAndTasksResetOnANewDay()
    {
        Home();
        // First run: day 0 of the cycle, today stored.
        Gift();
        Host.Frames(1);
        // With no stored day, the first run starts at position 0 and saves today's DayOfYear.
        Assert.Equal(0, DailyGiftManager.dayReturn);
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("Day"));

        // Last claimed on the last day of last year, on day 6: the cycle wraps and the tasks restart.
        LastGift(new DateTime(DateTime.Now.Year - 1, 12, 31), 6);
        // Task progress from before the new day: 800 campaign gold, one claimed tier and the
        // ClickOne flag.
        PlayerPrefs.SetInt("DTCampaign", 800);
        PlayerPrefs.SetInt("ClickOne", 1);
        PlayerPrefs.SetInt("CoutMake", 1);
        // The static copy is set too, so the test can check that the reset clears it as well.
        DailyTaskManager.goldCampaign = 800;
        DailyGiftManager gift = Gift();
        Add<DailyTaskManager>();
        Host.Frames(1);
        // The stored date is in the previous year, and its DayOfYear (365 or 366) is larger than
        // today's. Position 6 comes back as 0, and the task keys are cleared.
        Assert.Equal(0, DailyGiftManager.dayReturn);
        Assert.Equal(0, DailyTaskManager.goldCampaign);
        Assert.Equal(0, PlayerPrefs.GetInt("DTCampaign"));
        Assert.Equal(0, PlayerPrefs.GetInt("ClickOne"));
        // Position 0 pays 500 gold and one NumSpaceship2, not the 1000 gold and NumPower paid on
        // day one.
        Click(gift.accept);
        Assert.Equal(500, Gold());
        Assert.Equal(1, PlayerPrefs.GetInt("NumSpaceship2"));
        Host.NoErrors();
    }

    // The daily task scene's view: bars and four tier buttons.
    static DailyTaskView TaskView()
    {
        DailyTaskView view = Add<DailyTaskView>();
        view.viewCampaign = new GameObject().transform;
        view.viewBoss = new GameObject().transform;
        view.viewEndless = new GameObject().transform;
        view.viewPVP = new GameObject().transform;
        view.viewAllCollection = new GameObject().transform;
        // Each tier button carries an ImageChange, so Shown reads 1 for a reachable tier, 0 for a
        // claimed one and -1 for one not yet reached.
        view.btn1000 = Picture().gameObject.AddComponent<EventClickButton>();
        view.btn2000 = Picture().gameObject.AddComponent<EventClickButton>();
        view.btn3000 = Picture().gameObject.AddComponent<EventClickButton>();
        view.btn4000 = Picture().gameObject.AddComponent<EventClickButton>();
        view.done = Sound();
        return view;
    }

    /// <summary>
    /// Today is stored as the last gift day, so DailyTaskManager's start keeps these per-source
    /// amounts instead of clearing them as on a new day.
    /// </summary>
    static void TodaysTasks(int campaign, int endless, int boss, int pvp)
    {
        Host.Begin();
        Host.Managers();
        LastGift(DateTime.Now, 0);
        PlayerPrefs.SetInt("DTCampaign", campaign);
        PlayerPrefs.SetInt("DTEndless", endless);
        PlayerPrefs.SetInt("DTBoss", boss);
        PlayerPrefs.SetInt("DTPVP", pvp);
        Add<DailyTaskManager>();
    }

    static GameObject Badge()
    {
        // One frame lets DailyTaskController decide whether its notification object should be on.
        DailyTaskController badge = Add<DailyTaskController>();
        badge.notification = new GameObject();
        Host.Frames(1);
        return badge.notification;
    }

    [Fact]
    public void DailyTasksShowBarsAndPayReachedTiersOnce()
    {
        // 900+700+300+500 = 2400 task gold. The 1000 and 2000 tiers are reached, but 3000 and 4000
        // are not.
        TodaysTasks(900, 700, 300, 500);
        GameObject badge = Badge();
        Assert.True(badge.activeSelf);

        DailyTaskView view = null;
        // The view only exists in the DailyTask scene, so the handler builds it each time that
        // scene loads, including the reload below.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "DailyTask") view = TaskView(); };
        Click(Button(ButtonController.Method.DailyTask));
        Host.Frames(2);
        // Each source bar is scaled by its gold over 1000, so 900 gives 0.9 and 300 gives 0.3. The
        // total bar is 2400/1000 = 2.4, times 1.025.
        Assert.Equal(0.9f, view.viewCampaign.localScale.x, 3);
        Assert.Equal(0.3f, view.viewBoss.localScale.x, 3);
        Assert.Equal(2.4f * 1.025f, view.viewAllCollection.localScale.x, 3);
        Assert.Equal(new[] { 1, 1, -1, -1 }, new[] { Shown(view.btn1000), Shown(view.btn2000), Shown(view.btn3000), Shown(view.btn4000) });

        // A double click on the 1000 tier and a click on the unreached 3000 tier pay 500 once. The
        // 1000 button then shows state 0.
        Click(view.btn1000);
        Click(view.btn1000);
        Click(view.btn3000);
        Assert.Equal(500, Gold());
        Assert.Equal(0, Shown(view.btn1000));

        // Claimed tiers stay done when the screen opens again; the badge waits for the second tier.
        SceneManager.LoadScene("DailyTask");
        Host.Frames(2);
        Click(view.btn1000);
        Assert.Equal(500, Gold());
        Assert.Equal(new[] { 0, 1 }, new[] { Shown(view.btn1000), Shown(view.btn2000) });
        // The badge stays on while the 2000 tier is reached but unclaimed. It goes off once that
        // tier pays 1000, bringing gold to 1500.
        Assert.True(Badge().activeSelf);
        Click(view.btn2000);
        Assert.Equal(1500, Gold());
        Assert.False(Badge().activeSelf);
        Host.NoErrors();
    }

    [Fact]
    public void TaskSourcesCapAtOneThousandAndTheTopTierNeedsAllFour()
    {
        TodaysTasks(0, 0, 0, 0);
        Host.Frames(1);
        // UpdateData adds to each source, but no source goes above 1000. Here 1500 counts as 1000,
        // so the sum is 1000+1000+1000+999 = 3999, one short of the top tier.
        DailyTaskManager.UpdateData(1500, 1000, 1000, 999);
        Assert.Equal(3999, DailyTaskManager.GetAllGoldMake());
        DailyTaskView view = TaskView();
        Host.Frames(1);
        Assert.Equal(-1, Shown(view.btn4000));

        // The two capped sources stay at 1000, and 999+500 stops at 1000, giving 4000.
        DailyTaskManager.UpdateData(0, 500, 0, 500);
        Assert.Equal(4000, DailyTaskManager.GetAllGoldMake());
        view = TaskView();
        Host.Frames(1);
        foreach (EventClickButton b in new[] { view.btn1000, view.btn2000, view.btn3000, view.btn4000 })
        {
            Click(b);
        }
        // Claiming all four tiers pays 7500 and counts four claims under CoutMake. After that no
        // notification is due.
        Assert.Equal(7500, Gold());
        Assert.Equal(4, PlayerPrefs.GetInt("CoutMake"));
        Assert.False(DailyTaskManager.GetNotifiCation());
        Host.NoErrors();
    }

    // The achievement scene: 52 entries, listed by AchivementController's Awake.
    static AchivementModel[] Achievements()
    {
        Sound("SoundGetCoinDaily");
        // Each row gets a title, a gold text, a hidden claim button, a done mark and a progress
        // picture.
        AchivementModel[] list = new AchivementModel[52];
        for (int i = 0; i < 52; i++)
        {
            list[i] = Add<AchivementModel>();
            list[i].title = Add<Text>();
            list[i].txtGold = Add<Text>();
            list[i].btnGet = new GameObject();
            list[i].btnGet.SetActive(false);
            list[i].imgDone = new GameObject();
            list[i].percent = Picture();
        }
        // The object is inactive while listAchivement is filled and only then activated, so
        // AchivementController's Awake finds the list in place.
        GameObject go = new GameObject();
        go.SetActive(false);
        go.AddComponent<AchivementController>().listAchivement = list;
        go.SetActive(true);
        return list;
    }

    static string Row(int i)
    {
        // The id at position i in AchivermentManager's own order. The tests compare it with where
        // the controller placed each row.
        return Singleton<AchivermentManager>.Instance.GetIds()[i].ToString();
    }

    static GameObject Notice()
    {
        AchivementNotiController notice = Add<AchivementNotiController>();
        // noti starts hidden, so the check after one frame shows whether AchivementNotiController
        // turned it on.
        notice.noti = new GameObject();
        notice.noti.SetActive(false);
        Host.Frames(1);
        return notice.noti;
    }

    [Fact]
    public void AchievementsListClaimPayOnceAndSync()
    {
        Host.Begin();
        // With Level 11 and 900 kills, rows 0 and 1 can be claimed and row 2 shows half its
        // progress.
        PlayerPrefs.SetInt("Level", 11);
        PlayerPrefs.SetInt("coutChickenKill", 900);
        GPSManager gps = Host.Managers().GetComponent<GPSManager>();
        gps.IsActive = gps.IsAuthenticate = true;
        Host.Frames(1);
        Assert.True(Notice().activeSelf);

        AchivementModel[] list = null;
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Achivement") list = Achievements(); };
        Click(Button(ButtonController.Method.Achiverment));
        Host.Frames(1);
        Assert.Equal(new[] { Row(0), Row(1), Row(2) }, new[] { list[0].GetId(), list[1].GetId(), list[2].GetId() });
        Assert.True(list[0].btnGet.activeSelf && list[1].btnGet.activeSelf);
        Assert.False(list[2].btnGet.activeSelf);
        Assert.Equal(0.5f, list[2].percent.GetComponent<Image>().fillAmount, 3);

        // The two claims pay 1500 together and hide both claim buttons. They also turn off the
        // notice, since nothing else can be claimed.
        list[0].ClickGetButton();
        list[1].ClickGetButton();
        Assert.Equal(1500, Gold());
        Assert.False(list[0].btnGet.activeSelf || list[1].btnGet.activeSelf);
        Assert.True(list[1].imgDone.activeSelf);
        Assert.False(Notice().activeSelf);

        // Claimed rows go to the bottom, first row last.
        SceneManager.LoadScene("Achivement");
        Host.Frames(1);
        Assert.Equal(new[] { Row(2), Row(1), Row(0) }, new[] { list[0].GetId(), list[50].GetId(), list[51].GetId() });
        Assert.True(list[51].imgDone.activeSelf);

        // Sync reports the raw counts (kills in hundreds) for every row.
        Singleton<AchivermentManager>.Instance.SyncData();
        Host.Frames(1);
        Assert.Equal(52, StandInSocial.achievements.Count);
        Assert.Equal(10, StandInSocial.achievements[Row(0)].percentCompleted);
        // Row 43 reports 900 kills as 900/100 = 9.
        Assert.Equal(9, StandInSocial.achievements[Row(43)].percentCompleted);
        Host.NoErrors();
    }

    [Fact]
    public void ClaimableRowsComeFirstAndClaimedRowsLast()
    {
        Host.Begin();
        PlayerPrefs.SetInt("Level", 11);
        PlayerPrefs.SetInt("timesPlayEndless", 5);
        Host.Managers();
        Host.Frames(1);
        // Writing 1 under row 0's id marks that row as claimed before the list is built.
        PlayerPrefs.SetInt(Row(0), 1);
        AchivementModel[] list = Achievements();
        // Rows 1 and 20 are claimable, row 0 is claimed; row 2, displaced by row 20, moves below row 19.
        Assert.Equal(new[] { Row(1), Row(20), Row(3), Row(19), Row(2), Row(21), Row(51), Row(0) },
            new[] { list[0].GetId(), list[1].GetId(), list[2].GetId(), list[18].GetId(), list[19].GetId(), list[20].GetId(), list[50].GetId(), list[51].GetId() });
        Assert.True(list[1].btnGet.activeSelf);
        Assert.False(list[19].btnGet.activeSelf);
        Assert.Equal(0.5f, list[19].percent.GetComponent<Image>().fillAmount, 3);
        Assert.True(list[51].imgDone.activeSelf);
        Host.NoErrors();
    }

    [Fact]
    public void FreeGoldPaysPerVideoAndSaysSoWithoutOne()
    {
        Host.Begin();
        AdmobManager admob = Host.Managers().GetComponent<AdmobManager>();
        // DialogConfirm receives the message shown when there is no video.
        DialogConfirm confirm = Add<DialogConfirm>();
        confirm.txtMesh = confirm.gameObject.AddComponent<TextMesh>();
        ButtonController free = Button(ButtonController.Method.FreeGold);
        Host.Frames(1);
        // Two clicks, each followed by a frame for the reward, pay 100 gold per video: 200.
        Click(free);
        Host.Frames(1);
        Click(free);
        Host.Frames(1);
        Assert.Equal(200, Gold());

        // With fill off, the click pays nothing and sets the confirm text instead.
        AdsManager.Instance.fill = false;
        Click(free);
        Host.Frames(1);
        Assert.Equal(200, Gold());
        Assert.Equal("No Video to show", confirm.txtMesh.text);

        AdsManager.Instance.fill = true;
        admob.ShowBanner();
        Assert.True(AdsManager.Instance.bannerShown);
        admob.HideBanner();
        Assert.False(AdsManager.Instance.bannerShown);
        Host.NoErrors();
    }

    static AdmobManager Ads(int showType)
    {
        Host.Begin();
        AdmobManager admob = Host.Managers().GetComponent<AdmobManager>();
        // Interstitials are on, with a count of 3 for showType 0 and a time of 5 seconds for
        // showType 1.
        admob.admobConfig = new AdmobConfig { interShow = true, showType = showType, interNumberShow = 3, interTimeShow = 5 };
        Host.Frames(1);
        return admob;
    }

    [Fact]
    public void InterstitialsFollowTheConfiguredCadence()
    {
        // Count mode: every third request shows one more.
        AdmobManager admob = Ads(0);
        // Six requests show one each, plus an extra on the third and the sixth: 6 + 2 = 8.
        for (int i = 0; i < 6; i++)
        {
            admob.ShowInterstitial();
        }
        Assert.Equal(8, AdsManager.Instance.interstitialsShown);
        // With interShow off, a request shows nothing.
        admob.admobConfig.interShow = false;
        admob.ShowInterstitial();
        Assert.Equal(8, AdsManager.Instance.interstitialsShown);

        // Time mode: one at start, then one every interTimeShow seconds, however often it is asked.
        admob = Ads(1);
        // Time mode shows one at start. Then 10.1 seconds at one per 5 seconds add 2, making 3.
        Assert.Equal(1, AdsManager.Instance.interstitialsShown);
        Engine.Run(10.1f);
        Assert.Equal(3, AdsManager.Instance.interstitialsShown);
        admob.ShowInterstitial();
        Engine.Run(10.2f);
        Assert.Equal(6, AdsManager.Instance.interstitialsShown);
        Host.NoErrors();
    }

    [Fact]
    public void LeaderBoardSignsInFirstAndScoresAreReported()
    {
        Host.Begin();
        StandInSocial.userName = "Ace";
        GPSManager gps = Host.Managers().GetComponent<GPSManager>();
        ButtonController board = Button(ButtonController.Method.LeadBoard);
        Host.Frames(1);
        // The first click signs in and opens the board after one frame. The second click opens it
        // at once, because the user is already signed in.
        Click(board);
        Host.Frames(1);
        Assert.Equal("Ace", gps.usernamePVP);
        Assert.Equal(1, StandInSocial.leaderboardUIOpened);
        Click(board);
        Assert.Equal(2, StandInSocial.leaderboardUIOpened);

        // PvP reports wins minus losses, never below 0.
        gps.PutLevel(7);
        PlayerPrefs.SetInt("WinMulti", 3);
        PlayerPrefs.SetInt("LoseMulti", 7);
        gps.PutPvP();
        Assert.Equal(new List<(string, long)> { ("level", 7), ("pvp", 0) }, StandInSocial.scores);
        bool unlocked = false;
        gps.UnLockAchievement("first", () => unlocked = true);
        gps.GetALlAchiverment();
        gps.ShowAchievementUI();
        Host.Frames(1);
        Assert.True(unlocked);
        Assert.Contains("Got 1 achievement instances", Host.Log);
        Assert.Equal(1, StandInSocial.achievementsUIOpened);

        // A refused sign-in is retried twice at most and drops the board request; the next request
        // signs in and shows the board.
        Host.Begin();
        // Sign-in refuses for three frames and then accepts. The request that was dropped still
        // opens no board and leaves the name empty.
        StandInSocial.refuses = true;
        gps = Host.Managers().GetComponent<GPSManager>();
        board = Button(ButtonController.Method.LeadBoard);
        Host.Frames(1);
        Click(board);
        Host.Frames(3);
        StandInSocial.refuses = false;
        Host.Frames(3);
        Assert.Equal(string.Empty, gps.usernamePVP);
        Assert.Equal(0, StandInSocial.leaderboardUIOpened);
        Click(board);
        Host.Frames(1);
        Assert.Equal("StandInUser", gps.usernamePVP);
        Assert.Equal(1, StandInSocial.leaderboardUIOpened);
        Host.NoErrors();
    }

    [Fact]
    public void FacebookStartsLogsActivationAndSendsInvites()
    {
        Host.Begin();
        FBManager fb = Add<FBManager>();
        // InitFacebook is set before any frame runs, so the manager starts the SDK on its first
        // frames.
        fb.InitFacebook = true;
        ButtonController invite = Button(ButtonController.Method.Invite);
        Host.Frames(2);
        Assert.True(FB.IsInitialized);
        Assert.Equal(1, FB.activations);
        Assert.Equal("fb_mobile_activate_app", FB.events[0].name);

        // The invite button and ButtonHomeController.InviteFB send one request each, two in total.
        Click(invite);
        Add<ButtonHomeController>().InviteFB();
        Assert.Equal(2, FB.requests.Count);
        // The event's value 5 is logged as valueToSum of the second event, after the activation
        // event.
        fb.PutEventFB("win", 5);
        Assert.Equal(5f, FB.events[1].valueToSum);
        fb.PostFeed("", "title", "text", "https://example.com/", "https://example.com/p.png");
        Assert.Equal("title", FB.shares[0].contentTitle);

        // A later FBManager finds the SDK ready and logs the activation at once.
        Add<FBManager>().InitFacebook = true;
        Host.Frames(1);
        Assert.Equal(2, FB.activations);
        Host.NoErrors();
    }
}
