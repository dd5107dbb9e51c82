/*
 * Starts an endless-mode level scaled by a level number. IsEndLess sets the game manager's enemy
 * check, then passes the level to a SpawnEnemy on this object, or else to a SpawnRock. Only when
 * neither exists does it raise the HP of each Enemy or Stone child directly.
 */
using UnityEngine;

public class ConfigEndless : MonoBehaviour {

    SpawnEnemy se;
    SpawnRock sr;
    
	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}
  
    public void IsEndLess(int lvl)
    {
        se = GetComponent<SpawnEnemy>();
        sr = GetComponent<SpawnRock>();
        Singleton<GameManager>.Instance.checkEnemy = true;

        if (se != null)
        {
            se.IsEndLess(lvl);
        }
        else if (sr != null)
        {
            sr.IsEndLess(lvl);
        }
        else
        {
            UpBonus(lvl);
        }
        
    }
    void UpBonus(int lvl)
    {
        // Integer division, so lvl 25 gives 10 + (2 - 1) * 3 - 5 = 8, and lvl 10 gives 10.
        int hpBonus = 10 + (lvl / 10 - 1) * 3 - lvl % 10;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<Enemy>() != null)
            {
                transform.GetChild(i).GetComponent<Enemy>().UpHp(hpBonus);
            }
            else if (transform.GetChild(i).GetComponent<Stone>() != null)
            {
                transform.GetChild(i).GetComponent<Stone>().UpHp(hpBonus);
            }
        }
    }
}
