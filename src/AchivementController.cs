/*
 * Fills 52 achievement rows at wake time from the manager's tables and saved progress. Unclaimed
 * entries fill slots from the front and claimed ones fill from slot 51 backwards, while unclaimed
 * entries at 100 percent or more are swapped ahead of the rest of the front run.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchivementController : MonoBehaviour
{
    public AchivementModel[] listAchivement;
    private object[] ids;
    private object[] golds;
    private object[] titles;
	void Awake ()
{
   golds =  Singleton<AchivermentManager>.Instance.GetGoldSuccess().ToArray();
   titles = Singleton<AchivermentManager>.Instance.GetContent().ToArray();
   ids = Singleton<AchivermentManager>.Instance.GetIds().ToArray();
   int indexDone =  51;
   int indexNow = 0;
   
   int idSpecial = 0;
   for (int i = 0; i < 52; i++)
   {
       if (PlayerPrefs.GetInt(ids[i].ToString(),0)==0)
       {
           if(PlayerPrefs.GetInt(ids[i].ToString()+"P",0)>=100)
           {
               // This swap moves a ready entry to the front. For example, entry 0 in progress goes
               // to slot 0; then ready entry 1 makes slot 1 take slot 0's data and slot 0 take
               // entry 1.
               listAchivement[indexNow].SetUpData(listAchivement[idSpecial].GetId(),listAchivement[idSpecial].GetGold(),
                   listAchivement[idSpecial].GetTitle(),listAchivement[idSpecial].GetPercent(),false);
               listAchivement[idSpecial].SetUpData(ids[i].ToString(),int.Parse(golds[i].ToString()),titles[i].ToString(),
                   PlayerPrefs.GetInt(ids[i].ToString()+"P",0),false);
               idSpecial++;
           }
           else   
           {
               listAchivement[indexNow].SetUpData(ids[i].ToString(),int.Parse(golds[i].ToString()),titles[i].ToString(),
                   PlayerPrefs.GetInt(ids[i].ToString()+"P",0)) ;
           }
           indexNow ++;
       }
       else
       {
           listAchivement[indexDone].SetUpData(ids[i].ToString(),int.Parse(golds[i].ToString()),titles[i].ToString(),
               PlayerPrefs.GetInt(ids[i].ToString()+"P",0),true) ;
           indexDone--;
       }
   
       
   }
   
}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
