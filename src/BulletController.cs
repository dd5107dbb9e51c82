/*
 * Projectile that setBull or setBullet configure with a sprite, a collider, damage, speed and an
 * optional homing target. Without a target it flies straight at half speed; with one, a per-frame
 * coroutine steers it at full speed. Bullets of type 1–19 burst into a ring of short-lived
 * sub-bullets when they hit an object tagged Ebull on the Enemy layer. Leaving the screen bounds
 * or either Destroy method disables all colliders, stops motion and returns the bullet to the
 * pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BulletController : MonoBehaviour
{
    public float dmg;
    public float speed;
    Vector3 localPosition;
    bool isMove;
    public Sprite[] imageBull;
    public Collider2D[] coll;
    int typeBull;
    float destroyPending;
    public ParticleSystem effect;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnEnable()
    {
    }
    public int GetTypeBullet()
    {
        return typeBull;
    }
    public void setBull(int img, int box, float damage, float sp, Transform target = null, int type = 0)
    {
        GetComponent<SpriteRenderer>().sprite = imageBull[img];
        // Only this collider is turned on; the Destroy methods turn all of them off so that reuse
        // starts clean.
        coll[box].enabled = true;
        dmg = damage;
        speed = sp;
        typeBull = type;
        // Sprite 15 marks a short-lived bullet: Update then schedules Destroy after 0.2 + 0.01 ×
        // (typeBull − 1) seconds, e.g. 0.19 s for type 0.
        if (img == 15)
        {
            destroyPending = 1;
        }
        if (target != null)
        {
            StartCoroutine(MoveDir(target));
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = transform.up.normalized * speed * 0.5f;
        }
    }
    
    public void setBullet(float dmg, float sp, Transform target = null, int type = 20)
    {
        typeBull = type;
        this.dmg = dmg;
        // Type 20, the default, uses sprite 21 and collider 8; other types keep the current sprite
        // and use collider 0.
        if (type == 20)
        {
            GetComponent<SpriteRenderer>().sprite = imageBull[21];
            coll[8].enabled = true;
        }
        else {
            coll[0].enabled = true;
        }
        speed = sp;
        if (target != null)
        {
            StartCoroutine(MoveDir(target));
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = transform.up.normalized * speed * 0.5f;
        }
    }
    private IEnumerator MoveDir(Transform target)
    {
        // Loops once per frame until Unity stops the coroutine, for example when the object is
        // deactivated or destroyed.
        while (true)
        {
            if (target != null && target.gameObject.activeSelf)
            {
                // Lấy góc giữa 2 position và đặt góc
                float targetAngle = GetZangleFromTwoPosition(this.transform, target);
                float currentAngle = this.transform.eulerAngles.z;
                // Turns at most 5 degrees per frame, so the turn rate depends on the frame rate.
                float angle = Mathf.MoveTowardsAngle(currentAngle, targetAngle, 5);
                transform.SetEulerAnglesZ(angle);
            }
            else
            {
                transform.SetEulerAnglesZ(0);
            }
            GetComponent<Rigidbody2D>().velocity = transform.up.normalized * speed;
                yield return 0;
        }
    }
    public float GetZangleFromTwoPosition(Transform fromTrans, Transform toTrans)
    {
        if (fromTrans == null || toTrans == null)
            return 0.0f;

        float x = toTrans.position.x - fromTrans.position.x;
        float y = toTrans.position.y - fromTrans.position.y;
        // Atan2(x, y) measures from the +y axis toward +x, and the result is negated because a
        // positive z rotation turns counter-clockwise; a target straight to the right gives 90,
        // returned as −90, which points transform.up to the right.
        float angle = Mathf.Atan2(x, y) * Mathf.Rad2Deg;

        return -Get360Angle(angle);
    }
    public float Get360Angle(float angle)
    {
        // Wraps into 0–360, e.g. −90 becomes 270; exactly 360 is left unchanged.
        while (angle < 0f)
        {
            angle += 360f;
        }
        while (360f < angle)
        {
            angle -= 360f;
        }

        return angle;
    }

    void LookRotationObj()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if(destroyPending == 1)
        {
            Invoke("Destroy", 0.2f + 0.01f * (typeBull - 1));
            destroyPending = 0;
        }    

        // Leaving the screen passes auto = true, so no hit effect is spawned.
        if (transform.position.y <= -6.5f || transform.position.y >= 6.5f || transform.position.x >= 10 || transform.position.x <= -10)
        {
            Destroy2(true);
        }

    }

    void FireSubBullet(Vector3 posFire, float rot, float damage)
    {
        BulletController bull = PoolUtils.Spawn<BulletController>(EncryptManager.decode("IRoBQjMECBoOFw=="), posFire, Quaternion.Euler(new Vector3(0, 0, rot)));
        // Type 0 sub-bullets cannot split again, because the trigger needs typeBull above 0.
        bull.setBull(15, 5, damage, 10, null, 0); //FIRE

    }
    void FireSubBullet()
    {
        BulletController bull = PoolUtils.Spawn<BulletController>(EncryptManager.decode("IRoBQjMECBoOFw=="), transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
        bull.setBull(15, 7, dmg * 0.5f, speed, null, 2); //FIRE

    }
    private void OnTriggerEnter2D(Collider2D c)
    {
        if (GameManager.state != GameManager.State.Playing)
            return;

        if (typeBull > 0 && typeBull < 20 && c.gameObject.tag == "Ebull" && c.gameObject.layer == LayerMask.NameToLayer("Enemy"))
        {
            // spawn affter hit
            int subBulletCount = (6 + ((typeBull - 1) / 7 * 2));
            for (int i = 0; i < subBulletCount; i++)
            {
                FireSubBullet(transform.position, (360f / subBulletCount) * i, dmg / subBulletCount);
            }
        }

    }
    void Stop()
    {
        if (!isMove)
            return;
        isMove = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
    void Move()
    {
        if (isMove)
            return;
        isMove = true;
        GetComponent<Rigidbody2D>().velocity = transform.up.normalized * speed * 0.5f;
    }
    public void Destroy2(bool auto = false)
    {
        // spawn an hit
        if (typeBull >= 20 && !auto)
        {
            // Only bullets of type 20 and up spawn the hit effect, and not when they leave the
            // screen.
            PoolUtils.Spawn("EffHitBull7", transform.position + Vector3.up / 2, Quaternion.identity);
        }
        for (int i = 0; i < coll.Length; i++)
        {
            coll[i].enabled = false;
        }
        transform.rotation = Quaternion.Euler(Vector3.zero);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        PoolUtils.Despawn(transform);
    }    
    /// <summary>
    /// Same release as Destroy2, but it always spawns the effect for type 20 and up; Update calls
    /// it by name through Invoke.
    /// </summary>
    public void Destroy()
    {
        // spawn an hit
        if (typeBull >= 20)
        {
            PoolUtils.Spawn("EffHitBull7", transform.position + Vector3.up / 2, Quaternion.identity);
        }
        for (int i = 0; i < coll.Length; i++)
        {
            coll[i].enabled = false;
        }
        transform.rotation = Quaternion.Euler(Vector3.zero);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        PoolUtils.Despawn(transform);
    }    
    private void OnDisable()
    {    
    }
}
