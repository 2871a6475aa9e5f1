/*
 * Moves a set of layer transforms so that each one sits at a shared current position times its own
 * factor, which gives a parallax slide. Drags on this object, and on child colliders hooked in
 * Start, store an input that Update adds to a target position clamped to ±m_MoveOffset. The
 * current position then eases toward that target, and the layers are rewritten. The spring methods
 * instead set the target so that a given point lands at a fraction of the view. While a spring
 * runs at a fixed speed (m_Smoth > 0), drags are ignored. SpringOver fires once the gap falls to 1
 * unit or less.
 */
using UnityEngine;

/// <summary>
/// 滑动的背景视觉系统：把需要在滑动过程中有视差效果的部分划分成不同的“Layer”，移动时不同Layer移动不同的距离；
/// 同时，可以通过SpringItemToScreen/SpringPositionToScreen，来实现以某个位置为中心的相对运动。
/// 如：相机移动时让前景缓慢移动，以突出视野中的重点。
/// </summary>
public class LayeredViewport : MonoBehaviour 
{
	/// <summary>
	///  不同Layer随运动的距离比例
	/// </summary>
	[System.Serializable]
	public class LayerInfo
	{
		public Transform m_Layer;
		/// <summary>
		/// The layer's local position is m_CurPos times this factor, so 1 follows m_CurPos exactly
		/// and 0.5 moves the layer half as far.
		/// </summary>
		public float m_Factor = 1.0f;
	}
	
	
	#region variables
	
	/// <summary>
	/// 前后景层
	/// </summary>
	[UnityEngine.SerializeField]
	LayerInfo[] m_Layers;

	/// <summary>
	/// 要移动的距离
	/// </summary>
	[UnityEngine.SerializeField] Vector2 m_MoveOffset = new Vector2(100, 100);
	
	/// <summary>
	/// 滑动输入。参数使用前景移动量。
	/// 背景移动量使用前景移动量*背景因数。
	/// </summary>
	Vector2 m_Input;
	
	/// <summary>
	/// 当前位置
	/// </summary>
	Vector2 m_CurPos;
	
	/// <summary>
	/// 目标位置
	/// </summary>
	Vector2 m_TargetPos;

    /// <summary>
	/// The m_ v rect
	/// </summary>
	Vector2 m_vRect;
	
	/// <summary>
	/// The smoth.
	/// </summary>
	float m_Smoth;
	
	/// <summary>
	/// 输入放大比例值
	/// </summary>
	[UnityEngine.SerializeField] float m_fInputFactor = 1.0f;
	
	/// <summary>
	/// The is sliding auto.
	/// </summary>
	public bool m_bIsSlidingAuto = true;

	[System.Serializable]
	public delegate void SpringOverDelegate();
    SpringOverDelegate spring_over_delegate;
    public SpringOverDelegate SpringOver{ get { return spring_over_delegate; } set { spring_over_delegate = value; } }

	#endregion variables

    /// <summary>
    /// With half set, the limit is how far a larger image can slide each way before its edge shows
    /// in the view. For example, a 2000x1000 image in a 1000x600 view gives an offset of (500,200).
    /// </summary>
    public void ResetSlideSize(Vector2 screenSize, bool half)
    {
        if (half)
        {
            m_MoveOffset = (screenSize - V_Rect) * 0.5f;
        }
        else
        {
            m_MoveOffset = screenSize;
        }
    }
    
	/// <summary>
	/// Raises the panel drag event.
	/// </summary>
	/// <param name='_vInput'></param>
	void OnChildDrag( GameObject go, Vector2 _vInput )
	{
		// Drags are dropped while a spring runs or auto sliding is off. A later drag in the same
		// frame replaces the earlier one rather than adding to it.
		if (m_bIsIdle && m_bIsSlidingAuto)
		{
			m_Input = _vInput * m_fInputFactor;
		}
	}

