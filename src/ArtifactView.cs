/*
 * Drives the artifact window: a grid of up to ten artifacts, plus the selected one's model, name,
 * grade, level, cost buttons, five progress balls and team attribute labels. A grid selection sets
 * m_PrewArti, and Update applies it through SetArtifact a couple of frames later; that call
 * refreshes the panels and schedules an asynchronous model load. A level-up click or hold runs the
 * DoLVUP coroutine, which spends cached bag and coin counts locally and animates material and
 * light-tail bullets through m_BallPusher. It then sends one upgrade request and waits for the
 * reply before resyncing. Clicking the model starts a timed max-grade preview that StopTrans
 * undoes, and artifact, bag and player events mark state dirty or refresh costs.
 */
using UnityEngine;
using steam.steamtranslate;
using com.elvitix.mo.message;
using DevelopManage.CSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using ElviTix;
using ElviTix.TableUtility;

/// <summary>
/// Window actor whose per-frame Update applies selection changes and dirty flags, and whose
/// coroutines animate level-ups against locally predicted values.
/// </summary>
public class ArtifactView : WindowActor
{
    /// <summary>
    /// Window key, returned by key and used by ArtiRedirector to route and message this window.
    /// </summary>
    public const string name = "ArtifactWindow";
    
    public UILabel m_ArtifactName;
    public UISprite m_ArtifactGrade;
    public UILabel m_ArtifactLv;
    public Transform m_ModelRoot;
    public Transform m_UnlockedRoot;
	public Transform m_LockedRoot;
	public UILabel m_ArtiLockDescript;	
    public ButtonAgent m_BtnLeadPath;
    public Transform m_StaticAttribute;
    /// <summary>
    /// First child of m_ModelRoot as found in Start; StartTrans moves it to the model's centre and
    /// plays the preview effect on it.
    /// </summary>
    private Transform tempModel;

    [Tooltip("Item{artiIcon,artiName,artiBox,artiLock}")]
    public GridSupport m_ArtiList;
    public ButtonAgent m_BtnCost1;
    public ButtonAgent m_BtnCost2;
    public UILabel m_CostCoin;
    public ButtonAgent m_BtnUpGradeCost;
    public UITexture m_Background;
    public Transform m_DeskModel;

    [Tooltip("升级按钮或者升阶按钮")]
    public ButtonAgent m_BtnUpgrade;
    /// <summary>
    /// Duration of the max-grade preview; Update calls StopTrans once it is unpaused and its
    /// remaining time reaches zero.
    /// </summary>
    public TimeManager.CountDownTimer m_TransTimer;
    /// <summary>
    /// Preview artifact at max grade while a preview runs, otherwise null; UpdateSkillInfo,
    /// Skill_Click and Aura_Click prefer it over m_Artifact.
    /// </summary>
    private Artifact m_TransArti;
    private ModelAI m_TransModel;
    private Effect m_TransEffect;
    /// <summary>
    /// Set when the artifact identity or quality changed; UpdateArtifact then refreshes name,
    /// grade, skill icons and decides whether the model must be reloaded.
    /// </summary>
    bool dirtyHolder;
    /// <summary>
    /// Set when the level changed; Update then redraws the balls and the rest of the panel on the
    /// next free frame.
    /// </summary>
    bool dirtyBall;

    public UILabel m_Force;
    /// <summary>
    /// Team attribute slots; each object name ends in an underscore followed by the integer
    /// HeroAttType it displays, and its child "attValue" label shows the total.
    /// </summary>
    public Transform[] m_TeamAttr;
    public ButtonAgent m_BtnArtiSkill;
    public ButtonAgent m_BtnArtiAura;
    /// <summary>
    /// Five anchors for the progress balls; the ball effects are instantiated under them and
    /// m_BallLight keeps the instances.
    /// </summary>
    public Transform[] m_Ball;
    public UILabel m_BallLabel;
    public PushEffect m_BallPusher;
    public TweenCtrl m_AddQuality;
    /// <summary>
    /// Cached grey ball asset, loaded once by GetGreyBall and released in OnDestroy.
    /// </summary>
    UnityEngine.Object emptyBallObj;
    /// <summary>
    /// Tween that RecieveUpgrade last started on the model root; StartTrans refuses to start while
    /// it is still playing.
    /// </summary>
    TweenCtrl m_ModelCommonTween;

    [Tooltip("更新团队战斗力音效")]
    public int m_TeamForceSound = 0;
    public ButtonAgent m_BtnArtifactShop;
    #region log

    /// <summary>
    /// Identifies this window to the window manager by the name constant.
    /// </summary>
    public override string key { get { return name; } }

    #endregion

    #region args

    /// <summary>
    /// Artifact currently shown; every panel reads from it, and DoLVUP compares against it to
    /// measure predicted gains.
    /// </summary>
    private Artifact m_Artifact;
    /// <summary>
    /// Pending selection from the grid or the remembered id; Update switches to it only when it
    /// differs from m_Artifact and the delay has run out.
    /// </summary>
    private Artifact m_PrewArti;
    /// <summary>
    /// Predicted artifact after the level being animated; after DoLVUP's loop it holds the target
    /// level sent to the server.
    /// </summary>
    private Artifact m_NextArti;
    /// <summary>
    /// Predicted artifact before the level being animated; DoLVUP advances it to m_NextArti after
    /// each level.
    /// </summary>
    private Artifact m_LastArti;
    private ModelAI m_NextModel;
    /// <summary>
    /// holdWindow of the model currently loaded, so UpdateArtifact can skip reloading when a
    /// different artifact object shares the same model.
    /// </summary>
    int holdModelId;
    /// <summary>
    /// Frame countdown before loading the model; Update only counts it down while this window has
    /// focus, and the load starts when it reaches zero.
    /// </summary>
    int needLoadModel;
    /// <summary>
    /// True while a model is loading or the upgrade tween plays; Update suspends selection changes
    /// and dirty redraws while it is set.
    /// </summary>
    bool isPlayingUpgrade;
    bool lockLVUP;
    /// <summary>
    /// Cached counts of the two level-up items and of player coin; DoLVUP subtracts from them
    /// locally, and item and player events re-read them.
    /// </summary>
    int m_BagCoin;
    int m_BagFrag_1;
    int m_PlayerCoin;
    Transform[] tempAttr;
    /// <summary>
    /// Expression source parsed in Start; it may define ball_ and tail_ variables, keyed by force
    /// type, that override the default effect ids.
    /// </summary>
    [TextArea(5, 6)]
    [SerializeField]
    string expressMap;
    expression.fundation.ExpressionBuilder m_TempExp;
    /// <summary>
    /// Set when a hold ends; DoLVUP finishes the level it is animating and then leaves the loop.
    /// </summary>
    bool dirtyExecUpgrade;
    bool isPlayLVUP;
    /// <summary>
    /// Set by OnLevelUpRet; DoLVUP waits on it before resyncing.
    /// </summary>
    bool lvupResponded;
    /// <summary>
    /// Shared level-up animation state; it is a struct, so each Push boxes a copy and every
    /// bullet's callback sees the values from when it was fired.
    /// </summary>
    LvupData m_LvupData;
    /// <summary>
    /// One instantiated effect per ball slot; each is named "ball_" plus its light level so
    /// UpdateBall can skip unchanged slots.
    /// </summary>
    GameObject[] m_BallLight = new GameObject[5];

    [Header("以下数据用以控制升级特效幅度")]
    [Tooltip("飞行材料最大数量")]
    public int m_MaxStuffLen = 8;
    [Tooltip("飞行材料最大数量")]
    public int m_MinStuffLen = 3;
    [Tooltip("材料飞行时间")]
    public float m_StuffRunTime = 0.2f;
    [Tooltip("材料飞行最终缩放大小")]
    public Vector3 m_StuffScale = new Vector3(0.2f, 0.2f, 0.2f);
    [Tooltip("光球震动幅度")]
    public Vector3 m_BallShakeAmount = new Vector3(0.07f, 0.07f);
    [Tooltip("光球震动时间")]
    public float m_BallShkeTime = 0.1f;
    [Tooltip("光球拖尾飞行时间")]
    public float m_BallRunTime = 0.2f;
    [Tooltip("更新团队战斗力时长")]
    public float m_TeamForceTime = 1f;
    [Tooltip("更新团队战斗力频率(次数)")]
    public int m_TeamForceRate = 5;

    [Tooltip("变身音效")]
    public int m_TransSound = 224;
    [Tooltip("飞材料")]
    public int m_StuffSound = 228;
    [Tooltip("飞拖尾")]
    public int m_BallSound = 229;
    [Tooltip("球爆炸")]
    public int m_BallBombSound = 233;
    [Tooltip("属性变化音效")]
    public int m_AttSound = 234;
    /// <summary>
    /// Default effect ids used when the expression map gives no override; a light ball of level n
    /// uses the base plus n-1.
    /// </summary>
    int m_LightBallEffectBegin = 1275;
    int m_LightTailEffectBegin = 1270;

    #endregion

    /// <summary>
    /// Recomputes the team force as the sum of force over opened artifacts with ids 1 to 10, then
    /// sets the label at once or counts it up.
    /// </summary>
    void UpdateForce(bool instant)
    {
        if (!m_Force) return;
        // Stops a count-up already running; a coroutine started by name can only be stopped by
        // name, which is why both calls use the string.
        StopCoroutine("DisplayTeamForce");
        float num = 0;
        for (int i = 0; i < 10; i++)
        {
            Artifact arti = ArtifactManager.GetInstance().GetArtifact(i + 1, false);
            if (arti != null && arti.opened)
                num += arti.artiAttr.force;
        }
        // The count-up needs a positive duration and step count, because DisplayTeamForce divides
        // the duration by the step count.
        if (instant || m_TeamForceTime <= 0 || m_TeamForceRate <= 0)
        {
            m_Force.text = Mathf.CeilToInt(num).ToString();
            if (m_TeamForceChangeAudio != null)
            {
                m_TeamForceChangeAudio.stop();
                m_TeamForceChangeAudio = null;
            }
        }
        else
        {
            StartCoroutine("DisplayTeamForce", Mathf.Ceil(num));
        }
    }

