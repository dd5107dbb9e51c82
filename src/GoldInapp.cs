using UnityEngine;

// The gold balance, kept in PlayerPrefs and shown on the mesh when one is set.
public class GoldInapp : Singleton<GoldInapp>
{
    public TextMesh mesh;

    void Start()
    {
        ShowGold();
    }

    public bool CheckGold(int gold)
    {
        return PlayerPrefs.GetInt("Gold", 0) >= gold;
    }

    // A negative amount spends gold.
    public void UpdateGold(int gold)
    {
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + gold);
        ShowGold();
    }

    void ShowGold()
    {
        if (mesh != null)
        {
            mesh.text = PlayerPrefs.GetInt("Gold", 0) + string.Empty;
        }
    }
}
