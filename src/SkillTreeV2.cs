/*
 * Drives a twelve-slot hero skill tree panel: LoadHeroSkill binds an ActorData and rebuilds every
 * slot through UpdateSkillStatus, which also draws an arrow from each skill's parent slot to it.
 * Clicking a slot opens a description window, while clicking its upgrade tip asks UpgradeManager
 * to raise the skill and, on a zero reply, NotifyUpgrade refreshes that slot, its dependents, the
 * point label and all tips. A reset goes through a confirmation, UpgradeManager.ResetSkillTree and
 * then the DisplayReset coroutine, which pushes each slot's former level as an effect and adds it
 * to the displayed points as it lands. The skillMsgs cache, lineSprites and the
 * upgradingSkillIndex and isResetting flags are shared by these paths to keep actions from
 * overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SkillTreeV2 : AutoBindMono
{
    public ButtonAgent[] m_Skill;
    public UISprite m_SkillLine;
    public Vector2 m_SkillPointer;
    public UILabel m_SkillPoint;
    /// <summary>
    /// Displayed point count, copied from actorData.mSoulScore on load and after upgrades; during a
    /// reset animation OnHitSkillPoint raises it step by step.
    /// </summary>
    private int skillPoints;
    public ButtonAgent m_ResetSkillPoint;
    public PushEffect m_EFPusher;
    public TweenCtrl cittaTween;
    private ActorData actorData;
    /// <summary>
    /// One arrow per dependent slot, indexed by the child slot and created lazily from m_SkillLine
    /// in LinkNode, so each slot has at most one incoming arrow.
    /// </summary>
    private UISprite[] lineSprites;
    /// <summary>
    /// Per-slot skill data for 12 slots, read by the click handlers and by the parent lookup in
    /// UpdateSkillStatus.
    /// </summary>
    private SkillMsg[] skillMsgs;
    /// <summary>
    /// Slot whose upgrade request is waiting for SkillUpgradeRet, or -1; a second tip click is
    /// ignored until the reply arrives.
    /// </summary>
    private int upgradingSkillIndex = -1;
    public bool isShowTip { get { return upgradingSkillIndex >= 0; } }   // an upgrade from a tip is pending
    private Effect upgradeEffect;
    /// <summary>
    /// Set once a reset request is sent and cleared when its animation or reload finishes or the
    /// request fails; slot clicks and new resets are ignored meanwhile.
    /// </summary>
    private bool isResetting;
    /// <summary>
    /// Chooses which tweens play during the reset animation and stamps each chosen one with the
    /// level its slot had before the reset.
    /// </summary>
    private class ResetFilter : IFilter<TweenCtrl.Tweener>
    {
        private OrderedDictionary<int, int> resetValues;

        public ResetFilter(OrderedDictionary<int, int> values)
        {
            resetValues = values;
        }

        /// <summary>
        /// Only names starting with "reset_" can pass, and the rest is read as a slot index. E.g.
        /// "reset_4" with resetValues[4] = 3 plays with m_StrValue "3", "reset_4" without an entry
        /// for slot 4 is skipped, and a non-numeric suffix such as "reset_all" plays unchanged.
        /// </summary>
        public bool FilterTarget(TweenCtrl.Tweener tweener)
        {
            if (tweener.name.StartsWith("reset_"))
            {
                int index;
                if (int.TryParse(tweener.name.Substring(6), out index))
                {
                    if (resetValues.ContainsKey(index))
                    {
                        tweener.m_StrValue = resetValues[index].ToString();
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// True while a reset runs or while the pusher still holds spawned effect children; reset
    /// clicks are ignored then.
    /// </summary>
    public bool IsBusy => isResetting || (m_EFPusher && m_EFPusher.transform.childCount > 0);

    /// <summary>
    /// Reports whether any slot other than skillIndex has LevelNow of at least 1 and HeroSkillType
    /// 4; drives the lock on an unlearned, parentless type-4 skill.
    /// </summary>
    private bool HasAnyAutoSkill(int skillIndex)
    {
        if (skillMsgs == null)
            return false;

        for (int I = 0; I < skillMsgs.Length; I++)
        {
            if (I == skillIndex)
                continue;
            if (skillMsgs[I].LevelNow < 1)
                continue;
            if (skillMsgs[I].HeroSkill == null)
                continue;
            if (skillMsgs[I].HeroSkill.HeroSkillType == 4)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Shows each slot's "sTipSkillUp" marker only when UpgradeManager reports that slot as
    /// upgradable.
    /// </summary>
    public void UpdateTip()
    {
        for (int i = 0; i < m_Skill.Length; i++)
        {
            GameObject goTip = ComponentToolkit.FindChildByName(m_Skill[i].gameObject, "sTipSkillUp");
            if (goTip)
                goTip.SetActive(UpgradeManager.CanUpgradeSkill(actorData, i));
        }
    }
    /// <summary>
    /// Rebuilds the upgraded slot from its new talent level, then walks all 12 slots to redraw
    /// arrows to its children, which switch to the normal sprite once this skill reaches MaxLevel.
    /// </summary>
    public void NotifyUpgrade(int skillIndex, bool playEffect)
    {
        SkillMsg skillMsg = new SkillMsg(actorData, skillIndex, actorData.GetTalentLv(skillIndex));
        skillMsgs[skillIndex] = skillMsg;
        UpdateSkillStatus(skillIndex);
        for (int i = 0; i < 12; i++)
        {
            if (i == skillIndex)
                continue;

            SkillMsg msg = skillMsgs[i];
            // A link is stored as parent HeroId * 100 + parent slot, e.g. 203 means slot 3 of group
            // 2, so children are found by comparing against that value.
            if (msg.DependSkillKey == skillMsg.HeroId * 100 + skillMsg.SkillSlot)
                LinkNode(skillIndex, i, skillMsg.LevelNow == skillMsg.MaxLevel);

            // When both skills have the IsMutexSkill flag set, the whole child is rebuilt instead, which also
            // redraws its arrow.
            if (skillMsg.IsMutexSkill && msg.IsMutexSkill)
                UpdateSkillStatus(i);

            else if (msg.DependSkillKey == skillMsg.HeroId * 100 + skillMsg.SkillSlot)
                LinkNode(skillIndex, i, skillMsg.LevelNow == skillMsg.MaxLevel);
        }
        EnableReset(true);

        // Plays the upgrade sound and keeps the effect handle so OnDisable can stop it.
        if (playEffect)
        {
            AudioSystem.Instance.play(256, null, AudioSystem.SwitchType.Fade, null);
            upgradeEffect = EffectManager.Instance.play(1020, null, m_Skill[skillIndex].gameObject, null, null, 0);
        }
        // Re-read from actorData rather than adjusted locally.
        skillPoints = actorData.mSoulScore;
        if (m_SkillPoint)
            m_SkillPoint.text = skillPoints.ToString();

        HeroToolkit.CheckHeroSkillup(actorData);
        UpdateTip();
    }

    /// <summary>
    /// Rebuilds one slot's button from actorData; a skill with skillID of 0 is hidden and its arrow is
    /// removed.
    /// </summary>
    public void UpdateSkillStatus(int skillIndex)
    {
        if (actorData == null)
            return;
        if (skillMsgs == null)
            skillMsgs = new SkillMsg[12];
        // The level is clamped to at least 0, so a negative talent level shows as unlearned.
        SkillMsg msg = new SkillMsg(actorData, skillIndex, Mathf.Max(0, actorData.GetTalentLv(skillIndex)));
        m_Skill[skillIndex].gameObject.SetActive(msg.skillID > 0);
        if (msg.skillID == 0)
        {
            DisableLine(skillIndex);
            return;
        }

        skillMsgs[skillIndex] = msg;
        m_Skill[skillIndex].Title = Formatter.FormatFractionNum(msg.MaxLevel, msg.LevelNow, null, "[00f000]", null);
        m_Skill[skillIndex].Icon = msg.icon;
        GameObject goMask = ComponentToolkit.FindChildByName(m_Skill[skillIndex].gameObject, "sMask");
        // The dark mask covers skills whose Level is below 1.
        if (goMask)
            goMask.SetActive(msg.Level < 1);
        goMask = ComponentToolkit.FindChildByName(m_Skill[skillIndex].gameObject, "sLock");
        if (goMask)
        {
            // The lock shows only for an unlearned type-4 skill with no parent, and only when
            // another type-4 skill is already learned.
            bool bShow = msg.Level == 0 && msg.DependSkillKey == 0 && msg.HeroSkill != null && msg.HeroSkill.HeroSkillType == 4;
            if (bShow)
                bShow = HasAnyAutoSkill(skillIndex);
            goMask.SetActive(bShow);
        }

        goMask = null;
        UISprite spType = ComponentToolkit.FindChildByNameWithType<UISprite>(m_Skill[skillIndex].gameObject, "sSkillType");
        if (spType && msg.HeroSkill != null)
            spType.spriteName = "Spr_Skill_" + msg.HeroSkill.HeroSkillType;

        if (skillMsgs[skillIndex].DependSkillKey > 0)//链接的上级技能
        {
            // The parent slot is the key's remainder by 100, e.g. key 203 gives slot 3; this
            // relies on skillMsgs already holding an entry for that slot, which LoadHeroSkill
            // prefills before the first rebuild.
            SkillMsg mSubMsg = skillMsgs[skillMsgs[skillIndex].DependSkillKey % 100];

            LinkNode(mSubMsg.SkillSlot, skillIndex, mSubMsg.LevelNow == mSubMsg.MaxLevel);
        }
        else
            DisableLine(skillIndex);
    }

    /// <summary>
    /// Slots form a grid of three columns: row = index / 3, column = index % 3. Each end of the
    /// arrow is shifted by m_SkillPointer along an axis only when the rows or columns differ. E.g.
    /// from 1 (row 0, column 1) to 5 (row 1, column 2) both axes shift, while 3 to 4 in the same
    /// row shifts only x.
    /// </summary>
    private void LinkNode(int fromIndex, int toIndex, bool unlocked)
    {
        // Slots past the end of the button array never get arrows.
        if (fromIndex >= m_Skill.Length || toIndex >= m_Skill.Length)
            return;

        if (lineSprites == null)
            lineSprites = new UISprite[m_Skill.Length];

        int mNode1Y = fromIndex / 3;
        int mNode1X = fromIndex % 3;

        int mNode2Y = toIndex / 3;
        int mNode2X = toIndex % 3;

        Vector3 mStart = m_Skill[fromIndex].transform.localPosition;
        Vector3 mEnd = m_Skill[toIndex].transform.localPosition;
        if (mNode1Y < mNode2Y)
        {
            mEnd.y += m_SkillPointer.y;
            mStart.y -= m_SkillPointer.y;
        }
        else if (mNode1Y > mNode2Y)
        {
            mEnd.y -= m_SkillPointer.y;
            mStart.y += m_SkillPointer.y;
        }

        if (mNode1X < mNode2X)
        {
            mEnd.x += m_SkillPointer.x;
            mStart.x -= m_SkillPointer.x;
        }
        else if (mNode1X > mNode2X)
        {
            mEnd.x -= m_SkillPointer.x;
            mStart.x += m_SkillPointer.x;
        }

        // Reuses the arrow cached for the target slot and copies the m_SkillLine template only the
        // first time.
        UISprite sprite = lineSprites[toIndex];
        if (!lineSprites[toIndex])
        {
            GameObject go = ComponentToolkit.Copy(m_SkillLine.gameObject);
            sprite = go.GetComponent<UISprite>();
            lineSprites[toIndex] = sprite;
        }

        sprite.spriteName = unlocked ? "Spr_Arrow_Normal" : "Spr_Arrow_Lock";
        // Three depth steps under the source icon, so the arrow draws behind the buttons.
        sprite.depth = m_Skill[fromIndex].m_Icon.depth - 3;
        sprite.gameObject.SetActive(true);
        Formatter.UseSpriteAsLine(sprite, false, 28, mEnd, mStart);

    }

    /// <summary>
    /// Hides a slot's incoming arrow and does nothing when none has been created yet.
    /// </summary>
    private void DisableLine(int skillIndex)
    {
        if (lineSprites != null && lineSprites[skillIndex])
            lineSprites[skillIndex].gameObject.SetActive(false);

    }

    /// <summary>
    /// True when no actor is bound or none of the 12 talents is above level 0; hides the reset
    /// button and skips the reset prompt.
    /// </summary>
    private bool IsSkillTreeEmpty
    {
        get
        {
            if (actorData == null)
                return true;

            for (int talentId = 0; talentId < 12; talentId++)
            {
                if (actorData.GetTalentLv(talentId) > 0)
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Binds a hero and rebuilds the whole panel; a null actor is stored but leaves the UI
    /// untouched.
    /// </summary>
    public void LoadHeroSkill(ActorData actor)
    {
        actorData = actor;

        if (actor == null)
            return;

        if (m_SkillLine)
            m_SkillLine.gameObject.SetActive(false);

        skillPoints = actor.mSoulScore;
        if (m_SkillPoint)
            m_SkillPoint.text = skillPoints.ToString();

        if (skillMsgs == null)
            skillMsgs = new SkillMsg[12];

        // Prefills every slot with a level-1 SkillMsg forced to Level 0, so parent lookups in
        // UpdateSkillStatus find an entry for slots not yet rebuilt.
        for (int idx = 0; idx < m_Skill.Length; idx++)
        {
            skillMsgs[idx] = new SkillMsg(actorData, idx, 1);
            skillMsgs[idx].Level = 0;
        }

        for (int i = 0; i < m_Skill.Length; i++)
        {
            UpdateSkillStatus(i);
            m_Skill[i].onClick = Skill_Click;
            GameObject goTip = ComponentToolkit.FindChildByName(m_Skill[i].gameObject, "sTipSkillUp");
            if (goTip)
            {
                goTip.SetActive(UpgradeManager.CanUpgradeSkill(actorData, i));
                ButtonAgent buttonAgent = goTip.GetComponent<ButtonAgent>();
                if (buttonAgent)
                    buttonAgent.onClick = SkillTip_Click;

            }
            GameObject goCitta = ComponentToolkit.FindChildByName(m_Skill[i].gameObject, "m_Citta");
            if (goCitta)
            {
                // The "m_Citta" marker shows only when the skill's citta_required is -1.
                goCitta.SetActive(skillMsgs[i].SkillInfo.mSkillData.citta_required == -1);
            }
        }
        // The reset button is shown only when at least one talent is learned.
        bool bReset = IsSkillTreeEmpty;
        if (m_ResetSkillPoint)
        {
            m_ResetSkillPoint.onClick = ResetPoint_Click;
            m_ResetSkillPoint.gameObject.SetActive(!bReset);
        }
        // Any reload, including the fallback in ResetReturn, ends a running reset.
        isResetting = false;
	}


    /// <summary>
    /// Finds the clicked slot, then fills the description window: a level-1 preview when unlearned,
    /// current plus next level while below max, and only the current level otherwise.
    /// </summary>
    private void Skill_Click(GameObject go)
    {
        if (m_Skill == null || isResetting)
            return;

        int skillIndex = -1;
        for (int i = 0; i < m_Skill.Length; i++)
        {
            if (m_Skill[i].gameObject == go)
            {
                skillIndex = i;
                break;
            }
        }
        
        SkillMsg msg = skillMsgs[skillIndex];
        if (msg.LevelNow <= 0)
        {
            SkillMsg nextMsg = new SkillMsg(actorData, skillIndex, 1);
            WindowActor.wndMgr.SendMessage("SkillDescriptWindow", SkillMsg.SerializeJson(new SkillMsg[] { nextMsg }), false);
        }
        else if (msg.LevelNow > 0 && msg.Level < msg.MaxLevel)
        {
            SkillMsg nextMsg = new SkillMsg(actorData, skillIndex, msg.LevelNow + 1);
            WindowActor.wndMgr.SendMessage("SkillDescriptWindow", SkillMsg.SerializeJson(new SkillMsg[] { msg, nextMsg }), false);
        }
        else
        {
            WindowActor.wndMgr.SendMessage("SkillDescriptWindow", SkillMsg.SerializeJson(new SkillMsg[] { msg}), false);
        }

        WindowActor.wndMgr.JumpToWindow("SkillDescriptWindow", WindowActor.JumpType.forward, null,null);

    }
    /// <summary>
    /// The tip is a child of the slot button, so the slot is found with IsChildOf.
    /// upgradingSkillIndex is set before the request, so further clicks are ignored until
    /// SkillUpgradeRet clears it.
    /// </summary>
    private void SkillTip_Click(GameObject go)
    {
        if (upgradingSkillIndex >= 0 || actorData == null)
            return;
        int itemIdx = -1;
        for (int i = 0; i < m_Skill.Length; i++)
        {
            if (go.transform.IsChildOf(m_Skill[i].transform))
            {
                itemIdx = i;
                break;
            }
        }
        upgradingSkillIndex = itemIdx;
        if (itemIdx >= 0)
        {
            UpgradeManager.UpdateSkill(actorData, itemIdx, 1, SkillUpgradeRet);
        }
    }
	
	private void SkillUpgradeRet(int valueId, object valueObj)
	{
		// Only a valueId of 0 triggers the refresh; the pending index is cleared either way so the
		// next tip click works.
		if (valueId == 0 && upgradingSkillIndex >= 0)
			NotifyUpgrade(upgradingSkillIndex, true);
		upgradingSkillIndex = -1;
	}

    /// <summary>
    /// Ignored while busy or when nothing is learned; otherwise asks for confirmation with message
    /// 37.
    /// </summary>
    private void ResetPoint_Click(GameObject go)
    {
        if (actorData == null || IsBusy)
            return;
        if (!IsSkillTreeEmpty)
        {
            MsgCenter.ShowMessage(37, ResetSkillConfirm, new string[0]);    
        }
    }

    /// <summary>
    /// Option 1 confirms; when CanReset fails, PropShopWindow.BuyCoin opens instead of a reset.
    /// Returns true in every case.
    /// </summary>
    private bool ResetSkillConfirm(int option)
    {
        if (option == 1)
        {
            if (UpgradeManager.CanReset(actorData))
            {
                UpgradeManager.ResetSkillTree(actorData, ResetReturn);
                isResetting = true;
            }
            else
            {
                PropShopWindow.BuyCoin(MainToolkit.ConstInteger(28));
            }
        }
        return true;
    }

    private void EnableReset(bool bEnable)
    {
        if (m_ResetSkillPoint)
            m_ResetSkillPoint.gameObject.SetActive(bEnable);
    }

    /// <summary>
    /// On a zero reply, hides the reset button and either plays DisplayReset when a pusher exists
    /// or reloads at once; any other reply only clears the flag.
    /// </summary>
    private void ResetReturn(int valueId, object valueObj)
    {
        if (valueId == 0)
        {
            EnableReset(false);
            if (m_EFPusher)
            {
                StartCoroutine("DisplayReset");
            }
            else
            {
                LoadHeroSkill(actorData);
                isResetting = false;
            }
            HeroToolkit.CheckHeroSkillup(actorData);
            UpdateTip();
        }
        else
            isResetting = false;
    }

    /// <summary>
    /// Stores the old Level of each previously learned slot in resetVal, swaps in the new talent
    /// data and rebuilds all slots. After one frame it plays the filtered tweens and waits for
    /// them; only when PlayWithFilter returns 0 (or there is no TweenCtrl) does it push one effect
    /// per stored slot from that slot's position, carrying the old level to OnHitSkillPoint, and
    /// wait until the pusher is empty.
    /// </summary>
    private IEnumerator DisplayReset()
    {
        OrderedDictionary<int, int> resetVal = new OrderedDictionary<int, int>();
        for (int tIdx = 0; tIdx < skillMsgs.Length; tIdx++)
        {
            SkillMsg msg = new SkillMsg(actorData, tIdx, actorData.GetTalentLv(tIdx));
            SkillMsg preMsg = skillMsgs[tIdx];
            if (preMsg.Level > 0)
            {
                skillMsgs[tIdx] = msg;
                resetVal[tIdx] = preMsg.Level;
            }
        }

        for (int skillIdx = 0; skillIdx < skillMsgs.Length; skillIdx++)
        {
            UpdateSkillStatus(skillIdx);
        }
        yield return null;
        TweenCtrl tweens = m_EFPusher.GetComponent<TweenCtrl>();
        int nPlayingState = 0;
        if (tweens)
        {
            nPlayingState = tweens.PlayWithFilter(new ResetFilter(resetVal), new TweenCtrl.PlayMode[1]);
            while (tweens.IsPlaying)
            {
                yield return null;
            }
        }
        if (nPlayingState == 0)
        {
            for (int loop = 0; loop < resetVal.Count; loop++)
            {
                m_EFPusher.Push(resetVal.ValueAt(loop), m_Skill[resetVal.KeyAt(loop)].transform.position, 
                    m_EFPusher.transform, 0,0.4f,0,OnHitSkillPoint, false);
            }
            while (!m_EFPusher.isEmpty)
            {
                yield return null;
            }
        }
        isResetting = false;
    }

    /// <summary>
    /// Adds the value carried by a landed effect, a slot's former level, to the displayed points;
    /// the float argument is ignored.
    /// </summary>
    private void OnHitSkillPoint(object valueObj, float unUsed)
    {
        skillPoints += (int)valueObj;
        if (m_SkillPoint)
            m_SkillPoint.text = skillPoints.ToString();
    }

    /// <summary>
    /// Adds a tween's m_StrValue, as stamped by ResetFilter, to the displayed points; values that
    /// are not integers are ignored.
    /// </summary>
    private void HitSkillPoint(TweenCtrl.Tweener tween)
    {
        int val;
        if (int.TryParse(tween.m_StrValue, out val))
        {
            skillPoints += val;
            if (m_SkillPoint)
            {
                m_SkillPoint.text = skillPoints.ToString();
            }
        }
    }

    /// <summary>
    /// Clears the reset flag and stops a running upgrade effect when the panel is disabled.
    /// </summary>
    private void OnDisable()
    {
        isResetting = false;
        if (upgradeEffect != null)
        {
            upgradeEffect.stop();
            upgradeEffect = null;
        }
    }

}
