// Stand-in for DOTween's shortcuts on Transform and SpriteRenderer (DOMove..., DOScale, DOPunchScale,
// DOJump, DOPath, DOKill, DOFade): each starts a tween of that value. Written from the games' calls.
// Not the real library.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class Shortcuts
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
            => Tween.To(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tween DOMoveX(this Transform target, float endValue, float duration)
            => Axis(target, false, true, endValue, duration);

        public static Tween DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Axis(target, false, false, endValue, duration);

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
            => Tween.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
            => Axis(target, true, true, endValue, duration);

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
            => Axis(target, true, false, endValue, duration);

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
            => Tween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tween DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        // Swells the scale by punch and back, vibrato + 1 times, fading out, and ends on the start scale.
        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato)
            => new Tween(target, () => target.localScale, v => target.localScale = v,
                (s, t) => s + punch * ((1f - t) * Mathf.Sin(Mathf.PI * t * (vibrato + 1))), duration).Play();

        // Moves to endValue in numJumps arcs (at least one) jumpPower high.
        public static Tween DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            int jumps = Math.Max(1, numJumps);
            return new Tween(target, () => target.position, v => target.position = v, (s, t) =>
            {
                Vector3 v = t == 1f ? endValue : Vector3.LerpUnclamped(s, endValue, t);
                float u = t * jumps - (float)Math.Floor(t * jumps);
                return new Vector3(v.x, v.y + jumpPower * 4f * u * (1f - u), v.z);
            }, duration).Play();
        }

        // Moves along the path from where the object starts through the waypoints; resolution:
        // steps a segment is measured in. PathMode.TopDown2D is the only mode.
        public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
            => Tween.OnPath(target, path, duration, pathType, resolution).Play();

        // Stops the transform's tweens where they are (every caller passes complete as false).
        public static void DOKill(this Transform target, bool complete) => Tween.KillOf(target);

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
            => Tween.To(target, () => new Vector3(target.color.a, 0f, 0f),
                v => target.color = new Color(target.color.r, target.color.g, target.color.b, v.x), new Vector3(endValue, 0f, 0f), duration);

        // Moves one coordinate (x or y) of the position, leaving the others as they are then.
        static Tween Axis(Transform target, bool local, bool x, float endValue, float duration)
        {
            return Tween.To(target, () => local ? target.localPosition : target.position, v =>
            {
                Vector3 p = local ? target.localPosition : target.position;
                float c = x ? v.x : v.y;
                p = x ? new Vector3(c, p.y, p.z) : new Vector3(p.x, c, p.z);
                if (local)
                    target.localPosition = p;
                else
                    target.position = p;
            }, new Vector3(endValue, endValue, 0f), duration);
        }
    }
}
