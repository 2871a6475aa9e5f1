/*
 * Defines the tweens ACManager plays. A factory maps one TweenType to a Tweener subclass that
 * animates position, rotation, scale, a UIRect's alpha, or the alpha of every UIRect under an
 * object. A tweener needs SetTarget and SetFromTo before Play, which starts only when both
 * succeeded, the time is positive and a curve is set. The owner then calls TweenThis each frame:
 * it turns the timer into a 0 to 1 fraction, lets the subclass apply it, and handles looping,
 * ping-pong and the end, where TweenOver fires notify once.
 */
using UnityEngine;
using System.Collections.Generic;

public class ACTween
{
    /// <summary>
    /// 除position外，别的tween只有一种运动方向
    /// </summary>
	public enum TweenType
	{
		/// <summary>
		/// Each value is a single bit, so types can be combined into the byte mask that
		/// ACManager.Play takes.
		/// </summary>
		position	= 0x00000001,
		scale		= 0x00000002,
		alpha		= 0x00000004,
		rotation	= 0x00000008,
		alpha_children = 0x00000010,
	}

	public enum PlayMode
	{
		Once,
		Loop,
		Pingpong,
	}

	/// <summary>
	/// 创建tweener
	/// </summary>
	static public Tweener newTweener(TweenType type)
	{
		switch (type)
		{
			case TweenType.rotation:
				return new TweenRotation();
			case TweenType.position:
				return new TweenPosition();
			case TweenType.scale:
				return new TweenScale();
			case TweenType.alpha:
				return new TweenAlpha();
			case TweenType.alpha_children:
				return new TweenAlphaChildren();
		}
		// Any value other than the five single types, including a combined mask, gives null.
		return null;
	}

	/// <summary>
	/// 通知执行tween情况
	/// </summary>
	/// <param name="willFinishNormal">表明tweener自行执行完毕后调用(外部调用StopTween则为false)</param>
	public delegate void TweenNotify(bool willFinishNormal);

	/// <summary>
	/// tween动画类
	/// </summary>
	public abstract class Tweener
	{
        /// <summary>
        /// 具体执行方式
        /// </summary>
		public AnimationCurve curve;
        /// <summary>
        /// 计时器
        /// </summary>
		TimeManager.Timer timer;
        /// <summary>
        /// 结束时候的调用函数
        /// </summary>
		public TweenNotify notify;
        /// <summary>
        /// 标识
        /// </summary>
		string identify;
		//是否正在执行,用于TweenOver
		bool isTweening = false;
		protected bool canTween = false;
		protected bool isSetFromToNormally = false;

		//是否播放中，使用forward
		bool isForward;
		//播放模式
		PlayMode playMode;
		
		public string Identify
		{
			get { return identify; }
			set { identify = value; }
		}
		public bool IsTweening{
			get{
				return this.isTweening;
			}
		}

		/// <summary>
		/// The base setters report failure, so a subclass that does not override one cannot be
		/// played. The position, rotation and scale tweens override only the Vector3 form of
		/// SetFromTo.
		/// </summary>
		public virtual bool SetTarget(GameObject target)
		{
			canTween = false;
			return canTween;
		}

		public virtual bool SetFromTo(Vector3 from, Vector3 to)
		{
			isSetFromToNormally = false;
			return isSetFromToNormally;
		}
		public virtual bool SetFromTo(float from, float to)
		{
			isSetFromToNormally = false;
			return isSetFromToNormally;
		}
		public bool Play(float time, bool forwar = true, TimeManager.TimeType timeType = TimeManager.TimeType.scale_time, PlayMode playType = PlayMode.Once)
		{
			// Cleared first, so a failed Play on a running tweener also stops it, and notify does
			// not run.
			isTweening = false;
			if (canTween &&  isSetFromToNormally && time > 0&& curve != null)
			{
				// The timer is created once and reused when the same tweener is played again.
				if (this.timer == null)
				{
					this.timer = new TimeManager.Timer();
				}
				timer.timeType = timeType;
				timer.ResetTime(time);
				timer.isPause = false;
				this.isForward = forwar;
				this.playMode = playType;
				this.isTweening = true;
			}
			return isTweening;
		}
		public void TweenThis()
		{
		    if (!canTween)
		    {
				TweenOver();
				return;
            }
			if (this.isTweening)
			{
                float percent = Mathf.Clamp01(timer.currentTime / timer.allTime);
				// With isForward false the subclass receives 1 - percent, so the curve is sampled
				// from 1 down to 0.
				bool ending = this.OnTween(isForward? percent : 1 - percent);//具体的tween
				if(ending)
				{
					TweenOver(); 
					return;
				}
				else if (percent == 1f)//播放完毕
                {
                    // At the end, Pingpong flips the direction and restarts the timer, so a
                    // forward pass is followed by a pass sampled from 1 back to 0. Loop restarts
                    // in the same direction, and Once ends the tween.
                    if (playMode == PlayMode.Pingpong)
					{
						isForward = !isForward;
						timer.ResetTime(timer.allTime);
						timer.isPause = false;
					}
					else if (playMode == PlayMode.Loop)
					{
						timer.ResetTime(timer.allTime);
						timer.isPause = false;
					}
					else
					{
						TweenOver();
					}
				}
			}
		}
		public void TweenOver()
		{
			// Guarded by isTweening, so notify runs at most once per Play even when StopTween or
			// TweenThis calls this again.
			if (this.isTweening)
			{
				this.isTweening = false;
				timer.isPause = true;
				// The notify argument is false when stopped before the timer reached the full time,
				// and true once it has.
				if (notify != null) notify.Invoke(timer.currentTime >= timer.allTime);
			}
		}

