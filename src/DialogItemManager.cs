/*
 * Item summary panel. Each time it is enabled it clears check, writes every item count from
 * ItemManager into its label, resets the ship images and clears the chosen start ship. When it is
 * disabled and check is not true, it resets all item and ship images and gives back the chosen
 * ship. It also gives back every item whose flag is still set, so anything picked while the panel
 * was open returns to its count.
 */
using UnityEngine;

public class DialogItemManager : MonoBehaviour {
    /// <summary>
    /// Static, so every instance shares it. OnEnable sets it false, and a true value found in
    /// OnDisable skips the whole give-back.
    /// </summary>
    public static bool check = false;
    public SpriteRenderer life;
    public SpriteRenderer powerUp;
    public SpriteRenderer superPower;
    public SpriteRenderer boom;
    public SpriteRenderer shied;
    public ImageChange spaceShip;
    // Use this for initialization
    void Start () {
		
	}

    private void OnEnable()
    {
        check = false;

        UpdateValueItem();
    }

    private void UpdateValueItem(){
        // Each label is the first TextMesh under the renderer's object, written as "X" plus the
        // count; for example, numLife 3 shows "X3".
        life.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numLife;
        powerUp.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numPower;
        superPower.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numSuper;
        boom.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numBoom;
        shied.gameObject.GetComponentInChildren<TextMesh>().text = "X" + ItemManager.numShield;

        // The ship image and its parent's image both return to state 0 and startShip is cleared,
        // the same reset OnDisable performs.
        spaceShip.ChangeImage(0);
        spaceShip.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        ItemManager.startShip = 0;
    }

    private void OnDisable()
    {
        if (check == true) {
            return;
        }
        life.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        powerUp.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        superPower.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        boom.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        shied.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        spaceShip.ChangeImage(0);
        spaceShip.transform.parent.gameObject.GetComponent<ImageChange>().ChangeImage(0);
        // Returns the chosen ship to its stored count. startShip is 1-based for ships 2..7, so key
        // = startShip + 1; with startShip 0 no ship was picked and nothing is given back.
        if (ItemManager.startShip != 0)
            PlayerPrefs.SetInt("NumSpaceship" + (ItemManager.startShip + 1), PlayerPrefs.GetInt("NumSpaceship" + (ItemManager.startShip + 1), 0) + 1);

        ItemManager.startShip = 0;

        // Each set flag is cleared before its count is raised, and then the matching ItemManager
        // update method runs with false. A flag that is already false leaves its count untouched.
        if (ItemManager.life == true)
        {
            ItemManager.life = false;
            ItemManager.numLife += 1;
            Singleton<ItemManager>.Instance.UpdateNumLife(false);
        }
        if (ItemManager.powerUp == true)
        {
            ItemManager.powerUp = false;
            ItemManager.numPower += 1;
            Singleton<ItemManager>.Instance.UpdateNumPower(false);
        }
        if (ItemManager.superPower == true)
        {
            ItemManager.superPower = false;
            ItemManager.numSuper += 1;
            Singleton<ItemManager>.Instance.UpdateNumSuper(false);
        }
        if (ItemManager.activeBoom == true)
        {
            ItemManager.activeBoom = false;
            ItemManager.numBoom += 1;
            Singleton<ItemManager>.Instance.UpdateNumBoom(false);
        }
        if (ItemManager.activeInvi == true)
        {
            ItemManager.activeInvi = false;
            ItemManager.numShield += 1;
            Singleton<ItemManager>.Instance.UpdateNumShield(false);
        }
    }
    // Update is called once per frame
    void Update () {
		
	}
}
