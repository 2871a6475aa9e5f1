/*
 * Shows a directional swipe prompt and then its outcome. showTip picks one of four panels, hides
 * the previous one, and loops a finger tween that fades while moving 320 units in that direction
 * from the finger's cached start. showResult needs a prior showTip to have chosen the current
 * widgets. It replaces the finger with a success or failure label, fades the panel over a duration
 * of 3, and hides the whole object when that fade ends.
 */
using UnityEngine;

public class QTECtrl : MonoBehaviour
{
	public UILabel[] tipLb = new UILabel[4];
	public UISprite[] arrowSp = new UISprite[4];
	public UISprite[] fingerSp = new UISprite[4];
	public GameObject up;
	public GameObject down;
	public GameObject left;
	public GameObject right;
	private GameObject curTipBg;
	private UILabel curTipLb;
	private UISprite curTipArrowSp;
	private UISprite curTipFingerSp;
	private Vector3[] arrowPos = new Vector3[4];
	private static Color blue = new Color(67/255f,248/255f,106/255f);
	private static Color red = new Color(255/255f,48/255f,69/255f);
	/// <summary>
	/// Values 0 to 3 index the tipLb, arrowSp and fingerSp arrays, while none matches no case in
	/// showTip.
	/// </summary>
	public enum Dir
	{
		none = -1,
		up,
		down,
		left,
		right
	}

	void Start()
	{
		gameObject.SetActive(false);
		// Start positions are cached once, before any tween moves the fingers, so each new prompt
		// restarts from the same place.
		arrowPos[0] = fingerSp[0].transform.localPosition;
		arrowPos[1] = fingerSp[1].transform.localPosition;
		arrowPos[2] = fingerSp[2].transform.localPosition;
		arrowPos[3] = fingerSp[3].transform.localPosition;
	}

	public void showTip(Dir dir)
	{
		// Stops any result fade still running from showResult so it does not carry on over the new
		// prompt.
		ACManager.instance.StopTween("alpha");
		ACManager.instance.StopTween("tip.alpha");
		Vector3 from = Vector3.zero;
		Vector3 to = Vector3.zero;
		gameObject.SetActive(true);
		if(curTipBg!=null)
			curTipBg.SetActive(false);
		switch (dir) 
		{
		case Dir.up:
			up.SetActive(true);
			curTipBg = up;
			curTipLb = tipLb[0];
			curTipArrowSp = arrowSp[0];
			curTipFingerSp = fingerSp[0];
			from = arrowPos[0];
			to.y = 320;
			break;
		case Dir.down:
			down.SetActive(true);
			curTipBg = down;
			curTipLb = tipLb[1];
			curTipArrowSp = arrowSp[1];
			curTipFingerSp = fingerSp[1];
			from = arrowPos[1];
			to.y = -320;
			break;
		case Dir.left:
			left.SetActive(true);
			curTipBg = left;
			curTipLb = tipLb[2];
			curTipArrowSp = arrowSp[2];
			curTipFingerSp = fingerSp[2];
			from = arrowPos[2];
			to.x = -320;
			break;
		case Dir.right:
			right.SetActive(true);
			curTipBg = right;
			curTipLb = tipLb[3];
			curTipArrowSp = arrowSp[3];
			curTipFingerSp = fingerSp[3];
			from = arrowPos[3];
			to.x = 320;
			break;
		}
		curTipLb.color = curTipArrowSp.color=Color.white;
		curTipFingerSp.gameObject.SetActive(true);
		curTipLb.gameObject.SetActive(false);
		ACManager.instance.Play("qte.finger", "qte.finger.move",1.5f,curTipFingerSp.gameObject,from,from+to,ACTween.TweenType.position,true,ACTween.PlayMode.Loop,TimeManager.TimeType.scale_time);
		ACManager.instance.Play("qte.alpha", "qte.finger.alpha",1.5f,curTipFingerSp.gameObject,Vector3.one,Vector3.zero,ACTween.TweenType.alpha_children,true,ACTween.PlayMode.Loop,TimeManager.TimeType.scale_time);
	}

	public void showResult(bool succ)
	{
		curTipLb.gameObject.SetActive(true);
		curTipFingerSp.gameObject.SetActive(false);
		curTipLb.text = !succ?"失败":"成功";
		// "成功" on success uses the blue colour and "失败" on failure uses the red one, for both the
		// label and the arrow.
		curTipLb.color = curTipArrowSp.color = !succ?red:blue;
		curTipBg.transform.localPosition = Vector3.zero;
		ACManager.instance.StopTween("qte.finger");
		ACManager.instance.StopTween("qte.alpha");
		ACManager.instance.Play("alpha", "qte_alpha",3,curTipBg,Vector3.one,Vector3.zero,ACTween.TweenType.alpha_children,true,ACTween.PlayMode.Once,TimeManager.TimeType.scale_time,onTweenNotify);
		ACManager.instance.Play("tip.alpha", "qte_alpha",3,curTipLb.gameObject,Vector3.one,Vector3.zero,ACTween.TweenType.alpha,true,ACTween.PlayMode.Once,TimeManager.TimeType.scale_time);
	}

	void onTweenNotify(bool isTweenFinished)
	{
		if(gameObject==null)return;
		gameObject.SetActive(false);
	}
}
