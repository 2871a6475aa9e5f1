using UnityEngine;

/// <summary>
/// A layout of n positions spread evenly over an area of m_RangeSize centred on the object
/// (one row when the area is wider than high, else one column), used to place child items.
/// </summary>
public class MapChildren : MonoBehaviour
{
    public Vector3 m_RangeSize = new Vector3(400f, 0f, 0f);

    public Vector3[] GetChildrenPosition(int count)
    {
        Vector3[] positions = new Vector3[Mathf.Max(count, 0)];
        bool row = Mathf.Abs(m_RangeSize.x) >= Mathf.Abs(m_RangeSize.y);
        for (int i = 0; i < count; i++)
        {
            // Centre of the i-th of count equal cells along the area.
            float t = (i + 0.5f) / count - 0.5f;
            positions[i] = row ? new Vector3(t * m_RangeSize.x, 0f, 0f) : new Vector3(0f, -t * m_RangeSize.y, 0f);
        }
        return positions;
    }
}
