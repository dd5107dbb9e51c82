/*
 * Shows a store price on a clickable purchase button and, when a purchase through Purchaser
 * succeeds, grants the reward chosen by the coin field. Start picks the label. When the saved
 * ItemSale value equals coin minus 6 and a sale object is assigned, it switches sku to its sale
 * variant, so the later purchase in ClickBuy buys that variant. Prices come from
 * Purchaser.GetPrice, falling back to the inspector strings priceText or priceSale when it returns
 * null. A click runs ClickBuy, whose callback writes rewards into ItemManager counters and
 * PlayerPrefs and then shows a DialogConfirm message.
 */
using UnityEngine;
using UnityEngine.Events;

public class InappButton : MonoBehaviour
{
    /// <summary>
    /// Product id passed to Purchaser. Start may append "sale" to it, so it must be set before
    /// Start runs.
    /// </summary>
    public string sku;
    /// <summary>
    /// Chooses the reward in ClickBuy: values 1 to 14 map to fixed bundles, and any other value is
    /// added to gold as is, e.g. coin 500 grants 500 gold. It also sets which ItemSale value turns
    /// on the sale label, e.g. coin 8 matches ItemSale 2.
    /// </summary>
    public int coin = 0;
    Vector3 saveScale;
    public string priceText;
    public TextMesh coinText;
    public string priceSale;
    public GameObject saleactive;

    void Start()
    {
        saveScale = transform.localScale;
        // Example: with coin 9 the sale branch runs only when ItemSale is 3. The null check on
        // saleactive keeps buttons without a sale object on the normal path.
        if (PlayerPrefs.GetInt("ItemSale") == (coin - 6) && saleactive != null)
        {
            saleactive.SetActive(true);
            if (Purchaser.Instance.GetPrice(sku) != null)
            {
                // The sale object shows the price of the plain sku, while coinText below gets the
                // price of the sale sku, so the two labels can show different prices.
                saleactive.GetComponentInChildren<TextMesh>().text = Purchaser.Instance.GetPrice(sku);
            }
            // Must come after the lookup above. From here on the button's sku names the sale
            // product, both for the label and for the purchase in ClickBuy.
            sku += "sale";
            if (Purchaser.Instance.GetPrice(sku) == null)
            {
                coinText.text = priceSale;
            }
            else
            {
                coinText.text = Purchaser.Instance.GetPrice(sku);
            }
        }
        else if (Purchaser.Instance.GetPrice(sku) == null)
        {
            coinText.text = priceText;
        }
        else
        {
            coinText.text = Purchaser.Instance.GetPrice(sku);
        }

    }

    void Update()
    {
    }

    public void OnMouseEnter()
    {
    }

    public void OnMouseExit()
    {
    }

    /// <summary>
    /// Unity calls this when the mouse is released over the same collider it was pressed on.
    /// </summary>
    public void OnMouseUpAsButton()
    {
        ClickBuy();
    }

