/*
 * Runs a lineup editor for up to four heroes in one of two modes, chosen by whether SortTypeDef
 * equals ArenaWindow.SORT_DEFINE_MAIN; the mode picks which HeroManager selection list and which
 * PlayerManager main-force field are used. StartProcess saves the mode's shared selection list,
 * empties it, builds one grid slot per hero, and re-adds the saved heroes through SelectHero so
 * the count and job limits apply again. Each selection feeds a pop queue that Update drains into
 * 3D models, one at a time and at most four at once. Selecting also rescans the lineup for bonds,
 * whose link animations OnFettersProcess plays one by one. Update also counts the shown force
 * toward the computed force. OnFightBegin sends the edited lineup through HeroToolkit.SetLineup
 * and puts the saved list back into the shared list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;
using UnityEngine;

/// <summary>
/// 竞技场常规英雄选择窗口.
/// </summary>
public class ArenaUsualHeroWindow : WindowActor
{
    /// <summary>
    /// Returned by the ClassName override.
    /// </summary>
    public const string className = "ArenaUsualHeroWindow";
    /// <summary>
    /// 清点后方的力量.
    /// </summary>
    public float m_ForceFixTime = 0.4f;
    /// <summary>
    /// Works with m_ForceFixTime to set the step size in CloseToForce: the step is the gap times
    /// m_ForceFixTime / m_ForceMaxTime, so a gap of 2000 moves 200 per step, and ten steps 0.4 s
    /// apart take about 4 s; small gaps move at least 1 per step.
    /// </summary>
    public float m_ForceMaxTime = 4f;
    /// <summary>
    /// 联结判定等待时间.
    /// </summary>
    [SerializeField]
    float m_FettersTestTime = 1.5f;
    /// <summary>
    /// Holds one slot per hero, named "A{tableId}#{job}", filled by InitHeros and sorted by its
    /// Reposition call.
    /// </summary>
    public GridSupport m_Grid;
    /// <summary>
    /// The four job labels show m_StatCount as counts over limits: index 0 goes to the tank label,
    /// 1 near warrior, 2 assistant and 3 far warrior.
    /// </summary>
    public UILabel m_FarWarriorStat;
    public UILabel m_AssistantStat;
    public UILabel m_NearWarriorStat;
    public UILabel m_TankStat;
    /// <summary>
    /// m_FightNum shows the animated m_LastForce, not the freshly computed force; m_FightMaxNum
    /// shows the highest force recorded so far.
    /// </summary>
    public UILabel m_FightNum;
    public UILabel m_FightMaxNum;
    /// <summary>
    /// Its click handler is attached in StartProcess only after the first frame has passed.
    /// </summary>
    public ButtonAgent m_FightButton;
    /// <summary>
    /// The model root.
    /// </summary>
    public Transform m_ModelRoot;
    /// <summary>
    /// The model original pattern.
    /// </summary>
    public UnityEngine.Object m_ModelOriginal;
    /// <summary>
    /// The model position.
    /// </summary>
    public Transform m_MP;
    /// <summary>
    /// m_MP0 to m_MP3 are the four lineup places returned by GetModelPosition; m_MP serves every
    /// other index.
    /// </summary>
    public Transform m_MP0;
    public Transform m_MP1;
    public Transform m_MP2;
    public Transform m_MP3;
    /// <summary>
    /// Shows the icon of the pet stored as the mode's main force, set by InitArtifactInfo and
    /// OnGainedFocus.
    /// </summary>
    public UISprite m_SprArtifact;
    public ButtonAgent m_BtnArtifact;
    /// <summary>
    /// 阵容类型定义.
    /// </summary>
    public static string SortTypeDef;
    /// <summary>
    /// Must hold a value before Start runs, because StartProcess calls Equals on SortTypeDef, and a
    /// null reference would throw there.
    /// </summary>
    public static string m_curType { get { return SortTypeDef; } set { SortTypeDef = value; } }
    /// <summary>
    /// The window that opened this one, to go back to.
    /// </summary>
    public static string input_back_window_class_name = string.Empty;
    /// <summary>
    /// Alias for input_back_window_class_name; nothing in this class reads it.
    /// </summary>
    public static string fromWindow { get { return input_back_window_class_name; } set { input_back_window_class_name = value; } }
    /// <summary>
    /// Exposes the live model dictionary itself, so callers see later additions and removals.
    /// </summary>
    public Dictionary<int, ArenaChooseHeroModel> heroModels { get { return m_DicModel; } }
    /// <summary>
    /// Alias for m_LastMainForceID, the id that SaveArenaBattleList writes back into PlayerManager.
    /// </summary>
    public int mainForceHeroId { get { return m_LastMainForceID; } set { m_LastMainForceID = value; } }
    /// <summary>
    /// Each HeroToolkit.CountHero call replaces this array through its out parameter; index job - 1
    /// holds the count of that job.
    /// </summary>
    int[] m_StatCount = new int[4];//职业类型统计
    /// <summary>
    /// 战力最大值.
    /// </summary>
    MyInt m_MaxForce;
    /// <summary>
    /// The force.
    /// </summary>
    MyInt m_CurrForce;
    /// <summary>
    /// 最后一次显示战力.
    /// </summary>
    MyInt m_LastForce;
    /// <summary>
    /// The m_ force fix counter.
    /// </summary>
    int m_CurrForceCounter;
    /// <summary>
    /// 是否正在清点战力.
    /// </summary>
    bool m_ForceFix = false;//目前正在进行战力清点
    /// <summary>
    /// 是否可以飘字.
    /// </summary>
    bool m_AllowFightPointEffect = false;//是否可以安排播放战斗力飘字光效
    /// <summary>
    /// 战前记录的主力ID.
    /// </summary>
    int m_LastMainForceID;
    /// <summary>
    /// The m_cache stage line up.
    /// </summary>
    List<int> m_CacheStageLineUp = new List<int>();//战前保存或缓存的战斗阵容
    /// <summary>
    /// The m dic hero slot.
    /// </summary>
    Dictionary<int, ArenaLineupSlot> m_DicHeroSlot = new Dictionary<int, ArenaLineupSlot>();//缓存aid对应的格子对象
    /// <summary>
    /// Holds ids of selected heroes still waiting for a model, oldest first; OnPopHeroProcess takes
    /// only from the front.
    /// </summary>
    LinkedList<int> m_PopList = new LinkedList<int>();//弹出队列
    /// <summary>
    /// 主力阵容模式.
    /// </summary>
    bool m_MainForceMode;
    /// <summary>
    /// 已经出现动画的模型.
    /// </summary>
    Dictionary<int, ArenaChooseHeroModel> m_DicModel = new Dictionary<int, ArenaChooseHeroModel>();
    /// <summary>
    /// 预制模型管理器.
    /// </summary>
    AssetsBuffer m_PrefabBuffer = new AssetsBuffer(4);
    /// <summary>
    /// 联结列表.
    /// </summary>
    Dictionary<int, ChooseHeroWindow.FettersInfo> m_DicFetters = new Dictionary<int, ChooseHeroWindow.FettersInfo>();
    /// <summary>
    /// Indexed by FettersInfo.m_ColorID; GetNewColor tracks colours 0 and 1 in m_ColorCache, while
    /// colour 2 is a shared fallback that is never reserved.
    /// </summary>
    Color[] m_LinkColor = new Color[] { new Color(1, 0.050980f, 0.38431f), new Color(1, 0.250980f, 0.878431f), new Color(0.307010f, 0.894117f, 1f) };
    /// <summary>
    /// Countdown in seconds before the next bond check; it starts at 1 and is later reset to
    /// m_FettersTestTime.
    /// </summary>
    float m_Counter = 1f;
    /// <summary>
    /// 已使用的绳子颜色.
    /// </summary>
    int m_ColorCache;
    /// <summary>
    /// 正在播放的羁绊动画.
    /// </summary>
    TweenCtrl m_FettersModel;
    /// <summary>
    /// 正在播放的羁绊key.
    /// </summary>
    int m_FettersFKey;
    /// <summary>
    /// 当前显示的神器ID.
    /// </summary>
    int m_ArtifactSprID;
    /// <summary>
    /// The m force pop hero.
    /// </summary>
    int m_ForcePopHero = -1;//强制弹出英雄
    /// <summary>
    /// 出战时提交的主力ID.
    /// </summary>
    int m_ForceMainReqID = -1;
    /// <summary>
    /// The m need refresh model.
    /// </summary>
    bool m_NeedRefreshModel = false;
    /// <summary>
    /// 是否显示羁绊列表.
    /// </summary>
    bool m_AllowShowFetters = false;

    /// <summary>
    /// 设置或获取目标类型窗口.
    /// </summary>
    public override string ClassName
    {
        get { return className; }
    }

    /// <summary>
    /// Gets the index of the model position.
    /// </summary>
    /// <returns>The model position.</returns>
    /// <param name="index">Index.</param>
    public Transform GetModelPosition(int index)
    {
        // Indices 0 to 3 give the lineup places; any other value, including the -1 that
        // OnPopHeroProcess passes for a new model's spawn point, gives m_MP.
        switch (index)
        {
            case 0:
                return m_MP0;
            case 1:
                return m_MP1;
            case 2:
                return m_MP2;
            case 3:
                return m_MP3;
            default:
                return m_MP;
        }
    }

    /// <summary>
    /// Updates the chosen stat.
    /// </summary>
    public void UpdateChosenStat()
    {
        // Reads the mode's shared selection list and main-force id, so the counts and force always
        // reflect the live lineup.
        List<int> cacheList = null;
        int mainForce = 0;
        if (m_MainForceMode)
        {
            cacheList = HeroManager.GetInstance().m_ArenaSelectList;
            mainForce = PlayerManager.GetInstance().ArenaMainForce;
        }
        else
        {
            cacheList = HeroManager.GetInstance().m_PvpSelectList;
            mainForce = PlayerManager.GetInstance().PVPMainForce;
        }

        HeroToolkit.CountHero(cacheList, out m_StatCount);
        // 统计职业小等于 职业类型上限.
        m_TankStat.Text = m_StatCount[0] + "/1";
        m_NearWarriorStat.Text = m_StatCount[1] + "/4";
        m_AssistantStat.Text = m_StatCount[2] + "/4";
        m_FarWarriorStat.Text = m_StatCount[3] + "/4";

        // Shows the last displayed force; Update sees m_LastForce differ from m_CurrForce and
        // starts CloseToForce to count up or down.
        m_FightNum.Text = "" + m_LastForce;

        // 更新战力最大值.
        // 总是保存历史最大值.
        m_CurrForce = (MyInt)HeroToolkit.TheHeroTeamForce(cacheList, mainForce, true);
        if ((int)m_CurrForce > (int)m_MaxForce)
        {
            m_FightMaxNum.Text = m_CurrForce.ToString();
            m_MaxForce = m_CurrForce;

            // Saved under MAX_TEAM_FORCE in the user cache, the same key StartProcess reads to
            // seed m_MaxForce.
            RecordManager.GetInstance().GetCurrentUserCache().SetInt(ChooseHeroWindow.MAX_TEAM_FORCE, (int)m_CurrForce);
        }

        // Sound 213 plays only after StartProcess has finished, only when the force changed, and
        // only if a source for that id is not already found playing.
        if (m_AllowFightPointEffect && m_LastForce != m_CurrForce && SEToolkit.FindAudioSrc(213) == null)
        {
            AudioSystem.GetInstance().play(213, null, AudioSystem.SwitchType.Fade, null);
        }
    }

    /// <summary>
    /// Snaps the shown force to the current value and clears m_ForceFix. When a GameObject is
    /// deactivated Unity stops its coroutines, so a CloseToForce cut off midway would never clear
    /// the flag itself, and no later count-up could start.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        m_LastForce = m_CurrForce;
        m_FightNum.Text = m_LastForce.ToString();
        m_ForceFix = false;
    }

    /// <summary>
    /// Releases the prefabs loaded through m_PrefabBuffer before the base teardown.
    /// </summary>
    protected override void OnDestroy()
    {
        // 释放预制.
        m_PrefabBuffer.Clear();
        base.OnDestroy();
    }

    /// <summary>
    /// Creates slots for every actor in HeroManager.m_DicActors with their toggles off;
    /// LoadSelectedHeros ticks them later. A repeated m_TableID makes Dictionary.Add throw, and the
    /// catch then logs it while later actors get no slot.
    /// </summary>
    void InitHeros()
    {
        try
        {
            foreach (var actor in HeroManager.GetInstance().m_DicActors.Values)
            {
                var name = "A" + actor.m_TableID + "#" + actor.job;
                var item = m_Grid.AddItem(name);
                var slot = item.GetComponent<ArenaLineupSlot>();
                slot.m_Parent = this;
                // 取消选择状态.
                slot.m_Toggle.value = false;
                slot.m_Toggle.name = "Toggle_false";
                slot.m_Actor = actor;

                m_DicHeroSlot.Add(actor.m_TableID, slot);
            }

            // StartProcess has already emptied the selection list at this point, so the stats show
            // zero chosen heroes.
            UpdateChosenStat();

            // 保证默认选取而来的英雄立即归位.
            m_Grid.Reposition(false, new GridSupport.DefaultCompare(), true);
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException("初始化英雄错误." , ex);
        }
    }

    /// <summary>
    /// Raises the gained focus event.
    /// </summary>
    protected void OnGainedFocus()
    {
        // Runs when the window regains focus, for example after returning from
        // ArtifactChooseWindow. It refreshes stats and model equipment, and swaps the artifact
        // icon if the stored main force changed.
        UpdateChosenStat();
        foreach (var model in m_DicModel.Values)
        {
            model.UpdateEquipment();
        }

        int backGroundID = m_MainForceMode ? PlayerManager.GetInstance().ArenaMainForce : PlayerManager.GetInstance().PVPMainForce;
        // -1 means InitArtifactInfo never ran because the artifact button is hidden, so the icon
        // is left alone; a pet id that PetManager cannot find also leaves the icon unchanged.
        if (m_ArtifactSprID != -1 && m_ArtifactSprID != backGroundID)
        {
            PetData petData = PetManager.GetInstance().FindPet(backGroundID);
            if (petData != null)
            {
                GHelper.setSprite(m_SprArtifact, petData.m_Icon);
                m_ArtifactSprID = backGroundID;
            }
        }
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    protected override void Start()
    {
        // Startup runs as a coroutine so it can wait a frame for the UI before wiring buttons and
        // loading heroes.
        StartCoroutine(StartProcess());
    }

    IEnumerator StartProcess()
    {
        m_MainForceMode = SortTypeDef.Equals(ArenaWindow.SORT_DEFINE_MAIN);
        // The starting maximum is the larger of the cached MAX_TEAM_FORCE and
        // PlayerManager.ArenaForceRecord, e.g. 5200 and 4800 give 5200.
        int fightForce = RecordManager.GetInstance().GetCurrentUserCache().GetInt(ChooseHeroWindow.MAX_TEAM_FORCE, 0);
        m_MaxForce = (MyInt)Mathf.Max(fightForce, PlayerManager.GetInstance().ArenaForceRecord);
        m_FightMaxNum.Text = m_MaxForce.ToString();
        base.Start();
        m_ArtifactSprID = -1;
        // The artifact button appears only when the player has the function flag passed here and
        // owns at least one pet.
        m_BtnArtifact.gameObject.SetActive(PlayerManager.GetInstance().HasAnyFunc(32768u) && PetManager.GetInstance().ownedPets.Count > 0);
        //保护数据,避免之前阻止英雄上阵的操作无法正常还原
        if (m_MainForceMode)
        {
            // The shared list is emptied and its contents are kept in m_CacheStageLineUp. Heroes
            // then come back one by one through SelectHero, which re-checks limits, and
            // SaveArenaBattleList later restores this saved copy.
            m_CacheStageLineUp.AddRange(HeroManager.GetInstance().m_ArenaSelectList);
            HeroManager.GetInstance().m_ArenaSelectList.Clear();
            m_LastMainForceID = PlayerManager.GetInstance().ArenaMainForce;
        }
        else
        {
            m_CacheStageLineUp.AddRange(HeroManager.GetInstance().m_PvpSelectList);
            HeroManager.GetInstance().m_PvpSelectList.Clear();
            m_LastMainForceID = PlayerManager.GetInstance().PVPMainForce;
        }

        // Slots must exist before LoadSelectedHeros, since SelectHero indexes m_DicHeroSlot by
        // hero id.
        InitHeros();
        yield return null;// wait UI init. otherwise grid init problem

        // The buttons are wired after one frame, so clicks during the first frame do nothing.
        m_FightButton.OnClickDelegate = OnFightBegin;
        m_BtnArtifact.OnClickDelegate = BtnArtifact_Click;
        LoadSelectedHeros();
        UpdateChosenStat();
        if (m_BtnArtifact.gameObject.activeSelf)
        {
            // Only done when the button is visible, since InitArtifactInfo reads the first entry
            // of ArtifactChooseWindow.SortedList.
            InitArtifactInfo();
        }

        // Waits one more frame before allowing the force sound, so the force jump from loading the
        // lineup stays silent.
        yield return null;
        m_AllowFightPointEffect = true;
    }

    /// <summary>
    /// Loads the selected heros.
    /// </summary>
    public void LoadSelectedHeros()
    {
        // Works on sorted copies of the saved lineup, so heroes are re-added in job order and the
        // saved list itself is unchanged.
        List<int> cacheList = new List<int>(m_CacheStageLineUp);
        List<int> cl = new List<int>(cacheList);
        MainToolkit.SortHeroListByJob(cl);
        for (int i = 0; i < cl.Count; i++)
        {
            // Heroes that would exceed four in total or their job limit are dropped without a
            // message; ids with no unlocked actor make SelectHero return false.
            if (CanSelectHero(cl[i]))
            {
                // Passes rFresh false so stats are not recomputed per hero; the single
                // UpdateChosenStat below covers all of them.
                SelectHero(HeroManager.GetInstance().GetUnlockedActor(cl[i]), true, false);
            }
        }

        UpdateChosenStat();
    }

    void OnFightBegin(GameObject go)
    {
        // An empty lineup is refused with message 55 and nothing is saved.
        int count = this.m_MainForceMode ? HeroManager.GetInstance().m_ArenaSelectList.Count : HeroManager.GetInstance().m_PvpSelectList.Count;
        if (count == 0)
        {
            MsgCenter.ShowMessage(55);//玩法至少需要上阵一位英雄
            return;
        }

        // Sends the lineup and restores the shared list, then jumps back with JumpType.forback.
        SaveArenaBattleList(m_ForceMainReqID);
        WindowActor.Manager.JumpToWindow(null, JumpType.forback, null, null);
    }

    /// <summary>
    /// Selects the hero.
    /// </summary>
    /// <returns><c>true</c>, if hero was selected, <c>false</c> otherwise.</returns>
    /// <param name="aid">英雄ID.</param>
    /// <param name="select">If set to <c>true</c> select.</param>
    /// <param name="rFresh">If set to <c>true</c> r fresh.</param>
    public bool SelectHero(ActorData aid, bool select, bool rFresh = true)
    {
        // Returns whether the lineup changed; the slot toggle is always set to match the final
        // state, except on the two early returns.
        if (aid == null)
        {
            return false;
        }

        // While a bond link animation exists and bond display is on, removing a hero is refused,
        // so the models tied to the animation stay in place.
        if (!select && m_AllowShowFetters && m_FettersModel)
        {
            return false;
        }

        bool hasChange = false;
        // 具有阵容状态.
        bool state = (m_MainForceMode ? HeroManager.GetInstance().m_ArenaSelectList.Contains(aid.m_TableID) : HeroManager.GetInstance().m_PvpSelectList.Contains(aid.m_TableID));
        // Acts only when the requested state differs from the current one; e.g. selecting an
        // already selected hero changes nothing and returns false.
        if (state ^ select)
        {
            if (select)
            {//选中
                // If the hero is refused here, state stays false and the toggle below is put back
                // to unticked.
                if (CanSelectHero(aid.m_TableID))
                {
                    if (m_MainForceMode)
                    {
                        HeroManager.GetInstance().m_ArenaSelectList.Add(aid.m_TableID);
                        // The list is re-sorted by job after each addition, so later code can rely
                        // on job order.
                        MainToolkit.SortHeroListByJob(HeroManager.GetInstance().m_ArenaSelectList);
                    }
                    else
                    {
                        HeroManager.GetInstance().m_PvpSelectList.Add(aid.m_TableID);
                        MainToolkit.SortHeroListByJob(HeroManager.GetInstance().m_PvpSelectList);
                    }

                    //如果不是替换上阵传进来的英雄,将其加入到弹出队列
                    if (m_ForcePopHero != aid.m_TableID && !m_PopList.Contains(aid.m_TableID))
                    {
                        m_PopList.AddLast(aid.m_TableID);
                    }

                    // Rescans every pair in the lineup, not just pairs with the new hero; pairs
                    // that already have a bond are skipped in TryTriggerFetters.
                    TryMarkHeroFetters();
                    state = true;
                    hasChange = true;
                }
            }
            else
            {
                if (m_MainForceMode)
                {
                    HeroManager.GetInstance().m_ArenaSelectList.Remove(aid.m_TableID);
                }
                else
                {
                    HeroManager.GetInstance().m_PvpSelectList.Remove(aid.m_TableID);
                }

                //弹出队列清除
                m_PopList.Remove(aid.m_TableID);
                m_NeedRefreshModel = true;
                //移除联结
                TryRemoveHeroFetters(aid.m_TableID);
                state = false;
                hasChange = true;
            }
        }

        // With rFresh false the caller must refresh the stats itself, as LoadSelectedHeros does.
        if (rFresh)
        {
            if (hasChange)
            {
                UpdateChosenStat();
            }
        }

        // Writes the toggle only when it disagrees with the final state, so a refused selection
        // unticks the slot and a no-op leaves it alone.
        if (m_DicHeroSlot[aid.m_TableID].m_Toggle.value ^ state)
        {
            m_DicHeroSlot[aid.m_TableID].m_Toggle.value = state;
        }

        return hasChange;
    }

    /// <summary>
    /// 英雄能否选取.
    /// </summary>
    /// <returns>
    /// <c>true</c>, if select hero was caned, <c>false</c> otherwise.</returns>
    /// <param name="aid">Aid.</param>
    bool CanSelectHero(int aid)
    {
        // Also refreshes m_StatCount, which UpdateChosenStat overwrites in the same way.
        List<int> temparr = m_MainForceMode ? HeroManager.GetInstance().m_ArenaSelectList : HeroManager.GetInstance().m_PvpSelectList;
        HeroToolkit.CountHero(temparr, out m_StatCount);
        // 获取英雄职业.
        ActorData actorData = HeroManager.GetInstance().GetUnlockedActor(aid);
        // A lineup of four is full whatever the hero's job; the reason is declared in UIParamsPool
        // as errorType "full".
        if (temparr.Count >= 4)
        {
            UIParamsPool.GetInstance().Declare("errorType", "full");
            return false;
        }

        // The job value is 1-based: job 1 reads index 0, the counter the tank label shows.
        if (m_StatCount != null && m_StatCount[(int)actorData.job - 1] >= HeroToolkit.TeamHeroLimit(actorData.job))
        {
            UIParamsPool.GetInstance().Declare("errorType", "fullJob");
            return false;
        }

        // On success the errorType parameter is cleared, so an earlier refusal reason does not
        // linger.
        UIParamsPool.GetInstance().NotDeclare("errorType");
        return true;
    }

    /// <summary>
    /// Raises the window event event.
    /// </summary>
    /// <returns><c>true</c>, if window event was called, <c>false</c> otherwise.</returns>
    /// <param name="windowEvent">Window event.</param>
    protected override bool OnWindowEvent(WindowEvent windowEvent)
    {
        // Only the focus-gained event does any work; every event reports as handled.
        switch (windowEvent)
        {
            case WindowEvent.onGainedFocus:
                OnGainedFocus();
                break;
            case WindowEvent.onDestroy:
                break;
            default:
                break;
        }

        return true;
    }

    IEnumerator CloseToForce()
    {
        // The flag stops Update from starting a second count-up while this one runs.
        m_ForceFix = true;
        yield return new WaitForSeconds(0.3f);
        //现实特效
        m_CurrForceCounter = Mathf.Max(1, (int)(Mathf.Abs((int)m_LastForce - (int)m_CurrForce) * m_ForceFixTime / m_ForceMaxTime));

        // Effect 1050 plays on the force label and the count-up waits until it reaches Over or
        // Stop; a null effect skips the wait.
        Effect eff = EffectManager.GetInstance().play(1050, null, m_FightNum.gameObject);
        while (eff != null && eff.m_EffectState != Effect.StateType.Over && eff.m_EffectState != Effect.StateType.Stop)
        {
            yield return null;
        }

        // If m_CurrForce changes during the loop, the count heads for the new value with the old
        // step and snaps to it once the gap is no larger than one step. E.g. from 1000 to 1450
        // with step 200: 1200, 1400, then 1450.
        while (m_LastForce != m_CurrForce)
        {
            yield return new WaitForSeconds(m_ForceFixTime);
            int dis = Mathf.Abs((int)m_CurrForce - (int)m_LastForce);
            if (dis <= m_CurrForceCounter)
            {
                m_LastForce = m_CurrForce;
            }
            else
            {
                m_LastForce = (MyInt)((int)m_LastForce + (((int)m_LastForce <= (int)m_CurrForce) ? m_CurrForceCounter : -m_CurrForceCounter));
            }

            m_FightNum.Text = m_LastForce.ToString();
        }

        yield return null;
        // The flag is cleared one frame after the last step, so Update may then start a new
        // count-up.
        m_ForceFix = false;
    }

    /// <summary>
    /// 每帧更新.
    /// </summary>
    protected override void Update()
    {
        //战力清点
        if (m_LastForce != m_CurrForce && !m_ForceFix)
        {
            // Started by method name; m_ForceFix then keeps it from being started again each
            // frame.
            StartCoroutine("CloseToForce");
        }

        OnPopHeroProcess();
        OnFettersProcess();
    }

    void SaveArenaBattleList(int mainid)
    {
        // backGroundID is read before the field is overwritten, so SetLineup gets the main force
        // at click time. The PlayerManager field is reset to m_LastMainForceID, recorded in
        // StartProcess unless changed through mainForceHeroId.
        List<int> cacheList = m_MainForceMode ? HeroManager.GetInstance().m_ArenaSelectList : HeroManager.GetInstance().m_PvpSelectList;
        int backGroundID = m_MainForceMode ? PlayerManager.GetInstance().ArenaMainForce : PlayerManager.GetInstance().PVPMainForce;

        if (m_MainForceMode)
        {
            PlayerManager.GetInstance().ArenaMainForce = m_LastMainForceID;
        }
        else
        {
            PlayerManager.GetInstance().PVPMainForce = m_LastMainForceID;
        }

        com.elvitix.mo.message.LineupType lType = m_MainForceMode ? com.elvitix.mo.message.LineupType.Arena : com.elvitix.mo.message.LineupType.Pvp;
        // 发送操作列表.
        var tmp = new List<int>();
        tmp.AddRange(cacheList);
        cacheList.Clear();
        cacheList.AddRange(m_CacheStageLineUp);

        HeroToolkit.SetLineup(tmp, backGroundID, lType);
    }

    /// <summary>
    /// Gets the first all hero.
    /// Update every time change.
    /// </summary>
    /// <value>The first all hero.</value>
    public Dictionary<int, ArenaChooseHeroModel> m_FirstAllHero
    {
        // Same dictionary as heroModels.
        get { return m_DicModel; }
    }

    /// <summary>
    /// 重定位3D模型.
    /// </summary>
    void RepositionModel()
    {
        // Builds the target order from selected heroes that have a live model; ids without a model
        // yet, or whose model is marked for removal, are left out before sorting by job.
        List<int> temparr = new List<int>(m_MainForceMode ? HeroManager.GetInstance().m_ArenaSelectList : HeroManager.GetInstance().m_PvpSelectList);
        //剔除已经失效的数据
        for (int i = temparr.Count - 1; i >= 0; i--)
        {
            int aid = temparr[i];
            if (!m_DicModel.ContainsKey(aid) || m_DicModel[aid].m_MarkToDestroy)
            {
                temparr.RemoveAt(i);
            }
        }

        //重定位
        MainToolkit.SortHeroListByJob(temparr);
        List<ArenaChooseHeroModel> cl = new List<ArenaChooseHeroModel>(m_DicModel.Values);
        // A copy of the models is iterated because OnModelShowOver, handed to each model, removes
        // entries from m_DicModel.
        for (int j = cl.Count - 1; j >= 0; j--)
        {
            ArenaChooseHeroModel hm = cl[j];
            if (hm == null)
            {
                continue;
            }

            // A model not in the ordered list, such as one for a removed hero, gets order -1.
            int order = temparr.IndexOf(hm.m_AID);
            hm.Reposition(this, order, OnModelShowOver);
        }
    }

    /// <summary>
    /// Pops the model.
    /// </summary>
    void OnPopHeroProcess()
    {
        // Two stages per Update: a hero in m_ForcePopHero gets its model first; only when none is
        // pending is the next id taken from m_PopList.
        if (m_ForcePopHero > 0)
        {
            // Hero ids are taken as positive, so -1 means no model is pending.
            int aid = m_ForcePopHero;//aid是不可能是负数的,提高代码效率
            ActorData actor = HeroManager.GetInstance().GetUnlockedActor(aid);
            //安全代码
            if (actor == null)
            {
                m_ForcePopHero = -1;
                return;
            }

            //资源异步.
            string prefabName = actor.m_SheetCfg.m_ModelName;
            var prefab = m_PrefabBuffer.GetAsset(prefabName, true);
            // The prefab loads asynchronously; until it is ready this returns every frame with
            // m_ForcePopHero still set, which holds back the rest of the queue.
            if (prefab == null)
            {
                return;
            }

            // New models are created under m_ModelRoot at the m_MP spawn point; RepositionModel
            // then gives them their lineup order.
            var g = ComponentToolkit.Instantiate(m_ModelRoot, "chose_" + m_ForcePopHero, m_ModelOriginal);
            g.transform.position = GetModelPosition(-1).position;
            var tarhero = g.GetComponent<ArenaChooseHeroModel>();
            if (tarhero)
            {
                tarhero.SetHero(aid, prefab);
                m_DicModel[aid] = tarhero;
                m_ForcePopHero = -1;
            }

            m_NeedRefreshModel = true;
            return;
        }
        else if (m_PopList.Count > 0)
        {
            // A new model is started only while fewer than four exist, counting ones marked for
            // removal until OnModelShowOver deletes them. If the front hero already has a model,
            // the id stays queued and only a reposition is requested.
            if (m_DicModel.ContainsKey(m_PopList.First.Value) || m_DicModel.Count < 4)
            {
                int aid = m_PopList.First.Value;
                ArenaChooseHeroModel am = m_DicModel.ContainsKey(aid) ? m_DicModel[aid] : null;
                if (am)
                {
                    m_NeedRefreshModel = true;
                }
                else
                {
                    m_ForcePopHero = aid;
                    m_PopList.RemoveFirst();
                }
            }
        }

        // Repositioning runs at most once per Update, however many changes set the flag.
        if (m_NeedRefreshModel)
        {
            m_NeedRefreshModel = false;
            RepositionModel();
        }
    }

    /// <summary>
    /// Called back by a model passed to Reposition; a model marked for removal is then taken out of
    /// m_DicModel and destroyed, which frees room under the four-model cap.
    /// </summary>
    void OnModelShowOver(ArenaChooseHeroModel amodel)
    {
        if (amodel.m_MarkToDestroy)
        {
            int key = (!amodel) ? 0 : amodel.m_AID;
            m_DicModel.Remove(key);
            Destroy(amodel.gameObject);
        }
    }

    /// <summary>
    /// 将预先的ID提到第一个位置.
    /// </summary>
    /// <param name="list">The cache arena line up.</param>
    /// <param name="aid">Aid.</param>
    void FrontMainForceHero(List<int> list, int aid)
    {
        // Moves aid to the front and keeps the order of the rest, e.g. [3, 5, 7] with 5 gives [5,
        // 3, 7]; an aid not in the list is still inserted at the front.
        var tlist = new List<int>();
        tlist.Add(aid);
        list.Remove(aid);
        tlist.AddRange(list);
        list.Clear();
        list.AddRange(tlist);
    }

    /// <summary>
    /// 移除联结并释放其颜色.
    /// </summary>
    /// <param name="fkey">Fkey.</param>
    void RemoveFetters(int fkey)
    {
        // Frees the bond's colour bit; & 0x1f keeps the shift within 0 to 31. E.g. m_ColorCache
        // 0b11 with colour 1 becomes 0b01.
        if (m_DicFetters.ContainsKey(fkey))
        {
            ChooseHeroWindow.FettersInfo fetter = m_DicFetters[fkey];
            m_ColorCache &= ~(1 << (fetter.m_ColorID & 0x1f));
            m_DicFetters.Remove(fkey);
            fetter = null;
        }
    }

    /// <summary>
    /// Determines whether this instance can create fetters the specified heroInfo triggerHero.
    /// </summary>
    /// <returns><c>true</c> if this instance can create fetters the specified heroInfo triggerHero; otherwise, <c>false</c>.</returns>
    /// <param name="tarHero">Target hero.</param>
    /// <param name="triggerHero">Trigger hero.</param>
    bool TryTriggerFetters(HeroStruct tarHero, HeroStruct triggerHero)
    {
        //建立key
        int fkey = ChooseHeroWindow.FettersKey(tarHero.m_ModelID, triggerHero.m_ModelID);
        // A pair that already has a bond entry is never checked again until RemoveFetters deletes
        // it.
        if (m_DicFetters.ContainsKey(fkey))
        {
            return false;
        }

        int[] fittersArr;
        //参考目标的可羁绊英雄数据
        ElviTix.TableUtility.Fetters tarFetter = tarHero.m_Fetters;
        ChooseHeroWindow.FettersInfo info = null;//该信息仅记录本次的检查,光效处理完毕后清除
        // Looks through the target hero's compatible buff ids for one of type -2 naming the
        // trigger hero. The description id is taken at the same position, clamped to the last one,
        // e.g. match at 2 with two descriptions uses descArr[1].
        if (tarFetter != null && Strings.ParseArray(tarFetter.m_CompatibleTable, out fittersArr))
        {
            for (int i = 0; i < fittersArr.Length; i++)
            {
                ElviTix.TableUtility.TableBuff tableBuff = TableManager.GetInstance().GetData<ElviTix.TableUtility.TableBuff>(fittersArr[i]);
                if (tableBuff == null || tableBuff.m_BuffType != -2 || tableBuff.m_HeroTableID != triggerHero.m_ModelID)
                {
                    continue;
                }

                int descId = 0;
                int[] descArr = null;
                if (Strings.ParseArray(tarFetter.m_Desc, out descArr) && descArr.Length > 0)
                {
                    descId = descArr[Mathf.Min(i, descArr.Length - 1)];
                }

                info = new ChooseHeroWindow.FettersInfo(tarHero.m_ModelID, triggerHero.m_ModelID, descId);
                // The first match from the target's side ends this search.
                break;//目前一个英雄只可能受到1个羁绊作用关系，不会出现A - B，A - C可能性的情况存在
            }
        }

        //参考触发英雄的可羁绊英雄数据
        tarFetter = triggerHero.m_Fetters;
        // Then checks the reverse direction; a match here either creates the entry or adds a
        // second description to the one found above, and this loop does not stop at its first
        // match.
        if (tarFetter != null && Strings.ParseArray(tarFetter.m_CompatibleTable, out fittersArr))
        {
            for (int j = 0; j < fittersArr.Length; j++)
            {
                ElviTix.TableUtility.TableBuff tableBuff = TableManager.GetInstance().GetData<ElviTix.TableUtility.TableBuff>(fittersArr[j]);
                if (tableBuff == null || tableBuff.m_BuffType != -2 || tableBuff.m_HeroTableID != tarHero.m_ModelID)
                {
                    continue;
                }

                int descId = 0;
                int[] descArr = null;
                if (Strings.ParseArray(tarFetter.m_Desc, out descArr) && descArr.Length > 0)
                {
                    descId = descArr[Mathf.Min(j, descArr.Length - 1)];
                }

                if (info == null)
                {
                    info = new ChooseHeroWindow.FettersInfo(triggerHero.m_ModelID, tarHero.m_ModelID, descId);
                }
                else
                {
                    info.AddDesc(triggerHero.m_ModelID, tarHero.m_ModelID, descId);
                }
            }
        }

        //两种数据缓存结果中有效
        if (info != null)
        {
            // m_Trigger marks the bond as waiting for its animation; OnFettersProcess starts it
            // later and TriggerFettersCallback clears it.
            info.m_Trigger = true;
            //分配颜色给绳子
            info.m_ColorID = GetNewColor();
            m_DicFetters[fkey] = info;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Hands out colour 0, then 1, reserving each in m_ColorCache; when both are taken every
    /// further bond shares colour 2. E.g. m_ColorCache 0b01 returns 1 and becomes 0b11.
    /// </summary>
    int GetNewColor()
    {
        int id;
        if ((m_ColorCache & 0x1) == 0)
        {
            //未使用중0号颜色
            m_ColorCache |= 0x1;
            id = 0;
        }
        else if ((m_ColorCache & 0x2) == 0)
        {
            //未使用중1号颜色
            m_ColorCache |= 0x2;
            id = 1;
        }
        else
        {
            id = 2;
        }

        return id;
    }

    /// <summary>
    /// True only for a stored bond whose animation has not started yet.
    /// </summary>
    bool HasFetterTrigger(int fkey)
    {
        return m_DicFetters.ContainsKey(fkey) && m_DicFetters[fkey].m_Trigger;
    }

    /// <summary>
    /// Clearing the flag lets the next check move on to another waiting bond.
    /// </summary>
    void TriggerFettersCallback(int fkey)
    {
        if (m_DicFetters.ContainsKey(fkey))
        {
            m_DicFetters[fkey].m_Trigger = false;
        }
    }

    /// <summary>
    /// Fetterses the color.
    /// </summary>
    /// <returns>The color.</returns>
    /// <param name="fkey">Fkey.</param>
    Color FettersColor(int fkey)
    {
        // An unknown key gets the shared colour 2.
        if (m_DicFetters.ContainsKey(fkey))
        {
            return m_LinkColor[m_DicFetters[fkey].m_ColorID];
        }

        return m_LinkColor[2];
    }

    /// <summary>
    /// 当英雄卸下的时候,寻找关联的羁绊列表,如果已经存在遂删除
    /// </summary>
    /// <param name="fkrelative"></param>
    void TryRemoveHeroFetters(int fkrelative)
    {
        // Keys are copied first because RemoveFetters changes m_DicFetters during the loop. Each
        // bond that includes the removed hero is deleted, both models drop its link, and any
        // running link animation is interrupted.
        List<int> clist = new List<int>(m_DicFetters.Keys);
        for (int i = clist.Count - 1; i >= 0; i--)
        {
            int tfkey = clist[i];
            int arc, law;
            // FettersHeros splits a bond key into the two hero ids it was built from.
            ChooseHeroWindow.FettersHeros(tfkey, out arc, out law);
            if (arc == fkrelative || law == fkrelative)
            {
                RemoveFetters(tfkey);
                //尝试关闭模型羁绊
                ArenaChooseHeroModel modela = !m_DicModel.ContainsKey(arc) ? null : m_DicModel[arc];
                ArenaChooseHeroModel modelb = !m_DicModel.ContainsKey(law) ? null : m_DicModel[law];
                if (modela)
                {
                    modela.DisableFetters(tfkey);
                }

                if (modelb)
                {
                    modelb.DisableFetters(tfkey);
                }

                if (m_FettersModel)
                {
                    m_FettersModel.Interrupt();
                    m_FettersModel = null;
                }
            }
        }
    }

    /// <summary>
    /// 清点战斗阵容,检查是否有羁绊关系.
    /// </summary>
    void TryMarkHeroFetters()
    {
        // Checks every unordered pair once, e.g. four heroes give six pairs; any new bond switches
        // bond display on.
        List<int> temparr = new List<int>(m_MainForceMode ? HeroManager.GetInstance().m_ArenaSelectList : HeroManager.GetInstance().m_PvpSelectList);
        //清点战斗阵容,检查是否有羁绊关系
        for (int i = 0; i < temparr.Count - 1; i++)
        {
            for (int j = i + 1; j < temparr.Count; j++)
            {
                HeroStruct heroA = new HeroStruct(temparr[i]);
                HeroStruct heroB = new HeroStruct(temparr[j]);
                if (TryTriggerFetters(heroA, heroB))
                {
                    m_AllowShowFetters = true;
                }
            }
        }
    }

    /// <summary>
    /// Raises the fetters process event.
    /// </summary>
    void OnFettersProcess()
    {
        // While bond display is on, one of three things happens per Update: wait for a running
        // link animation, count down m_Counter, or start at most one waiting bond.
        if (m_AllowShowFetters)
        {
            if (m_FettersModel)
            {
                //如果正在新增或删减运行动画,等待,直至动画完成
                if (m_FettersModel.m_Playing)
                {
                    return;
                }

                // Once the animation has stopped it is released, and each hero of that bond with a
                // description id above 0 shows its description.
                m_FettersModel = null;
                //在一跳羁绊描述播放完毕后再检查是否触发了其他英雄的独特羁绊返回
                ChooseHeroWindow.FettersInfo fetter = !m_DicFetters.ContainsKey(m_FettersFKey) ? null : m_DicFetters[m_FettersFKey];
                if (fetter != null)
                {
                    if (fetter.aDescId > 0)
                    {
                        ArenaChooseHeroModel modelA = !m_DicModel.ContainsKey(fetter.aKey) ? null : m_DicModel[fetter.aKey];
                        if (modelA)
                        {
                            modelA.TriggerFettersDescript(fetter.aDescId , fetter.bKey, fetter.aKey);
                        }
                    }

                    if (fetter.bDescId > 0)
                    {
                        ArenaChooseHeroModel modelB = !m_DicModel.ContainsKey(fetter.bKey) ? null : m_DicModel[fetter.bKey];
                        if (modelB)
                        {
                            modelB.TriggerFettersDescript(fetter.bDescId, fetter.aKey, fetter.bKey);
                        }
                    }
                }
            }
            else if (m_Counter > 0)
            {
                m_Counter -= Time.deltaTime;
            }
            else
            {
                // The countdown restarts at m_FettersTestTime, so waiting bonds start at least
                // that many seconds apart.
                m_Counter = m_FettersTestTime;
                //如果有多组联结检查,联结光绳(向上移动)、模型显示(自身大小变化)、后续内容激活,移动等,只检查一组,待TweenCtrl完成检查下一组联结的触发
                List<int> cl = new List<int>(m_DicFetters.Keys);
                bool hasTrigger = false;
                // Scans from the last key to the first and starts only the first bond whose models
                // are ready.
                for (int i = cl.Count - 1; i >= 0; i--)
                {
                    int fkey = cl[i];
                    if (HasFetterTrigger(fkey))
                    {
                        hasTrigger = true;
                        //羁绊成果依次触发
                        if (TriggerHeroFetters(fkey))
                        {
                            TriggerFettersCallback(fkey);
                            break;
                        }
                    }
                }

                // Display is switched off only when no bond is still waiting; a bond whose models
                // are not ready keeps it on and is retried at the next check.
                if (!hasTrigger)
                {
                    m_AllowShowFetters = false;
                }
            }
        }
    }

    /// <summary>
    /// Triggers the fetters.
    /// </summary>
    /// <returns><c>true</c>, if fetters was triggerded, <c>false</c> otherwise.</returns>
    /// <param name="fkey">Fkey.</param>
    bool TriggerHeroFetters(int fkey)
    {
        //获取fkey对应的两个英雄
        int tml, nAKey;
        // Both models must exist, not be in preview mode and not be marked for removal; otherwise
        // the bond stays waiting and false is returned.
        ChooseHeroWindow.FettersHeros(fkey, out tml, out nAKey);
        ArenaChooseHeroModel tmML = !m_DicModel.ContainsKey(tml) ? null : m_DicModel[tml];
        ArenaChooseHeroModel tml_fa = !m_DicModel.ContainsKey(nAKey) ? null : m_DicModel[nAKey];
        if (!tmML || !tml_fa || tmML.m_PreviewMode || tml_fa.m_PreviewMode || tmML.m_MarkToDestroy || tml_fa.m_MarkToDestroy)
        {
            return false;
        }

        //分配颜色
        Color tmLinkColor = FettersColor(fkey);
        // Both links get the same colour. True is returned even when either link object is
        // missing, so the caller still marks the bond as started.
        GameObject goA = tmML.TriggerFetters(fkey, tmLinkColor);
        GameObject goB = tml_fa.TriggerFetters(fkey, tmLinkColor);
        //触发两个英雄的移动，目标是两个英雄的头顶部偏上位置
        if (goA && goB)
        {
            m_FettersModel = goA.GetComponent<TweenCtrl>();
            m_FettersFKey = fkey;
            if (m_FettersModel)
            {
                // Both end points sit 70 units above each link in its parent's space, and the
                // links meet at the world midpoint of those two points.
                Vector3 offset = new Vector3(0, 70, 0);
                Vector3 wp = goA.transform.parent.localToWorldMatrix.MultiplyPoint(goA.transform.localPosition + offset);
                Vector3 wp1 = goB.transform.parent.localToWorldMatrix.MultiplyPoint(goB.transform.localPosition + offset);
                Vector3 tmP = (wp + wp1) * 0.5f;
                //这里直接指向特效位置信息
                SampleStrFilter filterTo = new SampleStrFilter("retarget", false);
                //按两个子弹的不同类型分别转化
                List<TweenCtrl.Tweener> cache = m_FettersModel.GetCurves(filterTo);
                for (int i = cache.Count - 1; i >= 0; i--)
                {
                    TweenCtrl.Tweener tw = cache[i];
                    if (tw.type == TweenCtrl.TweenType.position)
                    {
                        if (tw.name.Contains("1"))
                        {
                            tw.m_Target = goB.transform.GetChild(0);
                        }
                        else
                        {
                            tw.m_Target = goA.transform.GetChild(0);
                        }

                        // Position curves get the midpoint converted into their target's parent
                        // space and lose any target transform; other curves are pointed at the
                        // link's first child instead.
                        tw.to = tw.m_Target.parent.worldToLocalMatrix.MultiplyPoint(tmP);
                        tw.toT = null;
                    }
                    else
                    {
                        if (tw.name.Contains("1"))
                        {
                            tw.toT = goB.transform.GetChild(0);
                        }
                        else
                        {
                            tw.toT = goA.transform.GetChild(0);
                        }
                    }
                }
                //启动羁绊嫁接
                m_FettersModel.PlayForward();
            }
        }

        return true;
    }

    void InitArtifactInfo()
    {
        // ArtifactFilter is called first, and then ArtifactChooseWindow.SortedList is searched for
        // the pet matching the saved main force.
        ArtifactChooseWindow.ArtifactFilter();
        PetData pet = null;
        foreach (PetData data in ArtifactChooseWindow.SortedList)
        {
            if (data.m_ID == m_LastMainForceID)
            {
                pet = data;
                break;
            }
        }

        m_ArtifactSprID = m_LastMainForceID;
        if (pet == null)
        {
            // With no match, the first sorted pet becomes the mode's main force and is written to
            // PlayerManager right away.
            m_ArtifactSprID = ArtifactChooseWindow.SortedList[0].m_ID;
            if (m_MainForceMode)
            {
                PlayerManager.GetInstance().ArenaMainForce = m_ArtifactSprID;
            }
            else
            {
                PlayerManager.GetInstance().PVPMainForce = m_ArtifactSprID;
            }

            GHelper.setSprite(m_SprArtifact, ArtifactChooseWindow.SortedList[0].m_Icon);
        }
        else
        {
            GHelper.setSprite(m_SprArtifact, pet.m_Icon);
        }
    }

    void BtnArtifact_Click(GameObject go)
    {
        // Main mode opens the chooser as ArenaUsual and the other mode as GodsWars; on return
        // OnGainedFocus updates the icon.
        if (m_MainForceMode)
        {
            UIStat.Instance.SetValue("ArtifactChooseWindow.ChooseType", ArtifactChooseWindow.ArtifactChoseType.ArenaUsual);
        }
        else
        {
            UIStat.Instance.SetValue("ArtifactChooseWindow.ChooseType", ArtifactChooseWindow.ArtifactChoseType.GodsWars);
        }

        WindowActor.Manager.JumpToWindow("ArtifactChooseWindow", JumpType.forward, this, null);
    }

    /// <summary>
    /// Backs m_ForceMainReqID, which OnFightBegin passes to SaveArenaBattleList.
    /// </summary>
    public int ArenaHeroForceRecord  {
        get { return m_ForceMainReqID; }
        set { m_ForceMainReqID = value; }
    }
}
