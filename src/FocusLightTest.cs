/*
 * Renders the camera image through the material, all passes, into a temporary texture, then copies
 * that to the destination.
 */
using UnityEngine;

public class FocusLightTest : MonoBehaviour {

    public Material material = null;

    void OnRenderImage(RenderTexture source, RenderTexture destination) 
    {
        RenderTexture tex = RenderTexture.GetTemporary(source.width,source.height, 0, source.format);

        Graphics.Blit(source, tex, material, -1);
        Graphics.Blit(tex, destination);

        RenderTexture.ReleaseTemporary(tex);
    }
}
