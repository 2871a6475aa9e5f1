/*
 * Snapshots every UIPanel under a transform, inactive ones included, sorted by depth. It remembers
 * their lowest and highest depth so the whole group can be moved to a new base depth with its gaps
 * kept. The bounds are read once here and afterwards changed only by SetPanelDepth.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelLayer
{
    List<UIPanel> _panels;
    int _maxDepth;
    int _minDepth;

    public PanelLayer(Transform parent)
    {
        bool isValueSet = false;
        _panels = new List<UIPanel>();
        List<UIPanel> components = new List<UIPanel>();
        components.AddRange(parent.GetComponentsInChildren<UIPanel>(true));

        foreach (UIPanel panel in components)
        {
            _panels.Add(panel);
            if (isValueSet)
            {
                _maxDepth = Mathf.Max(panel.depth, _maxDepth);
                _minDepth = Mathf.Min(panel.depth, _minDepth);
            }
            else
            {
                _maxDepth = panel.depth;
                _minDepth = panel.depth;
                isValueSet = true;
            }
        }
        // With asc false the comparer returns x.depth - y.depth, so index 0 holds the lowest
        // depth.
        _panels.Sort(new PanelDepthCompare(false));
    }

    public void SetPanelDepth(int newBase)
    {
        for (int i = _panels.Count - 1; i >= 0; i--)
        {
            UIPanel panel = _panels[i];
            if (!panel)
                continue;
            // Example: depths 5, 7, 9 with newBase 20 become 20, 22, 24, and the range stays 4;
            // destroyed panels are skipped but still stay in the list and in Count.
            int curBase = panel.depth - _minDepth;
            panel.depth = curBase + newBase;
        }
        int curRange = _maxDepth - _minDepth;
        _minDepth = newBase;
        _maxDepth = newBase + curRange;
    }

    public int Range
    {
        get { return _maxDepth - _minDepth; }
    }

    public int Layers { get { return Range; } }

    public int Count
    {
        get{ return _panels.Count; }
    }

    public UIPanel GetTopPanel(int idx)
    {
        // idx 0 returns the panel with the highest depth.
        return _panels[Count - idx - 1];
    }

    public UIPanel GetBottomPanel(int idx)
    {
        return _panels[idx];
    }

    public UIPanel AbovePanel(UIPanel up)
    {
        int curIdx = _panels.IndexOf(up);
        // Returns the next panel in sorted order, or null when up is last or not in the list.
        if (curIdx >= 0 && curIdx < _panels.Count - 1)
        {
            return _panels[curIdx + 1];
        }
        return null;
    }

    public int MinDepth
    {
        get { return _minDepth; }
    }

    public int MaxDepth
    {
        get { return _maxDepth; }
    }
}
