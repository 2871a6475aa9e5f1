/*
 * A node in the tower map that runs serialized animation Controllers, can glide toward a target
 * position, and shows an effect prefab chosen by id. A Controller moves its node along a TCRSpline
 * path, scales it, or rotates it. SetNode must be called on a controller before Init, and the
 * Enable, Disable and Get methods bind the node first. Those methods then match controllers by
 * name through a Filter rule, and a null rule matches every controller. Update advances each
 * enabled controller, counts them in animCount, and steps the node toward any target set by
 * SetTargetPosition. Positions and scales go through a Fake3D on the parent when there is one,
 * otherwise straight to the transform.
 */
using UnityEngine;
using System.Collections.Generic;
using ElviTix.TableUtility;

public class TowerNode : AutoBindMono {
	public enum AnimType{
		position,
		rotaion,
		scale,
		/// <summary>
		/// rotation has the same value as rotaion, so both names select the same branch.
		/// </summary>
		rotation = rotaion,
	}
	[System.Serializable]
	public class Controller{
		public string name;
		/// <summary>
		/// enable and ActiveIt read and write the same flag.
		/// </summary>
		bool m_enable;   public bool enable {get{return m_enable;}set{m_enable = value;}}
		public bool ActiveIt {get{return m_enable;}set{m_enable = value;}}
		
		public AnimType type = AnimType.position;
		public Vector3 target;
		public bool relativeSelf;//相对node的目标点
		public Vector2[] lerpPoints;
		public AnimationCurve s_t;
		float m_time; 
		public float timeScale = 1;
		TowerNode m_node;
		TCRSpline m_spline;
		bool _valid;
		
		public void SetNode(TowerNode node){ m_node = node; }
		
		Vector3 _start_value, _target;
		
		/// <summary>
		/// Builds the state for one run and reports whether the controller can play. It returns
		/// false when no node is bound or when MainToolkit rejects the curve.
		/// </summary>
		public bool Init(){
			_valid = false;
			if (type == AnimType.position) {
				if (!m_node || !MainToolkit.IsCurveUseful(s_t)) return false;
				// The spline points are the start position, one point per lerpPoints entry, and
				// the target. For example, two lerpPoints give four points: index 0 is the start
				// and index 3 is the target.
				Vector3[] va = new Vector3[lerpPoints.Length+2];
				int last = va.Length-1;
				
				va[0] = m_node.m_fake3d ? m_node.m_fake3d.TransLocalPosition(m_node.transform) : m_node.transform.localPosition;
				va[last] = target;
				// With relativeSelf set, the target is an offset from the start, so a start of
				// (1,2) and a target of (0,5) end at (1,7).
				if (relativeSelf) va[last] += va[0];
				for (int i=0; i<lerpPoints.Length; i++) {
					// Each lerpPoint gives per-axis fractions between start and end through
					// MainToolkit.JugeValue. Only x and y are passed, so the middle points have z
					// 0.
					Vector3 result = new Vector3(
						MainToolkit.JugeValue(va[0].x,va[last].x,lerpPoints[i].x),
						MainToolkit.JugeValue(va[0].y,va[last].y,lerpPoints[i].y)
					);
					va[i+1] = result;
				}
				m_spline = TCRSpline.GetCRSpline(va);
				_valid = true;
				
			} else if (type == AnimType.scale) {
				if (!m_node || !MainToolkit.IsCurveUseful(s_t)) return false;
				_start_value = GetScale();
				_target = _start_value;
				// Scale only plays when the start scale differs from target. Here _target just
				// holds the start value until Update lerps it.
				_valid = _start_value != target;
				
			} else if (type == AnimType.rotaion) {
				if (!m_node || !MainToolkit.IsCurveUseful(s_t)) return false;
				_start_value = m_node.transform.localRotation.eulerAngles;
				// The rotation target is additive: it is the start Euler angles plus target, so a
				// zero target leaves nothing to play.
				_target = _start_value + target;
				_valid = target != Vector3.zero;
			}
						
			return _valid;
		}
		
		Vector3 GetScale ()
		{
			if (m_node.m_fake3d) {
				return m_node.m_fake3d.TransLocalScale (m_node.transform);
			}
			return m_node.transform.localScale;
		}
		
		public TCRSpline spline { get { return m_spline; } }
		
