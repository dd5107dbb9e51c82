/*
 * Tests the start-up path and the two managers it sets up. StartGame creates a FirstScene
 * component and records each scene load through a sceneLoaded handler. That handler also adds the
 * objects each scene would hold: the managers in LoadStart and the camera in the home scene. The
 * other tests call ItemManager.UpdateValueBoss and AchivermentManager.UpdateData directly. Each
 * test first calls Host.Begin, then sets its PlayerPrefs, because the code under test reads its
 * inputs from PlayerPrefs and from static manager fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start: FirstScene, then the LoadStart managers, then the home scene with its camera.
public class StartTests
{
    /// <summary>
    /// Decoded once. home is compared with scene names, and firstRunMarker is a PlayerPrefs key
    /// that the tests set and read back.
    /// </summary>
    static readonly string home = EncryptManager.decode("KwAASw==");
    static readonly string firstRunMarker = EncryptManager.decode("IQoKRw0=");

    /// <summary>
    /// The returned list is filled by the handler while Host.Frames(6) runs, so it is complete only
    /// after the call returns. Each call adds one more handler.
    /// </summary>
    static List<string> StartGame()
    {
        List<string> scenes = new List<string>();
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            scenes.Add(scene.name);
            if (scene.name == "LoadStart")
            {
                GameObject managers = new GameObject("Managers");
                managers.AddComponent<ItemManager>();
                // The Achievement text asset is assigned right after AddComponent, before any
                // frame runs.
                managers.AddComponent<AchivermentManager>().data = (TextAsset)Resources.Load("Achievement");
            }
            if (scene.name == home)
            {
                new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<CameraFollow>();
            }
        };
        new GameObject("FirstScene").AddComponent<FirstScene>();
        // Six frames give FirstScene time to load LoadStart and LoadStart time to load the home
        // scene.
        Host.Frames(6);
        return scenes;
    }

    [Fact]
    public void StartLoadsSavedGameThenHome()
    {
        Host.Begin();
        // Setting the marker beforehand skips the first-run wipe, so the values set below survive
        // start-up.
        PlayerPrefs.SetInt(firstRunMarker, 1);
        PlayerPrefs.SetInt("Level", 11);
        PlayerPrefs.SetInt("timesPlayEndless", 3);
        PlayerPrefs.SetInt("NumBoom", 2);

        List<string> scenes = StartGame();

        Assert.Equal(new[] { "LoadStart", home }, scenes);
        // Level 11 gives lvBoss 8 and Level 4 gives 0 (see the boss test), which fits Level - 1
        // rounded down to a multiple of four: 10 becomes 8, 3 becomes 0.
        Assert.Equal(8, ItemManager.lvBoss);
        Assert.Equal(2, ItemManager.numBoom);
        Assert.Equal(10, AchivermentManager.levelPassCampaignMode);
        Assert.Equal(3, AchivermentManager.timesPlayEndless);
        Assert.Equal(52, Singleton<AchivermentManager>.Instance.GetIds().Count);
        // 0.5625 is 9 / 16, a portrait aspect.
        Assert.Equal(0.5625f, Camera.main.aspect);
        Assert.Equal(1, PlayerPrefs.GetInt("LimitPower7"));
        Host.NoErrors();
    }

    [Fact]
    public void FirstRunWipesSavedDataOnce()
    {
        Host.Begin();
        PlayerPrefs.SetInt("Gold", 500);
        StartGame();
        // With no marker, start-up clears Gold and sets the marker to 1.
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(1, PlayerPrefs.GetInt(firstRunMarker));

        PlayerPrefs.SetInt("Gold", 500);
        // The home scene is loaded again without FirstScene. Gold stays at 500, so the wipe does
        // not repeat.
        SceneManager.LoadScene(home);
        Host.Frames(2);
        Assert.Equal(500, PlayerPrefs.GetInt("Gold"));
        Host.NoErrors();
    }

    [Fact]
    public void BossLevelIsRoundedDownToFourOnce()
    {
        Host.Begin();
        ItemManager items = new GameObject().AddComponent<ItemManager>();
        PlayerPrefs.SetInt("Level", 4);
        items.UpdateValueBoss();
        Assert.Equal(0, ItemManager.lvBoss);

        // Rounded on an earlier start: not again.
        PlayerPrefs.SetInt("LevelBossCheck", 1);
        PlayerPrefs.SetInt("LevelBoss", 8);
        PlayerPrefs.SetInt("Level", 23);
        items.UpdateValueBoss();
        Assert.Equal(8, ItemManager.lvBoss);
    }

    [Fact]
    public void AchievementProgressFollowsEachRowRange()
    {
        Host.Begin();
        AchivermentManager manager = new GameObject().AddComponent<AchivermentManager>();
        manager.data = (TextAsset)Resources.Load("Achievement");
        // One frame runs before GetIds is called.
        Host.Frames(1);
        List<string> ids = new List<string>();
        // GetIds yields objects, and each one is turned into a string to build the id + "P"
        // progress keys.
        foreach (object id in manager.GetIds())
        {
            ids.Add(id.ToString());
        }

        AchivermentManager.levelPassCampaignMode = 5;
        AchivermentManager.levelBossHardDefeat = 1;
        AchivermentManager.coutChickenKill = 500;
        AchivermentManager.coutBossKill = 5;
        manager.UpdateData();

        // Progress is stored as a percentage. Five levels fill row 0 and reach half of row 1, so
        // row 1's target is 10.
        Assert.Equal(100, PlayerPrefs.GetInt(ids[0] + "P"));
        Assert.Equal(50, PlayerPrefs.GetInt(ids[1] + "P"));
        Assert.Equal(0, PlayerPrefs.GetInt(ids[12] + "P"));
        Assert.Equal(100, PlayerPrefs.GetInt(ids[13] + "P"));
        // Rows 43-47 count kills in hundreds: 500 kills fill the first row, whose target is 10.
        Assert.Equal(50, PlayerPrefs.GetInt(ids[43] + "P"));
        // Five boss kills give row 48 half its progress.
        Assert.Equal(50, PlayerPrefs.GetInt(ids[48] + "P"));
        // UpdateData writes Level as levelPassCampaignMode + 1: 5 gives 6.
        Assert.Equal(6, PlayerPrefs.GetInt("Level"));
    }
}
