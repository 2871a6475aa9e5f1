/*
 * Drives one stage node on the dungeon map. It takes its stage id from its parent object's name,
 * loads the matching DungeonSchedule row, picks the widget set for the row's chapter_type, and
 * shows a locked, open or starred look. Start must run before the map's animation calls, because
 * it sets FBId, _fbInfo, _isNewUnlock and a starting state that may lag behind the saved one.
 * FBMap then calls showStartEffect, showUnlockEffect and showNextEffect in that order to animate
 * the gap between the shown and the saved state. Clicks on any open icon go to onFBClicked, which
 * opens the stage info in FightFBWindow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

/// <summary>
/// 关卡节点 
/// </summary>
public class FBItem : MonoBehaviour
{
    /// <summary>
    /// Stage id parsed from the parent's name in Start. It is 0 for a random-stage node whose
    /// chapter is not the latest, and the public entry points return early on 0.
    /// </summary>
    public int FBId = 0;
    /// <summary>
    /// Last value passed to showState; the show methods cast it to FBData.FBState.
    /// </summary>
    public int state;

    public UISprite[] bossStar = new UISprite[3];
    public UISprite[] endStar = new UISprite[3];
    /// <summary>
    /// _bossStar, _bossStarBack and _herosupport point to either the boss or the end widget set,
    /// chosen in initWidget by chapter_type. They stay null for types 102, 301 and 401, and the
    /// code that uses them runs only for 101, 103 and 104.
    /// </summary>
    UISprite[] _bossStar;
    UISprite _bossStarBack;
    UISprite _herosupport;
    public GameObject bossPass;
    public GameObject normalPass;
    public GameObject endPass;
    public GameObject monsterPass;
    public GameObject bossOpenIcon;
    public GameObject bossLockIcon;
    public UISprite bossStarBack;
    public UISprite bossSupport;
    public GameObject endOpenIcon;
    public GameObject endLockIcon;
    public UISprite endStarBack;
    public UISprite endSupport;
    public GameObject normalLockIcon;
    public GameObject normalOpenIcon;
    public GameObject normalPassIcon;
    public GameObject monsterOpenIcon;
    public UILabel monsterTimeLb;
    public GameObject jianTou;
    public GameObject finger;
    /// <summary>
    /// Render queue passed to every EffectManager.play call in this class.
    /// </summary>
    public int effectRenderQueue = 3029;

    /// <summary>
    /// DungeonSchedule row for FBId, loaded in Start; it stays null when a random-stage node
    /// returns early.
    /// </summary>
    DungeonSchedule _fbInfo;

    //新增外表相关
    public GameObject hideitem;
    public GameObject btn_open;
    public UISprite herohead;
    public GameObject hideLock;


    void Start()
    {
        FBData fbData = DataManager.Instance.FBData;

        //随机副本特殊处理
        if (transform.parent.name.StartsWith("monster"))
        {
            // Parent nodes for the random stage are named "monster" plus a chapter number, so the
            // text after the first seven characters is parsed as that number.
            string id = transform.parent.name.Substring(7);
            int level = int.Parse(id);
            // Example: parent "monster12" gives level 12. The node takes monsterFloorId only if 12
            // equals maxChaperId(GeneralFB); otherwise FBId becomes 0.
            FBId = (level != fbData.maxChaperId(FBType.GeneralFB)) ? 0 : fbData.monsterFloorId;

            // Returning here skips the table lookup and showState, so the node keeps its prefab
            // look and every later call sees FBId 0.
            if (FBId == 0)
                return;

            // Refreshes the countdown label every 0.3 seconds, starting immediately.
            InvokeRepeating("updateMonsterFBTime", 0, 0.3f);
        }
        else
        {
            // Regular nodes are named by their stage id, so a non-numeric parent name makes
            // int.Parse throw here.
            FBId = int.Parse(transform.parent.name);
        }

        // 取得关卡表单
        _fbInfo = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), FBId) as DungeonSchedule;

        // 初始化widget
        initWidget();

        // 根据数据初始化关卡状态
        int initState = fbData.copyInfo(FBId).star;

        // A node that just finished a run first shows its previous star count, so showStartEffect
        // can animate up to the saved count. A newly unlocked node shows state 0 until
        // showUnlockEffect switches it to Unlock. _isNewUnlock is set only when the first test
        // fails.
        if (fbData.niFbInfo.niFbId == FBId)
            initState = fbData.niFbInfo.preStarNum;
        else
            if (_isNewUnlock = fbData.isNewUnlockFb(FBId))
                initState = 0;

        showState(initState);
    }

    void updateMonsterFBTime()
    {
        // Seconds left in a 600-second window since monsterFBOpenTime; the cast time difference is
        // divided by 1000. Example: a difference of 125000 gives 600 - 125 = 475.
        int off = 600 - (int)(DataManager.Instance.serverTime.getTimer() - DataManager.Instance.FBData.monsterFBOpenTime) / 1000;
        // When the window runs out, the floor id is cleared in the shared FBData and the node
        // hides itself.
        if (off < 0)
        {
            DataManager.Instance.FBData.monsterFloorId = 0;
            this.gameObject.SetActive(false);
        }
        else
        {
            // Example: 475 splits into 7 minutes and 55 seconds and shows as 07:55 after the
            // looked-up prefix.
            int sec = off % 60;
            int min = off / 60;
            monsterTimeLb.text = GHelper.id2Str(240232) + string.Format("{0:00}:{1:00}", min, sec); ;
        }
    }

    /// <summary>
    /// Used by FBMap.getFBItem. A node with FBId 0 never matches, even when asked for id 0.
    /// </summary>
    public bool contain(int fbId)
    {
        if (FBId == 0)
            return false;
        else
            return fbId == FBId;
    }

    // 初始化外表
    void initWidget()
    {
        // Chooses which star set the aliases point to: 101 and 104 use the boss widgets, 103 the
        // end widgets, and 102, 301 and 401 set none.
        switch (_fbInfo.chapter_type)
        {
            case 102:
                break;
            case 104:
                // Type 104 also swaps the sprite on the open icon's tween target. The group check
                // below runs later and overrides this name when group is above 1.
                UIButton btn = bossOpenIcon.GetComponent<UIButton>();
                UISprite sp = btn.tweenTarget.gameObject.GetComponent<UISprite>();

                sp.spriteName = "hide_open";
                _bossStar = bossStar;
                _bossStarBack = bossStarBack;
                _herosupport = bossSupport;
                break;
            case 101:
                _bossStar = bossStar;
                _bossStarBack = bossStarBack;
                _herosupport = bossSupport;
                break;
            case 103:
                _bossStar = endStar;
                _bossStarBack = endStarBack;
                _herosupport = endSupport;
                break;
            case 301:
                break;
            case 401:
                break;
        }

        // Stages whose group is above 1 use a different star sprite on all three slots; this is
        // skipped when no set was chosen.
        if (_bossStar != null && _fbInfo.group > 1)
        {
            _bossStar[0].spriteName = "herostar";
            _bossStar[1].spriteName = "herostar";
            _bossStar[2].spriteName = "herostar";
        }
        // All five open icons share one handler, so whichever look is active, the click reaches
        // onFBClicked.
        UIEventListener.Get(normalOpenIcon.gameObject).onClick += onFBClicked;
        UIEventListener.Get(bossOpenIcon.gameObject).onClick += onFBClicked;
        UIEventListener.Get(btn_open.gameObject).onClick += onFBClicked;
        UIEventListener.Get(endOpenIcon.gameObject).onClick += onFBClicked;
        UIEventListener.Get(monsterOpenIcon).onClick += onFBClicked;

        if (_fbInfo.group > 1)
        {
            UIButton tempBtn;
            tempBtn = bossOpenIcon.GetComponent<UIButton>();
            tempBtn.tweenTarget.gameObject.GetComponent<UISprite>().spriteName = "mid_open_hero";
            tempBtn = endOpenIcon.GetComponent<UIButton>();
            tempBtn.tweenTarget.gameObject.GetComponent<UISprite>().spriteName = "big_open_hero";
        }
    }

    /// <summary>
    /// Stores the state, then dispatches on chapter_type; for types outside the six listed, only
    /// state changes.
    /// </summary>
    void showState(int s)
    {
        this.state = s;
        switch (_fbInfo.chapter_type)
        {
            case 102:
                showNormalState(s);
                break;
            case 104:
                showHideState(s);
                break;
            case 101:
                showBossState(s);
                break;
            case 103:
                showEndState(s);
                break;
            case 301:
            case 401:
                showMonsterState(s);
                break;
        }
    }

    void showNormalState(int s)
    {
        normalPass.SetActive(true);
        // Lock shows only the lock icon, Star0 and Unlock show the open icon, and any other value
        // counts as passed.
        switch ((FBData.FBState)s)
        {
            case FBData.FBState.Lock:
                normalLockIcon.SetActive(true);
                break;
            case FBData.FBState.Star0:
            case FBData.FBState.Unlock:
                normalLockIcon.SetActive(false);
                normalOpenIcon.SetActive(true);
                break;
            default:
                normalOpenIcon.SetActive(false);
                normalPassIcon.SetActive(true);
                break;
        }
    }

    void showBossState(int s)
    {
        bossLockIcon.SetActive(false);
        bossPass.SetActive(true);
        // Star1 to Star3 light the star background and the first one, two or three stars. Unlock
        // and Star0 show the partner marker only when a Herosupport row exists for FBId.
        switch ((FBData.FBState)s)
        {
            case FBData.FBState.Lock:
                bossLockIcon.SetActive(true);
                break;
            case FBData.FBState.Unlock:
                _herosupport.gameObject.SetActive(!(null == TableManager.GetInstance().GetData<Herosupport>(FBId)));
                bossOpenIcon.SetActive(true);
                break;
            case FBData.FBState.Star0:
                _herosupport.gameObject.SetActive(!(null == TableManager.GetInstance().GetData<Herosupport>(FBId)));
                bossOpenIcon.SetActive(true);
                break;
            case FBData.FBState.Star1:
                bossOpenIcon.SetActive(true);
                _bossStarBack.gameObject.SetActive(true);
                _bossStar[0].gameObject.SetActive(true);
                break;
            case FBData.FBState.Star2:
                bossOpenIcon.SetActive(true);
                _bossStarBack.gameObject.SetActive(true);
                _bossStar[0].gameObject.SetActive(true);
                _bossStar[1].gameObject.SetActive(true);
                break;
            case FBData.FBState.Star3:
                bossOpenIcon.SetActive(true);
                _bossStarBack.gameObject.SetActive(true);
                _bossStar[0].gameObject.SetActive(true);
                _bossStar[1].gameObject.SetActive(true);
                _bossStar[2].gameObject.SetActive(true);
                break;
        }
    }

    void showEndState(int s)
    {
        endLockIcon.SetActive(false);
        endPass.SetActive(true);
        // Same mapping as showBossState but on the end widgets; _bossStar here holds endStar, as
        // set in initWidget.
        switch ((FBData.FBState)s)
        {
            case FBData.FBState.Lock:
                endLockIcon.SetActive(true);
                break;
            case FBData.FBState.Unlock:
                _herosupport.gameObject.SetActive(!(null == TableManager.GetInstance().GetData<Herosupport>(FBId)));
                endOpenIcon.SetActive(true);
                break;
            case FBData.FBState.Star0:
                _herosupport.gameObject.SetActive(!(null == TableManager.GetInstance().GetData<Herosupport>(FBId)));
                endOpenIcon.SetActive(true);
                break;
            case FBData.FBState.Star1:
                endOpenIcon.SetActive(true);
                _bossStarBack.gameObject.SetActive(true);
                _bossStar[0].gameObject.SetActive(true);
                break;
            case FBData.FBState.Star2:
                endOpenIcon.SetActive(true);
                _bossStarBack.gameObject.SetActive(true);
                _bossStar[0].gameObject.SetActive(true);
                _bossStar[1].gameObject.SetActive(true);
                break;
            case FBData.FBState.Star3:
                endOpenIcon.SetActive(true);
                _bossStarBack.gameObject.SetActive(true);
                _bossStar[0].gameObject.SetActive(true);
                _bossStar[1].gameObject.SetActive(true);
                _bossStar[2].gameObject.SetActive(true);
                break;
        }
    }

    void showHideState(int s)
    {
        bossPass.SetActive(true);

        DungeonSchedule info = TableManager.GetInstance().GetData<DungeonSchedule>(FBId);
        // Shows the hidden-stage panel with the head sprite from the row, falling back to a fixed
        // sprite when mst_head is empty.
        if (info != null && info.chapter_type == 104)
        {
            hideitem.gameObject.SetActive(true);

            if (info.mst_head == string.Empty)
                GHelper.setSprite(herohead, "general.chatexpression");
            else
                GHelper.setSprite(herohead, info.mst_head);           
        }

        // Unlike the boss look, every unlocked state hides bossOpenIcon and the lock, while Lock
        // hides bossPass and shows hideLock.
        switch ((FBData.FBState)s)
        {
            case FBData.FBState.Lock:
                {
                    bossPass.SetActive(false);
                    hideLock.gameObject.SetActive(true);
                }
                break;
            case FBData.FBState.Unlock:
                _herosupport.gameObject.SetActive(!(null == TableManager.GetInstance().GetData<Herosupport>(FBId)));
                bossOpenIcon.SetActive(false);
                hideLock.gameObject.SetActive(false);
                break;
            case FBData.FBState.Star0:
                _herosupport.gameObject.SetActive(!(null == TableManager.GetInstance().GetData<Herosupport>(FBId)));
                bossOpenIcon.SetActive(false);
                hideLock.gameObject.SetActive(false);
                break;
            case FBData.FBState.Star1:
                {                    
                    bossOpenIcon.SetActive(false);
                    hideLock.gameObject.SetActive(false);
                    _bossStarBack.gameObject.SetActive(true);
                    _bossStar[0].gameObject.SetActive(true);                  
                } break;
            case FBData.FBState.Star2:
                {                    
                    bossOpenIcon.SetActive(false);
                    hideLock.gameObject.SetActive(false);
                    _bossStarBack.gameObject.SetActive(true);
                    _bossStar[0].gameObject.SetActive(true);
                    _bossStar[1].gameObject.SetActive(true);
                } break;
            case FBData.FBState.Star3:
                {
                    bossOpenIcon.SetActive(false);
                    hideLock.gameObject.SetActive(false);
                    _bossStarBack.gameObject.SetActive(true);
                    _bossStar[0].gameObject.SetActive(true);
                    _bossStar[1].gameObject.SetActive(true);
                    _bossStar[2].gameObject.SetActive(true);
                } break;
        }
    }

    void showMonsterState(int s)
    {
        monsterPass.SetActive(true);
        monsterOpenIcon.SetActive(true);
        monsterTimeLb.gameObject.SetActive(true);
        // If the UnlockRandFB notification yields true, the node plays an unlock effect, a sound
        // and the TweenCtrl on monsterPass. Otherwise monsterPass is shown at full alpha with no
        // tween.
        if (DataManager.Instance.notifyTip.popNotify<bool>(NotifyData.NotifyType.UnlockRandFB))
        {
            EffectManager.Instance.play(1122, null, this.gameObject, null, null, effectRenderQueue);
            AudioSystem.Instance.play(144);
            TweenCtrl tc = monsterPass.GetComponent<TweenCtrl>();
            tc.PlayForward();
        }
        else
        {
            UIWidget widget = monsterPass.GetComponent<UIWidget>();
            widget.alpha = 1.0f;
        }
    }

    #region 播放显示动画

    /// <summary>
    /// 进入副本界面
    /// 播放开始动画 从oldstar所在节点 到 currstar所在节点
    /// </summary>
    public float showStartEffect()
    {
        // Returns how many seconds the caller should wait. Only the node whose FBId equals niFbId
        // acts. It clears niFbId on the normal-stage path, on the path with no star widgets, and
        // after starting the animation.
        FBData fbData = DataManager.Instance.FBData;
        CopyInfo ni = fbData.niFbInfo;

        // 动画段不是自己
        if (FBId == 0 || FBId != ni.niFbId)
            return 0;

        // 判断是否是普通副本
        if (_fbInfo.chapter_type == 102)
        {
            // Normal stages have no star animation, so the node jumps straight to its saved state.
            showState(fbData.copyInfo(FBId).star);
            ni.niFbId = 0;
            return 0;
        }

        // Types 301 and 401 have no star widgets assigned.
        if (_bossStarBack == null)
        {
            ni.niFbId = 0;
            return 0;
        }

        // 3星时清除伙伴标识
        if (_herosupport != null && fbData.copyInfo(ni.niFbId).star > 2)
            _herosupport.gameObject.SetActive(false);

        // Both counts are shifted down by 2 to index the three star slots, then clamped to 0 and
        // 3. Example: preStarNum 3 and saved star 5 give start 1 and end 3, so slots 1 and 2
        // animate and the caller waits (3 - 1) * 0.7 = 1.4 seconds.
        int startNum = ni.preStarNum - 2;
        startNum = startNum < 0 ? 0 : startNum;

        int endNum = fbData.copyInfo(ni.niFbId).star - 2;
        endNum = endNum > 3 ? 3 : endNum;

        if (endNum <= startNum)
            return 0;

        _bossStarBack.gameObject.SetActive(true);
        this.StartCoroutine(starAnimation(startNum, endNum));

        ni.niFbId = 0;
        return (endNum - startNum) * 0.7f;
    }

    /// <summary>
    /// 逐次显示星将亮背景
    /// </summary>
    IEnumerator starAnimation(int start, int end)
    {
        // Each star plays an effect and a sound on its slot, then becomes visible half a second
        // later, so the stars appear one by one.
        for (int i = start; i < end; i++)
        {
            EffectManager.Instance.play(
                1002,
                null,
                this._bossStar[i].gameObject,
                null,
                null,
                effectRenderQueue);

            AudioSystem.Instance.play(126);

            yield return new WaitForSeconds(0.5f);
            _bossStar[i].gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// 解锁特效
    /// </summary>
    bool _isNewUnlock = false;
    /// <summary>
    /// Acts once per node. It clears the _isNewUnlock flag set in Start, and unlockFB switches the
    /// look to Unlock 0.8 seconds later. It returns true when an effect played, which FBMap uses to
    /// add a pause. For other chapter types it returns false, but unlockFB is still scheduled.
    /// </summary>
    public bool showUnlockEffect()
    {
        if (!_isNewUnlock || FBId == 0)
            return false;

        _isNewUnlock = false;
        Invoke("unlockFB", 0.8f);
        switch (_fbInfo.chapter_type)
        {
            case 101:
                EffectManager.Instance.play(1017, null, this.gameObject, null, null, effectRenderQueue);
                AudioSystem.Instance.play(143);
                break;
            case 102:
                EffectManager.Instance.play(1001, null, this.gameObject, null, null, effectRenderQueue);
                AudioSystem.Instance.play(142);
                break;
            case 103:
                EffectManager.Instance.play(1017, null, this.gameObject, null, null, effectRenderQueue);
                AudioSystem.Instance.play(143);
                break;
            case 104:
                EffectManager.Instance.play(1018, null, this.gameObject, null, null, effectRenderQueue);
                AudioSystem.Instance.play(143);
                break;
            default:
                return false;
        }
        return true;
    }

    void unlockFB()
    {
        showState((int)FBData.FBState.Unlock);
    }

    /// <summary>
    /// 下一副本用手指提示
    /// </summary>
    public void showNextEffect()
    {
        // Shows the finger on the node for openedChapterId, and opens that stage's info while a
        // LeadPath notification is pending. With no opened chapter, the arrow marks
        // unfinshedChapterId instead.
        if (FBId == 0)
            return;
        FBData fbData = DataManager.Instance.FBData;
        if (FBId == fbData.openedChapterId)
        {
            finger.SetActive(true);
            if (DataManager.Instance.notifyTip.containNotify(NotifyData.NotifyType.LeadPath))
            {
                FightFBWindow fw = WindowManager.Instance.findWindow("FightFBWindow") as FightFBWindow;
                fw.showFBInfo(fbData.openedChapterId);
            }
        }
        else
        {
            if (fbData.openedChapterId == 0 && FBId == fbData.unfinshedChapterId)
                jianTou.SetActive(true);
        }
    }

    #endregion

    #region 各种点击事件

    /// <summary>
    /// A hidden stage (type 104) with no stars does not open. Instead it shows message 290, passing
    /// through the fbName parameter the hide_num1 texts of the stages from
    /// MainToolkit.FindPrevioursFBs, joined with no separator. Every other click opens the stage
    /// info in FightFBWindow, anchored at this node.
    /// </summary>
    void onFBClicked(GameObject target)
    {
        DungeonSchedule info = TableManager.GetInstance().GetData<DungeonSchedule>(FBId);

        if (info != null && info.chapter_type == 104)
        {
            int state = DataManager.Instance.FBData.copyInfo(FBId).star;

            if (state == 0)
            {
                int[] id = MainToolkit.FindPrevioursFBs(FBId);
                string str = string.Empty;

                if (id.Length < 1)
                    str = string.Empty;

                for (int i = 0; i < id.Length; i++)
                {
                    if (TableManager.GetInstance().GetData<DungeonSchedule>(id[i]) != null)
                    {
                        str += Strings.LookUpDictionary(TableManager.GetInstance().GetData<DungeonSchedule>(id[i]).hide_num1, new string[0]);
                    }
                    else
                    {
                        // A missing prerequisite row is logged and left out of the text.
                        LogManager.GetInstance().LogError("隐藏副本开启条件有误 隐藏副本id=" + FBId + "信息有误id=" + id[i]);
                    }
                }

                UIParamsPool.Instance.Declare("fbName", str);
                MsgCenter.ShowMessageIgnoreSame(290);
                return;
            }
        }

        FightFBWindow fw = WindowManager.Instance.findWindow("FightFBWindow") as FightFBWindow;
        fw.showFBInfo(FBId, transform);
    }

    #endregion
}
