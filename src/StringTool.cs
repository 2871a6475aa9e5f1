/// <summary>
/// Text helpers of the rich text: an enum value named by its text (MainToolkit.TryCaseEnum).
/// </summary>
public static class StringTool
{
	public static bool TryCaseEnum<T>(string name, out T value)
	{
		return MainToolkit.TryCaseEnum<T>(name, out value);
	}
}
