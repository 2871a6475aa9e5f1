/*
 * Shows a treasure chest popup, either for a sky-path node (StartShow with a node clones the chest
 * and listens to SkyPath events) or for a caller that passes open and close callbacks. ShowWarning
 * reuses the same popup to show a boss warning instead. A click on the chest asks
 * BeforeIfHaveBeenOpened, starts a fight or loads the node's rewards. Setting m_needPrizeOutAnim
 * makes the next Update call OpenBox, and PushReward then flies out reward rounds one at a time,
 * chained through TouchRewardCallback. Once m_bannedaction is true, a click or a timer closes the
 * popup through StopShow, which resets all state.
 */
using System.Collections.Generic;
using ElviTix;
using ElviTix.Manager;
using UnityEngine;

public class TreasureDisplay : AutoBindMono
{
    /// <summary>
    /// Root of the chest view; it is shown in chest mode and hidden in warning mode.
    /// </summary>
    public Transform _self;

    /// <summary>
    /// Root of the warning animation, shown only by ShowWarning.
    /// </summary>
    public Transform _donghua;
    public TweenCtrl _appear;

    /// <summary>
    /// Plays after the last reward round when m_playCToken is set, and blocks clicks while it
    /// plays.
    /// </summary>
    public TweenCtrl _zhijian2;
    public PushEffect _giveAwayEffect;

    public Transform _mount;
    public Transform _treasure;
    public Transform _effect;

    public Transform _rewardPoint;
    public ItemView _rewardItem;
    
    //奖励位置管理
    public MapChildren _rewardPos;

    //需要显示的英雄
    public ItemView _heroPortrait;
    //警告显示文本
    public UILabel _warning;

    GameObject _treasureInstance;
    Animator _treasureAnim;
    Effect _giveAwayCake;

    /// <summary>
    /// Tells StopShow whether _treasureInstance was created here and must be destroyed.
    /// </summary>
    bool _isClone;

    private SkyPath.SkyNode m_currentNode;

    private ItemView[] m_rewardMenu;

    /// <summary>
    /// Used only by the scene gizmo, to preview the layout for this many rewards.
    /// </summary>
    public int exportItem;

    /// <summary>
    /// Called with true when the chest is clicked, so the caller can handle the opening. It is
    /// called with false when closing, and a true result then plays the appear tween backwards
    /// instead of closing at once.
    /// </summary>
    public delegate bool OpenBoxCallback(bool have_been_collected);
    public OpenBoxCallback BeforeIfHaveBeenOpened;
    public OpenBoxCallback AfterIfHaveBeenOpened;

    [System.NonSerialized]
    public AudioSystem.Audio _warningAudio;

    private bool m_ifActionFinished;

    /// <summary>
    /// When true, GetShowReward adds a second round from the node's cToken, and the final round
    /// plays _zhijian2.
    /// </summary>
    private bool m_playCToken = false;

    /// <summary>
    /// Countdown set by ShowWarning; when it reaches zero the popup becomes closable.
    /// </summary>
    private float m_autoColseTime;
    /// <summary>
    /// Seconds copied into m_delayclose by the callback form of StartShow.
    /// </summary>
    public float autoColseTime = 5;


    TowerWindow _parentswindow;
    private void OnDestroy()
    {
        if (SkyPath.singleton != null)
        {
            SkyPath.singleton._eventCallback.Remove(OnSkyPathEvent);
        }
    }

    public bool isShowing { get { return show; } }
    // The mount of the treasure, and the tween that plays its appearance.
    public Transform m_Root { get { return _treasure; } }
    public TweenCtrl m_Animator { get { return _appear; } }
    public Effect m_BoxEffect { get { return _giveAwayCake; } }
    // The chest's mount is what a click opens the box on (Treasure_Click).
    public Transform m_BtnOpen { get { return _mount; } }

    public bool show
    {
        get
        {
            if (gameObject.activeSelf) return true;
            return false;
        }
    }

