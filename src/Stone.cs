using UnityEngine;

// A falling rock: moves down its own up axis while Playing and breaks under player bullets.
public class Stone : MonoBehaviour
{
    public float hp;
    public float speed;
    public bool dropBonus;
    public int percentBonus;
    public int pointForDie;
    public Sprite[] sprites;
    // Set by SetInfo, which only pool spawns get; rocks placed in a scene are destroyed instead.
    bool pooled;

    public void SetInfo(int type, float hp, float speed, bool isDrop, int percentDrop, int point)
    {
        this.hp = hp;
        this.speed = speed;
        dropBonus = isDrop;
        percentBonus = percentDrop;
        pointForDie = point;
        pooled = true;
        if (type < sprites.Length)
        {
            GetComponentInChildren<SpriteRenderer>().sprite = sprites[type];
        }
    }

    public void UpHp(int hpUp)
    {
        hp += hpUp;
    }

    void Update()
    {
        if (GameManager.state != GameManager.State.Playing)
            return;
        transform.Translate(Vector3.down * Time.deltaTime * speed);
        if (transform.position.y <= -8 || transform.position.x >= 10 || transform.position.x <= -10)
        {
            Des();
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        BulletController bullet = c.gameObject.GetComponent<BulletController>();
        if (bullet == null || hp <= 0 || GameManager.state != GameManager.State.Playing)
            return;
        TakeDamage(bullet.dmg);
        bullet.Destroy();
    }

    // A kill as Enemy does it: points (not in boss or versus play), explosion, bonus drop.
    public void TakeDamage(float dmg)
    {
        hp -= dmg;
        if (hp > 0)
            return;
        if (!Singleton<GameManager>.Instance.bossCampaign && !Singleton<GameManager>.Instance.multiPlayer)
        {
            GameObject.FindGameObjectWithTag(EncryptManager.decode("MAwCXAY=")).GetComponent<Score>().AddPoint(pointForDie);
        }
        PoolUtils.Spawn(EncryptManager.decode("JhcdQgwbAAwF"), transform.position, Quaternion.identity);
        if (dropBonus && Random.Range(0, 100) < percentBonus)
        {
            PoolUtils.Spawn(EncryptManager.decode("IQADWxA="), transform.position, Quaternion.identity);
        }
        Des();
    }

    void Des()
    {
        if (pooled)
        {
            PoolUtils.Despawn(transform);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
