using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A chain of cubic Bézier curves given by its control points: 3n + 1 points make n segments,
/// each sharing its end point with the next.
/// </summary>
public class BezierComplex {
    public List<Vector3> _controlPoints = new List<Vector3>();

    /// <summary>
    /// t from 0 to 1 runs over the whole chain, each segment taking an equal share.
    /// </summary>
    public Vector3 GetPointAtTime(float t) {
        int segments = (_controlPoints.Count - 1) / 3;
        float position = System.Math.Clamp(t, 0f, 1f) * segments;
        int i = System.Math.Min((int)position, segments - 1);
        float u = position - i;
        float v = 1 - u;
        return _controlPoints[3 * i] * (v * v * v) + _controlPoints[3 * i + 1] * (3 * v * v * u)
            + _controlPoints[3 * i + 2] * (3 * v * u * u) + _controlPoints[3 * i + 3] * (u * u * u);
    }
}
