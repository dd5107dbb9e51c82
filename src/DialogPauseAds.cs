/*
 * Pause panel that slides in. Show tweens it to world Y 0 over 0.2 seconds with DOTween and sets
 * Time.timeScale to 0 once the tween completes. Hide and OnDisable snap it back to the position
 * captured in Start.
 */
using UnityEngine;
using DG.Tweening;

public class DialogPauseAds : Singleton<DialogPauseAds> {

    private Vector3 savePosition;

    // Use this for initialization
    void Start () {
        savePosition = this.transform.position;
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        this.transform.position = savePosition;

    }

    public void Hide()
    {
        this.transform.position = savePosition;
    }

    public void Show()
    {
        this.transform.DOMoveY(0, 0.2f).SetEase(Ease.OutQuad).OnComplete(EndShow);
    }

    private void EndShow()
    {
        Time.timeScale = 0;
    }
}
