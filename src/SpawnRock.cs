/*
 * Spawns a wave of pooled stones from one JSON resource, one coroutine per row. Each coroutine
 * waits out any pause, waits its row's delay, adds an extra wait when the game is paused once that
 * delay ends, then places the stone from posSpawn and sets its stats. After the last stone, Update
 * waits seven seconds of play before destroying the spawner.
 */
using UnityEngine;
using System.Collections;
using LitJson;
public class SpawnRock : MonoBehaviour
{

    int count;
    float sec;
    bool startCheckEnd;
    public string nameData;
    public Vector3 posSpawn;
    int hpBonus;
    bool checkTime;
    public float checkt;
    void Start()
    {
        checkTime = true;
        JsonData datas = loadData(nameData);
        count = datas.Count;
        for (int i = 0; i < datas.Count; i++)
        {
            StoneObject stoneObject = new StoneObject();
            stoneObject.x = float.Parse(datas[i]["x"].ToString());
            stoneObject.isDrop = bool.Parse(datas[i][EncryptManager.decode("ChwpXAwY")].ToString());
            stoneObject.point = int.Parse(datas[i][EncryptManager.decode("EwAEQBc=")].ToString());
            stoneObject.type = int.Parse(datas[i][EncryptManager.decode("FxYdSw==")].ToString());
            // Drop chance grows by 3 per stone type; e.g. 10 with type 2 becomes 16.
            stoneObject.percentDrop = int.Parse(datas[i][EncryptManager.decode("EwofTQYGHScZCh4=")].ToString()) + 3 * stoneObject.type;
            stoneObject.hp = float.Parse(datas[i]["hp"].ToString());
            stoneObject.speed = float.Parse(datas[i][EncryptManager.decode("EB8ISwc=")].ToString());
            stoneObject.delayTime = float.Parse(datas[i][EncryptManager.decode("BwoBTxo8AA4O")].ToString());
            StartCoroutine(SPawn(stoneObject));
        }
    }
    public void IsEndLess(int lvl)
    {
        if (lvl < 10)
            return;
        // Same hp formula as SpawnEnemy: level 35 gives 10 + 6 - 5 = 11.
        hpBonus = 10 + (lvl / 10 - 1) * 3 - lvl % 10;
    }
    IEnumerator SPawn(StoneObject stoneObject)
    {
        bool wasPaused = false;
        // Shared field: each coroutine zeroes it when started, and Update adds frame time while
        // checkTime holds.
        checkt = 0;
        while (GameManager.state == GameManager.State.Pause)
        {
            yield return null;
        }
        yield return new WaitForSeconds(stoneObject.delayTime);
        while (GameManager.state == GameManager.State.Pause)
        {
            wasPaused = true;
            yield return null;
        }
        if (wasPaused)
        {
            // Extra wait after a pause; e.g. delay 5, checkt 9 and timeGameOver 3 give 5 - (9 - 3
            // - 2) = 1 second.
            yield return new WaitForSeconds(stoneObject.delayTime - (checkt - GameManager.timeGameOver - 2));
        }
        Vector3 posStone = posSpawn;
        // Offsets by x along the spawner's rotated x axis; at 90 degrees the stone lands x units
        // above posSpawn.
        posStone.x += stoneObject.x * Mathf.Cos(transform.rotation.eulerAngles.z / 180 * Mathf.PI);
        posStone.y += stoneObject.x * Mathf.Sin(transform.rotation.eulerAngles.z / 180 * Mathf.PI);
        Stone s = PoolUtils.Spawn<Stone>(EncryptManager.decode("MQAORQ=="), posStone, transform.rotation);
        s.SetInfo(stoneObject.type, stoneObject.hp + hpBonus, stoneObject.speed, stoneObject.isDrop, stoneObject.percentDrop, stoneObject.point);
        count--;
        if (count <= 0)
        {
            startCheckEnd = true;
        }
    }

    void Update()
    {
        if (checkTime)
            checkt += Time.deltaTime;
        if (startCheckEnd && GameManager.state == GameManager.State.Playing)
        {
            sec += Time.deltaTime;
            // Seconds count only while Playing, from the frame the last stone spawns.
            if (sec >= 7)
            {
                startCheckEnd = false;
                Destroy(gameObject);
            }
        }
    }

    public static JsonData loadData(string fileName)
    {
        TextAsset dataText = (TextAsset)Resources.Load(EncryptManager.decode("Jw4ZTzEHCgg8BBhLXA==") + fileName);
        if (dataText != null)
            return JsonMapper.ToObject(dataText.text);
        return null;
    }
}