    AudioSystem.Audio m_TeamForceChangeAudio;
    /// <summary>
    /// Steps the label from its current number to target in m_TeamForceRate steps; for example a
    /// duration of 1 and a rate of 5 gives 0.2 s steps at 0%, 20%, 40%, 60% and 80%, followed by
    /// the exact target.
    /// </summary>
    IEnumerator DisplayTeamForce(float target)
    {
        float rate = m_TeamForceTime / m_TeamForceRate;
        WaitForSeconds dura = new WaitForSeconds(rate);
        float lastForce;
        // If the label does not parse, TryParse leaves lastForce at 0, so the count starts from
        // zero.
        float.TryParse(m_Force.text, out lastForce);
        float curtime = 0;
        // The count-up sound starts only when none is playing, so a restarted count keeps the same
        // sound instead of stacking a second one.
        if (m_TeamForceSound != 0 && m_TeamForceChangeAudio == null)
            m_TeamForceChangeAudio = AudioSystem.GetInstance().play(m_TeamForceSound);
        while (curtime < m_TeamForceTime)
        {
            int dispForce = Mathf.CeilToInt(Mathf.Lerp(lastForce, target, curtime / m_TeamForceTime));
            m_Force.text = dispForce.ToString();
            // Clamping to the full duration makes the loop end after the step that reaches it.
            curtime = Mathf.Min(curtime + rate, m_TeamForceTime);
            yield return dura;
        }
        m_Force.text = target.ToString();
        if (m_TeamForceChangeAudio != null)
        {
            m_TeamForceChangeAudio.stop();
            m_TeamForceChangeAudio = null;
        }
    }

    /// <summary>
    /// Fills each team attribute label with the team's static total for the type parsed from the
    /// object's name, then sets the force label at once.
    /// </summary>
    void UpdateTeamAttribute()
    {
        for (int i = 0; i < m_TeamAttr.Length; i++)
        {
            if (!m_TeamAttr[i]) continue;
            UILabel attValue = ComponentToolkit.FindChildByNameWithType<UILabel>(m_TeamAttr[i].gameObject, "attValue");
            if (!attValue) continue;
            string objName = m_TeamAttr[i].name;
            // IndexOf returns -1 when there is no underscore, so the whole name is parsed; a name
            // that does not parse leaves that slot untouched.
            int ind = objName.IndexOf('_') + 1;
            int ats;
            if (int.TryParse(objName.Substring(ind), out ats))
            {
                float num = ArtifactManager.GetInstance().GetStaticAttribute((com.elvitix.mo.message.HeroAttType)ats, true);
                NumType ntype = Formatter.AttrValueType((com.elvitix.mo.message.HeroAttType)ats);
                // Types formatted as p100 are fractions shown as percentages, so 0.125 shows as
                // 12.5%.
                if (ntype == NumType.p100)
                    attValue.text = num.ToString("0.##%");
                else
                    attValue.text = num.ToString("0.##");
            }
        }
        UpdateForce(true);
    }
    /// <summary>
    /// Fills the coin label and the two material buttons from levelUpData when a level-up is
    /// possible, otherwise from upgradeData when an upgrade is possible; a material button is
    /// hidden when its required amount is zero.
    /// </summary>
    void UpdateUpgradeCost()
    {
        int BagCoin;
        int BagFrag_1;
        if (m_Artifact.CanLevelUp(false, false))
        {
            BagCoin = m_BagCoin;
            BagFrag_1 = m_BagFrag_1;
            m_CostCoin.text = Formatter.FormatFractionNum(m_Artifact.levelUpData.cost, m_PlayerCoin, "[000000]", "[000000]", "[f3586e]");
            m_BtnCost1.gameObject.SetActive(m_Artifact.levelUpData.num0 > 0);
            if (m_BtnCost1.gameObject.activeSelf)
                m_BtnCost1.label = Formatter.FormatFractionNum(m_Artifact.levelUpData.num0, BagCoin, null, null, "[f3586e]");
            m_BtnCost2.gameObject.SetActive(m_Artifact.levelUpData.num1 > 0);
            if (m_BtnCost2.gameObject.activeSelf)
                m_BtnCost2.label = Formatter.FormatFractionNum(m_Artifact.levelUpData.num1, BagFrag_1, null, null, "[f3586e]");
        }
        else if (m_Artifact.CanUpgrade(false, false))
        {
            BagCoin = m_BagCoin;
            BagFrag_1 = m_BagFrag_1;
            m_CostCoin.text = Formatter.FormatFractionNum(m_Artifact.upgradeData.cost, m_PlayerCoin, "[000000]", "[000000]", "[f3586e]");
            m_BtnCost1.gameObject.SetActive(m_Artifact.upgradeData.num0 > 0);
            if (m_BtnCost1.gameObject.activeSelf)
                m_BtnCost1.label = Formatter.FormatFractionNum(m_Artifact.upgradeData.num0, BagCoin, "[31281b]", "[31281b]", "[f3586e]");
            m_BtnCost2.gameObject.SetActive(m_Artifact.upgradeData.num1 > 0);
            if (m_BtnCost2.gameObject.activeSelf)
                m_BtnCost2.label = Formatter.FormatFractionNum(m_Artifact.upgradeData.num1, BagFrag_1, "[31281b]", "[31281b]", "[f3586e]");
        }
        // Re-enables MapChildrenTrans on the buttons' parent after their visibility changes.
        MapChildrenTrans mct = m_BtnCost1.transform.parent.GetComponent<MapChildrenTrans>();
        if (mct)
            mct.enabled = true;
        // The upgrade cost button stays visible while the artifact still has upgrade data.
        if(m_BtnUpGradeCost)
            m_BtnUpGradeCost.gameObject.SetActive(m_Artifact.upgradeData != null);
    }
    /// <summary>
    /// Shows the "upgrade" child of the upgrade button only when the current artifact can upgrade.
    /// </summary>
    public void UpdateUpgradeBtn()
    {
        GameObject upgradeBtn = ComponentToolkit.FindChildByName(m_BtnUpgrade.gameObject, "upgrade");

        if (upgradeBtn)
            upgradeBtn.SetActive(m_Artifact != null && m_Artifact.CanUpgrade(false, false));
    }
    /// <summary>
    /// Light level (0 to 5) of ball ind. Each ball spans attrNums levels above the base level, and
    /// each light step spans a fifth of that. Example: attrNums 10, base 0, level 23 gives two full
    /// balls; ball 2 has 3 levels left over, 3/2 = 1, so it is at level 1 and the balls after it
    /// are at 0.
    /// </summary>
    int GetBallLvAt(Artifact arti, int ind)
    {
        ArtifactAttr curAgent = arti.artiAttr;
        int cmp = curAgent.attrNums;
        // With no levels per ball every ball counts as full.
        if (cmp == 0) return 5;
        int baseLv = (int)arti.artiAttr.upgradeExp;
        int curLv = arti.level;
        int minBall = (curLv - baseLv) / cmp;
        if (ind < minBall)
            return 5;
        if (ind > minBall)
            return 0;
        int leastLv = (curLv - baseLv) % cmp;
        int sec = cmp / 5;
        int result = leastLv / sec;
        // A partly filled step still shows as level 1, so a ball with any progress is never grey.
        if (leastLv % sec > 0 && result == 0)
            result = 1;
        return result;
    }
    /// <summary>
    /// Gives the index of the ball being filled and its light level, using the same split as
    /// GetBallLvAt, and optionally positions a progress label under that ball. Past the fifth ball,
    /// or when attrNums is zero, it reports ball 4 at level 5.
    /// </summary>
    void GetBallULV(Artifact src, out int ind, out int ball, UILabel progress = null)
    {
        ArtifactAttr curAgent = src.artiAttr;
        int cmp = curAgent.attrNums;
        if (cmp == 0)
        {
            ind = 4;
            ball = 5;
            if (progress)
                progress.gameObject.SetActive(false);
        }
        else
        {
            int baseLv = (int)src.artiAttr.upgradeExp;
            int curLv = src.level;
            ind = (curLv - baseLv) / cmp;
            if (ind > 4)
            {
                ind = 4;
                ball = 5;
            }
            else
            {
                int leastLv = (curLv - baseLv) % cmp;
                int sec = cmp / 5;
                ball = leastLv / sec;
                if (leastLv % sec > 0 && ball == 0)
                    ball = 1;
            }
            if (progress)
            {
                progress.gameObject.SetActive(true);
                int leastLv = (src.level - baseLv) % cmp;
                // At max level an exact multiple would show 0 progress, so it shows the full span
                // instead.
                if (leastLv == 0 && src.level == src.artiType.maxLevel)
                    leastLv = cmp;
                progress.text = Formatter.FormatFractionNum(cmp, leastLv);
                // The anchor's parent position is local to its grandparent, so the grandparent's
                // matrix turns it into world space; the label sits one label height below.
                Matrix4x4 rela = m_Ball[ind].parent.parent.localToWorldMatrix;
                progress.transform.position = rela.MultiplyPoint(m_Ball[ind].parent.localPosition + new Vector3(0, -progress.height));
            }
        }
    }
    /// <summary>
    /// True when the level is on an exact multiple of skillNums above the base, or when skillNums
    /// is zero.
    /// </summary>
    bool IsArtifactBallFull(Artifact arti)
    {
        if (arti == null) return false;
        ArtifactAttr curAgent = arti.artiAttr;
        int cmp = curAgent.skillNums;
        if (cmp == 0) return true;
        return (arti.level - (int)arti.artiAttr.upgradeExp) % cmp == 0;
    }
    /// <summary>
    /// Updates and positions m_BallLabel for arti in the same way GetBallULV does, using arti
    /// instead of m_Artifact so the animation can show predicted progress; the ball index is capped
    /// at 4.
    /// </summary>
    void UpdateBallLabel(Artifact arti)
    {
        if (arti == null || !m_BallLabel) return;
        ArtifactAttr curAgent = arti.artiAttr;
        int cmp = curAgent.attrNums;
        m_BallLabel.gameObject.SetActive(cmp > 0);
        if (cmp > 0)
        {
            int baseLv = (int)arti.artiAttr.upgradeExp;
            int leastLv = (arti.level - baseLv) % cmp;
            if (leastLv == 0 && arti.level == arti.artiType.maxLevel)
                leastLv = cmp;
            int ind = Mathf.Min(4, (arti.level - baseLv) / cmp);
            m_BallLabel.text = Formatter.FormatFractionNum(cmp, leastLv);
            Matrix4x4 rela = m_Ball[ind].parent.parent.localToWorldMatrix;
            m_BallLabel.transform.position = rela.MultiplyPoint(m_Ball[ind].parent.localPosition + new Vector3(0, -m_BallLabel.height));
        }
    }
    /// <summary>
    /// Sets every ball from m_Artifact: balls before the current one are full, the current one gets
    /// its partial level and later ones are grey.
    /// </summary>
    void UpdateBall(bool force)
    {
        int ind;
        int ball;
        GetBallULV(m_Artifact, out ind, out ball, m_BallLabel);
        for (int i = 0; i < 5; i++)
        {
            int lv;
            if (i < ind)
                lv = 5;
            else if (i == ind)
                lv = ball;
            else
                lv = 0;
            UpdateBall(i, lv, force);
        }
    }
    /// <summary>
    /// Replaces one ball's effect. Unless forced it is left alone when its name already ends in the
    /// wanted level; level 0 uses the grey asset and higher levels use the light asset for that
    /// level.
    /// </summary>
    void UpdateBall(int ind, int lv, bool force)
    {
        GameObject bobj = m_BallLight[ind];
        if (bobj)
        {
            if (!force && bobj.name.EndsWith("_" + lv)) return;
            DestroyObject(bobj);
        }
        if (lv > 0)
            bobj = ComponentToolkit.Instantiate(m_Ball[ind], "ball_" + lv, GetLightBall(lv));
        else
            bobj = ComponentToolkit.Instantiate(m_Ball[ind], "ball_" + lv, GetGreyBall());
        if (bobj)
            bobj.AddComponent<UpdateRenderQAsParentPanel>();
        m_BallLight[ind] = bobj;
    }

