/*
 * Start-ship picker for ships 2 to 7, with one button each. Button k (0 to 5) maps to ship k+2, to
 * the stored count key "NumSpaceship" plus k+2, and to startShip k+1, where 0 means no ship. Every
 * click handler runs in the same order: clicking the ship already chosen unselects it and adds one
 * back to its count. Otherwise a ship in stock costs one from its count, and an empty stock opens
 * the buy dialog, whose callback spends gold. Selecting a ship stores startShip, updates the
 * preview and closes the dialog.
 */
using UnityEngine;

public class DialogSpaceshipBegin : Singleton<DialogSpaceshipBegin> {
    /// <summary>
    /// Must hold six buttons, since OnEnable and OnDisable index 0 to 5 directly. coutItem and
    /// spriteSpaceship need at least as many entries as this array, because UpdateItem loops over
    /// its length.
    /// </summary>
    public EventClickButton[] spaceShip;
    public TextMesh[] coutItem;
    public SpriteRenderer[] spriteSpaceship;
    /// <summary>
    /// Preview of the chosen ship. Its own image shows state k+1 for button k, or 0 when nothing is
    /// chosen, and its parent's image switches between 0 and 1.
    /// </summary>
    public ImageChange showUi;

    void Start () {

    }

    private void OnEnable(){
        // Handlers are added here and removed in OnDisable, so each opening holds one subscription
        // per button. Without the removal, reopening the dialog would make a click run its handler
        // twice.
        spaceShip[0].OnClickButton += HandlerClickSpaceship2;
        spaceShip[1].OnClickButton += HandlerClickSpaceship3;
        spaceShip[2].OnClickButton += HandlerClickSpaceship4;
        spaceShip[3].OnClickButton += HandlerClickSpaceship5;
        spaceShip[4].OnClickButton += HandlerClickSpaceship6;
        spaceShip[5].OnClickButton += HandlerClickSpaceship7;

        // Opening returns the previously chosen ship to its stored count before clearing the
        // choice. With no choice (0) nothing is given back.
        if (ItemManager.startShip != 0)
            PlayerPrefs.SetInt("NumSpaceship" + (ItemManager.startShip + 1), PlayerPrefs.GetInt("NumSpaceship" + (ItemManager.startShip + 1)) + 1);
        ItemManager.startShip = 0;
        // Both preview images return to state 0 only after the stored choice has been given back
        // and cleared.
        showUi.ChangeImage(0);
        showUi.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        UpdateItem();
    }

    private void OnDisable(){
        spaceShip[0].OnClickButton -= HandlerClickSpaceship2;
        spaceShip[1].OnClickButton -= HandlerClickSpaceship3;
        spaceShip[2].OnClickButton -= HandlerClickSpaceship4;
        spaceShip[3].OnClickButton -= HandlerClickSpaceship5;
        spaceShip[4].OnClickButton -= HandlerClickSpaceship6;
        spaceShip[5].OnClickButton -= HandlerClickSpaceship7;
    }

    private void UpdateItem(){
        Color opaqueWhite = Color.white;
        opaqueWhite.a = 1;
        // Every label is rewritten as "X" plus the stored count, which defaults to 0; for example,
        // button 2 reads key "NumSpaceship4". Every sprite is reset to opaque white.
        for (int i = 0; i < spaceShip.Length; i++){
            coutItem[i].text = "X" + PlayerPrefs.GetInt("NumSpaceship" + (i+2), 0);
            spriteSpaceship[i].color = opaqueWhite;
        }    

    }

    private void UpdateValue(int index){
        // Button index 0 shows preview image 1 and index 5 shows image 6. The parent image goes to
        // state 1, against 0 when nothing is chosen.
        showUi.ChangeImage(index + 1);
        showUi.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(1);
        UpdateItem();
        Color opaqueWhite = Color.white;
        opaqueWhite.a = 1;
        spriteSpaceship[index].color = opaqueWhite;
    }

	void Update () {
		
	}

    /// <summary>
    /// startShip is set before UpdateValue runs and before the dialog deactivates itself through
    /// its singleton instance. Deactivation runs OnDisable, which removes the click handlers.
    /// </summary>
    void SetStartSpaceShip(int index){
        ItemManager.startShip = index + 1;
        UpdateValue(index);

        Singleton<DialogSpaceshipBegin>.Instance.gameObject.SetActive(false);   
    }

