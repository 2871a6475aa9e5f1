using UnityEngine;

/// <summary>
/// The small chat bar of the main city: it shows the last chat line; a click opens ChatWindow; it
/// hides while ChatWindow is open and comes back when that closes (OpenState).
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

    protected override void Start()
    {
        base.Start();
        DataManager.Instance.chatData.onChange += OnChat;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        DataManager.Instance.chatData.onChange -= OnChat;
    }

    // A new chat line shows as its sender's name and the text of its elements ("§" and a kind digit each).
    void OnChat(int msgId, object data)
    {
        ChatData.Message msg = data as ChatData.Message;
        if (msgId != (int)ChatData.Message.Msg.eMsgNewContent || msg == null)
            return;
        string text = string.Empty;
        foreach (string element in msg.content.Split('§'))
        {
            if (element.Length > 1)
                text += element.Substring(1);
        }
        m_LastMsgLabel.text = string.IsNullOrEmpty(msg.name) ? text : msg.name + ": " + text;
    }

    void OnClick()
    {
        showWindow(false);
        WindowActor.Instance.RedirectToWindow("ChatWindow", WindowActor.JumpType.forward);
    }
}
