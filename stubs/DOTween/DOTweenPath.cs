// Stand-in for DOTween's DOTweenPath component: a path set by the scene (waypoints in world space,
// path type, onComplete) that its object follows from where it stands, in one second. Written from the
// games' calls. Not the real library.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public Vector3[] waypoints = new Vector3[0];
        public PathType pathType;
        public UnityEvent onComplete = new UnityEvent();

        Tween tween;

        // The path tween from the object's position (when first asked) through the waypoints; not playing.
        public Tween GetTween()
        {
            if (tween == null)
            {
                tween = Tween.OnPath(transform, waypoints, 1f, pathType, 10).OnComplete(() => onComplete.Invoke());
                tween.path = new Path(transform.position, waypoints, pathType, 10);
            }
            return tween;
        }

        // Plays the path from its start.
        public void DORestart()
        {
            GetTween().Restart();
        }
    }
}