    /// <summary>
    /// Fills the skill and aura buttons from the preview artifact if one exists, falling back to
    /// the artifact icon when the display table has no row.
    /// </summary>
    void UpdateSkillInfo()
    {
        Artifact arti = m_TransArti != null ? m_TransArti : m_Artifact;
        if (m_BtnArtiSkill)
        {
            var meta = TableManager.GetInstance().GetData<ArtifactSkillDispaly>(arti.artiType.skill);
            m_BtnArtiSkill.icon = meta != null ? meta.skillIcon : arti.artiIcon;
            // The frame sprite level is the grade plus 5, clamped to 1..11, so grade 3 uses frame
            // 8.
            m_BtnArtiSkill.bgIcon = Formatter.ReflectLevelBoxSpr(Mathf.Clamp(arti.grade + 5, 1, 11), true);
            m_BtnArtiSkill.label = "LV" + arti.grade;
        }
        if (m_BtnArtiAura)
        {
            // The aura is chosen by indexing the type's aura list with skillNums; its frame level
            // is half the active level, clamped to 1..11.
            var meta = TableManager.GetInstance().GetData<ArtifactSkillDispaly>(arti.artiType.aura[arti.artiAttr.skillNums]);
            m_BtnArtiAura.icon = meta != null ? meta.skillIcon : arti.artiIcon;
            m_BtnArtiAura.bgIcon = Formatter.ReflectLevelBoxSpr(Mathf.Clamp(arti.artiAttr.activeLevel / 2, 1, 11), true);
            m_BtnArtiAura.label = "LV" + arti.artiAttr.activeLevel;
        }
    }

    /// <summary>
    /// Writes one attribute row: the localized type name followed by a colon, the current value and
    /// the next-level value, skipping any label the row lacks.
    /// </summary>
    void UpdateStaticAttr(Transform attr, HeroAttValue crtAttr, HeroAttValue nxtAttr)
    {
        if (!attr) return;
        string msg = Strings.LookUpDictionary((int)crtAttr.heroAttType) + ":";
        UILabel attrKey = ComponentToolkit.FindChildByNameWithType<UILabel>(attr.gameObject, "m_ValueName");
        if (attrKey)
            attrKey.text = msg;
        msg = Formatter.FormatAttValue(crtAttr.heroAttType, crtAttr.value);
        attrKey = ComponentToolkit.FindChildByNameWithType<UILabel>(attr.gameObject, "m_ValueNum0");
        if (attrKey)
            attrKey.text = msg;
        msg = Formatter.FormatAttValue(nxtAttr.heroAttType, nxtAttr.value);
        attrKey = ComponentToolkit.FindChildByNameWithType<UILabel>(attr.gameObject, "m_ValueNum1");
        if (attrKey)
            attrKey.text = msg;
    }