    private float CheckAnimNormalizedTime(string name)
    {
        if (_treasureAnim)
        {
            AnimatorStateInfo anim_info = _treasureAnim.GetCurrentAnimatorStateInfo(0);
            return anim_info.IsName(name) ? anim_info.normalizedTime : -1f;
        }

        return -1f;
    }

    public void Init()
    {
        Init(null);
    }

    /// <summary>
    /// Must run before StartShow: it hooks the chest click and stores the parent window, which
    /// StartShow and StopShow need in node mode.
    /// </summary>
    public void Init(TowerWindow mParents)
    {
        _parentswindow = mParents;

        ButtonAgent ba = ButtonAgent.GetButtonAgent(_mount.gameObject);
        ba.onPush = Treasure_Click;
        _rewardItem.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void StartShow(SkyPath.SkyNode node, Transform weapon_position, Object parent)
    {
        // A node without a box shows nothing.
        if (!node.hasBox)
        {
            return;
        }

        m_currentNode = node;

        gameObject.SetActive(true);

        // SkyPath events are only listened to when a parent window was given to Init.
        if (_parentswindow)
        {
            SkyPath.singleton._eventCallback.Add(OnSkyPathEvent);//添加监听事件
        }

        if (_self)
            _self.gameObject.SetActive(true);

        if (_donghua)
            _donghua.gameObject.SetActive(false);

        Object goParent = parent;

        // The boss round is added only while the tower has not passed the node: node floor 4 with
        // current floor 4 gives true, while current floor 5 gives false.
        m_playCToken = (node.boss && SkyPath.singleton.currentFloor < node.floor + 1);
        _treasureInstance = ComponentToolkit.Instantiate(_treasure, "Treasure", goParent);
        _isClone = true;
        _treasureAnim = _treasureInstance.GetComponent<Animator>();

        _mount.position = weapon_position.position;

        _appear.PlayForward();
    }

    public void StartShow(OpenBoxCallback BeforeIfHaveBeenOpened, OpenBoxCallback AfterIfHaveBeenOpened, GameObject treasure_instance, bool needclone = false, Transform show_position = null)
    {
        if (!treasure_instance || BeforeIfHaveBeenOpened == null)
        {
            return;
        }

        gameObject.SetActive(true);

        if (_self)
            _self.gameObject.SetActive(true);

        if (_donghua)
            _donghua.gameObject.SetActive(false);

        this.BeforeIfHaveBeenOpened = BeforeIfHaveBeenOpened;
        this.AfterIfHaveBeenOpened = AfterIfHaveBeenOpened;
        // A cloned chest is destroyed by StopShow; the caller's own object is only reparented
        // under _treasure and left alive.
        if (needclone)
        {
            _treasureInstance = ComponentToolkit.Instantiate(_treasure, "Treasure", treasure_instance);
        }
        else
        {
            _treasureInstance = treasure_instance;
        }
        _isClone = needclone;

        Vector3 point = show_position ? show_position.position : treasure_instance.transform.position;
        _mount.position = point;

        _treasureInstance.transform.parent = _treasure;
        _treasureInstance.transform.localPosition = Vector3.zero;
        _treasureAnim = _treasureInstance.GetComponent<Animator>();

        _appear.PlayForward();
        TweenCtrl.Tweener tweener = _appear.GetCurve(TweenCtrl.TweenType.position, null);

        if (tweener != null && tweener.m_Target)
        {
            // Converts the world point into the tween target's parent space, so the appear tween
            // starts from where the chest was.
            tweener.from = tweener.m_Target.transform.parent.worldToLocalMatrix.MultiplyPoint(point);
        }

        // This countdown only runs in Update while m_stutrs is true, that is, while waiting after
        // a click.
        m_delayclose = autoColseTime;
    }

    public void ShowWarning(SkyPath.SkyNode node)
    {
        // Only a fighting node whose boss has a non-zero text id with non-empty text shows a
        // warning.
        if (!node.fighting)
        {
            return;
        }

        if (node.m_boss.warnTextId == 0)
        {
            return;
        }

        string warn_text = Strings.LookUpDictionary(node.m_boss.warnTextId);
        if (string.IsNullOrEmpty(warn_text))
        {
            return;
        }

        gameObject.SetActive(true);
        if (_self)
            _self.gameObject.SetActive(false);

        if (_donghua)
        {
            AudioSystem._instance.play(163, null, AudioSystem.SwitchType.Fade, null);
            _donghua.gameObject.SetActive(true);
        }

        if (_warning)
        {
            _warning.text = warn_text;
        }
        if (_heroPortrait)
        {
            _heroPortrait.SetHero(node.hero);
        }

        // Kept so that StopShow can stop it.
        _warningAudio = AudioSystem._instance.play(185, null, AudioSystem.SwitchType.Fade, null);

        // Becomes closable after one second of scaled time.
        m_autoColseTime = 1;
    }

    public void StopShow()
    {
        if (AfterIfHaveBeenOpened != null)
        {
            AfterIfHaveBeenOpened(false);
        }

        if (_warningAudio != null)
        {
            _warningAudio.stop();
            _warningAudio = null;
        }

        // A chest passed in by the caller without cloning is not destroyed, only forgotten.
        if (_treasureInstance && _isClone)
        {
            GameObject.Destroy(_treasureInstance);
        }
        _treasureInstance = null;
        _treasureAnim = null;
        if (_giveAwayCake != null)
        {
            GameObject.Destroy(_giveAwayCake._thisInstance);
            _giveAwayCake.stop();
            _giveAwayCake = null;
        }

        if (_zhijian2)
        {
            _zhijian2.ResetTargetStat(null, TweenCtrl.PlayMode.forward);
        }

        gameObject.SetActive(false);

        // Reward items are hidden but kept in m_rewardMenu for reuse.
        if (m_rewardMenu != null)
        {
            for (int i = 0; i < m_rewardMenu.Length; ++i)
            {
                if (m_rewardMenu[i])
                {
                    m_rewardMenu[i].gameObject.SetActive(false);
                }
            }
        }

        if (m_currentNode != null && m_currentNode.hasBox)
        {
            TowerWindow.RoleInTowerWorld hero_item = _parentswindow.GetRole(m_currentNode.index);
            hero_item.Kill();//杀掉怪
        }

        if (SkyPath.singleton != null)
        {
            SkyPath.singleton._eventCallback.Remove(OnSkyPathEvent);
        }

        // Resets every flag and callback, so that the next StartShow or ShowWarning starts clean.
        m_currentNode = null;
        m_ifActionFinished = false;
        m_bannedaction = false;
        BeforeIfHaveBeenOpened = null;
        m_autoColseTime = 0;
        rewardstarts = null;
        m_playCToken = false;
        m_pushRewardPos = 0;
        AfterIfHaveBeenOpened = null;
        m_stutrs = false;
        m_needPrizeOutAnim = false;
        m_delayclose = 0;
    }

    /// <summary>
    /// 设置要展示图标
    /// </summary>
    /// <param name="rewards"></param>
    /// <param name="playCToken"></param>
    public void SetRewards(TaskReward[][] rewards, bool playCToken = false)
    {
        rewardstarts = rewards;
        m_stutrs = false;
        // A Unity object converts to bool, so the box opens automatically on the next Update only
        // when the chest has an Animator.
        m_needPrizeOutAnim = _treasureAnim;
        m_pushRewardPos = 0;
        m_playCToken = playCToken;

    }

    public void SetRewards(TaskReward[] rewards, bool playCToken = false)
    {
        // Wraps a single list as a one-round array.
        rewardstarts = new TaskReward[1][];
        rewardstarts[0] = rewards;
        m_stutrs = false;
        m_playCToken = playCToken;
        m_needPrizeOutAnim = _treasureAnim;
        m_pushRewardPos = 0;
    }

    /// <summary>
    /// 获取奖励展示
    /// </summary>
    /// <param name="skyNode"></param>
    /// <returns></returns>
    private TaskReward[][] GetShowReward(SkyPath.SkyNode skyNode)
    {
        if (skyNode == null)
            return null;

        // The second slot exists only for the boss round.
        TaskReward[][] a = new TaskReward[m_playCToken ? 2 : 1][];

        a[0] = skyNode.pureRewards;
        // After more than one reset, item 683 counts are scaled by config constant 50 and rounded
        // up. This writes into a copy, so the node's own rewards keep their counts.
        if (SkyPath.singleton.resetCount > 1 && a[0] != null)
        {
            for (int i = 0; i < a[0].Length; ++i)
            {
                if (a[0][i].type == TaskReward.RewardType.item && a[0][i].id == 683)
                {
                    a[0][i]._count = Mathf.CeilToInt(a[0][i].count * MainToolkit.ConstFloat(50));
                }
            }
        }
        if (a.Length > 1)
            a[1] = skyNode.cToken;

        return a;
    }

    /// <summary>
    /// 打开宝箱
    /// </summary>
    public void OpenBox()
    {
        // m_ifActionFinished stops later clicks from opening again. Without an Animator the popup
        // is closable at once.
        m_ifActionFinished = true;
        m_bannedaction = false;

        if (_treasureAnim)
        {
            _treasureAnim.SetTrigger("open");
            AudioSystem._instance.play(118, null, AudioSystem.SwitchType.Fade, null);
        }
        else
        {
            m_bannedaction = true;
        }

        _giveAwayCake = EffectManager._instance.play(1136, null, _effect ? _effect.gameObject : _mount.gameObject);
        // With no rounds, calling TouchRewardCallback with tag 0 makes the popup closable straight
        // away.
        if (rewardstarts != null && rewardstarts.Length > 0)
        {
            PushReward();
        }
        else
        {
            TouchRewardCallback(0, 0);
        }


        if (_parentswindow && _parentswindow.m_MoneyNum)
        {
            _parentswindow.m_MoneyNum.text = GoodsManager.instance.GetCurrency(5).ToString();
        }
        if (AfterIfHaveBeenOpened != null)
        {
            AfterIfHaveBeenOpened(true);
        }

    }

    /// <summary>
    /// 弹出物品
    /// </summary>
    private void PushReward()
    {
        // Shows round m_pushRewardPos.
        if (rewardstarts == null || m_pushRewardPos >= rewardstarts.Length)
            return;

        TaskReward[] a = rewardstarts[m_pushRewardPos];

        if (a != null && a.Length > 0)
        {
            Vector3[] b = _rewardPos.GetChildrenPosition(a.Length);
            MainToolkit.TryMalloc(ref m_rewardMenu, a.Length);
            // Slot 0 reuses the _rewardItem template itself. Later slots are copies made on first
            // need and kept for later rounds.
            if (!m_rewardMenu[0])
                m_rewardMenu[0] = _rewardItem;
            // Covers the longer of the round and the cache, so that items left over from a bigger
            // earlier round are hidden. After a round of 5, a round of 3 hides slots 3 and 4.
            int max_reward_index = Mathf.Max(a.Length, m_rewardMenu.Length);
            for (int i = 0; i < max_reward_index; ++i)
            {
                if (i < a.Length)
                {
                    if (!m_rewardMenu[i])
                    {
                        GameObject d = ComponentToolkit.Copy(_rewardItem.gameObject);
                        m_rewardMenu[i] = d.GetComponent<ItemView>();
                    }
                    m_rewardMenu[i].SetReward(a[i], true, true);
                    m_rewardMenu[i].transform.localScale = new
                        Vector3(0.2f, 0.2f, 0.2f);
                    // Each item starts at scale 0.2 at the chest and flies to the reward point
                    // plus its offset in 0.3 s, staggered by 0.2 s (item 2 starts at 0.4 s). The
                    // first argument counts down to 0 for the last, most delayed item.
                    PushEffect.Bullet c = _giveAwayEffect.Push(a.Length - 1 - i, _mount.position,
                        _rewardPoint.parent.localToWorldMatrix.MultiplyPoint(_rewardPoint.localPosition + b[i]),
                            0.0f,//不节省延迟处理
                            0.3f,//动画时长
                            0.2f * i,//动画延迟
                            m_rewardMenu[i].gameObject,//飞出的物件
                            TouchRewardCallback,//点击相应
                            true);
                    c._localScalePara = Vector3.one;
                }
                else if (i < m_rewardMenu.Length)
                {
                    if (m_rewardMenu[i])
                        m_rewardMenu[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // An empty round counts as finished, which moves on to the next one.
            TouchRewardCallback(0, 0);
        }
    }

    /// <summary>
    /// 如果赏物有多个则继续赏物
    /// </summary>
    /// <param name="tag"></param>
    /// <param name="time"></param>
    private void TouchRewardCallback(object tag, float time)
    {
        // Tag 0 ends a round. If more rounds remain, PushReward is scheduled after m_time by name
        // through Invoke, so renaming that method breaks the chain. With two rounds, round 0
        // ending moves to round 1 after 0.7 s, and round 1 ending makes the popup closable.
        int what_u_want = (int)tag;
        if (what_u_want == 0 && rewardstarts != null)
        {
            if (m_pushRewardPos < rewardstarts.Length - 1)
            {
                ++m_pushRewardPos;
                Invoke("PushReward", m_time);
            }
            else
            {
                m_bannedaction = true;
                if (_zhijian2 && m_playCToken)
                {
                    _zhijian2.PlayForward();
                }

            }
        }
        else
        {
            // Any other tag keeps the popup from closing.
            m_bannedaction = (what_u_want == 0);
        }
    }

    /// <summary>
    /// 打开宝箱后将要弹出来的物品
    /// </summary>
    private TaskReward[][] rewardstarts;

    /// <summary>
    /// Clicks are ignored while the appear or boss-round tween plays.
    /// </summary>
    private void Treasure_Click(GameObject game)
    {
        if (_appear.playing) return;

        if (_zhijian2 && _zhijian2.playing) return;

        if (m_bannedaction)
        {

            float a = CheckAnimNormalizedTime("open");

            // Closing waits until the "open" state is no longer current (-1) or its normalized
            // time has passed 2, so a value of 1.5 is ignored.
            if (a > 2 || a < 0)
            {
                if (BeforeIfHaveBeenOpened == null)
                {
                    StopShow();
                }
                else if (BeforeIfHaveBeenOpened(false))
                {
                    _appear.overDelegate = OnTweenOver;
                    _appear.PlayForback();
                }
            }

            return;
        }

        // After opening, or while waiting for a reply, clicks do nothing.
        if (m_ifActionFinished || m_stutrs)
        {
            return;
        }

        // m_stutrs is false here. If the callback did not change it, the popup waits only when no
        // rewards were set, and that waiting is what lets the m_delayclose countdown run.
        bool m_ifHaveOpenedOrNot = m_stutrs;

        if (BeforeIfHaveBeenOpened != null && BeforeIfHaveBeenOpened(true))
        {
            if (m_ifHaveOpenedOrNot == m_stutrs)
                m_stutrs = (rewardstarts == null);
        }
        else if (m_currentNode != null && m_currentNode.canFight)
        {
            m_stutrs = true;
            m_currentNode.StartFight(_parentswindow, game);
        }
        else
        {
            if (m_currentNode != null)
            {
                m_stutrs = false;
                // GetShowReward still reads the old m_playCToken to size the rounds. It is cleared
                // only afterwards, so _zhijian2 does not play on this path.
                rewardstarts = GetShowReward(m_currentNode);
                m_playCToken = false;

            }

            m_needPrizeOutAnim = true;

        }
    }
    /// <summary>
    /// Forwards only when the popup is closable, so it can only close the popup, never open it.
    /// </summary>
    private void OnClick()
    {
        if (!m_bannedaction)
            return;
        Treasure_Click(null);
    }

    /// <summary>
    /// 开刷
    /// </summary>
    private bool m_stutrs;
    /// <summary>
    /// One-shot flag that Update consumes to call OpenBox on the next frame.
    /// </summary>
    private bool m_needPrizeOutAnim;

    /// <summary>
    /// 关卡事件行为
    /// </summary>
    /// <param name="t"></param>
    /// <param name="tag"></param>
    private void OnSkyPathEvent(SkyPath.SkyEvent t, System.Object tag)
    {
        switch (t)
        {
            // Loads the node's rewards and opens the box on the next Update; the boss round plays
            // only when two rounds were built.
            case SkyPath.SkyEvent.getReward:

                m_stutrs = false;
                rewardstarts = GetShowReward(m_currentNode);

                m_needPrizeOutAnim = true;
                m_playCToken = rewardstarts.Length > 1;
                break;

            // Stops waiting and makes the popup closable without opening it.
            case SkyPath.SkyEvent.getRewardError:

                m_stutrs = false;
                m_bannedaction = true;
                break;
            default: break;
        }
    }


    /// <summary>
    /// 用于测试
    /// </summary>

    void OnDrawGizmosSelected()
    {
        if (!_rewardPoint)
        {
            return;
        }

        Gizmos.matrix = _rewardPoint.parent.localToWorldMatrix;
        Vector3 a = _rewardPoint.localPosition;
        Vector3 b = _rewardPos.m_RangeSize;

        Gizmos.color = Color.yellow * 0.6f;
        Gizmos.DrawCube(a, b);

        Gizmos.color = Color.white;

        Vector3[] c = _rewardPos.GetChildrenPosition(exportItem);
        for (int j = 0; j < c.Length; ++j)
        {
            GizmosUtil.MarkInScene(_rewardPoint.parent.localToWorldMatrix.MultiplyPoint(c[j] + _rewardPoint.localPosition));
        }
    }

    private void OnTweenOver(TweenCtrl.PlayMode forward, bool jumping)
    {
        // Closes only when the backward tween jumped to its end while the popup was closable.
        if (jumping && m_bannedaction)
        {
            StopShow();
        }
    }

    private void Update()
    {
        // Warning timer; it uses scaled time.
        if (m_autoColseTime > 0)
        {

            m_autoColseTime -= Time.deltaTime;
            if (m_autoColseTime <= 0)
            {
                m_bannedaction = true;
            }
        }

        if (m_needPrizeOutAnim)
        {
            m_needPrizeOutAnim = false;
            OpenBox();
        }
        else if (m_stutrs && m_delayclose > 0)
        {
            m_delayclose -= Time.unscaledDeltaTime;
            if (m_delayclose <= 0)
            {
                m_bannedaction = true;
                if (BeforeIfHaveBeenOpened == null)
                {
                    StopShow();
                }
                else if (BeforeIfHaveBeenOpened(false))
                {
                    _appear.overDelegate = OnTweenOver;
                    _appear.PlayForback();
                }
                MsgCenter.ShowMessage(317);
            }
        }
    }

    /// <summary>
    /// True means a click, the timer or OnTweenOver may close the popup.
    /// </summary>
    private bool m_bannedaction = false;

    /// <summary>
    /// Index of the reward round being shown.
    /// </summary>
    private int m_pushRewardPos;

    private float m_delayclose;

    [Tooltip("多轮奖励展示时的时间间隔")]
    public float m_time = 0.7f; //多轮奖励展示时的时间间隔 

}
