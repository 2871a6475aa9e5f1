/// <summary>
/// States of a tween that bounces back (a mirrored play): Distort while it is pushed out of shape.
/// </summary>
public class TweenMirror
{
	public enum STATE
	{
		Normal = 0,
		Distort = 1,
	}
}
