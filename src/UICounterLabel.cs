/*
 * Animates a label from its shown number to a requested one over time seconds of unscaled time,
 * easing the count with speedAC and pulsing the scale up to maxSize and back.
 */
using UnityEngine;

public class UICounterLabel : MonoBehaviour
{
	public float time = 1f;      //安每数动画总时间，单位：秒
	int requestShow;       // 请求显示数
	int lastShow;           // 上次请求显示数

	int tempShow;           // 临时作为标签数值，播放动画结查后等于请求数值

	float play;             // 动画播放器 单位：秒
	UILabel label;
	public Vector3 maxSize = Vector3.one;                     //动画数字缩放最大显示

	Vector3 oldSizeS = Vector3.one;//动画开始放大时的缩放数量,从这个值一直缩放到正常
	public AnimationCurve speedAC = new AnimationCurve();//缩放动画
	Transform t;
	//**********************************************************************
	// 函 数 名：setNumb(int numb,bool nofade=false)
	// 功能描述：外部调用输入接下来要流动显示的数字
	//**********************************************************************
	public void setNumb(int numb,bool nofade = false){
		if (null == label)return;

		play = 0;
		if (nofade) {
			lastShow = requestShow = tempShow=numb;
			label.text = tempShow!=0?mapNumFont(0xC0,requestShow):"1";
		} else {
			requestShow = numb;
			// Starting from tempShow means a request arriving mid-animation continues from the
			// number currently on screen.
			lastShow = tempShow;
		}

		if(null!=t)
			oldSizeS = new Vector3(t.localScale.x,t.localScale.y,t.localScale.x);

	}
	void Awake()
	{
		label = GetComponent<UILabel> ();
		t = transform;
	}

	void Update()
	{
		if (lastShow == requestShow)return;

		play += Time.unscaledDeltaTime;//独立于时间缩放获得时间
		float per = play / time;
		if (play < time) {
			// Example: from 100 to 200 with the curve at 0.5 shows 150.
			tempShow = lastShow + (int)(speedAC.Evaluate (per) * (requestShow - lastShow));

			// The first tenth of the time grows from oldSizeS to maxSize; the rest moves back
			// toward one, covering 90% of the way before the final branch snaps to one.
			if (per < 0.1f) {
				t.localScale = oldSizeS + per * 10f * (this.maxSize - oldSizeS);
			}
			else {
				t.localScale = this.maxSize + (per - 0.1f) * 1f * (Vector3.one - this.maxSize);
			}
		}
		else {
			tempShow = lastShow = requestShow;
			t.localScale = Vector3.one;
		}

		label.text = tempShow!=0?mapNumFont(0xC0,tempShow):"1";
	}

	/// <summary>
	/// 线性映射数字的编码字符
	/// </summary>
	string mapNumFont(int v,int number)
	{
		char[] chars = number.ToString().ToCharArray();
		for (int i = 0,n= chars.Length; i < n; i++) {
			// Each digit character is shifted by v minus the code of '0', so digit d becomes the
			// character with code v+d.
			chars[i] =(char)(chars[i] + v - 0x30);
		}
		return new string(chars);
	}
}
