using UnityEngine;

/// <summary>
/// Object-tree helpers the windows call on GameObject and Transform: finding a descendant by name,
/// re-parenting a loaded view, setting the layer or particle size of a whole tree, clearing a node.
/// </summary>
public static class GameObjectExtensions
{
    /// <summary>
    /// The first descendant (depth first, the object itself excluded) with this name; null when none.
    /// </summary>
    public static GameObject FindChildByName(this GameObject go, string name)
    {
        Transform found = FindChild(go.transform, name);
        return found != null ? found.gameObject : null;
    }

    /// <summary>
    /// The component T of the descendant with this name; null when there is no such descendant or
    /// it has no T.
    /// </summary>
    public static T FindChildByNameWithType<T>(this GameObject go, string name) where T : Component
    {
        GameObject child = go.FindChildByName(name);
        return child != null ? child.GetComponent<T>() : null;
    }

    static Transform FindChild(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindChild(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Puts the object under parent with this name and a unit local transform.
    /// </summary>
    public static void ResetGameObj(this GameObject go, Transform parent, string name)
    {
        go.name = name;
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
    }

    public static void SetLayerRecursively(this GameObject go, int layer)
    {
        go.layer = layer;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.SetLayerRecursively(layer);
        }
    }

    /// <summary>
    /// Multiplies the start size and speed of every particle system in the tree by scale.
    /// </summary>
    public static void SetParticleScaleRecursively(this GameObject go, float scale)
    {
        foreach (ParticleSystem ps in go.GetComponentsInChildren<ParticleSystem>(true))
        {
            ps.startSize *= scale;
            ps.startSpeed *= scale;
        }
    }

    /// <summary>
    /// Destroys every child of the node; the node itself stays.
    /// </summary>
    public static void DestoryChildren(this Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(parent.GetChild(i).gameObject);
        }
    }
}
