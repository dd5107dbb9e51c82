// Stand-in for the Unity engine: rendering, sound and 2D physics components; they hold values and record calls, nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public static Texture2D blackTexture { get { return new Texture2D(4, 4); } }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (texture == null || rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
            {
                Debug.LogError("Could not create sprite: the rectangle is outside the texture.");
                return null;
            }
            return new Sprite();
        }
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float aspect = 16f / 9f;

        // Orthographic, 5 world units from the centre to the top, over the host's screen.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Engine.screenWidth * 2 - 1) * 5 * aspect, c.y + (p.y / Engine.screenHeight * 2 - 1) * 5, c.z + p.z);
        }

        // The first active and enabled camera.
        public static Camera main
        {
            get
            {
                // Unity's Camera.main returns the first enabled camera tagged MainCamera. This
                // stub ignores tags, so it also returns an untagged enabled camera.
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled) return c;
                return null;
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// The value is only stored. Unlike Unity's Animator, no state machine or transition reacts
        /// to it.
        /// </summary>
        public void SetInteger(string name, int value) { ints[name] = value; }
    }

    public class ParticleSystem : Component { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Rigidbody2D : Component
    {
        // Moved into the transform each frame by the engine.
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour { }
}