    void HandlerClickSpaceship2(){
        // Toggle-off path: startShip 1 means ship 2 is already chosen. The choice is cleared, one
        // unit goes back to "NumSpaceship2", the labels refresh and the preview resets, and the
        // method returns before any purchase.
        if (ItemManager.startShip == 1)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship2", PlayerPrefs.GetInt("NumSpaceship2", 0) + 1);
            UpdateItem();
            showUi.ChangeImage(0);
            showUi.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
            return;
        }
        // With stock, one unit is taken from the stored count before selection; for example, a
        // count of 3 becomes 2 and startShip becomes 1.
        if(PlayerPrefs.GetInt("NumSpaceship2", 0) > 0){
            PlayerPrefs.SetInt("NumSpaceship2", PlayerPrefs.GetInt("NumSpaceship2", 0) - 1);

            SetStartSpaceShip(0);
        }
        else
        {
            // Without stock, the buy dialog gets a price of 500 and a confirm callback. The
            // callback selects the ship only if CheckGold(500) passes, after removing 500 gold. A
            // ship paid for with gold is selected without touching its count, so giving it back
            // later (by toggling off or by reopening the dialog) raises the stored count by one.
            Singleton<DialogBuyItem>.Instance.Show(5, 500, () =>
            {
                if(Singleton<GoldInapp>.Instance.CheckGold(500))
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(-500);

                    SetStartSpaceShip(0);
                }
            }, null);
        }
    }

    void HandlerClickSpaceship3(){
        // Same flow as ship 2, for startShip 2, key "NumSpaceship3" and a gold price of 500.
        if (ItemManager.startShip == 2)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship3", PlayerPrefs.GetInt("NumSpaceship3", 0) + 1);
            UpdateItem();
            showUi.ChangeImage(0);
            showUi.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
            return;
        }

        if (PlayerPrefs.GetInt("NumSpaceship3", 0) > 0)
        {
            PlayerPrefs.SetInt("NumSpaceship3", PlayerPrefs.GetInt("NumSpaceship3", 0) - 1);

            SetStartSpaceShip(1);
        }
        else
        {
            Singleton<DialogBuyItem>.Instance.Show(6, 500, () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(500))
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(-500);

                    SetStartSpaceShip(1);
                }
            }, null);
        }
    }

    void HandlerClickSpaceship4(){
        // Same toggle and stock handling, for ship 4 with startShip 3.
        if (ItemManager.startShip == 3)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 1);
            UpdateItem();
            showUi.ChangeImage(0);
            showUi.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
            return;
        }

        if (PlayerPrefs.GetInt("NumSpaceship4", 0) > 0)
        {
            PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) - 1);

            SetStartSpaceShip(2);
        }
        else if(PlayerPrefs.GetInt("SpaceShip" + 4, 0) == 1){
            Singleton<DialogBuyItem>.Instance.Show(7, 2000, () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(2000))
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(-2000);

                    SetStartSpaceShip(2);
                }
            }, null);
        }
        else{
            Singleton<DialogBuyItem>.Instance.Show(7, 3000, () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(3000))
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(-3000);

                    SetStartSpaceShip(2);
                }
            }, null);
        }
    }

    void HandlerClickSpaceship5()
    {
        // Same pattern for ship 5 (startShip 4): 1500 gold when "SpaceShip5" is 1, otherwise 2000.
        if (ItemManager.startShip == 4)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
            UpdateItem();
            showUi.ChangeImage(0);
            showUi.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
            return;
        }

        if (PlayerPrefs.GetInt("NumSpaceship5", 0) > 0)
        {
            PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) - 1);

            SetStartSpaceShip(3);
        }
        else if(PlayerPrefs.GetInt("SpaceShip" + 5, 0) == 1){
            Singleton<DialogBuyItem>.Instance.Show(8, 1500, () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(1500))
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(-1500);

                    SetStartSpaceShip(3);
                }
            }, null);
        }
        else
        {
            Singleton<DialogBuyItem>.Instance.Show(8, 2000, () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(2000))
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(-2000);

                    SetStartSpaceShip(3);
                }
            }, null);
        }
    }

    void HandlerClickSpaceship6()
    {
        // Same pattern for ship 6 (startShip 5): 2500 gold when "SpaceShip6" is 1, otherwise 4000.
        if (ItemManager.startShip == 5)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) + 1);
            UpdateItem();
            showUi.ChangeImage(0);
            showUi.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
            return;
        }

        if (PlayerPrefs.GetInt("NumSpaceship6", 0) > 0)
        {
            PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) - 1);

            SetStartSpaceShip(4);
        }
        else if(PlayerPrefs.GetInt("SpaceShip" + 6, 0) == 1){
            Singleton<DialogBuyItem>.Instance.Show(9, 2500, () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(2500))
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(-2500);

                    SetStartSpaceShip(4);
                }
            }, null);

        }
        else
        {
            Singleton<DialogBuyItem>.Instance.Show(9, 4000, () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(4000))
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(-4000);

                    SetStartSpaceShip(4);
                }
            }, null);
        }
    }

    void HandlerClickSpaceship7()
    {
        // Same pattern for ship 7 (startShip 6): 3000 gold when "SpaceShip7" is 1, otherwise 5000.
        if (ItemManager.startShip == 6)
        {
            ItemManager.startShip = 0;
            PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) + 1);
            UpdateItem();
            showUi.ChangeImage(0);
            showUi.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
            return;
        }

        if (PlayerPrefs.GetInt("NumSpaceship7", 0) > 0)
        {
            PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) - 1);

            SetStartSpaceShip(5);
        }
        else if(PlayerPrefs.GetInt("SpaceShip" + 7, 0) == 1){
            Singleton<DialogBuyItem>.Instance.Show(10, 3000, () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(3000))
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(-3000);

                    SetStartSpaceShip(5);
                }
            }, null);
        }
        else
        {
            Singleton<DialogBuyItem>.Instance.Show(10, 5000, () =>
            {
                if (Singleton<GoldInapp>.Instance.CheckGold(5000))
                {
                    Singleton<GoldInapp>.Instance.UpdateGold(-5000);

                    SetStartSpaceShip(5);
                }
            }, null);
        }
    }
}