		public void Update ()
		{
			if (_valid) {
				// m_time runs from 0 to 1 in seconds multiplied by timeScale, so a timeScale of 2
				// finishes in half a second.
				m_time = Mathf.Clamp01 (m_time + Time.deltaTime * timeScale);
				
				if (type == AnimType.position) {
					float percent = MainToolkit.EvaluateCurvePercent (s_t, m_time);
					Vector3 result = m_spline.Lerp (Mathf.Clamp01 (percent));
					if(m_node.m_fake3d ) {
						m_node.m_fake3d.SetTransLocalPosition(m_node.transform, result);
					}else
						m_node.transform.localPosition = result;
					
				} else if (type == AnimType.scale) {
					float percent = MainToolkit.EvaluateCurvePercent (s_t, m_time);
					_target = Vector3.Lerp (_start_value, target, percent);
					if (m_node.m_fake3d) {
						m_node.m_fake3d.SetTransLocalScale (m_node.transform, _target);
					} else
						m_node.transform.localScale = _target;
									
				} else if (type == AnimType.rotaion) {
					float percent = MainToolkit.EvaluateCurvePercent (s_t, m_time);
					Vector3 result = Vector3.Lerp (_start_value, _target, percent);
					m_node.transform.localRotation = Quaternion.Euler (result);
				}
				
				// A finished run resets its time and switches itself off, so playing it again
				// needs enable set back to true, as EnableController does after Init.
				if (m_time >= 1) {
					m_time = 0;
					m_enable = false;
				}
				
			} else {
				// An invalid controller switches itself off on its first update.
				m_enable = false;
				m_time = 0;
			}
		}
		
		public void Reset ()
		{
			_valid = false;
			m_enable = false;
			m_time = 0;
		}
		
		void OnDisable(){
			Reset ();
		}
	}
	
	
	public Vector2 center;
	public Vector2 size;
	public Controller[] anim;

	[SerializeField]
	private GameObject effect;
	private int effID = 0;
	
	public Transform effParentNode;
	
	TowerWindow win;
	public TowerWindow towerWindow {
		get{
			// Looks up the open TowerWindow the first time and caches it in win.
			if (!win) win = WindowActor.s_windows.GetWindow(TowerWindow.id) as TowerWindow;
			return win;
		}
	}
	
	Fake3D m_fake3d;
	public Fake3D fake3d {
		get{
			if (!m_fake3d && transform.parent)
				m_fake3d = transform.parent.GetComponent<Fake3D>();
			return m_fake3d;
		}
	}
	
	/// <summary>
	/// A base node carries no sky node. Subclasses override skyNode to store one, and node reads
	/// and writes the same property.
	/// </summary>
	public virtual SkyPath.SkyNode skyNode { get { return null; } set {} }
	public SkyPath.SkyNode node { get { return skyNode; } set { skyNode = value; } }
	public Vector2 Size { get { return size; } }
	
	Color m_color;
	Color color {
		get {
			// The color is built once from the hash code's red, green and blue bytes, with floors
			// of 0.1, 0.4 and 0.1. A default color means it has not been computed yet.
			if (m_color == default (Color)) {
				int hash = GetHashCode ();
				float r = Mathf.Max (.1f, ((hash & 0x00FF0000) >> 16) / 255f);
				float g = Mathf.Max (.4f, ((hash & 0x0000FF00) >> 8) / 255f);
				float b = Mathf.Max (.1f, ((hash & 0x000000FF)) / 255f);
				m_color = new Color (r, g, b);
			}
			return m_color;
		}
	}
    void OnDestroy ()
    {
        // Tells the Fake3D parent that this node is going away; no receiver is required.
        if(fake3d != null)
           fake3d.SendMessage("OnChildDestroy", this, SendMessageOptions.DontRequireReceiver);
    }
	protected void Start() {
		if (!m_fake3d && transform.parent)
			m_fake3d = transform.parent.GetComponent<Fake3D>();
		
		if (!win) win = WindowActor.s_windows.GetWindow(TowerWindow.id) as TowerWindow;
		
		// Init here needs m_node already set through SetNode. Without it, Init returns false for
		// every animation type.
		for (int i =0;i<anim.Length;++i) {
			if (anim[i] != null) {
				anim[i].Init();
			}
		}
	}
	
	[ContextMenu("Reset Path")]
	protected void PreViewPath() {
		for (int i =0;i<anim.Length;++i) {
			if (anim[i] != null) {
				anim[i].SetNode(this);
				anim[i].Init();
			}
		}
	}
	
