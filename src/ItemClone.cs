/*
 * Independent Unity components and helpers for UI and effects. They clone a prefab into slots,
 * pool entries per key, run particles and scrolling text on unscaled time so they keep moving
 * while the game is paused, bulk-edit the particle systems under a root, and draw a layered health
 * bar. The components share no state with each other. Each works on its own GameObject hierarchy
 * and reads global services such as the main camera, GConfig and the audio manager. UIBlood is the
 * most involved: Awake clones its foreground sprite into a second layer, init sets capacity and
 * value, and the goalBlood setter starts an animation that Update steps toward the target.
 */
using static AudioSystem;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
//一个对象克隆
public class ItemClone : MonoBehaviour {
    /// <summary>
    /// One clone of prefab is made for each mount. The clone becomes the mount's child and is later
    /// found as child 0.
    /// </summary>
    public Transform[] mount;
    public GameObject prefab;
    public bool bSort;
    /// <summary>
    /// Runs as a coroutine. Clones are created while the prefab is still active, so they start
    /// active; only the template is deactivated afterwards. Each clone is named by its index ("0",
    /// "1" and so on). When bSort is set, sorting waits 0.01 s, so mounts activated or deactivated
    /// in that window are taken into account.
    /// </summary>
    IEnumerator Start () {
		for (int i = 0; i < mount.Length; i++) {
			GameObject item=(GameObject)Instantiate (prefab);
			item.name=i.ToString();
            item.transform.parent=mount[i];
			item.transform.localPosition =Vector3.zero;
			item.transform.localScale =Vector3.one;
		}
		prefab.SetActive (false);
        if(bSort) {
            yield return new WaitForSeconds(0.01f);
            sort();
        }
	}
    public int childCount {
        get {
            return mount.Length;
        }
    }
    /// <summary>
    /// Expects the clone to be child 0 of mount i. GetChild throws if that mount has no child.
    /// </summary>
    public GameObject getItem(int i) {
        return  mount[i].GetChild(0).gameObject;
    }
    /// <summary>
    /// Packs clones of active mounts onto the leading mount positions. Example with activity [on,
    /// off, on]: clone 0 stays at mount 0 and clone 2 moves to mount 1's position. Only world
    /// position changes; clones stay parented to their own mounts.
    /// </summary>
    void sort() {
        int j=0;
        for(int i=0,imax=mount.Length; i<imax; i++) {
            if(!mount[i].gameObject.activeSelf)
                continue;
            mount[i].GetChild(0).position=mount[j].position;
            j++;
        }
    }
}
 // 用key，来缓存包括多个成员的对象。
public class OCach<KEY,ENTRY>{
    /// <summary>
    /// Each key maps to a queue-like list. Lists are kept even after get empties them.
    /// </summary>
    Dictionary<KEY,List<ENTRY>> dic=new Dictionary<KEY,List<ENTRY>>();
    public void clear() {
        dic.Clear();
    }
    public void add(KEY key, ENTRY value) {
        if(dic.ContainsKey(key)) { //判断key是否存在
            List<ENTRY> eList=dic[key];
            eList.Add(value);
        }
        else {
            List<ENTRY> eList=new List<ENTRY>();
            eList.Add(value);
            dic.Add(key, eList);
        }
    }
    /// <summary>
    /// Removes and returns the oldest entry added for key, so entries come out first-in, first-out.
    /// An unknown key or an empty list yields default(ENTRY).
    /// </summary>
    public ENTRY get(KEY key) {
        if(!dic.ContainsKey(key))
            return default(ENTRY);
        List<ENTRY> eList=dic[key];
        if(eList.Count<1)
            return default(ENTRY);
        ENTRY value=eList[0];
        eList.RemoveAt(0);
        return value;
    }
}
//粒子系统模拟
public class ParticleSimulator : MonoBehaviour {

	ParticleSystem mInst;
	float mTime;
	public Effect effect;

	/// <summary>
	/// Resets the stop timer on every enable. It looks for a ParticleSystem on this object first,
	/// then in its children.
	/// </summary>
	void OnEnable () {
		mTime = 0F ;
		mInst = gameObject.GetComponent<ParticleSystem>() ;
		if( null == mInst )
			mInst = gameObject.GetComponentInChildren<ParticleSystem>() ;
	}

