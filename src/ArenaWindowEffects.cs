/*
 * Plays the arena window's result and reward effects: an animated win or lose icon, rank and
 * head-box icon changes, and a flight of arena coins whose landings count up a label. The latest
 * instance is kept in a static field, set in Start and cleared in OnDestroy, which also saves the
 * arena ranker's records and the battle recorder. Rewards are shown by a coroutine that plays one
 * effect per reward, waits for those effects, then reports each reward. The public bool fields are
 * one-shot triggers checked in Update, each cleared before it fires.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ElviTix.Manager;
using com.elvitix.mo.message;

/// <summary>
/// Unity adds an ArenaWindow to the same GameObject when one is missing, which the Window property
/// relies on.
/// </summary>
[RequireComponent(typeof(ArenaWindow))]
public class ArenaWindowEffects : AutoBindMono
{
    public PushEffect m_HonorPusher;        //荣誉点
    public PushEffect m_ArenaPointPusher;   //竞技场币

    public UISprite m_SprHonorIcon;         //军衔图片
    public Transform m_ArenaCoinTarget;     //竞技场币目标
    public Transform m_ArenaCoinFrom;       //竞技场币来源
    public UILabel m_TxtArenaCoin;          //竞技场币数量
    public Transform m_DanStatRoot;         //阶层影响的角色

    private static ArenaWindowEffects s_Inst;
    /// <summary>
    /// Three names for the same static instance; all are null before Start and after OnDestroy.
    /// </summary>
    public static ArenaWindowEffects Inst { get { return s_Inst; } }
    public static ArenaWindowEffects mInstance { get { return s_Inst; } }
    public static ArenaWindowEffects instance { get { return s_Inst; } }

    private Effect m_DanEffect;
    private ArenaWindow m_Window;
    /// <summary>
    /// Looks up the sibling ArenaWindow on first use and caches it.
    /// </summary>
    public ArenaWindow Window
    {
        get
        {
            if (!m_Window)
            {
                m_Window = GetComponent<ArenaWindow>();
            }
            return m_Window;
        }
    }

    public Vector3 m_HeadBoxTimes = new Vector3(0.0f, 0.2f, 0.0f);
    public Vector3 m_MyHonorTimes = new Vector3(0.0f, 0.2f, 0.0f);
    public Vector3 m_BigHonorTimes = new Vector3(0.0f, 0.2f, 0.0f);
    /// <summary>
    /// Coins per pushed point; a reward is split into count / m_EachPointValue pushes.
    /// </summary>
    public int m_EachPointValue = 10;
    /// <summary>
    /// x and y go straight to Push, and z is multiplied by the push index to stagger the launches.
    /// </summary>
    public Vector3 m_AreanCoinTimes = new Vector3(0.0f, 0.2f, 0.1f);

    public UISprite m_SprHeadBox;

    void Start()
    {
        s_Inst = this;
    }

    void OnDestroy()
    {
        s_Inst = null;

        var ranker = RankManager.instance.arenaRanker;

        ranker.SaveRecordToLocalMachine(RankManager.Ranker.BattleRecordType.arena);
        ranker.SaveToLocalMachine();

        var logger = RecordManager.instance.battleRecorder;
        logger.Save();
    }

    public bool acoin;
    public bool winMatch;
    public bool loseMatch;
    public bool danStat;
    public bool headBox;

    /// <summary>
    /// Running arena coin total shown in m_TxtArenaCoin while coins land.
    /// </summary>
    private int m_DiamondValue;

    /// <summary>
    /// The icon animation runs when no local rank record is stored, or when the stored recent war
    /// situation differs from the current ranker's.
    /// </summary>
    public void NotifyMatchResult(UISprite sprite, int result)
    {
        // 此处合法性应该已在确定逻辑前判断 暂时也在此处判断
        if (sprite == null || m_HonorPusher == null) return;
        // 未开启战报记录不显示
        var myRank = RankManager.Ranker.GetFromLocalMachine(PlayerManager.GetInstance().userId);
        if (myRank != null)
        {
            var currentRanker = RankManager.instance.arenaRanker;

            // 战报未更新不显示
            if (!currentRanker.IsRecentWarDiffrent(myRank.RecentWarSituation(RankManager.Ranker.BattleRecordType.arena), RankManager.Ranker.BattleRecordType.arena)) return;
        }

        StartCoroutine(MatchResultProcess(sprite, result));
    }

    /// <summary>
    /// Maps the sign of result to an icon: negative fail, zero draw, positive win.
    /// </summary>
    public static string WarSituationIcon(int result)
    {
        if (result < 0)
        {
            return "Arena.Arena_FailIcon";
        }
        else if (result == 0)
        {
            return "Arena.Arena_DrawIcon";
        }
        else
        {
            return "Arena.Arena_WinIcon";
        }
    }

    /// <summary>
    /// Sets the icon, then yields each frame until its TweenCtrl, if it has one, stops playing,
    /// plus one more frame.
    /// </summary>
    IEnumerator MatchResultProcess(UISprite sprite, int result)
    {
        // Any negative result shows the fail icon. Otherwise only the low bit counts: odd shows the
        // win icon, even shows the fail icon, so 1 wins, and both 0 and -1 lose. The draw icon is
        // never picked here.
        GHelper.setSprite(sprite, WarSituationIcon(result < 0 || (result & 1) == 0 ? -1 : 1));

        var tweenCtrl = sprite.GetComponent<TweenCtrl>();
        if (tweenCtrl)
        {
            tweenCtrl.PlayForward();

            while (tweenCtrl.isPlaying)
            {
                yield return null;
            }
        }

        yield return null;
    }

    /// <summary>
    /// Refreshes the rank icon from the ArenaCfg row of the ranker's current m_Dan. It then plays
    /// sound 134, with effect 1118 when the row's Rank is 0 or less and 1119 otherwise. Its
    /// (object, float) signature matches the callback Push takes.
    /// </summary>
    void ChangeBigHonor(object context, float value)
    {
        var ranker = RankManager.instance.arenaRanker;
        ElviTix.TableUtility.ArenaCfg dan = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.ArenaCfg>(ranker.m_Dan);

        GHelper.setSprite(m_SprHonorIcon, Formatter.ReflectArenaDanIconSpr(dan));
        AudioSystem.instance.play(134, null, AudioSystem.SwitchType.Fade);
        EffectManager.instance.play(dan.Rank <= 0 ? 1118 : 1119, null, m_SprHonorIcon.gameObject, null, null, 0);

        var tweenCtrl = m_SprHonorIcon ? m_SprHonorIcon.GetComponent<TweenCtrl>() : null;
        if (tweenCtrl)
        {
            tweenCtrl.Play(TweenCtrl.PlayMode.forward);
        }
    }

    void ChangeHeadBox(object context, float value)
    {
        var ranker = RankManager.instance.arenaRanker;
        ElviTix.TableUtility.ArenaCfg dan = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.ArenaCfg>(ranker.m_Dan);

        // Falls back to head-box level 1 when there is no config row for the current dan.
        AttachHeadBoxEffect(dan != null ? dan.Box : 1);

        var tweenCtrl = m_SprHeadBox ? m_SprHeadBox.GetComponent<TweenCtrl>() : null;
        if (tweenCtrl)
        {
            tweenCtrl.Play(TweenCtrl.PlayMode.forward);
        }
    }

    /// <summary>
    /// Sorts the caller's list in place before the coroutine reads it, so the caller sees the new
    /// order.
    /// </summary>
    public void DisplayRewards(List<TaskReward> rewards)
    {
        if (rewards == null)
        {
            return;
        }

        rewards.Sort(new RewardEffectCompare());

        StartCoroutine(DisplayRewardsProcess(rewards));
    }

    IEnumerator DisplayRewardsProcess(List<TaskReward> rewards)
    {
        List<Effect> effects = new List<Effect>();
        for (int i = 0; i < rewards.Count; ++i)
        {
            TaskReward reward = rewards[i];
            Effect e = null;
            // Player coin and diamond rewards each get their own sound and effect; the item for
            // currency 3 gets effect 1111 plus the coin flight.
            if (reward.attType == PlayerAttType.player_coin)
            {
                AudioSystem.instance.play(119, GRoot.instance.effectRoot,AudioSystem.SwitchType.Fade);
                e = EffectManager.instance.play(1094, null, GRoot.instance.effectRoot, null, null, 6000);
            }
            else if (reward.attType == PlayerAttType.player_diamond)
            {
                AudioSystem.instance.play(120, GRoot.instance.effectRoot, AudioSystem.SwitchType.Fade);
                e = EffectManager.instance.play(1093, null, GRoot.instance.effectRoot, null, null, 6000);
            }
            else if (reward.type == TaskReward.RewardType.item && reward.id == Currency.Currency2ItemId(3))
            {
                e = EffectManager.instance.play(1111, null, GRoot.instance.effectRoot, OnEffectCallBack, null, 6000);

                // Starts the counter at the bag count minus this reward, so the landing coins
                // count it back up.
                m_DiamondValue = BagData.instance.CountItem(reward.id) - reward.count;

                if (m_ArenaPointPusher)
                {
                    // Integer division: a count of 35 at 10 per point gives 3 pushes, carrying 10,
                    // 10 and 0; a count below 10 gives none.
                    int pointCount = reward.count / m_EachPointValue;
                    for (int j = 0; j < pointCount; ++j)
                    {
                        // The last push carries 0, which makes OnTouchArenaCoin reload the real
                        // bag count, so a remainder such as the 5 above still ends up shown.
                        int pushValue = j != pointCount - 1 ? Mathf.Min(m_EachPointValue, reward.count) : 0;
                        m_ArenaPointPusher.Push(pushValue, m_ArenaCoinFrom.position, m_ArenaCoinTarget.position,
                            m_AreanCoinTimes.x, m_AreanCoinTimes.y, m_AreanCoinTimes.z * j, OnTouchArenaCoin, false);
                    }
                }
            }

            if (e != null)
            {
                effects.Add(e);
            }

            // One reward per frame.
            yield return null;
        }

        // Waits frame by frame, dropping each effect once its Handle is nonzero, until none is
        // left; only then is each reward reported, again one per frame.
        while (effects.Count > 0)
        {
            yield return null;

            for (int i = effects.Count - 1; i >= 0; --i)
            {
                if (effects[i].Handle != 0)
                {
                    effects.RemoveAt(i);
                }
            }
        }

        for (int i = 0; i < rewards.Count; ++i)
        {
            TaskManager.ShowHasReward(rewards[i]);
            yield return null;
        }
    }

    /// <summary>
    /// Hooked to effect 1111: when it stops, the open ArenaWindow, if one is found, refreshes its
    /// reward display.
    /// </summary>
    void OnEffectCallBack(Effect.EventType evt, Effect e, GameObject go)
    {
        if (evt == Effect.EventType.Stop)
        {
            ArenaWindow Wind = WindowManager.instance.findWindow(ArenaWindow.windowFlag) as ArenaWindow;
            if (Wind != null)
            {
                Wind.NotifyRewardUpdate();
            }
        }
    }

    /// <summary>
    /// context is the pushed int value: 0 resyncs the label from the bag, and any other value adds
    /// to the running total. The target's tween plays with filter "A" for a value and "B" for the
    /// resync.
    /// </summary>
    void OnTouchArenaCoin(object context, float value)
    {
        if ((int)context == 0)
        {
            m_TxtArenaCoin.text = (m_DiamondValue = BagData.instance.CountItem(Currency.Currency2ItemId(3))).ToString();
        }
        else
        {
            m_TxtArenaCoin.text = (m_DiamondValue += (int)context).ToString();
        }

        var tweenCtrl = m_ArenaCoinTarget ? m_ArenaCoinTarget.GetComponent<TweenCtrl>() : null;
        if (tweenCtrl)
        {
            tweenCtrl.Play(new SampleStrFilter((int)context != 0 ? "A" : "B", false), TweenCtrl.PlayMode.forward);
        }
    }

    public void AttachDanStatEffect(int level)
    {
        if (!m_DanStatRoot)
        {
            return;
        }

        // The effect id is 1111 plus level, e.g. level 2 gives 1113.
        int effectID = 1111 + level;
        // Keeps at most one dan effect: a different id stops the old one, and the same id leaves
        // the running effect alone.
        if (null != m_DanEffect && m_DanEffect.ID != effectID)
        {
            m_DanEffect.stop();
            m_DanEffect = null;
        }

        if (null == m_DanEffect)
        {
            m_DanEffect = EffectManager.instance.play(effectID, null, m_DanStatRoot.gameObject, null, null, 0);
        }
    }

    public void AttachHeadBoxEffect(int level)
    {
        if (!m_SprHeadBox)
        {
            return;
        }
        GHelper.setSprite(m_SprHeadBox, Formatter.ReflectLevelBoxSpr(level, true));

        // Levels below 4 use effect 1057; level 4 and above use 1058.
        int id = level < 4 ? 1057 : 1058;
        EffectManager.instance.play(id, null, m_SprHeadBox.gameObject, null, null, 0);
    }

    void Update()
    {
        if (acoin)
        {
            acoin = false;

            // Five trigger pushes of m_EachPointValue, with the last carrying 0, launched 0.2
            // apart.
            for (int i = 0; i < 5; ++i)
            {
                m_ArenaPointPusher.Push(i != 4 ? m_EachPointValue : 0, m_ArenaCoinFrom.position, m_ArenaCoinTarget.position,
                    0.0f, 0.3f, 0.2f * i, OnTouchArenaCoin, false);
            }
        }

        if (winMatch)
        {
            winMatch = false;
            this.NotifyMatchResult(this.Window.m_SprDataIcon[0], 1);
        }

        if (loseMatch)
        {
            loseMatch = false;
            this.NotifyMatchResult(this.Window.m_SprDataIcon[0], -1);
        }
      

        if (danStat)
        {
            danStat = false;
        }

        if (headBox)
        {
            // Needs a config row for the current dan, since Level reads Box from it.
            int level = Level(ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.ArenaCfg>(RankManager.instance.arenaRanker.m_Dan));
            headBox = false;

            AttachHeadBoxEffect(level);
        }
    }
    /// <summary>
    /// Returns the row's Box; arenaCfg must not be null.
    /// </summary>
    public int Level(ElviTix.TableUtility.ArenaCfg arenaCfg)
    {
        return arenaCfg.Box;
    }

}