	/// <summary>
	/// Stops the matching controllers without resetting their time, and returns how many matched.
	/// </summary>
	public int DisableController(Filter<string> rule){
		int count = 0;
		for (int i =0;i<anim.Length;++i) {
			Controller c = anim[i];
			if (c == null) continue;
			c.SetNode(this);
			
			if (rule == null || rule.FilterTarget(c.name)) {
				c.enable = false;
				++count;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Each matching controller is reset and re-initialized from the node's current transform. Only
	/// controllers whose Init succeeds are enabled and counted.
	/// </summary>
	public int EnableController(Filter<string> rule){
		int count = 0;
		for (int i =0;i<anim.Length;++i) {
			Controller c = anim[i];
			if (c == null) continue;
			c.SetNode(this);

			if (rule == null || rule.FilterTarget(c.name)) {
				c.Reset();
				if (c.Init()) {
					c.enable = true;
					++count;
				}
			}
		}
		return count;
	}
	
	public bool animEnable {
		get{
			for (int i =0;i<anim.Length;++i) {
				if (anim[i] != null && anim[i].enable) {
					return true;
				}
			}
			return false;
		}
	}
	/// <summary>
	/// Returns the first controller of the given type whose name passes the rule, or null if none
	/// does.
	/// </summary>
	public Controller GetController(AnimType type, Filter<string> rule){
		for (int i =0;i<anim.Length;++i) {
			Controller c = anim[i];
			if (c == null) continue;
			c.SetNode(this);
			
			if (c.type == type) {
				if (rule == null || rule.FilterTarget(c.name)) {
					return c;
				}
			}
		}
		
		return null;
	}
	
	public Controller GetController(Filter<string> rule){
		for (int i =0;i<anim.Length;++i) {
			Controller c = anim[i];
			if (c == null) continue;
			c.SetNode(this);
			
			if (rule == null || rule.FilterTarget(c.name)) {
				return c;
			}
		}
		return null;
	}
	
	public Controller[] GetControllers(Filter<string> rule){
		List<Controller> result = new List<Controller>();
		for (int i =0;i<anim.Length;++i) {
			Controller c = anim[i];
			if (c == null) continue;
			c.SetNode(this);
			
			if (rule == null || rule.FilterTarget(c.name)) {
				result.Add(c);
			}
		}
		return result.ToArray();
	}
	
	
	//工具形式的使用方法
	public Bounds bounds {
		get{
			// The box is in the parent's local space and flat on z. For example, a position of
			// (5,5) with center (1,0) and size (2,4) spans x from 5 to 7 and y from 3 to 7.
			Vector3 pos = transform.localPosition + 
				new Vector3(center.x,center.y,0);
			return new Bounds(pos, new Vector3(size.x, size.y, 0));
		}
	}
	
	/// <summary>
	/// Each call moves the node distanceRange of the remaining way to the target. It snaps to the
	/// target and returns true once the step would land within mindis. For example, from 10 units
	/// away with 0.3, the node ends 7 units away.
	/// </summary>
	public bool CloseToPosition (Vector3 targetPos, float distanceRange = 0.3f, float mindis = .2f)
	{
		Vector3 nowpos = towerWindow.m_TowerWorld.TransLocalPosition (transform);
		Vector3 resultpos = Vector3.Lerp (nowpos, targetPos, distanceRange);
		if (Vector3.Distance (resultpos, targetPos) < mindis) {
			resultpos = targetPos;
			towerWindow.m_TowerWorld.SetTransLocalPosition (transform, resultpos);
			return true;
		} else {
			towerWindow.m_TowerWorld.SetTransLocalPosition (transform, resultpos);
			return false;
		}
		
	}
	Vector3 v3;
	float distanceRange, mindis;
	bool isMove;
	public void SetTargetPosition(Vector3 targetPos, float distanceRange = 0.3f, float mindis = .2f){
		v3 = targetPos;
		this.distanceRange = distanceRange;
		this.mindis = mindis;
		// An inactive or disabled node gets no Update, so it jumps straight to the target.
		if (!gameObject.activeSelf || !enabled) {
			towerWindow.m_TowerWorld.SetTransLocalPosition(transform, v3);
			return;
		}
		
		isMove = true;
	}
	public void ClearTargetPosition() {
		isMove = false;
	}

	public void UpdateEffect (int effID)
	{
		// If the same positive id is already loaded with an effect, the effect is reactivated. A
		// non-positive id hides the effect but keeps it. Otherwise the old effect is destroyed and
		// the prefab from the effect table row is loaded under effParentNode, or under this
		// transform when that is unset. An id with no table row leaves no effect, but effID is
		// still updated.
		if (this.effID == effID && effect && effID > 0) {//A+B->A
			effect.gameObject.SetActive (true);
		} else if (effID<=0 && effect) {//A->nothing不需要的技能点设定
			effect.SetActive(false);
		}
		else {
			if (effect)
				Destroy (effect);
			
			effect = null;
			this.effID = effID;
			TableEffect tps = TableManager.GetInstance().GetData<TableEffect>(effID);
			if (tps == null) return;
			Object effPrefab = ResManager.instance.loadAssetSync(tps.prefabName, ResManager.ResideType.InView);
			effect = ComponentToolkit.Instantiate(!effParentNode?transform:effParentNode, tps.prefabName, effPrefab);
			effect.SetActive (true);
			effPrefab = null;
		}
		
	}
	
	int _animCount;
	public int animCount { get { return _animCount; } }

	protected void Update() {
		// animCount counts the controllers that were enabled when their update began this frame,
		// including any that finish during it.
		_animCount = 0;
		if (isMove) {
			isMove = !CloseToPosition (v3, distanceRange, mindis);
		}
		for (int i = 0; i < anim.Length; ++i) {	
			Controller c = anim[i];
			if (c != null && c.enable) {
				c.Update();
				++_animCount;
			}
		}
	}
	
	/// <summary>
	/// Disabling completes any pending move at once and stops every controller.
	/// </summary>
	void OnDisable(){
		if (isMove) {
			isMove = false;
			towerWindow.m_TowerWorld.SetTransLocalPosition (transform, v3);
		}
		
		for (int i =0;i<anim.Length;++i) {
			anim[i].enable = false;
		}
	}
}
