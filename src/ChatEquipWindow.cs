/// <summary>
/// Popup that picks an equip to show in a chat message; ChatWindow hands it the input the
/// equip's link is written into.
/// </summary>
public class ChatEquipWindow : WindowActor
{
	public WUIInput qge;
}
