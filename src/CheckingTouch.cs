/*
 * Shows an option as enabled or greyed out: while ItemManager.isDrag is true, its texts and sprite
 * are white at full alpha and its collider is on; otherwise alpha is 0.3 and the collider is off.
 * check caches the last look applied, so colors are rewritten only on a change. Start seeds it
 * opposite to isDrag so the first Update applies the look.
 */
using UnityEngine;

public class CheckingTouch : MonoBehaviour {
    public TextMesh title;
    public TextMesh content;
    public Collider2D boxButton;
    public SpriteRenderer clButton;
    /// <summary>
    /// True when the enabled look was last applied.
    /// </summary>
    private bool check;
    // Use this for initialization
    void Start () {
        if (ItemManager.isDrag)
        {
            check = false;
        }
        else
        {
            check = true;
        }
	}

    // Update is called once per frame
    void Update()
    {
        this.UpdateColor();
    }
    void UpdateColor()
    {
        if (ItemManager.isDrag)
        {
            if (check)
                return;
            check = true;
            Color c = Color.white;
            c.a = 1f;
            title.color = c;
            content.color = c;
            boxButton.enabled = true;
            clButton.color = c;
        }
        else
        {
            if (!check)
                return;
            check = false;
            Color c = Color.white;
            c.a = 0.3f;
            title.color = c;
            content.color = c;
            boxButton.enabled = false;
            clButton.color = c;
        }
    }
}
