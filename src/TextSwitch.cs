/*
 * Cycles a UILabel through m_Text, waiting each step for the next duration in m_TimeSequence. When
 * a TweenCtrl is present, the text is switched during a back-then-forward tween. OnEnable resets
 * the counters, plays the tween forward and shows the first entry; Update only advances the timer
 * while no tween is playing. m_Loops counts full passes through the texts, and a negative value
 * never stops. With m_UseExpression each entry passes through Strings.DefaultComplateStr first.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TextSwitch : MonoBehaviour
{
	public bool m_UseExpression;
	public string[] m_Text;
	private UILabel m_Label;
	public float[] m_TimeSequence;
	public int m_Loops = -1;
	public bool m_DisableOnLoopEnd;
	private int m_TimeIndex;
	private int m_TextIndex;
	private TweenCtrl m_Tween;
	private float m_Elapsed;
	private float m_Interval;
	private int m_LoopCount;
	public UILabel label
	{
		get
		{
			if (!this.m_Label)
			{
				this.m_Label = base.GetComponent<UILabel>();
			}
			return this.m_Label;
		}
	}
	private bool FindTween()
	{
		if (!this.m_Tween)
		{
			this.m_Tween = base.GetComponent<TweenCtrl>();
		}
		if (this.m_Tween)
		{
			this.m_Tween.onRoundOver = new TweenCtrl.VoidDelegate(this.OnTweenRoundOver);
		}
		return this.m_Tween;
	}
	public void ChangeTexts(string[] texts)
	{
		this.m_Text = texts;
		int num = (this.m_Text != null) ? this.m_Text.Length : 0;
		if (num > 0)
		{
			// Keeps the position valid for the new array: index 4 with 3 texts becomes 1.
			this.m_TextIndex %= num;
		}
		string text = (num <= 0) ? string.Empty : this.m_Text[this.m_TextIndex];
		if (this.m_UseExpression && num > 0)
		{
			text = Strings.DefaultComplateStr(text, new object[0]);
		}
		this.label.text = text;
	}
	private void OnEnable()
	{
		this.OnUpdateEnabled();
	}
	private void Update()
	{
		this.OnUpdateProcess();
	}
	private bool OnAlwaysRun(ProcessMono mono)
	{
		this.OnUpdateProcess();
		return true;
	}
	private void OnUpdateEnabled()
	{
		if (this.FindTween())
		{
			this.m_Tween.PlayForward();
		}
		this.m_Elapsed = 0f;
		this.m_LoopCount = 0;
		this.m_TimeIndex = 0;
		this.m_TextIndex = 0;
		if (this.m_TimeSequence.Length > 0)
		{
			this.m_Interval = this.m_TimeSequence[this.m_TimeIndex];
		}
		if (this.m_Text != null && this.m_Text.Length > 0)
		{
			string text = this.m_Text[this.m_TextIndex];
			if (this.m_UseExpression)
			{
				text = Strings.DefaultComplateStr(text, new object[0]);
			}
			this.label.text = text;
		}
	}
	private void OnUpdateProcess()
	{
		// With no durations or fewer than two texts there is nothing to switch.
		if (this.m_TimeSequence.Length == 0 || this.m_Text == null || this.m_Text.Length < 2)
		{
			return;
		}
		if (this.m_Tween && this.m_Tween.isPlaying)
		{
			return;
		}
		// Once the pass limit is reached, the label stays on its last text.
		if (this.m_Loops >= 0 && this.m_LoopCount >= this.m_Loops)
		{
			return;
		}
		this.m_Elapsed += Time.deltaTime;
		if (this.m_Elapsed >= this.m_Interval)
		{
			// Durations cycle on their own index: with [1, 2], the waits go 1, 2, 1, 2 whatever
			// the text count.
			this.m_TimeIndex = ++this.m_TimeIndex % this.m_TimeSequence.Length;
			this.m_Interval = this.m_TimeSequence[this.m_TimeIndex];
			this.m_Elapsed = 0f;
			// Without a tween, or when Play returns 0, the text changes at once; otherwise
			// OnTweenRoundOver changes it.
			if (!this.m_Tween || this.m_Tween.Play(new TweenCtrl.PlayMode[]
			{
				TweenCtrl.PlayMode.forback,
				TweenCtrl.PlayMode.forward
			}) == 0)
			{
				this.NextText();
			}
		}
	}
	private void NextText()
	{
		this.m_TextIndex = ++this.m_TextIndex % this.m_Text.Length;
		// With 3 texts and m_Loops 2, the second wrap to index 0 makes the count 2, so the method
		// returns before the label is set.
		if (this.m_TextIndex == 0 && this.m_Loops >= 0)
		{
			this.m_LoopCount++;
			if (this.m_LoopCount >= this.m_Loops)
			{
				if (this.m_DisableOnLoopEnd)
				{
					base.gameObject.SetActive(false);
				}
				return;
			}
		}
		string text = this.m_Text[this.m_TextIndex];
		if (this.m_UseExpression)
		{
			text = Strings.DefaultComplateStr(text, new object[0]);
		}
		this.label.text = text;
	}
	private void OnTweenRoundOver(TweenCtrl.PlayMode current, bool completed)
	{
		// Only a forback round reported as not completed advances the text.
		if (!completed && current == TweenCtrl.PlayMode.forback)
		{
			this.NextText();
		}
	}
}
