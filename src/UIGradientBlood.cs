/*
 * Drives a single health bar in which fore jumps to the new fraction of totalBlood while fore2
 * follows it over about 20 frames, stepped by Update until it reaches the target.
 */
using UnityEngine;

public class UIGradientBlood : MonoBehaviour
{
	public UISprite fore;
	public UISprite fore2;
	public UISprite back;
	public bool invert;
	float totalBlood;//最大血量
	float lastFore;//当前血量
	float blood;//最终血量
	bool start;
	float lossPerFame;//每一帧扣血量

	void Awake ()
	{
		float foreG = 1f;
		fore.fillAmount = fore2.fillAmount = foreG;

		bool flip = invert;
		fore.invert = fore2.invert = flip;

	}

	//初始化
	public void init (float blood)
	{
		// Values of zero or below are ignored, which also keeps totalBlood, the divisor in
		// showBlood, from being set to zero here.
		if (blood <= 0)
			return;
		lossPerFame = 0;
		lastFore = totalBlood = this.blood = blood;
		fore.gameObject.SetActive (true);
		start = true;
	}

	//修改血量上限
	public void ChangeMaxBlood (float ib)
	{
		// Changing the maximum does not itself start a redraw; the new fraction appears when
		// Update next runs after a value change.
		totalBlood += ib;
	}

	//修改血量上限
	public void SetMaxBlood (float ib)
	{
		totalBlood = ib;
	}



	public float value { get { return currentBlood; } set { currentBlood = value; } }
	//修改当前血量
	public float currentBlood {
		get {
			return blood;
		}
		set {
			blood = value;
			if (blood < 0)
				blood = 0;

			// Example: max 100, going from 100 to 60 gives steps of -2; fore fills 0.6 at once and
			// fore2 drops from 1.0 by 0.02 per frame.
			lossPerFame = (blood - lastFore) / 20;
			start = true;
		}
	}

	public void DebugBlood ()
	{
	}



	void Update ()
	{
		if (!start)
			return;
		if ((lossPerFame > 0 && lastFore < blood) || (lossPerFame < 0 && lastFore > blood)) {
			showBlood ();
		
			lastFore += lossPerFame;
		} else {
			lastFore = blood;
			showBlood ();
			start = false;
		}
	}

	//实时显示
	void showBlood ()
	{
		float ns = blood / totalBlood;
		float s = lastFore / totalBlood;
		if (fore.type == UISprite.Type.Filled) {		
			fore.fillAmount = ns;
			fore2.fillAmount = s;
		} else {
			fore.totalRange = !fore.invert ? new Vector4 (0, 0, ns, 1) : new Vector4 (1 - ns, 0, 1, 1);
			fore2.totalRange = !fore2.invert ? new Vector4 (0, 0, s, 1) : new Vector4 (1 - s, 0, 1, 1);
		}
	}
}
