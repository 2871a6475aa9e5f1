/// <summary>
/// The states of an icon button, numbered as its tween's play mode: Normal is the button's tween
/// played forward.
/// </summary>
public class IconButton
{
	public enum ButtonState
	{
		Normal = 0,
	}
}
