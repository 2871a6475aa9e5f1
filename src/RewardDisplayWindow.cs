/*
 * Opens a popup that plays a chest-opening animation and then flies the reward items out to slots
 * laid out by rewardMap. Rewards are kept as rounds, though showReward always supplies one round,
 * and each round ends when the effect callback reports ID 0. After the last round a click on the
 * window closes it. The chat mini window is hidden while the popup exists and shown again on
 * destroy.
 */
using LuaInterface;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宝箱奖励展示
/// </summary>
public class RewardDisplayWindow : WindowActor
{
    public const string Name = "RewardDisplayWindow";

    public Transform modelRoot;
    public Transform modelEffectRoot;
    public Transform rewardRoot;
    public ItemView rewardView;
    public MapChildren rewardMap;
    public PushEffect effectPusher;

    private Animator animator = null;
    [Tooltip("多轮奖励展示时的时间间隔")]
    public float m_GapRoundSeconds = 0.7f;//多轮奖励展示时的时间间隔
    private Vector3 orignalPosition;
    TaskReward[][] m_rewards;

    private ItemView[] rewards = null;
    private int m_nRound = 0;
    private bool m_clickValidate = false;

    public int count;

    public override string name { get { return Name; } }

    /// <summary>
    /// Opens the popup, finds it and stores the rewards; Start checks m_rewards, so SetRewards must
    /// have run by the time Start does.
    /// </summary>
    public static void showReward(TaskReward[] rewards)
    {
        navigator.JumpToWindow(RewardDisplayWindow.Name, JumpType.popup);
        var window = WindowManager.instance.findWindow(RewardDisplayWindow.Name) as RewardDisplayWindow;
        window.SetRewards(rewards);
    }
    void SetRewards(TaskReward[] rewards)
    {
        m_rewards = new TaskReward[1][];
        m_rewards[0] = rewards;
        m_nRound = 0;
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        var win = WindowManager.instance.findWindow("ChatMiniWindow");
        if (win != null)
        {
            win.showWindow(false);
        }
        m_clickValidate = false;
        orignalPosition = modelEffectRoot.position;

        animator = modelRoot.GetComponentInChildren<Animator>();
        UIEventListener.Get(gameObject).onClick = onClicked;

        // With no rewards the callback is faked with ID 0, which makes the window clickable
        // straight away.
        if (m_rewards != null && m_rewards.Length > 0)
        {
            StartCoroutine(animat());
        }
        else
        {
            TouchRewardCallback(0, 0);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        var win = WindowManager.instance.findWindow("ChatMiniWindow");
        if (win != null)
        {
            win.showWindow(true);
        }
    }

    void onClicked(GameObject go)
    {
        if (!m_clickValidate)
            return;

        navigator.JumpToWindow(null, JumpType.forback);
    }

    IEnumerator animat()
    {
        // The chest opens after 0.1 s, and the items start flying 0.3 s after the open trigger.
        yield return new WaitForSeconds(0.1f);
        {
            animator.SetTrigger("open");
            AudioSystem.instance.play(118);
            EffectManager.instance.play(1136, null, modelEffectRoot.gameObject);
            yield return new WaitForSeconds(0.3f);
            {
                PushReward();
            }

        }
    }

    void PushReward()
    {
        if (m_rewards == null || m_nRound >= m_rewards.Length)
            return;

        var rewards = m_rewards[m_nRound];
        if (rewards != null && rewards.Length > 0)
        {
            Vector3[] locations = rewardMap.GetChildrenPosition(rewards.Length);

            MainToolkit.TryMalloc<ItemView>(ref this.rewards, rewards.Length, false);

            // Slot 0 reuses the template view; further slots are made by copying it.
            if (!this.rewards[0])
                this.rewards[0] = rewardView;


            // Covers views left over from a longer earlier round so that they can be hidden.
            var maxlength = Mathf.Max(rewards.Length, this.rewards.Length);
            for (int i = 0; i < maxlength; ++i)
            {
                if (i < rewards.Length)
                {
                    if (!this.rewards[i])
                    {
                        var cp = ComponentToolkit.Copy(rewardView.gameObject);
                        this.rewards[i] = cp.GetComponent<ItemView>();
                    }
                    this.rewards[i].SetReward(rewards[i], true, true);
                    this.rewards[i].transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
                    // The effect ID counts down to 0 for the last item and delays grow by 0.2 s
                    // per slot. With three rewards the IDs are 2, 1, 0 and the delays are 0, 0.2
                    // and 0.4 s, so ID 0 marks the end of the round.
                    PushEffect.Bullet bullet = this.effectPusher.Push(
                        rewards.Length - 1 - i,
                        orignalPosition,
                        rewardRoot.parent.localToWorldMatrix.MultiplyPoint(rewardRoot.localPosition + locations[i])
                        , 0
                        , .3f
                        , 0.2f * i
                        , this.rewards[i].gameObject
                        , TouchRewardCallback
                        , true);
                  
                    // Items start at scale 0.2 and grow to full size on arrival.
                    bullet.desScale = Vector3.one;
                }
                else if (i < this.rewards.Length && this.rewards[i])
                {
                    this.rewards[i].gameObject.SetActive(false);
                }
            }
        }
    }
    void TouchRewardCallback(object param, float playTime)
    {
        int eventID = (int)param;
        // ID 0 either schedules the next round after m_GapRoundSeconds or, on the last round,
        // enables clicking.
        if (eventID == 0 && m_rewards != null)
        {
            if (m_nRound < m_rewards.Length - 1)
            {
                m_nRound++;
                Invoke("PushReward", m_GapRoundSeconds);
            }
            else
                m_clickValidate = true;
        }
        else//如果没有奖励也可以点击
        {
            // A non-zero ID clears clicking. ID 0 arrives here only when m_rewards is null, and
            // then clicking is enabled.
            m_clickValidate = (eventID) == 0;
        }
    }

    void OnDrawGizmosSelected()
    {
        if (!rewardRoot)
            return;
        Gizmos.matrix = rewardRoot.parent.localToWorldMatrix;
        //绘制盒子外框
        Vector3 rewardBox = rewardRoot.localPosition;
        Vector3 rang = rewardMap.m_RangeSize;
        Gizmos.color = Color.yellow * 0.6f;
        Gizmos.DrawCube(rewardBox, rang);
        //绘制奖励位置
        Gizmos.color = Color.white;
        // Previews, in the editor, where count rewards would land, inside the yellow box spanning
        // rewardMap.m_RangeSize.
        Vector3[] childrenLocations = rewardMap.GetChildrenPosition(count);
        for (int i = 0; i < childrenLocations.Length; i++)
        {
            GizmosUtil.MarkInScene(rewardRoot.parent.localToWorldMatrix.MultiplyPoint(childrenLocations[i] + rewardRoot.localPosition), 7, 0);
        }
    }
}
