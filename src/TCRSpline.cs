using UnityEngine;

/// <summary>
/// Catmull-Rom spline through a list of points (TweenCtrl, TowerNode): Lerp(0) is the first point
/// and Lerp(1) the last; the end points are repeated as their own control points.
/// </summary>
public class TCRSpline
{
    private Vector3[] m_points;

    public static TCRSpline GetCRSpline(Vector3[] points)
    {
        TCRSpline spline = new TCRSpline();
        spline.m_points = new Vector3[points.Length + 2];
        System.Array.Copy(points, 0, spline.m_points, 1, points.Length);
        spline.m_points[0] = points[0];
        spline.m_points[points.Length + 1] = points[points.Length - 1];
        return spline;
    }

    public Vector3 Lerp(float t)
    {
        int sections = m_points.Length - 3;
        if (sections < 1)
        {
            return m_points[1];
        }
        int current = Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1);
        float u = t * sections - current;
        Vector3 a = m_points[current];
        Vector3 b = m_points[current + 1];
        Vector3 c = m_points[current + 2];
        Vector3 d = m_points[current + 3];
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
    }
}
