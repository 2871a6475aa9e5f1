// Stands in for NGUI's UIDragObject, UIAnchor and UIFollowTarget: drags move the target by the drag delta
// (scaled per axis); anchors and followers keep their settings (there is no screen to place them on).
using UnityEngine;

public partial class UIDragObject : MonoBehaviour
{
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	protected Transform mTarget;
	public Vector3 scale = new Vector3(1f, 1f, 0f);
	public float scrollWheelFactor = 0f;
	public bool restrictWithinPanel = false;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public float momentumAmount = 35f;

	public Transform target { get { return mTarget; } set { mTarget = value; } }

	void OnDrag(Vector2 delta)
	{
		if (!enabled || mTarget == null) return;
		mTarget.localPosition += Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale);
	}

	public void CancelMovement() { }
	public void CancelSpring() { SpringPosition sp = mTarget != null ? mTarget.GetComponent<SpringPosition>() : null; if (sp != null) sp.enabled = false; }
}

public partial class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Camera uiCamera { get; set; }
	public GameObject container { get; set; }
	public Side side = Side.Center;
	public bool runOnlyOnce = true;
	public Vector2 relativeOffset = Vector2.zero;
	public Vector2 pixelOffset = Vector2.zero;

	/// <summary>Places the object; with no screen there is nothing to follow, so runOnlyOnce turns it off.</summary>
	public void Update()
	{
		if (runOnlyOnce && Application.isPlaying) enabled = false;
	}
}

public partial class UIFollowTarget : MonoBehaviour
{
	public Transform target { get; set; }
	public Camera gameCamera { get; set; }
	public Camera uiCamera { get; set; }
	public bool disableIfInvisible = true;
}
