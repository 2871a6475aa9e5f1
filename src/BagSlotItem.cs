/*
 * A bag grid slot in one of three modes, item, lock or extend, chosen through IsItemSlot,
 * IsLockSlot and IsExtendSlot. Each of these setters clears the other two flags and toggles the
 * matching icons. ItemData fills the icon, name, quality frame, count and tips from a BagData.Item
 * and hooks the item's count-change callback. OwnerActor and ItemData together decide whether the
 * equip mark shows. When the count changes, OnItemCountChange updates the label and redoes the
 * selection in OwnerGrid if this item is selected.
 */
using UnityEngine;

using ElviTix.LitJson;
using ElviTix.Common;

// 容器格子
public class BagSlotItem : GridItem
{
    /// <summary>
    /// Child TipView components, including inactive ones, found once on the first ItemData
    /// assignment.
    /// </summary>
    private TipView[] _tips;

    #region 普通物品信息
    // 数量
    public UILabel m_Count;
    // 物品图
    public UISprite m_ItemIcon;
    // 物品名
    public UILabel m_Name;
    // 物品背景
    public UISprite m_Quality;
    // 主角光效
    public UISprite m_MainActorHallo;
    // 装备标记
    public Transform m_IconEquipMask;
    public Transform m_ItemRoot;
    private bool m_IsItemSlot;
    #endregion

    #region 开启锁信息
    // 锁
    public Transform m_IconLockSlot;
    private bool m_IsLockSlot;
    #endregion

    #region 可开启扩展栏
    // 扩展栏
    public Transform m_IconExtendSlot;
    private bool m_IsExtendSlot;
    #endregion

    private BagData.Item m_Item;

    private GridItem m_LinkedItem;

    private ActorData m_Actor;

    /// <summary>
    /// Must be set before the item's count can change, because OnItemCountChange uses it without a
    /// check.
    /// </summary>
    public RealTimeGrid OwnerGrid
    {
        get
        {
            return m_OwnerGrid;
        }

        set
        {
            m_OwnerGrid = value;
        }
    }

    private RealTimeGrid m_OwnerGrid;

    // The slot's state under the names callers use.
    public RealTimeGrid m_Grid { get { return OwnerGrid; } set { OwnerGrid = value; } }
    public BagData.Item itemInfo { get { return ItemData; } set { ItemData = value; } }
    public BagData.Item m_Data { get { return ItemData; } set { ItemData = value; } }
    /// <summary>
    /// m_IsAddSlot maps to IsExtendSlot, m_Locked to IsLockSlot and m_Visible to IsItemSlot.
    /// Assigning false through any of them has no effect.
    /// </summary>
    public bool m_IsAddSlot { get { return IsExtendSlot; } set { IsExtendSlot = value; } }
    public bool m_Locked { get { return IsLockSlot; } set { IsLockSlot = value; } }
    public bool m_Visible { get { return IsItemSlot; } set { IsItemSlot = value; } }
    public RealTimeGrid grid { get { return OwnerGrid; } set { OwnerGrid = value; } }
    public UISprite checkBox;
    public UISprite frame;
    public bool selected;
    public bool colored;

