/// <summary>
/// Panel depths of the windows that stand above the others: the message window sits between the
/// message display (3000) and the notifications (4000).
/// </summary>
public enum EnumDepth
{
	MessageWindow = 3500,
}
