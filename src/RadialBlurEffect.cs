/*
 * Renders the camera image through the radial blur material, only when one is assigned.
 */
using UnityEngine;

public class RadialBlurEffect : MonoBehaviour {

    public Material m_RadialBlur = null;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if(null != m_RadialBlur) {
            Graphics.Blit(source, destination, m_RadialBlur);
        }
    }
}
