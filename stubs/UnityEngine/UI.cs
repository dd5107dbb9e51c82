// Stand-in for the Unity engine: UI components (Image, Text) that hold their values, and UnityAction delegates.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
        public int fontSize = 14;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
