// Stands in for the iTween plug-in (iTween, iTweenEvent, iTweenPath): shakes and path moves run over frames
// with Time.deltaTime and send their "oncomplete" message when done.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch }
	public enum LoopType { none, loop, pingPong }

	public string type;
	public float time = 1f;
	public float delay = 0f;
	public bool isRunning = false;
	Hashtable tweenArguments;
	float runningTime;
	Vector3 startPos;
	Vector3[] path;
	bool ignoreTimeScale;

	/// <summary>Arguments as name/value pairs.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashTable = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return null; }
		for (int i = 0; i < args.Length - 1; i += 2) hashTable.Add(args[i], args[i + 1]);
		return hashTable;
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		ShakePosition(target, Hash("amount", amount, "time", time));
	}

	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) { t.isRunning = false; Destroy(t); }
	}

	public static void Stop(GameObject target, string type)
	{
		// Matches the type exactly in this stub; iTween compares the given type against the start
		// of each tween's type and method name, ignoring case.
		foreach (iTween t in target.GetComponents<iTween>()) if (t.type == type) { t.isRunning = false; Destroy(t); }
	}

	/// <summary>
	/// Does nothing in this stub; iTween's Stop() with no arguments stops every tween in the scene.
	/// </summary>
	public static void Stop() { }

	static T Arg<T>(Hashtable args, string name, T fallback)
	{
		if (args == null || !args.Contains(name) || args[name] == null) return fallback;
		object v = args[name];
		if (v is T) return (T)v;
		try { return (T)System.Convert.ChangeType(v, typeof(T)); } catch (System.Exception) { return fallback; }
	}

	/// <summary>
	/// Reads only time, delay, ignoretimescale and, for moves, path, position and speed; other
	/// iTween arguments such as easetype and looptype are ignored here, so each tween runs once
	/// with linear timing, where iTween eases with easeOutExpo by default.
	/// </summary>
	static void Launch(GameObject target, string type, Hashtable args)
	{
		if (target == null) return;
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.tweenArguments = args ?? new Hashtable();
		tween.time = Arg(args, "time", 1f);
		tween.delay = Arg(args, "delay", 0f);
		tween.ignoreTimeScale = Arg(args, "ignoretimescale", false);
		tween.startPos = target.transform.localPosition;
		if (type == "move")
		{
			Vector3[] p = Arg<Vector3[]>(args, "path", null);
			if (p == null) p = new Vector3[] { target.transform.position, Arg(args, "position", target.transform.position) };
			tween.path = p;
			float speed = Arg(args, "speed", 0f);
			if (speed > 0f)
			{
				float length = 0f;
				for (int i = 1; i < p.Length; ++i) length += Vector3.Distance(p[i - 1], p[i]);
				tween.time = length / speed;
			}
		}
		tween.isRunning = true;
	}

	void Update()
	{
		if (!isRunning) return;
		runningTime += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = runningTime - delay;
		if (t < 0f) return;
		float f = time > 0f ? Mathf.Clamp01(t / time) : 1f;
		if (type == "shake")
		{
			Vector3 amount = Arg(tweenArguments, "amount", Vector3.zero);
			float k = 1f - f;
			transform.localPosition = startPos + new Vector3(Random.Range(-amount.x, amount.x) * k, Random.Range(-amount.y, amount.y) * k, Random.Range(-amount.z, amount.z) * k);
			if (f >= 1f) transform.localPosition = startPos;
		}
		else if (type == "move" && path != null && path.Length > 0)
		{
			transform.position = PointOnPath(path, f);
		}
		if (f >= 1f) Complete();
	}

	static Vector3 PointOnPath(Vector3[] p, float f)
	{
		if (p.Length == 1) return p[0];
		// Straight segments, each taking an equal share of the time whatever its length; iTween
		// instead moves along a curve through the path's points.
		float seg = f * (p.Length - 1);
		int i = Mathf.Min((int)seg, p.Length - 2);
		return Vector3.Lerp(p[i], p[i + 1], seg - i);
	}

	void Complete()
	{
		isRunning = false;
		string oncomplete = Arg<string>(tweenArguments, "oncomplete", null);
		if (!string.IsNullOrEmpty(oncomplete))
		{
			GameObject receiver = Arg<GameObject>(tweenArguments, "oncompletetarget", gameObject);
			object param = tweenArguments.Contains("oncompleteparams") ? tweenArguments["oncompleteparams"] : null;
			receiver.SendMessage(oncomplete, param, SendMessageOptions.DontRequireReceiver);
		}
		Destroy(this);
	}
}

public partial class iTweenEvent : MonoBehaviour
{
	public enum TweenType { AudioFrom, AudioTo, AudioUpdate, CameraFadeFrom, CameraFadeTo, ColorFrom, ColorTo, ColorUpdate, FadeFrom, FadeTo, FadeUpdate, LookFrom, LookTo, LookUpdate, MoveAdd, MoveBy, MoveFrom, MoveTo, MoveUpdate, PunchPosition, PunchRotation, PunchScale, RotateAdd, RotateBy, RotateFrom, RotateTo, RotateUpdate, ScaleAdd, ScaleBy, ScaleFrom, ScaleTo, ScaleUpdate, ShakePosition, ShakeRotation, ShakeScale, Stab }

	public string tweenName = "";
	public bool playAutomatically = true;
	public float delay = 0;
	public TweenType type = TweenType.MoveTo;
	public Dictionary<string, object> values = new Dictionary<string, object>();

	public Dictionary<string, object> iTweenP { get { return values; } }
	public Hashtable hashtable
	{
		get
		{
			Hashtable h = new Hashtable();
			foreach (KeyValuePair<string, object> kv in values) h[kv.Key] = kv.Value;
			return h;
		}
	}

	/// <summary>The event of that name on the object.</summary>
	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>()) if (e.tweenName == name) return e;
		throw new System.ArgumentException("No tween with the name '" + name + "' could be found on the GameObject named '" + obj.name + "'");
	}

	void Start() { if (playAutomatically) Play(); }

	public void Play()
	{
		Hashtable args = hashtable;
		if (delay > 0f && !args.Contains("delay")) args["delay"] = delay;
		if (type == TweenType.ShakePosition) iTween.ShakePosition(gameObject, args);
		else if (type == TweenType.MoveTo) iTween.MoveTo(gameObject, args);
		else Debug.LogWarning("iTweenEvent: " + type + " is not played by this stand-in");
	}

	public void Stop() { iTween.Stop(gameObject); }
}

public partial class iTweenPath : MonoBehaviour
{
	public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	public string pathName = "";
	public Color pathColor = Color.cyan;
	public List<Vector3> nodes = new List<Vector3>() { Vector3.zero, Vector3.zero };
	public int nodeCount;
	public bool initialized = false;

	void OnEnable() { addPath(this); }
	void OnDisable() { if (paths.ContainsKey(pathName.ToLower()) && paths[pathName.ToLower()] == this) paths.Remove(pathName.ToLower()); }

	public static void addPath(iTweenPath path)
	{
		if (path == null || path.pathName == null) return;
		paths[path.pathName.ToLower()] = path;
	}

	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath p;
		if (requestedName != null && paths.TryGetValue(requestedName.ToLower(), out p)) return p.nodes.ToArray();
		Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
		return null;
	}
}
