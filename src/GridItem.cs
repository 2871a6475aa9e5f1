/*
 * Component for one item in a grid: it records how many cells the item spans, the cell it was laid
 * out in, a payload, and a target local position that Update approaches each frame while mDoUpdate
 * is set. Clicks go either to a ButtonAgent on the same object or to onClickAction, which NGUI's
 * OnClick message invokes. Many properties are alternate names for the same few fields, so writing
 * any one of them changes the others.
 */
using UnityEngine;


public class GridItem : AutoBindMono
{
    public UIEventListener.VoidDelegate onClickAction;
    public int width = 1;
    public int height = 1;

    /// <summary>
    /// Whenever the target is set, its z is copied from the transform's current position, so only x
    /// and y move.
    /// </summary>
    private Vector3 mTargetPos = Vector3.zero;
    private uint id = 0;
    private int mIndex;
    private int mHash;
    private System.Object mData;

    public bool mDoUpdate = true;

    public uint UID
    {
        get { return id; }
        set { id = value; }
    }

    /// <summary>
    /// HashCode stores mIndex and HashCode2 stores mHash; neither is computed here, both hold
    /// whatever callers assign.
    /// </summary>
    public int HashCode
    {
        get { return mIndex; }
        set { mIndex = value; }
    }

    public int HashCode2
    {
        get { return mHash; }
        set { mHash = value; }
    }

    public System.Object Data2
    {
        get { return mData; }
        set { mData = value; }
    }

    /// <summary>
    /// With a ButtonAgent present the handler goes to it and onClickAction is cleared, so OnClick
    /// does not fire a second handler; otherwise OnClick calls it.
    /// </summary>
    new public UIEventListener.VoidDelegate onClick
    {
        set
        {
            ButtonAgent bAgnt = GetComponent<ButtonAgent>();
            if (bAgnt)
            {
                onClickAction = null;
                bAgnt.onClick = value;
            }
            else
            {
                this.onClickAction = value;
            }
        }
    }

    public bool IsUninitialize
    {
        get
        {
            // True while the local position differs from the target under Unity's Vector3
            // equality, which treats very close vectors as equal.
            return mTargetPos != this.transform.localPosition;
        }
    }

    public Vector2 targetPos
    {
        set
        {
            mTargetPos = new Vector3(value.x, value.y, this.transform.localPosition.z);
        }
        get
        {
            return new Vector2(mTargetPos.x, mTargetPos.y);
        }
    }

    // The layout under the names the grids use: the cells the item spans, the cell it sits in,
    // its target position and its click handler.
    public int itemCol { get { return width; } set { width = value; } }
    public int itemRow { get { return height; } set { height = value; } }
    public int colspan { get { return width; } set { width = value; } }
    public int rowspan { get { return height; } set { height = value; } }
    public Vector2 targetPosition { get { return targetPos; } set { targetPos = value; } }
    public Vector2 position { get { return targetPos; } set { targetPos = value; } }
    public UIEventListener.VoidDelegate PressClick { set { onClick = value; } }

    /// <summary>
    /// The column and row of the cell that the grid laid the item out in.
    /// </summary>
    [System.NonSerialized]
    public int col;
    [System.NonSerialized]
    public int row;
    public int colIndex { get { return col; } set { col = value; } }
    public int rowIndex { get { return row; } set { row = value; } }
    // Sort key that a window sets on its items for its comparer (SocBattleWindow: total hurt).
    public int Key;

    public virtual void SetPosition(Vector2 pos, bool isForced)
    {
        // Without isForced only the target changes and Update moves the item there; with it the
        // item jumps at once, so IsUninitialize turns false.
        mTargetPos = new Vector3(pos.x, pos.y, this.transform.localPosition.z);
        if (isForced)
        {
            this.transform.localPosition = mTargetPos;
        }
    }

    protected virtual void Update()
    {
        if (this.IsUninitialize && mDoUpdate)
        {
            // The transform goes to MainToolkit.CloseTo each frame until it reaches the target or
            // mDoUpdate is cleared.
            MainToolkit.CloseTo(base.transform, mTargetPos, 0.3f, 0.01f);
        }
    }

    protected void OnClick()
    {
        if (onClickAction != null)
        {
            onClickAction(this.gameObject);
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        GizmosUtil.MarkInScene(this.transform.position, 10, 0.0f);
    }

    [ContextMenu("Fit Children")]
    public void FitChildren()
    {
        // The offset is minus the centre of the widget bounds with z zeroed, so bounds centred at
        // (10, -4, 2) shift every child by (-10, 4, 0), and a BoxCollider's centre moves by the
        // same amount to stay aligned.
        var bounds = NGUIMath.CalculateRelativeWidgetBounds(transform);
        Vector3 offset = -bounds.center;
        offset.z = 0;
        int child;
        for (child = 0; child < transform.childCount; child++)
        {
            transform.GetChild(child).localPosition += offset;
        }
        BoxCollider box = collider as BoxCollider;
        if (box)
        {
            box.center += offset;
        }
    }

    [ContextMenu("Check Size")]
    public void CheckSize()
    {
        var bounds = NGUIMath.CalculateRelativeWidgetBounds(transform.parent, transform);
    }
}
