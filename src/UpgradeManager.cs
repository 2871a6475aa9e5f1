/*
 * Static helpers for hero skill points. They check whether the player can pay to reset a skill
 * tree, total the talent levels spent, and decide whether a skill may gain levels. They also send
 * upgrade or reset requests to the server, routing the reply to the caller's callback. The
 * eligibility checks run in a fixed order, and an earlier passing rule returns true before later
 * ones are considered.
 */
using ElviTix;
using ElviTix.Event;
using com.elvitix.mo.message;
using ElviTix.TableUtility;


public class UpgradeManager
{
    public UpgradeManager()
    {
    }

    public static bool CanReset(ActorData actor)
    {
        if (actor == null)
        {
            return false;
        }
        // When the player's hs is below the constant cost, the shortfall is published as lackNum
        // for the UI; a cost of 100 and hs of 60 give 40.
        var numCost = MainToolkit.ConstInteger((int)PublicConstKey.UnlockSkillCDCost);
        if (numCost > (int)PlayerManager.GetInstance().hs)
        {
            UIParamsPool.inst.Declare("lackNum", numCost - (int)PlayerManager.GetInstance().hs);
            return false;
        }
        return true;
    }

    public static int UsedSkillPoint(ActorData actor)
    {
        if (actor == null)
        {
            return 0;
        }
        int SkillPoints = 0;
        //普通技能
        for (int i = 0; i < (int)HeroSkill_Type.htMax; ++i)
        {
            // Sums the levels of every skill type below htMax, so each level counts as one spent
            // point.
            SkillPoints += actor.GetTalentLv(i);

        }
        return SkillPoints;
    }

    public static bool CanUpgradeSkill(ActorData actor, int skill_Type)
    {
        if (actor == null)
        {
            return false;
        }

        SkillMsg skillmsg = new SkillMsg(actor, skill_Type, actor.GetTalentLv(skill_Type));

        if (skillmsg.Static == null)
        {
            return false;
        }
        //skillPoints不够
        if (actor.SkillPoints < 1 || skillmsg.LevelNow + 1 > skillmsg.MaxLevel)
        {
            // Needs at least one free point and room below the skill's maximum level.
            return false;
        }
        //已点出过技能了，可以升主动
        if (skillmsg.LevelNow > 0)
        {
            // A skill already learned skips the total-points, dependency and auto-skill rules
            // below.
            return true;
        }
        //不满足总技能点
        if (UsedSkillPoint(actor) < skillmsg.Static.SkillPoints)
        {
            return false;
        }
        SkillMsg dependSkillMsg = skillmsg.DependSkill;

        // With a dependency, the answer depends only on whether that skill is at its maximum
        // level, so the auto-skill rule below applies only to skills without one.
        if (skillmsg.DependSkillType > 0)
        {
            int isSkillPoint = dependSkillMsg.LevelNow;//所依赖技能等级
            return isSkillPoint == dependSkillMsg.MaxLevel;
        }
        //如果为自动技能
        if (skillmsg.Static.HeroSkillType == (int)HeroSkill_Type.htSkillAuto)
        {
            //看有无点主动技能
            if (HasAutoSkill(actor, skillmsg.SkillType))
            {
                // Only one auto skill may be learned: any other skill type with level 1 or more
                // and the auto type blocks this one.
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Same rules for adding skill_num levels at once, with the actor looked up among unlocked
    /// heroes by the skill's HeroId.
    /// </summary>
    public static bool CanUpgradeSkill(SkillMsg skillmsg, int skill_num)
    {
        if (skillmsg.Static == null || skill_num <= 0)
        {
            return false;
        }

        ActorData actor = HeroManager.GetInstance().GetUnlockedActor(skillmsg.HeroId);
        if (actor == null)
        {
            return false;
        }

        //skillPoints不够
        if (actor.SkillPoints < skill_num || skillmsg.LevelNow + skill_num > skillmsg.MaxLevel)
        {
            return false;
        }
        //已点出过技能了，可以升主动
        if (skillmsg.LevelNow > 0)
        {
            return true;
        }
        //不满足总技能点
        if (UsedSkillPoint(actor) < skillmsg.Static.SkillPoints)
        {
            return false;
        }
        SkillMsg dependSkillMsg = skillmsg.DependSkill;

        if (skillmsg.DependSkillType > 0)
        {
            int isSkillPoint = dependSkillMsg.LevelNow;//所依赖技能等级
            return isSkillPoint == dependSkillMsg.MaxLevel;
        }
        //如果为自动技能
        if (skillmsg.Static.HeroSkillType == (int)HeroSkill_Type.htSkillAuto)
        {
            //看有无点主动技能
            if (HasAutoSkill(actor, skillmsg.SkillType))
            {
                return false;
            }
        }

        return true;
    }

    public static void ResetSkillTree(ActorData actor, MainToolkit.RecieveNetMsgBrodcast recieve)
    {
        if (actor == null)
        {
            return;
        }

        var m = PacketDistributed.CreatePacket(MessageID.CSUpgradeHeroSkill) as CSUpgradeHeroSkill;
        m.ActorID = actor.TableID;
        // Mode 1 asks for a reset, sending the current free points as Level.
        m.Mode = 1;
        m.Level = actor.SkillPoints;
        MainToolkit.inst.Request(m, MessageID.SCUpgradeHeroSkill, recieve);
    }

    /// <summary>
    /// 英雄技能相关操作
    /// </summary>
    /// <param name="actor"></param>
    /// <param name="skillType"></param>
    /// <param name="skillLv"></param>
    public static void UpdateSkill(ActorData actor, int skillType, int skillLv, MainToolkit.RecieveNetMsgBrodcast recieve)
    {
        if (actor == null)
        {
            return;
        }
        var m = PacketDistributed.CreatePacket(MessageID.CSUpgradeHeroSkill) as CSUpgradeHeroSkill;
        m.ActorID = actor.TableID;
        m.Mode = 0;
        // Skill ids are the actor's table id times 100 plus the skill type; actor 12 and type 3
        // give 1203.
        m.SkillID = actor.TableID * 100 + skillType;
        m.SkillLevel = skillLv;
        m.Level = actor.SkillPoints;
        MainToolkit.inst.Request(m, MessageID.SCUpgradeHeroSkill, recieve);
    }

    /// <summary>
    /// 英雄是否拥有自动技能
    /// </summary>
    /// <param name="actor"></param>
    /// <param name="skillType"></param>
    /// <returns></returns>
    public static bool HasAutoSkill(ActorData actor, int skillType)
    {
        if (actor == null)
        {
            return false;
        }

        for (int i = 0; i < (int)HeroSkill_Type.htMax; ++i)
        {
            // The skill being checked is skipped so that it does not block itself.
            if (i == skillType)
            {
                continue;
            }

            int skilllevel = actor.GetTalentLv(i);
            if (skilllevel < 1)
            {
                continue;
            }

            var HeroSkills = TableManager.GetInstance().GetData<HeroSkills>(actor.TableID * 100 + i);

            if (HeroSkills.HeroSkillType == (int)HeroSkill_Type.htSkillAuto)
            {
                return true;
            }
        }
        return false;
    }
}
