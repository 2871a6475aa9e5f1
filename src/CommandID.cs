/// <summary>
/// Ids of the dialogs that code closes by answering them (MsgCenter.Submit): CLOSE_WINDOW is the
/// dialog the batch decompose runs in. Numbered from 1.
/// </summary>
public static class CommandID
{
	public const int CLOSE_WINDOW = 1;
}
