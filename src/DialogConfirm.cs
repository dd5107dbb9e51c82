/*
 * A shared yes-or-no dialog with a text message. Show slides it to y 0 and keeps the optional
 * callbacks. Each button runs its callback when one was given, then Hide instantly returns the
 * dialog to where it stood when Start ran.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class DialogConfirm : Singleton<DialogConfirm>
{

    Vector3 savePosition;
    Action YesAction;
    Action NoAction;
    public TextMesh txtMesh;
	// Use this for initialization
	void Start ()
    {
        savePosition = transform.position;
	}
    void OnEnable()
    {
    }
    void OnDisable()
    {
      
    }

    public void Hide()
    {
        transform.position = savePosition;
    }
    public void Show(string content, Action OnYesAction = null, Action OnNoAction = null)
    {
        transform.DOMoveY(0, .3f).SetEase(Ease.OutQuad);
        YesAction = OnYesAction;
        NoAction = OnNoAction;
        txtMesh.text = content;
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
