// Stand-in for DOTween (DG.Tweening): sequences of waits and callbacks, advanced by the frames'
// time.
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public static class DOTween
    {
        private static readonly List<Sequence> running = new List<Sequence>();

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            running.Add(s);
            return s;
        }

        public static void Kill(object id)
        {
            // Removes matching sequences without running their remaining steps.
            running.RemoveAll(s => Equals(s.id, id));
        }

        /// <summary>
        /// Sequences advance only when this is called with a frame's time, as Player.Frame does,
        /// not on their own clock as in DOTween.
        /// </summary>
        internal static void Update(float dt)
        {
            foreach (Sequence s in running.ToArray())
            {
                if (s.Advance(dt))
                {
                    running.Remove(s);
                }
            }
        }
    }

    public class Sequence
    {
        private readonly List<float> waits = new List<float>();
        private readonly List<TweenCallback> callbacks = new List<TweenCallback>();
        private float elapsed;
        private int next;
        internal object id;

        public Sequence AppendInterval(float interval)
        {
            waits.Add(interval);
            callbacks.Add(null);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            waits.Add(0);
            callbacks.Add(callback);
            return this;
        }

        public Sequence SetId(object id)
        {
            this.id = id;
            return this;
        }

        /// <summary>Runs the steps that are due; true once all have run.</summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            while (next < waits.Count && waits[next] <= elapsed + 1e-4f)
            {
                elapsed -= waits[next];
                TweenCallback callback = callbacks[next++];
                callback?.Invoke();
            }
            return next >= waits.Count;
        }
    }
}
