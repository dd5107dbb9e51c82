/*
 * Falling pickup whose type, and so its sprite, is chosen when it is enabled. Create finds the
 * tagged player and compares its bullet level with a cap of 9 plus a stored LimitPower value. It
 * rolls a type with GetRandomType, remaps the roll by the ship count that GetRandomType leaves in
 * totalShip, and avoids the player's current bullet type. SuperPower instead rolls type 7 or 8, or
 * despawns the pickup, and Update moves the pickup down and returns it to the pool once it is off
 * screen.
 */
using UnityEngine;

public class BonusController : MonoBehaviour
{
    /// <summary>
    /// Index into sprites; 0 is the fallback when the roll equals the player's bullet type.
    /// </summary>
    public int type;
    public Sprite[] sprites;
    SpriteRenderer render;
    public float speed;
    /// <summary>
    /// Set by SuperPower and never cleared here, so after that OnEnable no longer rerolls the type.
    /// </summary>
    bool super;
    int totalShip;
    // Start is called before the first frame update
    void Start()
    {      

    }
    private void OnEnable()
    {
        if (!super)          
        Create();
    }
    int GetRandomType(bool max = false)
    {
        int random = UnityEngine.Random.Range(0, 100);
        // Three base ships plus one for each stored flag equal to 1, giving 3 to 7.
        totalShip = 3;
        if (PlayerPrefs.GetInt(EncryptManager.decode("MB8MTQY7AQobUQ=="), 0) == 1)
        {
            totalShip++;
        }
        if (PlayerPrefs.GetInt("SpaceShip5", 0) == 1)
        {
            totalShip++;
        }
        if (PlayerPrefs.GetInt("SpaceShip6", 0) == 1)
        {
            totalShip++;
        }
        if (PlayerPrefs.GetInt("SpaceShip7", 0) == 1)
        {
            totalShip++;
        }
        // At max power or in a boss campaign the bands cover up to 100, e.g. 4 ships → 33/66/100,
        // so values 0–99 land on a ship type.
        if (GameManager.Instance.bossCampaign|| max)
        {
            for (int i = 1; i < totalShip; i++)
            {
                if (random <= (100 * i / (totalShip - 1)))
                { 
                    return i;
                }
            }
        }
        // Integer division happens before multiplying, and the bands only reach 0–39: with 3 ships
        // 40/2 = 20, so 0–19 gives 1, 20–39 gives 2, and 40–99 fall through to 7.
        for (int i = 1; i < totalShip; i++)
        {            
            if (random < (40 / (totalShip - 1) * i))
            {
                return i;
            }
        }
        return 7;
    }
    private void Create()
    {
        GameObject player = GameObject.FindGameObjectWithTag(EncryptManager.decode("MwMMVwYa"));
        if(player == null)
        {
            PoolUtils.Despawn(transform);
            return;
        }
        else
        {
            PlayerController pc = player.GetComponent<PlayerController>();
            int typeBull = pc.typeBull;
            if (pc.levelBull < 9 + PlayerPrefs.GetInt("LimitPower" + (typeBull + 1)))
            {
                type = GetRandomType();
            }
            else
            {
                type = GetRandomType(true);
            }
            // A roll of 3 becomes the last index i in 3–6 whose SpaceShip(i+1) flag is 1, or stays
            // 3 if no flag is set.
            if (totalShip == 4 && type == 3)
            {
                for (int i = 3; i < 7; i++)
                {
                    if (PlayerPrefs.GetInt("SpaceShip" + (i + 1)) == 1)
                    {
                        type = i;
                    }
                }
            }
            // Each flagged index either takes the value when type is 3 or resets type to 3, so a
            // roll of 3 ends as the first flagged index and a roll of 4–6 ends as the second, or
            // as 3 if only one is flagged.
            if (totalShip == 5 && type > 2 && type < 7)
            {
                for (int i = 3; i < 7; i++)
                {
                    if (PlayerPrefs.GetInt("SpaceShip" + (i + 1)) == 1)
                    {
                        if (type == 3)
                        {
                            type = i;
                            break;
                        }
                        else
                        {
                            type = 3;
                        }
                    }
                }
            }
            if (totalShip == 6 && type >2 && type < 7)
            {
                for (int i = 3; i < 7; i++)
                {
                    if (PlayerPrefs.GetInt("SpaceShip" + (i + 1)) == 0)
                    {
                        // Integer step, e.g. type 4 with only the SpaceShip5 flag at 0 gives 4 +
                        // 4/4 = 5.
                        type = type + (type / i);
                    }
                }
            }
            if (type == typeBull)
            {
                type = 0;
            }         
        }
        render = GetComponent<SpriteRenderer>();
        render.sprite = sprites[type];
    }
    // Update is called once per frame
    void Update()
    {
        if (GameManager.state != GameManager.State.Playing)
            return;
        // Speed is in units per second because of the deltaTime factor.
        transform.Translate(Vector3.down * Time.deltaTime * speed);
        if (transform.position.y <= -10)
        {
            PoolUtils.Despawn(transform);
        }
    }
    public void SetType(int typeBonus)
    {
        type = typeBonus;
        render = GetComponent<SpriteRenderer>();
        render.sprite = sprites[type];
    }
   public void SuperPower() {
        super = true;
        int random = Random.Range(0, 100);
        // Rolls of 51–99 pass, so 49 of 100 rolls despawn the pickup; the second roll likewise
        // gives type 8 on 49 values and type 7 on 51.
        if (random > 50)
        {
            PoolUtils.Despawn(transform);
            return;
        }
        random = Random.Range(0, 100);
        if (random > 50)
        {
            type = 8;//skill2
        }
        else
        {
            type = 7;// skill1
        }
        GameObject player = GameObject.FindGameObjectWithTag(EncryptManager.decode("MwMMVwYa"));
        if (player == null)
        {
            PoolUtils.Despawn(transform);
        }
        else
        {
            PlayerController pc = player.GetComponent<PlayerController>();
            // A type 7 pickup is dropped once the player's bullet level has reached 9 plus its
            // LimitPower value.
            if (pc.levelBull >= 9 + PlayerPrefs.GetInt("LimitPower" + (pc.typeBull + 1)) && type == 7)
            {
                PoolUtils.Despawn(transform);;
                return;
            }
        }
        render = GetComponent<SpriteRenderer>();
        render.sprite = sprites[type];

    }
}
