/*
 * Writes the Enemy settings of this object's children to a JSON file when the space key is
 * released. GoWrite builds one JSON object per child, copying hp and the other Enemy fields under
 * their keys, and collects these in an array. It passes the array to WriteJson, which names the
 * file after this GameObject under the project's data path.
 */
using UnityEngine;
using LitJson;
using System.IO;

public class CreateDataChicken : MonoBehaviour
{
  
    void Start()
    {
       
    }
    void GoWrite()
    {
        Debug.Log(EncryptManager.decode("LCRAeREBHQY="));
       GroupStone g = new GroupStone();
        JsonData jsonInstances = JsonMapper.ToObject("[]");
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        JsonWriter wirter = new JsonWriter(sb);
        // Every child must carry an Enemy component, because s is used without a null check.
        for (int i = 0; i < transform.childCount; i++)
        {
            Enemy s = transform.GetChild(i).GetComponent<Enemy>();
            JsonData bird = new JsonData();
            bird["Hp"] = s.hp;
            bird[EncryptManager.decode("ChwpXAwY")] = s.dropBonus;
            bird[EncryptManager.decode("EwofTQYGHScZCh4=")] = s.percentBonus;
            bird[EncryptManager.decode("EwAEQBc=")] = s.pointForDie;
            bird[EncryptManager.decode("ChwrRxEN")] = s.isFire;
            bird[EncryptManager.decode("ChwhQQwY")] = s.isLoop;
            bird[EncryptManager.decode("FwYASy8HBhM=")] = s.timeLoop;
            bird[EncryptManager.decode("BwoBTxo7HQIZEShHAQ0=")] =s.delayStartFire;
            bird[EncryptManager.decode("EB8ISwcqHA8HABo=")] = s.speedBullet;
            bird[EncryptManager.decode("FxYdSyYGDA4S")] = s.typeEnemy;
            jsonInstances.Add(bird);
        }
        WriteJson(gameObject.name, jsonInstances);
    }
	void Update ()
    {
        if (Input.GetKeyUp(KeyCode.Space))
        {
            GoWrite();
        }
	}
    public void WriteJson(string to_fileName_dot_json, JsonData content)
    {
        string filePath = Application.dataPath + EncryptManager.decode("TD0IXQwdGwAOFkFqEhwOKhoAH1dc") + to_fileName_dot_json + EncryptManager.decode("TRsVWg==");

        // An older file with the same name is removed first, so the new array replaces it
        // completely.
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }

        StreamWriter sw = File.CreateText(filePath);
        sw.Write(content.ToJson());
        sw.Close();
    }
}
