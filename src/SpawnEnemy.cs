/*
 * Builds one wave of enemies from two JSON resources: a stats table named by nameData and a
 * movement table whose name adds a decoded prefix, read in parallel so row i of each describes the
 * same enemy. Start launches one coroutine per row that waits the row's start delay, spawns a
 * pooled enemy under this transform and configures its Enemy and EnemyFly components. The static
 * count starts at the row total, and Update destroys the spawner once it is zero or less while
 * playing. IsEndLess adds hp and bullet-speed bonuses from an endless level.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class SpawnEnemy : MonoBehaviour
{

    /// <summary>
    /// Static, so every SpawnEnemy shares one counter and each Start overwrites it with its own row
    /// total.
    /// </summary>
    public static int count;
    float sec;
    [HideInInspector]
    public bool startCheckEnd;

    public string nameData;

    public bool checkMove;
    public bool nowEndMove;
    public float timedelayMoveEndless = 5;
    [Range(0, 3)]
    public float randomTimeShot;
    int levelEndless;
    int hpBonus;
    float speedBullBonus;
    void Start()
    {
        JsonData datas = loadData(nameData);
        // The movement table is read by the same index i, so it needs at least as many rows as the
        // stats table.
        JsonData datasFly = loadData(EncryptManager.decode("Mw4ZRhBH") + nameData);
        count = datas.Count;
        for (int i = 0; i < datas.Count; i++)
        {
            EnemyObject enemyObject = new EnemyObject();
            EnemyFlyObject enemyFlyObject = new EnemyFlyObject();
            // Values are parsed from their text form, so each field must hold text that int, bool
            // or float Parse accepts.
            enemyObject.hp = int.Parse(datas[i]["Hp"].ToString());
            enemyObject.pointForDie = int.Parse(datas[i][EncryptManager.decode("EwAEQBc=")].ToString());
            enemyObject.dropBonus = bool.Parse(datas[i][EncryptManager.decode("ChwpXAwY")].ToString());
            enemyObject.percentBonus = int.Parse(datas[i][EncryptManager.decode("EwofTQYGHScZCh4=")].ToString());
            enemyObject.isFire = bool.Parse(datas[i][EncryptManager.decode("ChwrRxEN")].ToString());
            enemyObject.isLoop = bool.Parse(datas[i][EncryptManager.decode("ChwhQQwY")].ToString());
            enemyObject.timeLoop = float.Parse(datas[i][EncryptManager.decode("FwYASy8HBhM=")].ToString());
            enemyObject.delayStartFire = float.Parse(datas[i][EncryptManager.decode("BwoBTxo7HQIZEShHAQ0=")].ToString());

            enemyObject.speedBullet = float.Parse(datas[i][EncryptManager.decode("EB8ISwcqHA8HABo=")].ToString());
            if (datas[i].Keys.Contains(EncryptManager.decode("FxYdSyYGDA4S")))
            {
                enemyObject.typeEnemy = int.Parse(datas[i][EncryptManager.decode("FxYdSyYGDA4S")].ToString());
            }
            // The floor of 4 applies before the endless bonus; e.g. 2.5 becomes 4, and at level 20
            // the enemy fires at 5.
            if (enemyObject.speedBullet < 4)
                enemyObject.speedBullet = 4;
            enemyFlyObject.isCuver = bool.Parse(datasFly[i][EncryptManager.decode("ChwuWxUNGw==")].ToString());
            enemyFlyObject.loopPath = bool.Parse(datasFly[i][EncryptManager.decode("DwACXjMJHQs=")].ToString());
            enemyFlyObject.delayTimeStart = float.Parse(datasFly[i][EncryptManager.decode("BwoBTxo8AA4ONhpPARw=")].ToString());
            enemyFlyObject.durationMove = float.Parse(datasFly[i][EncryptManager.decode("BxofTxcBBg0mChhL")].ToString());
            enemyFlyObject.hitTofly = bool.Parse(datasFly[i][EncryptManager.decode("CwYZegwuBRo=")].ToString());
            enemyFlyObject.durationHit = float.Parse(datasFly[i][EncryptManager.decode("BxofTxcBBg0jDBo=")].ToString());
            enemyFlyObject.jumpToChar = bool.Parse(datasFly[i][EncryptManager.decode("CRoAXjcHKgsKFw==")].ToString());
            enemyFlyObject.delayJump = float.Parse(datasFly[i][EncryptManager.decode("BwoBTxoiHA4b")].ToString());
            enemyFlyObject.moveToChar = bool.Parse(datasFly[i][EncryptManager.decode("DgAbSzcHKgsKFw==")].ToString());
            enemyFlyObject.durationMoveToChar = float.Parse(datasFly[i][EncryptManager.decode("BxofTxcBBg0mChhLJwcsBxUX")].ToString());
            enemyFlyObject.newType = bool.Parse(datasFly[i][EncryptManager.decode("DQoaehoYDA==")].ToString());

            if (datasFly[i].Keys.Contains("flyEndless"))
            {
                enemyFlyObject.flyEndless = float.Parse(datasFly[i]["flyEndless"].ToString());
            }
            // The row gives a point count n, then keys x0 to x(n-1) and y0 to y(n-1); z is always
            // 0.
            Vector3[] pathPoints = new Vector3[int.Parse(datasFly[i][EncryptManager.decode("FwAZTw84CBcDFg==")].ToString())];
            for (int a = 0; a < pathPoints.Length; a++)
            {
                float x = float.Parse(datasFly[i]["x" + a].ToString());
                float y = float.Parse(datasFly[i]["y" + a].ToString());
                pathPoints[a] = new Vector3(x, y, 0);
            }
            enemyFlyObject.paths = pathPoints;
            // Drops the per-row start delay so every enemy spawns without waiting its own delay.
            if (nowEndMove)
            {
                enemyFlyObject.delayTimeStart = 0;
            }
            StartCoroutine(SPawn(enemyObject, enemyFlyObject));
        }
        startCheckEnd = true;
    }
    public void IsEndLess(int lvl)
    {
        levelEndless = lvl;
        if (lvl < 10)
            return;
        // Example: level 23 gives 10 + 3 - 3 = 10 hp and 1.0 bullet speed, while level 19 gives
        // only 1 hp. The bonuses are read when each enemy spawns, so a later call still affects
        // spawns still pending.
        hpBonus = 10 + (lvl / 10 - 1) * 3 - lvl % 10;
        speedBullBonus = 0.5f * (lvl / 10);
    }
    IEnumerator SPawn(EnemyObject ene, EnemyFlyObject eneFly)
    {
        yield return new WaitForSeconds(eneFly.delayTimeStart);
        // The enemy appears at world (8, 0, 0) and is then parented to this spawner.
        Vector3 posSpawn = new Vector3(8, 0, 0);
        Transform trans = PoolUtils.Spawn(EncryptManager.decode("JgEIQxomDBQ="), posSpawn, transform.rotation);
        trans.parent = transform;

        EnemyFly enemyFly = trans.GetComponent<EnemyFly>();
        Enemy enemy = trans.GetComponent<Enemy>();
        enemy.SetInfo(ene.hp + hpBonus, ene.percentBonus, ene.pointForDie, ene.delayStartFire, ene.speedBullet + speedBullBonus, ene.isFire, ene.isLoop, ene.timeLoop, ene.typeEnemy, randomTimeShot);
        enemyFly.StartFly(eneFly.paths, eneFly.loopPath, eneFly.isCuver, eneFly.durationMove, eneFly.hitTofly, eneFly.durationHit, eneFly.jumpToChar, eneFly.delayJump, eneFly.moveToChar, eneFly.durationMoveToChar, eneFly.newType, eneFly.delayTimeStart, eneFly.flyEndless, timedelayMoveEndless);
        // With checkMove the first StartNew argument is the move duration, otherwise 0.
        if (checkMove)
        {
            enemy.StartNew(eneFly.durationMove, 0);
        }
        else
        {
            enemy.StartNew(0, 0);
        }
    }

    void Update()
    {
        if (startCheckEnd && GameManager.state == GameManager.State.Playing)
        {
            if (count <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    public static JsonData loadData(string fileName)
    {
        // A missing resource makes Resources.Load return null, so loadData returns null.
        TextAsset dataText = (TextAsset)Resources.Load(EncryptManager.decode("Jw4ZTyYGDA4SSg==") + fileName);

        if (dataText != null)
            return JsonMapper.ToObject(dataText.text);

        return null;
    }
}
