using UnityEngine;

/// <summary>
/// Lays the active children of its object out in a row centred on the parent, `spacing` apart.
/// reCenter does it at once; setting sync (also named reposition, Reposition, IsRepos, Dirty,
/// mIsCenter, m_CanCenterMap) does it on the next Update.
/// </summary>
public class CenterChildren : MonoBehaviour
{
    public float spacing = 100f;
    public bool vertical;
    public bool sync;

    public bool reposition { get { return sync; } set { sync = value; } }
    public bool m_Horizontal { get { return !vertical; } set { vertical = !value; } }
    public bool allowAligned { get { return sync; } set { sync = value; } }
    public bool Reposition { get { return sync; } set { sync = value; } }
    public bool IsRepos { get { return sync; } set { sync = value; } }
    public bool Dirty { get { return sync; } set { sync = value; } }
    public bool mIsCenter { get { return sync; } set { sync = value; } }
    public bool m_CanCenterMap { get { return sync; } set { sync = value; } }

    void Start()
    {
        reCenter();
    }

    void Update()
    {
        if (sync)
        {
            sync = false;
            reCenter();
        }
    }

    public void reCenter()
    {
        Transform t = transform;
        int active = 0;
        for (int i = 0; i < t.childCount; ++i)
        {
            if (t.GetChild(i).gameObject.activeSelf)
                ++active;
        }
        float pos = -spacing * (active - 1) * 0.5f;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;
            Vector3 p = child.localPosition;
            if (vertical)
                p.y = -pos;
            else
                p.x = pos;
            child.localPosition = p;
            pos += spacing;
        }
    }
}
