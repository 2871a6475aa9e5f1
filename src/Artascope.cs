/*
 * Lays out a ring of ArtascopeSurface children around the local X axis and turns it in one of
 * three ways: a scripted ArtascopeRoate, decaying drag input, or snapping to the nearest surface.
 * Each Update reads the ring's angle from its orientation and advances at most one of those
 * motions. It then marks surfaces whose slot lies within 90 degrees of that angle as front, hides
 * or re-depths the rest according to m_CullType, and reports changes through eventFront.
 * ResetSurface or ResetSurfaceFront must run after m_Surface changes, because they size the
 * per-surface angle and the front-flag array that Update and the atlas and sprite helpers read.
 */
using UnityEngine;
using System.Collections.Generic;

public class Artascope : MonoBehaviour {
	/// <summary>
	/// Every surface's button click is routed here, and the handler calls whatever delegate
	/// onSurfaceClickEvent holds at click time.
	/// </summary>
	private void Surface_Click(GameObject go)
    {
        if (onSurfaceClickEvent!= null)
        {
            onSurfaceClickEvent(go);
        }
    }


    public SurfaceFrontCallback eventFront
    {
        get
        {
            return _eventFront;
        }
        set
        {
            _eventFront = value;
        }
    }
    public SurfaceFrontCallback surfaceCallback { get { return eventFront; } set { eventFront = value; } }

    public ArtascopeSurface[] m_Surface;
	
	/// <summary>
	/// Holds one flag per surface, true when that surface's slot is within 90 degrees of
	/// _currentAngle. The Find methods set it to null, and ResetSurface and ResetSurfaceFront
	/// rebuild it.
	/// </summary>
	private bool[] _listenDepth;	// 监听旋转的UI结点深度是否发生了变化

	public enum CullType
	{ 
		none,       // 不作任何处理
		resetDepth, // 按加减常量设置需要的深度
		resetActive,// 按激活和关闭控制物体Active
	}

    public delegate void SurfaceFrontCallback(Artascope artascope, ArtascopeSurface surface, bool front);

    /// <summary>
    /// Ring radius in local units, used by the layout in ResetSurface(obj, index).
    /// </summary>
    public float m_Radias = 10;
    /// <summary>
    /// With resetDepth culling, front surfaces get m_BaseDepth + m_DeltaDepth and back ones
    /// m_BaseDepth - m_DeltaDepth, which is 11 and 9 with the defaults.
    /// </summary>
    public int m_BaseDepth = 10;
    public int m_DeltaDepth = 1;

    public CullType m_CullType;             // 剔除方式
    public bool m_Magnet;                   // 是否吸附到最近的表面
    public float m_RunningAlpha = 1f;       // 转动中的速度系数(滚动特效随进度降低)
    public float speedFactor { get { return m_RunningAlpha; } set { m_RunningAlpha = value; } }
    public float Speed { get { return m_RunningAlpha; } set { m_RunningAlpha = value; } }

    /// <summary>
    /// Set by ResetSurface or ResetSurfaceFront to 360 divided by the surface count, e.g. 90 for
    /// four surfaces. It stays zero until then, and currentIndex treats zero as index 0.
    /// </summary>
    private float m_UVPerSurface;           // 每个表面对应的角度
    private UIEventListener.VoidDelegate m_SurfaceClickDelegate;


	public UIEventListener.VoidDelegate onSurfaceClickEvent {
		get { return m_SurfaceClickDelegate; }
		// Wires each non-null surface present at this moment to Surface_Click; surfaces found
		// later are wired only when the delegate is set again. Assigning null leaves the wiring in
		// place, and Surface_Click then does nothing.
		set {
			m_SurfaceClickDelegate = value;
			if (value != null && m_Surface != null) {
				for (int i=0; i<m_Surface.Length; i++) {
					if (m_Surface[i]) {
						ButtonAgent.GetButtonAgent(m_Surface[i].gameObject).onClick = new UIEventListener.VoidDelegate(Surface_Click);
                    }
				}
			}
		}
	}
	public UIEventListener.VoidDelegate EventOnSurfaceClick { get { return onSurfaceClickEvent; } set { onSurfaceClickEvent = value; } }

	
	[ContextMenu("Find Surface")]
	private void FindSurface() {
		// Collects only direct children that already carry an ArtascopeSurface, in child order,
		// and that order becomes each surface's slot index.
		List<ArtascopeSurface> surfaceList = new List<ArtascopeSurface>();
		for (int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild(i);
			ArtascopeSurface as1 = child.GetComponent<ArtascopeSurface>();
			if (as1 != null) {
				as1.FindWidgets();
				surfaceList.Add(as1);
            }
        }
		m_Surface = surfaceList.ToArray();
		// Clearing the front flags means ResetSurface or ResetSurfaceFront must run before Update,
		// IsFrontSurface or the cover=false helpers use them.
		_listenDepth = null;
	}

