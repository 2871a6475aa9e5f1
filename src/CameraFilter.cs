/*
 * Post-processes the camera image with a radial blur material and an area light material. With
 * both usable, the blur goes into a temporary texture that the area light renders to the
 * destination; with one, that one renders directly; with neither, the image is copied unchanged.
 */
using UnityEngine;

public class CameraFilter : MonoBehaviour
{
    public Material m_AreaLight = null;
    public Material m_RadialBlur = null;
    public bool lightEnabled=true;
    public bool blurEnabled=true;
    /// <summary>
    /// Usable only with an assigned material and the flag set; the setter changes just the flag.
    /// </summary>
    public bool LightEnabled
    {
        get
        {
            return m_AreaLight != null && lightEnabled; 
        }
        set
        {
            lightEnabled=value;
        }
    }
    public bool BlurEnabled
    {
        get
        {
            return m_RadialBlur != null && blurEnabled;
        }
        set
        {
            blurEnabled=value;
        }
    }
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if(BlurEnabled && LightEnabled) {
            RenderTexture texBlur = RenderTexture.GetTemporary(source.width, source.height, 0, source.format);

            Graphics.Blit(source, texBlur, m_RadialBlur);
            Graphics.Blit(texBlur, destination, m_AreaLight);

            RenderTexture.ReleaseTemporary(texBlur);
        } else if(BlurEnabled ^ LightEnabled) {
            Material mat=BlurEnabled?m_RadialBlur:m_AreaLight;
            Graphics.Blit(source,destination,mat);
        } else
            Graphics.Blit(source, destination);
    }
}
