/*
 * Drives full-screen post effects on the attached camera by putting a shader material in place and
 * animating its properties over time. Each public play method enables the component and makes a
 * new material only when the current one uses a different shader. It then starts a coroutine that
 * updates shader properties once per frame until the duration passes, writes the end value and
 * invokes onComplete. OnRenderImage sends each rendered frame through that material. All
 * coroutines read the single material field, so starting an effect with a different shader also
 * changes what any still-running coroutine writes to.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SitcomCameraFilter : MonoBehaviour
{
    public delegate void OnComplete();

    /// <summary>
    /// Read when a coroutine ends, so whatever callback is assigned at that moment is the one
    /// invoked; every effect shares this one field.
    /// </summary>
    public OnComplete onComplete;

    private Material material;

    /// <summary>
    /// Set to true by each play method; OnRenderImage checks it to decide whether frames pass
    /// through the material.
    /// </summary>
    private bool useMaterial = true;

    public void playRadiaBlur(Vector2 center, float fromDistance, float toDistance, float duration)
    {
        enabled = true;
        // Reuses the existing material when it already has this shader, so a repeated call keeps
        // the earlier property values instead of rebuilding the material.
        if ((material == null) || (!material.shader.name.Equals("ImageEffect/RadialBlur")))
        {
            useMaterial = true;
            material = new Material(Shader.Find("ImageEffect/RadialBlur"));
        }
        StartCoroutine(radiaBlurAnimation(center, fromDistance, toDistance, duration));
    }

    private IEnumerator radiaBlurAnimation(Vector2 center, float fromDistance, float toDistance, float duration)
    {
        Vector4 centerVector = default(Vector4);
        // A zero-second wait resumes the coroutine on a later frame, so properties update about
        // once per frame.
        WaitForSeconds wait = new WaitForSeconds(0f);
        // Progress runs from 0 toward 1. For example, fromDistance 0 and toDistance 1 over 2
        // seconds gives _Dis 0.25 at 0.5 seconds. A duration of zero or less skips the loop and
        // jumps straight to the final value.
        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            float progress = time / duration;
            material.SetFloat("_Strength", 3f);
            material.SetFloat("_Dis", fromDistance + progress * (toDistance - fromDistance));
            centerVector.x = center.x;
            centerVector.y = center.y;
            material.SetVector("_Center", centerVector);
            yield return wait;
        }
        // The loop stops before progress reaches 1, so the exact end distance is written here
        // before onComplete runs.
        material.SetFloat("_Dis", toDistance);
        if (onComplete != null)
        {
            onComplete.Invoke();
        }
    }

    public void playBlur(float fromSpread, float toSpread, float duration)
    {
        enabled = true;
        if ((material == null) || (!material.shader.name.Equals("Hidden/FastBlur")))
        {
            useMaterial = true;
            material = new Material(Shader.Find("Hidden/FastBlur"));
        }
        StartCoroutine(blurAnimation(fromSpread, toSpread, duration));
    }

    private IEnumerator blurAnimation(float fromSpread, float toSpread, float duration)
    {
        Vector4 parameter = default(Vector4);
        WaitForSeconds wait = new WaitForSeconds(0f);
        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            float progress = time / duration;
            parameter.x = fromSpread + progress * (toSpread - fromSpread);
            // The y component holds the negated spread, so a spread of 2 is stored as (2, -2).
            parameter.y = -parameter.x;
            material.SetVector("_Parameter", parameter);
            yield return wait;
        }
        parameter.x = toSpread;
        parameter.y = -parameter.x;
        material.SetVector("_Parameter", parameter);
        if (onComplete != null)
        {
            onComplete.Invoke();
        }
    }

    public void playFlicker(Color color, float duration, int count)
    {
        enabled = true;
        if ((material == null) || (!material.shader.name.Equals("ImageEffect/ColorAdjust")))
        {
            useMaterial = true;
            material = new Material(Shader.Find("ImageEffect/ColorAdjust"));
        }
        StartCoroutine(flickerAnimation(color, duration, count));
    }

    private IEnumerator flickerAnimation(Color color, float duration, int count)
    {
        // Alpha is cleared so that only the colour's RGB is sent; the strength is carried by
        // _DecalIntensity instead.
        color.a = 0f;
        float intensity = 5f;
        WaitForSeconds wait = new WaitForSeconds(0f);
        for (int i = 0; i < count; i++)
        {
            float strength;
            for (float time = 0f; time < duration; time += Time.deltaTime)
            {
                // Even passes ramp up and odd passes ramp down. With count 3 and peak intensity 5
                // this gives 0 to 5, then 5 to 0, then 0 to 5, and halfway through an even pass
                // the intensity is 2.5.
                strength = (i % 2 != 0 ? 1f - time / duration : time / duration);
                material.SetColor("_DecalColor", color);
                material.SetFloat("_DecalIntensity", intensity * strength);
                yield return wait;
            }
        }
        // Unlike the other coroutines, this one disables the component when it is done, which
        // stops OnRenderImage from being called.
        enabled = false;
        if (onComplete != null)
        {
            onComplete.Invoke();
        }
    }

    public void playFade(bool fadeIn, float duration)
    {
        enabled = true;
        if ((material == null) || (!material.shader.name.Equals("ImageEffect/Fade")))
        {
            useMaterial = true;
            material = new Material(Shader.Find("ImageEffect/Fade"));
        }
        StartCoroutine(fadeAnimation(fadeIn, duration));
    }

    private IEnumerator fadeAnimation(bool fadeIn, float duration)
    {
        float time = 0f;
        WaitForSeconds wait = new WaitForSeconds(0f);
        if (fadeIn)
        {
            while (time < duration)
            {
                float alpha = time / duration;
                // This fade uses unscaled time, so it advances even when Time.timeScale is 0.
                // Alpha is taken before time advances, so a fade-in shows 0 on its first frame.
                time += Time.unscaledDeltaTime;
                material.SetFloat("_Alpha", alpha);
                yield return wait;
            }
            material.SetFloat("_Alpha", 1f);
        }
        else
        {
            while (time < duration)
            {
                float alpha = 1f - time / duration;
                time += Time.unscaledDeltaTime;
                material.SetFloat("_Alpha", alpha);
                yield return wait;
            }
            material.SetFloat("_Alpha", 0f);
        }
        if (onComplete != null)
        {
            onComplete.Invoke();
        }
    }

    public void playFade(AnimationCurve curve, float duration)
    {
        enabled = true;
        if ((material == null) || (!material.shader.name.Equals("ImageEffect/Fade")))
        {
            useMaterial = true;
            material = new Material(Shader.Find("ImageEffect/Fade"));
        }
        StartCoroutine(fadeAnimation(curve, duration));
    }

    private IEnumerator fadeAnimation(AnimationCurve curve, float duration)
    {
        WaitForSeconds wait = new WaitForSeconds(0f);
        // Progress from 0 to 1 samples the curve, so the curve's own values set the alpha range;
        // the final Evaluate(1) pins the end value.
        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            float progress = time / duration;
            material.SetFloat("_Alpha", curve.Evaluate(progress));
            yield return wait;
        }
        material.SetFloat("_Alpha", curve.Evaluate(1f));
        if (onComplete != null)
        {
            onComplete.Invoke();
        }
    }

    /// <summary>
    /// Runs after the camera renders while the component is enabled; the blit applies the current
    /// material's shader to the whole frame.
    /// </summary>
    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (useMaterial)
        {
            Graphics.Blit(source, destination, material);
        }
        else
        {
            Graphics.Blit(source, destination);
        }
    }
}
