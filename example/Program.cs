// The start: plays the engine's part for the program's first scenes. It places FirstScene, then the
// managers that the LoadStart scene holds, and steps frames until the home scene is active.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static void Main()
    {
        Engine.Reset();
        Application.dataPath = AppContext.BaseDirectory;
        string home = EncryptManager.decode("KwAASw==");
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // The home scene's name is one of the code's hidden strings, so it is printed as "home".
            Console.WriteLine("scene: " + (scene.name == home ? "home" : scene.name));
            if (scene.name == "LoadStart")
            {
                PlaceLoadStart();
            }
        };
        Console.WriteLine("scene: FirstScene");
        new GameObject("FirstScene").AddComponent<FirstScene>();
        for (int i = 0; i < 100 && SceneManager.GetActiveScene().name != home; i++)
        {
            Engine.Step();
        }
        Engine.Step();
        Console.WriteLine("level: " + PlayerPrefs.GetInt("Level", 1) + ", boss level: " + ItemManager.lvBoss);
        Console.WriteLine("gold: " + PlayerPrefs.GetInt("Gold", 0));
        Console.WriteLine("achievement rows: " + Singleton<AchivermentManager>.Instance.GetIds().Count);
        Console.WriteLine("signed in as: " + SingletonGame<GPSManager>.Instance.usernamePVP);
    }

    static void PlaceLoadStart()
    {
        GameObject managers = new GameObject("Managers");
        managers.AddComponent<ItemManager>();
        managers.AddComponent<AchivermentManager>().data = (TextAsset)Resources.Load("Achievement");
        managers.AddComponent<GoldInapp>();
        managers.AddComponent<Purchaser>();
        managers.AddComponent<AdmobManager>();
        FBManager fb = managers.AddComponent<FBManager>();
        fb.InitFacebook = true;
        GPSManager gps = managers.AddComponent<GPSManager>();
        gps.IsActive = true;
        gps.IsAuthenticate = true;
        gps.LeaderBoards = new List<string> { "level", "score", "wave", "star", "pvp" };
        managers.AddComponent<GameContext>();
    }
}
