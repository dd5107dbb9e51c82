/*
 * Controls the two in-game power buttons, bomb and invisibility, and their effects. ShowItem
 * reveals the buttons that ItemManager's activeBoom and activeInvi flags allow, but only when play
 * is slowed and no effect is running; HiddenItem hides both. BoomClick damages every Enemy and
 * Stone through staggered coroutines and spawns explosions, and InviClick turns on a shield for 10
 * seconds. Both set ItemManager.isInvi and clear their own active flag. When an effect ends, its
 * coroutine clears isInvi and may set the time scale to 0.1.
 */
using System.Collections;
using UnityEngine;

public class ItemInGamePlay : Singleton<ItemInGamePlay>
{
    public GameObject objBoom;
    public GameObject objInvisiable;
    public GameObject objShied;
    
    public AudioSource source;

    bool checkClick = false;
    /// <summary>
    /// ShowItem sets this and HiddenItem clears it. EndBoom and StartInvi read it to decide whether
    /// to slow time to 0.1.
    /// </summary>
    bool checkShow = false;

    void Start()
    {
        ShowItem();
    }

    void Update()
    {

    }

    public void BoomClick()
    {        
        ItemManager.activeBoom = false;
        Debug.Log("Boommmmmmmmmmmmmmmmmmmmmmmmmm");
        ItemManager.isInvi = true;
        source.Play();
        GameObject.FindGameObjectWithTag(EncryptManager.decode("Lg4EQCAJBAYZBA==")).GetComponent<CameraFollow>().ShakeCamera();
        // Spawns thirty explosions, each after a random delay of 0 to 1.5 seconds, at a random
        // position with x from -3.4 to 3.4 and y from -4 to 6.
        for (int i = 0; i < 30; i++)
        {
            StartCoroutine(CreateBoom(UnityEngine.Random.Range(0f, 1.5f)));
        }
        Enemy[] enes = FindObjectsOfType<Enemy>();
        Stone[] stones = FindObjectsOfType<Stone>();
        for (int i = 0; i < enes.Length; i++)
        {
            // Each target is hit after a random delay under one second. The coroutine first checks
            // that the target is still active and has hp left, so one already destroyed takes no
            // extra hit.
            StartCoroutine(DestroyEnemy(Random.Range(0f, 1), enes[i]));
        }
        for (int i = 0; i < stones.Length; i++)
        {
            StartCoroutine(DestroyStone(Random.Range(0f, 1), stones[i]));
        }
        HiddenItem();
        checkShow = true;
        StartCoroutine(EndBoom());        
    }

    IEnumerator DestroyEnemy(float delayTime, Enemy ene)
    {
        yield return new WaitForSeconds(delayTime);
        if (ene.gameObject.activeSelf && ene.hp > 0)
        {
            ene.TakeDamage(1000);
        }
    }

    IEnumerator DestroyStone(float delayTime, Stone stone)
    {
        yield return new WaitForSeconds(delayTime);
        if (stone.gameObject.activeSelf && stone.hp > 0)
        {
            stone.TakeDamage(1000);
        }
    }

    IEnumerator CreateBoom(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        PoolUtils.Spawn(EncryptManager.decode("JhcdQgwbAAwF"), new Vector3(Random.Range(-3.4f, 3.4f), Random.Range(-4f, 6), 0), Quaternion.identity);
    }

    IEnumerator EndBoom()
    {
        // After 2 seconds isInvi is cleared and ShowItem runs again, so the buttons can reappear.
        yield return new WaitForSeconds(2);
        if (checkShow)
        {
            Time.timeScale = 0.1f;
        }
        ItemManager.isInvi = false;
        ShowItem();
    }

    public void InviClick()
    {
        ItemManager.activeInvi = false;
        Debug.Log("Inviiiiiiiiiiiiiiiiiiiiiiiiiii");
        objShied.SetActive(true);
        ItemManager.isInvi = true;
        StartCoroutine(StartInvi());
    }

    public void ShowItem()
    {
        checkShow = true;
        if (ItemManager.isInvi)
        {
            return;
        }
        // Buttons appear only while time is slowed. At normal speed 1 nothing is shown.
        if (Time.timeScale == 1)
        {
            return;
        }
        int shownCount = 0;
        if (ItemManager.activeBoom)
        {
            objBoom.SetActive(true);
            shownCount++;
        }
        if (ItemManager.activeInvi)
        {
            objInvisiable.SetActive(true);
            shownCount++;
        }
        if (shownCount == 0)
        {
            return;
        }
        // One shown button is centred at x 0. Two buttons sit at -150 and 150, but the one on the
        // side of a screen edge is moved to the centre when the parent's x is at most -2.1 or at
        // least 2.1.
        if (shownCount == 1)
        {
            objBoom.transform.localPosition = new Vector3(0, 150, 0);
            objInvisiable.transform.localPosition = new Vector3(0, 150, 0);
        }
        else
        {
            objBoom.transform.localPosition = new Vector3(-150, 150, 0);
            objInvisiable.transform.localPosition = new Vector3(150, 150, 0);
            if (transform.parent.position.x <= -2.1f)
            {
                objBoom.transform.localPosition = new Vector3(0, 150, 0);
            }
            if (transform.parent.position.x >= 2.1f)
            {
                objInvisiable.transform.localPosition = new Vector3(0, 150, 0);
            }
        }
    }

    public void HiddenItem()
    {
        checkShow = false;
        objBoom.SetActive(false);
        objInvisiable.SetActive(false);
    }

    IEnumerator StartInvi()
    {
        yield return new WaitForSeconds(10);
        ItemManager.isInvi = false;
        objShied.SetActive(false);
        if (checkShow)
        {
            Time.timeScale = 0.1f;
        }
    }
}
