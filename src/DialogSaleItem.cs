using UnityEngine;
using DG.Tweening;

/// <summary>
/// Sale dialog that slides to y = 0 and shows one of its pack objects.
/// </summary>
public class DialogSaleItem: Singleton<DialogSaleItem> {
    public GameObject[] pack;

    private Vector3 savePosition;
    private int shown;

    // Use this for initialization
    void Start () {
        savePosition = this.transform.position;
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public void Hide()
    {
        this.transform.position = savePosition;
        pack[shown].SetActive(false);
    }

    public void Show(int item)
    {
        this.transform.DOMoveY(0, 0.3f).SetEase(Ease.OutQuad);

        // item must be a valid index into pack. Hide turns the shown pack off again.
        pack[item].SetActive(true);
        shown = item;
    }

    public void OnClickNo(){
        Hide();
    }

    public void OnClickYes()
    {
        pack[shown].GetComponentInChildren<InappButton>().OnMouseUpAsButton();
    }

    private void HanderClickBuy(){
    }
}
