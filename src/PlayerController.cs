using UnityEngine;

// The player's ship: fires while Playing, follows the finger, takes bonuses, loses a life on a hit.
public class PlayerController : MonoBehaviour
{
    public int typeBull;
    public int levelBull;
    public bool super;
    public float fireRate = 0.2f;
    public float damage = 1;
    public float speedBullet = 20;
    // In drag control the finger sits this far below (isBottom) or above the ship.
    public float dragDistance = 1;
    float sec;
    Vector3 finger;

    void Start()
    {
        typeBull = ItemManager.startShip;
        levelBull = 0;
    }

    void Update()
    {
        if (GameManager.state != GameManager.State.Playing)
            return;
        Touch();
        sec += Time.deltaTime;
        if (sec < fireRate)
            return;
        sec = 0;
        // One more bullet every three power levels, fanned 5 degrees apart.
        int bulletCount = levelBull / 3 + 1;
        for (int i = 0; i < bulletCount; i++)
        {
            float rot = (i - (bulletCount - 1) / 2f) * 5f;
            BulletController bull = PoolUtils.Spawn<BulletController>(EncryptManager.decode("IRoBQjMECBoOFw=="), transform.position, Quaternion.Euler(new Vector3(0, 0, rot)));
            bull.setBull(typeBull, 0, damage, speedBullet, null, typeBull + 1);
        }
    }

    // Finger down: full speed, item buttons hidden. Held: the ship moves, kept in the play area. Up: slow motion
    // with the item buttons shown. Never while paused, so the pause's time scale 0 stays.
    void Touch()
    {
        if (ItemManager.isPause)
            return;
        ItemInGamePlay items = FindObjectOfType<ItemInGamePlay>();
        if (Input.GetMouseButton(0))
        {
            Vector3 now = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Input.GetMouseButtonDown(0))
            {
                Time.timeScale = 1;
                finger = now;
                if (items != null)
                    items.HiddenItem();
            }
            Vector3 to = ItemManager.isDrag ? now + (ItemManager.isBottom ? Vector3.up : Vector3.down) * dragDistance : transform.position + now - finger;
            finger = now;
            transform.position = new Vector3(Mathf.Clamp(to.x, -2.1f, 2.1f), Mathf.Clamp(to.y, -4.17f, 4.17f), transform.position.z);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Time.timeScale = 0.1f;
            if (items != null)
                items.ShowItem();
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (GameManager.state != GameManager.State.Playing)
            return;
        BonusController bonus = c.gameObject.GetComponent<BonusController>();
        if (bonus != null)
        {
            if (bonus.type == 0 || bonus.type == 7)
            {
                // Same cap as BonusController: 9 plus the stored limit of this ship.
                if (levelBull < 9 + PlayerPrefs.GetInt("LimitPower" + (typeBull + 1)))
                {
                    levelBull++;
                }
            }
            else if (bonus.type == 8)
            {
                super = true;
            }
            else
            {
                typeBull = bonus.type;
            }
            PoolUtils.Despawn(bonus.transform);
            SingletonGame<PowerController>.Instance.UpdateText();
            return;
        }
        EBull eBull = c.gameObject.GetComponent<EBull>();
        if (eBull == null && c.gameObject.GetComponent<Enemy>() == null && c.gameObject.GetComponent<Stone>() == null)
            return;
        if (!ItemManager.isInvi)
        {
            Singleton<LifeManager>.Instance.LoseLife();
        }
        if (eBull != null)
        {
            eBull.HitFlore();
        }
    }
}
