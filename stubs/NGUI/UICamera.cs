// Stands in for NGUI's UICamera, and for the screen and touch: there is no renderer or touch screen, so each
// frame UICamera reads typed lines from standard input (when there are any) and runs them as commands:
//   windows            the open windows, one a line (path from the scene root)
//   show PATH          the tree under PATH: names, each active widget's text / sprite / value
//   click PATH         a click delivered as NGUI delivers it (OnPress true/false, OnClick to the object's scripts)
//   type PATH TEXT     types TEXT into the UIInput at PATH (or picks the UIPopupList item) and submits it
//   wait N             lets N frames pass before the next line (at once; idle frames follow the clock)
//   quit               ends the program (Application.Quit)
// PATH is the object's path from the scene root, as Transform.Find takes it. Answers go to standard output.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public partial class UICamera : MonoBehaviour
{
	public enum EventType { World_3D, UI_3D, World_2D, UI_2D }
	public enum ClickNotification { None, Always, BasedOnDelta }

	/// <summary>One touch (or the mouse): where it is and what it pressed.</summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public Camera pressedCam;
		public GameObject last;
		public GameObject current;
		public GameObject pressed;
		public GameObject dragged;
		public float pressTime = 0f;
		public float clickTime = 0f;
		public ClickNotification clickNotification = ClickNotification.Always;
		public bool touchBegan = true;
		public bool pressStarted = false;
		public bool dragStarted = false;
		public bool isOverUI { get { return current != null; } }
	}

	public static List<UICamera> list = new List<UICamera>();
	public static UICamera current;
	public static Camera currentCamera;
	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -100;
	public static RaycastHit lastHit;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static Vector3 lastWorldPosition = Vector3.zero;
	public static GameObject hoveredObject;
	public static GameObject lastTouchGO;
	public static GameObject genericEventHandler;
	public static GameObject fallThrough;
	public static bool isDragging = false;
	public static bool inputHasFocus = false;
	public static MouseOrTouch controller = new MouseOrTouch();
	static GameObject mSelected;

	public EventType eventType = EventType.UI_3D;
	public LayerMask eventReceiverMask = -1;
	public bool allowMultiTouch = true;
	public bool useMouse = true;
	public bool useTouch = true;
	public bool useKeyboard = true;
	public bool useController = true;
	public float dragThreshold = 4f;

	Camera mCam;

	public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }
	public Camera guiCamera { get { return cachedCamera; } }
	public static Camera mainCamera { get { UICamera mouse = eventHandler; return mouse != null ? mouse.cachedCamera : null; } }
	public static UICamera eventHandler { get { foreach (UICamera cam in list) if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy) return cam; return null; } }

	/// <summary>The selected object; changing it sends OnSelect(false) to the old one and OnSelect(true) to the new.</summary>
	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			GameObject old = mSelected;
			mSelected = value;
			if (old != null) Notify(old, "OnSelect", false);
			if (value != null) Notify(value, "OnSelect", true);
		}
	}

	public static bool IsPressed(GameObject go) { return currentTouch != null && currentTouch.pressed == go; }

	/// <summary>The UICamera whose camera draws the layer.</summary>
	public static UICamera FindCameraForLayer(int layer)
	{
		int layerMask = 1 << layer;
		foreach (UICamera cam in list)
		{
			Camera uc = cam.cachedCamera;
			if (uc != null && (uc.cullingMask & layerMask) != 0) return cam;
		}
		return list.Count > 0 ? list[0] : null;
	}

	/// <summary>Sends the message to the object's scripts (and to the generic handler), as NGUI does.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		if (genericEventHandler != null && genericEventHandler != go)
			genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	public static void Notify(GameObject go, string funcName) { Notify(go, funcName, null); }

	protected virtual void Awake()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }
	protected virtual void OnDestroy() { list.Remove(this); }

	protected virtual void Update()
	{
		list.RemoveAll(c => c == null);
		if (list.Count > 0 && list[0] != this) return;
		ProcessInput();
	}

	// ---- typed commands ----

	static readonly ConcurrentQueue<string> sLines = new ConcurrentQueue<string>();
	static System.Threading.Thread sReader;
	static int sWaitFrames = 0;
	static int sLastFrame = -1;

	/// <summary>Whether standard input is read; tests turn it off and call Execute themselves.</summary>
	public static bool readStandardInput = true;

	/// <summary>Whether standard input has ended (lines still queued are run first).</summary>
	public static bool inputEnded { get; private set; }

	/// <summary>Whether no typed line waits to run and no `wait N` is counting.</summary>
	public static bool inputIdle { get { return sWaitFrames == 0 && sLines.IsEmpty; } }

	static void StartReader()
	{
		if (sReader != null || !readStandardInput) return;
		sReader = new System.Threading.Thread(() =>
		{
			try
			{
				string line;
				while ((line = System.Console.In.ReadLine()) != null) sLines.Enqueue(line);
			}
			catch (System.Exception) { }
			inputEnded = true;
		});
		sReader.IsBackground = true;
		sReader.Name = "UICamera input";
		sReader.Start();
	}

	/// <summary>Runs the typed lines that have arrived, once a frame, up to a `wait N`.</summary>
	public static void ProcessInput()
	{
		if (Time.frameCount == sLastFrame) return;
		sLastFrame = Time.frameCount;
		StartReader();
		if (sWaitFrames > 0) { --sWaitFrames; return; }
		string line;
		while (sWaitFrames == 0 && sLines.TryDequeue(out line))
		{
			string answer = Execute(line);
			if (!string.IsNullOrEmpty(answer)) System.Console.WriteLine(answer);
			System.Console.Out.Flush();
		}
	}

	/// <summary>Runs one typed command and returns its answer.</summary>
	public static string Execute(string line)
	{
		if (line == null) return "";
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return "";
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		switch (cmd)
		{
			case "windows": return Windows();
			case "show": return Show(rest);
			case "click": return Click(rest);
			case "press": return Press(rest, true);
			case "release": return Press(rest, false);
			case "type":
				{
					GameObject go;
					string text;
					if (!SplitPathAndText(rest, out go, out text)) return "no object: " + rest;
					return Type(go, text);
				}
			case "wait":
				{
					int n;
					if (!int.TryParse(rest, out n) || n < 0) return "usage: wait N";
					sWaitFrames = n;
					return "";
				}
			case "quit":
				Application.Quit();
				return "bye";
			default:
				return "unknown command: " + cmd + " (windows, show PATH, click PATH, press PATH, release PATH, type PATH TEXT, wait N, quit)";
		}
	}

	/// <summary>Active root objects of the scene.</summary>
	static List<Transform> Roots()
	{
		List<Transform> roots = new List<Transform>();
		foreach (Transform t in Object.FindObjectsOfType<Transform>())
			if (t.parent == null && !roots.Contains(t)) roots.Add(t);
		return roots;
	}

	/// <summary>The object at PATH (from the scene root, as Transform.Find takes it), or null.</summary>
	public static GameObject FindPath(string path)
	{
		if (string.IsNullOrEmpty(path)) return null;
		path = path.Trim().TrimStart('/');
		int slash = path.IndexOf('/');
		string first = slash < 0 ? path : path.Substring(0, slash);
		GameObject root = GameObject.Find("/" + first);
		if (root == null) return null;
		if (slash < 0) return root;
		Transform t = root.transform;
		// a step NAME@N is the Nth (from 1) of the children named NAME, in their order
		foreach (string step in path.Substring(slash + 1).Split('/'))
		{
			int at = step.LastIndexOf('@');
			int n;
			if (t == null || at <= 0 || !int.TryParse(step.Substring(at + 1), out n)) { t = t != null ? t.Find(step) : null; continue; }
			string name = step.Substring(0, at);
			Transform nth = null;
			for (int i = 0; i < t.childCount && nth == null; ++i)
				if (t.GetChild(i).name == name && --n == 0) nth = t.GetChild(i);
			t = nth;
		}
		return t != null ? t.gameObject : null;
	}

	public static string PathOf(Transform t)
	{
		string path = t.name;
		for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
		return path;
	}

	/// <summary>PATH then TEXT; as names may hold spaces, the longest leading part that names an object wins.</summary>
	static bool SplitPathAndText(string rest, out GameObject go, out string text)
	{
		go = null;
		text = "";
		int at = rest.Length;
		while (at > 0)
		{
			GameObject found = FindPath(rest.Substring(0, at));
			if (found != null)
			{
				go = found;
				text = at < rest.Length ? rest.Substring(at + 1) : "";
				return true;
			}
			at = rest.LastIndexOf(' ', at - 1);
		}
		return false;
	}

	static bool IsWindowType(System.Type t)
	{
		for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType) if (t.Name == "Window") return true;
		return false;
	}

	static bool IsWindow(GameObject go)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) if (mb != null && IsWindowType(mb.GetType())) return true;
		return false;
	}

	static void CollectWindows(Transform t, List<string> lines)
	{
		if (!t.gameObject.activeSelf) return;
		if (IsWindow(t.gameObject)) { lines.Add(PathOf(t)); return; }
		for (int i = 0; i < t.childCount; ++i) CollectWindows(t.GetChild(i), lines);
	}

	/// <summary>The open windows: active objects holding a window script (the outermost), else the active
	/// children of the window groups under WinRoot.</summary>
	static string Windows()
	{
		List<string> lines = new List<string>();
		foreach (Transform root in Roots()) CollectWindows(root, lines);
		if (lines.Count == 0)
		{
			GameObject winRoot = GameObject.Find("WinRoot");
			if (winRoot != null)
				foreach (Transform group in Children(winRoot.transform))
					foreach (Transform win in Children(group))
						if (win.gameObject.activeSelf) lines.Add(PathOf(win));
		}
		return lines.Count == 0 ? "(no windows)" : string.Join("\n", lines.ToArray());
	}

	static IEnumerable<Transform> Children(Transform t)
	{
		for (int i = 0; i < t.childCount; ++i) yield return t.GetChild(i);
	}

	static string Show(string path)
	{
		GameObject go = FindPath(path);
		if (go == null) return "no object: " + path;
		StringBuilder sb = new StringBuilder();
		ShowTree(go.transform, 0, sb);
		return sb.ToString().TrimEnd('\n');
	}

	static void ShowTree(Transform t, int indent, StringBuilder sb)
	{
		sb.Append(' ', indent * 2).Append(t.name);
		if (!t.gameObject.activeSelf) sb.Append(" (inactive)");
		else sb.Append(Describe(t.gameObject));
		sb.Append('\n');
		if (!t.gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i) ShowTree(t.GetChild(i), indent + 1, sb);
	}

	/// <summary>What a widget shows: label text, sprite name, toggle/slider/input/popup value.</summary>
	static string Describe(GameObject go)
	{
		StringBuilder sb = new StringBuilder();
		UILabel label = go.GetComponent<UILabel>();
		if (label != null && label.enabled) sb.Append(" text=\"").Append(label.text.Replace("\n", "\\n")).Append('"');
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" sprite=").Append(sprite.spriteName);
		UIToggle toggle = go.GetComponent<UIToggle>();
		if (toggle != null) sb.Append(" checked=").Append(toggle.value ? "yes" : "no");
		UIProgressBar bar = go.GetComponent<UIProgressBar>();
		if (bar != null) sb.Append(" value=").Append(bar.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		UIInput input = go.GetComponent<UIInput>();
		if (input != null) sb.Append(" input=\"").Append(input.value).Append('"');
		UIPopupList popup = go.GetComponent<UIPopupList>();
		if (popup != null) sb.Append(" choice=\"").Append(popup.value).Append("\" items=[").Append(string.Join("|", popup.items.ToArray())).Append(']');
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) sb.Append(" (disabled)");
		return sb.ToString();
	}

	/// <summary>Why a touch on go would not reach it, or null when it would.</summary>
	static string Blocked(GameObject go)
	{
		if (!go.activeInHierarchy) return "inactive: ";
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return "disabled: ";
		UICamera cam = FindCameraForLayer(go.layer);
		if (cam != null && (cam.eventReceiverMask.value & (1 << go.layer)) == 0) return "touch is off for: ";
		return null;
	}

	static MouseOrTouch TouchOn(GameObject go)
	{
		Vector3 pos = go.transform.position;
		MouseOrTouch touch = new MouseOrTouch();
		touch.pos = touch.lastPos = new Vector2(pos.x, pos.y);
		touch.current = touch.pressed = touch.last = go;
		touch.pressTime = touch.clickTime = Time.unscaledTime;
		touch.pressedCam = current != null ? current.cachedCamera : null;
		return touch;
	}

	/// <summary>A click on go as NGUI delivers it: hover, press, release, selection and then OnClick.</summary>
	public static string Click(string path)
	{
		GameObject go = FindPath(path);
		if (go == null) return "no object: " + path;
		// a tap lands on what is shown: of siblings of one name, the active one
		if (!go.activeInHierarchy && go.transform.parent != null)
			foreach (Transform sibling in go.transform.parent)
				if (sibling.name == go.name && sibling.gameObject.activeInHierarchy) { go = sibling.gameObject; break; }
		string blocked = Blocked(go);
		if (blocked != null) return blocked + path;
		current = eventHandler;
		currentCamera = current != null ? current.cachedCamera : null;
		currentTouch = TouchOn(go);
		currentTouchID = -1;
		lastTouchPosition = currentTouch.pos;
		lastWorldPosition = go.transform.position;
		lastHit = new RaycastHit();
		lastTouchGO = go;
		hoveredObject = go;
		Notify(go, "OnHover", true);
		Notify(go, "OnPress", true);
		selectedObject = go;
		Notify(go, "OnPress", false);
		if (go.activeInHierarchy) Notify(go, "OnClick", null);
		if (go != null && go.activeInHierarchy) Notify(go, "OnHover", false);
		hoveredObject = null;
		currentTouch = null;
		currentTouchID = -100;
		current = null;
		return "clicked " + path;
	}

	/// <summary>A touch held down on PATH (press) or let go (release): each half of a click as NGUI delivers it, without the click.</summary>
	public static string Press(string path, bool pressed)
	{
		GameObject go = FindPath(path);
		if (go == null) return "no object: " + path;
		string blocked = Blocked(go);
		if (blocked != null) return blocked + path;
		current = eventHandler;
		currentTouch = TouchOn(go);
		currentTouchID = -1;
		Notify(go, "OnPress", pressed);
		currentTouch = null;
		currentTouchID = -100;
		current = null;
		return (pressed ? "pressed " : "released ") + path;
	}

	/// <summary>Types text into the UIInput on go and submits it, or picks the item of the UIPopupList on go.</summary>
	public static string Type(GameObject go, string text)
	{
		string path = PathOf(go.transform);
		UIInput input = go.GetComponent<UIInput>();
		if (input == null) input = go.GetComponentInChildren<UIInput>();
		if (input != null)
		{
			selectedObject = input.gameObject;
			input.value = "";
			input.Type(text);
			input.Submit();
			Notify(input.gameObject, "OnSubmit", null);
			return "typed " + path + " = \"" + input.value + "\"";
		}
		UIPopupList popup = go.GetComponent<UIPopupList>();
		if (popup != null)
		{
			if (!popup.items.Contains(text)) return "no item \"" + text + "\" in " + path + ": " + string.Join("|", popup.items.ToArray());
			popup.value = text;
			popup.Close();
			return "chose " + path + " = \"" + text + "\"";
		}
		// The game's own inputs open the device keyboard when tapped; the text goes there.
		if (TouchScreenKeyboard.current == null) Click(path);
		if (TouchScreenKeyboard.current != null)
		{
			TouchScreenKeyboard.current.Finish(text);
			return "typed " + path + " = \"" + text + "\"";
		}
		return "no input at " + path;
	}
}
