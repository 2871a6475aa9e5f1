using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of copies of one template component, made on demand: buffer[i] is the i-th copy,
/// under the template's parent; Release destroys them all.
/// </summary>
public class ObjectListBuffer<T> where T : Component
{
    T template;
    List<T> items = new List<T>();

    public ObjectListBuffer(T template)
    {
        this.template = template;
    }

    // Makes room for count copies; they are made when first asked for.
    public void Init(int count)
    {
        items.Capacity = Mathf.Max(items.Capacity, count);
    }

    public int Count { get { return items.Count; } }

    public T this[int index]
    {
        get
        {
            while (items.Count <= index)
                items.Add(null);
            if (items[index] == null && template != null)
            {
                GameObject go = (GameObject)Object.Instantiate(template.gameObject);
                go.transform.parent = template.transform.parent;
                go.transform.localScale = template.transform.localScale;
                go.name = template.name + index;
                items[index] = go.GetComponent<T>();
            }
            return items[index];
        }
    }

    public void Release()
    {
        foreach (T item in items)
        {
            if (item != null)
                Object.Destroy(item.gameObject);
        }
        items.Clear();
    }
}
