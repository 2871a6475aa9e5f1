/*
 * Places the direct children on positions supplied by m_Map. Children whose names contain
 * m_IgnoreTrans are skipped, and so are inactive ones unless m_ConsiderDisabled is set. The rest
 * are optionally sorted by name and moved to each position plus m_Offset. Update does this once
 * and then disables the component, so re-enabling it or calling Remap lays them out again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapChildrenTrans : MonoBehaviour {
    public enum SortType
    {
        none,
        asce,
        desc
    }
    public int m_ChildCount = 0;
    public bool m_DynamicChildCount;
    public bool m_ConsiderDisabled = false;
	public SortType m_SortType = SortType.none;
    public MapChildren m_Map;
    public string m_IgnoreTrans;
    public Vector3 m_Offset;
    public void Remap()
    {
        List<Transform> tras = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if(!string.IsNullOrEmpty(m_IgnoreTrans)&&child.gameObject.name.Contains(m_IgnoreTrans))
            {
                continue;
            }

            if (m_ConsiderDisabled || child.gameObject.activeSelf)
            {
                tras.Add(child);
            }
        }

        if (m_DynamicChildCount) m_ChildCount = tras.Count;
        if (m_ChildCount == 0) return;

        if (m_SortType != SortType.none) tras.Sort(new TransCompare(m_SortType));

        // A fixed m_ChildCount larger than the real count lays out slots for that count, for
        // example 5 slots with only the first 3 filled.
        Vector3[] positions = m_Map.GetChildrenPosition(Mathf.Max(m_ChildCount, tras.Count));
        for (int i = 0; i < tras.Count; i++)
        {
            tras[i].localPosition = positions[i] + m_Offset;
        }
    }
    public class TransCompare : IComparer<Transform>
    {
        int m = 1;
        public TransCompare(SortType t)
        {
            if (t == SortType.desc) m = -1;
            else m = 1;
        }
        public int Compare(Transform x, Transform y)
        {
            if (y == null) return -1;
            if (x == null) return 1;
            // Nulls sort last, and desc flips the sign. Names compare as text, so "Item10" comes
            // before "Item2".
            return x.gameObject.name.CompareTo(y.gameObject.name) * m;
        }
    }

    void Update()
    {
        Remap();
        enabled = false;
    }
}
