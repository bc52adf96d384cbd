/*
 * A chain of cubic Bezier curves through its control points (3n + 1 of them, each curve sharing
 * its last point with the next) in local space; results are mapped to world space through this
 * object's transform. t runs from 0 to 1 over the whole chain, each curve taking an equal part.
 * Loop tells users that the last point closes the chain at the first.
 */
using UnityEngine;

public class BezierSpline : MonoBehaviour
{
    [SerializeField]
    private Vector3[] points;

    [SerializeField]
    private bool loop;

    public bool Loop
    {
        get { return loop; }
    }

    private int CurveCount
    {
        get { return (points.Length - 1) / 3; }
    }

    public Vector3 GetPoint(float t)
    {
        int i = CurveIndex(ref t);
        return transform.TransformPoint(Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
    }

    public Vector3 GetVelocity(float t)
    {
        int i = CurveIndex(ref t);
        return transform.TransformPoint(Bezier.GetFirstDerivative(points[i], points[i + 1], points[i + 2], points[i + 3], t)) - transform.position;
    }

    public Vector3 GetDirection(float t)
    {
        return GetVelocity(t).normalized;
    }

    /// <summary>
    /// Index of the first control point of the curve that holds t, and t made local to that
    /// curve; e.g. with 2 curves, t = 0.75 is t = 0.5 on the curve starting at point 3.
    /// </summary>
    private int CurveIndex(ref float t)
    {
        if (t >= 1f)
        {
            t = 1f;
            return points.Length - 4;
        }
        t = Mathf.Clamp01(t) * CurveCount;
        int curve = (int)t;
        t -= curve;
        return curve * 3;
    }
}
