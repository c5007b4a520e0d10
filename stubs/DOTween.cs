// Stand-in for the DOTween tween library (DG.Tweening): sequences and scale tweens that run on the
// stand-in player loop's simulated time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public abstract class Tween
    {
        internal object id;
        internal bool killed;
        protected float elapsed;

        public Tween SetId(object tweenId)
        {
            id = tweenId;
            return this;
        }

        /// <summary>Moves the tween on by dt; false once it has ended.</summary>
        internal abstract bool Advance(float dt);
    }

    public class Sequence : Tween
    {
        readonly List<(float at, TweenCallback callback)> callbacks = new List<(float, TweenCallback)>();
        float length;

        public Sequence AppendInterval(float interval)
        {
            length += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            callbacks.Add((length, callback));
            return this;
        }

        internal override bool Advance(float dt)
        {
            elapsed += dt;
            while (0 < callbacks.Count && callbacks[0].at <= elapsed)
            {
                TweenCallback callback = callbacks[0].callback;
                callbacks.RemoveAt(0);
                callback();
            }
            return elapsed < length || 0 < callbacks.Count;
        }
    }

    public class Tweener : Tween
    {
        readonly Transform target;
        readonly Vector3 from;
        readonly Vector3 to;
        readonly float duration;
        int loops = 1;
        LoopType loopType;

        internal Tweener(Transform target, Vector3 to, float duration)
        {
            this.target = target;
            from = target.localScale;
            this.to = to;
            this.duration = duration;
        }

        public Tweener SetLoops(int count, LoopType type)
        {
            loops = count;
            loopType = type;
            return this;
        }

        internal override bool Advance(float dt)
        {
            elapsed += dt;
            int cycle = (int)(elapsed / duration);
            bool done = loops <= cycle;
            float part = done ? 1f : elapsed / duration - cycle;
            if (loopType == LoopType.Yoyo && (done ? loops - 1 : cycle) % 2 == 1)
            {
                part = 1f - part;
            }
            target.localScale = new Vector3(from.x + (to.x - from.x) * part, from.y + (to.y - from.y) * part, from.z + (to.z - from.z) * part);
            return !done;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            tweens.Add(s);
            return s;
        }

        internal static Tweener Add(Tweener t)
        {
            tweens.Add(t);
            return t;
        }

        public static int Kill(object id)
        {
            List<Tween> found = tweens.Where(t => Equals(t.id, id)).ToList();
            found.ForEach(t => t.killed = true);
            tweens.RemoveAll(t => t.killed);
            return found.Count;
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (!t.killed && !t.Advance(dt))
                {
                    tweens.Remove(t);
                }
            }
        }

        internal static void Clear()
        {
            tweens.Clear();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, new Vector3(endValue, endValue, endValue), duration));
        }
    }
}
