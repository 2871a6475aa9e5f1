/*
 * Tracks one fight's combo and rating state: a hit counter graded against a threshold table, a
 * queue of rating popups, and a capped meter (lastTwo) that gates the slash. init loads three
 * integer tables from ConstDefinition rows and must run before addCombo, getComboGoldAward or
 * addHeroEvaluate, which index them. A rating either joins evalItems, which the panel drains with
 * popComboItem after an INTERRUPT notify, or fills the meter and sends SLASH_UPDATED.
 * ResetSlashLimit sets the meter's cap and starting value for a fight, and clear resets the
 * counters but keeps the cap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.Common;
using ElviTix.TableUtility;
using ElviTix.Settings;
using ElviTix.Sociaty;

public class ComboData : IData {

    public const int INTERRUPT = 100;
    public const int SLASH_UPDATED = 101;
    public const int EVALUATE = 102;

    public const int COMBO_UPDATED = 105;
    //! notify 的事件号, Combo 面板按它们刷新
    public enum NotifyEnum {
        /// <summary>
        /// Accelerated matches the 0 that addCombo sends after every hit.
        /// </summary>
        Accelerated = 0,
        ShowEvaluate = INTERRUPT,
        ClearValue = SLASH_UPDATED,
        IsBall = EVALUATE,
    }

    // the slash button shown (BeheadSystem: the ball full and a slash possible), which the combo panel reads as isBall
    public bool m_slash_btn_show { get { return Evaluate; } set { Evaluate = value; } }
    public float mLastKillerTime;           //! 上次击杀的战斗秒数
    // the kills in a row, which addHeroEvaluate reads as comboCount for the kill-streak rating
    public int mKillerNum { get { return comboCount; } set { comboCount = value; } }
    public bool bFakeAim;
    public OnDataChanged DataChanged { get { return onDataChanged; } set { onDataChanged = value; } }

    /// <summary>
    /// Ascending hit thresholds: grade i is reached once comboValue is at least combos[i].
    /// </summary>
    int[] combos;
    /// <summary>
    /// Gold per grade, indexed by comboGradeMax.
    /// </summary>
    int[] awardForAttack;
    /// <summary>
    /// Score per rating, indexed by the EvaluateType number, so it needs an entry for every type
    /// used, up to LianSha5 at 17.
    /// </summary>
    int[] awardForEvaluate;

    private bool evaluate = false;

    private int comboValue;
    private int comboGrade;
    private int comboAwardTotal = 0;

    private int comboGradeMax = 0;

    public int comboCount = 0;

    /// <summary>
    /// The last absolute meter value ArenaAddCombo received; the next call counts only the
    /// difference from it.
    /// </summary>
    private int curSlValue;

    /// <summary>
    /// The numbers index awardForEvaluate and pick the bit a type sets in a dummy's evalMask.
    /// </summary>
    public enum EvaluateType {
        /// <summary>
        /// ShaDi and ShiFangJiNeng are the two types that fill the meter instead of queuing a
        /// popup.
        /// </summary>
        ShaDi = 0,

        ShiFangJiNeng = 1,
        JiuSiFuShang,
        GeShanDaNiu,
        ZhiCan,

        TouTianHuanRi = 5,
        MiaoSha,
        ZhanSha,
        BuDongRuShan,
        DaDuan,
        AnSha,
        JiZhongHuoLi,
        XueLiuBuZhi,

        DiJinQianHua,

        /// <summary>
        /// addHeroEvaluate swaps LianSha for one of the three after it, chosen by comboCount.
        /// </summary>
        LianSha = 14,
        LianSha3,
        LianSha4,
        LianSha5,
        Max = 18
    }

    public class EvaluateItem {
        public EvaluateType evaluateType;
        public int score;
        public int count { get { return score; } }
        public EvaluateType type { get { return evaluateType; } }
    }

    /// <summary>
    /// The meter's cap, int.MaxValue until ResetSlashLimit sets it; CanSlash needs the meter to
    /// equal it.
    /// </summary>
    private MyInt slTop = 0x7fffffff;
    /// <summary>
    /// The other side's cap, the divisor that turns its meter values into arenaData.enemySlashRate.
    /// </summary>
    private int slMax = 0x7fffffff;
    /// <summary>
    /// The meter itself; addHeroEvaluate and addEvaluateScore clamp it to slTop.
    /// </summary>
    private MyInt lastTwo = 0;

    public float slashGrade = float.MinValue;

    List<EvaluateItem> evalItems = new List<EvaluateItem>();

    public ComboData() { }

    public int ComboAwardTotal { get { return comboAwardTotal; } }

    /// <summary>
    /// The auto-played heroes cast skills only once auto fight is open; the other side always may.
    /// </summary>
    public bool CanSkill(bool heroSide) {
        return !heroSide || PlayerManager.GetInstance().HasAnyFunc((uint)Function.FUNC_AUTO_MIDGROUP);
    }

    public override void init() {
        ConstDefinition def = TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 23) as ConstDefinition;
        awardForAttack = GHelper.toIntArray(def.Value);

        def = TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 21) as ConstDefinition;
        combos =  GHelper.toIntArray(def.Value);

        def = TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 45) as ConstDefinition;
        awardForEvaluate = GHelper.toIntArray(def.Value);
    }

    /// <summary>
    /// Resets the counters and queue but not slTop, slMax or the tables; evaluate is set directly,
    /// so no EVALUATE notify goes out.
    /// </summary>
    public void clear() {
        curSlValue = 0;
        evaluate = false;
        comboAwardTotal = 0;
        comboGradeMax = 0;
        comboValue = 0;
        comboCount = 0;
        lastTwo = 0;
        slashGrade = float.MinValue;
        this.comboGrade = 0;
        evalItems.Clear();
    }

    public int ComboValue {
        get {
            return this.comboValue;
        }
        set {
            this.comboValue = value;
        }
    }

    public int ComboGrade {
        get {
            return this.comboGrade;
        }
    }

    public int ComboGradeMax {
        get {
            return comboGradeMax;
        }
    }


    /// <summary>
    /// Stops at the first threshold above comboValue: with combos {0,10,30}, 12 stops at i 2 for
    /// grade 1, and 35 runs off the end for grade 2.
    /// </summary>
    private void updateComboLv() {
        int i = 0;
        for (; i < combos.Length; i++) {
            if (comboValue < combos[i]) {
                break;
            }
        }
        this.comboGrade = i - 1;
        if (comboGradeMax < comboGrade)
            comboGradeMax = comboGrade;
    }

    public void addCombo(int bonus) {
        comboValue++;
        comboAwardTotal += bonus;
        updateComboLv();
        notify(0);
    }

    /// <summary>
    /// Progress inside the current grade band: with combos {0,10,30} and 12 hits, (12-10)/(30-10)
    /// gives 0.1; the top grade reports 1.
    /// </summary>
    public float getComboGradeProcess() {
        if (comboGrade >= combos.Length - 1) {
            return 1.0f;
        }
        return 1.0f * (comboValue - combos[comboGrade]) / (combos[this.comboGrade + 1] - combos[comboGrade]);
    }

    public int getComboGoldAward() {
        // Uses the best grade of the fight, not the current one.
        return awardForAttack[comboGradeMax];
    }

    public int getComboAwardTotal() {
        return this.comboAwardTotal;
    }

    public float SlashGrade {
        get {
            // Meter fill as a fraction: 150 of a 300 cap gives 0.5; before ResetSlashLimit the
            // int.MaxValue cap keeps it near 0.
            return 1.0f * (int)lastTwo / (int)slTop;
        }
    }
    public float ballValue { get { return SlashGrade; } }

    public void addHeroEvaluate(EvaluateType evalType, ActorDummy dummy = null) {
        if (null == PetManager.GetInstance().hero) {
            return;
        }
        if (null != dummy) {
            // Each type counts once per dummy; the bit is set before the LianSha remap, so a
            // LianSha dropped for a streak under 2 still marks the dummy.
            if ((dummy.evalMask & (1 << (int)evalType)) != 0) {
                return;
            }
            dummy.evalMask |= (1 << (int)evalType);
        }

        if (EvaluateType.LianSha == evalType) {
            // A streak of 2 keeps LianSha, 3 and 4 get their own types, and 5 or more share
            // LianSha5.
            switch (comboCount) {
                case 0:
                case 1:
                    return;
                case 2:
                    break;
                case 3:
                    evalType = EvaluateType.LianSha3;
                    break;
                case 4:
                    evalType = EvaluateType.LianSha4;
                    break;
                default:
                    evalType = EvaluateType.LianSha5;
                    break;
            }
        }

        // Example: meter 280, cap 300, a ShaDi worth 40 gives 320, clamped to 300.
        if (EvaluateType.ShiFangJiNeng != evalType && EvaluateType.ShaDi != evalType) {
            EvaluateItem ei = new EvaluateItem();
            ei.evaluateType = evalType;
            ei.score = awardForEvaluate[(int)evalType];
            evalItems.Add(ei);

            notify(INTERRUPT);

        } else {
            lastTwo = (int)lastTwo + awardForEvaluate[(int)evalType];
            if ((int)lastTwo > (int)slTop) {
                lastTwo = slTop;
            }

            notify(SLASH_UPDATED);
        }
    }

    public void addEvaluateScore(int score) {
        lastTwo = (int)lastTwo + score;
        if ((int)lastTwo > (int)slTop) {
            lastTwo = slTop;
        }
        notify(SLASH_UPDATED);
    }

    public int getEvaluateScore(EvaluateType evalType) {
        return awardForEvaluate[(int)evalType];
    }

    /// <summary>
    /// Overwrites every dummy's evaluate flag: false where HpLessThan(0.8f) holds, true elsewhere.
    /// </summary>
    public void CheckDummyHp() {
        List<ActorDummy> dummys = MonsterManager.GetInstance().dummies;
        for (int i = 0; i < dummys.Count; i++) {
            if (dummys[i].HpLessThan(0.8f)) {
                dummys[i].evaluate = false;
            } else {
                dummys[i].evaluate = true;
            }
        }
    }

    /// <summary>
    /// Oldest pending rating first, or null when none wait.
    /// </summary>
    public EvaluateItem popComboItem() {
        if (evalItems.Count < 1) {
            return null;
        }
        EvaluateItem ei = evalItems[0];
        evalItems.RemoveAt(0);
        return ei;
    }

    public int comboItemCount() {
        return evalItems.Count;
    }

    public bool Evaluate {
        get {
            return evaluate;
        }
        set {
            evaluate = value;
            // Sent on every set, even when the value is unchanged.
            notify(EVALUATE);
        }
    }
    public bool isBall { get { return Evaluate; } }

    public bool CanSlash(bool heroMoving) {
        // Needs the function flag 16384 from PlayerManager; then the hero must be moving with the
        // meter exactly at its cap, which the clamps make reachable.
        if (!PlayerManager.GetInstance().HasAnyFunc(16384u)) {
            return false;
        }
        return heroMoving && lastTwo == slTop;
    }

    /// <summary>
    /// true empties the own meter and the arena baseline curSlValue; false only zeroes the enemy
    /// rate.
    /// </summary>
    public void ResetSlashValue(bool initialize) {
        if (initialize) {
            curSlValue = (int)(lastTwo = 0);
            notify(SLASH_UPDATED);
        } else {
            DataManager.Instance.arenaData.enemySlashRate = 0.0f;
        }
    }

    public void ResetSlashLimit() {
        // In battle type 131073 index 1 of slashInfo is read and the comPet side's cap and rate
        // are set too; other types read index 0 for the hero and leave slMax. Without a hero the
        // cap comes from a ConstDefinition row's rate and the meter starts empty.
        if (GGameLogic.battleType == 131073) {
            if (null != PetManager.GetInstance().hero) {
                slTop = PetManager.GetInstance().hero.actorData.slashInfo.limits[1];
                curSlValue = (int)(lastTwo = PetManager.GetInstance().hero.actorData.slashInfo.values[1]);
            } else {
                ConstDefinition def = TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 57) as ConstDefinition;
                slTop = def.rate;
                curSlValue = (int)(lastTwo = 0);
            }

            if (null != PetManager.GetInstance().comPet) {
                slMax = PetManager.GetInstance().comPet.actorData.slashInfo.limits[1];
                DataManager.Instance.arenaData.enemySlashRate = 1.0f * PetManager.GetInstance().comPet.actorData.slashInfo.values[1] / slMax;
            } else {
                ConstDefinition def1 = TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 57) as ConstDefinition;
                slMax = def1.rate;
            }
        } else {
            if (null != PetManager.GetInstance().hero) {
                slTop = PetManager.GetInstance().hero.actorData.slashInfo.limits[0];
                curSlValue = (int)(lastTwo = PetManager.GetInstance().hero.actorData.slashInfo.values[0]);
            } else {
                ConstDefinition def = TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 56) as ConstDefinition;
                slTop = def.rate;
                curSlValue = (int)(lastTwo = 0);
            }
        }
    }

    /// <summary>
    /// v is an absolute meter value, so the gain is v less curSlValue: with curSlValue 100 and v
    /// 160, 60 is queued as a score or added to the meter, then 160 becomes the baseline. Any other
    /// dt only sets enemySlashRate to v over slMax: 150 of 300 gives 0.5.
    /// </summary>
    public void ArenaAddCombo(int dt, EvaluateType et, int v) {
        if (dt == ArenaProcessManager.Instance.Mode) {
            if (EvaluateType.ShiFangJiNeng != et && EvaluateType.ShaDi != et) {
                EvaluateItem ei = new EvaluateItem();
                ei.evaluateType = et;
                ei.score = (v - curSlValue);
                evalItems.Add(ei);
                notify(INTERRUPT);
            } else {
                lastTwo = (int)lastTwo + (v - curSlValue);
                notify(SLASH_UPDATED);
            }
            curSlValue = v;
        } else {
            DataManager.Instance.arenaData.enemySlashRate = 1.0f * v / slMax;
        }
    }
}
