/*
 * Enemy bullet that moves down along its local axes at speed each frame. It is removed once it
 * leaves the box from -4 to 4 in x and -8 to 8 in y, or when it touches an object whose tag
 * matches a decoded string.
 */
using UnityEngine;

public class EBull : MonoBehaviour
{
    public Sprite[] sprites;
    public float speed;

    // Use this for initialization
    void Start()
    {
    }

    public void Move(float speed){
        // Integer Random.Range excludes the upper bound, so the index is always valid while
        // sprites is non-empty.
        gameObject.GetComponent<SpriteRenderer>().sprite = sprites[Random.Range(0, sprites.Length)];
    }
    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.down * Time.deltaTime * speed);
        // With speed 0, the bounds test reads the parent's local position instead of the bullet's
        // own.
        if(speed == 0){
            if (transform.parent.localPosition.y <= -8 || transform.parent.localPosition.y >= 8 || transform.parent.localPosition.x <= -4 || transform.parent.localPosition.x >= 4)
            {
                HitFlore();
            }
        }
        else
        {
            if (transform.localPosition.y <= -8 || transform.localPosition.y >= 8 || transform.localPosition.x <= -4 || transform.localPosition.x >= 4)
            {
                HitFlore();
            }
        }

    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.gameObject.tag == EncryptManager.decode("BQMCXAY="))
        {
            HitFlore();
        }
    }

    public void HitFlore(){
        // Speed also decides how the bullet is removed: 0 deactivates the object in place, and any
        // other value returns it to the pool through PoolUtils.Despawn.
        if (speed == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            PoolUtils.Despawn(transform, false);
        }
    }

    private void Des(){
    }

}
