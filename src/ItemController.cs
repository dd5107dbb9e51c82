/*
 * Runs a gold shop for consumable items and ship counts. Each of eleven buttons spends a fixed
 * gold price through GoldInapp, raises one counter and then refreshes the TextMesh labels. Start
 * subscribes the handlers to the buttons' OnClickButton events and fills the labels once. Item
 * counters live in ItemManager's static fields and are saved by its UpdateNum calls with false;
 * ship counts live only in PlayerPrefs under NumSpaceship2 to NumSpaceship7. Each handler checks
 * gold with CheckGold before subtracting, so a failed check changes nothing.
 */
using UnityEngine;

public class ItemController : MonoBehaviour
{
    /// <summary>
    /// Each label shows a count as "X" followed by the number. heath shows numLife and shied shows
    /// numShield.
    /// </summary>
    public TextMesh power;
    public TextMesh super;
    public TextMesh heath;
    public TextMesh boom;
    public TextMesh shied;
    public TextMesh spaceShip2;
    public TextMesh spaceShip3;
    public TextMesh spaceShip4;
    public TextMesh spaceShip5;
    public TextMesh spaceShip6;
    public TextMesh spaceShip7;

    /// <summary>
    /// Start subscribes to the OnClickButton events of these buttons. Every one must be assigned,
    /// or Start throws at the first null before the labels are filled.
    /// </summary>
    public EventClickButton btnPower;
    public EventClickButton btnSuper;
    public EventClickButton btnHeath;
    public EventClickButton btnBoom;
    public EventClickButton btnShied;
    public EventClickButton btnSpaceship2;
    public EventClickButton btnSpaceship3;
    public EventClickButton btnSpaceship4;
    public EventClickButton btnSpaceship5;
    public EventClickButton btnSpaceship6;
    public EventClickButton btnSpaceship7;

    /// <summary>
    /// Gold price of one unit. Example: with 4500 gold, buying a shield at 3000 leaves 1500, which
    /// is too little for a second one.
    /// </summary>
    const int goldPower = 1000;
    const int goldSuper = 2000;
    const int goldHeath = 5000;
    const int goldBoom = 4000;
    const int goldShied = 3000;

    const int goldSpaceship2 = 500;
    const int goldSpaceship3 = 1000;
    const int goldSpaceship4 = 1500;
    const int goldSpaceship5 = 2000;
    const int goldSpaceship6 = 3000;
    const int goldSpaceship7 = 4000;

