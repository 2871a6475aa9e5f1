/// <summary>
/// What the draw-card activity's confirm box asks for.
/// </summary>
public enum DrawCardType
{
	DrawOnce,
	ResetCard,
}
