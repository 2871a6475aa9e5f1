using UnityEngine;

/// <summary>
/// 聊天设置 panel that ChatWindow opens from its prefab; the panel's own toggles do the work.
/// </summary>
public class ChatSetWindow : MonoBehaviour
{
	public UIToggle strangerToggle;

	/// <summary>
	/// Shows the stranger switch the server last sent.
	/// </summary>
	public void InitStateInfo()
	{
		if (strangerToggle)
			strangerToggle.value = PlayerManager.GetInstance().mStrangerSwitch;
	}
}
