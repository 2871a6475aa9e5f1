/// <summary>
/// Result codes a request's reply handler receives; eSuccess is the reply without an error.
/// </summary>
public static class PktErrorNo
{
	public const int eSuccess = 0;
}
