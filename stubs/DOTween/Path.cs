// Stand-in for DOTween's paths (PathType, PathMode and the path a path tween follows): lines
// (Linear) or Catmull-Rom curves (CatmullRom) through the points, walked at an even speed.
// Written from the games' calls. Not the real library.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType { Linear, CatmullRom }

    public enum PathMode { TopDown2D }

    class Path
    {
        readonly Vector3[] points;
        readonly bool curved;
        readonly float[] lengths;
        readonly float total;

        // The path from start through the waypoints; resolution: steps a segment is measured in.
        public Path(Vector3 start, Vector3[] waypoints, PathType type, int resolution)
        {
            points = new Vector3[waypoints.Length + 1];
            points[0] = start;
            waypoints.CopyTo(points, 1);
            curved = type == PathType.CatmullRom;
            lengths = new float[waypoints.Length];
            int steps = Math.Max(1, resolution);
            for (int i = 0; i < lengths.Length; i++)
            {
                for (int k = 1; k <= steps; k++)
                {
                    lengths[i] += Vector3.Distance(On(i, (k - 1f) / steps), On(i, (float)k / steps));
                }
                total += lengths[i];
            }
        }

        // The point at u (0 to 1) along segment i.
        Vector3 On(int i, float u)
        {
            if (u <= 0f)
            {
                return points[i];
            }
            if (u >= 1f)
            {
                return points[i + 1];
            }
            if (!curved)
            {
                return Vector3.LerpUnclamped(points[i], points[i + 1], u);
            }
            Vector3 a = points[Math.Max(i - 1, 0)], b = points[i], c = points[i + 1], d = points[Math.Min(i + 2, points.Length - 1)];
            return 0.5f * (2f * b + (c - a) * u + (2f * a - 5f * b + 4f * c - d) * (u * u) + (3f * b - a - 3f * c + d) * (u * u * u));
        }

        // The point at t, a share (0 to 1) of the path's length.
        public Vector3 Point(float t)
        {
            if (t >= 1f)
            {
                return points[points.Length - 1];
            }
            float d = t * total;
            for (int i = 0; i < lengths.Length; i++)
            {
                if (d <= lengths[i] || i == lengths.Length - 1)
                {
                    return On(i, lengths[i] > 0f ? d / lengths[i] : 1f);
                }
                d -= lengths[i];
            }
            return points[0];
        }

        public Vector3[] DrawPoints(int perSegment)
        {
            Vector3[] result = new Vector3[lengths.Length * perSegment + 1];
            result[0] = points[0];
            for (int i = 0; i < lengths.Length; i++)
            {
                for (int k = 1; k <= perSegment; k++)
                {
                    result[i * perSegment + k] = On(i, (float)k / perSegment);
                }
            }
            return result;
        }
    }
}
