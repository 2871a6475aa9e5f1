/*
 * Notice board window that shows the game logic's notice text in a plain label, a rich-text view,
 * or both, depending on which are bound. Both close buttons share onClose, which closes the window
 * and removes it from the window manager's sequence.
 */
using UnityEngine;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using com.google.flatbuffers;

/// <summary>
/// @purpose:公告板信息窗口
/// </summary>
public class NoticeBoardWindow : WindowActor
{
    public const string WINDOW_NAME = "NoticeBoardWindow";
    public override string WindowName
    {
        get { return WINDOW_NAME; }
    }
    public UILabel Title;
    public UILabel Content;
    public UIButton closeButton;
    public NGUIRichText richText;
    public UIButton otherCloseButton;
    protected override void Start()
    {
        base.Start();
        UIEventListener.Get( closeButton.gameObject ).onClick = onClose;
        UIEventListener.Get( otherCloseButton.gameObject ).onClick = onClose;
        if( Content )
        {
            Content.text = GGameLogic.Singleton.noticeBoardContent;
            // Called after the text is set, so the collider follows the new content.
            Content.ResizeCollider();
        }
        if( richText )
        {
            richText.RequestText( GGameLogic.Singleton.noticeBoardContent );
        }
    }
    void onClose( GameObject go )
    {
        closeWindow();
        WindowActor.CurrentWindowManager.RemoveWinFromSequence( WINDOW_NAME );
    }
}
