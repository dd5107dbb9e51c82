/*
 * Sets sprite number index from sprites on this object's SpriteRenderer or UI Image, and an index
 * outside sprites throws. Fade starts a cosine swing of the SpriteRenderer's alpha that Update
 * applies each frame, and StopFade ends it at full alpha.
 */
using UnityEngine;
using UnityEngine.UI;

// Swaps the picture of this object by index; can pulse its alpha.
public class ImageChange : MonoBehaviour
{
    public Sprite[] sprites;
    bool fade;
    float sec;

    public void ChangeImage(int index)
    {
        GetComponent<SpriteRenderer>().sprite = sprites[index];
    }

    public void ChangeImageUI(int index)
    {
        GetComponent<Image>().sprite = sprites[index];
    }

    // Every ImageChange in the children, this one included.
    public void ChangeAll(int index)
    {
        // Each child ImageChange uses its own sprites array, so every one of them needs a
        // SpriteRenderer and an entry at index.
        ImageChange[] all = GetComponentsInChildren<ImageChange>();
        for (int i = 0; i < all.Length; i++)
        {
            all[i].ChangeImage(index);
        }
    }

    public void SetColorAll(Color color)
    {
        SpriteRenderer[] renders = GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].color = color;
        }
    }

    public void Fade()
    {
        fade = true;
        // Resetting sec makes each fade start from cos 0, at full alpha.
        sec = 0;
    }

    public void StopFade()
    {
        fade = false;
        SetAlpha(1);
    }

    void Update()
    {
        if (!fade)
            return;
        // Alpha swings between 0.2 and 1.
        sec += Time.deltaTime;
        // Example: sec 0 gives 1, and sec 0.785 gives cos 3.14 = -1, which is 0.2; one full swing
        // takes about 1.57 seconds.
        SetAlpha(0.6f + 0.4f * Mathf.Cos(sec * 4));
    }

    void SetAlpha(float alpha)
    {
        SpriteRenderer render = GetComponent<SpriteRenderer>();
        Color c = render.color;
        c.a = alpha;
        render.color = c;
    }
}
