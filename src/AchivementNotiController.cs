/*
 * At start, shows the noti object if any of the first 52 achievements is unclaimed with saved
 * progress of 100 or more, stopping at the first such entry.
 */
using UnityEngine;

public class AchivementNotiController : MonoBehaviour
{
    public GameObject noti;
	void Start ()
    {
        object[] ids;
        ids = Singleton<AchivermentManager>.Instance.GetIds().ToArray();
        for (int i = 0; i < 52; i++)
        {
            if (PlayerPrefs.GetInt(ids[i].ToString(),0)==0)
            {
                if(PlayerPrefs.GetInt(ids[i].ToString()+"P",0)>=100)
                {
                    noti.SetActive(true);
                    return;
                }
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