    void OnDrag(Vector2 _vInput)
    {
        if (m_bIsIdle && m_bIsSlidingAuto)
        {
            m_Input = _vInput * m_fInputFactor;
        }
    }
	/// <summary>
	/// The slide layer process.
	/// </summary>
	void SlideLayerProcess()
	{
		// Input is consumed once per frame, so it moves the target only a single time.
		if (m_Input != Vector2.zero)
		{
			m_TargetPos += m_Input;

            // Each axis is kept within ±m_MoveOffset. With an offset of 100, a target x of 80 plus
            // an input of 50 gives 130, which clamps to 100.
            m_TargetPos = new Vector2(Mathf.Clamp(m_TargetPos.x, -m_MoveOffset.x, m_MoveOffset.x), Mathf.Clamp(m_TargetPos.y, -m_MoveOffset.y, m_MoveOffset.y));
			
			m_Input = Vector2.zero;
		}
		
		float distance = Vector2.Distance(m_TargetPos, m_CurPos);
		// A gap of 1 unit or less counts as arrived, and the layers are not rewritten.
		if (distance > 1f)
		{
            if (m_Smoth > 0)
            {
                // Fixed-speed mode moves m_Smoth units per second, but never more than 80% of the
                // remaining gap. At 1000 units/s and a 0.016 s frame, a 100-unit gap moves 16
                // units, while a 10-unit gap moves only 8.
                float deltaDis = Mathf.Min(m_Smoth * Time.deltaTime, distance * 0.8f);
                float checkDis = Vector2.Distance(m_CurPos, m_TargetPos);
                if( checkDis > deltaDis)
                {
                    m_CurPos = Vector2.Lerp(m_CurPos, m_TargetPos, deltaDis/checkDis);
                }
                else
                {
                    m_CurPos = m_TargetPos;
                }
               
            }
            else
            {  
                // Without a speed, each frame closes 20% of the gap, so 100 becomes 80, then 64.
                m_CurPos = Vector2.Lerp(m_CurPos, m_TargetPos, 0.2f); // 迟滞效果
            }
            
            SlidLayer();
            
            //是否已经进入目标（缓冲左右）
            distance = Vector2.Distance(m_TargetPos, m_CurPos);
            // This branch runs only while the gap is above 1, so SpringOver fires once per
            // approach, after drag-driven moves as well as springs.
            if (distance <= 1f && SpringOver != null) SpringOver();
		}
		else if (m_Smoth > 0)
		{
			// Arrival resets the speed to 0, which makes m_bIsIdle true and lets drags through
			// again.
			m_Smoth = 0;
		}
	}
	
	/// <summary>
	/// 根据Layer的位置进行滑动
	/// </summary>
	void SlidLayer()
	{
		for (int i = 0; i < m_Layers.Length; i++) 
		{
			LayerInfo info = m_Layers[i];
			if (info == null || info.m_Layer == null) continue;
			
			Vector3 pos = info.m_Layer.transform.localPosition;
			// Converting the Vector2 sets z to 0, so the layer's whole local position, z included,
			// is replaced; the value read above is not used.
			pos = m_CurPos * info.m_Factor;
			info.m_Layer.transform.localPosition = pos;
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		SlideLayerProcess();
	}

    public Vector2 V_Rect
    {
        get
        {
            // The same size lookup as UpdateSize, also cached in m_vRect. It uses the panel clip
            // range's z and w, then the camera pixel size scaled by Formatter.FactorFromPixel, and
            // finally the screen size.
            UIPanel panel = GetComponent<UIPanel>();
            if (panel)
            {
                m_vRect = new Vector2(panel.clipRange.z, panel.clipRange.w);
            }
            else
            {
                UICamera ncamera = UICamera.FindCameraForLayer(gameObject.layer);
                Camera camera = ncamera ? ncamera.cachedCamera : null;
                if (camera)
                {
                    float factor = Formatter.FactorFromPixel(camera, transform);
                    m_vRect = new Vector2(camera.pixelWidth, camera.pixelHeight) * factor;
                }
                else
                {
                    m_vRect = new Vector2(Screen.width, Screen.height);
                }
            }
            return m_vRect;
        }
    }

	/// <summary>
	/// Raises the draw gizmos event.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.color = Color.yellow;

        UpdateSize();
        // Draws the whole area the view may cover: the view plus the offset on both sides, for
        // example 1000x600 with offset (100,100) gives 1200x800.
        Vector2 size = m_vRect + m_MoveOffset * 2;
		Gizmos.DrawWireCube(m_CurPos, size);
	}
	
