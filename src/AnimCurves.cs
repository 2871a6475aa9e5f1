/*
 * Registers its curve with ACManager under acName when Awake runs.
 */
using UnityEngine;

/// <summary>
/// 挂在预设上的AnimationCurve
/// </summary>
public class AnimCurves : MonoBehaviour
{
    public string acName;
    public AnimationCurve ac = new AnimationCurve();

    void Awake()
    {
        ACManager.Instance.addAC(this);
    }
}