    /// <summary>
    /// Shows one row per static attribute of arti with current and next values. Row 0 is the
    /// template itself; the other rows are cloned from it under the same parent, and surplus rows
    /// are hidden rather than destroyed.
    /// </summary>
    void UpdateStaticAttrs(Artifact arti)
    {
        if (arti == null || arti.artiAttr.staticAttrLen < 1 || !m_StaticAttribute) return;
        ArtifactAttr curAgent = arti.artiAttr;
        ArtifactAttr nxtAgent = arti.nextArtiAttr;
        // Makes sure tempAttr has room for staticAttrLen rows; rows created earlier are kept and
        // reused.
        MainToolkit.TryMalloc<Transform>(ref tempAttr, curAgent.staticAttrLen);
        if (!tempAttr[0]) tempAttr[0] = m_StaticAttribute;
        int i;
        for (i = 0; i < tempAttr.Length; i++)
        {
            if(i < curAgent.staticAttrLen)
            {
                if (!tempAttr[i])
                    tempAttr[i] = ComponentToolkit.Instantiate(m_StaticAttribute.parent, m_StaticAttribute.name + i, m_StaticAttribute.gameObject).transform;
                tempAttr[i].gameObject.SetActive(true);
                UpdateStaticAttr(tempAttr[i], curAgent.getStaticAtt(i), nxtAgent.getStaticAtt(i));
            }
            else if (tempAttr[i])
                tempAttr[i].gameObject.SetActive(false);
        }
        MapChildrenTrans mct = m_StaticAttribute.parent.GetComponent<MapChildrenTrans>();
        if (mct)
            mct.enabled = true;
    }
    /// <summary>
    /// Redraws the panel for m_Artifact in one of three states: locked (acquire text and lead
    /// path), upgradable (cost panel) and full (the "Full" marker instead of costs).
    /// Identity-dependent parts are redone only when dirtyHolder is set.
    /// </summary>
    void UpdateArtifact()
    {
        if (m_Artifact == null) return;
        if (dirtyHolder)
        {
            // A model for a different holdWindow is destroyed here and reloaded later through
            // needLoadModel; the same holdWindow keeps the model.
            if (m_NextModel && holdModelId != m_Artifact.holdWindow)
            {
                Destroy(m_NextModel.gameObject);
                m_NextModel = null;
            }

            if (m_ArtifactName)
                m_ArtifactName.text = m_Artifact.name;
            if (m_ArtifactGrade)
                GHelper.setSprite(m_ArtifactGrade, "Spr_Grade" + m_Artifact.grade);

            UpdateSkillInfo();

            needLoadModel = !m_ModelRoot || holdModelId == m_Artifact.holdWindow ? 0 : 1;
        }

        if (m_ArtifactLv)
            m_ArtifactLv.text = "LV" + m_Artifact.level;
        UpdateStaticAttrs(m_Artifact);
		if (!m_Artifact.opened)
		{
			if (m_LockedRoot)
				m_LockedRoot.gameObject.SetActive(true);
			if (m_UnlockedRoot)
                m_UnlockedRoot.gameObject.SetActive(false);
            if (m_ArtiLockDescript)
                m_ArtiLockDescript.text = m_Artifact.acquire;
            
            // The lead path button gets an executor only when the artifact has a valid unlock
            // path.
            ItemPathWindow.LeadPathExecutor exe = LeadPath(m_Artifact);
            if (exe.valid && m_BtnLeadPath)
            {
                ItemLeadPathView lpv = m_BtnLeadPath.GetComponent<ItemLeadPathView>();
                if (lpv)
                    lpv.leadPath = exe;
            }                

        }
		else if (m_Artifact.upgradeData != null)//如果武器不是满级
		{
			if (m_LockedRoot)
				m_LockedRoot.gameObject.SetActive(false);
			if (m_UnlockedRoot)
                m_UnlockedRoot.gameObject.SetActive(true);			
            
            GameObject nb = ComponentToolkit.FindChildByName(m_UnlockedRoot.gameObject, "Full");
            if (nb)
                nb.gameObject.SetActive(false);

            nb = ComponentToolkit.FindChildByName(m_UnlockedRoot.gameObject, "CostRoot");
            if (nb)
                nb.gameObject.SetActive(true);

            UpdateUpgradeCost();
        }
        else
        {
            if (m_LockedRoot)
                m_LockedRoot.gameObject.SetActive(false);
            if (m_UnlockedRoot)
                m_UnlockedRoot.gameObject.SetActive(true);

            GameObject nb = ComponentToolkit.FindChildByName(m_UnlockedRoot.gameObject, "Full");
            if (nb)
                nb.gameObject.SetActive(true);

            nb = ComponentToolkit.FindChildByName(m_UnlockedRoot.gameObject, "CostRoot");
            if (nb)
                nb.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the shown artifact. The preview is stopped first, the cached counts are re-read,
    /// all panels are redrawn, and a model load is scheduled whenever there is a model root.
    /// Selecting the artifact already shown does nothing.
    /// </summary>
    public void SetArtifact(Artifact arti)
    {
        if (arti == m_Artifact)
            return;
        StopTrans();
        if (arti == null)
        {
            m_Artifact = null;
            if (m_NextModel)
            {
                Destroy(m_NextModel.gameObject);
                m_NextModel = null;
            }
        }
        else
        {
            dirtyBall = true;
            dirtyHolder = true;
            m_Artifact = arti;
            m_PlayerCoin = (int)PlayerManager.GetInstance().coin;

            m_BagCoin = BagData.GetInstance().CountItem(m_Artifact.levelUpData.num0_id);
            m_BagFrag_1 = BagData.GetInstance().CountItem(m_Artifact.levelUpData.num1_id);

            UpdateArtifact();
            UpdateBall(true);
            UpdateUpgradeBtn();
            UpdateTeamAttribute();
            // Overrides the value UpdateArtifact set, so a reselection always reloads the model
            // even when holdWindow matches.
            needLoadModel = !m_ModelRoot ? 0 : 1;
        }

        // Clears any level-up lock so the grid becomes selectable again.
        InterrupLVUP();
    }

    /// <summary>
    /// Returns the team attribute slot whose name ends in "_" plus targAttr, otherwise the slot at
    /// defaltInd, or null when defaltInd is negative.
    /// </summary>
    Transform FindTeamAttr(int targAttr, int defaltInd)
    {
        string subfix = "_" + targAttr;
        for (int i = 0; i < m_TeamAttr.Length; i++)
        {
            if (m_TeamAttr[i] && m_TeamAttr[i].gameObject.name.EndsWith(subfix))
            {
                return m_TeamAttr[i];
            }
        }
        return defaltInd < 0 ? null : m_TeamAttr[defaltInd];
    }

    /// <summary>
    /// Effect asset for a light ball of level lv: the base id comes from the expression variable
    /// for the artifact's force type when it holds an int, otherwise 1275, plus lv-1. Example: no
    /// override and lv 3 gives 1277.
    /// </summary>
    public UnityEngine.Object GetLightBall(int lv)
    {
        if (lv <= 0 || m_Artifact == null) return null;
        int ef;
        object val = m_TempExp.getVarValue("ball_" + (int)m_Artifact.artiAttr.force_type);
        if (val != null && val is int)
            ef = (int)val;
        else
            ef = m_LightBallEffectBegin;
        ef += lv - 1;
        return ResHelper.LoadEffectAsset(ef);
    }

    /// <summary>
    /// Tail effect for src's force type, chosen from the expression variable or the default tail
    /// id.
    /// </summary>
    public UnityEngine.Object GetLightTail(Artifact src)
    {
        if (src == null) return null;
        int ef;
        object val = m_TempExp.getVarValue("tail_" + (int)src.artiAttr.force_type);
        if (val != null && val is int)
            ef = (int)val;
        else
            ef = m_LightTailEffectBegin;
        return ResHelper.LoadEffectAsset(ef);
    }
    /// <summary>
    /// The grey ball always uses the default base id, whatever the expression map says.
    /// </summary>
    public UnityEngine.Object GetGreyBall()
    {
        if (emptyBallObj == null)
            emptyBallObj = ResHelper.LoadEffectAsset(m_LightBallEffectBegin);
        return emptyBallObj;
    }

    #region ui

    /// <summary>
    /// Fills one grid cell: the icon (greyed when locked), the frame for the grade, the name and
    /// the lock marker.
    /// </summary>
    void UpdateArtifactItem(GridItem item, Artifact arti)
    {
        UISprite compon = ComponentToolkit.FindChildByNameWithType<UISprite>(item.gameObject, "artiIcon");
        if (compon)
        {
            GHelper.setSprite(compon, arti.artiIcon);
            compon.grey = !arti.opened;
        }
        compon = ComponentToolkit.FindChildByNameWithType<UISprite>(item.gameObject, "artiBox");
        if (compon)
        {
            GHelper.setSprite(compon, Formatter.ReflectLevelBoxSpr(arti.grade, false));
        }
        UILabel txt = ComponentToolkit.FindChildByNameWithType<UILabel>(item.gameObject, "artiName");
        if (txt)
            txt.text = arti.name;
        GameObject lock_ = ComponentToolkit.FindChildByName(item.gameObject, "artiLock");
        if (lock_)
            lock_.SetActive(!arti.opened);
    }
    #endregion

    /// <summary>
    /// Evaluates the effect map, builds the grid, reselects the artifact remembered when focus was
    /// last lost, subscribes to artifact, bag and player events (removed in OnDestroy) and wires
    /// the buttons.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        m_AddQuality.gameObject.SetActive(false);
        // The same builder is later queried for the ball_ and tail_ variables; an expression that
        // throws is logged and skipped so the rest still load.
        m_TempExp = new expression.fundation.ExpressionBuilder(1);
        int rls = m_TempExp.loadExpression(expressMap);
        expression.fundation.ExpressionTree exp;
        while (m_TempExp.hasNextExpression(rls))
        {
            exp = m_TempExp.nextExpressionTree(rls, true);
            if (exp == null)
                continue;
            try
            {
                exp.getValue();
            }
            catch (System.Exception ex)
            {
                LogManager.GetInstance().LogError("load artifact effect map error: " + ex.Message);
            }
        }
        int toSelect = UIStat.GetInstance().GetValue<int>("ArtifactView.lastArti");
        int oriSelect = 0;
        if (m_ArtiList && m_ArtiList.itemTemplate)
        {
            for (int i = 1; i <= 10; i++)
            {
                if (!ArtifactManager.GetInstance().IsArtifactOpenedInVersion(i, false))
                    continue;
                Artifact arti = ArtifactManager.GetInstance().GetArtifact(i, false);
                if (arti.artiId == toSelect)
                {
                    // Records the grid index at the point the remembered artifact is added, so
                    // Select can restore it.
                    oriSelect = m_ArtiList.index;
                    m_PrewArti = arti;
                }
                GridItem item = m_ArtiList.AddItem(i.ToString());
                UpdateArtifactItem(item, arti);
                TipView[] tv = item.GetComponentsInChildren<TipView>(true);
                // artiId is declared only while the tip names are completed, so the templates can
                // refer to it.
                UIParamsPool.GetInstance().Declare("artiId", arti.artiId);
                for (int j = 0; j < tv.Length; j++)
                    tv[j].ChangeName(Strings.DefaultComplateStr(tv[j].m_TipName));
                UIParamsPool.GetInstance().NotDeclare("artiId");
            }
            m_ArtiList.Reposition(true);
            m_ArtiList.onItemSelect = OnArtifactSelect;
            m_ArtiList.Select(oriSelect);
        }
        SetArtifact(m_PrewArti);

        ArtifactManager.GetInstance().eventor.AddEventListener(OnArtifactChanged, 0);
        BagData.GetInstance().eventor.Add(OnItemChanged);
        PlayerManager.GetInstance().onDataChanged.Add(OnPlayerDataChanged);
        InitUIEvent();
        //设置桌子和背景上下边缘对齐
        if (m_DeskModel)
        {
            Bounds backBounds = MainToolkit.GetWidgetBounds(m_Background);
            MainToolkit.ClipModel(backBounds, m_DeskModel);
        }
        // Captured before any model is instantiated under the root.
        if (m_ModelRoot.childCount > 0)
            tempModel = m_ModelRoot.GetChild(0);
    }

    /// <summary>
    /// Accepts JSON such as {"display":1} and shows that artifact; a malformed message is ignored
    /// because every exception is swallowed.
    /// </summary>
    protected override void OnRecievedMsg(string data)
    {
        try
        {
            var json = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(data);
            Newtonsoft.Json.Linq.JToken token;
            if (json != null && json.TryGetValue("display", out token))
            {
                var selArti = ArtifactManager.GetInstance().GetArtifact(token.ToObject<int>(), false);
                ArtifactDisplay.ShowArtifact(selArti, WindowActor.JumpType.forward);
            }
        }
        catch
        {

        }
    }

    void InitUIEvent()
    {
        if (m_BtnUpgrade)
        {
            // With the hold mode on, a press is either a click (one level) or a hold (repeated
            // levels) but not both.
            m_BtnUpgrade.m_OnlyHoldOrClick = true;
            m_BtnUpgrade.onClick = Upgrade_Click;
            m_BtnUpgrade.onHold = Upgrade_Hold;
        }
        if (m_BtnCost1)
            m_BtnCost1.onClick = Cost1_Click;
        if (m_BtnCost2)
            m_BtnCost2.onClick = Cost2_Click;
        if (m_BtnLeadPath)
            m_BtnLeadPath.onClick = LeadPath_Clck; 
        if (m_BtnUpGradeCost)
            m_BtnUpGradeCost.onClick = UpgradePreview_Click;
        if (m_BtnArtiSkill)
            m_BtnArtiSkill.onClick = Skill_Click;
        if (m_BtnArtiAura)
            m_BtnArtiAura.onClick = Aura_Click;
        if (m_BtnArtifactShop)
            m_BtnArtifactShop.onClick = ArtifactShop_Click;
    }

    /// <summary>
    /// Unsubscribes from everything Start subscribed to and stops any count-up sound.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        ArtifactManager.GetInstance().eventor.RemoveEventListener(OnArtifactChanged, 0);
        BagData.GetInstance().eventor.Remove(OnItemChanged);
        PlayerManager.GetInstance().onDataChanged.Remove(OnPlayerDataChanged);
        emptyBallObj = null;
        m_ModelCommonTween = null;
        if (m_TeamForceChangeAudio != null)
        {
            m_TeamForceChangeAudio.stop();
            m_TeamForceChangeAudio = null;
        }
    }
    /// <summary>
    /// Frame countdown set by OnArtifactSelect; set to 2, the change is applied on the second
    /// Update after the click.
    /// </summary>
    int updateCD = 0;
    protected override void Update()
    {
        // Selection changes and dirty redraws wait while a model loads or the upgrade tween plays.
        if (updateCD > 0) updateCD--;

        if (!isPlayingUpgrade)
        {
            if (m_Artifact != m_PrewArti && updateCD <= 0)
            {
                // SetArtifact already redrew everything, so the dirty flags are cleared to avoid a
                // second redraw.
                SetArtifact(m_PrewArti);
                dirtyHolder = false;
                dirtyBall = false;
            }
            else if (dirtyHolder || dirtyBall)
            {
                UpdateBall(false);
                UpdateArtifact();
                dirtyHolder = false;
                dirtyBall = false;
            }
            if (needLoadModel > 0 && WindowActor.GetWorkWindowMgr().IsFocusWindow(this) && m_Artifact != null)
            {
                needLoadModel--;
                if (needLoadModel == 0)
                {
                    // isPlayingUpgrade blocks further refreshes until OnGetModel finishes;
                    // holdModelId is recorded now so a later reselection of the same model is
                    // recognised.
                    isPlayingUpgrade = true;
                    holdModelId = m_Artifact.holdWindow;
                    ResHelper.SingleLoadAsset(m_Artifact.modelResPath, OnGetModel, 0);
                }
            }
        }
        // Ends the preview when its timer runs out; the timer is paused afterwards because
        // StopTrans unpauses it.
        if (!m_TransTimer.paused && m_TransTimer.remainTime == 0)
        {
            StopTrans();
            m_TransTimer.paused = true;
        }
    }

