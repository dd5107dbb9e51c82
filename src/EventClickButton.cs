/*
 * Gives a collider-based button hover and click feedback: entering scales it by 1.1, and leaving
 * or clicking restores the scale saved in Start. A click plays the optional sound, then raises
 * OnClickButton for any subscribers.
 */
using UnityEngine;

public class EventClickButton : MonoBehaviour {
    public delegate void ClickButton();
    public event ClickButton OnClickButton;

    Vector3 saveScale;
    public SoundFollow sound;
    public string methodName;
    void Start ()
    {
        saveScale = transform.localScale;
    }

    public void OnMouseEnter()
    {
        transform.localScale *= 1.1f;
    }

    public void OnMouseExit()
    {
        transform.localScale = saveScale;
    }

    public void OnMouseUpAsButton()
    {
        if (sound != null)
        {
            sound.PlaySound();
        }
        transform.localScale = saveScale;

        if (OnClickButton != null)
        {
            OnClickButton.Invoke();
        }
    }
}
