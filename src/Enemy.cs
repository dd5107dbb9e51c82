/*
 * Runs one enemy's life: health, firing, hit feedback, death and loot. A spawner calls SetInfo and
 * then StartNew on a pooled instance; Start covers enemies placed in the scene. StartNew schedules
 * the intro invoke and, when isFire is set, a delayed single shot or repeating fire. Damage comes
 * through TakeDamage or through a bullet trigger. Both run the same death sequence once per use,
 * guarded by isDead: score, effect, sound, drops, then boss teardown or a return to the pool via
 * Des. OnDisable clears the per-use flags so a pooled object can die again.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Decoded once when the class is first used, not per instance.
    /// </summary>
    private static string ANIM_DAMAGE_TRIGGER = EncryptManager.decode("Jw4ATwQN");


    public float hp; 
    /// <summary>
    /// Snapshot of hp taken in Start, StartNew and UpHp; the boss bar in Update divides by it, so
    /// it must be set before a boss's first frame.
    /// </summary>
    float maxHp; 
    /// <summary>
    /// Only fetched in Start when boss is set; the boss death path calls Explosion on it.
    /// </summary>
    UbhSpaceship spaceShip;
    public bool dropBonus; 
    /// <summary>
    /// Chance in percent, compared against Random.Range(0, 100) in Drop(); values of 50 or more
    /// also turn the spawned bonus into a super power.
    /// </summary>
    public int percentBonus; 
    /// <summary>
    /// True while the hit bounce tween runs, so hits during it do not restart the bounce.
    /// </summary>
    [HideInInspector] public bool checkTake; 
    public int pointForDie; 
    public bool boss; 
    /// <summary>
    /// Upper bound of the random delay before the intro invoke; 0 means the default bound of 2
    /// seconds.
    /// </summary>
    public float timeDelayAnim; 
    /// <summary>
    /// Its x scale is set to the hp ratio each frame for bosses.
    /// </summary>
    public GameObject hpBoss; 
    public float speedBullet;
    public float delayStartFire; 
    public bool isFire; 
    public bool isLoop; 
    public float timeLoop; 
    /// <summary>
    /// Enemies with this set are destroyed in Des rather than despawned, and they do not decrement
    /// SpawnEnemy.count.
    /// </summary>
    public bool enemyOld;
    public int typeEnemy;

    /// <summary>
    /// Offset in seconds added to timeLoop; drawn in SetInfo.
    /// </summary>
    float randomTimeShot;
    /// <summary>
    /// Set once SpawnEnemy.count has been decremented for this use, so a second Des call does not
    /// decrement it again.
    /// </summary>
    bool isCleared;
    bool isDead;
   
    void Start()
    {
        checkTake = false;
        if (boss)
        {
            spaceShip = GetComponent<UbhSpaceship>();
        }
        maxHp = hp;
        // Invokes the method named by the decoded string after a random delay: between 0.7 and 2
        // seconds when timeDelayAnim is 0, or between 0.7 and 4 when it is 4.
        if (timeDelayAnim == 0)
        {
            Invoke(EncryptManager.decode("MBsMXBcpBwoG"), Random.Range(0.7f, 2));
        }
        else
        {
            Invoke(EncryptManager.decode("MBsMXBcpBwoG"), Random.Range(0.7f, timeDelayAnim));
        }
    }

    /// <summary>
    /// Raises both hp and maxHp, so the boss bar shows full after the increase instead of a partial
    /// ratio.
    /// </summary>
    public void UpHp(int hpUp)
    {
        hp += hpUp;
        maxHp = hp;
    }

    /// <summary>
    /// Call after SetInfo, because maxHp is copied from the hp set there. The first grandchild must
    /// carry an ImageChange, which is recolored by typeEnemy.
    /// </summary>
    public void StartNew(float timeFlyEnd,int color = 0 )
    {
        maxHp = hp;
        transform.GetChild(0).GetChild(0).GetComponent<ImageChange>().ChangeAll(typeEnemy);
        if (timeDelayAnim == 0)
        {
            Invoke(EncryptManager.decode("MBsMXBcpBwoG"), Random.Range(0.7f, 2));
        }
        else
        {
            Invoke(EncryptManager.decode("MBsMXBcpBwoG"), Random.Range(0.7f, timeDelayAnim));
        }
        if (isFire)
        {
            // timeFlyEnd is added to the wait, so firing begins only after the fly-in plus
            // delayStartFire.
            StartCoroutine(StartFire(timeFlyEnd));
        }
    }

    /// <summary>
    /// Example: delayStartFire 1 and delaytime 3 put the first shot 4 seconds after the call; the
    /// loop branch keeps firing until CancelInvoke in Des.
    /// </summary>
    IEnumerator StartFire(float delaytime)
    {
        yield return new WaitForSeconds(delayStartFire+delaytime);
        if (isLoop)
        {
            FireLoop();
        }
        else
        {
            Fire();
        }
    }

    public void SetInfo(int hp, int percentDrop, int point, float delayFireStart, float speedBullet, bool isFire, bool isLoop, float timeLoop, int typeEnemy = 0, float randomTimeShot = 0)
    {
        this.hp = hp;
        dropBonus = true;
        percentBonus = percentDrop;
        this.pointForDie = point;
        this.speedBullet = speedBullet;
        this.isFire = isFire;
        this.isLoop = isLoop;
        this.timeLoop = timeLoop;
        this.delayStartFire = delayFireStart;
        this.typeEnemy = typeEnemy;
        checkTake = false;
        if (randomTimeShot != 0)
        {
            // Offset is uniform in [-randomTimeShot, randomTimeShot], for example ±0.5 s for an
            // argument of 0.5.
            this.randomTimeShot = Random.Range(-randomTimeShot, randomTimeShot);
        }
        
        // Keeps the fire period (timeLoop plus the stored random offset) at 2 seconds or more.
        if (timeLoop+this.randomTimeShot<2 && randomTimeShot != 0)
        {
            // Example: timeLoop 1.5 with offset -0.3 sums to 1.2, so timeLoop becomes 2.3 and the
            // period is 2.3 - 0.3 = 2.
            this.timeLoop = 2 - this.randomTimeShot;
        }
    }

    void Fire()
    {
        // Spawns a pooled bullet named by the decoded string at the enemy's position without
        // rotation; only its speed is set here.
        EBull enemyBullet = PoolUtils.Spawn<EBull>(EncryptManager.decode("IRoBQiYGDA4S"), this.transform.position, Quaternion.identity);
        enemyBullet.speed = speedBullet;
    }

    void FireLoop()
    {
        // Repeats the method named by the decoded string with no initial delay and a period of
        // timeLoop plus the offset.
        InvokeRepeating(EncryptManager.decode("JQYfSw=="), 0.0f, timeLoop+randomTimeShot);
    }

    void StartAnim()
    {
        if (transform.GetComponentInChildren<Animator>() != null)
        {
            // Sets the decoded integer animator parameter to 1 on the first Animator in this
            // object or its children; nothing happens when there is none.
            transform.GetComponentInChildren<Animator>().SetInteger(EncryptManager.decode("EBsMWgY="), 1);
        }
    }

    void Update()
    {
        if (!boss)
        {
            return;
        }
        // Clamping keeps the bar from a negative scale after overkill; hp 250 of maxHp 1000 gives
        // an x scale of 0.25.
        if (hp < 0)
            hp = 0;
        hpBoss.transform.localScale = new Vector3(hp / maxHp, 1f, 1f);
    }

    /// <summary>
    /// Copies health and reward settings only; maxHp is untouched, so the boss bar still divides by
    /// the old maximum.
    /// </summary>
    public void SetAll(Enemy ene)
    {
        hp = ene.hp;
        dropBonus = ene.dropBonus;
        percentBonus = ene.percentBonus;
        pointForDie = ene.pointForDie;
    }

    /// <summary>
    /// Damage path for hits that do not arrive through this object's own trigger. EnemyFly is told
    /// first, so an armed enemy starts its jump even on the killing hit.
    /// </summary>
    public void TakeDamage(float dmg)
    {
        EnemyFly enemyFly = GetComponent<EnemyFly>();
        if (enemyFly != null)
        {
            enemyFly.TakeDmg();
        }
        hp -= dmg;
        
        if (!checkTake)
        {
            TakeDmg();
        }
        
        // isDead keeps a second hit before the deferred destroy from running the death sequence
        // again.
        if (hp <= 0 && !isDead)
        {
            isDead = true;
            // Score is only added outside the boss campaign and multiplayer modes.
            if (!Singleton<GameManager>.Instance.bossCampaign && !Singleton<GameManager>.Instance.multiPlayer)
            {
                GameObject.FindGameObjectWithTag(EncryptManager.decode("MAwCXAY=")).GetComponent<Score>().AddPoint(pointForDie);
            }
            if (!boss)
            {
                PoolUtils.Spawn(EncryptManager.decode("JhcdQgwbAAwF"), this.transform.position, Quaternion.identity);
            }
            else
            {
                spaceShip.Explosion();
            }
            // A boss whose scene lacks the BossKill object falls back to the ChickenKill sound, as
            // every non-boss does.
            if (boss && GameObject.Find("BossKill") != null)
            {
                GameObject.Find("BossKill").GetComponent<SoundFollow>().PlaySound();
            }
            else
            {
                GameObject.Find("ChickenKill").GetComponent<SoundFollow>().PlaySound();
            }
            // The global powerUp and superPower flags outrank the enemy's own drop and are cleared
            // by the first kill that sees them, so each yields one item.
            if (ItemManager.powerUp)
            {
                Drop(7);

                ItemManager.powerUp = false;
            }
            else if (ItemManager.superPower)
            {
                Drop(8);
                ItemManager.superPower = false;
            }
            else if (dropBonus)
            {
                Drop();
            }

            // Bosses shake the camera found by a decoded tag and destroy their parent object
            // instead of going through Des.
            if (boss)
            {
                AchivermentManager.coutBossKill++;
                Singleton<AchivermentManager>.Instance.UpdateData();

                GameObject.FindGameObjectWithTag(EncryptManager.decode("Lg4EQCAJBAYZBA==")).GetComponent<CameraFollow>().ShakeCamera();
                Destroy(transform.parent.gameObject);
            }
            else
            {
                Des();
            }
        }
    }

    /// <summary>
    /// Reacts to objects with the decoded bullet tag, and only while the game state is Playing.
    /// </summary>
    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.gameObject.tag == EncryptManager.decode("ARoBQg==") && GameManager.state == GameManager.State.Playing)
        {
            BulletController bullet = c.gameObject.GetComponent<BulletController>();
            // This path does not notify EnemyFly, which handles the same collision in its own
            // trigger.
            hp -= bullet.dmg;

            if (boss)
            {
                // The boss hit effect appears a third of a unit above the bullet.
                PoolUtils.Spawn("EffBossHit", c.gameObject.transform.position + Vector3.up / 3, Quaternion.identity);
            }
            
            if (!checkTake)
            {
                TakeDmg();
            }

            if (hp <= 0 && !isDead)
            {
                isDead = true;
                if (!Singleton<GameManager>.Instance.bossCampaign && !Singleton<GameManager>.Instance.multiPlayer)
                {
                    GameObject.FindGameObjectWithTag(EncryptManager.decode("MAwCXAY=")).GetComponent<Score>().AddPoint(pointForDie);
                }
                if (!boss)
                {
                    PoolUtils.Spawn(EncryptManager.decode("JhcdQgwbAAwF"), this.transform.position, Quaternion.identity);
                }
                else
                {
                    spaceShip.Explosion();
                }

                if (boss && GameObject.Find("BossKill") != null)
                {
                    GameObject.Find("BossKill").GetComponent<SoundFollow>().PlaySound();
                }
                else
                {
                    GameObject.Find("ChickenKill").GetComponent<SoundFollow>().PlaySound();
                }

                if (ItemManager.powerUp)
                {
                    Drop(7);
                    
                    ItemManager.powerUp = false;
                }
                else if (ItemManager.superPower)
                {
                    Drop(8);
                    ItemManager.superPower = false;
                }
                else if (dropBonus)
                {
                    Drop();
                }

                if (boss)
                {
                    AchivermentManager.coutBossKill++;
                    Singleton<AchivermentManager>.Instance.UpdateData();

                    GameObject.FindGameObjectWithTag(EncryptManager.decode("Lg4EQCAJBAYZBA==")).GetComponent<CameraFollow>().ShakeCamera();
                    Destroy(transform.parent.gameObject);
                }
                else
                {
                    Des();
                }
            }
            // The bullet is removed after every counted hit, whether or not the enemy died.
            bullet.Destroy();
        }
    }

    /// <summary>
    /// Reset on disable so a pooled enemy can decrement the live count and die again on its next use.
    /// </summary>
    private void OnDisable()
    {
        isCleared = false;
        isDead = false;
    }

    /// <summary>
    /// Ends a non-boss use: counts a kill for achievements, then destroys or despawns the object.
    /// </summary>
    void Des()
    {
        if (boss)
        {
            return;
        }
        AchivermentManager.coutChickenKill++;
        Singleton<AchivermentManager>.Instance.UpdateData();
        
        
        if (enemyOld)
        {
            Debug.Log("Yep");
            Destroy(gameObject);
            return;
        }
        
        // Stops every pending and repeating Invoke on this component, including the one FireLoop
        // started, before the object returns to the pool.
        CancelInvoke();
        PoolUtils.Despawn(transform, true);
        // The count drops once per use even if Des runs twice; OnDisable resets isCleared.
        if( isCleared )
            return;
        SpawnEnemy.count--;
        isCleared = true;
    }



    /// <summary>
    /// A non-boss hops its first child back to the same local position over 0.2 s, with a jump
    /// power of its local y plus 0.1. For bosses no tween runs, so checkTake stays set and later
    /// hits skip this call.
    /// </summary>
    void TakeDmg()
    {
        checkTake = true;
        if (!boss)
        {
            transform.GetChild(0).DOLocalJump(transform.GetChild(0).localPosition, transform.GetChild(0).localPosition.y + 0.1f, 1, 0.2f).OnComplete(EndTake);
        }
    }

    void EndTake()
    {
        checkTake = false;
    }

    /// <summary>
    /// Spawns one bonus from the pool named by the decoded string and sets its type: 7 and 8 come
    /// from the global power flags, 3 to 6 from the scripted level drops.
    /// </summary>
    void Drop(int index)
    {
        BonusController bonus = PoolUtils.Spawn<BonusController>(EncryptManager.decode("IQADWxA="), this.transform.position, Quaternion.identity);
        bonus.SetType(index);
    }

    /// <summary>
    /// Scripted drops apply only when neither boss campaign nor endless mode is on. The first kill
    /// in wave 9 of levels 8, 12, 16 and 20 yields types 4, 3, 5 and 6; in wave 5 of level 31 it
    /// yields type 3. ItemManager.checkDrop limits this to one such drop.
    /// </summary>
    void Drop()
    {
        if (!Singleton<GameManager>.Instance.bossCampaign && !Singleton<GameManager>.Instance.endless)
        {
            // In wave 9 of any other level nothing matches and the wave 5 test is skipped, so
            // control falls through to the random drop.
            if (SingletonGame<LevelManager>.Instance.GetWave() == 9 && !ItemManager.checkDrop)
            {
                if (GameManager.levelScene == 8)
                {
                    Drop(4);
                    ItemManager.checkDrop = true;
                    return;
                }
                else if (GameManager.levelScene == 12)
                {
                    Drop(3);
                    ItemManager.checkDrop = true;
                    return;
                }
                else if (GameManager.levelScene == 16)
                {
                    Drop(5);
                    ItemManager.checkDrop = true;
                    return;
                }
                else if (GameManager.levelScene == 20)
                {
                    Drop(6);
                    ItemManager.checkDrop = true;
                    return;
                }
            }else
                if (SingletonGame<LevelManager>.Instance.GetWave() == 5 && !ItemManager.checkDrop && GameManager.levelScene == 31)
            {
                Drop(3);
                ItemManager.checkDrop = true;
                return;
            }
        }
        
        if (dropBonus)
        {
            // The int overload excludes 100, so percent runs 0 to 99: percentBonus 30 drops in 30
            // of 100 cases, and 100 always drops.
            int percent = Random.Range(0, 100);
            if (percent < percentBonus)
            {
                BonusController bonus = PoolUtils.Spawn<BonusController>(EncryptManager.decode("IQADWxA="), this.transform.position, Quaternion.identity);
                if (percentBonus >= 50)
                {
                    bonus.SuperPower();
                }
            }
        }
    }

}
