/*
 * Drives one level button on a map. Start dims locked levels and makes the current level pulse; a
 * click moves obMove to the button with a DOTween move before opening the level. Saved progress
 * comes from PlayerPrefs under an encoded key and defaults to 1.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    Color color;
    public int level = 0;
    bool isFade = false;
    Image img;
    public GameObject obMove;
    AsyncOperation checkLoad;
    public GameObject custom;
    bool active = true;

    void Start()
    {
        img = GetComponent<Image>();
        color = img.color;
        color.a = 0.3f;
        // Levels above the saved progress are dimmed to alpha 0.3 and cannot be clicked.
        if (PlayerPrefs.GetInt(EncryptManager.decode("LwobSw8="), 1) < level)
        {
            img.color = color;
            active = false;
            if(transform.childCount > 0)
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt(EncryptManager.decode("LwobSw8="), 1) == level)
        {
            color.a = 1f;
            isFade = true;
            if (level > 3)
            {
                // For levels past 3 the parent moves so the current button comes into view, e.g. a
                // local y of 500 moves the parent to world y -5 over 2 seconds.
                transform.parent.DOMoveY(transform.localPosition.y * -1 / 100, 2).SetEase(Ease.OutQuad);
            }
        }
    }
    int fadeDirection = 1;
    void Update()
    {
        if (isFade)
        {
            // Alpha changes at 2 per second and bounces between about 0.4 and 1, so one full pulse
            // takes about 0.6 seconds.
            color.a += Time.deltaTime * fadeDirection * 2;
            if (color.a >= 0.99f)
            {
                fadeDirection = -1;
            }
            if (color.a <= 0.399f)
            {
                fadeDirection = 1;
            }
            img.color = color;
        }
    }

    public void OnMouseUpAsButton()
    {
        if (!active)
        {
            return;
        }
        // An earlier move is killed, so its callback does not open its level; CompleteAll then
        // finishes any other running tweens before the new move starts.
        obMove.transform.DOKill();
        DG.Tweening.DOTween.CompleteAll();
        Vector3 v = obMove.transform.position;
        v.x = transform.position.x;
        // The marker starts below view at y -10, lined up with the button, then rises to it over 2
        // seconds.
        v.y = -10f;
        obMove.transform.position = v;
        obMove.transform.DOMoveY(transform.position.y, 2).OnComplete(GoPlayScene);
    }

    void GoPlayScene()
    {        
        // The level opens only if the ancestor four levels up is still active, so a menu closed
        // during the move does not turn on custom.
        if (transform.parent.parent.parent.parent.gameObject.activeSelf)
        {
            GameManager.levelScene = level;
            custom.SetActive(true);            
        }
    }
}
