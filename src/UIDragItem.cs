/*
 * Turns a dragged row of children into a snapping selector: the drag target always comes to rest
 * at maxLst minus selected times the spacing between the first two children. After a drag, either
 * an inertia coroutine slides the row with decaying speed or the row goes straight to the centring
 * coroutine, which moves it onto the nearest child and reports that child through
 * onSelectedChange. A new drag clears dragFinish, which stops any running coroutine loop and skips
 * its snap and report, and a held press pauses them.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIDragObject))]
[RequireComponent(typeof(BoxCollider))]
public class UIDragItem : MonoBehaviour
{
	public delegate void OnSelectedChange(int p,GameObject g,bool focusGm);

	public OnSelectedChange onSelectedChange;

	public float duration = 0.5f;	// how long the spring effect will last
	public int selected = 0;



	Transform target;

	Vector3 perSelastVc;
	Vector3 maxLst;
	float dragToEndTime;

	bool dragFinish;
	bool pressing;

	Vector3 speed = Vector3.zero;
	public bool hasInertia = true;



	void Start ()
	{ 
		UIDragObject d = gameObject.GetComponent<UIDragObject>();
		d.dragEffect = UIDragObject.DragEffect.None;
		target = d.target;
		maxLst = target.transform.localPosition;
		// With at most one child the drag is turned off and the spacing stays zero.
		if (target.childCount <= 1) {
			d.enabled = false;
		} else {
			perSelastVc = target.GetChild (1).transform.localPosition - target.GetChild (0).transform.localPosition;//可选道具之间的宽高
		
			//根据上一次关闭前选择的
			target.localPosition = maxLst - selected * perSelastVc;
		}
	}
	void OnDisable ()
	{
		target.localPosition = maxLst - selected * perSelastVc;
		if (onSelectedChange != null)
			onSelectedChange (selected, target.GetChild (selected).gameObject, false);
	}
	void OnPress (bool pressed)
	{
		pressing = pressed;
	}

	void OnDragStart(){
		//重置参数
		dragFinish = false;
		if (onSelectedChange != null)
			onSelectedChange (selected, target.GetChild (selected).gameObject,true);
	}

	void OnDrag (Vector2 dt)
	{
		speed.x = dt.x;
	}

	void OnDragEnd(){
		//在程序内自动归位
		dragFinish = true;
		// A release whose last drag delta is under 5 units gets a fifth of duration to settle.
		if (Mathf.Abs (speed.x) < 5)
			dragToEndTime = duration * 0.2f;
		else {
			dragToEndTime = duration;
		}
		if (hasInertia) {
			//惯性滚动
			StartCoroutine (inertiaAnim (speed));
		} else {
			Vector3 distance = maxLst - target.localPosition;
			selected = (int)(distance.x / perSelastVc.x+0.5f);
			if (selected < 0)
				selected = 0;
			if (selected >= target.childCount)
				selected = target.childCount - 1;

			StartCoroutine (centerAnim (target.localPosition, maxLst - selected * perSelastVc));
		}
	}
	
	IEnumerator inertiaAnim (Vector3 start)
	{
		Debug.Log ("inertial="+start.x);
		var wt = new WaitForSeconds (0.01f);
		Vector3 st = target.localPosition;

		float play = 0;
		while (play < dragToEndTime && dragFinish) {
			if (!pressing) {
				// Each 0.01 s step adds the release delta, scaled down linearly to zero as play
				// nears dragToEndTime.
				st += (1f - play / dragToEndTime) * start;
				target.localPosition = st;
				play += Time.deltaTime;
			}
			yield return wt;
		}
		if (dragFinish) {
			Vector3 distance = maxLst - target.localPosition;
			// Rounds to the nearest index, e.g. spacing 100 and an offset of 250 give (int)3.0 =
			// 3, then clamps to the child range.
			selected = (int)(distance.x / perSelastVc.x+0.5f);
			if (selected < 0)
				selected = 0;
			if (selected >= target.childCount)
				selected = target.childCount - 1;

			StartCoroutine (centerAnim (target.localPosition, maxLst - selected * perSelastVc));
		}
	}

	/// <summary>
	/// 中心动画
	/// </summary>
	IEnumerator centerAnim (Vector3 start, Vector3 end)
	{
		var wt = new WaitForSeconds (0.01f);

		float play = 0;
		while (play < dragToEndTime && dragFinish) {
			if (!pressing) {
				target.localPosition = start + play / dragToEndTime * (end - start);
				play += Time.deltaTime;
			}
			yield return wt;
		}

		if (dragFinish) {
			target.localPosition = end;
			if (onSelectedChange != null)
				onSelectedChange (selected, target.GetChild (selected).gameObject, false);
		}
	}

}
