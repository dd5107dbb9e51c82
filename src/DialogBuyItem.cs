/*
 * Drives a shared purchase prompt. Show slides it to y 0 in 0.3 seconds, sets the item image and
 * the price, and keeps the yes and no callbacks. Either button runs its callback if one was given,
 * and Hide then snaps the dialog back to where it was at Start.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class DialogBuyItem : Singleton<DialogBuyItem>
{
    public ImageChange images;
    Action YesAction;
    Action NoAction;
    Vector3 savePosition;
    public void Hide()
    {
        transform.position = savePosition;
    }
    public TextMesh goldText;
    void Start()
    {
        savePosition = transform.position;
    }
    void OnEnable()
    {
    }
    void OnDisable()
    {
     
    }
    public void Show(int item, int gold, Action OnYesAction, Action OnNoAction = null)
    {
        transform.DOMoveY(0, .3f).SetEase(Ease.OutQuad);
        YesAction = OnYesAction;
        NoAction = OnNoAction;
        images.ChangeImage(item);
        goldText.text = gold.ToString();
    }

    public void OnClickNo()
    {
        if (NoAction != null)
        {
            NoAction();
        }
        Hide();
    }

    public void OnClickYes()
    {
        if (YesAction != null)
        {
            YesAction();
        }
        Hide();
    }
}
