/*
 * Slides several layer transforms sideways for parallax, moving each by the shared scroll position
 * times its own factor. Drags on the window, or on colliders inside the layers, move a target
 * position that is clamped to the slide range. Update then moves the current position toward that
 * target, either by easing or at the speed set by SpringItemToScreen, and drags are ignored while
 * such a spring runs. The position is saved on disable and restored on enable unless the window is
 * the target window.
 */
using System;
using UnityEngine;

public class ScrollWindow : GeneralWindow
{
	[SerializeField]
	private float m_DefaultPosition = 0;
	[SerializeField]
	private LayerInfo[] m_Layers = null;
	/// <summary>
	/// Drag amount for this frame, applied and cleared by SlideLayerProcess; a later drag in the
	/// same frame overwrites an earlier one.
	/// </summary>
	private float m_DeltaPosition = 0;
	private float m_CurrentPosition = 0;
	private float m_TargetPosition = 0;
	private Vector2 winDims;

	[SerializeField]
	private float m_SlideDistance = 100.0f;
	[SerializeField]
	private float m_OffsetFactry = 1.0f;
	/// <summary>
	/// Units per second for a spring started by SpringItemToScreen; zero means easing and lets
	/// drags through.
	/// </summary>
	private float m_ExpectedSpd = 0;

	[System.Serializable]
	public class LayerInfo
	{
		public Transform m_Layer;
		public float m_Factor = 1.0f;
	}

	void OnChildDrag(GameObject go, Vector2 delta)
	{
		if (receiveChildDrag) {
			m_DeltaPosition = delta.x * m_OffsetFactry;
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (receiveChildDrag) {
			m_DeltaPosition = delta.x * m_OffsetFactry;
		}
	}

	void SlideLayerProcess()
	{
		if (m_DeltaPosition != 0) {
			m_TargetPosition += m_DeltaPosition;
			// The range ±m_SlideDistance shrinks on one side by the default, so distance 100 with
			// default 30 keeps the target within -70..100.
			m_TargetPosition = Mathf.Clamp(m_TargetPosition,
				-m_SlideDistance + Mathf.Max(0, m_DefaultPosition), m_SlideDistance + Mathf.Min(0, m_DefaultPosition));
			m_DeltaPosition = 0;
		}

		float dis = Mathf.Abs(m_TargetPosition - m_CurrentPosition);
		if (dis > 1.0f) {
			float position = 0;
			if (m_ExpectedSpd > 0) {
				// Each step covers at most 80% of the remaining gap, so the spring slows near the
				// target instead of overshooting.
				float dis2 = Mathf.Min(m_ExpectedSpd * Time.deltaTime, dis * 0.8f);
				if (m_TargetPosition > m_CurrentPosition) {
					position = Mathf.Clamp(m_CurrentPosition + dis2, m_CurrentPosition, m_TargetPosition);
				} else {
					position = Mathf.Clamp(m_CurrentPosition - dis2, m_TargetPosition, m_CurrentPosition);
				}
			} else {
				// Without a speed, each frame covers a fifth of the gap: from 0 toward 100, the
				// position goes to 20, then 36.
				position = Mathf.Lerp(m_CurrentPosition, m_TargetPosition, 0.2f);
			}

			m_CurrentPosition = position;

			// Change position for all layer
			SlidLayer();
		} else if (m_ExpectedSpd > 0) {
			m_ExpectedSpd = 0;
		}
	}

	void SlidLayer()
	{
		for (int i = 0; i < m_Layers.Length; ++i) {
			LayerInfo li = m_Layers[i];
			if (li == null || li.m_Layer == null) {
				continue;
			}

			Vector3 pos = li.m_Layer.transform.localPosition;
			pos.x = m_CurrentPosition * li.m_Factor;
			li.m_Layer.transform.localPosition = pos;
		}
	}

	protected override void Update()
	{
		SlideLayerProcess();
	}

	void OnDrawGizmos()
	{
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.color = Color.yellow;

		UIPanel panel = this.GetComponent<UIPanel>();
		if (panel) {
			winDims = new Vector2(panel.clipRange.z, panel.clipRange.w);
		} else {
			UICamera cam = UICamera.FindCameraForLayer(this.gameObject.layer);
			Camera view = cam == null ? null : cam.guiCamera;
			float pixelFactry = Formatter.FactorFromPixel(view, this.transform);
			winDims = new Vector2(view.pixelWidth, view.pixelHeight) * pixelFactry;
		}

		Vector2 size = winDims + new Vector2(m_SlideDistance * 2, 0);
		Gizmos.DrawWireCube(new Vector2(m_CurrentPosition, 0), size);
	}

	public void ReceiveChildrenDrag()
	{
		for (int i = 0; i < m_Layers.Length; ++i) {
			if (m_Layers[i] == null || m_Layers[i].m_Layer == null) {
				continue;
			}

			BoxCollider[] bs = m_Layers[i].m_Layer.GetComponentsInChildren<BoxCollider>(true);
			foreach (BoxCollider b in bs) {
				// The window's own collider is skipped, so its drag is handled only by OnDrag.
				if (b != this.collider) {
					UIEventListener l = UIEventListener.Get(b.gameObject);
					l.onDrag = OnChildDrag;
				}
			}
		}
	}

	protected override void Start()
	{
		base.Start();

		ReceiveChildrenDrag();

		UIPanel panel = this.GetComponent<UIPanel>();
		if (panel) {
			winDims = new Vector2(panel.clipRange.z, panel.clipRange.w);
		} else {
			UICamera cam = UICamera.FindCameraForLayer(this.gameObject.layer);
			Camera view = cam == null ? null : cam.guiCamera;
			float pixelFactry = Formatter.FactorFromPixel(view, this.transform);
			winDims = new Vector2(view.pixelWidth, view.pixelHeight) * pixelFactry;
		}
	}

	public void SpringItemToScreen(GameObject item, float factor, float spd)
	{
		if (item == null) {
			return;
		}

		LayerInfo li = null;
		int n = 0;
		for (; n < m_Layers.Length; ++n) {
			if (item.transform.IsChildOf(m_Layers[n].m_Layer)) {
				li = m_Layers[n];
				break;
			}
		}

		if (li == null) {
			return;
		}

		// factor chooses a point across the window width relative to a centred origin: 0 is the
		// left edge, 0.5 the centre and 1 the right edge.
		float target = winDims.x * factor - winDims.x * 0.5f;
		Vector3 pos = item.transform.position;
		pos = transform.worldToLocalMatrix.MultiplyPoint(pos);
		float delt = target - pos.x;

		m_ExpectedSpd = spd;
		m_DeltaPosition = 0;
		// The item's offset is divided by its layer's factor because that layer moves factor times
		// the scroll position; a zero factor uses the offset unchanged.
		m_TargetPosition = Mathf.Clamp(m_CurrentPosition + (li.m_Factor != 0 ? delt / li.m_Factor : delt), -m_SlideDistance, m_SlideDistance);
	}

	public bool receiveChildDrag
	{
		get { return m_ExpectedSpd <= 0; }
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		if (!WindowActor.Instance.IsTargetWindow(wndID)) {
			// Restores the position saved under wndID + ".position" and sets the target to it, so
			// no slide animation plays.
			m_CurrentPosition = UIStat.instance.GetValue<float>(wndID + ".position");
			m_TargetPosition = m_CurrentPosition;

			SlidLayer();
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		UIStat.instance.SetValue<float>(wndID + ".position", m_CurrentPosition);
	}
}
