/*
 * Plays a list of per-object animation curves over one or more timed rounds, each round running
 * forward or backward. A Play call stores the round list, collects the enabled curves that pass
 * the optional filter and can build a handler, and enables the component. Update then adds up
 * frame time, turns it into a 0..1 ratio and feeds that ratio to each collected curve until they
 * all report done, when the round-over callbacks fire and the next round starts. Each Tweener
 * picks a nested handler by its type, which either interpolates a property between from and to
 * along an AnimationCurve or fires a one-shot action at a point on the ratio axis. Interrupt and
 * OnDestroy clear the rounds and remove target copies held by curves still running.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TweenCtrl : MonoBehaviour
{
	/// <summary>
	/// Single-bit byte values (1, 2, 4, 8, 16), so any of them can be OR-ed together and tested as
	/// a mask.
	/// </summary>
	public const byte 横向拉伸 = 0x001;
	public const byte 纵向拉伸 = 0x002;
	public const byte 整体拉伸 = 0x004;
	public const byte 执行延迟 = 0x008;
	public const byte 音效特效 = 0x010;

	/// <summary>
	/// Set by the last Play call and tested again by StartRound at the start of every later round,
	/// so it must stay valid until the last round ends. Null admits every curve.
	/// </summary>
	IFilter<Tweener> curveNameFilter;
	/// <summary>
	/// Seconds added up in the current round. StartRound resets it to 0, and only the playtimeAccum
	/// getter makes it grow.
	/// </summary>
	float playTime = 0;
	float curPlayTimeSpan = 0;
	/// <summary>
	/// Reciprocal of the current round's duration, so playTime * tweenSpeed is the round's
	/// progress. For example, a 0.5 s round gives 2, and 0.25 s elapsed gives a ratio of 0.5.
	/// </summary>
	float tweenSpeed = 0;
	/// <summary>
	/// Exposed as IsPaused. While true, Update leaves time and curve state untouched, but the
	/// component stays enabled.
	/// </summary>
	bool isRestart = false;

	/// <summary>
	/// All curves owned by this controller, in inspector order. Work within a round uses
	/// listUsedCurve instead.
	/// </summary>
	public List<Tweener> m_Curves = new List<Tweener>();
	/// <summary>
	/// Pending rounds. Index 0 is the round now playing, and OnRoundOver removes it when that round
	/// ends.
	/// </summary>
	List<PlayMode> listRound = new List<PlayMode>();
	/// <summary>
	/// Curves still running in the current round. Each is dropped when it reports done or becomes
	/// disabled, and an empty list ends the round.
	/// </summary>
	List<Tweener> listUsedCurve = new List<Tweener>();

	public int m_Group = 0;	    //组别，全部kill(组别一样的)
	public int curPlayCounter { get { return playCounter; } }   //当前播放的回合数(从0开始记，每次重新播放pTween会自增)
	int playCounter = 0;  //当前播放的回合数(从0开始记，每次重新播放pTween会自增)

	/// <summary>
	/// Duration in seconds of a forward round. Init replaces a value of zero or less with the
	/// larger of 0.01 and m_SaftyTime.
	/// </summary>
	public float m_ForwardTime = 0;	    //正播时间

	public float m_ForbackTime = 0;	    //回播时间

	/// <summary>
	/// Upper bound on the time one frame may add to playTime; 0 or less means no bound. With 0.05,
	/// a 0.2 s hitch advances the tween by only 0.05 s.
	/// </summary>
	public float m_SaftyTime = 0;		//安全时间(高时间因为没除过来间隔，起到跳帧能力)

	public object userData;
	public bool autoRemove;	//播放结束后删除自己
	public float bouncePower;	//回弹力度, 0: 不回弹
	public TweenMirror.STATE m_State = TweenMirror.STATE.Normal;
	public bool m_AlterActive;

	bool inited = false;	//初始化完成否

	public TimeManager.TimeType m_TimeType = TimeManager.TimeType.scale_time;	//时间类型

	/// <summary>
	/// Set by StartRound from listRound[0]. Unlike listRound, it keeps the last mode after playback
	/// ends.
	/// </summary>
	PlayMode curPlayMode;	//当前正在播放的方式(正播/回播)
	public PlayMode CurPlayMode { get { return curPlayMode; } }
	public PlayMode Direction { get { return curPlayMode; } }
	public int GroupCount { get { return m_Curves.Count; } }
	public void SetInit() { Init(); }

	/// <summary>
	/// OnRoundOver invokes this with the mode that just finished and whether no rounds remain. The
	/// many alias properties below all read and write this same field.
	/// </summary>
	public VoidDelegate onRoundOver;
	/// <summary>
	/// Invoked after onRoundOver at the end of every round, passing this controller.
	/// </summary>
	TweenDelegate onTweenCB;

	public VoidDelegate RoundOverDelegate { get { return onRoundOver; } set { onRoundOver = value; } }
	public TweenDelegate TweenCallback { get { return onTweenCB; } set { onTweenCB = value; } }

	/// <summary>
	/// 累计播放时间
	/// </summary>
	float playtimeAccum
	{
		// Each read of this getter advances playTime by one frame's delta, so Update must read it
		// exactly once per frame; a second read would count the frame twice. m_TimeType picks
		// scaled or unscaled delta, and m_SaftyTime caps it when positive.
		get
		{
			float delta = m_TimeType != TimeManager.TimeType.unscale_time ? Time.deltaTime : Time.unscaledDeltaTime;
			if (m_SaftyTime > 0 && delta > m_SaftyTime)
				delta = m_SaftyTime;

			playTime += delta;
			return playTime;
		}
	}

	/// <summary>
	/// 暂停更新
	/// </summary>
	public bool IsPaused { get { return isRestart; } set { isRestart = value; } }

	/// <summary>
	/// Playing means at least one round is pending and at least one curve of the current round is
	/// still running. If either list is empty the controller counts as stopped, and Update then
	/// disables the component.
	/// </summary>
	public bool IsPlaying { get { return listRound.Count > 0 && listUsedCurve.Count > 0; } }

	public bool IsPlayingForward { get { return listRound.Count > 0 && listRound[0] == PlayMode.forward && listUsedCurve.Count > 0; } }

	public bool IsPlayingForback { get { return listRound.Count > 0 && listRound[0] == PlayMode.forback && listUsedCurve.Count > 0; } }
	// The round-over callback and the playing state under the names other callers use.
	public VoidDelegate onFinished { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate onPlayFinish { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate onFinishHandle { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate onTweenOver2 { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate onFinish { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate eventTween { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate finishCB { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate OnCallback { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate overDelegate { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate onCallback { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate extendOverCall { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate eventReceiver { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate dele_OnOver { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate TweenOverCall { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate TweenOver { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate OnTweenFinished { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate onAnimationFinish { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate m_CompleteAction { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate cb { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate callback { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate NotifyArrivedDelegate { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate onTweenEvent { get { return onRoundOver; } set { onRoundOver = value; } }
	public VoidDelegate delegate_onStopHandle { get { return onRoundOver; } set { onRoundOver = value; } }
	/// <summary>
	/// Read-only aliases of IsPlaying, the current mode and the forward state, under the names
	/// other callers use.
	/// </summary>
	public bool isPlaying { get { return IsPlaying; } }
	public bool Playing { get { return IsPlaying; } }
	public bool playing { get { return IsPlaying; } }
	public bool running { get { return IsPlaying; } }
	public bool IsTweening { get { return IsPlaying; } }
	public bool isTweening { get { return IsPlaying; } }
	public bool m_bPlaying { get { return IsPlaying; } }
	public bool m_Playing { get { return IsPlaying; } }
	public bool Animing { get { return IsPlaying; } }
	public bool started { get { return IsPlaying; } }
	public bool m_IsRotating { get { return IsPlaying; } }
	public PlayMode mode { get { return curPlayMode; } }
	public bool isForward { get { return IsPlayingForward; } }
	public bool m_beginTween { get { return IsPlaying; } }

	/// <summary>
	/// A curve takes part only if it exists, is enabled and its AplyTarget succeeds. That call may
	/// create or replace the curve's handler as a side effect.
	/// </summary>
	bool IsTweenerEffect(Tweener curve)
	{
		return curve != null && curve.enabled && curve.AplyTarget();
	}

	/// <summary>
	/// 更新正在使用的曲线
	/// </summary>
	/// <returns>所有曲线是否都已播完</returns>
	bool SetTargetStat(PlayMode playMode, float ratio)
	{
		if (!Init())
			return false;

		// Walking from the end lets RemoveAt run without skipping the element after the removed
		// one.
		for (int i = listUsedCurve.Count - 1; i >= 0; i--)
		{
			Tweener curve = listUsedCurve[i];
			if (!curve.enabled)
				listUsedCurve.RemoveAt(i);
			else if (curve.SetTargetStat(playMode, ratio))
			{
				// A copied target is discarded only in the last round (one or no rounds left). So
				// copies made at Play survive across a multi-round sequence, and the final round
				// puts each curve back on its real target.
				if (listRound.Count <= 1)
					curve.DeleteCopy();

				listUsedCurve.RemoveAt(i);
			}
		}

		// An empty list means every curve reported done or was disabled, which Update treats as
		// the end of the round.
		return listUsedCurve.Count == 0;
	}

	/// <summary>
	/// 把曲线设置到起始状态
	/// </summary>
	/// <param name="filter">曲线名字过滤</param>
	/// <param name="playMode">播放方式</param>
	/// <param name="typeMask">曲线类型掩码，0为全部</param>
	public void ResetTargetStat(IFilter<string> filter, PlayMode playMode, int typeMask = 0)
	{
		if (!Init())
			return;

		foreach (Tweener curve in m_Curves)
		{
			// Sets state without playing. For example, typeMask = position|scale (3) skips an
			// alpha curve, because 4 & 3 is 0.
			if (typeMask != 0 && ((int)curve.type & typeMask) == 0)
				continue;

			if (!IsTweenerEffect(curve) || (filter != null && !filter.FilterTarget(curve.name)))
				continue;

			// Ratio 0 is the round's starting point. For interpolating handlers whose range end is
			// above its start, this clamps local progress to 0, which also snapshots their from
			// and to values.
			curve.SetTargetStat(playMode, 0f);
		}
	}

	/// <summary>
	/// 把曲线设置到最终状态
	/// </summary>
	/// <param name="filter">曲线名字过滤</param>
	/// <param name="playMode">播放方式</param>
	/// <param name="typeMask">曲线类型掩码，0为全部</param>
	public void SetTargetFinalStat(IFilter<string> filter, PlayMode playMode, int typeMask = 0)
	{
		if (!Init())
			return;

		foreach (Tweener curve in m_Curves)
		{
			if (typeMask != 0 && ((int)curve.type & typeMask) == 0)
				continue;

			if (!IsTweenerEffect(curve) || (filter != null && !filter.FilterTarget(curve.name)))
				continue;

			// Ratio 1 jumps each matching curve to its end for the given mode. For backward mode
			// the interpolating handlers invert the ratio, so that end reads the first key of
			// forbackCurve.
			curve.SetTargetStat(playMode, 1f);
		}
	}

	/// <summary>
	/// Clears the inited flag so Init runs its defaults again, including giving target-less curves
	/// this transform. Durations already above zero stay as they are.
	/// </summary>
	public void reinit()
	{
		inited = false;
		Init();
	}

	void Awake()
	{
		Init();
	}

	/// <summary>
	/// 初始化
	/// </summary>
	/// <returns>是否初始化成功</returns>
	bool Init()
	{
		// Awake calls this, and Play and the state-setting methods call it again, so they still
		// get the defaults if used before Awake. Once it has run it returns true.
		if (!inited)
		{
			if (m_ForwardTime <= 0)
				m_ForwardTime = Mathf.Max(0.01f, m_SaftyTime);

			if (m_ForbackTime <= 0)
				m_ForbackTime = Mathf.Max(0.01f, m_SaftyTime);

			// Curves without a target get this controller's transform, so a curve authored without
			// one animates its own object.
			for (int i = m_Curves.Count - 1; i >= 0; i--)
			{
				Tweener curve = m_Curves[i];
				//如果曲线的target为空,就自动赋上当前对象
				if (!curve.m_Target)
					curve.m_Target = transform;
			}

			inited = true;
		}

		return inited;
	}

	/// <summary>
	/// 设置目标对象
	/// </summary>
	public void ResetTarget(Transform t)
	{
		// A null argument falls back to this transform. Every curve is overwritten, even one with
		// its own target, while realTarget keeps whatever MakeCopy stored. A later DeleteCopy
		// therefore switches m_Target back to that stored realTarget.
		Transform target = t ? t : transform;
		for (int i = m_Curves.Count - 1; i >= 0; i--)
		{
			Tweener curve = m_Curves[i];

			curve.m_Target = target;
		}
	}

	/// <summary>
	/// 是否已经初始化
	/// </summary>
	public bool IsInited{ get { return inited; } }

	/// <summary>
	/// The last ratio Update handed to the curves, in 0..1. It keeps that value across a round
	/// change until the next Update.
	/// </summary>
	float ratio;	//当前渲染的时间占总时间的比列
	public float Ratio { get { return ratio; } }

	/// <summary>
	/// Each frame either advances the first pending round or, when nothing is playing, disables the
	/// component so Update stops being called.
	/// </summary>
	void Update()
	{
		if (IsPlaying)
		{
			if (!isRestart)
			{
				PlayMode curMode = listRound[0];

				// For example, m_ForwardTime 2 gives tweenSpeed 0.5, so after 0.8 s the ratio is
				// 0.4. Anything past 2 s clamps to 1, which completes every interpolating handler.
				ratio = Mathf.Clamp01(playtimeAccum * tweenSpeed);
				bool targetOver = SetTargetStat(curMode, ratio);

				// Besides every curve reporting done, the round also ends when playTime equals
				// exactly 1.
				if (playTime == 1 || targetOver)
					OnRoundOver();
			}
		}
		else
			enabled = false;	//停止工作
	}

	#region 编辑器相关

	/// <summary>
	/// The ContextMenu entries let these run from the component's menu in the Unity editor.
	/// PlayRound queues a forward round followed by a backward one.
	/// </summary>
	[ContextMenu("Play Forward")]
	public void PlayForward()
	{
		Play(PlayMode.forward);
	}

	[ContextMenu("Play Forback")]
	public void PlayForback()
	{
		Play(PlayMode.forback);
	}

	[ContextMenu("Play Round")]
	public void PlayRound()
	{
		Play(PlayMode.forward, PlayMode.forback);
	}

	/// <summary>
	/// 曲线收集器
	/// </summary>
	[ContextMenu("Clean Up")]
	void CleanUp()
	{
		// Stops any playback first. Then it drops every curve's cached handler, so the next
		// AplyTarget rebuilds it from the current settings.
		if (IsPlaying)
			Interrupt();

		for (int i = 0; i < m_Curves.Count; i++)
			m_Curves[i].Clean();
	}

	[ContextMenu("Combie Curves")]
	void CombieTweens()
	{
		// Moves curve references from every other TweenCtrl on the same GameObject into this one,
		// then destroys those components at once. The Tweener objects are shared by reference, not
		// duplicated.
		TweenCtrl[] tweens = transform.GetComponents<TweenCtrl>();
		for (int i = 0; i < tweens.Length; i++)
		{
			if (tweens[i] == this || !tweens[i])
				continue;

			m_Curves.AddRange(tweens[i].m_Curves);
			DestroyImmediate(tweens[i]);
		}
	}

	#endregion

	/// <summary>
	/// 开始新的一个回合， 只将列表中的第一个回合进行预初始化
	/// </summary>
	void StartRound(bool makeCopy)
	{
		// Walks m_Curves from the end, so listUsedCurve holds curves in reverse inspector order.
		// makeCopy is true only for the first round started by Play; later rounds from OnRoundOver
		// reuse any copies already made.
		for (int i = m_Curves.Count - 1; i >= 0; i--)
		{
			Tweener curve = m_Curves[i];

			if ((curveNameFilter != null && !curveNameFilter.FilterTarget(curve)) || !IsTweenerEffect(curve))
				continue;

			if(makeCopy)
				curve.MakeCopy();

			listUsedCurve.Add(curve);
		}

		// The round's direction, duration and speed come from listRound[0]. A backward round uses
		// m_ForbackTime; every other mode uses m_ForwardTime.
		curPlayMode = listRound[0];
		// Counts rounds started over the controller's lifetime, so a Play with two rounds raises
		// it by 2.
		playCounter++;

		playTime = 0;
		curPlayTimeSpan = curPlayMode != PlayMode.forback ? m_ForwardTime : m_ForbackTime;
		tweenSpeed = 1 / curPlayTimeSpan;
	}

	#region Play

	/// <summary>
	/// 自动重新初始化开始播放
	/// </summary>
	/// <param name="values">可以播放多回合可以选择多个值要写完整：Play(RoundType.forward, RoundType.forback); 那么forward播完再forback</param>
	/// <returns>如果成功返回可播放曲线条数，不成功返回0</returns>
	public int Play(params PlayMode[] values)
	{
		// An empty round list fails with 0. Only the first round is prepared here; OnRoundOver
		// starts the rest.
		if (values.Length == 0 || !Init())
			return 0;

		// Because this list is cleared first, a Play on an inactive GameObject leaves nothing
		// running, even though listRound keeps its old entries.
		listUsedCurve.Clear();	//清空列表
		curveNameFilter = null;

		int nCurveCount = 0;
		// activeSelf checks only this object's own flag, not its parents'.
		if (gameObject.activeSelf && values.Length > 0)
		{
			listRound.Clear();
			listRound.AddRange(values);

			//确定有无资格播放

			StartRound(true);//开始第一回合的初始化
			// The component runs Update only when at least one curve qualified.
			enabled = listUsedCurve.Count > 0;
			nCurveCount = listUsedCurve.Count;


			// With no curves, Interrupt clears the rounds. Otherwise the first mode is applied at
			// ratio 0 right away, so targets jump to their start state this frame rather than on
			// the first Update.
			if (nCurveCount == 0)	//曲线个数等于0 播放失败
				Interrupt();
			else //动画播放成功了
				SetTargetStat(values[0], 0f);
		}

		return nCurveCount;
	}

	/// <summary>
	/// 自动重新初始化开始播放
	/// </summary>
	/// <param name="filter">需要操作的Filter,能获取不同状态下操作的曲线</param>
	/// <param name="values">可以播放多回合可以选择多个值要写完整：Play(RoundType.forward, RoundType.forback); 那么forward播完再forback</param>
	/// <returns>如果成功返回可播放曲线条数，不成功返回0</returns>
	public int Play(IFilter<string> filter, params PlayMode[] values)
	{
		if (values.Length == 0 || !Init())
			return 0;

		// The name filter is wrapped so StartRound can test whole Tweeners by their name. A null
		// filter admits all curves.
		curveNameFilter = filter != null ? new TweenNameFilter(filter) : null;
		listUsedCurve.Clear();	//清空列表

		int nCurveCount = 0;
		if (gameObject.activeSelf && values.Length > 0)
		{
			listRound.Clear();
			listRound.AddRange(values);

			//确定有无资格播放

			StartRound(true);	//开始第一回合的初始化
			enabled = listUsedCurve.Count > 0;
			nCurveCount = listUsedCurve.Count;

			if (nCurveCount == 0)	//曲线个数等于0 播放失败
				Interrupt();
			else //动画播放成功了
				SetTargetStat(values[0], 0f);
		}

		return nCurveCount;
	}

	/// <summary>
	/// 以非空Filter播放动画曲线，注意需要Filter的复用情况
	/// </summary>
	/// <param name="curvesFilter">曲线过滤器</param>
	/// <param name="values">播放的回合</param>
	/// <returns>如果成功返回可播放曲线条数，不成功返回0</returns>
	public int PlayWithFilter(IFilter<Tweener> curvesFilter, params PlayMode[] values)
	{
		if (values.Length == 0 || !Init())
			return 0;

		// The caller's filter object is stored as is and queried again for every later round. It
		// must not be changed or reused for another Play until this sequence finishes.
		curveNameFilter = curvesFilter;
		listUsedCurve.Clear();	//清空列表

		int nCurveCount = 0;
		if (gameObject.activeSelf && values.Length > 0)
		{
			listRound.Clear();
			listRound.AddRange(values);

			//确定有无资格播放

			StartRound(true);	//开始第一回合的初始化
			enabled = listUsedCurve.Count > 0;
			nCurveCount = listUsedCurve.Count;

			if (nCurveCount == 0)	//曲线个数等于0 播放失败
				Interrupt();
			else //动画播放成功了
				SetTargetStat(values[0], 0f);
		}

		return nCurveCount;
	}

	#endregion

	/// <summary>
	/// 中断并不会回归到最初的状态，也不会回归到最后的状态
	/// </summary>
	public void Interrupt()
	{
		// Leaves targets where they are. Only effect_revoke curves still running are pushed to
		// ratio 1, so their stop call can still fire; every running curve then loses its copy and
		// goes back to its real target.
		if (listRound.Count > 0)
		{
			//恢复原始状态
			PlayMode curPlayMode = listRound[0];
			for (int i = listUsedCurve.Count - 1; i >= 0; i--)
			{
				Tweener curve = listUsedCurve[i];

				if (curve.type == TweenType.effect_revoke)
					curve.SetTargetStat(curPlayMode, 1);

				curve.DeleteCopy();
			}
		}
		// With no pending rounds, only the lists are cleared and the component disabled. OnDestroy
		// calls this whatever the state.
		listRound.Clear();
		listUsedCurve.Clear();
		enabled = false;
	}

	void OnRoundOver()
	{
		// The finished round is removed before the callbacks run, so isLast is true exactly when
		// no further round is queued.
		if (listRound.Count > 0)
		{
			PlayMode curMode = listRound[0];
			listRound.RemoveAt(0);

			if (onRoundOver != null)
				onRoundOver(curMode, listRound.Count == 0);

			if (onTweenCB != null)
				onTweenCB(this);

			// After the last round the component disables itself. With autoRemove it also destroys
			// the whole GameObject, not just this component. Otherwise the next round starts
			// without making new copies.
			if (listRound.Count == 0)
			{
				enabled = false;
				if (autoRemove)
					Destroy(gameObject);
			}
			else
				StartRound(false);
		}
	}


	#region Get Tween

	/// <summary>
	/// 通过类型获取同类型的tween集合，名字
	/// </summary>
	public List<Tweener> GetCurves(TweenType type)
	{
		// Returns a new list on each call. Matching is by exact type, so a type field holding
		// several bits never matches a single type.
		List<Tweener> curves = new List<Tweener>();
		for (int i = 0; i < m_Curves.Count; i++)
		{
			Tweener tween = m_Curves[i];
			if (tween.type == type)
				curves.Add(tween);
		}

		return curves;
	}

	/// <summary>
	/// Returns the first curve in inspector order whose name passes the filter. A null filter
	/// returns the first curve; an empty list or no match returns null.
	/// </summary>
	public Tweener GetCurve(IFilter<string> filter)
	{
		for (int i = 0; i < m_Curves.Count; i++)
		{
			Tweener tween = m_Curves[i];
			if (filter != null && !filter.FilterTarget(tween.name))
				continue;

			return tween;
		}

		return null;
	}

	/// <summary>
	/// The same first-match search, limited to one exact type.
	/// </summary>
	public Tweener GetCurve(TweenType type, IFilter<string> filter)
	{
		for (int i = 0; i < m_Curves.Count; i++)
		{
			Tweener tween = m_Curves[i];
			if (tween.type != type)
				continue;

			if (filter != null && !filter.FilterTarget(tween.name))
				continue;

			return tween;
		}

		return null;
	}

	/// <summary>
	/// Collects every curve of the exact type whose name passes the filter into a new list. A null
	/// filter keeps all curves of that type.
	/// </summary>
	public List<Tweener> GetCurves(TweenType type, IFilter<string> filter)
	{
		List<Tweener> curves = new List<Tweener>();
		for (int i = 0; i < m_Curves.Count; i++)
		{
			Tweener tween = m_Curves[i];
			if (tween.type != type)
				continue;

			if (filter != null && !filter.FilterTarget(tween.name))
				continue;

			curves.Add(tween);
		}

		return curves;
	}

	/// <summary>
	/// Collects every curve whose name passes the filter. With a null filter the result is a fresh
	/// copy of m_Curves.
	/// </summary>
	public List<Tweener> GetCurves(IFilter<string> filter)
	{
		List<Tweener> curves = new List<Tweener>();
		for (int i = 0; i < m_Curves.Count; i++)
		{
			Tweener tween = m_Curves[i];
			if (filter != null && !filter.FilterTarget(tween.name))
				continue;

			curves.Add(tween);
		}

		return curves;
	}

	#endregion

	/// <summary>
	/// Maps ratio onto the span between the first and last key times, then normalises the result
	/// against the first and last key values. Example: keys (0, 10) and (2, 30) with ratio 0.5 give
	/// time 1; a straight curve gives 20, returned as (20-10)/(30-10) = 0.5. If both end values are
	/// equal, as in a 0→1→0 bounce, the raw offset from the first value is returned, e.g. 1 at the
	/// peak. Needs at least one key.
	/// </summary>
	float EvaluateCurve(AnimationCurve curve, float ratio)
	{
		Keyframe[] keys = curve.keys;
		float startime = keys[0].time;
		float endtime = keys[keys.Length - 1].time;
		//把传进来的ratio的0~1份比，转换到曲线的[0,1]区间(从最前的点开始算 end - start)，原本就[0,1],除数为1
		float time = Mathf.Lerp(startime, endtime, ratio);

		float head = keys[0].value;
		float tail = keys[keys.Length - 1].value;
		float value = curve.Evaluate(time);

		if (head == tail)
			return value - head;

		return (value - head) / (tail - head);
	}

	#region pProcessor

	/// <summary>
	/// Reports the component's enabled flag, which Play sets on success and which Update, Interrupt
	/// and the last OnRoundOver clear.
	/// </summary>
	public bool OnProcess(ProcessMono processor)
	{
		return enabled;
	}

	#endregion

	/// <summary>
	/// Destroys copies of targets made for the current round along with the controller.
	/// </summary>
	void OnDestroy()
	{
		Interrupt();
	}


	#region 数据结构

	/// <summary>
	/// Only two underlying values exist. Forward, Plain, Normal and once equal forward, and Reverse
	/// equals forback, so comparing against any alias gives the same result.
	/// </summary>
	public enum PlayMode { forward = 0x00, forback = 0x01, Forward = forward, Reverse = forback, Plain = forward, Normal = forward, once = forward };
	public delegate void VoidDelegate(PlayMode playMode, bool isLast);   //一个回合结束了的回调(是否为最后一回合?)
	public delegate void TweenDelegate(TweenCtrl tween);

	/// <summary>
	/// Each type is its own bit, so ResetTargetStat and SetTargetFinalStat can select several types
	/// with one OR-ed mask, e.g. position|rotation = 9. Tweener.AplyTarget builds a handler for
	/// each named single bit; none, or a combined value, gets no handler.
	/// </summary>
	public enum TweenType
	{
		none = 0x00000,
		position = 0x00001,
		scale = 0x00002,
		alpha = 0x00004,
		rotation = 0x00008,
		alpha_children = 0x00010,
		iTween_call = 0x00020,
		material_tween = 0x00040,
		effect_call = 0x00080,
		effect_revoke = 0x00100,
		animator_triger = 0x00200,
		animator_switch = 0x00400,
		sound_effect = 0x00800,
		scroll_panel = 0x01000,
		send_message = 0x02000,
		object_trigger = 0x04000,
		stay = 0x08000,
		color = 0x10000,
		frame_animator = 0x20000,
	}

	/// <summary>
	/// Serialized description of one curve: what it acts on, its from/to values, its time range on
	/// the 0..1 ratio axis for each direction, and its easing curves. The actual work is done by a
	/// nested handler that AplyTarget builds and caches in aply.
	/// </summary>
	[System.Serializable]
	public class Tweener
	{
		public string name;	//属性名
		public Transform m_Target;	//pTween作用的目标，建议后期使用的大量东西直接设置曲线作用的对象

		/// <summary>
		/// The target as it was the first time MakeCopy ran. DeleteCopy puts m_Target back to it.
		/// </summary>
		public Transform realTarget;
		/// <summary>
		/// The clone MakeCopy creates when m_CopyTarget is set. DeleteCopy destroys it.
		/// </summary>
		public Transform copyTarget;
		public bool m_CopyTarget;

		List<UIRect> rectList;

		//类型
		public TweenType type;	//曲线类型
		/// <summary>
		/// Clearing this at runtime drops the curve from the running round on the next Update and
		/// excludes it from later rounds.
		/// </summary>
		public bool enabled = true;//开启自己

		//收集范围
		public Vector3 from;
		public Vector4 from4;	//from向量
		public Transform fromT;	//和对象变换的相对变化位置
		public Vector3[] lerpPoints;//用于插值的点
		public Vector3 to;
		public Vector4 to4; 	//to向量
		public Transform toT;	//和对象变换的相对变化位置

		//时间轴
		public Vector2 forwardTimeRange = new Vector2(0f, 1f);
		public Vector2 forbackTimeRange = new Vector2(0f, 1f);

		/// <summary>
		/// If only one of the two curves is usable, the handlers' AplyTarget copies it into the
		/// other field, so both then hold the same AnimationCurve object.
		/// </summary>
		public AnimationCurve forwardCurve;	    //正播曲线
		public AnimationCurve forbackCurve;	    //回播曲线

		public bool m_MaskX;
		public bool m_MaskY;
		public bool m_MaskZ;
		public bool m_Smooth;	//平滑过度
		public bool m_IgnoreStart;
		/// <summary>
		/// The id the sound and effect handlers pass to AudioSystem or EffectManager.
		/// </summary>
		public int m_Integer;
		public Material m_Material;
		/// <summary>
		/// Depending on type, this holds the animator parameter, the message method name, the
		/// material property, the iTween event name, the frame animation name, or, for
		/// effect_revoke, the name of the curves to stop.
		/// </summary>
		public string m_StrValue;
		public string param { get { return m_StrValue; } set { m_StrValue = value; } }
		public string method { get { return m_StrValue; } set { m_StrValue = value; } }
		public string m_StrValue2;

		public string LogName { get { return m_StrValue2; } set { m_StrValue2 = value; } }


		//内部数据类型及方法

		/// <summary>
		/// 兼容TweenStat,临时的,现在还是传TweenCtrl到回调
		/// </summary>
		public PlayMode CurPlayMode
		{
			get
			{
				return curPlayMode;
			}
		}
		PlayMode curPlayMode;

		/// <summary>
		/// Twice the handler's local progress, clamped to 1. Smooth mode blends the live value
		/// toward the curve value by this amount, so it reaches the curve value halfway through the
		/// curve's range.
		/// </summary>
		float smoothRatio;	//平滑补偿系数
		iTweenEvent ievent;
		/// <summary>
		/// Latch shared by the trigger handlers. It is set while the ratio is before the trigger
		/// point or at the round's start, and cleared when the action fires, so each action fires
		/// once per crossing.
		/// </summary>
		bool touchable;
		Effect effect;
		AudioSystem.Audio sound;

		/// <summary>
		/// realTarget is captured only the first time, so later retargeting does not change what
		/// DeleteCopy restores. Copying applies only when type lies within the position, scale and
		/// rotation bits; any other type keeps acting on the real target.
		/// </summary>
		public void MakeCopy()
		{
			if (!realTarget)
				realTarget = m_Target;

			if (m_CopyTarget && (type & (TweenType.position | TweenType.scale | TweenType.rotation)) == type)
			{
				if (!copyTarget && realTarget)
				{
					// An existing copy is reused. The clone is forced active even if the source
					// was inactive.
					copyTarget = ComponentToolkit.Copy(realTarget.gameObject).transform;
					copyTarget.gameObject.SetActive(true);
				}
				m_Target = copyTarget;
			}
		}

		public void DeleteCopy()
		{
			// Unity's Destroy is deferred to the end of the frame. m_Target is switched away at
			// once, so this curve no longer drives the clone.
			if (copyTarget)
			{
				GameObject.Destroy(copyTarget.gameObject);
				copyTarget = null;
			}

			if (realTarget)
				m_Target = realTarget;
		}

		#region 动画管理

		public Effect Effect { get { return effect; } }	//特效类型的曲线会带一个创建好的特效实例以供后面回收工作


		Tween aply;

		/// <summary>
		/// 根据曲线类型创建并应用动画处理器
		/// </summary>
		/// <returns>是否可用</returns>
		public bool AplyTarget()
		{
			// The cached handler is kept only while the type is unchanged and its own check still
			// passes. Otherwise a fresh handler replaces it, discarding its snapshotted from/to
			// values and cached components.
			if (aply != null && aply.type == type && aply.AplyTarget())
				return true;

			Tween changer;
			switch (type)
			{
				case TweenType.alpha:
				case TweenType.alpha_children:
					changer = new AlphaTween(this);
					break;
				case TweenType.scale:
					changer = new ScaleTween(this);
					break;
				case TweenType.position:
					changer = new PositionTween(this);
					break;
				case TweenType.rotation:
					changer = new RotationTween(this);
					break;
				case TweenType.iTween_call:
					changer = new iTweenCall(this);
					break;
				case TweenType.material_tween:
					changer = new MaterialTween(this);
					break;
				case TweenType.effect_call:
					changer = new EffectCall(this);
					break;
				case TweenType.effect_revoke:
					changer = new EffectRevoke(this);
					break;
				case TweenType.animator_triger:
				case TweenType.animator_switch:
					changer = new AnimatorTrigger(this);
					break;
				case TweenType.sound_effect:
					changer = new SoundCall(this);
					break;
				case TweenType.scroll_panel:
					changer = new ScrollPanelTween(this);
					break;
				case TweenType.color:
					changer = new ColorTween(this);
					break;
				case TweenType.send_message:
					changer = new MessageTween(this);
					break;
				case TweenType.stay:	//维持状态
					changer = new StayTween(this);
					break;
				case TweenType.object_trigger:
					changer = new ObjectTriggerTween(this);
					break;
				case TweenType.frame_animator:	// 序列帧动画效果
					changer = new FrameAnimatorTrigger(this);
					break;
				default:
					changer = null;
					break;
			}

			// On failure the cache is cleared, so SetTargetStat on this curve then reports done
			// immediately.
			if (changer == null || !changer.AplyTarget())
			{
				aply = null;
				return false;
			}
			aply = changer;
			return true;
		}

		/// <summary>
		/// Base handler. It stores the type at construction so AplyTarget can spot a later type
		/// change. The default AplyTarget needs a target and at least one usable curve; the default
		/// UpdateStat reports done at once.
		/// </summary>
		abstract class Tween
		{
			private TweenType ut;

			protected Tweener curve;
			public Tween(Tweener caller)
			{
				curve = caller;
				ut = caller.type;
			}

			public TweenType type { get { return ut; } }

			public virtual bool AplyTarget()
			{
				if (!curve.m_Target)
					return false;

				//Fist&Last is not Useful
				if (!MainToolkit.IsCurveUseful(curve.forbackCurve)
					&& !MainToolkit.IsCurveUseful(curve.forwardCurve))
					return false;

				//First use Another If One are Useless
				if (!MainToolkit.IsCurveUseful(curve.forwardCurve))
					curve.forwardCurve = curve.forbackCurve;
				else if (!MainToolkit.IsCurveUseful(curve.forbackCurve))
					curve.forbackCurve = curve.forwardCurve;

				return true;
			}

			public virtual bool UpdateStat(PlayMode playMode, float ratio)
			{
				return true;
			}
		}

		/// <summary>
		/// Changes nothing and only holds the round open. Forward, it reports done once ratio
		/// reaches forwardTimeRange.y. Backward, it reports done while ratio is at or below
		/// forbackTimeRange.x, compared without the 1 - ratio inversion the trigger handlers use.
		/// </summary>
		class StayTween : Tween
		{
			public StayTween(Tweener caller) : base(caller) { }

			public override bool AplyTarget()
			{
				if (curve == null)
					return false;
				return true;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				if (playMode == PlayMode.forward)
				{
					return ratio >= curve.forwardTimeRange.y;
				}

				return ratio <= curve.forbackTimeRange.x;
			}
		}

		/// <summary>
		/// Switches the target's active flag by from.x and to.x, where non-zero means active.
		/// Forward, a ratio past range x applies from and a ratio past y applies to, and the curve
		/// is done at min(1, y). Example with range (0.2, 0.8), from.x 1 and to.x 0: at ratio 0.1
		/// nothing changes, at 0.5 the object is activated, and at 0.8 it is deactivated and the
		/// curve ends.
		/// </summary>
		class ObjectTriggerTween : Tween
		{
			public ObjectTriggerTween(Tweener caller) : base(caller) { }
			public override bool AplyTarget()
			{
				if (curve == null || !curve.m_Target)
					return false;
				return true;
			}
			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				if (playMode == PlayMode.forward)
				{
					if (ratio >= curve.forwardTimeRange.y && curve.forwardTimeRange.y >= 0)
					{
						bool activeTo = (curve.to.x != 0);
						// The XOR test makes SetActive run only when the flag actually changes.
						if (curve.m_Target.gameObject.activeSelf ^ activeTo)
							curve.m_Target.gameObject.SetActive(activeTo);
					}
					else if (ratio >= curve.forwardTimeRange.x && curve.forwardTimeRange.x >= 0)
					{
						bool activeFrom = (curve.from.x != 0);
						if (curve.m_Target.gameObject.activeSelf ^ activeFrom)
							curve.m_Target.gameObject.SetActive(activeFrom);
					}

					return ratio >= Mathf.Min(1f, curve.forwardTimeRange.y);
				}

				// Backward uses the time left, 1 - ratio, which falls from 1. At or below forback
				// x the from state applies; otherwise, at or below y, the to state applies. The
				// curve is done at max(0, x).
				ratio = 1 - ratio;
				if (ratio <= curve.forbackTimeRange.x && curve.forbackTimeRange.x <= 1)
				{
					bool activeFrom = (curve.from.x != 0);
					if (curve.m_Target.gameObject.activeSelf ^ activeFrom)
						curve.m_Target.gameObject.SetActive(activeFrom);
				}
				else if (ratio <= curve.forbackTimeRange.y && curve.forbackTimeRange.y <= 1)
				{
					bool activeTo = (curve.to.x != 0);
					if (curve.m_Target.gameObject.activeSelf ^ activeTo)
						curve.m_Target.gameObject.SetActive(activeTo);
				}

				return ratio <= Mathf.Max(0, curve.forbackTimeRange.x);
			}
		}


		/// <summary>
		/// AplyTarget requires a method name. Once the ratio reaches the trigger point, this calls
		/// SendMessage on the target's GameObject with this Tweener as the argument and reports
		/// done in the same call, so the message goes out once per round. DontRequireReceiver means
		/// no error if nothing handles it.
		/// </summary>
		class MessageTween : Tween
		{
			public MessageTween(Tweener caller) : base(caller) { }
			public override bool AplyTarget()
			{
				if (curve == null || !curve.m_Target || string.IsNullOrEmpty(curve.m_StrValue))
					return false;
				return true;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				//当前Ratio已经达到了动画过程的要求区间, 通知一次即可
				bool sendMsg = false;
				if (playMode == PlayMode.forward)
					sendMsg = (ratio >= curve.forwardTimeRange.y && curve.forwardTimeRange.y >= 0);
				else
					sendMsg = ((1 - ratio) <= curve.forbackTimeRange.x && curve.forbackTimeRange.x <= 1);

				if (sendMsg && curve.m_Target)
					curve.m_Target.gameObject.SendMessage(curve.m_StrValue, curve, SendMessageOptions.DontRequireReceiver);

				//当前Ratio已经达到了动画过程的要求区间 或者 当前曲线已经播完
				return sendMsg || ratio >= 1;
			}
		}

		/// <summary>
		/// Starts the named animation on the target's FrameAnimator. AplyTarget collapses both
		/// ranges to one point (forward y = x, backward x = y), so the curve ends on the frame it
		/// fires. The component is looked up once and cached.
		/// </summary>
		class FrameAnimatorTrigger : Tween
		{
			FrameAnimator m_pAnimator;
			public FrameAnimatorTrigger(Tweener caller) : base(caller) { }
			public override bool AplyTarget()
			{
				if (!curve.m_Target || string.IsNullOrEmpty(curve.m_StrValue))
					return false;

				curve.forwardTimeRange.y = curve.forwardTimeRange.x;
				curve.forbackTimeRange.x = curve.forbackTimeRange.y;

				if (!m_pAnimator)
					m_pAnimator = curve.m_Target.GetComponent<FrameAnimator>();

				return m_pAnimator;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				// A missing animator, or a trigger point outside 0..1, counts as done, so the
				// round is not held open.
				if (!m_pAnimator)
					return true;

				bool reached;
				if (playMode == PlayMode.forward)
				{
					if (curve.forwardTimeRange.x < 0 || curve.forwardTimeRange.x > 1)
						return true;

					// Example forward with x 0.4: touchable is set at ratio 0 or below 0.4. The
					// animation starts on the first frame at or above 0.4, and the curve reports
					// done on that frame too.
					if (ratio < curve.forwardTimeRange.x || ratio == 0)
						curve.touchable = true;

					if (curve.touchable && ratio >= curve.forwardTimeRange.x)
					{
						curve.touchable = false;
						m_pAnimator.StartAnim(curve.m_StrValue);
					}

					reached = ratio >= Mathf.Min(1, curve.forwardTimeRange.y);
					return reached;
				}

				if (curve.forbackTimeRange.y < 0 || curve.forbackTimeRange.y > 1)
					return true;

				// Backward measures the time left. With y 0.3, the animation starts once ratio
				// reaches 0.7.
				float revRatio2 = 1 - ratio;

				if (revRatio2 > curve.forbackTimeRange.y || revRatio2 == 1)
					curve.touchable = true;

				if (curve.touchable && revRatio2 <= curve.forbackTimeRange.y)
				{
					curve.touchable = false;
					m_pAnimator.StartAnim(curve.m_StrValue);
				}

				reached = revRatio2 <= Mathf.Max(0, curve.forbackTimeRange.x);
				return reached;
			}
		}

		/// <summary>
		/// animator_triger sets an Animator trigger at one point, with its range collapsed as in
		/// the frame handler. animator_switch keeps its range: the bool parameter goes true at
		/// range start and false when the end is reached. For example, forward (0.2, 0.7) holds it
		/// true from ratio 0.2 to 0.7.
		/// </summary>
		class AnimatorTrigger : Tween
		{
			UnityEngine.Animator animator;
			public AnimatorTrigger(Tweener caller) : base(caller) { }
			public bool trigger { get { return type == TweenType.animator_triger; } }
			public bool switcher { get { return type == TweenType.animator_switch; } }
			public override bool AplyTarget()
			{
				if (!curve.m_Target || string.IsNullOrEmpty(curve.m_StrValue))
					return false;

				if (trigger)
				{
					curve.forwardTimeRange.y = curve.forwardTimeRange.x;
					curve.forbackTimeRange.x = curve.forbackTimeRange.y;
				}

				if (!animator)
					animator = curve.m_Target.GetComponent<UnityEngine.Animator>();

				return animator;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				if (!animator)
					return true;

				bool reached;
				if (playMode == PlayMode.forward)
				{
					if (curve.forwardTimeRange.x < 0 || curve.forwardTimeRange.x > 1)
						return true;

					if (ratio < curve.forwardTimeRange.x || ratio == 0)
						curve.touchable = true;

					if (curve.touchable && ratio >= curve.forwardTimeRange.x)
					{
						curve.touchable = false;

						if (trigger)
							animator.SetTrigger(curve.m_StrValue);
						else
							animator.SetBool(curve.m_StrValue, true);
					}

					reached = ratio >= Mathf.Min(1, curve.forwardTimeRange.y);

					// The switch is cleared on the same frame the curve reports done, because done
					// curves are no longer updated.
					if (reached && switcher)
						animator.SetBool(curve.m_StrValue, false);

					return reached;
				}

				if (curve.forbackTimeRange.y < 0 || curve.forbackTimeRange.y > 1)
					return true;

				float revRatio2 = 1 - ratio;

				if (revRatio2 > curve.forbackTimeRange.y || revRatio2 == 1)
					curve.touchable = true;

				if (curve.touchable && revRatio2 <= curve.forbackTimeRange.y)
				{
					curve.touchable = false;

					if (trigger)
						animator.SetTrigger(curve.m_StrValue);
					else
						animator.SetBool(curve.m_StrValue, true);
				}

				reached = revRatio2 <= Mathf.Max(0, curve.forbackTimeRange.x);

				if (reached && switcher)
					animator.SetBool(curve.m_StrValue, false);

				return reached;
			}
		}

		/// <summary>
		/// AplyTarget rejects the curve only when both the forward start and the backward end lie
		/// outside 0..1. At the trigger point, any sound this curve started earlier is stopped, and
		/// m_Integer is played with SwitchType.Fade on the fromT object, or on no object when fromT
		/// is unset.
		/// </summary>
		class SoundCall : Tween
		{
			public SoundCall(Tweener caller) : base(caller) { }

			public override bool AplyTarget()
			{
				//Need If-Else,Remember To Change Last 'OR'
				if (Mathf.Clamp01(curve.forwardTimeRange.x) != curve.forwardTimeRange.x
					&& Mathf.Clamp01(curve.forbackTimeRange.y) != curve.forbackTimeRange.y)
				{
					return false;
				}

				return true;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				GameObject target = curve.fromT ? curve.fromT.gameObject : null;
				if (playMode == PlayMode.forward)
				{
					if (curve.forwardTimeRange.x < 0 || curve.forwardTimeRange.x > 1)
						return true;

					if (ratio < curve.forwardTimeRange.x || ratio == 0)
						curve.touchable = true;

					if (curve.touchable && ratio >= curve.forwardTimeRange.x)
					{
						curve.touchable = false;
						//stop effect
						if (curve.sound != null)
							curve.sound.stop();

						curve.sound = AudioSystem.Instance.play(curve.m_Integer, target, AudioSystem.SwitchType.Fade, null);
					}

					// Done as soon as the ratio reaches the trigger point, so forwardTimeRange.y
					// plays no part. The started sound keeps playing after the curve ends and
					// stays in sound for StopEffect.
					return ratio >= Mathf.Min(1, curve.forwardTimeRange.x);
				}

				if (curve.forbackTimeRange.y < 0 || curve.forbackTimeRange.y > 1)
					return true;

				float revRatio2 = 1 - ratio;

				if (revRatio2 > curve.forbackTimeRange.y || revRatio2 == 1)
					curve.touchable = true;

				if (curve.touchable && revRatio2 <= curve.forbackTimeRange.y)
				{
					curve.touchable = false;
					//stop effect
					if (curve.sound != null)
						curve.sound.stop();

					curve.sound = AudioSystem.Instance.play(curve.m_Integer, target, AudioSystem.SwitchType.Fade, null);
				}

				// Backward, both the trigger and the done test use forbackTimeRange.y.
				return revRatio2 <= Mathf.Max(0, curve.forbackTimeRange.y);
			}
		}

		/// <summary>
		/// Same trigger timing as SoundCall, but it plays effect m_Integer through EffectManager,
		/// passing the fromT and toT objects, and first stops this curve's earlier effect. The
		/// instance stays in effect, so an effect_revoke curve or a replay can stop it.
		/// </summary>
		class EffectCall : Tween
		{
			public EffectCall(Tweener caller) : base(caller) { }
			public override bool AplyTarget()
			{
				//Need If-Else,Remember To Change Last 'OR'
				if (Mathf.Clamp01(curve.forwardTimeRange.x) != curve.forwardTimeRange.x
					&& Mathf.Clamp01(curve.forbackTimeRange.y) != curve.forbackTimeRange.y)
				{
					return false;
				}

				return true;
			}
			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				GameObject fromHost = curve.fromT ? curve.fromT.gameObject : null;
				GameObject toHost = curve.toT ? curve.toT.gameObject : null;

				if (playMode == PlayMode.forward)
				{
					if (curve.forwardTimeRange.x < 0 || curve.forwardTimeRange.x > 1)
						return true;

					if (ratio < curve.forwardTimeRange.x || ratio == 0)
						curve.touchable = true;

					if (curve.touchable && ratio >= curve.forwardTimeRange.x)
					{
						curve.touchable = false;
						//stop effect
						if (curve.effect != null)
							curve.effect.stop();
						curve.effect = EffectManager.Instance.play(curve.m_Integer, fromHost, toHost, null, null, 0);
					}

					return ratio >= Mathf.Min(1, curve.forwardTimeRange.x);
				}

				if (curve.forbackTimeRange.y < 0 || curve.forbackTimeRange.y > 1)
					return true;

				float revRatio2 = 1 - ratio;

				if (revRatio2 > curve.forbackTimeRange.y || revRatio2 == 1)
					curve.touchable = true;

				if (curve.touchable && revRatio2 <= curve.forbackTimeRange.y)
				{
					curve.touchable = false;
					//stop effect
					if (curve.effect != null)
						curve.effect.stop();
					curve.effect = EffectManager.Instance.play(curve.m_Integer, fromHost, toHost, null, null, 0);
				}

				return revRatio2 <= Mathf.Max(0, curve.forbackTimeRange.y);
			}

			
		}

		/// <summary>
		/// Finds the TweenCtrl on the target. At its trigger point, it stops the effect and sound
		/// held by every curve of that controller whose name equals m_StrValue. The controller
		/// lookup is cached, and the curve is excluded when none is found.
		/// </summary>
		class EffectRevoke : Tween
		{
			TweenCtrl tweenCtrl;
			public EffectRevoke(Tweener caller) : base(caller) { }
			public override bool AplyTarget()
			{
				if (!curve.m_Target)
					return false;

				//Need If-Else,Remember To Change Last 'OR'
				if (Mathf.Clamp01(curve.forwardTimeRange.x) != curve.forwardTimeRange.x
					&& Mathf.Clamp01(curve.forbackTimeRange.y) != curve.forbackTimeRange.y)
				{
					return false;
				}

				if (!tweenCtrl)
					tweenCtrl = curve.m_Target.GetComponent<TweenCtrl>();

				return tweenCtrl;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				if (playMode == PlayMode.forward)
				{
					if (curve.forwardTimeRange.x < 0 || curve.forwardTimeRange.x > 1)
						return true;

					if (ratio < curve.forwardTimeRange.x || ratio == 0)
						curve.touchable = true;

					if (curve.touchable && ratio >= curve.forwardTimeRange.x)
					{
						curve.touchable = false;
						curve.StopEffect(tweenCtrl, curve.m_StrValue);
					}

					return ratio >= Mathf.Min(1, curve.forwardTimeRange.x);
				}

				if (curve.forbackTimeRange.y < 0 || curve.forbackTimeRange.y > 1)
					return true;

				float revRatio2 = 1 - ratio;

				if (revRatio2 > curve.forbackTimeRange.y || revRatio2 == 1)
					curve.touchable = true;

				if (curve.touchable && revRatio2 <= curve.forbackTimeRange.y)
				{
					curve.touchable = false;
					curve.StopEffect(tweenCtrl, curve.m_StrValue);
				}

				return revRatio2 <= Mathf.Max(0, curve.forbackTimeRange.y);
			}
		}

		/// <summary>
		/// Looks up the iTween event named m_StrValue on the target once and caches it on the
		/// Tweener, so a rebuilt handler reuses it. The event plays at the trigger point with the
		/// same timing as SoundCall and then runs on its own after the curve ends.
		/// </summary>
		class iTweenCall : Tween
		{
			public iTweenCall(Tweener caller) : base(caller) { }

			public override bool AplyTarget()
			{
				if (!curve.m_Target)
					return false;

				//Need If-Else,Remember To Change Last 'OR'
				if (Mathf.Clamp01(curve.forwardTimeRange.x) != curve.forwardTimeRange.x
					&& Mathf.Clamp01(curve.forbackTimeRange.y) != curve.forbackTimeRange.y)
				{
					return false;
				}

				if (!curve.ievent)
					curve.ievent = iTweenEvent.GetEvent(curve.m_Target.gameObject, curve.m_StrValue);
				return curve.ievent;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				if (playMode == PlayMode.forward)
				{
					if (curve.forwardTimeRange.x < 0 || curve.forwardTimeRange.x > 1)
						return true;

					if (ratio < curve.forwardTimeRange.x || ratio == 0)
						curve.touchable = true;

					if (curve.touchable && ratio >= curve.forwardTimeRange.x)
					{
						curve.touchable = false;
						curve.ievent.Play();
					}

					return ratio >= Mathf.Min(1, curve.forwardTimeRange.x);
				}

				if (curve.forbackTimeRange.y < 0 || curve.forbackTimeRange.y > 1)
					return true;

				float revRatio2 = 1 - ratio;

				if (revRatio2 > curve.forbackTimeRange.y || revRatio2 == 1)
					curve.touchable = true;

				if (curve.touchable && revRatio2 <= curve.forbackTimeRange.y)
				{
					curve.touchable = false;
					curve.ievent.Play();
				}

				return revRatio2 <= Mathf.Max(0, curve.forbackTimeRange.y);
			}
		}

		/// <summary>
		/// Interpolates the target UIPanel's panelOffset between from4 and to4. The curve is
		/// excluded when the target has no UIPanel.
		/// </summary>
		class ScrollPanelTween : Tween
		{
			UIPanel panel;
			public ScrollPanelTween(Tweener caller) : base(caller) { }
			public override bool AplyTarget()
			{
				if (!curve.m_Target)
					return false;

				if (!MainToolkit.IsCurveUseful(curve.forbackCurve) && !MainToolkit.IsCurveUseful(curve.forwardCurve))
					return false;

				//First use Another If One are Useless
				if (!MainToolkit.IsCurveUseful(curve.forwardCurve))
					curve.forwardCurve = curve.forbackCurve;
				else if (!MainToolkit.IsCurveUseful(curve.forbackCurve))
					curve.forbackCurve = curve.forwardCurve;

				if (!panel)
					panel = curve.m_Target.GetComponent<UIPanel>();

				if (!panel)
					return false;

				return true;
			}

			Vector4 fromVector;
			Vector4 toVector;
			void ResetFromTo()
			{
				fromVector = curve.from4;
				toVector = curve.to4;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				Vector2 range = playMode != PlayMode.forback ? curve.forwardTimeRange : curve.forbackTimeRange;
				// Local progress within the curve's range. With range (0.25, 0.75), a round ratio
				// of 0.5 gives 0.5, ratio 0.1 gives 0 and 0.9 gives 1. reached turns true only at
				// 1, so the curve ends once the ratio passes the range end.
				float cRatio = Mathf.Clamp01((ratio - range.x) / (range.y - range.x));
				bool reached = cRatio == 1;//当前Ratio有没有已经超出时间轴的第二个时间点

				curve.smoothRatio = Mathf.Clamp01(cRatio * 2);   //平滑补偿系数，由安插动画时间*2，如安插时间为0.2s，原始时间1s，那么这部分就0.2，剩下的部分就是保持纯正的动画

				// from/to are copied whenever local progress is 0: on the frame Play applies ratio
				// 0, and on every frame before the range starts. Edits made before the range
				// begins are therefore picked up.
				if (cRatio == 0)//当前时间比小于等于0，即要初始化 "from"、"to"的位置,避免控制during时间轴时无法正常初始化
					ResetFromTo();

				// Backward rounds reverse the same rising local progress, so the curve is read
				// from its last key back to its first.
				if (playMode == PlayMode.forback)
					cRatio = 1 - cRatio;

				//Get Lerp Value ,,,
				Vector4 curVector, from, to;

				AnimationCurve playCurve = playMode != PlayMode.forback ? curve.forwardCurve : curve.forbackCurve;
				float value = curve.EvaluateCurve(playCurve, cRatio);

				curVector = panel.panelOffset;
				from = fromVector;
				to = toVector;
				//Apply Lerp To FORM Now...
				if (curve.m_Smooth)
					curVector = Vector4.Lerp(curVector, MainToolkit.KValue(from, to, value), curve.smoothRatio);
				else if (curve.m_IgnoreStart)
				{
					if (playMode == PlayMode.forback)
						curVector = MainToolkit.KValue(from, curVector, value);
					else
						curVector = MainToolkit.KValue(curVector, to, value);
				}
				else
					curVector = MainToolkit.KValue(from, to, value);

				panel.panelOffset = curVector;

				return reached;
			}
		}

		/// <summary>
		/// Same flow as the panel handler, applied to the target UIWidget's colour as a 4-vector
		/// from from4 to to4.
		/// </summary>
		class ColorTween : Tween
		{
			UIWidget widget;
			public ColorTween(Tweener caller) : base(caller) { }
			public override bool AplyTarget()
			{
				if (!curve.m_Target)
					return false;

				if (!MainToolkit.IsCurveUseful(curve.forbackCurve) && !MainToolkit.IsCurveUseful(curve.forwardCurve))
					return false;

				//First use Another If One are Useless
				if (!MainToolkit.IsCurveUseful(curve.forwardCurve))
					curve.forwardCurve = curve.forbackCurve;
				else if (!MainToolkit.IsCurveUseful(curve.forbackCurve))
					curve.forbackCurve = curve.forwardCurve;

				if (!widget)
					widget = curve.m_Target.GetComponent<UIWidget>();

				if (!widget)
					return false;
				return true;
			}

			Vector4 fromVector;
			Vector4 toVector;
			void ResetFromTo()
			{
				fromVector = curve.from4;
				toVector = curve.to4;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				Vector2 range = playMode != PlayMode.forback ? curve.forwardTimeRange : curve.forbackTimeRange;
				float cRatio = Mathf.Clamp01((ratio - range.x) / (range.y - range.x));
				bool reached = cRatio == 1;//当前Ratio有没有已经超出时间轴的第二个时间点

				curve.smoothRatio = Mathf.Clamp01(cRatio * 2);   //平滑补偿系数，由安插动画时间*2，如安插时间为0.2s，原始时间1s，那么这部分就0.2，剩下的部分就是保持纯正的动画

				if (cRatio == 0)//当前时间比小于等于0，即要初始化 "from"、"to"的位置,避免控制during时间轴时无法正常初始化
					ResetFromTo();

				if (playMode == PlayMode.forback)
					cRatio = 1 - cRatio;

				//Get Lerp Value ,,,
				Vector4 curVector, from, to;

				AnimationCurve playCurve = playMode != PlayMode.forback ? curve.forwardCurve : curve.forbackCurve;
				float value = curve.EvaluateCurve(playCurve, cRatio);

				curVector = (Vector4)widget.colour;
				from = fromVector;
				to = toVector;
				//Apply Lerp To FORM Now...
				if (curve.m_Smooth)
					curVector = Vector4.Lerp(curVector, MainToolkit.KValue(from, to, value), curve.smoothRatio);
				else if (curve.m_IgnoreStart)
				{
					if (playMode == PlayMode.forback)
						curVector = MainToolkit.KValue(from, curVector, value);
					else
						curVector = MainToolkit.KValue(curVector, to, value);
				}
				else
					curVector = MainToolkit.KValue(from, to, value);

				widget.colour = (Color)curVector;

				return reached;
			}
		}

		/// <summary>
		/// Animates one float property of m_Material, named by m_StrValue, between from.x and to.x.
		/// The other components are ignored, and no target transform is needed.
		/// </summary>
		class MaterialTween : Tween
		{
			public MaterialTween(Tweener caller) : base(caller) { }

			//原本数据,方便 m_Smooth=false m_IgnoreStart=true的情况
			Vector3 fromVector;	//-更改数据源
			Vector3 toVector;	//-更改数据源

			void ResetFromTo()
			{
				fromVector = curve.from;
				toVector = curve.to;
			}

			public override bool AplyTarget()
			{
				if (!curve.m_Material || string.IsNullOrEmpty(curve.m_StrValue))
					return false;

				if (!MainToolkit.IsCurveUseful(curve.forbackCurve) && !MainToolkit.IsCurveUseful(curve.forwardCurve))
					return false;

				if (!MainToolkit.IsCurveUseful(curve.forwardCurve))
					curve.forwardCurve = curve.forbackCurve;
				else if (!MainToolkit.IsCurveUseful(curve.forbackCurve))
					curve.forbackCurve = curve.forwardCurve;

				return true;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				Vector2 range = playMode != PlayMode.forback ? curve.forwardTimeRange : curve.forbackTimeRange;
				float cRatio = Mathf.Clamp01((ratio - range.x) / (range.y - range.x));
				bool reached = cRatio == 1;	//当前Ratio有没有已经超出时间轴的第二个时间点

				curve.smoothRatio = Mathf.Clamp01(cRatio * 2);   //平滑补偿系数，由安插动画时间*2，如安插时间为0.2s，原始时间1s，那么这部分就0.2，剩下的部分就是保持纯正的动画

				if (cRatio == 0) //当前时间比小于等于0，即要初始化 "from"、"to"的位置,避免控制during时间轴时无法正常初始化
					ResetFromTo();

				if (playMode == PlayMode.forback)
					cRatio = 1 - cRatio;

				//Get Lerp Value
				float fromTar = curve.m_Material.GetFloat(curve.m_StrValue);
				AnimationCurve playCurve = playMode != PlayMode.forback ? curve.forwardCurve : curve.forbackCurve;
				float value = curve.EvaluateCurve(playCurve, cRatio);

				if (curve.m_Smooth)
				{
					value = Mathf.Lerp(fromVector.x, toVector.x, value);
					curve.m_Material.SetFloat(curve.m_StrValue, Mathf.Lerp(fromTar, value, curve.smoothRatio));
				}
				else if (curve.m_IgnoreStart)
				{
					if (playMode == PlayMode.forback)
						value = Mathf.Lerp(fromVector.x, fromTar, value);
					else
						value = Mathf.Lerp(fromTar, toVector.x, value);

					curve.m_Material.SetFloat(curve.m_StrValue, value);
				}
				else
				{
					value = Mathf.Lerp(fromVector.x, toVector.x, value);
					curve.m_Material.SetFloat(curve.m_StrValue, value);
				}

				return reached;
			}
		}

		/// <summary>
		/// Works on local Euler angles. ChangeVector combines the current angles with from and with
		/// to using the mask flags, and the interpolated result is turned back into a quaternion.
		/// </summary>
		class RotationTween : Tween
		{
			Vector3 fromVector;
			Vector3 toVector;

			#region Methods
			public RotationTween(Tweener caller) : base(caller) { }
			void ResetFromTo()
			{
				fromVector = curve.from;
				toVector = curve.to;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				Vector2 range = playMode != PlayMode.forback ? curve.forwardTimeRange : curve.forbackTimeRange;
				float cRatio = Mathf.Clamp01((ratio - range.x) / (range.y - range.x));
				bool reached = cRatio == 1; //当前Ratio有没有已经超出时间轴的第二个时间点
				curve.smoothRatio = Mathf.Clamp01(cRatio * 2);   //平滑补偿系数，由安插动画时间*2，如安插时间为0.2s，原始时间1s，那么这部分就0.2，剩下的部分就是保持纯正的动画
				if (cRatio == 0) //当前时间比小于等于0，即要初始化 "from"、"to"的位置,避免控制during时间轴时无法正常初始化
					ResetFromTo();

				if (playMode == PlayMode.forback)
					cRatio = 1 - cRatio;

				// 曲线操作
				Vector3 sourceX, from, to;
				AnimationCurve playCurve = playMode != PlayMode.forback ? curve.forwardCurve : curve.forbackCurve;
				float value = curve.EvaluateCurve(playCurve, cRatio);	// 重新在 Curve 上计算此时间段曲线值

				// 坐标变换
				sourceX = curve.m_Target.localRotation.eulerAngles;
				from = MainToolkit.ChangeVector(sourceX, fromVector, curve.m_MaskX, curve.m_MaskY, curve.m_MaskZ);
				to = MainToolkit.ChangeVector(sourceX, toVector, curve.m_MaskX, curve.m_MaskY, curve.m_MaskZ);

				// 坐标设置
				if (curve.m_Smooth)
					curve.m_Target.localRotation = Quaternion.Euler(Vector3.Lerp(sourceX, MainToolkit.KValue(from, to, value), curve.smoothRatio));
				else if (curve.m_IgnoreStart)
				{
					if (playMode == PlayMode.forback)
						curve.m_Target.localRotation = Quaternion.Euler(MainToolkit.KValue(from, sourceX, value));
					else
						curve.m_Target.localRotation = Quaternion.Euler(MainToolkit.KValue(sourceX, to, value));
				}
				else
					curve.m_Target.localRotation = Quaternion.Euler(MainToolkit.KValue(from, to, value));

				return reached;
			}

			#endregion
		}

		/// <summary>
		/// Same flow as RotationTween, applied to localScale, with from/to masked against the
		/// current scale each frame.
		/// </summary>
		class ScaleTween : Tween
		{
			Vector3 fromVector;
			Vector3 toVector;

			#region Methods
			public ScaleTween(Tweener caller) : base(caller) { }
			void ResetFromTo()
			{
				fromVector = curve.from;
				toVector = curve.to;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				Vector2 range = playMode != PlayMode.forback ? curve.forwardTimeRange : curve.forbackTimeRange;
				float cRatio = Mathf.Clamp01((ratio - range.x) / (range.y - range.x));
				bool reached = cRatio == 1; //当前Ratio有没有已经超出时间轴的第二个时间点
				curve.smoothRatio = Mathf.Clamp01(cRatio * 2);
				//平滑补偿系数，由安插动画时间*2，如安插时间为0.2s，原始时间1s，
				//那么这部分就0.2，剩下的部分就是保持纯正的动画
				if (cRatio == 0) //当前时间比小于等于0，即要初始化 "from"、"to"的位置,避免控制during时间轴时无法正常初始化
					ResetFromTo();

				if (playMode == PlayMode.forback)
					cRatio = 1 - cRatio;

				Vector3 sourceS, from, to;

				AnimationCurve playCurve = playMode != PlayMode.forback ? curve.forwardCurve : curve.forbackCurve;
				float value = curve.EvaluateCurve(playCurve, cRatio);

				sourceS = curve.m_Target.localScale;
				from = MainToolkit.ChangeVector(sourceS, fromVector, curve.m_MaskX, curve.m_MaskY, curve.m_MaskZ);
				to = MainToolkit.ChangeVector(sourceS, toVector, curve.m_MaskX, curve.m_MaskY, curve.m_MaskZ);

				if (curve.m_Smooth)
					curve.m_Target.localScale = Vector3.Lerp(sourceS, MainToolkit.KValue(from, to, value), curve.smoothRatio);
				else if (curve.m_IgnoreStart)
				{
					if (playMode == PlayMode.forback)
						curve.m_Target.localScale = MainToolkit.KValue(from, sourceS, value);
					else
						curve.m_Target.localScale = MainToolkit.KValue(sourceS, to, value);
				}
				else
					curve.m_Target.localScale = MainToolkit.KValue(from, to, value);

				return reached;
			}

			#endregion
		}

		/// <summary>
		/// Moves localPosition either along a spline through from, lerpPoints and to, or between
		/// from and to. When fromT and toT are set and differ from the target, they supply live
		/// positions converted into the target's parent space each frame, so moving anchors are
		/// followed.
		/// </summary>
		class PositionTween : Tween
		{
			TCRSpline crSpline;	//曲线模拟
			Vector3 fromVector;
			Vector3 toVector;

			#region Methods
			public PositionTween(Tweener caller) : base(caller) { }
			void ResetFromTo(PlayMode playCurve)
			{
				fromVector = curve.from;
				toVector = curve.to;

				//这个判断，p数组中的点只能默认为 start跟 end 之间的点，当作用于 from 位置的 transform 时，所有点要对 from局部坐标系转换到 to 局部坐标系
				if (curve.m_Target == curve.fromT)
				{
					fromVector = curve.m_Target.localPosition + curve.from;
					toVector = curve.toT ? MainToolkit.Position2Local(curve.toT, curve.fromT.parent) : fromVector + curve.to;
				}
				else if (curve.m_Target == curve.toT)
				{
					toVector = curve.m_Target.localPosition + curve.to;
					fromVector = curve.fromT ? MainToolkit.Position2Local(curve.fromT, curve.toT.parent) : toVector - curve.from;
				}

				int lerpCount = curve.lerpPoints == null ? 0 : curve.lerpPoints.Length;
				// The spline is built only while none exists, from the raw from, lerpPoints and
				// to, so two lerp points give a four-point array. It is kept while lerp points
				// exist and dropped when there are none.
				if (crSpline == null && lerpCount > 0)
				{
					Vector3[] crPoints = new Vector3[lerpCount + 2];
					crPoints[0] = curve.from;
					crPoints[lerpCount + 1] = curve.to;
					Array.Copy(curve.lerpPoints, 0, crPoints, 1, lerpCount);
					crSpline = TCRSpline.GetCRSpline(crPoints);
				}
				else if (lerpCount == 0)
					crSpline = null;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				Vector2 range = playMode != PlayMode.forback ? curve.forwardTimeRange : curve.forbackTimeRange;
				float cRatio = Mathf.Clamp01((ratio - range.x) / (range.y - range.x));
				bool reached = cRatio == 1; //当前Ratio有没有已经超出时间轴的第二个时间点
				curve.smoothRatio = Mathf.Clamp01(cRatio * 2);
				if (cRatio == 0) //当前时间比小于等于0，即要初始化 "from"、"to"的位置,避免控制during时间轴时无法正常初始化
					ResetFromTo(playMode);

				if (playMode == PlayMode.forback)
					cRatio = 1 - cRatio;

				Vector3 sourceP, from, to;

				AnimationCurve playCurve = playMode != PlayMode.forback ? curve.forwardCurve : curve.forbackCurve;
				float value = curve.EvaluateCurve(playCurve, cRatio);

				sourceP = curve.m_Target.localPosition;
				//绘制进度
				if (crSpline != null)
				{
					to = crSpline.Lerp(value);
					to = MainToolkit.ChangeVector(sourceP, to, curve.m_MaskX, curve.m_MaskY, curve.m_MaskZ);

					// On the spline path, smooth and ignore-start modes both blend toward the
					// spline point by smoothRatio.
					if (curve.m_Smooth || curve.m_IgnoreStart)
						sourceP = Vector3.Lerp(sourceP, to, curve.smoothRatio);
					else
						sourceP = to;

					curve.m_Target.localPosition = sourceP;
					return reached;
				}

				if (curve.fromT && curve.fromT != curve.m_Target)
					from = MainToolkit.Position2Local(curve.fromT, curve.m_Target.parent);
				else
					from = fromVector;

				if (curve.toT && curve.toT != curve.m_Target)
					to = MainToolkit.Position2Local(curve.toT, curve.m_Target.parent);
				else
					to = toVector;

				from = MainToolkit.ChangeVector(sourceP, from, curve.m_MaskX, curve.m_MaskY, curve.m_MaskZ);
				to = MainToolkit.ChangeVector(sourceP, to, curve.m_MaskX, curve.m_MaskY, curve.m_MaskZ);

				if (curve.m_Smooth)
					curve.m_Target.localPosition = Vector3.Lerp(sourceP, MainToolkit.KValue(from, to, value),
																curve.smoothRatio);
				else if (curve.m_IgnoreStart)
				{
					if (playMode == PlayMode.forback)
						curve.m_Target.localPosition = MainToolkit.KValue(from, sourceP, value);
					else
						curve.m_Target.localPosition = MainToolkit.KValue(sourceP, to, value);
				}
				else
					curve.m_Target.localPosition = MainToolkit.KValue(from, to, value);

				return reached;
			}

			#endregion
		}

		/// <summary>
		/// Drives alpha on UIRect components, using from.x and to.x as the alpha ends.
		/// </summary>
		class AlphaTween : Tween
		{
			Vector3 fromVector;
			Vector3 toVector;

			#region Methods
			public AlphaTween(Tweener caller) : base(caller) { }
			void ResetFromTo()
			{
				fromVector = curve.from;
				toVector = curve.to;
			}

			public override bool AplyTarget()
			{
				if (!curve.m_Target)
					return false;

				if (!MainToolkit.IsCurveUseful(curve.forbackCurve) && !MainToolkit.IsCurveUseful(curve.forwardCurve))
					return false;

				// The list is rebuilt on every AplyTarget. alpha takes the target's own UIRect;
				// alpha_children takes all UIRects under it, including inactive ones. A missing
				// own UIRect still adds a null entry, which the update loop skips.
				if (curve.rectList == null)
					curve.rectList = new List<UIRect>();
				else
					curve.rectList.Clear();

				if (type == TweenType.alpha)	//当前对象
					curve.rectList.Add(curve.m_Target.GetComponent<UIRect>());
				else if (type == TweenType.alpha_children) //当前对象及子对象
					curve.rectList.AddRange(curve.m_Target.GetComponentsInChildren<UIRect>(true));

				if (curve.rectList.Count == 0)
					return false;

				//First use Another If One are Useless
				if (!MainToolkit.IsCurveUseful(curve.forwardCurve))
					curve.forwardCurve = curve.forbackCurve;
				else if (!MainToolkit.IsCurveUseful(curve.forbackCurve))
					curve.forbackCurve = curve.forwardCurve;

				return true;
			}

			public override bool UpdateStat(PlayMode playMode, float ratio)
			{
				Vector2 range = playMode != PlayMode.forback ? curve.forwardTimeRange : curve.forbackTimeRange;
				float cRatio = Mathf.Clamp01((ratio - range.x) / (range.y - range.x));
				bool reached = cRatio == 1;	//当前Ratio有没有已经超出时间轴的第二个时间点

				curve.smoothRatio = Mathf.Clamp01(cRatio * 2);   //平滑补偿系数，由安插动画时间*2，如安插时间为0.2s，原始时间1s，那么这部分就0.2，剩下的部分就是保持纯正的动画

				if (cRatio == 0) //当前时间比小于等于0，即要初始化 "from"、"to"的位置,避免控制during时间轴时无法正常初始化
					ResetFromTo();

				if (playMode == PlayMode.forback)
					cRatio = 1 - cRatio;

				AnimationCurve playCurve = playMode != PlayMode.forback ? curve.forwardCurve : curve.forbackCurve;
				float value = curve.EvaluateCurve(playCurve, cRatio);	// 重新在 Curve 上计算此时间段曲线值

				//设置alpha属性

				#region 调整透明度(UIRect)
				for (int i = curve.rectList.Count - 1; i >= 0; i--)
				{
					// Each rect uses its own live alpha in smooth and ignore-start modes, so rects
					// that start at different alphas converge on the same curve.
					UIRect tar = curve.rectList[i];
					if (!tar)
						continue;

					if (curve.m_Smooth)
						tar.alpha = Mathf.Lerp(tar.alpha,
												  MainToolkit.KValue(fromVector.x, toVector.x, value),
													curve.smoothRatio);
					else if (curve.m_IgnoreStart)
					{
						if (playMode == PlayMode.forback)
							tar.alpha = MainToolkit.KValue(fromVector.x, tar.alpha, value);
						else
							tar.alpha = MainToolkit.KValue(tar.alpha, toVector.x, value);
					}
					else
						tar.alpha = MainToolkit.KValue(fromVector.x, toVector.x, value);


				}
				#endregion
				return reached;
			}

			#endregion
		}

		#endregion

		public void Clean()
		{
			// Until AplyTarget runs again, SetTargetStat treats this curve as done.
			aply = null;
		}

		/// <summary>
		/// 处理动画
		/// </summary>
		/// <returns>结束标记</returns>
		public bool SetTargetStat(PlayMode playMode, float ratio)
		{
			// Records the mode for CurPlayMode readers. A curve without a handler reports done, so
			// it never holds a round open.
			curPlayMode = playMode;
			return aply != null ? aply.UpdateStat(playMode, ratio) : true;
		}

		/// <summary>
		/// 停止特效
		/// </summary>
		/// <param name="target">特效所在的TweenCtrl</param>
		/// <param name="guid">曲线名字</param>
		void StopEffect(TweenCtrl target, string guid)
		{
			// A null controller does nothing. Every curve whose name equals guid has its effect
			// and sound stopped and cleared, so all curves sharing that name are affected.
			if (!target)
				return;

			for (int i = 0; i < target.m_Curves.Count; i++)
			{
				Tweener u3dc = target.m_Curves[i];
				if (u3dc.name != guid)
					continue;

				if (u3dc.effect != null)
				{
					u3dc.effect.stop();
					u3dc.effect = null;
				}

				if (u3dc.sound != null)
				{
					u3dc.sound.stop();
					u3dc.sound = null;
				}
			}
		}

		/// <summary>
		/// The same key-span normalisation as TweenCtrl.EvaluateCurve. Handlers call this copy so
		/// they need no controller reference.
		/// </summary>
		float EvaluateCurve(AnimationCurve curve, float ratio)
		{
			Keyframe[] keys = curve.keys;
			float startime = keys[0].time;
			float endtime = keys[keys.Length - 1].time;
			//把传进来的ratio的0~1份比，转换到曲线的[0,1]区间(从最前的点开始算 end - start)，原本就[0,1],除数为1
			float time = Mathf.Lerp(startime, endtime, ratio);

			float head = keys[0].value;
			float tail = keys[keys.Length - 1].value;
			float value = curve.Evaluate(time);

			if (head == tail)
				return value - head;

			return (value - head) / (tail - head);
		}
	}
	#endregion

	/// <summary>
	/// Adapts a name filter to whole curves. Null curves are rejected, and with no name filter
	/// every non-null curve passes.
	/// </summary>
	public class TweenNameFilter : IFilter<Tweener>
	{
		public IFilter<string> srcFilter;

		public TweenNameFilter() { }

		public TweenNameFilter(IFilter<string> filter) { srcFilter = filter; }

		public bool FilterTarget(Tweener t)
		{
			if (t == null)
				return false;

			return srcFilter != null ? srcFilter.FilterTarget(t.name) : true;
		}
	}
}
