/*
 * Decides whether a hero grid item passes a filter and where it appears in the list. SetActor
 * stores the requested filter mask and computes the actor's state mask once through
 * GetActorFilters, so matchFilter only compares two cached integers. HeroListCompare sorts items
 * by requested mask, then by whether a slot has an actor, then by the bit-packed key from
 * SortIndex. Both SortIndex and GetActorFilters read HeroManager's current lists, so the results
 * reflect those lists as they stand when each is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroListGridItem : GridItem
{
    /// <summary>
    /// Each value is a single bit, and most states come in pairs such as unlocked/locked or
    /// lv_up/un_lv_up, so one mask can require either a state or its absence.
    /// </summary>
    public enum FilterHero
    {
        none = 0,
        unlocked = 1,
        evolution = 2,
        lv_up = 4,
        un_evolution = 8,
        un_lv_up = 16,
        locked = 32,
        fightting = 64,
        notFightting = 128,
        starup = 256,
        unstarup = 512,
        dispatch = 1024,
        undispatch = 2048,
        occupy = 4096,
        unoccupy = 8192,
        capacity = 16384,
        uncapacity = 32768,
    }

    public UILabel m_FilterLabel;

    /// <summary>
    /// The actor's own state bits; they are recomputed only when SetActor runs.
    /// </summary>
    private int m_actorFilters;
    private bool m_hasActor;
    /// <summary>
    /// The mask the item requires; it is also the first sort key in HeroListCompare.
    /// </summary>
    private int m_filters;
    private ActorData m_actor;

    /// <summary>
    /// Packs a key where a smaller value sorts first: three group bits, then a locked bit, quality,
    /// level and hero id. The group prefix comes out as 000 for last chosen, 100 for defend, 110
    /// for arena and 111 for none, so each group sorts ahead of the next.
    /// </summary>
    public static int SortIndex(ActorData actor)
    {
        if (actor == null)
        {
            // A missing actor gets the largest key and sorts after any packed key.
            return int.MaxValue;
        }

        int index = 0;
        bool inFirstGroup = HeroManager.GetInstance().m_lastChooseHeroIds != null && HeroManager.GetInstance().m_lastChooseHeroIds.Contains(actor.mnHeroID);
        index |= inFirstGroup ? 0 : 1;
        index <<= 1;

        bool inSecondGroup = false;
        if (!inFirstGroup)
        {
            inSecondGroup = HeroManager.GetInstance().m_defendHeroIds != null && HeroManager.GetInstance().m_defendHeroIds.Contains(actor.mnHeroID);
            index |= inSecondGroup ? 0 : 1;
        }
        index <<= 1;

        if (!inFirstGroup && !inSecondGroup)
        {
            bool inThirdGroup = HeroManager.GetInstance().m_arenaHeroIds != null && HeroManager.GetInstance().m_arenaHeroIds.Contains(actor.mnHeroID);
            index |= inThirdGroup ? 0 : 1;
        }
        index <<= 1;

        index |= actor.isUnlocked ? 0 : 1;
        // The lower fields take 4, 7 and 8 bits; e.g. quality 3 stores 12 and level 10 stores 117,
        // so higher quality and level sort earlier, and hero id breaks ties.
        index <<= 4;
        index |= 15 - actor.mnQualityLevel;
        index <<= 7;
        index |= 127 - (int)actor.mHeroNextLv;
        index <<= 8;
        index |= actor.mnHeroID;
        return index;
    }

    /// <summary>
    /// For a non-null actor, exactly one bit from each pair is set. The evolution, level-up and
    /// star-up bits count only for unlocked heroes, and this method sets neither dispatch bit.
    /// </summary>
    public static int GetActorFilters(ActorData actor)
    {
        int filters = 0;
        if (actor == null)
        {
            // Without an actor only these four bits are set, and the fightting, occupy and
            // capacity pairs stay clear.
            filters |= (int)FilterHero.locked;
            filters |= (int)FilterHero.un_evolution;
            filters |= (int)FilterHero.un_lv_up;
            filters |= (int)FilterHero.unstarup;
            return filters;
        }

        if (actor.isUnlocked)
        {
            filters |= (int)FilterHero.unlocked;
        }
        else
        {
            filters |= (int)FilterHero.locked;
        }

        if (actor.isUnlocked && HeroToolkit.CheckHeroEvolution(actor))
        {
            filters |= (int)FilterHero.evolution;
        }
        else
        {
            filters |= (int)FilterHero.un_evolution;
        }

        if (actor.isUnlocked && HeroToolkit.CheckHeroLevelUp(actor))
        {
            filters |= (int)FilterHero.lv_up;
        }
        else
        {
            filters |= (int)FilterHero.un_lv_up;
        }

        if (HeroManager.GetInstance().bag.Contains(actor.mnHeroID))
        {
            filters |= (int)FilterHero.fightting;
        }
        else
        {
            filters |= (int)FilterHero.notFightting;
        }

        if (actor.isUnlocked && HeroToolkit.CheckHeroStarMapActive(actor))
        {
            filters |= (int)FilterHero.starup;
        }
        else
        {
            filters |= (int)FilterHero.unstarup;
        }

        if (HeroToolkit.CheckHeroOccupy(actor))
        {
            filters |= (int)FilterHero.occupy;
        }
        else
        {
            filters |= (int)FilterHero.unoccupy;
        }

        if (HeroToolkit.CheckHeroCapacity(actor))
        {
            filters |= (int)FilterHero.capacity;
        }
        else
        {
            filters |= (int)FilterHero.uncapacity;
        }
        return filters;
    }

    /// <summary>
    /// An empty list gives mask 0, which every item matches; repeated values OR in without effect.
    /// </summary>
    public void SetActor(ActorData actor, params FilterHero[] filters)
    {
        m_filters = 0;
        for (int i = 0; i < filters.Length; i++)
        {
            m_filters |= (int)filters[i];
        }
        SetActor(actor, m_filters);
    }

    public void SetActor(ActorData actor, int filters)
    {
        m_actor = actor;
        m_hasActor = actor != null;
        m_filters = filters;
        m_actorFilters = GetActorFilters(actor);
        if (m_FilterLabel)
        {
            // The mask is declared before the dictionary string is formatted, so the label text
            // can include it.
            UIParamsPool.Instance.Declare("filterHero", filters);
            string text = Strings.LookUpDictionary(240080);
            m_FilterLabel.text = Strings.DefaultComplateStr(text);
        }
    }

    public bool matchFilter
    {
        // Passes when every requested bit is also an actor bit; e.g. mask 5 (unlocked plus lv_up)
        // needs bits 1 and 4. An item without an actor always passes.
        get { return !m_hasActor || (m_filters & m_actorFilters) == m_filters; }
    }

    public class HeroListCompare : IComparer<GridItem>
    {
        /// <summary>
        /// Non-hero items sort last. While the guide runs, the items named E_17 and E_47 sort
        /// first. Otherwise items order by requested mask, then empty slots before filled ones,
        /// then by SortIndex.
        /// </summary>
        public int Compare(GridItem a, GridItem b)
        {
            HeroListGridItem itemA = a as HeroListGridItem;
            HeroListGridItem itemB = b as HeroListGridItem;
            if (!itemB)
            {
                return -1;
            }
            if (!itemA)
            {
                return 1;
            }

            if (GuideSystem.Instance.isGuiding())
            {
                if (b.gameObject.name == "E_17" || b.gameObject.name == "E_47")
                {
                    return (a.gameObject.name == "E_17" || a.gameObject.name == "E_47") ? 0 : 1;
                }
                if (a.gameObject.name == "E_17" || a.gameObject.name == "E_47")
                {
                    return -1;
                }
            }

            if (itemA.m_filters == itemB.m_filters)
            {
                if (itemA.m_hasActor ^ itemB.m_hasActor)
                {
                    return itemA.m_hasActor ? 1 : -1;
                }
                int indexA = SortIndex(itemA.m_actor);
                int indexB = SortIndex(itemB.m_actor);
                return indexA - indexB;
            }
            return itemA.m_filters - itemB.m_filters;
        }
    }
}
