/*
 * Two small collections: ObjectList wraps a list and reads it by index, clamping to the last item,
 * and OrderedDictionary keeps keys and values in two parallel lists so entries stay in insertion
 * order and can be reached by key or by position. Every key lookup is a linear IndexOf, so each
 * keyed call costs time in proportion to the number of entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectList<T> : System.Collections.IEnumerable
{
    private List<T> values;

    public ObjectList(params T[] defaultStates)
    {
        values = new List<T>(defaultStates);
    }

    public int count
    {
        get { return values.Count; }
    }

    public void Add(params T[] states)
    {
        values.AddRange(states);
    }

    public T Get(int index)
    {
        if (values.Count > 0)
        {
            // Only the upper end is clamped: with three items Get(7) returns the item at index 2,
            // while a negative index reaches the list unchanged and throws.
            return values[Mathf.Min(index, values.Count - 1)];
        }
        return default(T);

    }

    public System.Collections.IEnumerator GetEnumerator()
    {
        return values.GetEnumerator();
    }
}

///ref https://github.com/mono/ext-dotnet/blob/master/TypeSystem/OrderedDictionary.cs
///编辑器需要,单次编辑的对象不会太多
public class OrderedDictionary<TKey, TValue>
{
    /// <summary>
    /// mKeys[i] and mValues[i] form one entry; every method that adds or removes touches both lists
    /// at the same index so they stay aligned.
    /// </summary>
    private List<TKey> mKeys = new List<TKey>();

    private List<TValue> mValues = new List<TValue>();

    public bool ContainsKey(TKey key)
    {
        return mKeys.Contains(key);
    }

    public bool ContainsValue(TValue value)
    {
        return mValues.Contains(value);
    }

    public TValue this[TKey key]
    {
        get
        {
            int temp = mKeys.IndexOf(key);
            if (temp >= 0)
                return mValues[temp];
            else
                return default(TValue);
        }

        set
        {
            int temp = mKeys.IndexOf(key);

            // An existing key keeps its position and only its value is replaced; a new key is
            // appended, so the indexes of earlier entries never shift.
            if (temp >= 0)
            {
                mValues.RemoveAt(temp);
                mValues.Insert(temp, value);
            }
            else
            {
                mKeys.Add(key);
                mValues.Add(value);
            }
        }
    }

    public int Count
    {
        get { return mKeys.Count; }
    }

    public void Clear()
    {
        mKeys.Clear();
        mValues.Clear();
    }

    public void SetValueAt(int index, TValue value)
    {
        // An index at or past the end is ignored rather than appended.
        if (index < mValues.Count)
        {
            mValues.RemoveAt(index);
            mValues.Insert(index, value);
        }
    }

    public TKey KeyAt(int index)
    {
        return mKeys[index];
    }

    public List<TKey> ListOfKeys
    {
        // Returns a copy, so callers can change it without touching the dictionary; Keys, Values
        // and ListOfValues copy likewise.
        get { return new List<TKey>(mKeys); }
    }


    public TKey[] Keys
    {
        get { return mKeys.ToArray(); }
    }

    public TValue ValueAt(int index)
    {
        return mValues[index];
    }

    public List<TValue> ListOfValues
    {
        get { return new List<TValue>(mValues); }
    }

    public TValue[] values { get { return Values; } }
    public int count { get { return Count; } }
    public TValue[] Values
    {
        get { return mValues.ToArray(); }
    }

    public int IndexOfKey(TKey key)
    {
        return mKeys.IndexOf(key);
    }

    public int IndexOfValue(TValue value)
    {
        return mValues.IndexOf(value);
    }

    public bool Remove(TKey key)
    {
        int index = mKeys.IndexOf(key);
        if (index >= 0)
        {
            mKeys.RemoveAt(index);
            mValues.RemoveAt(index);
            return true;
        }
        return false;
    }

    public void RemoveAt(int index)
    {
        mKeys.RemoveAt(index);
        mValues.RemoveAt(index);
    }

    public bool TryGetValue(TKey key, out TValue value)
    {
        int temp = mKeys.IndexOf(key);
        if (temp >= 0)
        {
            value = mValues[temp];
            return true;
        }
        value = default(TValue);
        return false;
    }
}
