/*
 * Drives a full-screen UI mask made of five sprites: left and right bars that grow in width, top
 * and bottom bars that grow in height, and a centre sprite whose alpha or colour is animated. Each
 * animation call starts a coroutine that interpolates from the current size or alpha toward a
 * target over a given time, then ends in onMaskOk. onMaskOk hides the window when the final value
 * is zero or less, runs the caller's callback, and closes the window when IsFromPool is set. Awake
 * sizes the sprites once, and OnEnable collapses the bars and hides the centre on every enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SitcomMaskWindow : Window {
	public delegate void OnCallback ();

	public enum MaskType {
		L,
		R,
		T,
		B,
		C,
		LR,
		TB,
	}

	public UISprite lSp;
	public UISprite rSp;
	public UISprite tSp;
	public UISprite bSp;
	public UISprite cSp;
	public UIPrinterLabel tipLb;

	/// <summary>
	/// When true, onMaskOk closes the window after every finished animation; OnEnable does not
	/// reset it.
	/// </summary>
	private bool isFromPool;
	private Vector2 designScreen;

	public bool IsFromPool {
		get {
			return isFromPool;
		}
		set {
			isFromPool = value;
		}
	}

	protected override void Awake ()
	{
		// The design size grows by 8 on each axis, so 1280x720 becomes 1288x728; the Vector3's z
		// is dropped by the Vector2 field.
		designScreen = new Vector3 (UILayout.DesignWidth + 8, UILayout.DesignHeight + 8);
		// Bars get their full extent on the fixed axis here, so the animations only change the
		// other axis.
		lSp.height = rSp.height = cSp.height = (int)designScreen.y;
		cSp.width = tSp.width = bSp.width = (int)designScreen.x;
	}

	protected override void OnEnable ()
	{
		// Runs on every enable, so each showing starts with no bars and a transparent centre.
		lSp.width = rSp.width = tSp.height = bSp.height = 0;
		cSp.alpha = 0f;
	}

	public void showTip (string content, float posXper, float posYper, float widthPer, OnCallback callBack) {
		tipLb.text = content;
		Vector3 printerLocalPosition = tipLb.transform.localPosition;
		// posXper is a fraction of the width from the left edge, moved to centre-origin
		// coordinates; with width 1288 and posXper 0.25, x = 322 - 644 = -322.
		printerLocalPosition.x = posXper * designScreen.x - 0.5f * designScreen.x;
		// posYper is measured from the top and flipped because local y grows upward; with height
		// 728 and posYper 0.25, y = 364 - 182 = 182.
		printerLocalPosition.y = 0.5f * designScreen.y - posYper * designScreen.y;
		tipLb.transform.localPosition = printerLocalPosition;
		tipLb.width = (int)(designScreen.x * widthPer);
		// This callback is fired by the label itself, not through onMaskOk, so the tip never hides
		// or closes the window.
		tipLb.OnFinished = callBack;
	}

	public void fade (AnimationCurve animationCurve, float fadeTime, OnCallback callBack) {
		StartCoroutine (fadeAnimation (animationCurve, fadeTime, callBack));
	}

	public void fade (bool isFadeIn, float fadeTime, OnCallback callBack) {
		StartCoroutine (fadeAnimation (isFadeIn, fadeTime, callBack));
	}

	public void dye (Color color, AnimationCurve animaitonCurve, float dyeTime, OnCallback callBack) {
		GHelper.setSprite (cSp, "dian1");
		StartCoroutine (dyeAnimation (color, animaitonCurve, dyeTime, callBack));
	}

	/// <summary>
	/// For bar types, parameter is a fraction of the design width or height; for C, it is the
	/// target alpha of the centre sprite.
	/// </summary>
	public void showMask (MaskType maskType, float parameter, float maskTime, OnCallback callBack) {
		switch (maskType) {
			case MaskType.L:
			StartCoroutine (lMaskAnimation (parameter, maskTime, callBack));
			break;

			case MaskType.R:
			StartCoroutine (rMaskAnimation (parameter, maskTime, callBack));
			break;

			case MaskType.T:
			StartCoroutine (tMaskAnimation (parameter, maskTime, callBack));
			break;

			case MaskType.B:
			StartCoroutine (bMaskAnimation (parameter, maskTime, callBack));
			break;

			case MaskType.LR:
			StartCoroutine (lrMaskAnimation (parameter, maskTime, callBack));
			break;

			case MaskType.TB:
			StartCoroutine (tbMaskAnimation (parameter, maskTime, callBack));
			break;

			case MaskType.C:
			StartCoroutine (cMaskAnimation (parameter, maskTime, callBack));
			break;
		}
	}

	/// <summary>
	/// The start fraction is read from the current width, so a second call continues from where the
	/// first stopped. With start 0, parameter 0.5 and 40% of maskTime gone, the width is 0.2 * 1288
	/// = 257. If maskTime is 0, the loop is skipped and the target is set at once.
	/// </summary>
	private IEnumerator lMaskAnimation (float parameter, float maskTime, OnCallback callBack) {
		float beginWidthPer = lSp.width / designScreen.x;
		WaitForSeconds waitInterval = new WaitForSeconds (0.01f);
		float totalDeltaTime = 0;
		while (totalDeltaTime < maskTime) {
			float deltaPer = totalDeltaTime / maskTime;
			lSp.width = (int)((beginWidthPer + deltaPer * (parameter - beginWidthPer)) * designScreen.x);
			// Progress follows real frame time, not the 0.01 s wait, so the duration stays close
			// to maskTime whatever the frame rate.
			totalDeltaTime += Time.deltaTime;
			yield return waitInterval;
		}
		// Snaps to the exact target, because the loop stops before deltaPer reaches 1.
		lSp.width = (int)(parameter * designScreen.x);
		onMaskOk (parameter, callBack);
	}

	private IEnumerator rMaskAnimation (float parameter, float maskTime, OnCallback callBack) {
		float beginWidthPer = rSp.width / designScreen.x;
		WaitForSeconds waitInterval = new WaitForSeconds (0.01f);
		float totalDeltaTime = 0;
		while (totalDeltaTime < maskTime) {
			float deltaPer = totalDeltaTime / maskTime;
			rSp.width = (int)((beginWidthPer + deltaPer * (parameter - beginWidthPer)) * designScreen.x);
			totalDeltaTime += Time.deltaTime;
			yield return waitInterval;
		}
		rSp.width = (int)(parameter * designScreen.x);
		onMaskOk (parameter, callBack);
	}

	private IEnumerator lrMaskAnimation (float parameter, float maskTime, OnCallback callBack) {
		// The start is read from the right bar only, and both bars are set to the same width.
		float beginWidthPer = rSp.width / designScreen.x;
		WaitForSeconds waitInterval = new WaitForSeconds (0.01f);
		float totalDeltaTime = 0;
		while (totalDeltaTime < maskTime) {
			float deltaPer = totalDeltaTime / maskTime;
			lSp.width = rSp.width = (int)((beginWidthPer + deltaPer * (parameter - beginWidthPer)) * designScreen.x);
			totalDeltaTime += Time.deltaTime;
			yield return waitInterval;
		}
		// One pixel is added before truncation, so the two bars end one pixel wider than parameter
		// alone gives.
		lSp.width = rSp.width = (int)(parameter * designScreen.x + 1f);
		onMaskOk (parameter, callBack);
	}

	private IEnumerator tMaskAnimation (float parameter, float maskTime, OnCallback callBack) {
		float beginHeightPer = tSp.height / designScreen.y;
		WaitForSeconds waitInterval = new WaitForSeconds (0.01f);
		float totalDeltaTime = 0;
		while (totalDeltaTime < maskTime) {
			float deltaPer = totalDeltaTime / maskTime;
			tSp.height = (int)((beginHeightPer + deltaPer * (parameter - beginHeightPer)) * designScreen.y);
			totalDeltaTime += Time.deltaTime;
			LogManager.GetInstance().LogError(lSp.height.ToString());
			yield return waitInterval;
		}
		tSp.height = (int)(parameter * designScreen.y);
		onMaskOk (parameter, callBack);
	}

	private IEnumerator bMaskAnimation (float parameter, float maskTime, OnCallback callBack) {
		float beginHeightPer = bSp.height / designScreen.y;
		WaitForSeconds waitInterval = new WaitForSeconds (0.01f);
		float totalDeltaTime = 0;
		while (totalDeltaTime < maskTime) {
			float deltaPer = totalDeltaTime / maskTime;
			bSp.height = (int)((beginHeightPer + deltaPer * (parameter - beginHeightPer)) * designScreen.y);
			totalDeltaTime += Time.deltaTime;
			yield return waitInterval;
		}
		bSp.height = (int)(parameter * designScreen.y);
		onMaskOk (parameter, callBack);
	}

	private IEnumerator tbMaskAnimation (float parameter, float maskTime, OnCallback callBack) {
		float beginHeightPer = tSp.height / designScreen.y;
		WaitForSeconds waitInterval = new WaitForSeconds (0.01f);
		float totalDeltaTime = 0;
		while (totalDeltaTime < maskTime) {
			float deltaPer = totalDeltaTime / maskTime;
			tSp.height = bSp.height = (int)((beginHeightPer + deltaPer * (parameter - beginHeightPer)) * designScreen.y);
			totalDeltaTime += Time.deltaTime;
			yield return waitInterval;
		}
		tSp.height = bSp.height = (int)(parameter * designScreen.y + 1f);
		onMaskOk (parameter, callBack);
	}

	private IEnumerator cMaskAnimation (float parameter, float maskTime, OnCallback callBack) {
		// Same interpolation as the bars, but applied to alpha directly, with no screen scaling.
		float beginAlpha = cSp.alpha;
		WaitForSeconds waitInterval = new WaitForSeconds (0.01f);
		float totalDeltaTime = 0;
		while (totalDeltaTime < maskTime) {
			float deltaPer = totalDeltaTime / maskTime;
			cSp.alpha = beginAlpha + deltaPer * (parameter - beginAlpha);
			totalDeltaTime += Time.deltaTime;
			yield return waitInterval;
		}
		cSp.alpha = parameter;
		onMaskOk (parameter, callBack);
	}

	private IEnumerator fadeAnimation (AnimationCurve animationCurve, float fadeTime, OnCallback callBack) {
		UIPanel uiPanel = GetComponent <UIPanel> ();
		// The centre sprite is forced opaque, so the panel alpha alone decides how visible the
		// mask is.
		cSp.alpha = 1f;
		float totalDeltaTime = 0;
		WaitForSeconds waitInterval = new WaitForSeconds (0f);
		while (totalDeltaTime < fadeTime) {
			// deltaPer is taken before time advances, so the first frame evaluates the curve at 0.
			float deltaPer = totalDeltaTime / fadeTime;
			totalDeltaTime += Time.deltaTime;
			uiPanel.alpha = animationCurve.Evaluate (deltaPer);
			yield return waitInterval;
		}
		uiPanel.alpha = animationCurve.Evaluate (1f);
		// The curve's end value is passed on, so a curve ending at 0 hides the window.
		onMaskOk (uiPanel.alpha, callBack);
	}

	private IEnumerator fadeAnimation (bool isFadeIn, float fadeTime, OnCallback callBack) {
		UIPanel uiPanel = GetComponent <UIPanel> ();
		cSp.alpha = 1f;
		float totalDeltaTime = 0;
		WaitForSeconds waitInterval = new WaitForSeconds (0f);
		while (totalDeltaTime < fadeTime) {
			// With isFadeIn true, the panel alpha runs from 1 down to 0 and ends hidden; otherwise
			// it rises from 0 to 1.
			float deltaPer = !isFadeIn ? totalDeltaTime / fadeTime : 1f - totalDeltaTime / fadeTime;
			totalDeltaTime += Time.deltaTime;
			uiPanel.alpha = deltaPer;
			yield return waitInterval;
		}
		uiPanel.alpha = (isFadeIn ? 0 : 1);
		onMaskOk (uiPanel.alpha, callBack);
	}

	private IEnumerator dyeAnimation (Color color, AnimationCurve animaitonCurve, float dyeTime, OnCallback callBack) {
		UIPanel uiPanel = GetComponent <UIPanel> ();
		cSp.alpha = 1f;
		// The tint goes on the sprite set by dye, and the panel alpha then follows the curve.
		cSp.color = color;
		float totalDeltaTime = 0;
		WaitForSeconds waitInterval = new WaitForSeconds (0f);
		while (totalDeltaTime < dyeTime) {
			float deltaPer = totalDeltaTime / dyeTime;
			totalDeltaTime += Time.deltaTime;
			uiPanel.alpha = animaitonCurve.Evaluate (deltaPer);
			yield return waitInterval;
		}
		// Set before onMaskOk, so a dye always closes the window after its callback.
		IsFromPool = true;
		uiPanel.alpha = animaitonCurve.Evaluate (1f);
		onMaskOk (uiPanel.alpha, callBack);
	}

	/// <summary>
	/// The order is hide, then callback, then close, so the callback runs while the window still
	/// exists.
	/// </summary>
	private void onMaskOk (float finalValue, OnCallback callBack) {
		if (finalValue <= 0) {
			showWindow (false);
		}
		if (callBack != null) {
			callBack ();
		}
		if (IsFromPool) {
			closeWindow ();
		}
	}
}
