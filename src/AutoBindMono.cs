using System.Reflection;
using UnityEngine;

/// <summary>
/// Base of views whose public component fields are bound, when left unset, to the child object
/// named after the field (searched at any depth) as the view wakes.
/// </summary>
public class AutoBindMono : MonoBehaviour
{
    void Awake()
    {
        Bind();
    }

    protected void Bind()
    {
        foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            bool isObject = f.FieldType == typeof(GameObject);
            if (!isObject && !typeof(Component).IsAssignableFrom(f.FieldType))
                continue;
            if ((f.GetValue(this) as Object) != null)
                continue;
            Transform child = FindDeep(transform, f.Name);
            if (child == null)
                continue;
            f.SetValue(this, isObject ? child.gameObject : child.GetComponent(f.FieldType));
        }
    }

    static Transform FindDeep(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
                return child;
            Transform found = FindDeep(child, name);
            if (found != null)
                return found;
        }
        return null;
    }
}
