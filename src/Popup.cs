/*
 * Opens and closes a panel, optionally through a TweenCtrl on the same object: enabling plays
 * "Open", and InactiveThis plays "Close" in forback mode, deactivating when it finishes; without a
 * tween the object toggles at once. Subclasses hook OnInit, which runs once, plus OnThisStarted
 * and OnThisClosed.
 */
using UnityEngine;

public class Popup : MonoBehaviour {
	TweenCtrl _tween;
	bool _started = false;
	void InitThis() {
		if (!_started) {
			_tween = GetComponent<TweenCtrl> ();
			if (_tween) {
				_tween.onAnimationFinish = OnAnimationPlayOver;
			}
			OnInit ();
			_started = true;
		}
	}
	protected virtual void OnInit() {
	}
	public void ActiveThis(bool forceReopen = false) {
		InitThis ();
		if (gameObject.activeSelf) {
			if (forceReopen) {
				OnEnable();
			}
		} else
			gameObject.SetActive(true);
	}
	protected void OnEnable()
	{
		InitThis ();
		if (_tween)
			_tween.Play (new SampleStrFilter("Open"));
		else
			OnThisStarted ();
	}
	protected void OnDisable() {
		OnThisClosed ();
	}
	public void InactiveThis() {
		if (!gameObject.activeSelf)
			return;
		if (_tween)
			_tween.Play (new SampleStrFilter("Close"), TweenCtrl.PlayMode.forback);
		else 
			gameObject.SetActive(false);
	}
	/// <summary>
	/// When isrevert is set, a forback finish deactivates the object and any other mode counts as
	/// opened.
	/// </summary>
	void OnAnimationPlayOver(TweenCtrl.PlayMode pm, bool isrevert) {
		if (isrevert) {
		    if (pm == TweenCtrl.PlayMode.forback)
		        gameObject.SetActive (false);
		    else
		        OnThisStarted ();
		}
	}
	protected virtual void OnThisClosed() {
	}
	protected virtual void OnThisStarted() {
	}
}
