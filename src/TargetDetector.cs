/*
 * Picks battle targets from two actor lists. FindMainTarget maps a numeric selectType code to a
 * selection rule and returns the chosen actors in a new list. FindExtraTarget adds more enemies
 * around an already chosen main target, based on a skill's shape and range. Both are built on
 * shared static scans: nearest, highest SumAttackValue, lowest or highest HP, lowest HP fraction,
 * and lowest or highest MP. Each scan skips null, dead and inactive actors, filters pets by rule
 * or by argument, and returns null when nothing qualifies. The class has no fields; apart from its
 * arguments, it reads only the BeheadSystem singleton and Unity's random generator.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TargetDetector{

    /// <summary>
    /// The returned list is always newly created and never null, though it may be empty. The inline
    /// comments on codes 9–12 treat actorListLeft as the source's own side and actorListRight as
    /// the opposing side. The targetType argument is used only by codes 1, 6, 22, 23, 34, 35, 36
    /// and 44. The job-priority codes 2 to 5 always pass TargetType.NonePet instead.
    /// </summary>
    public static List<ActorDummy> FindMainTarget(ActorDummy source, List<ActorDummy> actorListLeft, List<ActorDummy> actorListRight, int selectType, TargetType targetType = TargetType.All)
    {
        List<ActorDummy> targets = new List<ActorDummy>();

        switch (selectType)
        {
            // Nearest opposing actor of any job. FindNearestActor's default cmpId is true, so
            // source itself is excluded even if it is in this list.
            case 1:
                ActorDummy nearestActor = FindNearestActor(source, actorListRight, JobType.None, targetType);
                if (null != nearestActor) { targets.Add(nearestActor); } 
                break;
            // Job-priority chain by distance: Tank, then NearWarrior, then Assistant, then
            // FarWarrior, pets excluded. A later job is scanned only when the earlier scan
            // returned null. Example: the right list has no living tank but has near warriors at
            // distances 3 and 5. The Tank scan returns null, the NearWarrior scan returns the one
            // at 3, and the chain stops there.
            case 2:
                ActorDummy st1 = FindNearestActor(source, actorListRight, JobType.Tank, TargetType.NonePet);
                if (null != st1) { targets.Add(st1); }
                else
                {
                    st1 = FindNearestActor(source, actorListRight, JobType.NearWarrior, TargetType.NonePet);
                    if (null != st1) { targets.Add(st1); }
                    else
                    {
                        st1 = FindNearestActor(source, actorListRight, JobType.Assistant, TargetType.NonePet);
                        if (null != st1) { targets.Add(st1); }
                        else
                        {
                            st1 = FindNearestActor(source, actorListRight, JobType.FarWarrior, TargetType.NonePet);
                            if (null != st1) { targets.Add(st1); }
                        }
                    }
                }
                break;
            // Priority NearWarrior, FarWarrior, Assistant, Tank, ranked by highest SumAttackValue
            // rather than distance. Source is never consulted here, so its position does not
            // affect the pick.
            case 3:
                ActorDummy nearFirst = FindMostAggressiveActor(actorListRight, JobType.NearWarrior, TargetType.NonePet);
                if (null != nearFirst) {  targets.Add(nearFirst); }
                else
                {
                    nearFirst = FindMostAggressiveActor(actorListRight, JobType.FarWarrior, TargetType.NonePet);
                    if (null != nearFirst) { targets.Add(nearFirst); }
                    else
                    {
                        nearFirst = FindMostAggressiveActor(actorListRight, JobType.Assistant, TargetType.NonePet);
                        if (null != nearFirst) { targets.Add(nearFirst); }
                        else
                        {
                            nearFirst = FindMostAggressiveActor(actorListRight, JobType.Tank, TargetType.NonePet);
                            if (null != nearFirst) { targets.Add(nearFirst); }
                        }
                    }
                }
                break;
            // Same aggression ranking as code 3, but the job order starts with Assistant, then
            // FarWarrior, NearWarrior and Tank.
            case 4:
                ActorDummy assistantFirst = FindMostAggressiveActor(actorListRight, JobType.Assistant, TargetType.NonePet);
                if (null != assistantFirst) { targets.Add(assistantFirst); }
                else
                {
                    assistantFirst = FindMostAggressiveActor(actorListRight, JobType.FarWarrior, TargetType.NonePet);
                    if (null != assistantFirst) { targets.Add(assistantFirst); }
                    else
                    {
                        assistantFirst = FindMostAggressiveActor(actorListRight, JobType.NearWarrior, TargetType.NonePet);
                        if (null != assistantFirst) { targets.Add(assistantFirst); }
                        else
                        {
                            assistantFirst = FindMostAggressiveActor(actorListRight, JobType.Tank, TargetType.NonePet);
                            if (null != assistantFirst) { targets.Add(assistantFirst); }
                        }
                    }
                }
                break;
            // Same aggression ranking, with the job order FarWarrior, NearWarrior, Assistant,
            // Tank.
            case 5:
                ActorDummy farFirst = FindMostAggressiveActor(actorListRight, JobType.FarWarrior, TargetType.NonePet);
                if (null != farFirst) { targets.Add(farFirst); }
                else
                {
                    farFirst = FindMostAggressiveActor(actorListRight, JobType.NearWarrior, TargetType.NonePet);
                    if (null != farFirst) { targets.Add(farFirst); }
                    else
                    {
                        farFirst = FindMostAggressiveActor(actorListRight, JobType.Assistant, TargetType.NonePet);
                        if (null != farFirst) { targets.Add(farFirst); }
                        else
                        {
                            farFirst = FindMostAggressiveActor(actorListRight, JobType.Tank, TargetType.NonePet);
                            if (null != farFirst) { targets.Add(farFirst); }
                        }
                    }
                }
                break;
            // Same job order as code 2, but scanning actorListLeft with cmpId false, so source
            // itself is a valid candidate. The caller's targetType decides whether pets count.
            case 6:
                ActorDummy tankFirst = FindNearestActor(source, actorListLeft, JobType.Tank, targetType, false);
                if (null != tankFirst) { targets.Add(tankFirst); }
                else
                {
                    tankFirst = FindNearestActor(source, actorListLeft, JobType.NearWarrior, targetType, false);
                    if (null != tankFirst) { targets.Add(tankFirst); }
                    else
                    {
                        tankFirst = FindNearestActor(source, actorListLeft, JobType.Assistant, targetType, false);
                        if (null != tankFirst) { targets.Add(tankFirst); }
                        else
                        {
                            tankFirst = FindNearestActor(source, actorListLeft, JobType.FarWarrior, targetType, false);
                            if (null != tankFirst) { targets.Add(tankFirst); }
                        }
                    }
                }
                break;
            // Only null and activeSelf are checked here. Pets are included, and b_dead is not
            // read, so an actor with an active GameObject is added whatever its dead flag.
            case 7: 
                for (int i = 0, iTo = actorListLeft .Count; i < iTo; i++)
                {
                    if (null == actorListLeft[i] || !actorListLeft[i].gameObject.activeSelf) { continue; }
                    targets .Add(actorListLeft[i]);
                }
                break;
            // Mirror of code 7 on actorListRight, with the same null and activeSelf checks only.
            case 8:
                for (int i = 0, iTo = actorListRight .Count; i < iTo; i++)
                {
                    if (null == actorListRight[i] || !actorListRight[i].gameObject.activeSelf) { continue; }
                    targets .Add(actorListRight[i]);
                }
                break;
            case 9: //自方血量最低的目标
                // FindHpLeastActor always skips pets and dead actors. Its strict less-than
                // comparison means that on equal HP the earlier entry in the list wins.
                ActorDummy minHpLeft = FindHpLeastActor(actorListLeft, JobType.None);
                if (null != minHpLeft) { targets.Add(minHpLeft); }
                break;
            case 10://敌方血量最低的目标
                ActorDummy minHpRight = FindHpLeastActor(actorListRight, JobType.None);
                if (null != minHpRight) { targets.Add(minHpRight); }
                break;
            case 11: //自方血量最高的目标
                // Strict greater-than in FindHpMostActor, so on equal HP the first list entry is
                // kept.
                ActorDummy maxHpLeft = FindHpMostActor(actorListLeft, JobType.None);
                if (null != maxHpLeft) { targets.Add(maxHpLeft); }
                break;
            case 12://敌方血量最高的目标
                ActorDummy maxHpRight = FindHpMostActor(actorListRight, JobType.None);
                if (null != maxHpRight) { targets.Add(maxHpRight); }
                break;
            // Adds source unconditionally. No list is read and no alive or active check is made.
            case 13: targets .Add(source); break;
            // Collects active pets from both sides, right list first and then left. The result
            // order follows that sequence.
            case 14:
                for (int i = 0, iTo = actorListRight .Count; i < iTo; i++) {
                    if (null != actorListRight[i] && actorListRight[i].gameObject.activeSelf && actorListRight[i].actorData.IsType(ActorType.Pet)) {
                        targets .Add(actorListRight[i]); 
                    }
                }
                for (int i = 0, iTo = actorListLeft .Count; i < iTo; i++) {
                    if (null != actorListLeft[i] && actorListLeft[i].gameObject.activeSelf && actorListLeft[i].actorData.IsType(ActorType.Pet)) { 
                        targets .Add(actorListLeft[i]); 
                    }
                }
                break;
            // Collects active non-pets from both sides, right list first. Dead flags are not
            // checked in these list-filter codes.
            case 15:
                for (int i = 0, iTo = actorListRight .Count; i < iTo; i++) {
                    if (null != actorListRight[i] && actorListRight[i].gameObject.activeSelf && !actorListRight[i].actorData.IsType(ActorType.Pet)) {
                        targets .Add(actorListRight[i]); 
                    }
                }
                for (int i = 0, iTo = actorListLeft .Count; i < iTo; i++) {
                    if (null != actorListLeft[i] && actorListLeft[i].gameObject.activeSelf && !actorListLeft[i].actorData.IsType(ActorType.Pet)) { 
                        targets .Add(actorListLeft[i]); 
                    }
                }
                break;
            // Active non-pet NearWarriors on the left list, in list order.
            case 16:
                for (int i = 0, iTo = actorListLeft .Count; i < iTo; i++) {
                    if (null != actorListLeft[i] && actorListLeft[i].gameObject.activeSelf && !actorListLeft[i].actorData.IsType(ActorType.Pet) && actorListLeft[i].actorData.m_nJobType == JobType.NearWarrior) {
                        targets .Add(actorListLeft[i]); 
                    }
                }
                break;
            // Active non-pet FarWarriors on the left list.
            case 17:
                for (int i = 0, iTo = actorListLeft .Count; i < iTo; i++) {
                    if (null != actorListLeft[i] && actorListLeft[i].gameObject.activeSelf && !actorListLeft[i].actorData.IsType(ActorType.Pet) && actorListLeft[i].actorData.m_nJobType == JobType.FarWarrior) {
                        targets .Add(actorListLeft[i]); 
                    }
                }
                break;
            // Active non-pet NearWarriors on the right list.
            case 18:
                for (int i = 0, iTo = actorListRight .Count; i < iTo; i++) {
                    if (null != actorListRight[i] && actorListRight[i].gameObject.activeSelf && !actorListRight[i].actorData.IsType(ActorType.Pet) && actorListRight[i].actorData.m_nJobType == JobType.NearWarrior) {
                        targets .Add(actorListRight[i]); 
                    }
                }
                break;
            // Active non-pet FarWarriors on the right list.
            case 19:
                for (int i = 0, iTo = actorListRight .Count; i < iTo; i++) {
                    if (null != actorListRight[i] && actorListRight[i].gameObject.activeSelf && !actorListRight[i].actorData.IsType(ActorType.Pet) && actorListRight[i].actorData.m_nJobType == JobType.FarWarrior) {
                        targets .Add(actorListRight[i]); 
                    }
                }
                break;
            case 20: //斩杀堆积是最后一个人
                // Both the enabled flag and the pile lookup come from the BeheadSystem singleton.
                // With the pile disabled, or with no pile actor, the result stays empty.
                if (BeheadSystem.GetInstance().bPileEnabled)
                {
                    ActorDummy pileActor = BeheadSystem.GetInstance().GetLastPileActor(source);
                    if (null != pileActor) { targets.Add(pileActor); }
                }
                break;
            case 21: //怪物选中主人
                // Adds source.master whenever it is set, without checking whether it is alive or
                // active.
                if (null != source.master)
                {
                    targets .Add(source.master);
                }
                break;
            // Most aggressive opposing actor of any job, using the caller's targetType.
            case 22: ActorDummy st2 = FindMostAggressiveActor(actorListRight, JobType.None, targetType); if (null != st2) { targets .Add(st2); } break;
            case 23: 
                // Like code 20, but falls back to the nearest opposing actor when the pile has no
                // actor. The fallback runs only while the pile is enabled; when disabled, the
                // result is empty.
                if (BeheadSystem.GetInstance().bPileEnabled)
                {
                    ActorDummy pileActor = BeheadSystem.GetInstance().GetLastPileActor(source);
                    if (null != pileActor) { targets.Add(pileActor); }
                    else
                    {
                        pileActor = FindNearestActor(source, actorListRight, JobType.None, targetType);
                        if (null != pileActor) { targets.Add(pileActor); }
                    }
                }
                break;
            // Active non-pet Assistants on the left list.
            case 24:
                for (int i = 0, iTo = actorListLeft .Count; i < iTo; i++) {
                    if (null != actorListLeft[i] && actorListLeft[i].gameObject.activeSelf && !actorListLeft[i].actorData.IsType(ActorType.Pet) && actorListLeft[i].actorData.m_nJobType == JobType.Assistant) {
                        targets .Add(actorListLeft[i]); 
                    }
                }
                break;
            // Active non-pet Assistants on the right list.
            case 25:
                for (int i = 0, iTo = actorListRight .Count; i < iTo; i++) {
                    if (null != actorListRight[i] && actorListRight[i].gameObject.activeSelf && !actorListRight[i].actorData.IsType(ActorType.Pet) && actorListRight[i].actorData.m_nJobType == JobType.Assistant) {
                        targets .Add(actorListRight[i]); 
                    }
                }
                break;
            // Left non-pets whose job is Assistant or FarWarrior, kept in list order.
            case 26:
                for (int i = 0, iTo = actorListLeft .Count; i < iTo; i++)
                {
                    if (null != actorListLeft[i] && actorListLeft[i].gameObject.activeSelf && !actorListLeft[i].actorData.IsType(ActorType.Pet))
                    {
                        if (actorListLeft[i].actorData.m_nJobType == JobType.Assistant || actorListLeft[i].actorData.m_nJobType == JobType.FarWarrior)
                        {
                            targets .Add(actorListLeft[i]);
                        }
                    }
                }
                break;
            // Right non-pets whose job is Assistant or FarWarrior.
            case 27:
                for (int i = 0, iTo = actorListRight .Count; i < iTo; i++)
                {
                    if (null != actorListRight[i] && actorListRight[i].gameObject.activeSelf && !actorListRight[i].actorData.IsType(ActorType.Pet))
                    {
                        if (actorListRight[i].actorData.m_nJobType == JobType.Assistant || actorListRight[i].actorData.m_nJobType == JobType.FarWarrior)
                        {
                            targets .Add(actorListRight[i]);
                        }
                    }
                }
                break;
            // Left non-pets whose job is Assistant or NearWarrior.
            case 28:
                for (int i = 0, iTo = actorListLeft .Count; i < iTo; i++)
                {
                    if (null != actorListLeft[i] && actorListLeft[i].gameObject.activeSelf && !actorListLeft[i].actorData.IsType(ActorType.Pet))
                    {
                        if (actorListLeft[i].actorData.m_nJobType == JobType.Assistant || actorListLeft[i].actorData.m_nJobType == JobType.NearWarrior)
                        {
                            targets .Add(actorListLeft[i]);
                        }
                    }
                }
                break;
            // Right non-pets whose job is Assistant or NearWarrior.
            case 29:
                for (int i = 0, iTo = actorListRight .Count; i < iTo; i++)
                {
                    if (null != actorListRight[i] && actorListRight[i].gameObject.activeSelf && !actorListRight[i].actorData.IsType(ActorType.Pet))
                    {
                        if (actorListRight[i].actorData.m_nJobType == JobType.Assistant || actorListRight[i].actorData.m_nJobType == JobType.NearWarrior)
                        {
                            targets .Add(actorListRight[i]);
                        }
                    }
                }
                break;
            case 30://宠物主人
                // Uses source.m_hitTarget whenever it is set, with no alive, active or pet check.
                if (source.m_hitTarget != null)
                {
                    targets .Add(source.m_hitTarget);
                }
                break;
            case 31://随机一名
                // The Count check keeps Random.Range from being called on an empty range.
                if (actorListRight .Count != 0)
                {
                    // Unity's integer Random.Range excludes its upper bound, so the index is in
                    // [0, Count). The chosen entry is added without the null, dead or active
                    // checks used by the other codes.
                    int randomIndex = UnityEngine.Random.Range(0, actorListRight .Count);
                    targets .Add(actorListRight[randomIndex]);
                }
                break;
            // Left non-pets whose job is NearWarrior or Tank.
            case 33:
                for (int i = 0, iTo = actorListLeft .Count; i < iTo; i++)
                {
                    if (null != actorListLeft[i] && actorListLeft[i].gameObject.activeSelf && !actorListLeft[i].actorData.IsType(ActorType.Pet))
                    {
                        if (actorListLeft[i].actorData.m_nJobType == JobType.NearWarrior || actorListLeft[i].actorData.m_nJobType == JobType.Tank)
                        {
                            targets .Add(actorListLeft[i]);
                        }
                    }
                }
                break;
            case 34:
                // Same job order and aggression ranking as code 3, but on the left list and with
                // the caller's targetType instead of NonePet.
                ActorDummy st3 = FindMostAggressiveActor(actorListLeft, JobType.NearWarrior, targetType);
                if (null != st3) { targets .Add(st3); }
                else
                {
                    st3 = FindMostAggressiveActor(actorListLeft, JobType.FarWarrior, targetType);
                    if (null != st3) { targets .Add(st3); }
                    else
                    {
                        st3 = FindMostAggressiveActor(actorListLeft, JobType.Assistant, targetType);
                        if (null != st3) { targets .Add(st3); }
                        else
                        {
                            st3 = FindMostAggressiveActor(actorListLeft, JobType.Tank, targetType);
                            if (null != st3) { targets .Add(st3); }
                        }
                    }
                }
                break;
            case 35:
                // Same order as code 4 (Assistant first), on the left list, with the caller's
                // targetType.
                ActorDummy st4 = FindMostAggressiveActor(actorListLeft, JobType.Assistant, targetType);
                if (null != st4) { targets .Add(st4); }
                else
                {
                    st4 = FindMostAggressiveActor(actorListLeft, JobType.FarWarrior, targetType);
                    if (null != st4) { targets .Add(st4); }
                    else
                    {
                        st4 = FindMostAggressiveActor(actorListLeft, JobType.NearWarrior, targetType);
                        if (null != st4) { targets .Add(st4); }
                        else
                        {
                            st4 = FindMostAggressiveActor(actorListLeft, JobType.Tank, targetType);
                            if (null != st4) { targets .Add(st4); }
                        }
                    }
                }
                break;
            case 36:
                // Same order as code 5 (FarWarrior first), on the left list, with the caller's
                // targetType.
                ActorDummy st5 = FindMostAggressiveActor(actorListLeft, JobType.FarWarrior, targetType);
                if (null != st5) { targets .Add(st5); }
                else
                {
                    st5 = FindMostAggressiveActor(actorListLeft, JobType.NearWarrior, targetType);
                    if (null != st5) { targets .Add(st5); }
                    else
                    {
                        st5 = FindMostAggressiveActor(actorListLeft, JobType.Assistant, targetType);
                        if (null != st5) { targets .Add(st5); }
                        else
                        {
                            st5 = FindMostAggressiveActor(actorListLeft, JobType.Tank, targetType);
                            if (null != st5) { targets .Add(st5); }
                        }
                    }
                }
                break;
            case 37:
                // Lowest current HP as a fraction of maximum on the left list. Pets and dead
                // actors are always skipped by FindHpPercentLeastActor.
                ActorDummy minPercentActor = FindHpPercentLeastActor(actorListLeft, JobType.None);
                if (null != minPercentActor) { targets .Add(minPercentActor); }
                break;
            // Active pets on the left list only.
            case 38:
                for (int i = 0, iTo = actorListLeft .Count; i < iTo; i++) {
                    if (null != actorListLeft[i] && actorListLeft[i].gameObject.activeSelf && actorListLeft[i].actorData.IsType(ActorType.Pet)) {
                        targets .Add(actorListLeft[i]); 
                    }
                }
                break;
            // Right non-pets whose job is NearWarrior or Tank.
            case 39:
                for (int i = 0, iTo = actorListRight .Count; i < iTo; i++) {
                    if (null != actorListRight[i] && actorListRight[i].gameObject.activeSelf && !actorListRight[i].actorData.IsType(ActorType.Pet))
                    {
                        if (actorListRight[i].actorData.m_nJobType == JobType.NearWarrior || actorListRight[i].actorData.m_nJobType == JobType.Tank) {
                            targets .Add(actorListRight[i]); 
                        }
                    }
                }
                break;
            case 40: //自方能量最低
                // The MP scans take no job filter, always skip pets, and keep the earlier entry on
                // equal MP.
                ActorDummy st6 = FindMpLeastActor(actorListLeft);
                if (null != st6) { targets .Add(st6); }
                break;
            case 41: //自方能量最高
                ActorDummy st7 = FindMpMostActor(actorListLeft);
                if (null != st7) { targets .Add(st7); }
                break;
            case 42: //敌方能量最低
                ActorDummy st8 = FindMpLeastActor(actorListRight);
                if (null != st8) { targets .Add(st8); }
                break;
            case 43: //敌方能量最高
                ActorDummy st9 = FindMpMostActor(actorListRight);
                if (null != st9) { targets .Add(st9); }
                break;
            case 44:
                // Nearest left-side Tank only, with no fallback to other jobs. cmpId is false, so
                // source can be picked.
                ActorDummy stA = FindNearestActor(source, actorListLeft, JobType.Tank, targetType, false);
                if (null != stA) { targets .Add(stA); }
                break;
            case 45:
                // GetType compares exact runtime types, so only an attacker whose type is exactly
                // PetDummy is rejected. An attacker of a class derived from PetDummy still passes.
                if (source.lastAttacker != null && source.lastAttacker.GetType() != typeof(PetDummy))
                {
                    targets .Add(source.lastAttacker);
                }
                break;
            case 46://敌方目标随机2名
                // The whole right list is copied unfiltered, then random entries are removed until
                // two remain. Example: 5 entries leads to 3 removals. A list of 2 or fewer is
                // returned whole. The survivors keep their original relative order.
                targets .AddRange(actorListRight);
                while (targets .Count > 2)
                {
                    int removeIndex = UnityEngine.Random.Range(0, targets .Count);
                    targets .RemoveAt(removeIndex);
                }
                break;
            case 47://敌方目标随机3名
                // Same trimming as code 46, keeping at most 3 entries.
                targets .AddRange(actorListRight);
                while (targets .Count > 3)
                {
                    int removeIndex = UnityEngine.Random.Range(0, targets .Count);
                    targets .RemoveAt(removeIndex);
                }
                break;
            case 48://敌方目标随机4名
                // Same trimming as code 46, keeping at most 4 entries.
                targets .AddRange(actorListRight);
                while (targets .Count > 4)
                {
                    int removeIndex = UnityEngine.Random.Range(0, targets .Count);
                    targets .RemoveAt(removeIndex);
                }
                break;
            case 49: //自方除自己外所有目标
                for (int i = 0, iTo = actorListLeft .Count; i < iTo; i++)
                {
                    // source is excluded by reference comparison, so other entries are kept even
                    // if they share its data.
                    if (null != actorListLeft[i] && actorListLeft[i].gameObject.activeSelf && actorListLeft[i] != source) { targets .Add(actorListLeft[i]); }
                }
                break;
            case 50://多攻玩偶攻打其他玩偶任意
                // FindAllDummys returns every left entry except source plus every right entry,
                // including pets, dead and inactive ones. One of them is chosen uniformly at
                // random.
                List<ActorDummy> dummyTmp = FindAllDummys(actorListLeft, actorListRight, source);
                if (dummyTmp.Count != 0)
                {
                    int dummyIndex = UnityEngine.Random.Range(0, dummyTmp.Count);
                    targets .Add(dummyTmp[dummyIndex]);
                }
                break;
            case 51://多攻玩偶攻打其他英雄角色任意
                // FindAllHeros keeps non-pets from both sides, excluding source from the left list
                // only, before a uniform random pick.
                List<ActorDummy> heroTmp = FindAllHeros(actorListLeft, actorListRight, source);
                if (heroTmp.Count != 0)
                {
                    int heroIndex = UnityEngine.Random.Range(0, heroTmp.Count);
                    targets .Add(heroTmp[heroIndex]);
                }
                break;
            case 52: //任意玩偶最低血量
                // The pool from FindAllDummys includes pets, but FindHpPercentLeastActor drops
                // pets and dead actors. The pick is therefore the living non-pet other than source
                // with the lowest HP fraction.
                List<ActorDummy> dummyMinTmp = FindAllDummys(actorListLeft, actorListRight, source);
                ActorDummy minDummy = FindHpPercentLeastActor(dummyMinTmp, JobType.None);
                if (null != minDummy) { targets .Add(minDummy); }
                break;
            case 53: //任意英雄角色最低血量
                // Same lowest-HP-fraction pick, over the hero pool from FindAllHeros.
                List<ActorDummy> heroMinTmp = FindAllHeros(actorListLeft, actorListRight, source);
                ActorDummy minHero = FindHpPercentLeastActor(heroMinTmp, JobType.None);
                if (null != minHero) { targets .Add(minHero); }
                break;
            default:
                // Unhandled codes only log an error, with the source and the code, and return the
                // empty list.
                LogManager.GetInstance().LogError(source + " 选择目标错误 - " + selectType, LogManager.ModuleFilter.Battle);
                break;
        }

        return targets ;
    }

    /// <summary>
    /// 查找距离最近的角色
    /// </summary>
    /// <param name="source">源角色</param>
    /// <param name="list">角色列表</param>
    /// <param name="job">职业 如果为None只判断距离</param>
    /// <param name="targetType">宠物|玩偶</param>
    /// <param name="cmpId">是否排除源角色自己</param>
    public static ActorDummy FindNearestActor(ActorDummy source, List<ActorDummy> list, JobType job, TargetType targetType, bool cmpId = true)
    {
        ActorDummy target = null;
        ActorDummy actorTmp = null;
        // Starting at float.MaxValue guarantees that the first qualifying actor replaces it. When
        // the list is empty or nothing passes the filters, target stays null and null is returned.
        float minDis = float.MaxValue;
        float dis = 0f;
        for (int i = 0, iTo = list .Count; (i < iTo); i++)
        {
            actorTmp = list[i];
            // Null, b_dead and inactive GameObjects are skipped before any other test reads
            // actorData.
            if ((null == actorTmp) || actorTmp.b_dead || !actorTmp.gameObject.activeSelf) { continue; }
            if (cmpId)
            {
                if (source == actorTmp) { continue; }//自己不计算
            }
            // TargetType.NonePet drops pets and TargetType.Pet keeps only pets. Any other value,
            // such as All, keeps both.
            if (actorTmp.actorData.IsType(ActorType.Pet) && targetType == TargetType.NonePet)
            {
                continue;
            }
            if (!actorTmp.actorData.IsType(ActorType.Pet) && targetType == TargetType.Pet)
            {
                continue;
            }
            // JobType.None acts as a wildcard, matching every job.
            if ((actorTmp.actorData.m_nJobType == job) || (job == JobType.None))
            {
                // Distance is measured from source, so in the extra-target path, where the main
                // target is passed as source, it is distance from the main target.
                dis = BattlePerform.CalculateDistance(source, actorTmp);
                if (dis < minDis)
                {
                    target = actorTmp;
                    minDis = dis;
                }
                else if (dis == minDis)
                {
                    // Equal distance is broken by the lower mHeroData.index, so the pick does not depend
                    // on list order. The first candidate always takes the branch above because
                    // minDis starts at float.MaxValue, so target is set before this comparison is
                    // reached.
                    if (actorTmp.actorData.mHeroData.index < target.actorData.mHeroData.index)
                    {
                        target = actorTmp;
                    }
                }
            }
        }

        return target;
    }

    /// <summary>
    /// 查找攻击值总和最大的角色
    /// </summary>
    public static ActorDummy FindMostAggressiveActor(List<ActorDummy> list, JobType job, TargetType pet)
    {
        ActorDummy target = null;
        ActorDummy actorTmp = null;
        // float.MinValue is the most negative float, so even a negative attack sum beats the
        // starting value and becomes the first target.
        float maxValue = float.MinValue;
        float sumValue = 0f;
        for (int i = 0, iTo = list .Count; (i < iTo); i++)
        {
            actorTmp = list[i];
            if ((null == actorTmp) || actorTmp.b_dead || !actorTmp.gameObject.activeSelf) { continue; }
            // Same pet filtering as FindNearestActor, driven by the parameter named pet.
            if (actorTmp.actorData.IsType(ActorType.Pet) && pet == TargetType.NonePet)
            {
                continue;
            }
            if (!actorTmp.actorData.IsType(ActorType.Pet) && pet == TargetType.Pet)
            {
                continue;
            }
            if ((actorTmp.actorData.m_nJobType == job) || (job == JobType.None))
            {
                sumValue = actorTmp.actorData.SumAttackValue();
                // Strict greater-than keeps the earliest actor on ties. Example: sums 120, 150,
                // 150 pick the second entry.
                if (sumValue > maxValue)
                {
                    target = actorTmp;
                    maxValue = sumValue;
                }
            }
        }

        return target;
    }

    /// <summary>
    /// Returns the living, active non-pet with the lowest GetHp() among those matching job, where
    /// None matches all jobs. Returns null if no actor matches.
    /// </summary>
    public static ActorDummy FindHpLeastActor(List<ActorDummy> list, JobType job)
    {
        ActorDummy target = null;
        ActorDummy actorTmp = null;
        float minHp = float.MaxValue;
        float sumValue = 0f;
        for (int i = 0, iTo = list .Count; (i < iTo); i++)
        {
            actorTmp = list[i];
            // Pets are always excluded here; unlike the distance and aggression scans, this scan
            // has no TargetType argument.
            if ((null == actorTmp) || actorTmp.b_dead || !actorTmp.gameObject.activeSelf || actorTmp.actorData.IsType(ActorType.Pet)) { continue; }
            if ((actorTmp.actorData.m_nJobType == job) || (job == JobType.None))
            {
                sumValue = actorTmp.actorData.GetHp();
                // Strict less-than, so on equal HP the earlier list entry stays selected.
                if (sumValue < minHp)
                {
                    target = actorTmp;
                    minHp = sumValue;
                }
            }
        }

        return target;
    }

    /// <summary>
    /// Ranks by current HP divided by m_propertyArray[0].hp instead of raw HP. Null is returned
    /// when no living, active non-pet matches job.
    /// </summary>
    public static ActorDummy FindHpPercentLeastActor(List<ActorDummy> list, JobType job)
    {
        ActorDummy target = null;
        ActorDummy actorTmp = null;
        float minPercent = float.MaxValue;
        float sumPercent = 0f;
        for (int i = 0, iTo = list .Count; (i < iTo); i++)
        {
            actorTmp = list[i];
            // The same null, dead, inactive and pet filter as the raw HP scans.
            if ((null == actorTmp) || actorTmp.b_dead || !actorTmp.gameObject.activeSelf || actorTmp.actorData.IsType(ActorType.Pet)) { continue; }
            if ((actorTmp.actorData.m_nJobType == job) || (job == JobType.None))
            {
                // HP as a fraction of m_propertyArray[0].hp; for example 300 / 1200 = 0.25.
                // Comparing fractions rather than raw HP lets a small actor at 25% beat a large
                // one at 40%.
                sumPercent = ((float)actorTmp.actorData.GetHp()) / ((float)actorTmp.actorData.m_propertyArray[0].hp);
                // Strict comparison; equal fractions keep the earlier entry.
                if (sumPercent < minPercent)
                {
                    target = actorTmp;
                    minPercent = sumPercent;
                }
            }
        }

        return target;
    }

    /// <summary>
    /// Highest raw GetHp() among living, active non-pets matching job. Null is returned when none
    /// match.
    /// </summary>
    public static ActorDummy FindHpMostActor(List<ActorDummy> list, JobType job)
    {
        ActorDummy target = null;
        ActorDummy actorTmp = null;
        // float.MinValue lets any HP value, including zero, replace the starting bound.
        float maxHp = float.MinValue;
        float sumValue = 0f;
        for (int i = 0, iTo = list .Count; (i < iTo); i++)
        {
            actorTmp = list[i];
            if ((null == actorTmp) || actorTmp.b_dead || !actorTmp.gameObject.activeSelf || actorTmp.actorData.IsType(ActorType.Pet)) { continue; }
            if ((actorTmp.actorData.m_nJobType == job) || (job == JobType.None))
            {
                sumValue = actorTmp.actorData.GetHp();
                if (sumValue > maxHp)
                {
                    target = actorTmp;
                    maxHp = sumValue;
                }
            }
        }

        return target;
    }

    /// <summary>
    /// Lowest GetMp() among living, active non-pets, with no job filter. Null is returned for an
    /// empty or fully filtered list.
    /// </summary>
    public static ActorDummy FindMpLeastActor(List<ActorDummy> list)
    {
        ActorDummy target = null;
        ActorDummy actorTmp = null;
        float minMp = float.MaxValue;
        for (int i = 0, iTo = list .Count; (i < iTo); i++)
        {
            actorTmp = list[i];
            if ((null == actorTmp) || actorTmp.b_dead || !actorTmp.gameObject.activeSelf || actorTmp.actorData.IsType(ActorType.Pet)) { continue; }
            // Strict less-than keeps the first actor on equal MP. GetMp() is read again to store
            // the new minimum.
            if (actorTmp.actorData.GetMp() < minMp)
            {
                target = actorTmp;
                minMp = actorTmp.actorData.GetMp();
            }
        }

        return target;
    }

    /// <summary>
    /// Highest GetMp() among living, active non-pets, with no job filter.
    /// </summary>
    public static ActorDummy FindMpMostActor(List<ActorDummy> list)
    {
        ActorDummy target = null;
        ActorDummy actorTmp = null;
        float maxMp = float.MinValue;
        for (int i = 0, iTo = list .Count; (i < iTo); i++)
        {
            actorTmp = list[i];
            if ((null == actorTmp) || actorTmp.b_dead || !actorTmp.gameObject.activeSelf || actorTmp.actorData.IsType(ActorType.Pet)) { continue; }
            // Strict greater-than; the first actor wins ties.
            if (actorTmp.actorData.GetMp() > maxMp)
            {
                target = actorTmp;
                maxMp = actorTmp.actorData.GetMp();
            }
        }

        return target;
    }

    /// <summary>
    /// 获取额外攻击目标
    /// </summary>
    public static List<ActorDummy> FindExtraTarget(ActorDummy source, ActorDummy mainTarget, ElviTix.TableUtility.SkillHurt skillContent)
    {
        List<ActorDummy> extraTargets = new List<ActorDummy>();
        // Candidates come only from source's enemy list, so allies are never extra targets.
        List<ActorDummy> list = source.GetEnemyList();
        // A null enemy list returns null rather than an empty list, so callers of FindExtraTarget
        // must handle both null and empty results.
        if (null == list) { return null; }
        // Each case value of extraTargetShape picks a shape for extra targets; any value not listed leaves the
        // list empty, so only the main target is hit.
        switch (skillContent.extraTargetShape)
        {
            case 1://选定目标，不处理
                break;
            // Axis-aligned box centred on the main target: |dx| <= range[0] and |dz| <= range[1],
            // with y ignored. Example: main at x=4, z=2 with range {3, 1}. An actor at x=6.5,
            // z=2.8 is inside; one at x=7.5 is outside.
            case 2://选定目标矩形重叠检测
                Vector3 mainPos = mainTarget.aqj;
                for (int i = 0; i < list .Count; ++i)
                {
                    // The main target is left out of the extra list. Other entries get no dead or
                    // active check here; only the pet rule and position decide.
                    if (list[i] == mainTarget) { continue; }
                    // skillContent.targetType 1 excludes pets and 2 keeps only pets. Other values
                    // keep both.
                    if (list[i].actorData.IsType(ActorType.Pet) && skillContent.targetType == 1) { continue; }
                    if (!list[i].actorData.IsType(ActorType.Pet) && skillContent.targetType == 2) { continue; }
                    Vector3 pos = list[i].aqj;
                    if ((Mathf.Abs(pos.x - mainPos.x) <= (float)skillContent.range[0]) && (Mathf.Abs(pos.z - mainPos.z) <= (float)skillContent.range[1]))
                    {
                        extraTargets.Add(list[i]);
                    }
                }
                break;
            // A box that starts at the main target and extends away from the attacker along x for
            // range[0]. In z it spans half of range[1] on each side, so range[1] is the full width
            // here, unlike shape 2 where it is a half-width.
            case 3://选定目标矩形重叠检测，攻击者yz轴必须相同
                Vector3 targetPos = mainTarget.aqj;
                Vector3 sourcePos = source.aqj;
                for (int i = 0; i < list .Count; ++i)
                {
                    if (list[i] == mainTarget) { continue; }
                    if (list[i].actorData.IsType(ActorType.Pet) && skillContent.targetType == 1) { continue; }
                    if (!list[i].actorData.IsType(ActorType.Pet) && skillContent.targetType == 2) { continue; }
                    Vector3 pos = list[i].aqj;
                    // The side is decided only by x. When target and source share the same x, the
                    // else branch is used.
                    if (targetPos.x > sourcePos.x)//攻击者在左边
                    {
                        // Example: source x=0, target x=5, range {4, 2}. An actor at x=8 with a z
                        // offset of 0.9 is included. One at x=4 is not, since it lies behind the
                        // target relative to the attacker.
                        if ((pos.x - targetPos.x >= 0f) && (pos.x - targetPos.x <= (float)skillContent.range[0]) && (Mathf.Abs(pos.z - targetPos.z) <= (float)skillContent.range[1] * 0.5f))
                        {
                            extraTargets.Add(list[i]);
                        }
                    }
                    else//攻击者在右边
                    {
                        if ((targetPos.x - pos.x >= 0f) && (targetPos.x - pos.x <= (float)skillContent.range[0]) && (Mathf.Abs(pos.z - targetPos.z) <= (float)skillContent.range[1] * 0.5f))
                        {
                            extraTargets.Add(list[i]);
                        }
                    }
                }
                break;
            case 4://选择最近的1个目标
                // Distance is measured from the main target, not the attacker. cmpId defaults to
                // true, so the main target itself is excluded. The integer skill targetType is
                // cast directly to the TargetType enum.
                ActorDummy nearest = FindNearestActor(mainTarget, list, JobType.None, (TargetType)skillContent.targetType);
                if (null != nearest) { extraTargets.Add(nearest); }
                break;
        }

        // Empty when the shape matched no case or no enemy fell inside the area.
        return extraTargets;
    }

    /// <summary>
    /// 根据ID查找角色
    /// </summary>
    /// <param name="list"></param>
    /// <param name="id"></param>
    public static List<ActorDummy> FindTargetByID(List<ActorDummy> list, int id)
    {
        // Collects every entry whose actorData.m_nId equals id, in list order, including pets and
        // dead or inactive actors. Each entry must be non-null because actorData is read directly.
        List<ActorDummy> thids = new List<ActorDummy>();
        for (int i = 0, iTo = list.Count; (i < iTo); i++)
        {
            if (list[i].actorData.m_nId == id)
            {
                thids.Add(list[i]);
            }
        }
        return thids;
    }

    /// <summary>
    /// 查找所有玩偶角色
    /// </summary>
    /// <param name="leftList"></param>
    /// <param name="rightList"></param>
    /// <param name="self"></param>
    public static List<ActorDummy> FindAllDummys(List<ActorDummy> leftList, List<ActorDummy> rightList, ActorDummy self)
    {
        // Left entries other than self, compared by reference, are added first.
        List<ActorDummy> dummys = new List<ActorDummy>();
        for (int i = 0; i < leftList .Count; i++)
        {
            if (leftList[i] != self) { dummys.Add(leftList[i]); }
        }
        // The right list is appended unfiltered, so the result can hold pets and dead, inactive or
        // null entries.
        dummys.AddRange(rightList);
        return dummys;
    }

    /// <summary>
    /// 查找所有英雄
    /// </summary>
    /// <param name="leftList"></param>
    /// <param name="rightList"></param>
    /// <param name="self"></param>
    public static List<ActorDummy> FindAllHeros(List<ActorDummy> leftList, List<ActorDummy> rightList, ActorDummy self)
    {
        // Non-pets from the left list except self, followed by all right-side non-pets. Entries
        // are read without null checks, so both lists must hold non-null actors.
        List<ActorDummy> heros = new List<ActorDummy>();
        for (int i = 0; i < leftList .Count; i++)
        {
            if ((!leftList[i].actorData.IsType(ActorType.Pet)) && (leftList[i] != self)) { heros.Add(leftList[i]); }
        }
        for (int i = 0; i < rightList .Count; i++)
        {
            if (!rightList[i].actorData.IsType(ActorType.Pet))
            {
                heros.Add(rightList[i]);
            }
        }
        return heros;
    }
}
