using UnityEngine;

/// <summary>
/// The small chat bar of the main city: a click opens ChatWindow; it hides while ChatWindow is open
/// and comes back when that closes (OpenState).
/// </summary>
public class ChatMiniWindow : Window
{
    // Set once the login's chat setup is received (GGameGateWay).
    public static bool mReceiveInit;

    public UILabel m_LastMsgLabel;

    public void OpenState()
    {
        showWindow(true);
    }

    void OnClick()
    {
        showWindow(false);
        WindowActor.Instance.RedirectToWindow("ChatWindow", WindowActor.JumpType.forward);
    }
}