		protected abstract bool OnTween(float percent);
	}

	/// <summary>
	/// 位置移动tween
	/// </summary>
	class TweenPosition : ACTween.Tweener
	{
		Transform target;
		Vector3 from;
		Vector3 to;

		protected override bool OnTween(float percent)
		{
			// Rechecked every frame with Unity's object test, so a destroyed target ends the tween
			// through TweenThis instead of throwing.
			canTween = target ? true : false;
			if (!canTween)
				return true;
			target.localPosition = (Vector3)MainToolkit.KValue(from, to, curve.Evaluate(percent));
			return false;
		}

		public override bool SetFromTo(Vector3 from, Vector3 to)
		{
			this.from = from;
			this.to = to;
			isSetFromToNormally = true;
			return isSetFromToNormally;
		}

		public override bool SetTarget(GameObject targetObj)
		{
			this.target = targetObj.transform;
			canTween = target ? true : false;
			return canTween;
		}
	}

	/// <summary>
	/// 旋转tween
	/// </summary>
	class TweenRotation : ACTween.Tweener
	{
		Transform target;
		Vector3 from;
		Vector3 to;

		protected override bool OnTween(float percent)
		{
			canTween = target ? true : false;
			if (!canTween)
				return true;
			// Rotation samples through MainToolkit.EvaluateCurvePercent rather than
			// curve.Evaluate, then passes the resulting Euler angles to Quaternion.Euler.
			float per = MainToolkit.EvaluateCurvePercent(curve, percent);
			target.localRotation = Quaternion.Euler((Vector3)MainToolkit.KValue(from,to,per));
			return false;
		}

		public override bool SetFromTo(Vector3 from, Vector3 to)
		{
			this.from = from;
			this.to = to;
			isSetFromToNormally = true;
			return isSetFromToNormally;
		}

		public override bool SetTarget(GameObject targetObj)
		{
			this.target = targetObj.transform;
			canTween = target ? true : false;
			return canTween;
		}
	}

	/// <summary>
	/// 缩放tween
	/// </summary>
	class TweenScale : ACTween.Tweener
	{
		Transform target;
		Vector3 from;
		Vector3 to;

		protected override bool OnTween(float percent)
		{
			canTween = target ? true : false;
			if (!canTween)
				return true;
			this.target.localScale = (Vector3)MainToolkit.KValue(from, to, curve.Evaluate(percent));
			return false;
		}

		public override bool SetFromTo(Vector3 from, Vector3 to)
		{
			this.from = from;
			this.to = to;
			isSetFromToNormally = true;
			return isSetFromToNormally;
		}

		public override bool SetTarget(GameObject targetObj)
		{
			this.target = targetObj.transform;
			canTween = target ? true : false;
			return canTween;
		}
	}

	/// <summary>
	/// 组件透明度tween
	/// </summary>
	class TweenAlpha : ACTween.Tweener
	{
		UIRect target;
		float from;
		float to;

		protected override bool OnTween(float tDetlatime)
		{
			canTween = target ? true : false;
			if (!canTween)
				return true;
			this.target.alpha = MainToolkit.KValue(from, to, curve.Evaluate(tDetlatime));
			return false;
		}

		public override bool SetFromTo(Vector3 from, Vector3 to)
		{
			// The Vector3 form uses only the x components as the alpha range.
			this.from = from.x;
			this.to = to.x;
			isSetFromToNormally = true;
			return isSetFromToNormally;
		}

		public override bool SetFromTo(float from, float to)
		{
			this.from = from;
			this.to = to;
			isSetFromToNormally = true;
			return isSetFromToNormally;
		}

		public override bool SetTarget(GameObject targetObj)
		{
			this.target = targetObj.GetComponent<UIRect>();
			canTween = target ? true : false;
			return canTween;
		}
	}

	/// <summary>
	/// 子组件透明度tween
	/// </summary>
	class TweenAlphaChildren : ACTween.Tweener
	{
		float mFromVal;
		float mToVal;
		List<UIRect> targets = new List<UIRect>();

		protected override bool OnTween(float tDetlatime)
		{
			float per = MainToolkit.EvaluateCurvePercent(curve, tDetlatime);
			float alpa = MainToolkit.KValue(mFromVal, mToVal, per);

			// Walks backwards so that RemoveAt can drop destroyed children without skipping the
			// next one. Once none are left, the tween reports that it has ended.
			for (int i = targets.Count - 1; i >= 0; i--)
			{
				UIRect rect = targets[i];
				if(!rect)
				{
					targets.RemoveAt(i);
					continue;
				}
				rect.alpha = alpa;
			}

			canTween = targets.Count > 0;
			return !canTween;
		}

		public override bool SetFromTo(Vector3 from, Vector3 to)
		{
			this.mFromVal = from.x;
			this.mToVal = to.x;
			isSetFromToNormally = true;
			return isSetFromToNormally;
		}

		public override bool SetFromTo(float from, float to)
		{
			this.mFromVal = from;
			this.mToVal = to;
			isSetFromToNormally = true;
			return isSetFromToNormally;
		}

		public override bool SetTarget(GameObject targetObj)
		{
			targets.Clear();
			// GetComponentsInChildren includes the object's own UIRect and, by default, skips
			// inactive children; each call replaces the list.
			targets.AddRange(targetObj.GetComponentsInChildren<UIRect>());

			canTween = targets.Count > 0;
			return canTween;
		}
	}
}
