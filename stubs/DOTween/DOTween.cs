// Stand-in for the DOTween tween library: tweens advanced each frame on scaled time (built on the engine stand-in).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, OutSine }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear, CatmullRom }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal readonly UnityEngine.Object target;
        internal bool paused, killed;
        readonly float duration;
        readonly Action start;        // captures the start value, on the first update (as DOTween)
        readonly Action<float> apply; // sets the value for eased progress 0..1
        bool started;
        float elapsed;
        int loops = 1;
        LoopType loopType;
        Ease ease = Ease.OutQuad;     // DOTween's default ease
        TweenCallback onComplete;

        internal Tweener(UnityEngine.Object target, float duration, Action start, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.start = start;
            this.apply = apply;
            DOTween.tweens.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            // DOTween reads a loops value of -1 as endless looping, but this stub raises any value
            // below 1 to 1, so -1 plays only once.
            this.loops = Math.Max(1, loops);
            this.loopType = loopType;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal void Update(float dt)
        {
            Start();
            elapsed += dt;
            if (elapsed >= duration * loops)
            {
                Complete();
                return;
            }
            int loop = Math.Min((int)(elapsed / duration), loops - 1);
            Set(loop, elapsed / duration - loop);
        }

        // Jumps to the end of the last loop and runs OnComplete.
        internal void Complete()
        {
            Start();
            killed = true;
            Set(loops - 1, 1);
            if (onComplete != null)
                onComplete();
        }

        void Start()
        {
            if (!started)
            {
                started = true;
                start();
            }
        }

        void Set(int loop, float t)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                t = 1 - t;
            switch (ease)
            {
                case Ease.InQuad: t = t * t; break;
                case Ease.OutQuad: t = t * (2 - t); break;
                case Ease.InOutQuad: t = t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t); break;
                case Ease.OutSine: t = (float)Math.Sin(t * Math.PI / 2); break;
            }
            apply(t);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        static DOTween()
        {
            Engine.Tick += Update;
            Engine.Resetting += tweens.Clear;
        }

        static void Update(float dt)
        {
            // Tweens made during this update (e.g. by OnComplete) start next frame.
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.killed)
                    continue;
                if (t.target == null)
                    t.killed = true; // target destroyed: stop quietly
                else if (!t.paused)
                {
                    try
                    {
                        t.Update(dt);
                    }
                    catch (Exception e)
                    {
                        t.killed = true;
                        Debug.LogException(e);
                    }
                }
            }
            tweens.RemoveAll(t => t.killed);
        }

        public static int CompleteAll()
        {
            int n = 0;
            foreach (Tweener t in tweens.ToArray())
            {
                if (!t.killed && t.target != null)
                {
                    t.Complete();
                    n++;
                }
            }
            tweens.RemoveAll(t => t.killed);
            return n;
        }

        internal static int ForTarget(UnityEngine.Object target, Action<Tweener> action)
        {
            int n = 0;
            foreach (Tweener t in tweens)
            {
                if (!t.killed && ReferenceEquals(t.target, target))
                {
                    action(t);
                    n++;
                }
            }
            return n;
        }
    }

    public static class ShortcutExtensions
    {
        const int X = 1, Y = 2, Z = 4;

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, false, endValue, X | Y | Z, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Move(target, false, new Vector3(endValue, 0, 0), X, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Move(target, false, new Vector3(0, endValue, 0), Y, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, true, endValue, X | Y | Z, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Move(target, true, new Vector3(endValue, 0, 0), X, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Move(target, true, new Vector3(0, endValue, 0), Y, duration);
        }

        // Rotates to endValue (euler degrees) the shortest way round on each axis.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero, to = endValue;
            return new Tweener(target, duration, () =>
            {
                from = target.eulerAngles;
                to = from + new Vector3(Shortest(from.x, endValue.x), Shortest(from.y, endValue.y), Shortest(from.z, endValue.z));
            }, t => target.eulerAngles = from + (to - from) * t);
        }

        /// <summary>
        /// DOTween's DOJump returns a Sequence, but this stub returns a single Tweener that moves
        /// in a line towards endValue and adds a parabola of height jumpPower for each hop.
        /// </summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return Jump(target, false, endValue, jumpPower, numJumps, duration);
        }

        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return Jump(target, true, endValue, jumpPower, numJumps, duration);
        }

        // Shakes the local position in the x-y plane, weaker towards the end, then returns it to the start.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            Vector3 from = Vector3.zero;
            List<Vector3> offsets = new List<Vector3>();
            return new Tweener(target, duration, () =>
            {
                from = target.localPosition;
                int n = Math.Max(2, (int)(vibrato * duration));
                float angle = UnityEngine.Random.Range(0f, 360f);
                offsets.Add(Vector3.zero);
                for (int k = 1; k < n; k++)
                {
                    float a = angle * (float)Math.PI / 180, s = strength * (1 - (float)k / n);
                    offsets.Add(new Vector3((float)Math.Cos(a) * s, (float)Math.Sin(a) * s, 0));
                    angle += 180 + UnityEngine.Random.Range(-randomness, randomness);
                }
                offsets.Add(Vector3.zero);
            }, t =>
            {
                int n = offsets.Count - 1, k = Math.Min((int)(t * n), n - 1);
                Vector3 v = from + offsets[k] + (offsets[k + 1] - offsets[k]) * (t * n - k);
                if (snapping)
                    v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
                target.localPosition = v;
            }).SetEase(Ease.Linear);
        }

        // Moves from the current position through the points at constant speed.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType)
        {
            List<Vector3> line = new List<Vector3>();
            List<float> lengths = new List<float>();
            return new Tweener(target, duration, () =>
            {
                List<Vector3> p = new List<Vector3>(path);
                p.Insert(0, target.position);
                if (p.Count == 1)
                    p.Add(p[0]);
                line.Add(p[0]);
                for (int i = 0; i + 1 < p.Count; i++)
                {
                    for (int k = 1; k <= 10; k++)
                    {
                        line.Add(pathType == PathType.Linear ? p[i] + (p[i + 1] - p[i]) * (k / 10f)
                            : CatmullRom(p[Math.Max(i - 1, 0)], p[i], p[i + 1], p[Math.Min(i + 2, p.Count - 1)], k / 10f));
                    }
                }
                lengths.Add(0);
                for (int i = 1; i < line.Count; i++)
                    lengths.Add(lengths[i - 1] + (line[i] - line[i - 1]).magnitude);
            }, t =>
            {
                float d = lengths[lengths.Count - 1] * t;
                int i = 1;
                while (i < line.Count - 1 && lengths[i] < d)
                    i++;
                float seg = lengths[i] - lengths[i - 1];
                target.position = seg > 0 ? line[i - 1] + (line[i] - line[i - 1]) * ((d - lengths[i - 1]) / seg) : line[i];
            });
        }

        public static int DOKill(this Component target)
        {
            return DOTween.ForTarget(target, t => t.killed = true);
        }

        public static int DOPause(this Component target)
        {
            return DOTween.ForTarget(target, t => t.paused = true);
        }

        public static int DOPlay(this Component target)
        {
            return DOTween.ForTarget(target, t => t.paused = false);
        }

        // Tweens the axes in mask of the (local) position towards end.
        static Tweener Move(Transform target, bool local, Vector3 end, int mask, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(target, duration, () => from = local ? target.localPosition : target.position, t =>
            {
                Vector3 p = local ? target.localPosition : target.position, v = from + (end - from) * t;
                p = new Vector3((mask & X) != 0 ? v.x : p.x, (mask & Y) != 0 ? v.y : p.y, (mask & Z) != 0 ? v.z : p.z);
                if (local)
                    target.localPosition = p;
                else
                    target.position = p;
            });
        }

        // Moves to end while hopping up by jumpPower numJumps times.
        static Tweener Jump(Transform target, bool local, Vector3 end, float jumpPower, int numJumps, float duration)
        {
            Vector3 from = Vector3.zero;
            int jumps = Math.Max(1, numJumps);
            return new Tweener(target, duration, () => from = local ? target.localPosition : target.position, t =>
            {
                float h = t * jumps % 1;
                Vector3 v = from + (end - from) * t + new Vector3(0, jumpPower * 4 * h * (1 - h), 0);
                if (local)
                    target.localPosition = v;
                else
                    target.position = v;
            });
        }

        static float Shortest(float from, float to)
        {
            float d = (to - from) % 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            return (p1 * 2 + (p2 - p0) * t + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (t * t) + (p1 * 3 - p0 - p2 * 3 + p3) * (t * t * t)) * 0.5f;
        }
    }
}
