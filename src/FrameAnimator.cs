/*
 * Plays frame-by-frame sprite animations on the attached UISprite by swapping its spriteName as
 * Update accumulates time. StartAnim looks an animation up, resets the clock and shows frame 0;
 * Update picks the frame for the elapsed time and, at the end of the span, either starts another
 * loop or drops the animation. A looping animation is remembered as a fallback and restarted
 * whenever nothing else plays. Progress goes to an optional delegate GameObject through the
 * SendMessage calls FrameAnimLoopStart, FrameAnimLoopStop and FrameAnimLoopInterrupt, each
 * carrying an FAnimationState snapshot.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class FrameAnimator: MonoBehaviour
{
    /// <summary>
    /// One animation: sprite names in play order, optional cumulative end times (frameTime[i] is
    /// when frame i gives way to the next), and defaultFrameTime for frames without an entry.
    /// </summary>
    [Serializable]
    public class FAnimation
    {
        public string animName;
        public string[] frameSequence;
        public float[] frameTime;
        public bool loop;
        public float defaultFrameTime;
        private int m_hitCount;

        /// <summary>
        /// Count of completed loops; StartAnim sets it to 0 and Update adds one each time a looping
        /// animation wraps.
        /// </summary>
        public int HitCount
        {
            get
            {
                return m_hitCount;
            }
            set
            {
                m_hitCount = value;
            }
        }

        /// <summary>
        /// FrameTimes的最后一帧，是整个动画的终止时间.
        /// </summary>
        public float AnimLifeSpan
        {
            // Without frame times the span is defaultFrameTime per frame, e.g. 4 frames at 0.1
            // last 0.4 seconds.
            get
            {
                if (frameTime != null && frameTime.Length > 0)
                    return frameTime[frameTime.Length - 1];
                else
                    return defaultFrameTime * FrameCount;
            }
        }

        public int FrameCount
        {
            get
            {
                return frameSequence == null ? 0 : frameSequence.Length;
            }
        }

        /// <summary>
        /// Trims frameTime to the frame count and makes the times rise strictly: an entry not above
        /// its predecessor becomes predecessor plus defaultFrameTime. Entries are fixed in order,
        /// so [0.1, 0.1, 0.3] with default 0.05 becomes [0.1, 0.15, 0.3].
        /// </summary>
        public void FixFrameTime()
        {
            if (frameTime == null || frameTime.Length == 0)
            {
                return;
            }
            int frameCount = FrameCount;
            if (frameTime.Length > frameCount)
            {
                var times = new Single[frameCount];
                Array.Copy(frameTime, times, frameCount);
                frameTime = times;
            }
            for (int t = 1; t < frameTime.Length; t++)
            {
                var dT = frameTime[t] - frameTime[t - 1];
                if (dT <= 0.0f)
                {
                    frameTime[t] = frameTime[t - 1] + defaultFrameTime;
                }
            }
        }
            

        public int FrameIndexWhen(float animTime)
        {
            // Without frame times the index is elapsed time over the default duration, e.g. 0.25 /
            // 0.1 gives 2; it is not bounded by the frame count, and Update clamps it.
            if (frameTime == null || frameTime.Length == 0)
            {
                if (defaultFrameTime > 0)
                {
                    return Mathf.FloorToInt(animTime / defaultFrameTime);
                }
                else
                {
                    return 0;
                }
            }
            // Otherwise the result is the first frame whose end time lies after animTime, going
            // past the last entry by defaultFrameTime per frame: with times [0.1, 0.3], three
            // frames and default 0.2, time 0.35 falls in frame 2, which ends at 0.5.
            float tempTime = 0.0f;
            for (int i = 0; i < frameSequence.Length; i++)
            {
                if (frameTime.Length > i)
                {
                    tempTime = frameTime [i];
                }
                else
                {
                    tempTime += defaultFrameTime;
                }
                if (animTime < tempTime)
                {
                    return i;
                }
            }
            // Past the last end time the result is FrameCount, one beyond the last valid index.
            return FrameCount;
        }

        public FAnimationState GetState(float time, int idx)
        {
            FAnimationState state;
            state.animTime = time;
            state.frameIdx = idx;
            state.name = animName;
            // An index at or past the end of the sequence gives an empty frame name instead of an
            // exception.
            state.frameName = (frameSequence == null || idx >= frameSequence.Length) ? string.Empty : frameSequence[idx];
            state.FrameCount = FrameCount;
            state.IsLoop = loop;
            state.HitCount = HitCount;
            state.AnimLifeSpan = AnimLifeSpan;
            return state;
        }
    }

    public delegate void AnimDelegate(FAnimation anim);

    /// <summary>
    /// Value snapshot of an animation's progress, sent as the message argument and returned by
    /// CurrentState; changing a copy does not affect the animator.
    /// </summary>
    public struct FAnimationState
    {
        /// <summary>
        /// 动画名.
        /// </summary>
        public string name;
        /// <summary>
        /// 帧名
        /// </summary>
        public string frameName;
        /// <summary>
        /// 帧序号
        /// </summary>
        public int frameIdx;
        /// <summary>
        /// Copied from the animation at snapshot time, so receivers can set frameIdx and animTime
        /// against the totals.
        /// </summary>
        public int FrameCount;
        public float AnimLifeSpan;
        /// <summary>
        /// 是否循环
        /// </summary>
        public bool IsLoop;
        /// <summary>
        /// 循环次数
        /// </summary>
        public int HitCount;
        /// <summary>
        /// 循环计时
        /// </summary>
        public float animTime;
    }

	/// <summary>
	/// Atlas asset name; when set, Start loads it synchronously through ResManager and replaces the
	/// sprite's atlas if the load returns one.
	/// </summary>
	public string m_ReplaceAtlas;
    public FAnimation[] m_Animations;

    /// <summary>
    /// Name of the fallback animation resolved in Start; it is replayed automatically only if it
    /// loops.
    /// </summary>
    public string m_NormalAnimation;

    /// <summary>
    /// Seconds since the current loop began; reset on every start, wrap and stop.
    /// </summary>
    private float m_AnimSequenceTime;
    private FAnimation m_CurrentAnim;
    private int m_CurrentIndex;

    private UISprite mSprite;

    /// <summary>
    /// Fallback that Update restarts when no animation is current; StopAnim clears it.
    /// </summary>
    private FAnimation nomalAnim;

    private GameObject mDelegate;

    /// <summary>
    /// Receiver of the animation messages; they use DontRequireReceiver, so a target without
    /// handlers is not an error.
    /// </summary>
    public GameObject mFDelegate
    {
        get
        {
            return mDelegate;
        }
        set
        {
            mDelegate = value;
        }
    }

    /// <summary>
    /// Unity calls this in the editor when serialized values change, so frame times typed in the
    /// inspector are normalized before play.
    /// </summary>
    void OnValidate()
    {
        if (m_Animations != null)
        {
            for (int i = 0; i < m_Animations.Length; i++)
            {
                if (m_Animations[i] != null)
                {
                    m_Animations[i].FixFrameTime();
                }
            }
        }
    }

    private FAnimation FindAnim(string name)
    {
        if (m_Animations == null)
        {
            return null;
        }

        // Returns the first animation with the name, or null if none matches.
        for (int i = 0; i < m_Animations.Length; i++)
        {
            if (m_Animations[i].animName == name)
            {
                return m_Animations[i];
            }
        }

        return null;
    }

    public FAnimationState CurrentState
    {
        get
        {
            // With nothing playing the default snapshot has null names and zero counts.
            return m_CurrentAnim == null ? default(FAnimationState) : m_CurrentAnim.GetState(m_AnimSequenceTime, m_CurrentIndex);
        }
    }

    public bool StartAnim(string name)
    {
        FAnimation anim = FindAnim(name);
        return StartAnim(anim);
    }

    /// <summary>
    /// A null or frameless animation returns false and leaves the current one playing.
    /// </summary>
    bool StartAnim(FAnimation anim)
    {
        if (anim != null)
        {
            if (mSprite == null)
            {
                mSprite = GetComponent<UISprite>();
            }

            int frameCount = anim.FrameCount;
            if (frameCount == 0)
            {
                return false;
            }

            // The animation being replaced, even the same one being restarted, reports an
            // interrupt before the state is reset.
            if (m_CurrentAnim != null && mDelegate != null)
            {
                mDelegate.SendMessage("FrameAnimLoopInterrupt", m_CurrentAnim.GetState(m_AnimSequenceTime, m_CurrentIndex), SendMessageOptions.DontRequireReceiver);
            }

            m_CurrentAnim = anim;
            m_AnimSequenceTime = 0.0f;
            m_CurrentIndex = 0;
            m_CurrentAnim.HitCount = 0;
            // Enabling the component lets Update advance the clock; Update disables it again when
            // there is nothing to play.
            enabled = true;
            // Frame 0 is shown at once rather than on the next Update.
            mSprite.spriteName = m_CurrentAnim.frameSequence[0];
            if (mDelegate != null)
            {
                mDelegate.SendMessage("FrameAnimLoopStart", m_CurrentAnim.GetState(m_AnimSequenceTime, m_CurrentIndex), SendMessageOptions.DontRequireReceiver);
            }

            // A looping animation becomes the fallback only when there is none or the current
            // fallback does not loop, so the first looping animation started keeps that role until
            // StopAnim clears it.
            if (anim.loop)
            {
                if (nomalAnim == null || (!nomalAnim.loop))
                {
                    nomalAnim = anim;
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Unlike the end of a one-shot animation, stopping also forgets the fallback, so Update
    /// disables the component instead of restarting it.
    /// </summary>
    public void StopAnim()
    {
        if (m_CurrentAnim != null && mDelegate != null)
        {
            mDelegate.SendMessage("FrameAnimLoopInterrupt", m_CurrentAnim.GetState(m_AnimSequenceTime, m_CurrentIndex), SendMessageOptions.DontRequireReceiver);
            m_CurrentAnim.HitCount = 0;
        }
        m_CurrentAnim = null;
        m_AnimSequenceTime = 0.0f;
        m_CurrentIndex = 0;
        nomalAnim = null;
        enabled = false;
    }

    // Use this for initialization
    void Start()
    {
        // The fallback is looked up after serialized fields are loaded; an unknown name leaves it
        // null.
        if (!string.IsNullOrEmpty(m_NormalAnimation))
        {
            nomalAnim = FindAnim(m_NormalAnimation);
        }
		if(!string.IsNullOrEmpty(m_ReplaceAtlas))
		{
			if(!mSprite)
				mSprite = GetComponent<UISprite>();
			var atlas = ResManager.Instance.loadAssetSync<UIAtlas>(m_ReplaceAtlas);
			if(atlas!=null)
				mSprite.atlas = atlas;
		}
    }

    // Update is called once per frame
    void Update()
    {
        if (m_CurrentAnim != null)
        {
            int frameCount = m_CurrentAnim.FrameCount;
            if (frameCount > 0)
            {
                // Time.deltaTime is added each frame, so timing follows scaled game time.
                m_AnimSequenceTime += Time.deltaTime;
                
                // FrameIndexWhen can return FrameCount or more, so the index is clamped to the
                // last frame; the sprite changes only when the index does.
                int index = Mathf.Min(m_CurrentAnim.FrameIndexWhen(m_AnimSequenceTime), frameCount - 1);
                if (index != m_CurrentIndex)
                {
                    m_CurrentIndex = index;
                    mSprite.spriteName = m_CurrentAnim.frameSequence[index];
                }

                // At the end of the span Stop is reported first; a looping animation then counts a
                // hit and reports a new start at time 0, while a one-shot animation is dropped, so
                // the next Update turns to the fallback.
                if (m_AnimSequenceTime >= m_CurrentAnim.AnimLifeSpan)
                {
                    if (mDelegate != null)
                    {
                        mDelegate.SendMessage("FrameAnimLoopStop", m_CurrentAnim.GetState(m_AnimSequenceTime, m_CurrentIndex), SendMessageOptions.DontRequireReceiver);
                    }
                    if (m_CurrentAnim.loop)
                    {
                        m_CurrentAnim.HitCount += 1;
                        if (mDelegate != null)
                        {
                            mDelegate.SendMessage("FrameAnimLoopStart", m_CurrentAnim.GetState(0f, 0), SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    else
                    {
                        m_CurrentAnim = null;
                        m_CurrentIndex = 0;
                    }
                    // The clock restarts at 0; after a wrap the first frame appears on the next
                    // Update, when the computed index differs from the stored one.
                    m_AnimSequenceTime = 0.0f;
                }
            }
        }
        else if (nomalAnim != null && nomalAnim.loop)
        {
            // Going through StartAnim resets HitCount and sends the start message, as an explicit
            // start does.
            StartAnim(nomalAnim);
        }
        else
        {
            // Nothing to play, so the component stops receiving Update until StartAnim enables it.
            enabled = false;
        }
    }

    void OnDestroy()
    {
        mFDelegate = null;
    }
}
