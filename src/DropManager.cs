using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;

/// <summary>
/// Things that dead monsters drop on the battlefield (money, equipment, items, souls) until they are
/// picked up. Money and items picked up are counted into the battle's totals; soul drops are rolled
/// on hits with a chance that grows with each hit that drops none.
/// </summary>
public class DropManager
{
    public enum DropType
    {
        Money,
        Equip,
        Item,
        Soul,
        GhostExp,
        GhostHappy,
        GhostHungry,
    }

    /// <summary>Chance of a soul drop on the first hit, and what each hit without one adds.</summary>
    public const float SOUL_DROP_CHANCE = 0.05f;

    private static DropManager s_instance;

    private List<DropItem> m_drops = new List<DropItem>();
    private List<DropItem> m_souls = new List<DropItem>();
    private float m_soulDropChance = SOUL_DROP_CHANCE;
    private int m_layer = 9;
    private bool m_active = true;
    private GameObject m_root;

    /// <summary>Money and items picked up in this battle.</summary>
    public int pickedMoney;
    public List<ItemInfo> pickedItems = new List<ItemInfo>();

    public static DropManager Instance
    {
        get
        {
            if (null == s_instance)
            {
                s_instance = new DropManager();
            }
            return s_instance;
        }
    }

    public static DropManager instance { get { return Instance; } }
    public static DropManager ManagerGet { get { return Instance; } }
    public static DropManager manager { get { return Instance; } }
    public static DropManager drop { get { return Instance; } }
    public static DropManager dropItemList { get { return Instance; } }

    public List<DropItem> Drops { get { return m_drops; } }
    public List<DropItem> m_DropItemList { get { return m_drops; } }
    public List<DropItem> itemSoulList { get { return m_souls; } }

    public void init()
    {
        clear();
    }

    public void clear()
    {
        for (int i = 0; i < m_drops.Count; i++)
        {
            if (null != m_drops[i])
            {
                Object.Destroy(m_drops[i].gameObject);
            }
        }
        m_drops.Clear();
        m_souls.Clear();
        pickedMoney = 0;
        pickedItems.Clear();
        ResetSoulDropChance();
    }

    private DropItem create(DropType type, int id, int num, Vector3 pos)
    {
        if (null == m_root)
        {
            m_root = new GameObject("_Drops");
        }
        GameObject go = new GameObject(type + "#" + id);
        go.transform.parent = m_root.transform;
        go.transform.position = pos;
        go.layer = m_layer;
        go.SetActive(m_active);
        DropItem item = go.AddComponent<DropItem>();
        item.type = type;
        item.id = id;
        item.num = num;
        m_drops.Add(item);
        if (type == DropType.Soul)
        {
            m_souls.Add(item);
        }
        return item;
    }

    public void showDropItem(int id, int num, Vector3 pos, DropType type)
    {
        create(type, id, num, pos);
    }

    /// <summary>
    /// Drops an item of the battle's own list; returns the id of the effect to play on the
    /// monster, 0 for none.
    /// </summary>
    public int showSpecialDropItem(int itemId, int num, Vector3 pos, bool slash = false)
    {
        create(DropType.Item, itemId, num, pos);
        return 0;
    }

    public void showDropSoul(int id, int num, ActorData owner)
    {
        create(DropType.Soul, id, num, Vector3.zero);
    }

    /// <summary>
    /// One soul dropped at a position (AI drop rules and elite deaths).
    /// </summary>
    public void showDropSoul_Normal(Vector3 pos)
    {
        create(DropType.Soul, 0, 1, pos);
    }

    /// <summary>
    /// Rolls a soul drop for a hit monster; a hit without one raises the chance of the next.
    /// </summary>
    public void TryDropSoul(ActorDummy monster)
    {
        if (Random.value < m_soulDropChance)
        {
            create(DropType.Soul, 0, 1, monster.transform.position);
            ResetSoulDropChance();
        }
        else
        {
            m_soulDropChance += SOUL_DROP_CHANCE;
        }
    }

    public void ResetSoulDropChance()
    {
        m_soulDropChance = SOUL_DROP_CHANCE;
    }

    /// <summary>
    /// Souls lying on the field are collected by themselves, one a frame.
    /// </summary>
    public void UpdateSoulDropChance()
    {
        if (m_souls.Count > 0)
        {
            pickup(m_souls[0]);
        }
    }

    public void pickup(DropItem item)
    {
        if (null == item || !m_drops.Remove(item))
        {
            return;
        }
        m_souls.Remove(item);
        if (item.type == DropType.Money)
        {
            pickedMoney += item.num;
        }
        else if (item.type == DropType.Item)
        {
            ItemInfo info = new ItemInfo();
            info.ItemID = item.id;
            info.ItemNum = item.num;
            pickedItems.Add(info);
        }
        Object.Destroy(item.gameObject);
    }

    public void pickupAll()
    {
        while (m_drops.Count > 0)
        {
            pickup(m_drops[0]);
        }
    }

    /// <summary>The other side of an arena fight picked up the soul with this index.</summary>
    public void ArenaPickup(int index)
    {
        if (index >= 0 && index < m_souls.Count)
        {
            pickup(m_souls[index]);
        }
    }

    public void SetRenderLayer(int layer)
    {
        SetDropItemLayer(layer);
    }

    public void SetDropItemLayer(int layer)
    {
        m_layer = layer;
        for (int i = 0; i < m_drops.Count; i++)
        {
            m_drops[i].gameObject.layer = layer;
        }
    }

    /// <summary>
    /// A cutscene hides the drops while it plays and shows them again when it ends.
    /// </summary>
    public void pause()
    {
        SetDropsActive(false);
    }

    public void resume()
    {
        SetDropsActive(true);
    }

    public void SetDropsActive(bool active)
    {
        m_active = active;
        for (int i = 0; i < m_drops.Count; i++)
        {
            m_drops[i].gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// One random entry of the drop row keyed by an activity monster's trigger type
    /// (DropItemCommon: item ids in Column2, counts beside them in Column3); an empty row gives an
    /// empty item.
    /// </summary>
    public ItemInfo RandomDropItem(int triggerType)
    {
        ItemInfo info = new ItemInfo();
        ElviTix.TableUtility.DropItemCommon row = ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ElviTix.TableUtility.DropItemCommon), triggerType) as ElviTix.TableUtility.DropItemCommon;
        if (null == row)
        {
            return info;
        }
        int count = 0;
        while (count < row.Column2.Length && row.Column2[count] != 0)
        {
            count++;
        }
        if (count > 0)
        {
            int pick = Random.Range(0, count);
            info.ItemID = row.Column2[pick];
            info.ItemNum = row.Column3[pick];
        }
        return info;
    }
}
