/*
 * Copies the camera image into a temporary texture, renders it through the colour-adjust material
 * with every pass (pass -1) into a second one, frees the first, then copies the result to the
 * destination.
 */
using UnityEngine;

public class ColorAdjustFilter : MonoBehaviour {

    public Material m_ColorAdjust = null;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        RenderTexture tex = RenderTexture.GetTemporary(source.width,source.height, source.depth, source.format);
        Graphics.Blit(source, tex);

        RenderTexture tex2 = RenderTexture.GetTemporary(tex.width,tex.height, tex.depth, tex.format);

        Graphics.Blit(tex, tex2, m_ColorAdjust, -1);

        RenderTexture.ReleaseTemporary(tex);
        tex = tex2;
        tex2 = null;

        Graphics.Blit(tex, destination);

        RenderTexture.ReleaseTemporary(tex);
    }
}
