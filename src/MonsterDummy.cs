/*
 * Drives a battle monster built on ActorDummy. Each LateUpdate it checks whether its ultimate or
 * transform skill has just become usable and, if so, starts the battle scene's music and sound
 * coroutines before updating the current model's state. Hits and deaths go through drop logic: in
 * the Slash battle state, a monster whose carrer is 3 shows special drops from dropItems instead
 * of taking damage. On death it can drop a random run of those items, equipment, queued money and
 * the last batch's special items. OnDie then takes the monster out of MonsterManager's list,
 * records it in BattleSceneManager and adds kill evaluations to the shared combo data before
 * calling the base handler.
 */
using System.Collections.Generic;
using UnityEngine;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class MonsterDummy : ActorDummy
{
    /// <summary>
    /// Items this monster can drop. BeHit and OnDie index into it with the current battle's
    /// itemIndex, and BeHit skips its slash-drop branch when it is null.
    /// </summary>
    private IList<ItemInfo> m_items;
    /// <summary>
    /// Table row for this monster. The info, tableData, mConfig and _iMonsterID properties all read
    /// this same reference, and its carrer and drop_item fields steer the hit and drop branches
    /// below.
    /// </summary>
    protected Monster m_info;
    /// <summary>
    /// Only the write-only isSpecialDrop property sets this. When it is true, OnDie adds one
    /// equipment drop.
    /// </summary>
    protected bool m_isSpecialDrop;

    public IList<ItemInfo> dropItems
    {
        get
        {
            return m_items;
        }
        set
        {
            m_items = value;
        }
    }

    public Monster info
    {
        get
        {
            return m_info;
        }
        set
        {
            m_info = value;
        }
    }
    public Monster tableData { get { return m_info; } set { m_info = value; } }
    public Monster mConfig { get { return m_info; } }
    public Monster _iMonsterID { get { return m_info; } }
    public bool m_KeyCharacter;                             //! the copy's main monster

    public bool isSpecialDrop
    {
        set
        {
            m_isSpecialDrop = value;
        }
    }

    /// <summary>
    /// Pets skip the skill-ready check. The two checks are joined with a non-short-circuit | so
    /// CheckTransformSkill runs even when CheckEndingSkill returns true, which keeps both enable
    /// flags current every frame; with || a ready ultimate would hold back the transform check for
    /// that frame.
    /// </summary>
    protected override void LateUpdate()
    {
        if (!adata.IsType(ActorType.Pet))
        {
            if (CheckEndingSkill() | CheckTransformSkill())
            {
                // Both the BGM and the sound manager get the same BeheadSystem wait value.
                StartCoroutine(BattleSceneManager.GetInstance().bgmManager.OnMonsterSkillReady(BeheadSystem.GetInstance().m_ai_follow_wait));
                StartCoroutine(BattleSceneManager.GetInstance().soundManager.OnMonsterSkillReady(BeheadSystem.GetInstance().m_ai_follow_wait));
            }
        }
        // Runs for every monster, pet or not, after the skill checks.
        states[currentModel].UpdateState();
    }

    /// <summary>
    /// Under the same carrer and Slash condition that BeHit uses, the monster only plays the Hit
    /// animation and returns 0 instead of creating the base hit effect.
    /// </summary>
    protected override int OnCreateHitEffect(SkillHurt attack, HurtAmount damage)
    {
        if (m_info.carrer == 3 && BattleSceneManager.GetInstance().m_battleState == BattleState.Slash)
        {
            PlayAnimation("Hit", true);
            return 0;
        }
        else
        {
            return base.OnCreateHitEffect(attack, damage);
        }
    }

    protected override bool BeHit(ActorDummy attacker, int critical, float effect, int number, DamageInfoManager.NumberLevel level)
    {
        // In this branch the method returns false before base.BeHit, so the monster takes no
        // damage, and the effect2 notice and the soul drop below are skipped as well.
        if (m_items != null && m_info.carrer == 3 && BattleSceneManager.GetInstance().m_battleState == BattleState.Slash)
        {
            // drop_item must be positive and itemIndex must still be inside m_items; once
            // itemIndex reaches Count, hits show nothing. This method reads itemIndex but never
            // advances it.
            if (m_info.drop_item > 0 && DataManager.Manager.currentBattleData.itemIndex < m_items.Count)
            {
                ItemInfo info = m_items[DataManager.Manager.currentBattleData.itemIndex];
                int effectId = DropManager.Instance.showSpecialDropItem(info.itemId, info.num, posWorld, true);
                // A non-zero result is an effect id, which is played on this monster.
                if (effectId != 0)
                {
                    CreateEffect(effectId);
                }
            }

            return false;
        }

        // effect2 is set by ParseExtraEffectAI. It hears about each ordinary hit before the soul
        // drop and the base damage.
        if (null != effect2)
        {
            effect2.BeHit();
        }
        
        DropManager.Instance.TryDropSoul(this);
        return base.BeHit(attacker, critical, effect, number, level);
    }

    /// <summary>
    /// Returns false with no drops or bookkeeping when CanReborn is true or when effect2 refuses
    /// the death. Otherwise it runs the drops, removes the monster from the live list, scores the
    /// kill and returns the base result.
    /// </summary>
    public override bool OnDie()
    {
        if (CanReborn())
        {
            return false;
        }

        if (null != effect2)
        {
            if (!effect2.OnDie())
            {
                return false;
            }
        }

        // Clearing the boss slot when the boss itself dies makes the AnSha check below fail,
        // because that check needs a non-null boss.
        if (this == MonsterManager.GetInstance().mu_boss)
        {
            MonsterManager.GetInstance().mu_boss = null;
        }

        // Equipment and money drops happen only for non-pets outside the Behead scene state. Each
        // such death takes one queued money amount, so the queue length limits how many deaths
        // drop money.
        if (!adata.IsType(ActorType.Pet) && GGameLogic.m_changeMapState != GGameLogic.SceneState.Behead)
        {
            if (BattleSceneManager.GetInstance().isPlayDropEquip)
            {
                DropManager.Instance.showDropItem(-1, 1, posWorld, DropManager.DropType.Equip);
            }

            if (BattleSceneManager.GetInstance().mDropMoney.Count > 0)
            {
                int money = BattleSceneManager.GetInstance().mDropMoney.Dequeue();
                DropManager.Instance.showDropItem(0, money, posWorld, DropManager.DropType.Money);
            }
        }

        // endIndex is a random value in [Count/2, Count*5/8), e.g. 16 items gives 8..9. itemIndex
        // is never advanced here; each pass drops the next item, from itemIndex up to endIndex.
        if (m_info.carrer == 3 && m_info.drop_item > 0 && DataManager.Manager.currentBattleData.itemIndex < 5)
        {
            int endIndex = UnityEngine.Random.Range(m_items.Count/2, m_items.Count*5/8);
            // The run starts at itemIndex, and nothing drops when itemIndex is already at or above
            // endIndex. For example, itemIndex 3 with endIndex 8 drops items 3 to 7.
            for (int i = DataManager.Manager.currentBattleData.itemIndex; i < endIndex; i++)
            {
                ItemInfo info = m_items[i];
                int effectId = DropManager.Instance.showSpecialDropItem(info.itemId, info.num, posWorld, false);
                if (effectId != 0)
                {
                    CreateEffect(effectId);
                }
            }
        }

        if (m_isSpecialDrop)
        {
            DropManager.Instance.showDropItem(-1, 1, posWorld, DropManager.DropType.Equip);
        }

        // Special battle items drop only for the last monster of the last batch: mCurrentBatch + 1
        // must reach mBatch, and this monster must be the only entry left in mu_monsterTestList.
        // With mBatch 3, batch index 2 qualifies. The list check runs before this monster is
        // removed below.
        if (BattleSceneManager.GetInstance().mCurrentBatch + 1 >= BattleSceneManager.GetInstance().mBatch
            && MonsterManager.GetInstance().mu_monsterTestList.Count == 1)
        {
            for (int i = 0; i < DataManager.Manager.currentBattleData.specialItems.Count; i++)
            {
                ItemInfo info = DataManager.Manager.currentBattleData.specialItems[i];
                int effectId = DropManager.Instance.showSpecialDropItem(info.itemId, info.num, posWorld);
                if (effectId != 0)
                {
                    CreateEffect(effectId);
                }
            }
        }

        // The removal has to come after the special-item check above, which counts this monster as
        // still in the list.
        MonsterManager.GetInstance().mu_monsterTestList.Remove(this);
        BattleSceneManager.GetInstance().mDiedMonster.Add(this);
        BattleSceneManager.GetInstance().OnMonsterDie(this);
        TaskDataProvider.Instance.NotifyKillEnemy(1, 69633);

        // added for TaskEvent
        if (BeheadSystem.GetInstance().m_slash_kill_num > 0)
        {
            TaskDataProvider.Instance.NotifyCutDownEnemy(1, true, 69633);
        }

        // heng sha
        if (!enableEnding && !adata.IsType(ActorType.Pet) && null != MonsterManager.GetInstance().mu_boss && this != MonsterManager.GetInstance().mu_boss && !MonsterManager.GetInstance().mu_boss.mb_alive && BeheadSystem.GetInstance().m_slash_kill_num == 0)
        {
            DataManager.Manager.mCombo.addHeroEvaluate(ComboData.EvaluateType.AnSha, null);
        }

        // Outside a slash, every non-pet kill scores ShaDi and updates the kill-streak timing.
        if (!adata.IsType(ActorType.Pet) && BeheadSystem.GetInstance().m_slash_kill_num == 0)
        {
            // zhujiji
            DataManager.Manager.mCombo.addHeroEvaluate(ComboData.EvaluateType.ShaDi, null);

            // lianxu sha
            if (BattleSceneManager.GetInstance().mBattleStat.GetBattleSecond() - DataManager.Manager.mCombo.mLastKillerTime < 10.0f)
            {
                // This kill came under 10 seconds after the previous one, for example 20.5 s after
                // one at 12.0 s. The streak grows and LianSha is scored only while the ultimate is
                // not enabled.
                if (!enableEnding)
                {
                    DataManager.Manager.mCombo.mKillerNum++;
                    DataManager.Manager.mCombo.addHeroEvaluate(ComboData.EvaluateType.LianSha, null);
                }
            }
            else
            {
                // A gap of 10 seconds or more restarts the streak at this kill.
                DataManager.Manager.mCombo.mKillerNum = 1;
            }
            // Stored in both cases, so the next kill measures its gap from this one.
            DataManager.Manager.mCombo.mLastKillerTime = BattleSceneManager.GetInstance().mBattleStat.GetBattleSecond();
        }

        // miaosha
        if (!enableEnding && !adata.IsType(ActorType.Pet) && BeheadSystem.GetInstance().hasCutHead && isHero)
        {
            // MiaoSha needs a cut head in BeheadSystem, a disabled ultimate, a non-pet and isHero
            // set.
            DataManager.Manager.mCombo.addHeroEvaluate(ComboData.EvaluateType.MiaoSha, null);
        }

        if (BeheadSystem.GetInstance().m_slash_kill_num > 0)
        {
            // Starts after all scoring and before the base death handling.
            BeheadSystem.GetInstance().StartSlashShow();
        }

        return base.OnDie();
    }

    public override void OnIdel()
    {
        // The BGM manager judges this monster each time it idles, before the base idle handling
        // runs.
        BattleSceneManager.GetInstance().bgmManager.OnJudgment(this);
        base.OnIdel();
    }

    public override bool CheckAttackDistance()
    {
        // No attack is possible once the hero list is empty.
        if (HeroManager.GetInstance().mHero.Count == 0)
        {
            // 都打死了, 不能除0
            return false;
        }

        if(BattleSceneManager.GetInstance().IsBattleFinished() || BattleSceneManager.GetInstance().IsBeforeBattle())
        {
            return false;
        }

		// A non-zero slot position from BattlePerform means the monster must first move there, so
		// it cannot attack this frame. Vector3.zero counts as already in place, so the attack
		// distance is met.
		Transform trans = BattleSceneManager.GetInstance().GetFightRoundTrans();
		Vector3 position = BattlePerform.FindActorPosition(trans, this);
		if (!Vector3.zero.Equals (position))
		{
		    StartMove(position,null);
			return false;
		}
		return true;
    }

    /// <summary>
    /// Returns true only on the frame the ultimate first becomes usable. While enableEnding stays
    /// set it returns false, and the flag clears once the ultimate is unusable again, so the next
    /// time it becomes ready it reports true once more.
    /// </summary>
    protected override bool CheckEndingSkill()
    {
        //确认大招已经可以放出，但是是第一次发现
        if (!enableEnding)
        {
            if (CanUseSkill(SkillManager.ultimate))
            {
                EnableEndingSkill(true);
                return true;
            }
        }
        else
        {
            //一旦大招被放出，就不能再次进入
            if (!CanUseSkill(SkillManager.ultimate))
            {
                EnableEndingSkill(false);
            }
        }
        return false;
    }

    public override void EnableEndingSkill(bool b)
    {
        if (b)
        {
            enableEnding = true;
        }
        else
        {
            enableEnding = false;
        }
    }

    /// <summary>
    /// Uses the same first-detection pattern for transforming, and only for transformable actors.
    /// It reports true when model 0 is active, the change skill is usable and GetFriendsTransfer is
    /// false for this monster. The flag clears once model 1 is active, the skill is unusable or
    /// GetFriendsTransfer turns true.
    /// </summary>
    protected override bool CheckTransformSkill()
    {
        if (adata.ActorTransforable())
        {
            //确认变身已经可以放出，但是是第一次发现
            if (!enableTransform)
            {
                if (currentModel == 0 && CanUseSkill(SkillManager.change))
                {
                    if (!BattleSceneManager.GetInstance().GetFriendsTransfer(this))
                    {
                        EnableTransformSkill(true);
                        return true;
                    }
                }
            }
            else
            {
                //一旦变身被放出，就不能再次进入
                if (currentModel == 1 || !CanUseSkill(SkillManager.change) || BattleSceneManager.GetInstance().GetFriendsTransfer(this))
                {
                    EnableTransformSkill(false);
                }
            }
        }

        return false;
    }

    public override void EnableTransformSkill(bool b)
    {
        if (b)
        {
            enableTransform = true;
        }
        else
        {
            enableTransform = false;
        }
    }

    /// <summary>
    /// An empty array leaves effect2 as it was. Otherwise a new AIExtraEffect is added, and effect2
    /// is set back to null if Init fails.
    /// </summary>
    public void ParseExtraEffectAI(Newtonsoft.Json.Linq.JArray ja)
    {
        if (ja.Count > 0)
        {
            effect2 = gameObject.AddComponent<AIExtraEffect>();
            if (!effect2.Init(this, ja))
            {
                effect2 = null;
            }
        }
    }

    /// <summary>
    /// The table's colour channels are 0 to 255 integers divided by 255, so 255, 128, 0 gives (1,
    /// 0.502, 0). A first value of -1 skips the tint.
    /// </summary>
    public void SetModelSpecialColor(Monster monster)
    {
        //  皮肤变色
        if (monster.m_skin[0] != -1)
        {
            Color color = new Color(monster.m_skin[0]/255.0f, monster.m_skin[1]/255.0f, monster.m_skin[2]/255.0f);
            SetMainColor(0,color);
        }

        if (adata.ActorTransforable() && monster.m_abnormality[0] != -1)
        {
            // Model 1 is switched on only while its colour is set and is inactive afterwards.
            models[1].SetActive(true);
            Color color = new Color(monster.m_abnormality[0]/255.0f, monster.m_abnormality[1]/255.0f, monster.m_abnormality[2]/255.0f);
            SetMainColor(1, color);
            models[1].SetActive(false);
        }
    }

    public void SetModelSpecialEffect(Monster monster)
    {
        // 头部特效
        if (monster.m_head_ef != null)
        {
            // m_head_ef is a comma-separated list of ids. Zero ids are skipped, and int.Parse
            // throws on any piece that is not an integer, such as an empty piece left by a
            // trailing comma.
            string[] attachEffectsGroup1 = monster.m_head_ef.Split(',');
            foreach (string strId in attachEffectsGroup1)
            {
                int attachEffectId = int.Parse(strId);
                if (attachEffectId != 0)
                {
                    Effect effect = EffectManager.Instance.play(attachEffectId, models[0], models[0], OnEffectCallBack);
                    AddEffect(effect);
                }
            }
        }

        // 变身特效
        if (adata.ActorTransforable() && monster.m_change_ef != null)
        {
            // The transform effect list attaches to models[1] in the same way.
            string[] attachEffectsGroup1 = monster.m_change_ef.Split(',');
            foreach (string strId in attachEffectsGroup1)
            {
                int attachEffectId = int.Parse(strId);
                if (attachEffectId != 0)
                {
                    Effect effect = EffectManager.Instance.play(attachEffectId, models[1], models[1], OnEffectCallBack);
                    AddEffect(effect);
                }
            }
        }
    }

    // Get enemy list
    public override List<ActorDummy> GetEnemyList()
    {
        // Enemies are the hero list even after the battle has finished, unlike GetFriendList.
        return HeroManager.GetInstance().mHero;
    }

    // Get my firend list
    public override List<ActorDummy> GetFriendList()
    {
        // Once the battle has finished, a fresh empty list is returned instead of the live monster
        // list.
        if (BattleSceneManager.GetInstance().IsBattleFinished())
        {
            return new List<ActorDummy>();
        }
        return MonsterManager.GetInstance().mu_monsterTestList;
    }

    public override bool IsMonster()
    {
        return true;
    }
}
