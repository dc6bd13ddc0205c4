// Replacement for DOTween (DG.Tweening): a tween moves its value on each frame of the engine stand-in
// (scaled time, from the value at its first frame) and calls OnComplete at its end.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public delegate void TweenCallback();

    public class Tweener
    {
        static readonly List<Tweener> running = new List<Tweener>();
        readonly Transform target;
        readonly System.Func<Vector3> get;
        readonly System.Action<Vector3> set;
        readonly System.Func<Vector3, Vector3> end;
        readonly float duration;
        Vector3 from, to;
        float elapsed;
        bool begun;
        TweenCallback onComplete;

        internal Tweener(Transform target, float duration, System.Func<Vector3> get, System.Action<Vector3> set, System.Func<Vector3, Vector3> end)
        {
            this.target = target; this.duration = duration; this.get = get; this.set = set; this.end = end;
            Host.Tick -= Step;
            Host.Tick += Step;
            running.Add(this);
        }

        public Tweener SetEase(Ease ease) => this;

        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        static void Step()
        {
            foreach (var t in running.ToArray())
            {
                if (!t.target) { running.Remove(t); continue; }
                if (!t.begun) { t.begun = true; t.from = t.get(); t.to = t.end(t.from); }
                t.elapsed += Time.deltaTime;
                float k = t.duration <= 0f || t.elapsed >= t.duration ? 1f : t.elapsed / t.duration;
                t.set(new Vector3(t.from.x + (t.to.x - t.from.x) * k, t.from.y + (t.to.y - t.from.y) * k, t.from.z + (t.to.z - t.from.z) * k));
                if (k < 1f) continue;
                running.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            new Tweener(target, duration, () => target.position, v => target.position = v, v => new Vector3(endValue, v.y, v.z));

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, duration, () => target.localScale, v => target.localScale = v, v => endValue);
    }
}
