/*
 * Moves an enemy along a tweened path, then optionally chases the player, jumps at it when hit, or
 * jumps on a timer. StartFly resets state and starts the path; EndMove arms the later behaviours
 * when the path ends. Jump saves the local position, tweens toward the object with the decoded tag
 * and returns over 1 s, after which EndMoveLocal re-arms the hit jump and the timer. Hits arrive
 * from this object's trigger or from Enemy.TakeDamage through TakeDmg. A bullet of type 20 pauses
 * all tweens for a second once the path has ended.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Serialization;

public class EnemyFly : MonoBehaviour
{
    public Vector3[] paths;
    public bool loopPath;
    public bool isCuver;
    public float durationMove;
    public bool hitTofly;
    public float durationHit;
    public bool jumpToChar;
    public float delayJump;

    public bool moveToChar;
    public float durationMoveToChar;
    public bool newType;
    public float delayTimeStart;

    public float flyEndless;
    public float delayFlyEndless;

    /// <summary>
    /// True during a stun; blocks a second stun until CancelStun runs.
    /// </summary>
    private bool checkStun;
    /// <summary>
    /// Set when the path ends; stuns before that are ignored.
    /// </summary>
    private bool startCheckStun;
    void Start()
    {

    }

    /// <summary>
    /// Kills running tweens and invokes first, so a pooled object restarted mid-jump or mid-stun
    /// carries no old callbacks; then snaps to paths[0], which must exist.
    /// </summary>
    public void StartFly(Vector3[] paths, bool loopPath, bool isCuver, float durationMove, bool hitTofly, float durationHit, bool jumpToChar, float delayJump, bool moveToChar, float durationMoveToChar, bool newType, float delayTimeStart, float flyEndless = 0,float timedelayFlyEndless = 5)
    {
        transform.DOKill();
        CancelInvoke();
        checkHit = false;
        this.paths = paths;
        this.delayTimeStart = delayTimeStart;
        this.loopPath = loopPath;
        this.isCuver = isCuver;
        this.durationMove = durationMove;
        this.hitTofly = hitTofly;
        this.durationHit = durationHit;
        this.jumpToChar = jumpToChar;
        this.delayJump = delayJump;
        this.moveToChar = moveToChar;
        this.durationMoveToChar = durationMoveToChar;
        this.newType = newType;
        this.flyEndless = flyEndless;
        delayFlyEndless = timedelayFlyEndless;
        startCheckStun = false;
        checkStun = false;
        transform.position = paths[0];
        Move();
    }


    void Move()
    {
        PathType type = PathType.Linear;
        if (isCuver)
            type = PathType.CatmullRom;

        if (loopPath)
        {
            // Repeats the path 1000 times, so EndMove runs only after the last loop.
            transform.DOPath(paths, durationMove, type).SetEase(Ease.Linear).SetLoops(1000).OnComplete(EndMove);
        }
        else
        {
            transform.DOPath(paths, durationMove, type).SetEase(Ease.Linear).OnComplete(EndMove);
        }
    }

    void EndMove()
    {
        startCheckStun = true;
        if (moveToChar)
        {
            MoveToChar();
        }
        if (hitTofly)
        {
            checkHit = true;
        }

        if (flyEndless > 0)
        {
            // The first timed jump comes flyEndless + 1 seconds after arrival; later ones wait
            // delayFlyEndless.
            Invoke("Jump", flyEndless + 1);
        }
    }


    void MoveToChar()
    {
        GameObject character = GameObject.FindGameObjectWithTag(EncryptManager.decode("MwMMVwYa"));
        if (character != null)
        {
            if (newType)
            {
                // Aims 3 units above the target with y capped: a target at y 4 gives 7, which is
                // above 6.4, so 6.2 is used; a target at y -2 gives 1.
                Vector3 pos = character.transform.position;
                pos.y += 3;
                if (pos.y > 6.4f)
                {
                    pos.y = 6.2f;
                }
                pos.x += Random.Range(-0.8f, 0.8f);
                // Random.Range(-1, 1) is the int overload and returns -1 or 0, so a
                // durationMoveToChar of 3 gives 2 or 3 seconds. On completion the chase restarts
                // toward the target's new position.
                transform.DOMove(pos, durationMoveToChar + Random.Range(-1, 1)).SetEase(Ease.InOutQuad).OnComplete(MoveToChar);
            }
            else
            {
                transform.DOMove(character.transform.position, durationMoveToChar + Random.Range(-1, 1)).SetEase(Ease.Linear).OnComplete(MoveToChar);
            }

        }
        else
        {
            // With no target, the method named by the decoded string is invoked after 3 seconds.
            Invoke(EncryptManager.decode("LgAbSzcHKgsKFw=="), 3);
        }
    }

    void Jump()
    {
        // One jump at a time: a hit or a scheduled jump waits until EndMoveLocal re-arms them.
        CancelInvoke("Jump");
        checkHit = false;
        localPos = transform.localPosition;
        var character = GameObject.FindGameObjectWithTag(EncryptManager.decode("MwMMVwYa"));
        if (character != null)
        {
            // Jump power is the world y plus 1, so higher enemies arc higher; the duration is
            // durationHit.
            transform.DOJump(character.transform.position, transform.position.y + 1, 1,  durationHit).SetEase(Ease.OutSine).OnComplete(EndJump);
        }
        else
        {
            EndMoveLocal();
        }
    }

    /// <summary>
    /// Pauses every tween on the transform for 1 second.
    /// </summary>
    public void Stun()
    {
        if (checkStun)
        {
            return;
        }
        transform.DOPause();
        checkStun = true;
        Invoke("CancelStun", 1);
    }
    public void CancelStun()
    {
        transform.DOPlay();
        checkStun = false;
    }

    /// <summary>
    /// Saved at the start of each jump; EndJump tweens back to it over 1 second.
    /// </summary>
    Vector3 localPos;
    void EndJump()
    {
        transform.DOLocalMove(localPos, 1).OnComplete(EndMoveLocal);
    }
    void EndMoveLocal()
    {
        if (hitTofly)
        {
            checkHit = true;
        }

        if (flyEndless > 0)
        {
            Invoke("Jump", delayFlyEndless);
        }
    }

    /// <summary>
    /// Set only when hitTofly is on and no jump is running; each hit consumes it, so one jump runs
    /// at a time.
    /// </summary>
    bool checkHit;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == EncryptManager.decode("ARoBQg=="))
        {
            BulletController bullet = collider.gameObject.GetComponent<BulletController>();
            if (checkHit)
            {
                checkHit = false;
                Jump();
            }
            // Type 20 bullets stun only after the path has ended.
            if (bullet.GetTypeBullet()==20 &&startCheckStun)
            {
                Stun();
            }
        }
    }


    /// <summary>
    /// Entry for damage reported by Enemy.TakeDamage; does nothing unless a jump is armed.
    /// </summary>
    public void TakeDmg()
    {
        if (!checkHit)
            return;
        checkHit = false;
        Jump();
    }

    void Update()
    {
        
    }
}
/// <summary>
/// Plain holder for the same movement settings, without the timed jump delay; no behaviour runs
/// here.
/// </summary>
public class EnemyFlyObject
{
    public Vector3[] paths;
    public bool loopPath;
    public bool isCuver;
    public float durationMove;
    public bool hitTofly;
    public float durationHit;
    public bool jumpToChar;
    public float delayJump;

    public bool moveToChar;
    public float durationMoveToChar;
    public bool newType;
    public float delayTimeStart;

    public float flyEndless;

    public void StartFly(Vector3[] paths, bool loopPath, bool isCuver, float durationMove, bool hitTofly, float durationHit, bool jumpToChar, float delayJump, bool moveToChar, float durationMoveToChar, bool newType, float delayTimeStart, float flyEndless = 0)
    {
        this.paths = paths;
        this.delayTimeStart = delayTimeStart;
        this.loopPath = loopPath;
        this.isCuver = isCuver;
        this.durationMove = durationMove;
        this.hitTofly = hitTofly;
        this.durationHit = durationHit;
        this.jumpToChar = jumpToChar;
        this.delayJump = delayJump;
        this.moveToChar = moveToChar;
        this.durationMoveToChar = durationMoveToChar;
        this.newType = newType;
        this.flyEndless = flyEndless;
    }
}