    /// <summary>
    /// The labels are filled after subscribing, so they show the saved counts before any click.
    /// </summary>
    void Start()
    {
        btnPower.OnClickButton += HandClickPower;
        btnSuper.OnClickButton += HandClickSuper;
        btnHeath.OnClickButton += HandClickHeath;
        btnBoom.OnClickButton += HandClickBoom;
        btnShied.OnClickButton += HandClickShied;        
        btnSpaceship2.OnClickButton += HandClickSpaceship2;
        btnSpaceship3.OnClickButton += HandClickSpaceship3;
        btnSpaceship4.OnClickButton += HandClickSpaceship4;
        btnSpaceship5.OnClickButton += HandClickSpaceship5;
        btnSpaceship6.OnClickButton += HandClickSpaceship6;
        btnSpaceship7.OnClickButton += HandClickSpaceship7;
        UpdateTextItem();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Reads item counts from ItemManager's in-memory statics but ship counts straight from
    /// PlayerPrefs, so both sources must be current before this runs. A missing ship key shows as
    /// X0.
    /// </summary>
    void UpdateTextItem()
    {
        power.text = "X" + ItemManager.numPower;
        super.text = "X" + ItemManager.numSuper;
        heath.text = "X" + ItemManager.numLife;
        boom.text = "X" + ItemManager.numBoom;
        shied.text = "X" + ItemManager.numShield;

        spaceShip2.text = "X" + PlayerPrefs.GetInt("NumSpaceship2", 0);
        spaceShip3.text = "X" + PlayerPrefs.GetInt("NumSpaceship3", 0);
        spaceShip4.text = "X" + PlayerPrefs.GetInt("NumSpaceship4", 0);
        spaceShip5.text = "X" + PlayerPrefs.GetInt("NumSpaceship5", 0);
        spaceShip6.text = "X" + PlayerPrefs.GetInt("NumSpaceship6", 0);
        spaceShip7.text = "X" + PlayerPrefs.GetInt("NumSpaceship7", 0);
    }
    /// <summary>
    /// All handlers follow the same pattern: check gold, subtract the price by passing its negative
    /// to UpdateGold, increment the counter, persist it, then refresh the labels.
    /// </summary>
    void HandClickPower()
    {
        if (Singleton<GoldInapp>.Instance.CheckGold(goldPower))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-goldPower);
            ItemManager.numPower++;
            // Passing false writes numPower to PlayerPrefs rather than reloading it.
            ItemManager.Instance.UpdateNumPower(false);
            UpdateTextItem();
        }
    }

    void HandClickSuper()
    {
        if (Singleton<GoldInapp>.Instance.CheckGold(goldSuper))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-goldSuper);
            ItemManager.numSuper++;
            ItemManager.Instance.UpdateNumSuper(false); UpdateTextItem();
        }
    }

    void HandClickHeath()
    {
        if (Singleton<GoldInapp>.Instance.CheckGold(goldHeath))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-goldHeath);
            ItemManager.numLife++;
            ItemManager.Instance.UpdateNumLife(false); UpdateTextItem();
        }
    }

    void HandClickBoom()
    {
        if (Singleton<GoldInapp>.Instance.CheckGold(goldBoom))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-goldBoom);
            ItemManager.numBoom++;
            ItemManager.Instance.UpdateNumBoom(false); UpdateTextItem();
        }
    }

    void HandClickShied()
    {
        if (Singleton<GoldInapp>.Instance.CheckGold(goldShied))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-goldShied);
            ItemManager.numShield++;
            ItemManager.Instance.UpdateNumShield(false); UpdateTextItem();
        }
    }

    /// <summary>
    /// Ships have no ItemManager field. The count is read from PlayerPrefs, incremented and written
    /// back, e.g. NumSpaceship2 goes from 0 to 1.
    /// </summary>
    void HandClickSpaceship2()
    {
        if (Singleton<GoldInapp>.Instance.CheckGold(goldSpaceship2))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-goldSpaceship2);
            PlayerPrefs.SetInt("NumSpaceship2", PlayerPrefs.GetInt("NumSpaceship2", 0) + 1);
            UpdateTextItem();
        }
    }

    void HandClickSpaceship3()
    {
        if (Singleton<GoldInapp>.Instance.CheckGold(goldSpaceship3))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-goldSpaceship3);
            PlayerPrefs.SetInt("NumSpaceship3", PlayerPrefs.GetInt("NumSpaceship3", 0) + 1);
            UpdateTextItem();
        }
    }

    void HandClickSpaceship4()
    {
        if (Singleton<GoldInapp>.Instance.CheckGold(goldSpaceship4))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-goldSpaceship4);
            PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 1);
            UpdateTextItem();
        }
    }

    void HandClickSpaceship5()
    {
        if (Singleton<GoldInapp>.Instance.CheckGold(goldSpaceship5))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-goldSpaceship5);
            PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
            UpdateTextItem();
        }
    }

    void HandClickSpaceship6()
    {
        if (Singleton<GoldInapp>.Instance.CheckGold(goldSpaceship6))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-goldSpaceship6);
            PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) + 1);
            UpdateTextItem();
        }
    }

    void HandClickSpaceship7()
    {
        if (Singleton<GoldInapp>.Instance.CheckGold(goldSpaceship7))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-goldSpaceship7);
            PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) + 1);
            UpdateTextItem();
        }
    }
}
