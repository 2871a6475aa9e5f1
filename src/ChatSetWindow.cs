using UnityEngine;

/// <summary>
/// 聊天设置 panel that ChatWindow opens from its prefab; the panel's own toggles do the work.
/// </summary>
public partial class ChatSetWindow : MonoBehaviour
{
	public UIToggle strangerToggle;
}