	void Update () {
		// At timeScale 0 particles would freeze, so they are advanced by real frame time. Children
		// are included and the system is not restarted.
		if( Time.timeScale == 0F && mInst != null )
			mInst.Simulate( Time.unscaledDeltaTime , true , false ) ;

		if (effect == null)	return;
		// Unscaled time, so the stop timeout still counts down during pause. An m_duration of zero or
		// less never auto-stops.
		mTime += Time.unscaledDeltaTime;
		if (effect.m_duration > 0 && mTime >= effect.m_duration){
			effect.stop();
		}
	}
}

// 关于粒子系统的工具
public static class ParticleSystemTool {
	
    /// <summary>
    /// Passing true includes inactive children, so systems that are enabled later also carry the
    /// color.
    /// </summary>
    public static void setColor(GameObject obj, Color color) {
        ParticleSystem [] system =obj.GetComponentsInChildren<ParticleSystem>(true);
        for(int i=0, imax=system.Length; i<imax; i++)
	        system[i].startColor=color;
    }
	// 隐藏所有粒子与拖尾的渲染
	public static void hidePargicleSystem(GameObject obj){
		// 粒子
		ParticleSystem[] particleSystems = obj.GetComponentsInChildren<ParticleSystem>(true) ;
		// Only rendering is switched off. The systems keep simulating, and turning the renderers
		// back on shows them in their current state.
		for( int i = 0 , imax = particleSystems.Length; i < imax; i++ ){
			particleSystems[ i ].renderer.enabled = false;
		}

		// 拖尾
		TrailRenderer[] trails = obj.GetComponentsInChildren<TrailRenderer>(true) ;
		for( int i = 0 , imax = trails.Length; i < imax; i++ ){
			trails[ i ].enabled = false;
		}
	}

	/// <summary>
	/// Only GameObjects that carry a ParticleSystem change layer. The root and other children keep
	/// their own layer.
	/// </summary>
	public static void setLayer(GameObject tFireRing,int z){
		ParticleSystem[] system = tFireRing.GetComponentsInChildren<ParticleSystem>(true);
		for (int i = 0, imax = system.Length; i < imax; i++) 
		{
			system[i].gameObject.layer = z;
		}

	}

	public static void setRenderQueue(GameObject tFireRing,int num){
		ParticleSystem[] system = tFireRing.GetComponentsInChildren<ParticleSystem>(true);
		for (int i = 0, imax = system.Length; i < imax; i++) 
		{
			// Reading renderer.material gives each renderer its own material instance, so the
			// queue change does not touch the shared asset.
			system[i].gameObject.renderer.material.renderQueue = num;
		}
		
	}
    /// <summary>
    /// Lights have their range and local position multiplied by the root's localScale.x. Calling
    /// this twice compounds the scale. Each particle system gets an NcParticleSystem with
    /// isScaleSystem turned off.
    /// </summary>
    public static void enableScale(GameObject target) {
        ParticleSystem[] system =target.GetComponentsInChildren<ParticleSystem>(true);
        for(int i=0, imax=system.Length; i<imax; i++) {
            ScaleParticleValues(system[i],target.transform);
        }
        //灯光
		float scale=target.transform.localScale.x;
        Light[] lights =target.GetComponentsInChildren<Light>(true);
        foreach(Light light in lights) {
            light.range*=scale;
            light.transform.localPosition*=scale;
        }
    }
	private static void ScaleParticleValues(ParticleSystem p,Transform root) {
        NcParticleSystem tsys= NGUITools.AddMissingComponent<NcParticleSystem>(p.gameObject);
        tsys.isScaleSystem=false;
	}
	
