// Stands in for NGUI's NGUITools, NGUIMath, NGUIDebug, RealTime and BetterList helpers.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static partial class NGUITools
{
	/// <summary>The component of type T on the object, added when it has none.</summary>
	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	public static T AddMissingComponent<T>(this Component c) where T : Component { return c.gameObject.AddMissingComponent<T>(); }

	/// <summary>A new empty child of the parent, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>A copy of the prefab made a child of the parent, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			go.name = prefab.name;
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static T FindInParents<T>(Transform trans) where T : Component { return trans != null ? FindInParents<T>(trans.gameObject) : null; }

	/// <summary>The first enabled camera that draws the layer.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int layerMask = 1 << layer;
		foreach (Camera cam in Camera.allCameras)
			if (cam != null && cam.enabled && (cam.cullingMask & layerMask) != 0) return cam;
		UICamera ui = UICamera.FindCameraForLayer(layer);
		return ui != null ? ui.cachedCamera : null;
	}

	public static void SetLayer(GameObject go, int layer)
	{
		if (go == null) return;
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0, imax = t.childCount; i < imax; ++i) SetLayer(t.GetChild(i).gameObject, layer);
	}

	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }
	/// <summary>
	/// compatibilityMode is ignored and only the object itself is switched; NGUI's SetActive, when
	/// turning an object on, also goes through its children.
	/// </summary>
	public static void SetActive(GameObject go, bool state, bool compatibilityMode) { if (go != null) go.SetActive(state); }
	public static void SetActiveSelf(GameObject go, bool state) { if (go != null) go.SetActive(state); }

	public static void SetActiveChildren(GameObject go, bool state)
	{
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) t.GetChild(i).gameObject.SetActive(state);
	}

	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj) { if (obj != null) Object.DestroyImmediate(obj); }

	public static void DestroyChildren(this Transform t)
	{
		while (t.childCount > 0) Destroy(t.GetChild(0).gameObject);
	}

	/// <summary>World corners of the camera's view at its near distance, or of a widget.</summary>
	public static Vector3[] GetWorldCorners(Camera cam)
	{
		// NGUI takes the viewport corners at the near clip plane; here they lie in the camera's z
		// = 0 plane, orthographicSize high on each side (1 when perspective) and that times aspect
		// wide: size 1, aspect 1.5 give (±1.5, ±1).
		float h = cam != null && cam.orthographic ? cam.orthographicSize : 1f;
		float w = h * (cam != null ? cam.aspect : 1f);
		Transform t = cam != null ? cam.transform : null;
		Vector3[] c = { new Vector3(-w, -h), new Vector3(-w, h), new Vector3(w, h), new Vector3(w, -h) };
		if (t != null) for (int i = 0; i < 4; ++i) c[i] = t.TransformPoint(c[i]);
		return c;
	}

	public static Vector3[] GetWorldCorners(UIRect rect) { return rect != null ? rect.worldCorners : new Vector3[4]; }

	public static Vector3[] GetWorldCorners(GameObject go)
	{
		UIRect rect = go != null ? go.GetComponent<UIRect>() : null;
		if (rect != null) return rect.worldCorners;
		Camera cam = go != null ? go.GetComponent<Camera>() : null;
		return GetWorldCorners(cam);
	}

	public static Vector3[] GetWorldCorners(Transform t) { return GetWorldCorners(t != null ? t.gameObject : null); }

	public static string GetHierarchy(GameObject obj)
	{
		if (obj == null) return "";
		string path = obj.name;
		for (Transform t = obj.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}

	/// <summary>
	/// Does nothing here; NGUI's version tells each UIRect under the object that its parent has
	/// changed.
	/// </summary>
	public static void MarkParentAsChanged(GameObject go) { }

	public static float soundVolume = 1f;
	/// <summary>
	/// Nothing is played and null is returned, whatever the clip or volume; NGUI's PlaySound plays
	/// the clip through an AudioSource and returns that source.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip) { return null; }
	public static AudioSource PlaySound(AudioClip clip, float volume) { return null; }
}

