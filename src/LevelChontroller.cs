/*
 * Shows the current level number on a TextMesh, or in endless mode the wave from LevelManager
 * padded to two digits, refreshing on enable and every frame.
 */
using UnityEngine;

public class LevelChontroller : MonoBehaviour
{
    public TextMesh mesh;
    float time = 0;
    int fps = 0;
    int lfps = 0;
    public bool endless = false;

    void Start()
    {

    }

    void OnEnable()
    {
        UpdateText();
    }

    void UpdateText()
    {
        if (endless)
        {
            // Waves below 10 get a leading zero, e.g. wave 7 shows as 07.
            if (SingletonGame<LevelManager>.Instance.GetWave() < 10)
            {
                mesh.text = "0" + SingletonGame<LevelManager>.Instance.GetWave();
            }
            else
            {
                mesh.text = SingletonGame<LevelManager>.Instance.GetWave() + "";
            }
        }
        else
        {
            mesh.text = GameManager.levelScene + "";
        }
    }

    void Update()
    {
        UpdateText();
    }
}
