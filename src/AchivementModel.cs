/*
 * Drives one achievement row. SetUpData fills the title, reward, id and progress bar and shows the
 * done mark or the claim button; ClickGetButton pays the reward, shows the row as done and saves 1
 * under the id, which later reads treat as claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchivementModel : MonoBehaviour {

    public Text title;
    public GameObject btnGet;
    public GameObject imgDone;
    public ImageChange percent;
    public Text txtGold;
    public int goldTake;
    private string idData;
    private int percentF;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () { 
		
	}

    public void ClickGetButton()
    {
        GameObject.Find("SoundGetCoinDaily").GetComponent<SoundFollow>().PlaySound();
        Singleton<GoldInapp>.Instance.UpdateGold(goldTake);
        percent.ChangeImageUI(1);
        percent.gameObject.GetComponent<Image>().fillAmount = 1;
        txtGold.gameObject.SetActive(false);
        imgDone.SetActive(true);
        btnGet.SetActive(false);
        PlayerPrefs.SetInt(idData,1);
    }
    
    public string GetId()
    {
        return idData;
    }
    
    public int GetGold()
    {
        return goldTake;
    }
    
    public string GetTitle()
    {
        return title.text;
    }
    
    public int GetPercent()
    {
        return percentF;
    }
    /// <summary>
    /// The getters return what this sets, which lets the controller copy one row's data into
    /// another slot; percentFinish is stored as given, even above 100.
    /// </summary>
    public void SetUpData(string id,int gold, string title , int percentFinish ,bool success = false )
    {
        goldTake = gold;
            txtGold.fontSize = 25;
            txtGold.text = gold+"";
            this.title.color=Color.white;
            this.title.text = title;
            idData = id;
        percentF = percentFinish;
            if (success)
            {
                percent.ChangeImageUI(1);
                percent.gameObject.GetComponent<Image>().fillAmount = 1;
                imgDone.SetActive(true);
                txtGold.gameObject.SetActive(false);
            }
            else
            {
                
                percent.ChangeImageUI(0);
                imgDone.SetActive(false);
                
                // If unclaimed but at 100 percent or more, the bar is full and the claim button
                // shows; below that the bar fills in proportion, so 37 gives 0.37.
                if (percentFinish >= 100)
                {
                    percent.gameObject.GetComponent<Image>().fillAmount = 1;
                    btnGet.SetActive(true);
                }
                else
                {
                    percent.gameObject.GetComponent<Image>().fillAmount = percentFinish/100f;
                }
            }
        
    }
}
