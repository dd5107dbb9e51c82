/*
 * Checks a round trip through the level tools: enemy and rock layouts built from scene objects are
 * exported, then read back by SpawnEnemy.loadData and by a SpawnRock spawner. The enemy export
 * runs on a Space release and the rock export within a frame of the component being added. The
 * layouts are destroyed before spawning, so only spawned Stones are counted.
 */
using LitJson;
using UnityEngine;
using Xunit;

// The level tools: the exporters write JSON that SpawnEnemy and SpawnRock read back.
public class LevelToolTests
{
    [Fact]
    public void ExportedWavesAreReadBackBySpawners()
    {
        Host.Begin();
        CampaignTests.DataFolder();

        // An enemy layout: written when Space is released, read back by SpawnEnemy's own loading.
        GameObject layout = new GameObject("toolWave");
        for (int i = 0; i < 2; i++)
        {
            Enemy e = new GameObject().AddComponent<Enemy>();
            e.transform.parent = layout.transform;
            // Values differ per enemy so the read-back can tell entries apart: the second enemy (i
            // = 1) has hp 4, fires and is type 1, and the asserts below check these by index.
            e.hp = 3 + i;
            e.dropBonus = true;
            e.percentBonus = 40;
            e.pointForDie = 100;
            e.isFire = i == 1;
            e.timeLoop = 2.5f;
            e.speedBullet = 5;
            e.typeEnemy = i;
        }
        layout.AddComponent<CreateDataChicken>();
        Engine.ReleaseKey(KeyCode.Space);
        Host.Frames(2);
        JsonData enemies = SpawnEnemy.loadData("toolWave");
        Assert.Equal(2, enemies.Count);
        Assert.Equal("4", enemies[1]["Hp"].ToString());
        Assert.Equal("True", enemies[1][EncryptManager.decode("ChwrRxEN")].ToString());
        Assert.Equal("1", enemies[1][EncryptManager.decode("FxYdSyYGDA4S")].ToString());

        // A rock layout, named with its whole file name: written at start; a rock's delay is its
        // height above 8 over its speed.
        GameObject rocks = new GameObject("toolRocks.json");
        for (int i = 0; i < 2; i++)
        {
            Stone s = new GameObject().AddComponent<Stone>();
            s.transform.parent = rocks.transform;
            // i = 0 puts a stone at (-1, 8) and i = 1 at (0, 12); at speed 2 their delays are (8 -
            // 8) / 2 = 0 s and (12 - 8) / 2 = 2 s.
            s.transform.localPosition = new Vector3(i - 1, 8 + 4 * i, 0);
            s.hp = 5;
            s.speed = 2;
            s.dropBonus = true;
            s.percentBonus = 10;
            s.pointForDie = 50;
        }
        rocks.AddComponent<CreateDataRock>();
        Host.Frames(1);
        // Destroy takes effect after the frame, so a frame is stepped first; otherwise the
        // layout's own Stones would be counted by FindObjectsOfType below.
        Object.Destroy(layout);
        Object.Destroy(rocks);
        Host.Frames(1);

        CampaignTests.Pool(CampaignTests.Prefab<Stone>(EncryptManager.decode("MQAORQ==")));
        GameManager.state = GameManager.State.Playing;
        SpawnRock spawner = new GameObject().AddComponent<SpawnRock>();
        spawner.nameData = "toolRocks";
        spawner.posSpawn = new Vector3(0, 7, 0);
        Host.Frames(2);
        Stone[] stones = Object.FindObjectsOfType<Stone>();
        Assert.Single(stones);
        Assert.Equal(-1, stones[0].transform.position.x, 1);
        Assert.Equal(16, stones[0].percentBonus);
        Assert.Equal(5, stones[0].hp);
        Engine.Run(1);
        Assert.Single(Object.FindObjectsOfType<Stone>());
        // 1 s plus 1.1 s is 2.1 s, past the second stone's 2 s delay, so it has now spawned.
        Engine.Run(1.1f);
        Assert.Equal(2, Object.FindObjectsOfType<Stone>().Length);
        Host.NoErrors();
    }
}
