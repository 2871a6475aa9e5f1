/// <summary>
/// The battle line the player is on: the single line, the cross-server line, the sky line, or
/// asleep (no line). Head bars pick their look from it.
/// </summary>
public enum CurLineMode
{
	LINE_ONE,
	LINE_CROSS,
	LINE_SKY,
	LINE_SLEEP,
}
