/*
 * Shows a title and body text in a popup window. ShowItem packs both strings into one message,
 * sends it to the window manager and then jumps to the window. OnRecievedMsg decodes that message
 * into the two labels.
 */
using UnityEngine;

public class ItemDetailPopup : WindowActor
{
    public override string qmi
    {
        get { return "ItemDetailPopup"; }
    }

	public ButtonAgent closeButton;
	////////////////////////
	// variables
    public UILabel titleLabel;
    public UILabel contentLabel;

	
	////////////////////////
	// Functions
    public static void ShowItem(string title, string content, WindowActor.JumpType jumpType)
    {
		// Verbatim string, so doubled quotes are literal: title "A" and content "B" give
		// title?"A":"B".
		string mMsg = string.Format(@"title?""{0}"":""{1}""", title, content);
		
        // The message is sent before the jump that opens the window.
        WindowActor.wndMgr.SendMessage("ItemDetailPopup", mMsg, false);
        WindowActor.wndMgr.JumpToWindow("ItemDetailPopup", jumpType);
    }

    protected override void OnRecievedMsg(string msg)
    {
        titleLabel.text = Strings.DecodeString(msg, new string[] { "title=true" });
        contentLabel.text = Strings.DecodeString(msg, new string[] { "title=false" });

        // After the label text changes, the UIResize, if one exists among the children, is marked
        // dirty so its layout is updated.
        UIResize resize = base.GetComponentInChildren<UIResize>();

        if (resize != null)
        {
            resize.Dirty = true;
        }
    }

    void OnClick()
    {
        WindowActor.wndMgr.JumpToWindow(null, WindowActor.JumpType.forback);
    }
}