    /// <summary>
    /// Multiplies rather than sets the size, so repeated calls compound: two calls with 2 give four
    /// times the original size.
    /// </summary>
    public static void setScale(GameObject target,float scale) { 
        ParticleSystem [] system =target.GetComponentsInChildren<ParticleSystem>(true);
        for(int i=0, imax=system.Length; i<imax; i++)
            system[i].startSize*=scale;
    }
    /// <summary>
    /// Scales size and gravity. Speed is scaled only when it is above 0.01. Child systems have
    /// their local position scaled too, but the root transform is not moved.
    /// </summary>
    static void ScaleParticleValues(ParticleSystem p,Transform root,float scalefactor) { 
        p.startSize *= scalefactor;
        p.gravityModifier *= scalefactor;
        if(p.startSpeed > 0.01f)
            p.startSpeed *= scalefactor;
        
        if(p.transform!=root) {
            p.transform.localPosition*=scalefactor;
        }
    }
    /// <summary>
    /// Finds public or non-public instance properties by name. A missing or read-only property only
    /// logs a warning.
    /// </summary>
    static void setProperty(object obj, string name, object value)
    {
        PropertyInfo p = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (p != null && p.CanWrite)
        {
            p.SetValue(obj, value, null);
        }
        else
        {
            Debug.LogWarning(name + " could not be write.");
        }
    }
    /// <summary>
    /// Indexed properties are rejected. Any failure returns null after a warning, so a null result
    /// does not tell a failure apart from a property that holds null.
    /// </summary>
    static object getProperty(object obj, string name)
    {
        object result = null;
        PropertyInfo p = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        
        if (p != null && p.CanRead && p.GetIndexParameters().Length==0)
        {
            result = p.GetValue(obj, null);
        }
        else
        {
            Debug.LogWarning(name + " could not be read.");
        }
        return result;
    }
    /// <summary>
    /// Keyframe is a struct and curve.keys returns a copy, so the edited array must be assigned
    /// back for the change to take effect.
    /// </summary>
    static void IterateKeys(AnimationCurve curve, float scalefactor) {
        Keyframe[] keys=curve.keys;
        for(int i=0; i<keys.Length; i++) {
            keys[i].value*=scalefactor;
        }
        curve.keys=keys;
    }
}
/*
 *播放进度条音效
 */
public class PlayProgressBarSound : MonoBehaviour {

	private UIProgressBar mPro;
    private Audio mAudio;
	// Use this for initialization
	void Start () {
		mPro = gameObject.GetComponent<UIProgressBar>();
		if(null != mPro)
		{
            // Subscribes only when a UIProgressBar is on the same object. Without one, the
            // component does nothing.
            EventDelegate.Add(mPro.onProgressValueChange, OnProgressValueChange);   
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Drops the handle when the sound is reported running but no source for id 213 can be
        // found. This lets the next progress change start it again.
        if (mAudio != null && mAudio.mState == AudioSystem.StateType.Run && null == SEToolkit.FindAudioSrc(213))
        {
            mAudio = null;
        }
	}
	void OnProgressValueChange()
	{
		// The first value change only sets the bar's isFirstPlay flag and plays nothing.
		if(!mPro.isFirstPlay)
		{
			mPro.isFirstPlay = true;
			return;
		}

        // Plays only when there is no held handle and no source for id 213 is already playing, so
        // at most one copy is started from here.
        if (null == mAudio && null == SEToolkit.FindAudioSrc(213))
        {
            mAudio = AudioManager.play(213, null, SwitchType.Fade, null);
        }

	}
}
public class QualitySwitch : MonoBehaviour {

	public GDevice.Level minLevel;
	public GDevice.Level minGpuLevel;
	// Use this for initialization
	void Awake () {
		// Destroys the whole GameObject when the device GPU level is below minLevel, so it never
		// shows on weaker devices.
		if (GConfig.gpu_level < (int)minLevel){
			Destroy(gameObject);
		}
	}
}
//使用方法：上面的prefab为从左向右出现的飘字文本，下面的为从右向左的预制体
public class RollingText : MonoBehaviour {
    public enum Dir {
        Left2Right,
        Right2Left
    }
    public GameObject l2rTextPrefab;
    public GameObject r2lTextPrefab;

    /// <summary>
    /// Seconds each text takes to cross, measured in unscaled time. yRang.x and yRang.y are the
    /// lower and upper bounds for the random height.
    /// </summary>
    public float dur = 5.0f;
    public Vector2 yRang;


	void Start () {
		NGUITools.AddMissingComponent<UIPanel>(gameObject);
	}

    /// <summary>
    /// Destroying all children removes every text still on screen. Deactivation also stops the move
    /// coroutines.
    /// </summary>
    void OnDisable()
    {
        GHelper.destroyChilds(transform);
    }

