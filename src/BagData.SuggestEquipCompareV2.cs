/*
 * Ranks equipment for a hero: items whose job requirement fits the hero come before ones that
 * don't, then higher quality, then higher force from HeroToolkit.EquipForce. IsEquipCompatible
 * counts the general job on either the item or the hero as a match. CompareEquiped tells whether
 * itemA beats itemB in the same slot and part; it returns a negative value only when itemA wins.
 */
using System.Collections.Generic;

using ElviTix.TableUtility;

public class SuggestEquipCompareV2 : IComparer<BagData.Item> 
{
    ActorData curHeroData;

    public SuggestEquipCompareV2(ActorData curHero)
    {
        curHeroData = curHero;
    }

    public static bool IsEquipCompatible(BagData.Item item, ActorData hero) 
    {
        if (item == null || hero == null) {
            return false;
        }

        int itemJobReq = item.mEquip.Base.JobReq;
        int heroJob = hero.mHeroBase.Effects[(int)com.elvitix.mo.message.HeroEffect.hero_job];

        if (itemJobReq == (int)com.elvitix.mo.message.HeroJob.job_general_3  ||
            heroJob == (int)com.elvitix.mo.message.HeroJob.job_general_3 ||
            itemJobReq == heroJob)
        {
            return true;
        }
        return false;
    }

    public static int CompareEquiped(ActorData hero, BagData.Item itemA, BagData.Item itemB)
    {   
        // A missing itemA, the same item on both sides, or a missing hero all count as itemA not
        // winning.
        if (!itemA || itemA == itemB || hero == null) {
            return 1;
        }
        if (!itemB) {
            return -1;
        }
        if (itemA.mEquip.Slot != itemB.mEquip.Slot || itemA.mEquip.Part != itemB.mEquip.Part) {
            return 1;
        }
        int compare = itemB.mItemBase.Quality - itemA.mItemBase.Quality;
        if (compare != 0) {
            return compare;
        }
        // Above the treasure quality level, equal-quality items are not compared by force, and
        // itemA never wins.
        if (itemA.mItemBase.Quality > (int)BagData.EquipType.et_treasure) {
            return 1;
        }
        float curForce = HeroToolkit.EquipForce(itemA);
        float otherForce = HeroToolkit.EquipForce(itemB);
        return curForce > otherForce ? -1 : 1;
    }

    public int Compare(BagData.Item itemA, BagData.Item itemB)
    {
        if (itemB == null) {
            return -1;
        }
        if (itemA == null) {
            return 1;
        }
        // Items whose second type entry differs compare as equal, so the ordering only ranks items
        // within the same type.
        if (itemA.mEquip.Base.Types[1] != itemB.mEquip.Base.Types[1]) {
            return 0;
        }
        if (curHeroData == null) {
            // Without a hero, the force difference is truncated to int, so a gap under 1 counts as
            // equal; for example, 10.7 against 10.2 gives 0.
            return (int)(HeroToolkit.EquipForce(itemA) - HeroToolkit.EquipForce(itemB));
        }
        // 便利装备优于强力装备
        if (itemA.mEquip.Base.JobReq != itemB.mEquip.Base.JobReq
            && curHeroData.mHeroBase.Effects[(int)com.elvitix.mo.message.HeroEffect.hero_job] != (int)com.elvitix.mo.message.HeroJob.job_general_3) 
        {
            // 通用武将或可穿戴装备优于不可穿戴装备
            if (itemB.mEquip.Base.JobReq != (int)com.elvitix.mo.message.HeroJob.job_general_3
                && itemB.mEquip.Base.JobReq != curHeroData.mHeroBase.Effects[(int)com.elvitix.mo.message.HeroEffect.hero_job]
                && IsEquipCompatible(itemA, curHeroData)) {
                return -1;
            }
            if (itemA.mEquip.Base.JobReq != (int)com.elvitix.mo.message.HeroJob.job_general_3
                && itemA.mEquip.Base.JobReq != curHeroData.mHeroBase.Effects[(int)com.elvitix.mo.message.HeroEffect.hero_job]
                && IsEquipCompatible(itemB, curHeroData)) {
                return 1;
            }
            
            int comp = itemB.mItemBase.Quality - itemA.mItemBase.Quality;
            if (comp != 0) {
                return comp;
            }
            float curForce = HeroToolkit.EquipForce(itemA);
            float otherForce = HeroToolkit.EquipForce(itemB);
            return curForce != otherForce ? (curForce > otherForce ? -1 : 1) : 0;
        }
        else
        {
            // When both items need the same job, or the hero has the general job, only quality and
            // then force decide; equal force returns 0.
            int comp = itemB.mItemBase.Quality - itemA.mItemBase.Quality;
            if (comp != 0) {
                return comp;
            }
            float curForce = HeroToolkit.EquipForce(itemA);
            float otherForce = HeroToolkit.EquipForce(itemB);
            return curForce != otherForce ? (curForce > otherForce ? -1 : 1) : 0;
        }
    }
}
