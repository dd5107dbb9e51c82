/*
 * Switches the level-select screen between boss and campaign groups. Click handlers are attached
 * two seconds after Start by a coroutine, so clicks before then do nothing. The boss tab needs
 * stored Level of at least 4 and otherwise shows a message. Each handler shows one group, hides
 * the other and swaps the tab sprites; the boss handler also hides dialogCustom.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EnhancedUI;

public class ChoselevelManager : MonoBehaviour
{


    public GameObject groupBoss;
    public GameObject groupCampaign;
    public EventClickButton btnBoss;
    public EventClickButton btnCampaign;
    public Sprite imgActive;
    public Sprite imgDeactive;
    public GameObject dialogCustom;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(ActiveClick());
    }
    IEnumerator ActiveClick()
    {
        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the handlers would never
        // attach.
        yield return new WaitForSeconds(2f);
        btnBoss.OnClickButton += HandleEventManagerOnClickBoss;
        btnCampaign.OnClickButton += HandleEventManagerOnClickCampaign;


    }
    // Update is called once per frame
    void Update()
    {

    }
    void HandleEventManagerOnClickBoss()
    {
        // GetInt returns 0 when Level was never stored, so a fresh save is blocked here.
        if (PlayerPrefs.GetInt("Level")<4)
        {
            Singleton<DialogConfirm>.Instance.Show("Please pass 3 levels in\ncampaign mode fisrt!", null, null);
            return;
        }
        groupBoss.SetActive(true);
        groupCampaign.SetActive(false);
        btnBoss.gameObject.GetComponent<SpriteRenderer>().sprite = imgActive;
        btnCampaign.gameObject.GetComponent<SpriteRenderer>().sprite = imgDeactive;

        dialogCustom.SetActive(false);
    }
    void HandleEventManagerOnClickCampaign()
    {
        groupBoss.SetActive(false);
        groupCampaign.SetActive(true);
        btnBoss.gameObject.GetComponent<SpriteRenderer>().sprite = imgDeactive;
        btnCampaign.gameObject.GetComponent<SpriteRenderer>().sprite = imgActive;
    }
}
