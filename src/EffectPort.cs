/// <summary>
/// Render queues an effect can be played in (EffectManager.play's layer).
/// </summary>
public static class EffectPort
{
    /// <summary>
    /// Over the UI: the transparent queue that the UI is drawn in.
    /// </summary>
    public const int PORT_UI = 3000;
}