	[ContextMenu("Add and Find Surface")]
	private void FindSurfaceAutoFit() {
		// Unlike FindSurface, every direct child becomes a surface, and the component is added
		// where missing.
		List<ArtascopeSurface> surfaceList = new List<ArtascopeSurface>();
		for (int i=0; i<transform.childCount; i++) {
			Transform child = transform.GetChild(i);
			ArtascopeSurface as1 = child.GetComponent<ArtascopeSurface>();
			if (as1 == null) {
				as1 = child.gameObject.AddComponent<ArtascopeSurface>();
			}
			as1.FindWidgets();
			surfaceList.Add(as1);
		}
		m_Surface = surfaceList.ToArray();
		_listenDepth = null;
	}

	[ContextMenu("Reset Surface")]
	public void ResetSurface() {
		if (m_Surface == null || m_Surface.Length == 0)
			return;

        m_UVPerSurface = 360f / m_Surface.Length;
        _listenDepth = new bool[m_Surface.Length];

        // 整体设置物体的坐标Active
        for (int i = 0; i < m_Surface.Length; i++)
        {
            ResetSurface(m_Surface[i], i);
            float delta = Mathf.DeltaAngle(i * m_UVPerSurface, _currentAngle);
            // Example with four surfaces and _currentAngle 30: slots 0 and 1 are 30 and 60 degrees
            // away and count as front, while slots 2 and 3 are 150 and 120 away and do not.
            _listenDepth[i] = Mathf.Abs(delta) < 90f;
            if (m_Surface[i])
            {
                SwitchSurfaceFront(m_Surface[i], _listenDepth[i]);
                //将多余的自动隐藏... 
                if (m_CullType == CullType.resetActive)
                {
                    m_Surface[i].gameObject.SetActive(_listenDepth[i]);
                }
                else if (m_CullType == CullType.resetDepth)      // 设置物体的深度
                {

                    // Depth mode keeps every surface active, so it undoes any hiding left by
                    // resetActive mode.
                    m_Surface[i].baseDepth = _listenDepth[i] ? m_BaseDepth + m_DeltaDepth : m_BaseDepth - m_DeltaDepth;
                    if (!m_Surface[i].gameObject.activeSelf)
                        m_Surface[i].gameObject.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Runs the same front and cull pass as ResetSurface without moving any surface. It uses the
    /// stored _currentAngle rather than re-reading the transform, so before the first Update it
    /// works from 0.
    /// </summary>
    public void ResetSurfaceFront()
    {
		if (m_Surface == null || m_Surface.Length == 0)
			return;
		
		m_UVPerSurface = 360f / m_Surface.Length;
		_listenDepth = new bool[m_Surface.Length];
        for(int i= 0; i < m_Surface.Length; i++)
        {
            float delta = Mathf.DeltaAngle(i * m_UVPerSurface, _currentAngle);
            _listenDepth[i] = Mathf.Abs(delta) < 90f;
            if (m_Surface[i])
            {
                SwitchSurfaceFront(m_Surface[i], _listenDepth[i]);
                //将多余的自动隐藏... 
                if (m_CullType == CullType.resetActive)
                {
                    m_Surface[i].gameObject.SetActive(_listenDepth[i]);
                }
                else if (m_CullType == CullType.resetDepth)      // 设置物体的深度
                {

                    m_Surface[i].baseDepth = _listenDepth[i] ? m_BaseDepth + m_DeltaDepth : m_BaseDepth - m_DeltaDepth;
                    if (!m_Surface[i].gameObject.activeSelf)
                        m_Surface[i].gameObject.SetActive(true);
                }
            }
        }
    }
	
	/// <summary>
	/// Places a slot at -index * m_UVPerSurface degrees about X and tilts it by the same angle. The
	/// +180 puts slot 0 at (0, 0, -radius), and with four surfaces slot 1 lands at (0, -radius, 0).
	/// </summary>
	private void ResetSurface(ArtascopeSurface obj, int index) {
        float angle = -index * m_UVPerSurface;
        float radin = (Mathf.PI / 180) * (angle + 180);

        obj.transform.localRotation = Quaternion.Euler(angle, 0, 0);

        Vector3 pos = Vector3.zero;
        pos.y = -m_Radias * Mathf.Sin(radin);
        pos.z = m_Radias * Mathf.Cos(radin);
        obj.transform.localPosition = pos;
    }

	public float currentAngle
	{
		get { return _currentAngle; }
	}

    public int currentIndex
    {
        get
        {
			// Rounds _currentAngle to the nearest slot, with ties going to the lower slot, and the
			// modulo wraps 360 back to 0. For example, with four surfaces and angle 350, lowIndex
			// 3 gives offsets -80 and 10, so the result is 4 % 4 = 0.
			if(m_UVPerSurface <= 0){
				return 0;
			}
			var lowIndex = Mathf.Floor (_currentAngle / m_UVPerSurface);
			var leftoverHigh = Mathf.DeltaAngle(_currentAngle, lowIndex * m_UVPerSurface);
			var leftoverLow = Mathf.DeltaAngle(_currentAngle, (lowIndex + 1) * m_UVPerSurface);

			if(Mathf.Abs(leftoverHigh) <= Mathf.Abs(leftoverLow)){
				return ((int)lowIndex) % m_Surface.Length;
			}
			return ((int)lowIndex + 1) % m_Surface.Length;
        }
    }
    public int frontIndex { get { return currentIndex; } }
    public int m_uiSelIdx { get { return currentIndex; } }

    /// <summary>
    /// Subtracting the converted origin leaves the ring's forward direction in parent space. The z
    /// flip and the y test then map the unsigned 0 to 180 angle from -forward onto 0 to 360.
    /// </summary>
    private float GetFrontAngle()
    {
        var a = MainToolkit.Position2Local(transform.forward, transform.parent);
        a -= MainToolkit.Position2Local(Vector3.zero, transform.parent);
        a.z = -a.z;
        float ang = Vector3.Angle(a, -Vector3.forward);
        if (a.y > 0 || (a.y == 0 && a.z > 0))
            ang = 360 - ang;
        return ang;
    }

    private ArtascopeRoate _roate;
    public ArtascopeRoate roate { get { return _roate; } }
    public ArtascopeRoate m_StateController { get { return _roate; } }
    public ArtascopeRoate m_Radian { get { return _roate; } }
    public ArtascopeRoate currentRotate { get { return _roate; } }
    public ArtascopeRoate controller { get { return _roate; } }

    /// <summary>
    /// Reports the active rotation's speed, or 0 when no rotation is running.
    /// </summary>
    public float curSpeed { get { return _roate != null ? _roate.currentSpeed : 0; } }

    /// <summary>
    /// Replaces any running rotation. Update gives it priority over drag and snapping, and drops it
    /// once it reports finished.
    /// </summary>
    public void StartRotate(ArtascopeRoate roate)
    {
        _roate = roate;
    }

    /// <summary>
    /// Defines a rotation strategy that Update steps once per frame while it is not finished; each
    /// step turns the Artascope itself and exposes the latest speed.
    /// </summary>
    public abstract class ArtascopeRoate
    {
        public abstract void OnRotate(Artascope artascope);
        public abstract bool finished { get; }
        public abstract float currentSpeed { get; }
    }

    public class PhysicalRoate : ArtascopeRoate
    {
        /// <summary>
        /// Builds a trapezoid speed profile in which v1 and v2 are the durations of the speed-up
        /// and slow-down phases around a cruise phase of length time, sized so the total turn
        /// equals rad. Example with rad 90, v1 1, time 2, v2 1: acceleration and peak are both 30,
        /// the phases end at 1, 3 and 4 seconds, and 15 and 75 degrees are reached at the first
        /// two.
        /// </summary>
        public PhysicalRoate(float rad, float v1,float time, float v2)
        {
            // With both ramps zero, the turn runs at constant speed rad / time for time seconds.
            if(v1== 0&&v2 == 0)
            {
                _t1 = 0;
                _t2 = time;
                _t3 = _t2;
                _a1 = rad / time;
                _s1 = 0;
                _s2 = rad;
            }
            else if(v1 == 0)
            {
                // With no speed-up phase, _t1 stays 0 and the divisor makes peak*time + peak*v2/2
                // equal rad. The slow-down rate is peak / v2, negated.
                _a3 = rad / (-0.5f * v2 * v2 - time * v2);
                _a1 = -_a3 * v2;
                _s1 = 0;
                _s2 = _a1 * time;
                _t2 = time;
                _t3 = _t2 + v2;
            }
            else if(v2 ==0)
            {
                _t1 = v1;
                _s2 = rad;
                // With no slow-down phase, the turn ends at _t2 still at peak speed, and
                // 0.5*a*v1^2 + a*v1*time equals rad.
                _a2 = rad / (0.5f * v1 * v1 + v1 * time);
                _a1 = _a2 * v1;
                _s1 = 0.5f * _a1 * v1;
                _t2 = v1 + time;
                _t3 = _t2;
            }
            else
            {
                _t1 = v1;
                _a2 = rad / (0.5f * v1 * v1 + v1 * time + 0.5f * v1 * v2);
                _a3 = -_a2 * v1 / v2;
                _a1 = _a2 * v1;
                _s1 = 0.5f * _a1 * v1;
                _s2 = _s1 + _a1 * time;
                _t2 = _t1+time;
                _t3 = _t2 + v2;
            }
            rad3 = rad;
        }
        
        /// <summary>
        /// Speeds up at acceleration toward speed, cruises, then slows at the same rate, with the
        /// sign taken from rad. If half the turn is covered before speed is reached, _t1 becomes
        /// sqrt(|rad/acceleration|) and the profile is a triangle. Example with rad 100, speed 10,
        /// acceleration 5: the 2-second ramp covers 10 degrees, cruise ends at 10 seconds and the
        /// turn at 12.
        /// </summary>
        public PhysicalRoate(float rad, float speed, float acceleration)
        {
            if(acceleration == 0)
            {
                // With zero acceleration, the turn runs at constant speed with the sign of rad and
                // lasts rad / speed seconds.
                _t1 = 0;
                _a1 = Mathf.Abs(speed);
                if (rad < 0)
                    _a1 = -_a1;
                _t2 = rad / _a1;
                _t3 = _t2;
                _s1 = 0;
                _s2 = rad;
                rad3 = rad;
            }
            else
            {
                float t1 = Mathf.Abs(speed / acceleration);
                float t2 = Mathf.Sqrt(Mathf.Abs(rad / acceleration));
                _t1 = Mathf.Min(t1, t2);
                _a2 = Mathf.Abs(acceleration);
                if (rad < 0)
                    _a2 = -_a2;
                _a1 = _t1 * _a2;
                _a3 = -_a2;
                _s1 = 0.5f * _a1 * _t1;
                _s2 = rad - _s1;
                rad3 = rad;
                _t2 = (_s2 - _s1) / _a1 + _t1;
                _t3 = _t2 + _t1;
            }
        }

        /// <summary>
        /// _t1, _t2 and _t3 are the end times of speed-up, cruise and slow-down. _a2 and _a3 are
        /// the two accelerations, _a1 is the cruise speed, and _s1 and _s2 are the angles reached
        /// at _t1 and _t2.
        /// </summary>
        private float _t1;
        private float _a2;
        private float _t2;
        private float _a3;
        private float _t3;
        private float _a1;
        private float _s1;
        private float _s2;

        /// <summary>
        /// Elapsed seconds, degrees turned so far, and the signed target.
        /// </summary>
        private float _t;
        private float _s;
        private float rad3;
        private bool finish = false;
        private float _speed;

        public override float currentSpeed
        {
            get
            {
                return _speed;
            }
        }

        public float maxSpeed
        {
            get
            {
                return _a1;
            }
        }
        /// <summary>Seconds the whole turn takes, and seconds gone so far.</summary>
        public float totalTime { get { return _t3; } }
        public float elapsedTime { get { return _t; } }
        /// <summary>Degrees of the whole turn, and degrees turned so far.</summary>
        public float targetTotalAngle { get { return rad3; } }
        public float destDegrees { get { return rad3; } }
        public float All { get { return rad3; } }
        public float curTotalAngle { get { return _s; } }
        public float Progress { get { return _s; } }
        public float remainDegrees { get { return rad3 - _s; } }

        public override void OnRotate(Artascope artascope)
        {
            if (finish)
                return;
            // Evaluates the closed-form angle for the total elapsed time and rotates by its
            // difference from the last frame, so per-frame steps do not accumulate error. Past _t3
            // it lands exactly on rad3 and finishes.
            _t = _t + Time.deltaTime;
            float ang;
            if (_t < _t1)
            {
                _speed = _a2 * _t;
                ang = 0.5f * _a2 * _t * _t;
            }
            else if (_t < _t2)
            {
                _speed = _a1;
                ang = _s1 + _a1 * (_t-_t1);

            }
            else if(_t< _t3)
            {
                float dt = _t - _t2;
                _speed = _a1 + _a3 * dt;
                ang = _s2 + _a1 * dt + 0.5f * _a3 * dt * dt;
            }
            else
            {
                _speed = 0;
                ang = rad3;
                finish = true;
            }

            // The rotation is incremental about local X, so any other rotation applied to the
            // transform adds to it.
            artascope.transform.Rotate(new Vector3(ang - _s, 0), Space.Self);
            _s = ang;
        }

        public override bool finished
        {
            get
            {
                return finish;
            }
        }
    }


	/// <summary>
	/// Ring angle in degrees from 0 to 360, refreshed at the start of each Update and by
	/// DeltaAngleToFront.
	/// </summary>
	float _currentAngle = 0;
	void Awake () {
		_uiWidget = GetComponent<UIWidget>();
	}
	void OnDestroy(){
		_uiWidget = null;
	}
	void OnEnable(){
		ResetSurfaceFront();
	}
	void Update () {
        _currentAngle = GetFrontAngle();


        // Only one motion runs per frame, in priority order: scripted rotation, then drag, then
        // snapping.
        if (_roate != null && !_roate.finished)
        {
            _roate.OnRotate(this);
            if (_roate.finished)
            {
                _roate = null;
            }
        }
        else if (_dragAngle != 0)
        {
            // Each frame turns 20% of the pending drag angle. Once the pending angle is under 1.25
            // degrees it is consumed whole and snapping begins; for example, 40 pending turns 8
            // and leaves 32.
            float speed = Mathf.Lerp(0, _dragAngle, 0.2f);
            if (Mathf.Abs(speed - _dragAngle) < 1)
            {
                speed = _dragAngle;
                m_Magnet = true;
            }
            _dragAngle -= speed;
            transform.Rotate(new Vector3(speed, 0), Space.Self);
        }
        else if (m_Magnet)
        {
            // Picks the nearer of the slots on either side, with ties going to the lower one, and
            // turns 30% of the signed gap per frame. Once the gap is within 1 degree, it turns the
            // full gap and stops; for example, 90-degree slots and angle 100 give target 90 and
            // gap -10, so this frame turns -3.
            float lowIndex = Mathf.Floor(_currentAngle / m_UVPerSurface);
            float deltaAngle1 = _currentAngle - lowIndex * m_UVPerSurface;
            float deltaAngle2 = (lowIndex + 1)* m_UVPerSurface - _currentAngle;
            float close = deltaAngle1 <= deltaAngle2 ? lowIndex * m_UVPerSurface : (lowIndex + 1)* m_UVPerSurface;
            float toDelta = close - _currentAngle;
            m_Magnet = Mathf.Abs(toDelta) > 1;

            if (m_Magnet)
            {
                toDelta = Mathf.Lerp(0, toDelta, 0.3f);
            }
            
            transform.Rotate(new Vector3(toDelta, 0), Space.Self);
        }
        // Culling uses the angle read at the start of this frame, so it trails the rotation just
        // applied by one frame.
        if (m_CullType == CullType.resetActive)
        {
            UpdateSurfaceActive();
        }
        else if (m_CullType == CullType.resetDepth)
        {
            UpdateSurfaceDepth();
        }
    }

	/// <summary>
	/// Acts only on surfaces whose front state changed since the last pass, so depths are set and
	/// eventFront fires once per crossing of the 90-degree boundary. Flags are updated even for
	/// empty slots.
	/// </summary>
	private void UpdateSurfaceDepth () {
		for(int i = 0; i < m_Surface.Length; i++) {
			float delta = Mathf.DeltaAngle(i * m_UVPerSurface, _currentAngle);
			bool listenDepth = Mathf.Abs(delta) < 90;
			if (_listenDepth[i] != listenDepth) {
				if (m_Surface[i]) {
					int newDepth = listenDepth ? m_BaseDepth + m_DeltaDepth : m_BaseDepth - m_DeltaDepth;
                    m_Surface[i].baseDepth = newDepth;
                    if (!m_Surface[i].gameObject.activeSelf)
                        m_Surface[i].gameObject.SetActive(true);
                    SwitchSurfaceFront(m_Surface[i], listenDepth);

                }
            }
			_listenDepth[i] = listenDepth;
		}
	}

	/// <summary>
	/// Uses the same change detection as UpdateSurfaceDepth but toggles active state instead of
	/// depth.
	/// </summary>
	private void UpdateSurfaceActive () {
		for(int i = 0; i < m_Surface.Length; i++) {
			float delta = Mathf.DeltaAngle(i * m_UVPerSurface, _currentAngle);
			bool listenDepth = Mathf.Abs(delta) < 90;
			if (_listenDepth[i] != listenDepth) {
				if (m_Surface[i]) {
                    if (m_Surface[i])
                    {
                        m_Surface[i].gameObject.SetActive(listenDepth);
                    }
                    SwitchSurfaceFront(m_Surface[i], listenDepth);
                }
			}
			_listenDepth[i] = listenDepth;
		}
	}

    private void SwitchSurfaceFront(ArtascopeSurface surface,bool front)
    {
        if (eventFront != null)
        {
            eventFront(this, surface,front);
        }
    }

    public int count
    {
        get
        {
            return m_Surface.Length;
        }
    }
    public int length { get { return count; } }
    public int surfaceCount { get { return count; } }
    public int SurfaceCount { get { return count; } }
    public int m_inCnt { get { return count; } }

    public ArtascopeSurface SurfaceAt(int index)
    {
        return m_Surface[index];
    }

    /// <summary>
    /// Valid only after ResetSurface or ResetSurfaceFront has built the flags.
    /// </summary>
    public bool IsFrontSurface(int index)
    {
        return _listenDepth[index];
    }

    /// <summary>
    /// Matches by reference and returns -1 when the surface is absent.
    /// </summary>
    public int SurfaceIndex(ArtascopeSurface s)
    {
        for (int i = 0; i < m_Surface.Length; i++)
        {
            if(s== m_Surface[i])
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the signed degrees from the current angle to a slot: way &gt; 0 forces a positive
    /// answer, way &lt; 0 a negative one, and 0 the shorter one. It also refreshes _currentAngle.
    /// Example with 90-degree slots, angle 10 and slot 3: the raw value is 260, so way 0 and way -1
    /// return -100 while way 1 returns 260.
    /// </summary>
    public float DeltaAngleToFront(int surfaceIndex, int way = 0)
    {
        this._currentAngle = GetFrontAngle();
        float delta = surfaceIndex * m_UVPerSurface - this._currentAngle;
        if(delta == 0)
        {
            return delta;
        }

        if(delta < 0 && way > 0)
        {
            return delta + 360;
        }

        if (delta > 0 && way < 0)
        {
            return delta - 360;
        }

        if (way == 0)
        {
            float delta1 = delta > 0 ? delta : delta + 360;
            float delta2 = delta > 0 ? delta - 360 : delta;
            if(Mathf.Abs(delta1)<= Mathf.Abs(delta2))
            {
                return delta1;
            }
            return delta2;
        }
        return delta;
    }

	/// <summary>
	/// 设置除自身以外的面使用和自身一样的Atlas.
	/// </summary>
	/// <param name="index">要设置为主图片的面.</param>
	/// <param name="cover">如果设置为true,所有面包括被背面也设置. 默认为true.</param>
	public void SetSameAtlasWith(int index,bool cover = true,int surfaceExcludeFlag = 0){
		if (m_Surface == null || m_Surface.Length == 0)
			return;
		
		// The source atlas comes from the master surface's main sprite; if there is none, nothing
		// changes.
		var masterAtlas = m_Surface[index].m_Sprite ? m_Surface[index].m_Sprite.atlas : null;
		if (!masterAtlas) {
			return;
		}
		for(int i = 0; i < m_Surface.Length; i++) {
			if (i == index) {
				continue;
			}
			// Bit i of surfaceExcludeFlag skips surface i, so 5 skips surfaces 0 and 2. With cover
			// false only back surfaces change, which needs the front flags to be built.
			if (m_Surface[i] && ((1 << i) & surfaceExcludeFlag) == 0) {
				if (cover || !_listenDepth[i]) {
					m_Surface[i].FindWidgets ();
					m_Surface[i].atlas = masterAtlas;
				}
			}
		}
	}
	public void SetSurfaceAtlas(string path,bool cover = true,int surfaceExcludeFlag = 0){
		if (m_Surface == null || m_Surface.Length == 0)
			return;
		
		// Loads the atlas synchronously from under Atlas/CommonIndependent/ and applies it to
		// every eligible surface; no index is excluded.
		var masterAtlas = ResManager.Instance.loadAssetSync<UIAtlas>("Atlas/CommonIndependent/"+path,ResManager.ResideType.InView);
		if (!masterAtlas) {
			return;
		}
		for(int i = 0; i < m_Surface.Length; i++) {
			if (m_Surface[i] && ((1 << i) & surfaceExcludeFlag) == 0) {
				if (cover || !_listenDepth[i]) {
					m_Surface [i].FindWidgets ();
					m_Surface [i].atlas = masterAtlas;
				}
			}
		}
	}
    /// <summary>
    /// 随机所有可见面的显示.
    /// </summary>
    /// <param name="cover">设置所有面,包括背面不可见的面.</param>
    /// <param name="exceptFlag">排除index对应的flag的位不设置.</param>
    public void RandomSurfaceSprite(bool cover, int exceptFlag = 0) {
        if (m_Surface == null || m_Surface.Length == 0)
            return;

        // 找到第一个不是空的atlas.
        UIAtlas atlas = null;
        // Sprite names come from the first atlas found and are applied to every chosen surface,
        // whatever its own atlas.
        int i = 0;
        for (; i < m_Surface.Length; i++) {
            if (m_Surface [i] && m_Surface [i].atlas) {
                atlas = m_Surface [i].atlas;
                break;
            }
        }
        if (!atlas)
            return;

        var nameList = atlas.GetListOfSprites();
        // With cover false, it draws half the surface count plus one names, e.g. 3 for four or
        // five surfaces.
        var wantCount = cover ? m_Surface.Length : m_Surface.Length / 2 + 1;
        var retList = MainToolkit.ProductRandom<string> (nameList, wantCount);
        int j = 0;
        for(i = 0; i < m_Surface.Length; i++) {
            if (!m_Surface[i])
                continue;

            if ( ( (1 << i) & exceptFlag) != 0)
                continue;

            if (!cover && _listenDepth[i])
                continue;

            // j advances only when a surface is assigned, so names are consumed in order.
            m_Surface[i].spriteName = retList[j++];
        }
    }

    /// <summary>
    /// Each drag event replaces the pending angle with the y movement times m_DragSensitive,
    /// clamped to plus or minus |m_DragMaxAngle|, and Update then spends it.
    /// </summary>
    private void OnDrag(Vector2 value)
    {
        _dragAngle = value.y * m_DragSensitive;
        var angle = Mathf.Abs( m_DragMaxAngle);
        _dragAngle = Mathf.Clamp(_dragAngle, -angle, angle);
    }

    public float m_DragSensitive = 1;
    public float m_DragMaxAngle = 40;

    private float _dragAngle;
    private SurfaceFrontCallback _eventFront;
    private UIWidget _uiWidget;
    /// <summary>
    /// Proxies the UIWidget found on this object in Awake. Without one, it reads 1 and ignores
    /// writes.
    /// </summary>
    public float alpha
    {
        get { return _uiWidget ? _uiWidget.alpha : 1; }
        set
        {
            if (_uiWidget)
                _uiWidget.alpha = value;
        }
    }
}
