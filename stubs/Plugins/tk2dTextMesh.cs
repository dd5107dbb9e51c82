// Stand-in for the 2D Toolkit plug-in: tk2dTextMesh, a text label (plain C#, nothing drawn).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}
