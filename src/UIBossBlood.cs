/*
 * Shows a boss health bar as stacked, colour-cycled bars: fore shows the target value at once, a
 * translucent clone trails behind it, and a full clone one depth lower shows the colour of the bar
 * beneath. bloodValue starts a trailing animation that Update steps each frame until it reaches
 * the target, while setBlood jumps straight to the value without one.
 */
using UnityEngine;

public class UIBossBlood : MonoBehaviour
{
	UISprite tempFore;

	UISprite lastFore;
	public bool invert;
	long perBlood;
	double lossBlood;
	double lastBlood;
	long per;

	long totalNum;
	public UILabel bloods;
	bool start;
	double lossPerFame;

	//------------------------------------------------
	static Color[] colors = new Color[]{
		Color.black,//无血
		new Color (253&0xff,99&0xff,99&0xff,255&0xff)/255f,
		new Color (255&0xff,185&0xff,80&0xff,255&0xff)/255f,
		new Color (255&0xff,69&0xff,219&0xff,255&0xff)/255f,
		new Color (97&0xff,71&0xff,255&0xff,255&0xff)/255f,
		new Color (0&0xff,181&0xff,255&0xff,255&0xff)/255f,
		new Color (162&0xff,255&0xff,98&0xff,255&0xff)/255f,
	};

	public UISprite fore,back;

	void Awake ()
	{

		// Full width of one bar, read before any resize so later widths scale from it.
		per = fore.width;
		tempFore = ((GameObject)GameObject.Instantiate (fore.gameObject)).GetComponent<UISprite> ();
		tempFore.transform.parent = transform;
		tempFore.transform.localScale = fore.transform.localScale;
		tempFore.transform.localPosition = fore.transform.localPosition;

		tempFore.fillAmount = 1;
		tempFore.depth = fore.depth-2;
		tempFore.name = "fore2";

		lastFore = ((GameObject)GameObject.Instantiate (fore.gameObject)).GetComponent<UISprite> ();
		lastFore.transform.parent = transform;
		lastFore.transform.localScale = fore.transform.localScale;
		lastFore.transform.localPosition = fore.transform.localPosition;
		lastFore.depth = fore.depth-1;
		lastFore.alpha = 0.6f;
		lastFore.name = "alpha";

		tempFore.invert = invert;
		lastFore.invert = invert;
		fore.invert = invert;

		resize();

	}
	public void init(double totalBlood,double showNum){
		fore.gameObject.SetActive( true);
		lastFore.gameObject.SetActive( true);
		totalNum = (long)showNum;
		this.lossBlood = this.lastBlood = totalBlood * showNum;
		resize ();
		start = true;

	}
	//重置血量条数
	void resize(){
		// perBlood, the amount one bar holds, is totalNum unless the value is smaller; the width
		// then shrinks in proportion, e.g. per 300, totalNum 10 and lossBlood 4 give width 120.
		perBlood = (lossBlood<totalNum?(long)lossBlood : totalNum);
		back.width = fore.width = lastFore.width = tempFore.width = (int)(1f * per *perBlood/totalNum);
	}
	void Update(){
		if (!start)
			return;
		if ((lossPerFame>0&&lastBlood<lossBlood) || (lossPerFame<0 &&lastBlood>lossBlood)) {
			showBlood();
		
			lastBlood += lossPerFame;
		} else {
			lastBlood = lossBlood;
			showBlood();
			start = false;
		}
		
	}
	//返回颜色的下标
	int setSprite(UISprite s,double blood){
		// Example with perBlood 10: blood 35 gives numb 3, amount 0.5 and label x4; the 0.9 offset
		// makes blood 30 give numb 2 and amount 1, a full third bar rather than an empty fourth.
		int numb = (int)((blood-0.9f)/perBlood);
		int color = numb+1;
		float amount = (float)((blood - numb * perBlood) / perBlood);
	

		if (s.type == UISprite.Type.Filled)
			s.fillAmount = amount;
		else
			s.totalRange = !s.invert ? new Vector4 (0, 0, amount, 1) : new Vector4 (1 - amount, 0, 1, 1);
		int tmp = numb;
		// Past six bars the index wraps modulo 6; tmp, used for the bar underneath, becomes 6
		// rather than 0 so it takes the colour before colors[1] in the cycle instead of colors[0].
		if (numb >= 6) {
			tmp = numb = numb % 6;

			if (numb == 0) {
				tmp = 6;
			}
		}
		// The sprite's own alpha is kept, since assigning a colour would overwrite it.
		float bz = s.alpha;
		s.color = colors [numb + 1];
		s.alpha = bz;
		if (amount <= 0)
			s.gameObject.SetActive(false);
		else
			s.gameObject.SetActive(true);
		if (s == fore)
			bloods.text = (blood <= 0 ? "x0" : "x" + color);
		return tmp;
	}



	void showBlood(){
		int index = setSprite(fore,lossBlood);//显示的血量条位置
		tempFore.color = colors [index];
		setSprite (lastFore,lastBlood);//显示失血血量
	}


	//修改血量
	public double bloodValue
	{
		get{
			return lossBlood;
		}
		set{
			lossBlood = value;
			if (lossBlood < 0)lossBlood = 0;
			if (lossBlood > perBlood) {
				resize();
			}
			// The trailing value covers the gap in 50 equal per-frame steps; resize runs only when
			// the value rises above perBlood, so a lower value keeps the current width.
			lossPerFame = (lossBlood - lastBlood) / 50;
			start = true;
		}
	}
	public void setBlood(double totalBlood){
		lossBlood = totalBlood;
		if (lossBlood < 0)lossBlood = 0;
		if (lossBlood > perBlood) {
			resize();
		}
		lossPerFame = 0;
		lastBlood = lossBlood;
		start = true;
	}
}
