/*
 * Ranks equipment best first: higher quality, then more stars, then higher level, with the server
 * item ID as a descending tie-breaker; a null item sorts last.
 */
using System.Collections.Generic;

public class SuggestEquipCompare : IComparer<BagData.Item> 
{
    ActorData curHeroData;

    public SuggestEquipCompare(ActorData curHero)
    {
        curHeroData = curHero;
    }

    public int Compare(BagData.Item a, BagData.Item b)
    {
        if (a == null) {
            return 1;
        }
        if (b == null) {
            return -1;
        }

        int compare = b.mItemBase.Quality - a.mItemBase.Quality;
        if (compare != 0) {
            return compare;
        }

        compare = b.mEquip.Base.Star - a.mEquip.Base.Star;
        if (compare != 0) {
            return compare;
        }
        compare = b.mEquip.Level - a.mEquip.Level;
        if (compare != 0) { 
            return compare;
        }
        // Larger item IDs come first, so IDs 12 and 7 give -5.
        compare = b.mServerData.itemId - a.mServerData.itemId;
        return compare;
    }
}
