using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "EventMask" object of the Launch scene: while shown it covers the screen and takes every
/// click, except inside the mask areas (holes) that a guide opens; a caught click goes to
/// onCatchClick.
/// </summary>
public class EventMsk : MonoBehaviour
{
    public delegate void OnCatchClick();
    public OnCatchClick onCatchClick;

    List<Bounds> maskAreas = new List<Bounds>();

    public void show(bool b)
    {
        gameObject.SetActive(b);
    }

    public void clear()
    {
        maskAreas.Clear();
        onCatchClick = null;
    }

    public void addMaskArea(Vector3 center, Vector3 size)
    {
        maskAreas.Add(new Bounds(center, size));
    }

    public Bounds getMaskArea(int index)
    {
        return maskAreas[index];
    }

    public List<Bounds> getMaskAreas()
    {
        return maskAreas;
    }

    // A click outside every hole is caught.
    void OnClick()
    {
        if (onCatchClick != null)
            onCatchClick();
    }
}
