// Stand-in for DOTween (DG.Tweening): transform and camera tweens run over the engine stand-in's
// frames, with the ease, delay and completion callback that the scripts chain.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// The Ease enum has only four values in this stub, while DOTween defines many more eases.
    /// </summary>
    public enum Ease { OutQuad, Linear, InBack, InOutBack }

    public enum RotateMode { Fast }

    public delegate void TweenCallback();

    /// <summary>
    /// Waits its delay, takes the target's value at that moment as its start, moves to the end
    /// value over its duration and then calls OnComplete once. A destroyed target stops it quietly.
    /// </summary>
    public abstract class Tween
    {
        static readonly List<Tween> running = new List<Tween>();

        static Tween()
        {
            Engine.Ticked += Tick;
            Engine.Resetting += running.Clear;
        }

        internal UnityEngine.Object target;
        internal float duration, delay, elapsed;
        internal Ease ease;
        internal TweenCallback onComplete;
        bool started;

        protected Tween() { running.Add(this); }

        public Tween SetEase(Ease value) { ease = value; return this; }
        public Tween SetDelay(float value) { delay = value; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        /// <summary>Stops the target's tweens where they are, with no OnComplete.</summary>
        internal static void Kill(UnityEngine.Object target)
        {
            foreach (Tween tween in running) if (ReferenceEquals(tween.target, target)) tween.target = null;
        }

        internal abstract void Begin();
        internal abstract void Apply(float t);

        static void Tick()
        {
            foreach (Tween tween in running.ToArray())
            {
                if (!tween.Step(Time.deltaTime)) running.Remove(tween);
            }
        }

        bool Step(float deltaTime)
        {
            if (target == null) return false;
            elapsed += deltaTime;
            if (elapsed < delay) return true;
            if (!started)
            {
                started = true;
                Begin();
            }
            float t = duration <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / duration);
            Apply(Eased(t));
            if (t < 1f) return true;
            try
            {
                if (onComplete != null) onComplete();
            }
            catch (Exception e) { Engine.Fail(e); }
            return false;
        }

        float Eased(float t)
        {
            const float back = 1.70158f, inOut = back * 1.525f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return (back + 1f) * t * t * t - back * t * t;
                case Ease.InOutBack:
                    return t < 0.5f
                        ? 2f * t * 2f * t * ((inOut + 1f) * 2f * t - inOut) / 2f
                        : ((2f * t - 2f) * (2f * t - 2f) * ((inOut + 1f) * (2f * t - 2f) + inOut) + 2f) / 2f;
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Run(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, float, Vector3> at)
        {
            return new Tweener(get, set, at) { target = target, duration = duration };
        }

        public static Tweener DOScale(this Transform t, Vector3 to, float duration)
        {
            return Run(t, duration, () => t.localScale, v => t.localScale = v, (s, k) => Vector3.LerpUnclamped(s, to, k));
        }

        public static Tweener DOScaleX(this Transform t, float to, float duration)
        {
            return Run(t, duration, () => t.localScale, v => t.localScale = v, (s, k) => new Vector3(s.x + (to - s.x) * k, s.y, s.z));
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration, bool snapping = false)
        {
            return Run(t, duration, () => t.localPosition, v => t.localPosition = snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v,
                (s, k) => Vector3.LerpUnclamped(s, to, k));
        }

        public static Tweener DOLocalMoveX(this Transform t, float to, float duration)
        {
            return Run(t, duration, () => t.localPosition, v => t.localPosition = v, (s, k) => new Vector3(s.x + (to - s.x) * k, s.y, s.z));
        }

        public static Tweener DOLocalMoveY(this Transform t, float to, float duration)
        {
            return Run(t, duration, () => t.localPosition, v => t.localPosition = v, (s, k) => new Vector3(s.x, s.y + (to - s.y) * k, s.z));
        }

        public static void DOKill(this Transform t)
        {
            Tween.Kill(t);
        }

        /// <summary>Each angle takes the shorter way round.</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Run(t, duration, () => t.localRotation.eulerAngles, v => t.localRotation = Quaternion.Euler(v),
                (s, k) => s + new Vector3(Mathf.DeltaAngle(s.x, to.x), Mathf.DeltaAngle(s.y, to.y), Mathf.DeltaAngle(s.z, to.z)) * k);
        }

        /// <summary>Swings about the start scale, dying away, and ends on it.</summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            // This stub ignores elasticity, while DOTween uses it to set how far the punch swings
            // back past the start.
            Tweener tween = Run(t, duration, () => t.localScale, v => t.localScale = v,
                (s, k) => s + punch * (float)(Math.Sin(k * Math.PI * Math.Max(1, vibrato)) * (1f - k)));
            tween.ease = Ease.Linear;
            return tween;
        }

        /// <summary>Shakes the camera about its position, dying away, and returns it there.</summary>
        public static Tweener DOShakePosition(this Camera camera, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f)
        {
            Transform t = camera.transform;
            // This stub ignores vibrato and randomness, while DOTween uses them for how many
            // shakes there are and how far their directions spread.
            Tweener tween = Run(camera, duration, () => t.localPosition, v => t.localPosition = v,
                (s, k) => k >= 1f ? s : s + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0f) * strength * (1f - k));
            tween.ease = Ease.Linear;
            return tween;
        }
    }
}

namespace DG.Tweening.Core
{
    public sealed class Tweener : Tween
    {
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Func<Vector3, float, Vector3> at;
        Vector3 start;

        internal Tweener(Func<Vector3> get, Action<Vector3> set, Func<Vector3, float, Vector3> at)
        {
            this.get = get;
            this.set = set;
            this.at = at;
        }

        internal override void Begin() { start = get(); }

        internal override void Apply(float t) { set(at(start, t)); }
    }
}