	/// <summary>
	/// 接收子对象的拖拽事件
	/// </summary>
	public void ReceiveChildrenDrag()
	{
        for (int i = 0; i < m_Layers.Length; i++)
        {
            if (m_Layers[i] == null || m_Layers[i].m_Layer == null) continue;

            // Includes inactive children, and assigns rather than adds to onDrag, so any earlier
            // drag handler on those objects is replaced.
            BoxCollider[] boxinChildrens = m_Layers[i].m_Layer.GetComponentsInChildren<BoxCollider>(true);
            foreach (var box in boxinChildrens)
            {
                // Skips this object's own collider, whose drags reach OnDrag directly.
                if (box != collider)
                {
                    UIEventListener listener = UIEventListener.Get(box.gameObject);
                    listener.onDrag = OnChildDrag;
                }
            }
        }
	}
    void UpdateSize()
    {
        UIPanel panel = GetComponent<UIPanel>();
        if (panel)
        {
            m_vRect = new Vector2(panel.clipRange.z, panel.clipRange.w);
        }
        else
        {
            UICamera ncamera = UICamera.FindCameraForLayer(gameObject.layer);
            Camera camera = ncamera ? ncamera.cachedCamera : null;
            if (camera)
            {
                float factor = Formatter.FactorFromPixel(camera, transform);
                m_vRect = new Vector2(camera.pixelWidth, camera.pixelHeight) * factor;
            }
            else
            {
                m_vRect = new Vector2(Screen.width, Screen.height);
            }
        }
    }
    
    /// <summary>
    /// The spring methods read the m_vRect cached here, so they need Start (or V_Rect) to have run
    /// first.
    /// </summary>
    void Start()
    {
        ReceiveChildrenDrag();
        UpdateSize();
    }
    
    // Without a rate the item springs at 1000, the rate TowerWindow gives SpringPositionToScreen.
    public void SpringItemToScreen(GameObject go, Vector2 screenPos)
    {
        SpringItemToScreen(go, screenPos, 1000f);
    }

