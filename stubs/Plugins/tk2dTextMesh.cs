// Stand-in for the 2D Toolkit plug-in: tk2dTextMesh, a text label (built on the engine stand-in, nothing drawn).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}
