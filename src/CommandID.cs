/// <summary>
/// Ids of the dialogs that code closes by answering them (MsgCenter.Submit): CLOSE_WINDOW is the
/// dialog the batch decompose runs in, the bag's break-up message (MsgConfig 28).
/// </summary>
public static class CommandID
{
	public const int CLOSE_WINDOW = 28;
}