    /// <summary>
    /// Only a true value acts: it makes this a lock slot, clears the other two flags and hides the
    /// item root and extend icon. Assigning false changes nothing, so modes are switched by setting
    /// the new one true.
    /// </summary>
    public bool IsLockSlot
    {
        get
        {
            return this.m_IsLockSlot;
        }
        set
        {
            if (value)
            {
                this.m_IsItemSlot = false;
                this.m_IsExtendSlot = false;
                this.m_IsLockSlot = true;
                if (this.m_IconLockSlot)
                {
                    this.m_IconLockSlot.gameObject.SetActive(true);
                }
                if (this.m_ItemRoot)
                {
                    this.m_ItemRoot.gameObject.SetActive(false);
                }
                if (this.m_IconExtendSlot)
                {
                    this.m_IconExtendSlot.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Unlike lock mode, extend mode still shows the item root when an item is present.
    /// </summary>
    public bool IsExtendSlot
    {
        get
        {
            return this.m_IsExtendSlot;
        }
        set
        {
            if (value)
            {
                this.m_IsItemSlot = false;
                this.m_IsExtendSlot = true;
                this.m_IsLockSlot = false;
                if (this.m_IconLockSlot)
                {
                    this.m_IconLockSlot.gameObject.SetActive(false);
                }
                if (this.m_ItemRoot)
                {
                    this.m_ItemRoot.gameObject.SetActive(true && this.m_Item != null);
                }
                if (this.m_IconExtendSlot)
                {
                    this.m_IconExtendSlot.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Item mode shows the item root only while an item is assigned.
    /// </summary>
    public bool IsItemSlot
    {
        get
        {
            return this.m_IsItemSlot;
        }
        set
        {
            if (value)
            {
                this.m_IsItemSlot = true;
                this.m_IsExtendSlot = false;
                this.m_IsLockSlot = false;
                if (this.m_IconLockSlot)
                {
                    this.m_IconLockSlot.gameObject.SetActive(false);
                }
                if (this.m_ItemRoot)
                {
                    this.m_ItemRoot.gameObject.SetActive(true && this.m_Item != null);
                }
                if (this.m_IconExtendSlot)
                {
                    this.m_IconExtendSlot.gameObject.SetActive(false);
                }
            }
        }
    }

    public ActorData OwnerActor
    {
        get
        {
            return m_Actor;
        }
        set
        {
            // Assigning an actor turns the equip mark on even when the slot has no item.
            this.m_Actor = value;
            if (this.m_IconEquipMask)
            {
                // The equip mark shows when the item has EquipOwner set or an owner actor is assigned. The
                // bool cast uses the item's conversion, so a null item counts as false.
                this.m_IconEquipMask.gameObject.SetActive((bool)this.m_Item && this.m_Item.EquipOwner != null || this.m_Actor != null);
            }
        }
    }

    public BagData.Item ItemData
    {
        get
        {
            return m_Item;
        }
        set
        {
            // The tips are looked up lazily here, so the list holds the children present at the
            // first assignment.
            if (this._tips == null)
            {
                this._tips = base.transform.GetComponentsInChildren<TipView>(true);
            }
            this.m_Item = value;
            // m_ItemRoot has no null check here, so it must be assigned. The root stays hidden
            // while the slot is locked, even with an item.
            this.m_ItemRoot.gameObject.SetActive((bool)this.m_Item && !this.m_IsLockSlot);
            if (this.m_IconEquipMask)
            {
                this.m_IconEquipMask.gameObject.SetActive((bool)this.m_Item && this.m_Item.EquipOwner != null || this.m_Actor != null);
            }
            if (this.m_Item)
            {
                if (this.m_MainActorHallo)
                {
                    // The main-actor glow shows only for equipped items whose Mark is 0.
                    this.m_MainActorHallo.gameObject.SetActive(this.m_Item.dataBase.Mark == 0 && this.m_Item.IsEquipped);
                }
                if (this.m_ItemIcon)
                {
                    GHelper.setSprite(this.m_ItemIcon, this.m_Item.dataBase.icon);
                    // Equip items without quench are drawn black; all other items are drawn white.
                    this.m_ItemIcon.color = (!this.m_Item.isEquip || this.m_Item.isHasQuench) ? Color.white : Color.black;
                }
                if (this.m_Name)
                {
                    this.m_Name.text = this.m_Item.itemName.ToString();
                }
                if (this.m_Quality)
                {
                    GHelper.setSprite(this.m_Quality, Formatter.ReflectItemBoxSpr(this.m_Item));
                }
                // When ITEM_TYPE is 1 the count is hidden and no count-change callback is attached.
                if (value.dataBase.ITEM_TYPE == 1 && this.m_Count)
                {
                    this.m_Count.gameObject.SetActive(false);
                }
                else if (this.m_Count)
                {
                    this.m_Count.gameObject.SetActive(true);
                    this.m_Count.text = string.Format("{0}", this.m_Item.Count);
                    // This replaces the item's NotifyChanged, so only the last slot given this
                    // item receives its count updates.
                    value.NotifyChanged = new BagData.Item.SelfNotify(this.OnItemCountChange);
                }
                // Declared before the tip names are filled, so their templates can read this
                // item's DropID.
                UIParamsPool.Instance.Declare("itemId", this.m_Item.dataBase.DropID);
                for (int i = 0; i < this._tips.Length; i++)
                {
                    // Entries that Unity reports as destroyed since the lookup are skipped.
                    if (!this._tips[i])
                    {
                        continue;
                    }
                    this._tips[i].ChangeName(Strings.DefaultComplateStr(this._tips[i].m_TipName));
                }
            }
        }
    }

    private void OnItemCountChange()
    {
        // Items with ITEM_TYPE 1 show no count, so they are ignored.
        if ((bool)this.m_Item && this.m_Item.dataBase.ITEM_TYPE != 1)
        {
            this.m_Count.text = string.Format("{0}", this.m_Item.Count);
            // If this item's row is the grid's current selection, the selection is redone through
            // SelectLater.
            int num = this.OwnerGrid.FindActiveDataIndex(this.m_Item);
            if (num == this.OwnerGrid.selectedIndex)
            {
                this.OwnerGrid.SelectLater(num);
            }
        }
    }
}