    /// <summary>
    /// 添加新的飘字
    /// </summary>
    public void addText(string text, Dir dir) {
        GameObject textGameObject = null;
        UILabel textLabel = null;
        Vector3 startPosition = Vector3.zero;
        Vector4 endPosition = Vector4.zero;
        switch (dir) {
            case Dir.Left2Right:
                textGameObject = Instantiate(l2rTextPrefab) as GameObject;
                textGameObject.transform.parent = transform;
                textGameObject.transform.localScale = Vector3.one;
                textLabel = textGameObject.GetComponent<UILabel>();
                textLabel.text = text;
                // Starts the text fully off the left edge, and the end point mirrors it to the
                // right. Example with kWidth 1280 and a label width of 200: the text goes from x =
                // -740 to x = 740.
                startPosition.x = -UILayout.kWidth / 2 - textLabel.width / 2;
                startPosition.y = GRandom.rand(yRang.x, yRang.y);
                endPosition.x = -startPosition.x;
                endPosition.y = startPosition.y;
                break;
            case Dir.Right2Left:
                textGameObject = Instantiate(r2lTextPrefab) as GameObject;
                textGameObject.transform.parent = transform;
                textGameObject.transform.localScale = Vector3.one;
                textLabel = textGameObject.GetComponent<UILabel>();
                textLabel.text = text;
                startPosition.x = UILayout.kWidth / 2 + textLabel.width / 2;
                startPosition.y = GRandom.rand(yRang.x, yRang.y);
                endPosition.x = -startPosition.x;
                endPosition.y = startPosition.y;
                break;
        }
        textGameObject.transform.localPosition = startPosition;
        StartCoroutine(moveAnima(textLabel.transform, startPosition, endPosition));
    }