    /// <summary>
	/// 将一个物体移动至屏幕位置
	/// </summary>
	/// <param name="go"></param>
	/// <param name="screenPos"></param>
    /// <param name="smoth">滑动平滑速率；小于等于0时直接设置位置，忽略动画效果</param>
    public void SpringItemToScreen(GameObject go, Vector2 screenPos, float smoth)
    {
        // screenPos is a fraction of the view: (0.5,0.5) is its centre, and in a 1000x600 view
        // (0.25,0.5) maps to local (-250,0).
        if (!go) return;
        // 找到go所在的layer
        LayerInfo info = null;
        int i;
        for (i = 0; i < m_Layers.Length; i++)
        {
            // IsChildOf is also true for the layer itself, and the first matching layer wins. An
            // item outside every layer leaves everything unchanged.
            if (go.transform.IsChildOf(m_Layers[i].m_Layer))
            {
                info = m_Layers[i];
                break;
            }
        }
        if (info == null) return;

        float x = m_vRect.x * screenPos.x - m_vRect.x * 0.5f;
        float y = m_vRect.y * screenPos.y - m_vRect.y * 0.5f;
        Vector3 pos = go.transform.position;
        // Brings the item into this viewport's local space, so dis_x and dis_y are how far it must
        // move to reach the screen point.
        pos = transform.worldToLocalMatrix.MultiplyPoint(pos);
        float dis_x = x - pos.x;
        float dis_y = y - pos.y;

        m_Smoth = smoth;
        // Setting the speed blocks drags, and clearing the input stops a pending drag from
        // shifting the new target. The target is (layer position + gap) / factor, because layer =
        // current × factor. For example, factor 0.5, layer x 40 and gap 60 give 200, which clamps
        // to an offset of 100.
        m_Input = Vector2.zero;
        // layer移动后的目标位置，但是不能超过移动距离范围
        m_TargetPos = new Vector2(Mathf.Clamp((info.m_Layer.transform.localPosition.x + dis_x) / info.m_Factor, -m_MoveOffset.x, m_MoveOffset.x),
                                     Mathf.Clamp((info.m_Layer.transform.localPosition.y + dis_y) / info.m_Factor, -m_MoveOffset.y, m_MoveOffset.y));
        // A non-positive speed jumps at once and updates the layers now instead of waiting for
        // Update.
        if (smoth <= 0)
        {
            m_Smoth = 0;
            m_CurPos = m_TargetPos;
            SlidLayer();
        }

        //是否已经进入目标（缓冲左右）
        if (Vector2.Distance(m_TargetPos, m_CurPos) <= 1f && SpringOver != null) SpringOver();
    }

    /// <summary>
    /// 图像中某个坐标位置移动到屏幕坐标位置
    /// </summary>
    /// <param name="node"></param>
    /// <param name="layer"></param>
    /// <param name="screenPos"></param>
    /// <param name="smoth"></param>
    public void SpringPositionToScreen(Vector3 node, int layer, Vector2 screenPos, float smoth)
    {
        // Unlike SpringItemToScreen, the layer is picked by index, and node is a world position
        // rather than an object.
        LayerInfo info = m_Layers[layer];
        if (info == null) return;
        float x = m_vRect.x * screenPos.x - m_vRect.x * 0.5f;
        float y = m_vRect.y * screenPos.y - m_vRect.y * 0.5f;

        Vector3 pos = node;
        pos = transform.worldToLocalMatrix.MultiplyPoint(pos);
        float dis_x = x - pos.x;
        float dis_y = y - pos.y;

        m_Smoth = smoth;
        m_Input = Vector2.zero;
        // layer移动后的目标位置，但是不能超过移动距离范围
        m_TargetPos = new Vector2( Mathf.Clamp((info.m_Layer.transform.localPosition.x + dis_x) / info.m_Factor, -m_MoveOffset.x, m_MoveOffset.x),
                                      Mathf.Clamp((info.m_Layer.transform.localPosition.y + dis_y) / info.m_Factor, -m_MoveOffset.y, m_MoveOffset.y));

        if (smoth <= 0)
        {
            m_Smoth = 0;
            m_CurPos = m_TargetPos;
            SlidLayer();
        }

        //是否已经进入目标（缓冲左右）
        if (Vector2.Distance(m_TargetPos, m_CurPos) <= 1f && SpringOver != null) SpringOver();
    }

    // Under the names callers use: the spring-over listener, whether it is at rest, whether the
    // layers are still moving, whether drags slide it.
    public SpringOverDelegate onSpringOver { get { return SpringOver; } set { SpringOver = value; } }
    public bool isSpringOver { get { return m_bIsIdle; } }
    /// <summary>
    /// This is true while the layers are still easing, whether a drag or a spring moved the target.
    /// </summary>
    public bool isDragging { get { return Vector2.Distance(m_TargetPos, m_CurPos) > 1f; } }
    public bool enableting { get { return m_bIsSlidingAuto; } set { m_bIsSlidingAuto = value; } }

    public bool m_bIsIdle
    {
        // Only a fixed-speed spring makes this false; drag easing leaves it true.
        get { return m_Smoth <= 0; }
    }
}
