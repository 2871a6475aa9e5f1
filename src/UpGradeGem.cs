using System.Collections.Generic;
using ElviTix.TableUtility;

/// <summary>
/// The data behind UpGradeGemWindow: which gem levels can be combined from the bag, and the
/// gems of a level from the table and from the bag. Three gems of one level make one of the next.
/// </summary>
public class UpGradeGem
{
    /// <summary>
    /// Target level -> how many combines the bag's gems of the level below allow (at least one).
    /// </summary>
    public Dictionary<int, int> gemDict = new Dictionary<int, int>();

    public UpGradeGem()
    {
        UpDateLeftGrid();
    }

    /// <summary>
    /// Recounts gemDict from the bag's gems.
    /// </summary>
    public void UpDateLeftGrid()
    {
        gemDict.Clear();
        Dictionary<int, int> counts = new Dictionary<int, int>();
        foreach (BagData.Item item in BagData.instance.SumItems(new GemLevelFilter(0)))
        {
            int old;
            counts.TryGetValue(item.mLevel, out old);
            counts[item.mLevel] = old + (int)item.Count;
        }
        foreach (KeyValuePair<int, int> pair in counts)
        {
            // Only levels that have a next gem in the table can be combined.
            if (pair.Value >= 3 && GetAssignLvGemInTable(pair.Key + 1).Count > 0)
            {
                gemDict[pair.Key + 1] = pair.Value / 3;
            }
        }
    }

    /// <summary>
    /// The bag's entry for a table id, or a template with count 0 when the bag holds none.
    /// </summary>
    public BagData.Item GetItemById(int id)
    {
        List<BagData.Item> items = BagData.instance.GetItems(id);
        if (items != null && items.Count > 0)
        {
            return items[0];
        }
        return new BagData.Item(id);
    }

    /// <summary>
    /// Every gem of a level in the table, each holding the bag's total count of it.
    /// </summary>
    public List<BagData.Item> GetAssignLvGemInTable(int level)
    {
        List<BagData.Item> result = new List<BagData.Item>();
        Dictionary<int, TableBase> pool = TableManager.GetInstance().GetDataPool(typeof(ItemBase));
        if (pool == null)
        {
            return result;
        }
        foreach (TableBase row in pool.Values)
        {
            ItemBase data = row as ItemBase;
            if (data == null || data.itemType != (int)GameDefines.ItemType.gem)
            {
                continue;
            }
            BagData.Item item = new BagData.Item(data.id);
            if (item.mLevel != level)
            {
                continue;
            }
            int count = 0;
            List<BagData.Item> held = BagData.instance.GetItems(data.id);
            if (held != null)
            {
                for (int i = 0; i < held.Count; i++)
                {
                    count += (int)held[i].Count;
                }
            }
            item.Count = (MyInt)count;
            result.Add(item);
        }
        return result;
    }

    /// <summary>
    /// The table's gem of a level and quality, or null.
    /// </summary>
    public BagData.Item GetAssignGemInTable(int level, int quality)
    {
        foreach (BagData.Item item in GetAssignLvGemInTable(level))
        {
            if (item.quality == quality)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// The target of a combine: the gem of that level and quality.
    /// </summary>
    public BagData.Item GetTargetItem(int level, int quality)
    {
        return GetAssignGemInTable(level, quality);
    }

    /// <summary>
    /// The bag's gems of a level (summed copies, so their counts may be used up freely).
    /// </summary>
    public List<BagData.Item> GetAssignLvGem(int level)
    {
        return BagData.instance.SumItems(new GemLevelFilter(level));
    }

    /// <summary>
    /// The highest level of the gems in the bag, 0 when it holds none.
    /// </summary>
    public int GetMaxLv()
    {
        int max = 0;
        foreach (BagData.Item item in BagData.instance.SumItems(new GemLevelFilter(0)))
        {
            if (item.mLevel > max)
            {
                max = item.mLevel;
            }
        }
        return max;
    }

    /// <summary>
    /// The lowest combinable level from the given one up; int.MaxValue when there is none.
    /// </summary>
    public int GetNextLevel(int level)
    {
        int next = int.MaxValue;
        foreach (int key in gemDict.Keys)
        {
            if (key >= level && key < next)
            {
                next = key;
            }
        }
        return next;
    }

    /// <summary>
    /// The bag's gem of a level and quality, used first as material; null when none is held.
    /// </summary>
    public BagData.Item GetRightFirstGem(int level, int quality)
    {
        foreach (BagData.Item item in GetAssignLvGem(level))
        {
            if (item.quality == quality && (int)item.Count > 0)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// The bag's other gems of a level, which make up what the first gem lacks; null when none.
    /// </summary>
    public List<BagData.Item> GetRightAlternativeGemList(int level, int quality)
    {
        List<BagData.Item> result = new List<BagData.Item>();
        foreach (BagData.Item item in GetAssignLvGem(level))
        {
            if (item.quality != quality && (int)item.Count > 0)
            {
                result.Add(item);
            }
        }
        return result.Count > 0 ? result : null;
    }
}
