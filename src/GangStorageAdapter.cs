/*
 * Fills the gang storage window from SociatyManager's current gang and member, and lets the player
 * claim the daily salary. Start writes the labels, sets the claim button and the claimed and
 * unclaimed roots from dayRewardState, and plays the Open trigger when the salary was already
 * taken. It also subscribes to got_salary and quit_member, and OnDestroy removes both listeners. A
 * successful claim refreshes the button, roots and contribution labels, and the gang window closes
 * when this player leaves the gang.
 */
using UnityEngine;
using ElviTix.Sociaty;

public class GangStorageAdapter : WindowAdapter
{
    /// <summary>
    /// 军团等级
    /// </summary>
    public UILabel level;

    /// <summary>
    /// 军团贡献
    /// </summary>
    public UILabel contribution;

    /// <summary>
    /// 可领取军团贡献
    /// </summary>
    public UILabel gangContribution;

    /// <summary>
    /// 可领取功勋
    /// </summary>
    public UILabel merit;

    /// <summary>
    /// 成就点
    /// </summary>
    public UILabel achievement;

    /// <summary>
    /// 威望值
    /// </summary>
    public UILabel prestige;

    /// <summary>
    /// 军团资金
    /// </summary>
    public UILabel CapitalValue;

    /// <summary>
    /// 领取按钮控制器，根据是否可领取取奖励控制其状态
    /// </summary>
    public BinaryControl salaryButCtrl;

    /// <summary>
    /// 领取工资按钮
    /// </summary>
    public ButtonAgent getSalaryButton;

    /// <summary>
    /// 可领取奖励挂接点，领取后隐藏
    /// </summary>
    public Transform CanGetSalaryRoot;

    /// <summary>
    /// 已领取工资挂接点，领取后显示
    /// </summary>
    public Transform HasGotSalaryRoot;

    /// <summary>
    /// 玩家图标预览挂接点
    /// </summary>
    public Transform EffectRoot;

    /// <summary>
    /// spine动画控制器
    /// </summary>
    public Animator gangAnimatorControl;

    //------------------------------------------------------------------------------------------//




    void Start()
    {
        //1.各个显示信息
        if (level)
            level.text  = SociatyManager.TheOne.TheGang.storage.staticLv.ToString();
        if (contribution)
            contribution.text = string.Format("{0}/{1}",SociatyManager.TheOne.TheGang.dynamicContribution, SociatyManager.TheOne.TheGang.storage.staticContribution) ;
        if (gangContribution)
            gangContribution.text = SociatyManager.TheOne.TheGangMember.contribution.ToString();
        if (merit)
            merit.text = SociatyManager.TheOne.TheGangMember.contributionDay.ToString();
        // Achievement and prestige show the counts of the storage's dayReward and memberJoin
        // rewards, or 0 when the reward is null.
        TaskReward reward = SociatyManager.TheOne.TheGang.storage.dayReward;
        if (achievement)
            achievement.text  = reward != null ? reward.count.ToString() : "0";
        reward = SociatyManager.TheOne.TheGang.storage.memberJoin;
        if (prestige)
            prestige.text = reward != null ? reward.count.ToString() : "0"; 
        if (CapitalValue)
            CapitalValue.text = SociatyManager.TheOne.TheGang.storage.curCapital.ToString();
        

        //2.领取按钮是否可用
        if (salaryButCtrl)
            salaryButCtrl.State = SociatyManager.TheOne.TheGang.storage.canGetSalary;

        //3.领取按钮，点击回调
        if (getSalaryButton)
        {
            // The button is enabled only while the salary is NonGot; both roots use the same test,
            // so exactly one of them is active.
            getSalaryButton.isEnabled = SociatyManager.TheOne.TheGang.storage.dayRewardState == GangStorage.DayRewardState.NonGot;
            getSalaryButton.onClick = GetSalary_Click;
        }

        //4.领取按钮，显隐
        if (CanGetSalaryRoot)
            CanGetSalaryRoot.gameObject.SetActive(SociatyManager.TheOne.TheGang.storage.dayRewardState == GangStorage.DayRewardState.NonGot);
        if (HasGotSalaryRoot)
            HasGotSalaryRoot.gameObject.SetActive(SociatyManager.TheOne.TheGang.storage.dayRewardState != GangStorage.DayRewardState.NonGot);

        //5.动画是否播放
        if(SociatyManager.TheOne.TheGang.storage.dayRewardState != GangStorage.DayRewardState.NonGot)
        {
            if (gangAnimatorControl)
            {
                gangAnimatorControl.SetTrigger("Open");
            }
        }

        //6.监听
        SociatyManager.TheOne.AddEventListener(Event_GotSalary, GangEvent.got_salary);
        SociatyManager.TheOne.AddEventListener(Event_QuitGang, GangEvent.quit_member);
    }

