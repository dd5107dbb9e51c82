using UnityEngine;

public class CheckBoss : MonoBehaviour {
    public GameObject viewObj;
    public GameObject activeObj;
    public int lvBoss;
	// Use this for initialization
	void OnEnable () {
        // Bosses at or below lvBossSee lose their cover and are shown in full colour.
        if (lvBoss <= ItemManager.lvBossSee)
        {
            activeObj.SetActive(false);
            viewObj.GetComponent<ImageChange>().SetColorAll(Color.white);
        }
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
