using UnityEngine;

// Label of a touch-control setting: shows textOn or textOff from ItemManager.isDrag, or from
// ItemManager.isBottom when position is set.
public class UpdateTextValue : MonoBehaviour
{
    public bool position;
    public string textOn;
    public string textOff;

    void Start()
    {
        UpdateText();
    }

    public void UpdateText()
    {
        bool on = position ? ItemManager.isBottom : ItemManager.isDrag;
        GetComponent<TextMesh>().text = on ? textOn : textOff;
    }
}