    /// <summary>
    /// Buys the current sku and, only for index 1, adds 10 power items on success and saves the
    /// count. Any other index does nothing.
    /// </summary>
    void BuyItem(int index)
    {
        switch (index)
        {
            case 1:
                Purchaser.Instance.BuyProductID(sku, (bool isSuccess) =>
                {
                    if (isSuccess)
                    {
                        ItemManager.numPower += 10;
                        ItemManager.Instance.UpdateNumPower(false);
                    }
                    else
                    {
                        // On failure, shows a DialogConfirm message whose text comes from
                        // EncryptManager.decode.
                        Singleton<DialogConfirm>.Instance.Show(EncryptManager.decode("Mw4UQwYGHUMtBAdCUg=="));
                    }
                    return;
                });
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Starts the purchase of the current sku. All reward handling runs in the callback, which
    /// Purchaser invokes with the result.
    /// </summary>
    void ClickBuy()
    {
        Purchaser.Instance.BuyProductID(sku, (bool isSuccess) =>
        {
            // If this button sits under a DialogSaleItem, the singleton sale dialog is hidden
            // whether the purchase succeeded or not.
            var script = GetComponentInParent<DialogSaleItem>();
            if (script != null)
            {
                Singleton<DialogSaleItem>.Instance.Hide();
            }
            if (isSuccess)
            {
                // Each ItemManager counter change is followed by its Update call with false, which
                // writes the new value to PlayerPrefs. Without that call the change would stay in
                // memory only.
                switch (coin)
                {
                    case 1:
                        ItemManager.numPower += 10;
                        ItemManager.Instance.UpdateNumPower(false);
                        break;
                    case 2:
                        ItemManager.numSuper += 10;
                        ItemManager.Instance.UpdateNumSuper(false);
                        break;
                    case 3:
                        ItemManager.numLife += 10;
                        ItemManager.Instance.UpdateNumLife(false);
                        break;
                    case 4:
                        ItemManager.numBoom += 10;
                        ItemManager.Instance.UpdateNumBoom(false);
                        break;
                    case 5:
                        ItemManager.numShield += 10;
                        ItemManager.Instance.UpdateNumShield(false);
                        break;
                    // Sets the ownership flags SpaceShip4 to SpaceShip7 to 1. ItemManager.UpdateCP
                    // reads these same keys and adds 1000 combat power per owned ship.
                    case 6:
                        PlayerPrefs.SetInt("SpaceShip" + 4, 1);
                        PlayerPrefs.SetInt("SpaceShip" + 5, 1);
                        PlayerPrefs.SetInt("SpaceShip" + 6, 1);
                        PlayerPrefs.SetInt("SpaceShip" + 7, 1);
                        break;
                    case 7:
                        ItemManager.numPower += 10;
                        ItemManager.Instance.UpdateNumPower(false);
                        ItemManager.numSuper += 10;
                        ItemManager.Instance.UpdateNumSuper(false);
                        ItemManager.numLife += 10;
                        ItemManager.Instance.UpdateNumLife(false);
                        ItemManager.numBoom += 10;
                        ItemManager.Instance.UpdateNumBoom(false);
                        ItemManager.numShield += 10;
                        ItemManager.Instance.UpdateNumShield(false);
                        break;
                    case 8:
                        PlayerPrefs.SetInt("SpaceShip" + 7, 1);
                        ItemManager.numBoom += 10;
                        ItemManager.Instance.UpdateNumBoom(false);
                        ItemManager.numShield += 10;
                        ItemManager.Instance.UpdateNumShield(false);
                        Singleton<GoldInapp>.Instance.UpdateGold(100000);
                        break;
                    case 9:
                        ItemManager.numPower += 5;
                        ItemManager.Instance.UpdateNumPower(false);
                        ItemManager.numSuper += 5;
                        ItemManager.Instance.UpdateNumSuper(false);
                        ItemManager.numLife += 5;
                        ItemManager.Instance.UpdateNumLife(false);
                        Singleton<GoldInapp>.Instance.UpdateGold(10000);
                        break;
                    // Adds 3 to each of the NumSpaceship4 to NumSpaceship7 counts that
                    // ItemController displays, e.g. a stored 2 becomes 5.
                    case 10:
                        PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 3);
                        PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 3);
                        PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) + 3);
                        PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) + 3);
                        break;
                    case 11:
                        PlayerPrefs.SetInt("SpaceShip" + 5, 1);
                        break;
                    case 12:
                        PlayerPrefs.SetInt("SpaceShip" + 4, 1);
                        break;
                    case 13:
                        PlayerPrefs.SetInt("SpaceShip" + 6, 1);
                        break;
                    case 14:
                        PlayerPrefs.SetInt("SpaceShip" + 7, 1);
                        break;
                    // Any coin value outside 1 to 14 is treated as a plain gold amount.
                    default:
                        Singleton<GoldInapp>.Instance.UpdateGold(coin);
                        break;
                }
                Singleton<DialogConfirm>.Instance.Show(EncryptManager.decode("Mw4UQwYGHUM4EA1NFhscTg=="));
                #region *** Logs cfg
                // After any successful purchase, sets a flag to 1 under a key from
                // EncryptManager.decode.
                PlayerPrefs.SetInt(EncryptManager.decode("MQoAQRUNKAcY"), 1);
                #endregion
            }
            else
            {
                Singleton<DialogConfirm>.Instance.Show(EncryptManager.decode("Mw4UQwYGHUMtBAdCUg=="));
            }
            return;
        });
    }
}
