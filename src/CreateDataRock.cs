/*
 * Exports the Stone children of this object as a JSON array as soon as it starts. For each child,
 * GoWrite fills a StoneObject from the child's local position and Stone settings, then copies it
 * into a JSON entry. WriteJson writes the array to a file under Resources named after this
 * GameObject.
 */
using UnityEngine;
using LitJson;
using System.IO;

public class CreateDataRock : MonoBehaviour
{
  
    void Start()
    {
        GoWrite();
    }
    void GoWrite()
    {
        GroupStone g = new GroupStone();
        JsonData jsonInstances = JsonMapper.ToObject("[]");
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        JsonWriter wirter = new JsonWriter(sb);
        for (int i = 0; i < transform.childCount; i++)
        {
            StoneObject s = new StoneObject();
            // Every child needs a Stone component, because stone is read without a null check.
            Stone stone = transform.GetChild(i).GetComponent<Stone>();
            s.x = transform.GetChild(i).localPosition.x;
            s.percentDrop = stone.percentBonus;
            s.isDrop = stone.dropBonus;
            s.point = stone.pointForDie;
            // percentBonus divided by 5 becomes the type, so a percentBonus of 20 gives type 4.
            s.type = stone.percentBonus / 5;
            s.hp = stone.hp;
            s.speed = stone.speed;
            // The delay is the time needed to cover the distance between the child's local y and 8
            // at its speed: y 12 and speed 2 give (12 - 8) / 2 = 2.
            s.delayTime = (transform.GetChild(i).localPosition.y - 8f) / s.speed;
        
            JsonData rockEntry = new JsonData();
            rockEntry["x"] = s.x;
            rockEntry[EncryptManager.decode("EwofTQYGHScZCh4=")] = s.percentDrop;
            rockEntry[EncryptManager.decode("ChwpXAwY")] = s.isDrop;
            rockEntry[EncryptManager.decode("EwAEQBc=")] = s.point;
            rockEntry[EncryptManager.decode("FxYdSw==")] = s.type;
            rockEntry["hp"] = s.hp;
            rockEntry[EncryptManager.decode("EB8ISwc=")] = s.speed;
            rockEntry[EncryptManager.decode("BwoBTxo8AA4O")] = s.delayTime;
            
            jsonInstances.Add(rockEntry);
        }
        WriteJson(gameObject.name, jsonInstances);
    }
	void Update ()
    {
	
	}
    public void WriteJson(string to_fileName_dot_json, JsonData content)
    {
        // Written under Resources, where SpawnRock.loadData reads it.
        string filePath = Application.dataPath + "/Resources" + EncryptManager.decode("TCsMWgI6BgAAMg9YFkc=") + to_fileName_dot_json;

        // Any earlier file with that name is deleted before a new one is created and filled.
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }

        StreamWriter sw = File.CreateText(filePath);
        sw.Write(content.ToJson());
        sw.Close();
    }
}