    /// <summary>
    /// Remembers the shown artifact id when the window loses focus (0 if none) so Start can
    /// reselect it later.
    /// </summary>
    protected override bool OnWindowEvent(WindowEvent evt)
    {
        if (evt == WindowEvent.onLostFocus)
        {
            UIStat.GetInstance().SetValue<int>("ArtifactView.lastArti", m_Artifact != null ? m_Artifact.artiId : 0);
        }
        return true;
    }
    /// <summary>
    /// Places the loaded model on the root's bottom centre and makes it clickable to start the
    /// preview. It stays hidden if a preview is running, and the idle effect is replaced only when
    /// its id differs from the one for the artifact's locked state.
    /// </summary>
    void OnGetModel(int arg, UnityEngine.Object objRef)
    {
        GameObject model = ComponentToolkit.Instantiate(m_ModelRoot, "arti model", objRef);
        m_NextModel = model.AddComponent<ModelAI>();
        m_NextModel.SetUIStatus( UpdateRenderQAsParentPanel.RenderType.top);
        UIBox box = m_NextModel.modelBox;
        if (box)
        {
            box.SetBottomCenter(m_ModelRoot.transform.position);
            box.GetOrAddCollider();
            ButtonAgent btna = ButtonAgent.GetButtonAgent(model);
            btna.m_SyncBtn = true;
            btna.onClick = Model_Click;
        }
        isPlayingUpgrade = false;
        
        if (m_TransArti != null)
        {
            m_NextModel.gameObject.SetActive(false);
        }
        int eid = m_Artifact.opened ? 1242 : 1243;
        if (m_TransEffect != null)
        {
            if (m_TransEffect.effectID != eid)
            {
                m_TransEffect.stop();
                m_TransEffect = null;
            }
        }
        if (m_TransEffect == null)
        {
            m_TransEffect = EffectManager.GetInstance().play(eid, null, m_ModelRoot.gameObject);
        }
    }

    /// <summary>
    /// The selected cell's name is the artifact id; a real change arms the two-frame delay before
    /// Update applies it.
    /// </summary>
    void OnArtifactSelect(int idx)
    {
        int featureId;
        if (m_ArtiList.additionGride && int.TryParse(m_ArtiList.additionGride.name, out featureId))
        {
            Artifact featureArti = ArtifactManager.GetInstance().GetArtifact(featureId, false);
            if (featureArti != m_PrewArti)
                updateCD = 2;
            m_PrewArti = featureArti;
        }
    }
    /// <summary>
    /// Level changes mark the balls dirty, while quality and new-artifact events redraw that
    /// artifact's grid cell and, for the shown one, the holder.
    /// </summary>
    void OnArtifactChanged(int eventType, object src, params object[] argv)
    {
        Artifact arti = src as Artifact;
        if (arti == null)
            return;
        switch ((ArtifactDT)eventType)
        {
            case ArtifactDT.lv:
                if (arti == m_Artifact)
                    dirtyBall = true;
                break;
            case ArtifactDT.quality:
                if (arti == m_Artifact)
                    dirtyHolder = true;

                int actInd = m_ArtiList.FindActiveIndexByName(arti.artiId.ToString());
                if (actInd >= 0)
                {
                    GridItem pItem = m_ArtiList.GetActiveItem(actInd);
                    if (pItem)
                        UpdateArtifactItem(pItem, arti);
                }
                break;
            case ArtifactDT.new_artifact:
                if (arti == m_Artifact)
                {
                    dirtyHolder = true;
                    dirtyBall = true;
                }

                int actInd_ = m_ArtiList.FindActiveIndexByName(arti.artiId.ToString());
                if (actInd_ >= 0)
                {
                    GridItem pItem = m_ArtiList.GetActiveItem(actInd_);
                    if (pItem)
                        UpdateArtifactItem(pItem, arti);
                }
                break;
        }
    }

    /// <summary>
    /// Re-reads whichever cached material count the changed item affects, then redraws the costs.
    /// </summary>
    void OnItemChanged(int itemId, int counter)
    {
        if (m_Artifact != null)
        {
            if (itemId == m_Artifact.levelUpData.num0_id)
            {
                m_BagCoin = BagData.GetInstance().CountItem(m_Artifact.levelUpData.num0_id);
            }
            else if (itemId == m_Artifact.levelUpData.num1_id)
            {
                m_BagFrag_1 = BagData.GetInstance().CountItem(m_Artifact.levelUpData.num1_id);
            }
            UpdateUpgradeCost();
        }
    }

    /// <summary>
    /// Only player-data key 1002 triggers a coin re-read and cost redraw.
    /// </summary>
    void OnPlayerDataChanged(int key, object val)
    {
        if (key == 1002)
        {
            m_PlayerCoin = (int)PlayerManager.GetInstance().coin;
            UpdateUpgradeCost();
        }
    }

