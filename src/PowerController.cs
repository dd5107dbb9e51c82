/*
 * Shows pc's bullet level, one-based, on a TextMesh; callers must call UpdateText after it
 * changes, since Update is empty.
 */
using UnityEngine;

public class PowerController : SingletonGame<PowerController>
{
    public TextMesh mesh;
    public PlayerController pc;

    public int levelPower;
    void Start()
    {
        mesh.text = (pc.levelBull + 1) + string.Empty;
        levelPower = pc.levelBull;
    }
    void Update()
    {

    }
    public void UpdateText()
    {
        levelPower = pc.levelBull;
        if (pc.super)
            mesh.text = "SMax";
        else
        {
            // The cap is 9 plus a stored per-ship bonus; e.g. ship type 0 with LimitPower1 at 2
            // shows Max at level 11.
            if (pc.levelBull == 9 + PlayerPrefs.GetInt("LimitPower" + (Player.Instance.GetTypeShip() + 1), 0))
            {
                mesh.text = "Max";
            }
            else
                mesh.text = (pc.levelBull + 1) + string.Empty;
        }
    }
}
