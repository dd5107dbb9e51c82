// Stand-in for the Unity engine: GameObject (activation, components, messages, finding by name or tag).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, dontDestroy, dying;
        readonly Transform t;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            t = new Transform();
            Attach(t);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return t; } }
        public bool activeSelf { get { return active; } internal set { active = value; } }
        public bool activeInHierarchy { get { return active && (t.parent == null || t.parent.gameObject.activeInHierarchy); } }
        internal bool IsAsset { get { return t.root.gameObject.asset; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            SerializedDefaults(c, typeof(Object), 0);
            Attach(c);
            if (c is MonoBehaviour) Engine.Refresh((MonoBehaviour)c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T) return (T)(object)c;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (!c.destroyed && c is T) found.Add((T)(object)c);
            foreach (Transform child in go.t.children) Collect(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform p = t; p != null; p = p.parent)
            {
                if (!p.gameObject.activeInHierarchy) continue;
                T c = p.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        // Calls the method of that name (no argument, or one that takes the value) on every behaviour; inactive objects get no messages.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy && !IsAsset)
                foreach (Component c in components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b == null || b.destroyed) continue;
                    System.Reflection.MethodInfo m = value == null ? null : Engine.FindMethod(b.GetType(), methodName, true);
                    if (m != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                        received |= Engine.Call(b, methodName, new object[] { value });
                    else
                        received |= Engine.Call(b, methodName, null);
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static IEnumerable<GameObject> Live()
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (!go.destroyed && !go.IsAsset && go.activeInHierarchy) yield return go;
        }

        /// <summary>
        /// Compares the whole name only, unlike Unity, where a name containing '/' is walked as a
        /// path down the hierarchy; here "Parent/Child" finds only an object literally named that.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Live())
                if (go.name == name) return go;
            return null;
        }

        /// <summary>
        /// Any tag string is accepted: a tag that is not defined just gives null in this stub,
        /// unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Live())
                if (go.tag == tag) return go;
            return null;
        }
    }
}
