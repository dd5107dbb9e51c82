/*
 * Runs the shop dialog with three tabs: coins, packs and items. Each tab handler first resets all
 * three buttons and groups, then highlights its own button and shows its group, so only one group
 * is visible at a time. Show picks the starting tab, slides the dialog in and asks AdmobManager to
 * request a video when CheckVideo reports false. Hide snaps the dialog back.
 */
using UnityEngine;
using DG.Tweening;

public class DialogInapp : Singleton<DialogInapp> {

    Vector3 savePosition;
    public EventClickButton coins, packs, items;
    public GameObject groupCoins, groupPacks, groupItems;
    void Start()
    {
        savePosition = transform.position;
        coins.OnClickButton += HandClickCoins;
        packs.OnClickButton += HandClickPacks;
        items.OnClickButton += HandClickItems;
    }

    void OnEnable()
    {
    }
    void OnDisable()
    {
   
    }

    public void Hide()
    {
        transform.position = savePosition;
    }
    public void Show(int indexShow = 0)
    {
        // Values other than 0, 1 or 2 select no tab and leave the last tab shown.
        if(indexShow == 0)  HandClickCoins();
        if (indexShow == 1) HandClickPacks();
        if (indexShow == 2) HandClickItems();

        transform.DOMoveY(0, .3f).SetEase(Ease.OutQuad);
        if (!Singleton<AdmobManager>.Instance.CheckVideo())
        {
            Singleton<AdmobManager>.Instance.RequestVideo();
        }
    }


    public void OnClickNo()
    {
        Hide();
    }
    void HandClickCoins()
    {
        DeactiveAll();
        coins.GetComponent<ImageChange>().ChangeImage(1);
        groupCoins.SetActive(true);
    }

    void HandClickPacks()
    {
        DeactiveAll();
        packs.GetComponent<ImageChange>().ChangeImage(1);
        groupPacks.SetActive(true);
    }

    void HandClickItems()
    {
        DeactiveAll();
        items.GetComponent<ImageChange>().ChangeImage(1);
        groupItems.SetActive(true);
    }

    void DeactiveAll()
    {
        coins.GetComponent<ImageChange>().ChangeImage(0);
        packs.GetComponent<ImageChange>().ChangeImage(0);
        items.GetComponent<ImageChange>().ChangeImage(0);
        groupCoins.SetActive(false);
        groupPacks.SetActive(false);
        groupItems.SetActive(false);
    }
}