    /// <summary>
    /// One click animates a single level when the cached counts allow it. Otherwise, when an
    /// upgrade is possible, it hides the model and redirects to the upgrade detail window with the
    /// artifact set as the preview. Otherwise it shows one of two messages, depending on whether
    /// coin covers the level-up cost.
    /// </summary>
    private void Upgrade_Click(GameObject go)
    {
        if (isPlayLVUP || m_Artifact == null || !m_Artifact.opened) return;
        if (!isPlayLVUP && m_Artifact.CanLevelUp(m_BagCoin, m_BagFrag_1, m_PlayerCoin))
        {
            dirtyExecUpgrade = false;
            StartCoroutine("DoLVUP", 1);
        }
        else if (m_Artifact.CanUpgrade(false, false))
        {
            if (!isPlayingUpgrade && !lockLVUP)
            {
                InterrupLVUP();
                StopTrans();
                if (m_NextModel)
                {
                    EffectManager.GetInstance().play(1241, null, m_ModelRoot.gameObject);
                    m_NextModel.gameObject.SetActive(false);
                }
                ArtifactManager.UpgradePreview = m_Artifact;
                WindowActor.GetWorkWindowMgr().RedirectToWindow("ArtifactUpgradeDetail", WindowActor.JumpType.forward);
            }
        }
        else if (m_Artifact.levelUpData != null)
        {
            MsgCenter.ShowMessageIgnoreSame(m_Artifact.levelUpData.cost <= m_PlayerCoin ? 158 : 5091);
        }
    }
    /// <summary>
    /// Releasing after a hold starts an uncapped level-up run (maxTimes 0); a hold that ends with
    /// isover set asks the running loop to stop after its current level.
    /// </summary>
    void Upgrade_Hold(GameObject go, Vector2 delta, bool lastHold, bool isover)
    {

        if (m_Artifact == null || !m_Artifact.opened) return;
        if (lastHold && !isPlayLVUP && m_Artifact.CanLevelUp(m_BagCoin, m_BagFrag_1, m_PlayerCoin))
        {
            dirtyExecUpgrade = false;
            StartCoroutine("DoLVUP", 0);
        }
        else if (isover)
        {
            dirtyExecUpgrade = true;
        }
    }
    /// <summary>
    /// Brings back the model that Upgrade_Click hid before redirecting.
    /// </summary>
    public void UndoUpgrade()
    {
        if (m_NextModel)
            m_NextModel.gameObject.SetActive(true);
    }
    /// <summary>
    /// Takes over a model passed back from another window only when this window has focus, the
    /// artifact matches and a model root exists. The model is re-parented and tweened to the root's
    /// bottom centre, and isPlayingUpgrade stays set until the tween finishes. Otherwise the
    /// existing model is shown again; the return value says whether the model was taken.
    /// </summary>
    public bool RecieveUpgrade(Artifact crtArti, ModelAI crtModel)
    {
        if (WindowActor.GetWorkWindowMgr().focusWindow == this && crtArti == m_Artifact && crtModel && m_ModelRoot)
        {
            if (m_NextModel)
                DestroyObject(m_NextModel.gameObject);
            holdModelId = crtArti.holdWindow;
            m_NextModel = crtModel;
            m_NextModel.gameObject.name = "arti_model";
            m_NextModel.transform.parent = m_ModelRoot;
            UIBox box = m_NextModel.GetComponent<UIBox>();
            if (box)
                box.GetOrAddCollider();
            UpdateRenderQAsParentPanel panel = m_NextModel.GetComponent<UpdateRenderQAsParentPanel>();
            if (panel)
                panel.FindPanelNow();
            TweenCtrl tweener = m_ModelRoot.GetComponent<TweenCtrl>();
            if (tweener)
            {
                TweenCtrl.Tweener target = tweener.GetCurve(TweenCtrl.TweenType.position, new SampleStrFilter("model"));
                if (target != null)
                {
                    target.m_Target = m_NextModel.transform;
                    target.from = m_NextModel.transform.localPosition;
                    target.to = !box ? Vector3.zero : box.PosOnBottomCenter(m_ModelRoot.position, true);
                }
                tweener.onFinish = OnUpgradeTweenOver;
                isPlayingUpgrade = true;
                tweener.PlayForward();
                m_ModelCommonTween = tweener;
            }
            else
            {
                m_ModelCommonTween = null;
                if (box)
                    box.SetBottomCenter(m_ModelRoot.position);
                else
                    m_NextModel.transform.localPosition = Vector3.zero;
            }
            UpdateUpgradeBtn();
            ButtonAgent btna = ButtonAgent.GetButtonAgent(m_NextModel.gameObject);
            btna.m_SyncBtn = true;
            btna.onClick = Model_Click;
            return true;
        }
        if (m_NextModel)
        {
            m_NextModel.gameObject.SetActive(true);
        }
        UpdateUpgradeBtn();
        return false;
    }
    /// <summary>
    /// Clears the loading/tween flag only when the tween finished rather than being interrupted.
    /// </summary>
    void OnUpgradeTweenOver(TweenCtrl.PlayMode mode, bool over)
    {
        if (over && isPlayingUpgrade)
        {
            isPlayingUpgrade = false;
        }
    }
    /// <summary>
    /// Opens the item source window for the first material, from the level-up or upgrade data
    /// depending on which step is available.
    /// </summary>
    void Cost1_Click(GameObject go)
    {
        if (m_Artifact == null || lockLVUP) return;
        if (m_Artifact.CanLevelUp(false, false))
        {
            ItemPathWindow.ShowPath(TableManager.GetInstance().GetData<ItemBase>(m_Artifact.levelUpData.num0_id), WindowActor.JumpType.forward);
        }
        else if (m_Artifact.CanUpgrade(false, false))
        {
            ItemPathWindow.ShowPath(TableManager.GetInstance().GetData<ItemBase>(m_Artifact.upgradeData.num0_id), WindowActor.JumpType.forward);
        }
    }
    void Cost2_Click(GameObject go)
    {
        if (m_Artifact == null || lockLVUP) return;
        if (m_Artifact.CanLevelUp(false, false))
        {
            ItemPathWindow.ShowPath(TableManager.GetInstance().GetData<ItemBase>(m_Artifact.levelUpData.num1_id), WindowActor.JumpType.forward);
        }
        else if (m_Artifact.CanUpgrade(false, false))
        {
            ItemPathWindow.ShowPath(TableManager.GetInstance().GetData<ItemBase>(m_Artifact.upgradeData.num1_id), WindowActor.JumpType.forward);
        }
    }
    /// <summary>
    /// Builds the executor for the artifact's unlock path; a zero handle gives a default executor
    /// that callers test with valid.
    /// </summary>
    ItemPathWindow.LeadPathExecutor LeadPath(Artifact crtArti)
    {
        int lpath = crtArti != null ? crtArti.unlockLHandle : 0;
        if (lpath == 0)
            return new ItemPathWindow.LeadPathExecutor();
        ItemPathWindow.SrcInfo src = new ItemPathWindow.SrcInfo()
        {
            ArtifactId = crtArti.holdWindow,
            Grade = 1,
            Name = crtArti.name,
            Discription = crtArti.acquire
        };
        ItemPathWindow.LeadPathExecutor exe = new ItemPathWindow.LeadPathExecutor(lpath, src);
        return exe;
    }
    /// <summary>
    /// When the path exists but is closed, shows its lock description through the declared "ntf"
    /// parameter; otherwise follows the path.
    /// </summary>
    void LeadPath_Clck(GameObject go)
    {
        if (m_Artifact == null || !m_Artifact.unlockable || lockLVUP) return;

        ItemPathWindow.LeadPathExecutor exe = LeadPath(m_Artifact);
        if (exe.valid)
        {
            if (!exe.opened)
            {
                UIParamsPool.GetInstance().Declare("ntf", exe.lockDescript);
                MsgCenter.ShowMessageIgnoreSame(2147483646);
                UIParamsPool.GetInstance().NotDeclare("ntf");
            }
            else
            {
                ItemPathWindow.LeadPathExecutor.ExecutePath(exe, WindowActor.JumpType.forward);
            }
        }
    }

    void UpgradePreview_Click(GameObject go)
    {
        ArtifactManager.UpgradePreview = m_Artifact;
        if (m_Artifact != null || lockLVUP)
        {
            MsgCenter.ShowMessage(209);
        }
    }

    /// <summary>
    /// Sends the preview's or the current artifact's skill description to the skill window before
    /// jumping there, so the window has data when it opens.
    /// </summary>
    void Skill_Click(GameObject go)
    {
        if (m_Artifact == null || lockLVUP)
            return;
        Artifact arti = m_TransArti != null ? m_TransArti : m_Artifact;
        var msgArray = arti.skillDescript;
        if (msgArray.valid)
        {
            WindowActor.GetWorkWindowMgr().SendMessage("SkillDescriptWindow", SkillMsg.SerializeJson(new SkillMsg[] { msgArray }), false);
            WindowActor.GetWorkWindowMgr().JumpToWindow("SkillDescriptWindow", WindowActor.JumpType.forward);
        }
    }

    void Aura_Click(GameObject go)
    {
        if (m_Artifact == null || lockLVUP)
            return;
        Artifact arti = m_TransArti != null ? m_TransArti : m_Artifact;
        var msgArray = arti.auraDescript;
        if (msgArray.valid)
        {
            WindowActor.GetWorkWindowMgr().SendMessage("SkillDescriptWindow", SkillMsg.SerializeJson(new SkillMsg[] { msgArray }), false);
            WindowActor.GetWorkWindowMgr().JumpToWindow("SkillDescriptWindow", WindowActor.JumpType.forward);
        }
    }
    void ArtifactShop_Click(GameObject go)
    {
        ElviTix.Store.GameStore.OpenStore(14, WindowActor.JumpType.forward, m_Artifact.holdWindow);
    }
    void Model_Click(GameObject go)
    {
        StartTrans();
    }

    /// <summary>
    /// Redirector that sends jumps to the artifact window; its purchase callback also asks it to
    /// show artifact 1 when sid is 0.
    /// </summary>
    public class ArtiRedirector : WindowActor.IWindowRedirect
    {
        public bool RedirectToWindow(string name, WindowActor.JumpType type)
        {
            WindowActor.GetWorkWindowMgr().RedirectBy(this, ArtifactView.name);
            return true;
        }

