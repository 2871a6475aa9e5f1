using UnityEngine;

/// <summary>
/// A dropped thing lying on the battlefield (DropManager): what it is, its id and how many. It is
/// picked up through DropManager.pickup.
/// </summary>
public class DropItem : MonoBehaviour
{
    public DropManager.DropType type;
    public int id;
    public int num;
}
