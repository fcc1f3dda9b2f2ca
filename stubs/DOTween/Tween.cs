// Stand-in for DOTween's tweens (Tween, its chain methods, Ease, LoopType, TweenCallback, DOTween.KillAll):
// a tween moves a value from where it is when it starts to its end on game time, ticked by the host
// once a frame. Written from the games' calls. Not the real library.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, Linear, OutBack, InOutBack }

    public enum LoopType { Restart, Yoyo }

    public static class DOTween
    {
        public static void KillAll() => Tween.KillAll();
    }

    public class Tween
    {
        // Tweens being played; one created during a tick is advanced from the next tick.
        static readonly List<Tween> live = new List<Tween>();

        static Tween()
        {
            Host.Updated += () =>
            {
                foreach (Tween tween in live.ToArray())
                {
                    if (tween.playing)
                        tween.Advance(Time.deltaTime);
                }
                live.RemoveAll(tween => !tween.playing);
            };
            Host.Cleared += KillAll;
        }

        readonly UnityEngine.Object target;
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Func<Vector3, float, Vector3> at; // start value and eased time (0 to 1) to value
        readonly float duration;
        float delay, elapsed, lookAhead = -1f;
        int loops = 1;
        LoopType loopType;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;
        bool started, playing;
        Vector3 start, lookUp;
        internal Path path;

        internal Tween(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Func<Vector3, float, Vector3> at, float duration)
        {
            (this.target, this.get, this.set, this.at, this.duration) = (target, get, set, at, duration);
        }

        // A tween to a fixed end value.
        internal static Tween To(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
            => new Tween(target, get, set, (s, t) => t == 1f ? end : Vector3.LerpUnclamped(s, end, t), duration).Play();

        // A tween of tr's position along a path from where tr starts through the waypoints (not
        // played yet). A path set before it starts is kept.
        internal static Tween OnPath(Transform tr, Vector3[] waypoints, float duration, PathType type, int resolution)
        {
            Tween tween = null;
            tween = new Tween(tr, () => tr.position, v => tr.position = v,
                (s, t) => (tween.path ??= new Path(s, waypoints, type, resolution)).Point(t), duration);
            return tween;
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        // loops: how many times it plays (-1 forever); Yoyo plays every other one backwards.
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        // For a path tween: turns the object about the view axis (z, the forward direction of
        // TopDown2D) so that its up axis points at the spot lookAhead (a share of the path) ahead.
        public Tween SetLookAt(float lookAhead, Vector3 forwardDirection, Vector3 up)
        {
            this.lookAhead = lookAhead;
            lookUp = up;
            return this;
        }

        // Points along the path, n to a segment, the start first.
        public Vector3[] PathGetDrawPoints(int subdivisionsXSegment)
            => path.DrawPoints(subdivisionsXSegment);

        internal Tween Play()
        {
            playing = true;
            if (!live.Contains(this))
                live.Add(this);
            return this;
        }

        internal void Restart()
        {
            elapsed = 0f;
            started = false;
            Play();
        }

        internal static void KillAll()
        {
            foreach (Tween tween in live)
                tween.playing = false;
            live.Clear();
        }

        // Stops the tweens of target where they are.
        internal static void KillOf(UnityEngine.Object target)
        {
            foreach (Tween tween in live.ToArray())
            {
                if (ReferenceEquals(tween.target, target))
                    tween.playing = false;
            }
        }

        void Advance(float dt)
        {
            if (target == null)
            {
                playing = false;
                return;
            }
            elapsed += dt;
            if (elapsed < delay)
                return;
            float time = elapsed - delay;
            if (duration <= 0f || (loops >= 0 && time >= duration * loops))
            {
                Finish();
                return;
            }
            int loop = (int)(time / duration);
            float t = time / duration - loop;
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - t : t);
        }

        void Finish()
        {
            playing = false;
            Apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
            onComplete?.Invoke();
        }

        void Apply(float t)
        {
            if (!started)
            {
                started = true;
                start = get();
            }
            float e = Evaluate(ease, t);
            set(at(start, e));
            if (lookAhead >= 0f && path != null)
            {
                Vector3 dir = path.Point(Math.Min(e + lookAhead, 1f)) - path.Point(e);
                if (dir.magnitude > 1e-5f)
                {
                    float angle = Mathf.Atan2(dir.y, dir.x) - Mathf.Atan2(lookUp.y, lookUp.x);
                    ((Transform)target).rotation = Quaternion.Euler(0f, 0f, angle * Mathf.Rad2Deg);
                }
            }
        }

        // Robert Penner's easing equations; 0 and 1 map exactly to 0 and 1.
        static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
                return 0f;
            if (t >= 1f)
                return 1f;
            const float s = 1.70158f, s2 = s * 1.525f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack:
                    t *= 2f;
                    if (t < 1f)
                        return 0.5f * t * t * ((s2 + 1f) * t - s2);
                    t -= 2f;
                    return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
                default:
                    return t * (2f - t);
            }
        }
    }
}
