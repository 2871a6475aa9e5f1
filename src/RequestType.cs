/// <summary>
/// What the draw-card activity asks the server for.
/// </summary>
public enum RequestType
{
	initialize,
	drawCard,
	Reset,
}