    IEnumerator moveAnima(Transform trans, Vector3 startP, Vector3 endP) {
        trans.gameObject.SetActive(true);
        float t = 0;
        while (t < dur) {
            // Moves linearly from start to end. The loop exits before t reaches dur, and the text
            // is then destroyed instead of being placed exactly at the end.
            trans.localPosition = startP + (endP - startP) * t / dur;
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        Destroy(trans.gameObject);
    }
}
/*
 *  Y轴挂牌与摄像机的y轴绑定 
 */
public class RotateY2Camera : MonoBehaviour
{
    private Transform boss_transform=null;
	// Use this for initialization
	void Start () {
        if(null != Camera.main)
            boss_transform = Camera.main.transform;
	}
	// Update is called once per frame
	void Update () {
        if(null != boss_transform)
        {
            Vector3 v = boss_transform.position;
            Vector3 vv =  transform.position;
            v.y = vv.y;
            // The camera's height is replaced with this object's own, so the direction stays
            // horizontal and only yaw changes. Rotating -90 degrees about Y then leaves the local
            // X axis pointing away from the camera.
            transform.forward = (transform.position - v).normalized;
            transform.Rotate(0,-90,0);
        }
	}
}
//位置与旋转的存储
public class SimpleTransform {
    public Vector3 position=Vector3.zero;
    public Quaternion rotation=Quaternion.identity;
    public void SetValue(Transform t) {
        position=t.position;
        rotation=t.rotation;
    }
    /// <summary>
    /// Places the pose dis units from tar, on the side away from pfc, looking at tar. Example with
    /// tar at the origin, pfc at (0,0,10) and dis 5: the pose sits at (0,0,-5) facing +Z. Below 10
    /// units it is raised to 1.5 above tar and re-aimed down at it.
    /// </summary>
    public void SetValue(Vector3 pfc, Vector3 tar, float dis) {
        Vector3 dir=(pfc-tar).normalized;
        rotation=Quaternion.LookRotation(dir);
        position=tar-dir*dis;
        if(dis<10f) {
            position.y=tar.y+1.5f;
            rotation=Quaternion.LookRotation(tar-position);
        }
    }
}
public class TextureReplace : MonoBehaviour {
	public string path;
	// Use this for initialization
	void Awake () {
		UITexture texture = GetComponent<UITexture>();
		GHelper.setSprite(texture, path);
        // Removes only this component after the sprite is applied. The GameObject and UITexture
        // stay.
        DestroyObject(this);
	}
}
/**
 * Blood Prefab Structure
 * BloodProgress(UIBlood) -| - Panel -| - fore(UISprite)
 *                         |          | 
 *                         |          | - back(UISprite)
 *                         |
 *                         - fore2(UISprite)
 */
public class UIBlood : MonoBehaviour 
{
    public UISprite fore;//前景球
    public UISprite back;//背景球
    public bool invert;//是否翻转
    public bool unfixed=true;
	private UISprite _fore;
	private int settings;
	private float now_blood=0;
	private float dest_blood=0;
	private int fore_whole_width=0;
	private int blood_width=0;
	private bool moving=false;
	private float move_dst=0;
	private Color precolor=Color.green;
    private bool bkeepcolor;
	/// <summary>
	/// Index 0 is black. showBlood uses indices 1 to 6 for the top layer and 0 to 6 for the layer
	/// beneath.
	/// </summary>
	private static Color[] colors = new Color[]
	{
		Color.black,
		new Color(253f/255, 99f/255, 99f/255),  new Color(255f/255, 185f/255, 80f/255),
		new Color(244f/255, 108f/255, 1), new Color(167f/255, 140f/255, 251f/255), new Color(0, 181f/255, 1), new Color(162f/255, 1, 98f/255)
		
	};
    void Awake () 
    {
        // Stores the designed full width before resize can shrink it.
        fore_whole_width = fore.width;
        // The clone is drawn one depth below, and showBlood colors it like the next layer down, so
        // the space the top layer no longer fills shows another color.
        _fore = ((GameObject)Instantiate(fore.gameObject)).GetComponent<UISprite>();
        _fore.transform.parent = transform;
        _fore.transform.localScale = fore.transform.localScale;
        _fore.transform.localPosition = fore.transform.localPosition;
        _fore.fillAmount = 1;
        _fore.depth = fore.depth - 1;
        _fore.name = "fore2";
        _fore.flip = fore.flip = invert;
        resize();
    }
    //初始化血条
    public void init(float cur, float max,bool keepcolor=true) 
    {
        fore.gameObject.SetActive(true);
		settings = (int)max;
        // cur is a fraction of max. For example, cur 0.5 with max 1000 starts both values at 500.
        // settings holds max truncated to an int.
        dest_blood=now_blood=cur*max;
        resize();
		moving=true;
        bkeepcolor=keepcolor;
    }
    //调整血条的总血量
	void resize()
	{
		// Uses the smaller of the target and the capacity, as an int, as the width of one layer.
		// With unfixed set, the bar's width is the full width times the blood_length curve
		// evaluated at that ratio.
		blood_width = (dest_blood < settings) ? (int)dest_blood : (settings);
        if (unfixed)
        {
            AnimationCurve AC1 = ACManager.instance.ac("blood_length");
            back.width = (int)(fore_whole_width * AC1.Evaluate(1f * blood_width / settings));
            fore.width = _fore.width = back.width;
        }
	}
    void Update() {

        if(!moving)
            return;

		// Each frame adds one tenth of the gap measured when the target was set, so the bar
		// arrives in about ten frames. Once the value reaches or passes the target, it snaps
		// exactly and stops.
		if (0f < move_dst && now_blood<dest_blood || move_dst<0 && now_blood>dest_blood)
		{
			showBlood();
			now_blood+=move_dst;
		}
		else
		{
			now_blood = dest_blood;
			showBlood();
			moving=false;
		}
		
    }
    //显示具体血条数值与血条的颜色变化
    void showBlood() 
    {
		// Picks the layer and the fill within it. The 0.9 offset keeps exact multiples full
		// instead of empty. Example with blood_width 100: a value of 250 gives layer 2 at rate
		// 0.5, and a value of 200 gives layer 1 at rate 1.0.
		int whitch=(int)((now_blood-0.9f)/blood_width);
		float rate=(now_blood-whitch*blood_width)/blood_width;
        if(fore.type == UISprite.Type.Filled)
        {
            fore.fillAmount =  rate ;  
        }
        else
        {
            fore.uvRect = !fore.flip ? new Vector4(0,0,rate,1) : new Vector4(1-rate,0,1,1);
        }
		int next=whitch;
		// Colors cycle every six layers. Layer 7 reuses layer 1's color, and layer 6 maps to 0
		// with the layer beneath set to colors[6].
		if (whitch>=6) 
		{
			next=whitch=whitch%6;
			if(whitch==0)
			{
				next = 6;
			}
		}
		// Without bkeepcolor, the bottom layer and the layer beneath layer 1 use precolor instead
		// of the table.
		fore.color = whitch!=0 || bkeepcolor ? colors [whitch + 1] : precolor;
		_fore.color = next!=1 || bkeepcolor ? colors [next] : precolor;

        // At zero health the rate is 0, so the foreground is hidden.
        if (rate <= 0)
        {
            fore.gameObject.SetActive(false);
        }
        else
        {
            fore.gameObject.SetActive(true);
        }
    }

	public float CurHp { get { return goalBlood; } set { goalBlood = value; } }

	public float goalBlood
	{
		get{return dest_blood;}
		// Negative targets are clamped to 0; there is no upper clamp. A target above one layer
		// width re-runs resize. Setting the current value gives a step of zero, so the next Update
		// snaps and stops.
		set
		{
			dest_blood=value;
			if(dest_blood<0)
			{
				dest_blood=0;
			}
			if(dest_blood>blood_width)
			{
				resize();
			}
			move_dst=(dest_blood-now_blood)/10;
			moving=true;
		}
	}
}
