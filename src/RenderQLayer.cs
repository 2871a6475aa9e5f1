/*
 * Two helpers for stacking UI. PanelDepthCompare orders panels by depth, and RenderQLayer collects
 * the materials under a transform and shifts their render queues as one block, keeping their
 * relative order.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelDepthCompare : IComparer<UIPanel>
{
    bool _asc;
    public PanelDepthCompare(bool asc)
    {
        SetAsc = asc;
    }

    public bool SetAsc
    {
        get { return _asc; }
        set { _asc = value; }
    }

    public int Compare(UIPanel x, UIPanel y)
    {
        // A missing or destroyed panel sorts after a present one: a missing x gives 1 and a
        // missing y gives -1.
        if (!y || !x)
        {
            return y ? 1 : -1;
        }
        int curDelta = x.depth - y.depth;
        // asc true negates the difference, which gives descending depth.
        return _asc ? -curDelta : curDelta;
    }
}

public class RenderQLayer
{
    private int _maxRenderQ;

    private int _minRenderQ;

    private List<Material> mMaterials = new List<Material>();

    public RenderQLayer(Transform parent)
    {
        bool isValueSet = false;
        Transform[] children = parent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < children.Length; i++)
        {
            // Reading renderer.material gives that renderer its own material instance, so the
            // queue changes below affect only these renderers; the Contains check drops repeats.
            Material curMtl = children[i].renderer ? children[i].renderer.material : null;
            if (!curMtl || mMaterials.Contains(curMtl))
                continue;
            mMaterials.Add(curMtl);
            if (isValueSet)
            {
                _minRenderQ = Mathf.Min(curMtl.renderQueue, _minRenderQ);
                _maxRenderQ = Mathf.Max(curMtl.renderQueue, _maxRenderQ);
            }
            else
            {
                _minRenderQ = curMtl.renderQueue;
                _maxRenderQ = curMtl.renderQueue;
                isValueSet = true;
            }
        }
    }

    public void SetBaseRenderQ(int newBase)
    {
        for (int i = mMaterials.Count - 1; i >= 0; i--)
        {
            Material curMtl = mMaterials[i];
            if (!curMtl)
                continue;
            // Example: queues 3000 and 3002 with newBase 3100 become 3100 and 3102.
            int curBase = curMtl.renderQueue - _minRenderQ;
            curMtl.renderQueue = newBase + curBase;
        }
        int curRange = _maxRenderQ - _minRenderQ;
        _minRenderQ = newBase;
        _maxRenderQ = newBase + curRange;

    }
}
