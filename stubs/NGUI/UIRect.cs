// Stands in for NGUI's UIRect: the base of widgets and panels (cached transform, alpha, lifecycle hooks).
using UnityEngine;

public abstract partial class UIRect : MonoBehaviour
{
	protected float mAlpha = 1f;
	Transform mTrans;
	GameObject mGo;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
	public GameObject cachedGameObject { get { if (mGo == null) mGo = gameObject; return mGo; } }

	/// <summary>Own alpha of this rect (0..1).</summary>
	public virtual float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	/// <summary>Alpha multiplied by the alpha of the rects above it.</summary>
	public virtual float finalAlpha
	{
		get
		{
			UIRect p = parent;
			return p != null ? p.finalAlpha * alpha : alpha;
		}
	}

	public UIRect parent
	{
		get
		{
			Transform t = transform.parent;
			return t != null ? t.GetComponentInParent<UIRect>() : null;
		}
	}

	public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(gameObject); } }

	public Vector3 localPosition { get { return transform.localPosition; } set { transform.localPosition = value; } }
	public Quaternion localRotation { get { return transform.localRotation; } set { transform.localRotation = value; } }
	public Vector3 localScale { get { return transform.localScale; } set { transform.localScale = value; } }

	public virtual Vector3[] worldCorners { get { return localCorners; } }
	public virtual Vector3[] localCorners { get { Vector3 p = transform.localPosition; return new Vector3[] { p, p, p, p }; } }

	protected virtual void Awake() { }
	protected virtual void OnEnable() { }
	protected virtual void OnDisable() { }
	protected virtual void Start() { }
	/// <summary>
	/// Update does nothing in this stub. NGUI's UIRect updates its anchors here.
	/// </summary>
	public virtual void Update() { }
	protected virtual void OnDestroy() { }
}
