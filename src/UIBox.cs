using UnityEngine;

/// <summary>
/// The box a model shown in a window takes (its renderers' bounds, in the model's local space):
/// windows stand the model on a mount by the box's bottom centre and give it a collider of the
/// box's size to be clicked.
/// </summary>
public class UIBox : MonoBehaviour
{
    public Vector3 center = Vector3.zero;
    public Vector3 size = Vector3.one;

    /// <summary>
    /// Measures the box again from the renderers under the model.
    /// </summary>
    public void ValidateThis()
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        if (renderers.Length == 0)
        {
            return;
        }
        Bounds bounds = renderers[0].bounds;
        for (int i = 1; i < renderers.Length; i++)
        {
            bounds.Encapsulate(renderers[i].bounds);
        }
        center = transform.InverseTransformPoint(bounds.center);
        size = bounds.size;
    }

    /// <summary>
    /// The box centre, in world space or (local) in the model's space.
    /// </summary>
    public Vector3 CenterPostion(bool local)
    {
        return local ? center : transform.TransformPoint(center);
    }

    /// <summary>
    /// Where the model stands when the bottom centre of its box is at pos (world space, or the
    /// local position under the model's parent).
    /// </summary>
    public Vector3 PosOnBottomCenter(Vector3 pos, bool world)
    {
        Vector3 bottom = center - new Vector3(0, size.y * 0.5f, 0);
        Vector3 offset = transform.TransformPoint(bottom) - transform.position;
        Vector3 result = pos - offset;
        if (!world && transform.parent != null)
        {
            result = transform.parent.InverseTransformPoint(result);
        }
        return result;
    }

    /// <summary>
    /// Moves the model so the bottom centre of its box is at pos.
    /// </summary>
    public void SetBottomCenter(Vector3 pos)
    {
        transform.position = PosOnBottomCenter(pos, true);
    }

    /// <summary>
    /// The model's box collider, added when missing, sized to the box.
    /// </summary>
    public BoxCollider GetOrAddCollider()
    {
        BoxCollider collider = GetComponent<BoxCollider>();
        if (collider == null)
        {
            collider = gameObject.AddComponent<BoxCollider>();
        }
        collider.center = center;
        collider.size = size;
        return collider;
    }
}