        void BuyRet(int sid, object arg)
        {
            WindowActor.GetWorkWindowMgr().RedirectBy(this, ArtifactView.name);
            if (sid == 0)
            {
                WindowActor.GetWorkWindowMgr().SendMessage(ArtifactView.name, "{\"display\":1}", false);
            }
        }
    }
    /// <summary>
    /// Ends the max-grade preview: destroys the preview model, shows the real one and, only if a
    /// preview was active, restores labels and skill icons to m_Artifact.
    /// </summary>
    void StopTrans()
    {
        if (m_TransModel)
        {
            Destroy(m_TransModel.gameObject);
            m_TransModel = null;
        }
        if (m_NextModel)
        {
            m_NextModel.gameObject.SetActive(true);
        }
        if (m_TransArti == null)
            return;
        if (m_Artifact == null)
            return;
        if (m_ArtifactGrade)
            GHelper.setSprite(m_ArtifactGrade, "Spr_Grade" + m_Artifact.grade);
        if (m_ArtifactLv)
            m_ArtifactLv.text = "LV" + m_Artifact.level;
        if (m_ArtifactName)
            m_ArtifactName.text = m_Artifact.name;
        m_TransTimer.paused = false;
        m_TransArti = null;
        UpdateSkillInfo();
    }
    /// <summary>
    /// Starts the preview of m_Artifact at max grade and level 0. It refuses while the model tween
    /// plays, while a preview runs, with no model, under the level-up lock, at max grade, or when
    /// the timer has no length, and aborts when the preview artifact is not unlockable. The model
    /// loads asynchronously while the labels switch at once.
    /// </summary>
    bool StartTrans()
    {
        if (m_ModelCommonTween && m_ModelCommonTween.isPlaying)
        {
            return false;
        }
       
        if (m_Artifact == null || m_TransArti != null || m_NextModel == null || lockLVUP)
            return false;

        if (m_Artifact.grade >= m_Artifact.maxGrade || m_TransTimer.totalTime <= 0)
            return false;

        m_TransArti = new Artifact(m_Artifact.artiId, m_Artifact.maxGrade, 0);

        if (!m_TransArti.unlockable)
        {
            m_TransArti = null;
            return false;
        }
        m_TransTimer.ResetTime(m_TransTimer.totalTime);
        m_TransTimer.paused = false;

        ResHelper.SingleLoadAsset(m_TransArti.artiType.modelPrefabPath, OnLoadTransModel, m_TransArti.holdWindow);
        GameObject effectRoot;
        if (tempModel)
        {
            effectRoot = tempModel.gameObject;
            // The effect anchor is moved to the model's centre so the effect plays over the model
            // rather than at the root.
            tempModel.position = m_NextModel.modelBox.CenterPostion(false);
        }
        else
            effectRoot = m_ModelRoot.gameObject;
        EffectManager.GetInstance().play(1241, null, effectRoot);
        if (m_ArtifactGrade)
            GHelper.setSprite(m_ArtifactGrade, "Spr_Grade" + m_TransArti.grade);
        if (m_ArtifactLv)
            m_ArtifactLv.text = "LV" + m_TransArti.level;
        if (m_ArtifactName)
            m_ArtifactName.text = m_TransArti.name;
        UpdateSkillInfo();
        if (m_TransSound != 0)
            AudioSystem.GetInstance().play(m_TransSound);
        return true;
    }
    /// <summary>
    /// Hides the real model and puts the preview model on the root's bottom centre.
    /// </summary>
    void OnLoadTransModel(int id, UnityEngine.Object objRef)
    {
        if (m_NextModel)
        {
            m_NextModel.gameObject.SetActive(false);
        }
        GameObject model = ComponentToolkit.Instantiate(m_ModelRoot, "trans model", objRef);
        m_TransModel = model.AddComponent<ModelAI>();
        m_TransModel.SetUIStatus(UpdateRenderQAsParentPanel.RenderType.top, 0);
        UIBox box = m_TransModel.modelBox;
        if (box)
        {
            box.SetBottomCenter(m_ModelRoot.transform.position);
        }
    }
    /// <summary>
    /// Clears the level-up lock and the playing flag so the grid is selectable when the window
    /// comes back.
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
        InterrupLVUP();
        if (isPlayLVUP)
        {
            isPlayLVUP = false;
            m_ArtiList.selectable = true;
        }
    }
    void InterrupLVUP()
    {
        if (lockLVUP)
        {
            lockLVUP = false;
            m_ArtiList.selectable = true;
        }
    }

    /// <summary>
    /// Called when a material bullet lands: shakes the target ball. On the last bullet of a level
    /// (isPopback) it also sets the ball's new light, shows the gain text, and when the ball filled
    /// or the next one can upgrade it sends a tail to the aura button.
    /// </summary>
    void ShakeBall(object argv, float runtime)
    {
        LvupData ufData = (LvupData)argv;
        iTween.ShakePosition(m_Ball[ufData.lastBall].gameObject, m_BallShakeAmount, m_BallShkeTime);
        if (ufData.isPopback)
        {
            // If the fill moved past this ball it is now full (5); otherwise it takes the new
            // partial level.
            UpdateBall(ufData.lastBall, ufData.nextBall <= ufData.lastBall ? ufData.nextBall_1 : 5, false);
            UpdateBallLabel(ufData.nextArtifact);
            NumType ntype;
            float addValue;
            UILabel addQuialiyTxt;
            ArtifactAttr nxtAgent = m_NextArti.artiAttr;
            addValue = Formatter.FixedAttValue(nxtAgent.force_type, ufData.lastIncrement, out ntype);
            addQuialiyTxt = m_AddQuality.GetComponent<UILabel>();
            if (ntype == NumType.p100)
                addQuialiyTxt.text = addValue.ToString("0.##%");
            else
                addQuialiyTxt.text = addValue.ToString("0.##");
            // The gain text plays its appear tween for the first level or when filling moves to
            // another ball, and its add tween when the same ball keeps filling.
            if (!m_AddQuality.gameObject.activeSelf || ufData.prewBall != ufData.lastBall)
            {
                m_AddQuality.gameObject.SetActive(true);
                m_AddQuality.transform.position = m_Ball[ufData.lastBall].transform.position;
                m_AddQuality.Play((SampleStrFilter)"Appear", TweenCtrl.PlayMode.forward);
            }
            else
                m_AddQuality.Play((SampleStrFilter)"Add", TweenCtrl.PlayMode.forward, TweenCtrl.PlayMode.forback);
            if (ufData.isTouchBall || ufData.nextBall != ufData.lastBall)
            {
                UpdateBall(ufData.nextBall, ufData.nextBall_1, false);
                m_BallPusher.Push(ufData.nextArtifact.artiAttr.activeLevel, m_BallLight[ufData.lastBall].transform.position,
                    m_BtnArtiAura.transform, 0, m_BallRunTime, 0,
                    ComponentToolkit.Instantiate(m_BallPusher.transform, "tail", GetLightTail(m_LastArti)), TanlentLVUP, false);
                if (m_BallSound != 0)
                    AudioSystem.GetInstance().play(m_BallSound);
            }
        }
    }

    /// <summary>
    /// Hides the gain text and shows the predicted team value for the force type on its slot, using
    /// the latest gain.
    /// </summary>
    void OnTweenTouchTeamAttr(TweenCtrl.Tweener tw)
    {
        m_AddQuality.gameObject.SetActive(false);
        if (m_NextArti == null) return;
        Transform tm = FindTeamAttr((int)m_LastArti.artiAttr.force_type, -1);
        if (tm == null) return;
        UILabel txt = ComponentToolkit.FindChildByNameWithType<UILabel>(tm.gameObject, "attValue");
        if (txt == null) return;
        EffectManager.GetInstance().play(1220, null, ComponentToolkit.FindChildByName(tm.gameObject, "attEffect"));
        float ret = ArtifactManager.GetInstance().GetStaticAttribute(m_Artifact.artiAttr.force_type, false) + m_LvupData.lastIncrement;
        NumType ntype;
        ret = Formatter.FixedAttValue(m_NextArti.artiAttr.force_type, ret, out ntype);
        if (ntype == NumType.p100)
            txt.text = ret.ToString("0.##%");
        else
            txt.text = ret.ToString("0.##");
        if (m_AttSound != 0)
            AudioSystem.GetInstance().play(m_AttSound);
    }

    /// <summary>
    /// Landing callback of the aura tail; argv is the new active level shown on the aura button.
    /// </summary>
    void TanlentLVUP(object argv, float runtime)
    {
        EffectManager.GetInstance().play(1274, null, m_BtnArtiAura.gameObject);
        m_BtnArtiAura.label = "LV" + argv;
        if (m_BallBombSound != 0)
            AudioSystem.GetInstance().play(m_BallBombSound);
    }
    /// <summary>
    /// Landing callback of an attribute tail; argv carries the predicted team total, which is
    /// formatted and shown on the matching slot.
    /// </summary>
    void TouchTeamAtt(object argv, float runtime)
    {
        HeroAttValue att = (HeroAttValue)argv;
        Transform tm = FindTeamAttr((int)att.heroAttType, -1);
        if (tm == null) return;
        UILabel txt = ComponentToolkit.FindChildByNameWithType<UILabel>(tm.gameObject, "attValue");
        if (txt == null) return;
        EffectManager.GetInstance().play(1220, null, ComponentToolkit.FindChildByName(tm.gameObject, "attEffect"));
        float ret = (float)att.value;
        NumType ntype;
        ret = Formatter.FixedAttValue(att.heroAttType, ret, out ntype);
        if (ntype == NumType.p100)
            txt.text = ret.ToString("0.##%");
        else
            txt.text = ret.ToString("0.##");
        if (m_AttSound != 0)
            AudioSystem.GetInstance().play(m_AttSound);
    }

    /// <summary>
    /// Animates up to maxTimes levels (0 means no limit) using locally predicted artifacts, then
    /// sends a single upgrade request from m_Artifact's state to the final target. It waits for the
    /// reply and the gain tween, and the grid stays unselectable throughout.
    /// </summary>
    IEnumerator DoLVUP(int maxTimes)
    {
        if (m_Artifact == null)
            yield break;
        StopTrans();
        lvupResponded = false;
        isPlayLVUP = true;
        m_ArtiList.selectable = false;
        // Waits one frame after locking before taking the snapshots.
        yield return null;

        m_LastArti = new Artifact(m_Artifact.artiId, m_Artifact.grade, m_Artifact.level);
        m_NextArti = new Artifact(m_Artifact.artiId, m_Artifact.grade, m_Artifact.level);
        // Copies each cost button's "copy" child, with the material effect attached, as hidden
        // bullet templates; they are destroyed after the loop.
        UnityEngine.Object stuffEffect = ResHelper.LoadEffectAsset(1273);
        GameObject stuff1 = ComponentToolkit.FindChildByName(m_BtnCost1.gameObject, "copy");
        GameObject stuff2 = ComponentToolkit.FindChildByName(m_BtnCost2.gameObject, "copy");
        stuff1 = ComponentToolkit.Copy(stuff1);
        stuff2 = ComponentToolkit.Copy(stuff2);
        ComponentToolkit.Instantiate(stuff1.transform, "eff", stuffEffect);
        ComponentToolkit.Instantiate(stuff2.transform, "eff", stuffEffect);
        stuffEffect = null;
        stuff1.SetActive(false);
        stuff2.SetActive(false);
        int stuffLen = m_MaxStuffLen;
        int times = 0;
        PushEffect.Bullet bullet;

        // Affordability is checked against the locally reduced counts, so the run stops when the
        // predicted stock runs out.
        while (m_LastArti.CanLevelUp(m_BagCoin, m_BagFrag_1, m_PlayerCoin))
        {
            if (maxTimes > 0 && times >= maxTimes)
                break;
            m_NextArti = new Artifact(m_LastArti.artiId, m_LastArti.grade, m_LastArti.level + 1);
            m_LvupData.nextArtifact = m_NextArti;
            m_ArtifactLv.text = "LV" + m_NextArti.level;
            times++;
            // The gain is measured against m_Artifact, which is not changed during the run, so it
            // grows with each predicted level.
            m_LvupData.lastIncrement = (float)m_NextArti.artiAttr.forceValue - (float)m_Artifact.artiAttr.forceValue;
            GetBallULV(m_LastArti, out m_LvupData.lastBall, out m_LvupData.lastBallLv);
            GetBallULV(m_NextArti, out m_LvupData.nextBall, out m_LvupData.nextBall_1);
            m_LvupData.isTouchBall = m_NextArti.CanUpgrade(false, false);
            m_PlayerCoin -= m_LastArti.levelUpData.cost;
            m_CostCoin.text = Formatter.FormatFractionNum(m_LastArti.levelUpData.cost, m_PlayerCoin, "[000000]", "[000000]", "[f3586e]");

            int cost1 = m_LastArti.levelUpData.num0;
            m_BagCoin -= cost1;
            int left1 = m_BagCoin;
            // Bullets per material are the remaining bullet budget capped by the amount, and each
            // bullet accounts for cost/len of it. Example: cost 20 with a budget of 8 gives 8
            // bullets of 2, and the label counts down from left+18 to left.
            int len1 = Mathf.Min(stuffLen, cost1);
            int step1 = len1 <= 0 ? 0 : Mathf.Max(1, cost1 / len1);
            int cost2 = m_LastArti.levelUpData.num1;
            m_BagFrag_1 -= cost2;
            int left2 = m_BagFrag_1;
            int len2 = Mathf.Min(stuffLen, cost2);
            int step2 = len2 <= 0 ? 0 : Mathf.Max(1, cost2 / len2);

            // The ball's idle position tween is paused so it does not fight the shake.
            TweenPosition ballTween = m_Ball[m_LvupData.lastBall].GetComponent<TweenPosition>();
            if (ballTween)
                ballTween.enabled = false;
            yield return null;

            int len = Mathf.Max(len1, len2);
            float interval = m_StuffRunTime * 0.3f;
            // With only one material the gap between bullets doubles, so the level takes about as
            // long as with two.
            if (len1 == 0 || len2 == 0)
                interval *= 2;
            for (int i = 0; i < len; i++)
            {
                if (i > 0)
                    yield return new WaitForSeconds(interval);
                if (i < len1)
                {
                    // Only the final bullet of the level sets isPopback: a first-material bullet
                    // counts as final only when no second-material bullet follows at this index.
                    m_LvupData.isPopback = i == len - 1 && i >= len2;
                    bullet = m_BallPusher.Push(m_LvupData, m_BtnCost1.transform.position, m_BallLight[m_LvupData.lastBall].transform, 0, m_StuffRunTime, 0,
                        ComponentToolkit.Instantiate(m_BallPusher.transform, "1", stuff1), ShakeBall, false);
                    bullet.endScale = m_StuffScale;
                    if (i == len1 - 1)
                        m_BtnCost1.label = Formatter.FormatFractionNum(cost1, left1, null, null, "[f3586e]");
                    else
                        m_BtnCost1.label = Formatter.FormatFractionNum(cost1, left1 + cost1 - step1 * (i + 1), null, null, "[f3586e]");
                    if (m_StuffSound != 0)
                        AudioSystem.GetInstance().play(m_StuffSound);
                }
                if (i < len2)
                {
                    yield return new WaitForSeconds(interval);
                    m_LvupData.isPopback = i == len - 1;
                    bullet = m_BallPusher.Push(m_LvupData, m_BtnCost2.transform.position, m_BallLight[m_LvupData.lastBall].transform, 0, m_StuffRunTime, 0,
                        ComponentToolkit.Instantiate(m_BallPusher.transform, "2", stuff2), ShakeBall, false);
                    bullet.endScale = m_StuffScale;
                    if (i == len2 - 1)
                        m_BtnCost2.label = Formatter.FormatFractionNum(cost2, left2, null, null, "[f3586e]");
                    else
                        m_BtnCost2.label = Formatter.FormatFractionNum(cost2, left2 + cost2 - step2 * (i + 1), null, null, "[f3586e]");
                }
            }

            m_LastArti = m_NextArti;
            m_LvupData.prewBall = m_LvupData.lastBall;
            if (ballTween)
                ballTween.enabled = true;
            // The bullet budget shrinks by one per level, so a long hold speeds up. It floors at 3
            // for two materials and 4 for one with the default minimum of 3, for example 8, 7, 6,
            // 5, 4, 3.
            int kinds = cost1 <= 0 || cost2 <= 0 ? 1 : 2;
            if (stuffLen > m_MinStuffLen + 2 - kinds)
                stuffLen--;
            // A released hold stops the run only after the current level has finished animating.
            if (dirtyExecUpgrade)
                break;
        }

        Destroy(stuff1);
        Destroy(stuff2);
        float attInterval = m_StuffRunTime * 0.3f;
        // Sends one tail per static attribute to its team slot (falling back to the first slot),
        // carrying the team total plus this run's predicted gain.
        for (int i = 0; i < m_NextArti.artiAttr.staticAttrLen; i++)
        {
            if (i > 0)
                yield return new WaitForSeconds(attInterval);
            HeroAttValue att = m_NextArti.artiAttr.getStaticAtt(i);
            att.value = (MyFloat)(ArtifactManager.GetInstance().GetStaticAttribute(att.heroAttType, false) + (float)att.value - (float)m_Artifact.artiAttr.getStaticAtt(i).value);
            m_BallPusher.Push(att, m_BallLight[m_LvupData.lastBall].transform.position, FindTeamAttr((int)att.heroAttType, 0), 0, m_BallRunTime, 0,
                ComponentToolkit.Instantiate(m_BallPusher.transform, "tail", GetLightTail(m_LastArti)), TouchTeamAtt, false);
        }
        // The request is sent only after every bullet has landed.
        while (!m_BallPusher.isEmpty)
            yield return null;

        CSArtifactUpgrade req = PacketDistributed.CreatePacket(MessageID.CSArtifactUpgrade) as CSArtifactUpgrade;
        ArtifactInfo info = new ArtifactInfo();
        info.artifactId = m_Artifact.artiId;
        info.grade = m_Artifact.grade;
        info.level = m_Artifact.level;
        req.info = info;
        req.targetLevel = m_NextArti.level;
        req.targetGrade = m_NextArti.grade;
        MainToolkit.GetInstance().Request(req, MessageID.SCArtifactUpgrade, new MainToolkit.RecieveNetMsgBrodcast(OnLevelUpRet));

        // Waits for both the reply and the gain text tween.
        while (m_AddQuality.isPlaying || !lvupResponded)
            yield return null;
        m_AddQuality.gameObject.SetActive(false);
        // When the shown artifact already has the target level and grade, only the force counts up
        // and the upgrade button is revealed if an upgrade is now possible. Otherwise every cache
        // and panel is rebuilt from real data, which drops the local predictions.
        if (m_Artifact.level == m_NextArti.level && m_Artifact.grade == m_NextArti.grade)
        {
            UpdateForce(false);
            if (m_Artifact.CanUpgrade(false, false))
            {
                if (m_BtnUpgrade.m_Tween)
                {
                    m_BtnUpgrade.m_Tween.PlayForward();
                    while (m_BtnUpgrade.m_Tween.isPlaying)
                        yield return null;
                }
                else
                {
                    GameObject upgradeBtn = ComponentToolkit.FindChildByName(m_BtnUpgrade.gameObject, "upgrade");
                    if (upgradeBtn)
                        upgradeBtn.SetActive(true);
                }
            }
        }
        else
        {
            m_PlayerCoin = (int)PlayerManager.GetInstance().coin;
            m_BagCoin = BagData.GetInstance().CountItem(m_Artifact.levelUpData.num0_id);
            m_BagFrag_1 = BagData.GetInstance().CountItem(m_Artifact.levelUpData.num1_id);
            UpdateTeamAttribute();
            UpdateBall(true);
            UpdateArtifact();
            UpdateUpgradeCost();
            UpdateSkillInfo();
            dirtyHolder = false;
            dirtyBall = false;
        }
        isPlayLVUP = false;
        m_ArtiList.selectable = true;
    }

    /// <summary>
    /// Marks the reply as received and recomputes the gain against m_Artifact as it is when the
    /// reply arrives.
    /// </summary>
    void OnLevelUpRet(int ret, object msg)
    {
        lvupResponded = true;
        m_LvupData.lastIncrement = (float)m_LvupData.nextArtifact.artiAttr.forceValue - (float)m_Artifact.artiAttr.forceValue;
    }

    /// <summary>
    /// Per-level animation values: the ball index and light before and after the level, the
    /// previous level's ball, whether the next level can upgrade, whether this is the last bullet,
    /// the predicted gain and the predicted artifact.
    /// </summary>
    struct LvupData
    {
        public int lastBall;
        public int lastBallLv;
        public int nextBall;
        public int prewBall;
        public int nextBall_1;
        public bool isTouchBall;
        public bool isPopback;
        public float lastIncrement;
        public Artifact nextArtifact;
    }
}
