/*
 * Gives an NGUI widget's direct children a faked perspective. Each child's height relative to a
 * view point yields a scale factor; the child is scaled by it and its x is pulled toward the view
 * point's x by the same factor. The view point is placed from m_ViewUV, either inside the parent
 * panel's clip rect or inside the widget itself. Unprojected local positions and scales are cached
 * per child instance id, so every projection starts from the base values and not from already
 * projected ones. Callers change children through the Set methods and ask for a redraw with
 * UpdateChildrenNow; Update also reprojects after the transform moves.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// fake 3d
/// 
/// 使用：
/// Fake3D基于UIPanel使用的
/// </summary>
[RequireComponent(typeof(UIWidget))]
public class Fake3D : MonoBehaviour
{
    /// <summary>
    /// x：perspectice intensity
    /// y：distance of perspective center
    /// </summary>
    public Vector2 m_Perspective;

    /// <summary>
    /// Fraction of the panel clip rect, or of the widget when there is no panel, where the view
    /// point sits. Lerp is applied as given, so values outside 0 to 1 extrapolate.
    /// </summary>
    public Vector2 m_ViewUV;

    /// <summary>
    /// m_ViewUV rewritten as fractions of the widget's own corners.
    /// </summary>
    private Vector2 mViewUV;

    /// <summary>
    /// View point interpolated between widget corners 0 and 2 by mViewUV, and rebuilt on every
    /// RepositionViewUV.
    /// </summary>
    private Vector3 mViewPoint;

    UIPanel mSelfPanel;
    /// <summary>
    /// Marks that the parent lookup has run, even if it found nothing.
    /// </summary>
    bool mSetPanel = false;

    LayeredViewport mViewport;

    /// <summary>
    /// Scales the intensity. With intensity 10, a distance of 1000 gives 1 - 10 × 1000 × 0.0001 =
    /// 0, so such a child is not scaled at all.
    /// </summary>
    const float kScaleRate = 0.0001f;

    bool mUpdate = false;

    UIWidget mWidget;

    Vector3 mLastPosition;//重设childScale，当position变化时

    /// <summary>
    /// Unprojected base values keyed by GameObject instance id.
    /// </summary>
    Dictionary<int, Vector3> cacheTransLocalPositionDic = new Dictionary<int, Vector3>();
    Dictionary<int, Vector3> cacheTransLocalScaleDic = new Dictionary<int, Vector3>();
    public UIPanel mSelfUIPanel
    {
        get
        {
            // The lookup runs once, and mSetPanel stops it from repeating when no parent panel
            // exists. When FindInParents returns null, mViewport stays null as well.
            if (mSelfPanel == null && !mSetPanel)
            {
                mSelfPanel = NGUITools.FindInParents<UIPanel>(transform);
                mViewport = mSelfPanel != null ? mSelfPanel.GetComponent<LayeredViewport>() : null;
                mSetPanel = true;
            }

            return mSelfPanel;
        }
    }

    /// <summary>
    /// Runs the same one-time lookup as mSelfUIPanel, whichever of the two is read first.
    /// </summary>
    public LayeredViewport mSelfViewport
    {
        get
        {
            if (mSelfPanel == null && !mSetPanel)
            {
                mSelfPanel = NGUITools.FindInParents<UIPanel>(transform);
                mViewport = mSelfPanel != null ? mSelfPanel.GetComponent<LayeredViewport>() : null;
                mSetPanel = true;
            }

            return mViewport;
        }
    }

    // Under the names the tower window uses: the panel, the layered viewport, the widget of the
    // first layer and its bounds in local space.
    public UIPanel panel { get { return mSelfUIPanel; } }
    public LayeredViewport scroll { get { return mSelfViewport; } }
    public UIWidget layer1 { get { return mSelfUIWidget; } }
    /// <summary>
    /// Recomputed on every read from the current child widgets.
    /// </summary>
    public Bounds layer1Bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform); } }

    public UIWidget mSelfUIWidget
    {
        get
        {
            if (mWidget == null)
            {
                mWidget = GetComponent<UIWidget>();
            }

            return mWidget;
        }
    }
        
    /// <summary>
    /// While intensity is nonzero, it returns the cached base position once one exists. The first
    /// call caches the live position, so it must happen before the child is projected. At zero
    /// intensity the cache is overwritten with the live value on every call.
    /// </summary>
    public Vector3 TransLocalPosition(Transform target)
    {
        int id = target.gameObject.GetInstanceID();
        if (cacheTransLocalPositionDic.ContainsKey(id) && m_Perspective.x != 0)
        {
            return cacheTransLocalPositionDic[id];
        }
        var position = target.localPosition;
        cacheTransLocalPositionDic[id] = position;
        return position;
    }

    /// <summary>
    /// Same caching rule as TransLocalPosition, applied to local scale.
    /// </summary>
    public Vector3 TransLocalScale(Transform target)
    {
        int id = target.gameObject.GetInstanceID();
        if (cacheTransLocalScaleDic.ContainsKey(id) && m_Perspective.x != 0)
        {
            return cacheTransLocalScaleDic[id];
        }
        var scale = target.localScale;
        cacheTransLocalScaleDic[id] = scale;
        return scale;
    }

    /// <summary>
    /// 大多数时候，你需要获取的是child在所在UIPanel中的世界坐标
    /// </summary>
    public Vector3 TransWorldPositionInScene(Vector3 pos)
    {
        // Applies the children's horizontal pull to an arbitrary local point and returns it in
        // world space; y is unchanged. Without a positive scale, x is left alone.
        var viewPoint = mViewPoint;
        var old = pos;
        var scale = ProjectionScale(old);
        if (scale > 0)
        {
            var delta = old.x - viewPoint.x;
            delta *= scale;
            old.x = viewPoint.x + delta;
        }

        return transform.localToWorldMatrix.MultiplyPoint(old);
    }

    /// <summary>
    /// Adds d² × p × k to d. For d = 100 and p = 10, this gives 100 + 10 = 110. For d = -100 it
    /// gives -90, since d² is always positive.
    /// </summary>
    float FixDistanceToViewPoint(float distance, float p)
    {
        if (distance == 0)
        {
            return distance;
        }

        float f = distance * distance * p * kScaleRate;
        return distance + f;
    }

    /// <summary>
    /// For intensity 10 and distance 500, the scale is 1 - 0.5 = 0.5. Points below the view point
    /// get negative distances and scale above 1; large distances clamp to 0.
    /// </summary>
    float FigurScale(float distance)
    {
        return Mathf.Max(0, 1 - m_Perspective.x * distance * kScaleRate);
    }

    /// <summary>
    /// Height above the view point where the scale reaches 0. Only the gizmo drawing reads it.
    /// </summary>
    float ViewPointDistance
    {
        get
        {
            if (m_Perspective.x == 0 || m_Perspective.y < 0)
            {

                var corners = mSelfUIWidget.worldCorners;
                // Fallback when there is no intensity or the correction is negative: the top
                // corner's height above the view point.
                return corners[2].y - mViewPoint.y;
            }
            else
            {
                // Uncorrected zero point 1/(x·k): 1000 for x = 10.
                float d = (1.0f / (m_Perspective.x * kScaleRate));
                if (m_Perspective.y > 0)
                {
                    float p = m_Perspective.y * kScaleRate;
                    // Solves d + p·d² = D for the corrected distance. With x = 10 and y = 10, p =
                    // 0.001 and D = 1000, so d = (√5 - 1)/0.002 ≈ 618, and 618 + 0.001 × 618² ≈
                    // 1000.
                    d = (-1 + Mathf.Sqrt(1 + 4 * p * d)) / (2 * p);
                }

                return d;
            }
        }
    }

    private float ProjectionScale(Vector3 localPoint)
    {
        float distance = localPoint.y - mViewPoint.y;
        // Only a positive m_Perspective.y applies the quadratic correction.
        if (m_Perspective.y > 0)
        {
            distance = FixDistanceToViewPoint(distance, m_Perspective.y);
        }

        return FigurScale(distance);
    }

    private void RepositionViewUV()
    {
        var corners = mSelfUIWidget.worldCorners;
        var pan = mSelfUIPanel;
        if (pan)
        {
            var a = pan.worldPosition;
            var b = pan.clipRange;

            // c is the clip rect's lower-left corner (panel position plus clip center minus half
            // the size), and d is its upper-right corner.
            var c = new Vector2(a.x + b.x - b.z * 0.5f, a.y + b.y - b.w * 0.5f);
            var d = c + new Vector2(b.z, b.w);
            var e = new Vector2(Mathf.Lerp(c.x, d.x, m_ViewUV.x), Mathf.Lerp(c.y, d.y, m_ViewUV.y));
            e = MainToolkit.ChangeLocalPositionSpace(e, pan.transform, transform);

            // A widget with zero width or height makes these divisions give infinity or NaN.
            mViewUV.x = (e.x - corners[0].x) / (corners[2].x - corners[0].x);
            mViewUV.y = (e.y - corners[0].y) / (corners[2].y - corners[0].y);
        }
        else
        {
            // With no panel, m_ViewUV is used directly as the widget fraction.
            mViewUV = m_ViewUV;
        }

        mViewPoint = new Vector3(Mathf.Lerp(corners[0].x, corners[2].x, mViewUV.x), Mathf.Lerp(corners[0].y, corners[2].y, mViewUV.y));
    }

    public void SetTransLocalPosition(Transform target, Vector3 position)
    {
        // Children that are not direct children, or any child at zero intensity, are written as
        // given and not cached.
        if (target.parent != transform || m_Perspective.x == 0)
        {
            target.localPosition = position;
            return;
        }
        int id = target.gameObject.GetInstanceID();

        // The new base position is cached before projecting. If the scale is not positive, the
        // transform is left untouched but the cache still holds the new value.
        cacheTransLocalPositionDic[id] = position;
        var viewPoint = mViewPoint;
        var old = position;
        var scale = ProjectionScale(old);
        if (scale > 0)
        {
            // Scales from the cached base scale, so repeated calls do not compound.
            target.localScale = TransLocalScale(target) * scale;

            var delta = old.x - viewPoint.x;
            delta *= scale;
            old.x = viewPoint.x + delta;
            target.localPosition = old;
        }
    }

    public void SetTransLocalScale(Transform target, Vector3 scale)
    {
        if (target.parent != transform || m_Perspective.x == 0)
        {
            target.localScale = scale;
            return;
        }
        int id = target.gameObject.GetInstanceID();
        // Caches the new base scale, then multiplies it by the factor at the cached base position;
        // a factor of 0 is applied here too.
        cacheTransLocalScaleDic[id] = scale;

        var pos = TransLocalPosition(target);
        float s = ProjectionScale(pos);
        target.localScale = s * scale;
    }

    void UpdateChildrenScale()
    {
        // Recomputes the view point first, since every child's factor depends on it.
        RepositionViewUV();

        var viewPoint = mViewPoint;
        for (int i = transform.childCount - 1; i >= 0; --i)
        {
            var child = transform.GetChild(i);
            var p = TransLocalPosition(child);
            var scale = ProjectionScale(p);
            // Children whose factor is 0 keep their previous transform.
            if (scale > 0)
            {
                child.localScale = TransLocalScale(child) * scale;
                var old = p;
                var delta = old.x - viewPoint.x;
                delta *= scale;
                old.x = viewPoint.x + delta;
                child.localPosition = old;
            }
        }
    }
    /// <summary>
    /// 刷新行为需要调用这个接口
    /// </summary>
    public void UpdateChildrenNow()
    {
        // Only sets a flag. Several calls coalesce into one projection in the next Update, which
        // runs only while the component is enabled.
        mUpdate = true;
    }

    void Start()
    {
        // With zero intensity there is nothing to project, so the component disables itself.
        // Otherwise the first Update projects the children.
        mUpdate = (m_Perspective.x != 0);

        if (!mUpdate)
        {
            enabled = false;
        }
    }

    void Update()
    {
        var pos = transform.position;
        // mLastPosition starts at the zero vector, so a transform away from the origin triggers a
        // projection on the first frame. A move flags an update whenever either perspective
        // component is nonzero.
        if (pos != mLastPosition && m_Perspective != Vector2.zero)
        {
            mUpdate = true;
        }

        mLastPosition = pos;

        if (mUpdate)
        {
            // Projection itself still needs a nonzero intensity.
            if (m_Perspective.x != 0)
            {
                UpdateChildrenScale();
            }

            mUpdate = false;
        }
    }

    /// <summary>
    /// gizmos debug
    /// </summary>
    void OnDrawGizmosSelected()
    {
        // Rebuilds the view point so the gizmo reflects inspector edits.
        RepositionViewUV();

        var corners = mSelfUIWidget.worldCorners;
        var viewPoint = mViewPoint;

        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.white;
        // Fifteen rows at 14 equal steps from the widget's top to its bottom.
        float space = (corners[2].y - corners[0].y) / 14;
        // Both outline edges start at the apex, ViewPointDistance above the view point.
        Vector3 prev = new Vector3(viewPoint.x, viewPoint.y + ViewPointDistance);
        Vector3 prev1 = prev;
        Vector3 prev2 = prev;
        for (int i = 0; i < 15; ++i)
        {
            float lY = corners[2].y - i * space;
            float distance = lY - viewPoint.y;
            distance = FixDistanceToViewPoint(distance, m_Perspective.y);
            float scale = FigurScale(distance);
            float f = mSelfUIWidget.width * scale;
            // Each row is the widget width times that height's scale, placed so the view point
            // sits at fraction mViewUV.x of the row.
            Vector3 p = new Vector3(viewPoint.x - f * mViewUV.x, lY);
            Vector3 p2 = p;
            p2.x += f;

            Gizmos.DrawLine(prev1, p);
            Gizmos.DrawLine(prev2, p2);
            if (i == 14)
            {
                Gizmos.DrawLine(p, p2);
            }
            prev1 = p;
            prev2 = p2;
        }

        // The red cross marks the view point across the widget's full width and height.
        Gizmos.color = Color.red;
        Gizmos.DrawLine(new Vector3(corners[0].x, viewPoint.y, viewPoint.z), new Vector3(corners[2].x, viewPoint.y, viewPoint.z));
        Gizmos.DrawLine(new Vector3(viewPoint.x, corners[0].y, viewPoint.z), new Vector3(viewPoint.x, corners[2].y, viewPoint.z));
    }

    void OnChildDestroy(Component cmp)
    {
        var id = cmp.gameObject.GetInstanceID();
        // Only the position cache entry is removed; the scale cache keeps its entry.
        cacheTransLocalPositionDic.Remove(id);
    }

    /// <summary>
    /// Widget rect in local space, placed by its pivot: width 200 with pivot 0.5 spans -100 to 100.
    /// With a panel, it is intersected with the clip rect mapped into this transform's space, and
    /// the size goes negative when the two rects do not overlap.
    /// </summary>
    public Bounds visualBounds
    {
        get
        {
            Vector2 pivotOffset = mSelfUIWidget.pivotOffset;

            UIPanel pan = mSelfUIPanel;
            if (!pan)
            {
                Vector3 c = new Vector3((0.5f - pivotOffset.x) * mSelfUIWidget.width, (0.5f - pivotOffset.y) * mSelfUIWidget.height);
                Vector3 s = new Vector3(mSelfUIWidget.width, mSelfUIWidget.height);
                return new Bounds(c, s);
            }

            Vector4 clipAry = pan.clipRange;

            Vector3 panelClipMin = new Vector3(clipAry.x - clipAry.z * 0.5f, clipAry.y - clipAry.w * 0.5f);
            Vector3 panelClipMax = panelClipMin + new Vector3(clipAry.z, clipAry.w);

            panelClipMin = MainToolkit.ChangeLocalPositionSpace(panelClipMin, pan.transform, transform);
            panelClipMax = MainToolkit.ChangeLocalPositionSpace(panelClipMax, pan.transform, transform);

            Vector3 widgetMin = new Vector3(-pivotOffset.x * mSelfUIWidget.width, -pivotOffset.y * mSelfUIWidget.height);
            Vector3 widgetMax = widgetMin + new Vector3(mSelfUIWidget.width, mSelfUIWidget.height);

            widgetMin.x = Mathf.Max(widgetMin.x, panelClipMin.x);
            widgetMin.y = Mathf.Max(widgetMin.y, panelClipMin.y);
            widgetMax.x = Mathf.Min(widgetMax.x, panelClipMax.x);
            widgetMax.y = Mathf.Min(widgetMax.y, panelClipMax.y);

            return new Bounds(0.5f * (widgetMin + widgetMax), widgetMax - widgetMin);
        }
    }
}