    void OnDestroy()
    {
        SociatyManager.TheOne.RemoveEventListener(Event_GotSalary, GangEvent.got_salary);
        SociatyManager.TheOne.RemoveEventListener(Event_QuitGang, GangEvent.quit_member);
    }


    void UpdateLevel()
    {
        if (level)
            level.text = SociatyManager.TheOne.TheGang.storage.staticLv.ToString();
    }

    /// <summary>
    /// 领取按钮，回调方法
    /// </summary>
    /// <param name="go"></param>
    void GetSalary_Click(GameObject go)
    {
        GangMember member = SociatyManager.TheOne.TheGangMember;
        GangStorage storage = member.gang.storage;
        // Any state past NonGot counts as already claimed, which depends on the enum's order;
        // message 5821 is shown then.
        if (storage.dayRewardState > GangStorage.DayRewardState.NonGot)
        {
            MsgCenter.ShowMessageIgnoreSame(5821);
            return;
        }
        // A member whose contribution is below the storage's current capital is refused with
        // message 5819; the request is sent only when both checks pass.
        if (member.contribution < storage.curCapital)
        {
            MsgCenter.ShowMessageIgnoreSame(5819);
            return;
        }
        SociatyManager.TheOne.TheGangMember.GetSalary();
    }

    void Event_GotSalary(GangEvent ev, object package, params object[] objs)
    {
        //1.领取按钮刷新
        if (getSalaryButton)
        {
            // Same rules as in Start, run again after the claim; the button's tween is then played
            // forward.
            getSalaryButton.isEnabled = SociatyManager.TheOne.TheGang.storage.dayRewardState == GangStorage.DayRewardState.NonGot;
            if (getSalaryButton.m_Tween)
            {
                getSalaryButton.m_Tween.PlayForward();
            }
        }

        //2.领取按钮，显隐
        if (CanGetSalaryRoot)
            CanGetSalaryRoot.gameObject.SetActive(SociatyManager.TheOne.TheGang.storage.dayRewardState == GangStorage.DayRewardState.NonGot);
        if (HasGotSalaryRoot)
            HasGotSalaryRoot.gameObject.SetActive(SociatyManager.TheOne.TheGang.storage.dayRewardState != GangStorage.DayRewardState.NonGot);

        //3.军团贡献，功勋显示
        if (gangContribution)
            gangContribution.text = SociatyManager.TheOne.TheGangMember.contribution.ToString();
        if (merit)
            merit.text = SociatyManager.TheOne.TheGangMember.contributionDay.ToString();
    }

    void Event_QuitGang(GangEvent ev, object package, params object[] objs)
    {
        // objs[0] is the member who left; the window closes only when that member is this player,
        // and a value that is not a GangMember is ignored.
        GangMember member = objs[0] as GangMember;
        if (member != null && member.isSelf)
        {
            WindowActor.wndMgr.CloseWindowTotally(WindowID.WID_GANG, false);
        }
    }

    void OnGotSalary( TweenCtrl.Tweener ctrl )
    {
        // Shows one floating icon per reward in storage.characters, spaced by the delay parsed
        // from ctrl.param (0 if it does not parse). Example with param 0.2 and three rewards: the
        // icons start at 0.2, 0.4 and 0.6.
        TaskReward[] rewards = SociatyManager.TheOne.TheGang.storage.characters;
        if (rewards == null || !EffectRoot)
            return;
        float delay = 0f;
        float.TryParse(ctrl.param,out delay);
        float start_delay = delay;
        for (int i = 0; i < rewards.Length; i++)
        {
            WordEffect.ShowIconNum(EffectRoot.position, TaskReward.GetIcon(rewards[i],null), "+" + rewards[i].count,start_delay, new Vector3(1.2f, 1.2f, 1.2f));
            start_delay += delay;
        }
    }

}
