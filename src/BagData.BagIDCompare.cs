/*
 * Orders bag items by bag type, then by higher quality first. Ties are then broken per kind:
 * equipment by higher level, then slot, then part; stackables by larger count, then Order. The
 * item ID settles anything left. A null or a non-item goes after a real item.
 */
using System.Collections.Generic;


using ElviTix.TableUtility;

public class BagItemCompare : IComparer<object>
{
    #region IComparer<object> 实现

    public virtual int Compare(object ax, object by)
    {
        if (ax == by) {
            return 0;
        }
        if (ax == null || by == null){ 
            return ax != null ? -1 : 1;
        }
        BagData.Item a = ax as BagData.Item;
        BagData.Item b = by as BagData.Item;
        if (b == null || a == null) {
            return a != null ? -1 : 1;
        }

        int itemCompare = a.mItemBase.BagType - b.mItemBase.BagType;
        if (itemCompare != 0) {
            // When both types are chip or crystal, the type order is reversed, so between those
            // two the larger type value comes first; every other pair of types stays in ascending
            // type order.
            if ((a.mItemBase.BagType == (int)BagData.BagType.bt_chip ||
                 a.mItemBase.BagType == (int)BagData.BagType.bt_crystal) && 
                (b.mItemBase.BagType == (int)BagData.BagType.bt_chip || 
                 b.mItemBase.BagType == (int)BagData.BagType.bt_crystal)) {
                return -itemCompare;
            }
            return itemCompare;
        }

        itemCompare = b.mItemBase.Quality - a.mItemBase.Quality;
        if (itemCompare != 0) {
            return itemCompare;
        }
        if (a.mIsEquip) {
            itemCompare = b.mEquip.Level - a.mEquip.Level;
            if (itemCompare != 0) {
                return itemCompare;
            }
            itemCompare = a.mEquip.Slot - b.mEquip.Slot;
            if (itemCompare != 0) {
                return itemCompare;
            }
            itemCompare = a.mEquip.Part - b.mEquip.Part;
            if (itemCompare != 0) {
                return itemCompare;
            }
        } 
        else if (a.IsStackable) {
            itemCompare = b.mCount - a.mCount;
            if (itemCompare != 0) {
                return itemCompare;
            }
            itemCompare = a.Order - b.Order;
            if (itemCompare != 0) {
                return itemCompare;
            }
        }

        // Item ID, ascending, is the last tie-breaker, and it is the only key after quality for
        // items that are neither equipment nor stackable.
        itemCompare = a.mItemBase.ID - b.mItemBase.ID;
        return itemCompare;
    }
    #endregion
}
