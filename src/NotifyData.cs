/*
 * Keeps a list of pending notices, each a type and an argument, in insertion order. Callers add
 * notices, then count, read or remove them by type; reads cast the stored argument to the
 * requested type.
 */
using System.Collections.Generic;

public class NotifyData : IData
{
    public enum NotifyType
    {
        None,
        GainHero = 21,              // 获得侠士
        UnlockChapter,              // 解锁章节
        UnlockFB,                   // 解锁副本
        ShowWindow,                 // 显示Window
        UnlockRandFB,               // 解锁奇遇
        LeadPath,                   // 引导
    }

    private class NotifyItem
    {
        public NotifyType type;
        public object arg;
        public NotifyItem(NotifyType type, object arg)
        {
            this.type = type;
            this.arg = arg;
        }
    }

    private List<NotifyItem> notifyList = new List<NotifyItem>();

    public void clear()
    {
        notifyList.Clear();
    }

    /// <summary>
    /// None is never stored; with isCheck set, a type already queued is not added again, and
    /// otherwise duplicates are kept.
    /// </summary>
    public void addNotify(NotifyType type, object arg, bool isCheck = false)
    {
        if (type == NotifyType.None || (isCheck && containNotify(type)))
        {
            return;
        }

        notifyList.Add(new NotifyItem(type, arg));
    }

    public bool containNotify(NotifyType type)
    {
        foreach (NotifyItem item in notifyList)
        {
            if (item.type == type)
            {
                return true;
            }
        }
        return false;
    }

    public int getNotifyCount(NotifyType type)
    {
        int count = 0;
        foreach (NotifyItem item in notifyList)
        {
            if (item.type == type)
            {
                ++count;
            }
        }
        return count;
    }

    public List<T> getNotifyList<T>(NotifyType type)
    {
        List<T> list = new List<T>();
        foreach (NotifyItem item in notifyList)
        {
            if (item.type == type)
            {
                list.Add((T)item.arg);
            }
        }
        return list;
    }

    /// <summary>
    /// offset picks the nth notice of that type: with three GainHero notices, offset 1 returns the
    /// second. When none matches, default(T) is returned.
    /// </summary>
    public T getNotify<T>(NotifyType type, int offset = 0)
    {
        foreach (NotifyItem item in notifyList)
        {
            if (item.type == type)
            {
                if (offset == 0)
                {
                    return (T)item.arg;
                }
                --offset;
            }
        }
        return default(T);
    }

    /// <summary>
    /// Selects a notice the same way as getNotify but removes it, returning right after RemoveAt.
    /// </summary>
    public T popNotify<T>(NotifyType type, int offset = 0)
    {
        for (int i=0, len=notifyList.Count; i<len; ++i)
        {
            NotifyItem item = notifyList[i];
            if (item.type == type)
            {
                if (offset == 0)
                {
                    notifyList.RemoveAt(i);
                    return (T)item.arg;
                }
                --offset;
            }
        }
        return default(T);
    }

    public void clearNotify(NotifyType type)
    {
        // Walks backwards, so RemoveAt does not shift entries that have not been checked yet.
        for (int i = notifyList.Count - 1; i >= 0; --i)
        {
            NotifyItem item = notifyList[i];
            if (item.type == type)
            {
                notifyList.RemoveAt(i);
            }
        }
    }
}
