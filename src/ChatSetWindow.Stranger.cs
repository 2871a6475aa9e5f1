/// <summary>
/// The chat settings panel's stranger switch, shown from the player's state.
/// </summary>
public partial class ChatSetWindow
{
	/// <summary>
	/// Shows the stranger switch the server last sent.
	/// </summary>
	public void InitStateInfo()
	{
		if (strangerToggle)
			strangerToggle.value = PlayerManager.GetInstance().mStrangerSwitch;
	}
}
