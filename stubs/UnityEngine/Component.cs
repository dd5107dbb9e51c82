// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (Invoke, coroutines) and yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (this is MonoBehaviour) Engine.Refresh((MonoBehaviour)this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, running, started;

        public void Invoke(string methodName, float time) { AddInvoke(methodName, time, 0, false); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { AddInvoke(methodName, time, repeatRate, true); }

        void AddInvoke(string methodName, float time, float rate, bool repeat)
        {
            if (Engine.FindMethod(GetType(), methodName, false) == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            if (repeat && rate <= 0.00001f) throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
            Engine.invokes.Add(new Engine.InvokeEntry { target = this, name = methodName, due = Time.time + time, rate = rate, repeat = repeat });
        }

        public void CancelInvoke()
        {
            foreach (Engine.InvokeEntry e in Engine.invokes) if (e.target == (object)this) e.cancelled = true;
        }

        public void CancelInvoke(string methodName)
        {
            foreach (Engine.InvokeEntry e in Engine.invokes) if (e.target == (object)this && e.name == methodName) e.cancelled = true;
        }

        // Runs the routine at once up to its first yield; it then goes on in each frame's coroutine step.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (destroyed || !gameObject.activeInHierarchy || gameObject.IsAsset)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        int frame;
        float until;

        // What the routine yielded (null, 0 or WaitForSeconds): every wait lasts at least until the next frame.
        internal void Wait(object y)
        {
            frame = Engine.frame + 1;
            // Any other yield, a Coroutine included, waits one frame here; Unity waits for a
            // yielded Coroutine to finish.
            until = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0;
        }

        internal bool Ready()
        {
            if (done) return false;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy) { done = true; return false; }
            return Engine.frame >= frame && Time.time >= until;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