public static partial class NGUIMath
{
	/// <summary>Bounds of the widgets under content, in the space of relativeTo.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		if (content == null || relativeTo == null) return new Bounds(Vector3.zero, Vector3.zero);
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		Matrix4x4 toLocal = relativeTo.worldToLocalMatrix;
		bool isSet = false;
		Vector3 vMin = Vector3.zero, vMax = Vector3.zero;
		foreach (UIWidget w in widgets)
		{
			Vector3[] corners = w.worldCorners;
			for (int j = 0; j < 4; ++j)
			{
				Vector3 v = toLocal.MultiplyPoint3x4(corners[j]);
				if (!isSet) { isSet = true; vMin = v; vMax = v; }
				else { vMin = Vector3.Min(vMin, v); vMax = Vector3.Max(vMax, v); }
			}
		}
		Bounds b = new Bounds(vMin, Vector3.zero);
		b.Encapsulate(vMax);
		return b;
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans); }

	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		if (trans == null) return new Bounds(Vector3.zero, Vector3.zero);
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(trans.position, Vector3.zero);
		Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (UIWidget w in widgets)
			foreach (Vector3 v in w.worldCorners) { vMin = Vector3.Min(vMin, v); vMax = Vector3.Max(vMax, v); }
		Bounds b = new Bounds(vMin, Vector3.zero);
		b.Encapsulate(vMax);
		return b;
	}

	/// <summary>Offset that moves the rectangle (min, max) inside (areaMin, areaMax).</summary>
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		Vector2 offset = Vector2.zero;
		float contentX = maxRect.x - minRect.x, contentY = maxRect.y - minRect.y;
		float areaX = maxArea.x - minArea.x, areaY = maxArea.y - minArea.y;
		if (contentX > areaX) { float diff = contentX - areaX; minArea.x -= diff; maxArea.x += diff; }
		if (contentY > areaY) { float diff = contentY - areaY; minArea.y -= diff; maxArea.y += diff; }
		if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
		return offset;
	}

	/// <summary>
	/// A plain clamp of strength × deltaTime: strength 8 over 0.1 s gives 0.8, where NGUI compounds
	/// a lerp per millisecond, 1 − (1 − 0.008)^100 ≈ 0.55, so each step here covers at least as
	/// much.
	/// </summary>
	public static float SpringLerp(float strength, float deltaTime) { return Mathf.Clamp01(strength * deltaTime); }
}

/// <summary>NGUI's on-screen debug log; here lines go to the console.</summary>
public partial class NGUIDebug : MonoBehaviour
{
	public static bool Debugging = false;
	public static void Log(params object[] objs)
	{
		string text = "";
		foreach (object o in objs) text += (text.Length > 0 ? ", " : "") + o;
		Debug.Log(text);
	}
	public static void Clear() { }
}

/// <summary>NGUI's time that ignores time scale; here the frame's time step.</summary>
public partial class RealTime : MonoBehaviour
{
	public static float time { get { return Time.realtimeSinceStartup; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

/// <summary>NGUI's BetterList: a list with a public size and buffer.</summary>
public partial class BetterList<T> : IEnumerable<T>
{
	public T[] buffer;
	public int size = 0;

	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

	public IEnumerator<T> GetEnumerator() { for (int i = 0; i < size; ++i) yield return buffer[i]; }
	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

	void AllocateMore()
	{
		T[] newList = buffer != null ? new T[System.Math.Max(buffer.Length << 1, 32)] : new T[32];
		if (buffer != null && size > 0) System.Array.Copy(buffer, newList, size);
		buffer = newList;
	}

	public void Clear() { size = 0; }
	public void Release() { size = 0; buffer = null; }

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) AllocateMore();
		buffer[size++] = item;
	}

	public void Insert(int index, T item)
	{
		if (buffer == null || size == buffer.Length) AllocateMore();
		if (index > -1 && index < size)
		{
			for (int i = size; i > index; --i) buffer[i] = buffer[i - 1];
			buffer[index] = item;
			++size;
		}
		else Add(item);
	}

	public bool Contains(T item) { return IndexOf(item) >= 0; }

	public int IndexOf(T item)
	{
		if (buffer == null) return -1;
		for (int i = 0; i < size; ++i) if (Equals(buffer[i], item)) return i;
		return -1;
	}

	public bool Remove(T item)
	{
		int i = IndexOf(item);
		if (i < 0) return false;
		RemoveAt(i);
		return true;
	}

	public void RemoveAt(int index)
	{
		if (buffer == null || index < 0 || index >= size) return;
		--size;
		for (int b = index; b < size; ++b) buffer[b] = buffer[b + 1];
		buffer[size] = default(T);
	}

	public T Pop() { if (buffer != null && size != 0) { T val = buffer[--size]; buffer[size] = default(T); return val; } return default(T); }

	public T[] ToArray() { T[] a = new T[size]; if (size > 0) System.Array.Copy(buffer, a, size); return a; }

	/// <summary>
	/// Array.Sort is not stable, so items the comparer ranks equal may change places; NGUI's
	/// BetterList.Sort runs its own swap loop, which keeps them in order.
	/// </summary>
	public void Sort(System.Comparison<T> comparer) { if (size > 1) System.Array.Sort(buffer, 0, size, Comparer<T>.Create(comparer)); }
}
