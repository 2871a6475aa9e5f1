/*
 * Shows a dialogue choice. The caller sets the speaker text id and the photo, fills up to three
 * choice buttons with setChoose, then calls updateUI. Clicking a button passes that choice's index
 * to OnChoose and hides the window.
 */
using UnityEngine;

public class SitcomQuestionWindow : Window
{
    public const string NAME = "SitcomQuestionWindow";

    public UIImageButton[] m_Btns = new UIImageButton[3];
    public UILabel[] m_Text = new UILabel[6];

    public UILabel m_Name;
    public UITexture m_Photo;
    public TweenCtrl m_TweenClose;

    public delegate void OnChooseAction(int selectedIndex);
    public OnChooseAction OnChoose;
    public OnChooseAction onChooseAction { get { return OnChoose; } set { OnChoose = value; } }

    private string m_Talker;
    private string m_PhotoName;

    public int msgID
    {
        set
        {
            // The id is turned into text straight away, but the text reaches the name label only
            // when updateUI runs.
            m_Talker = GHelper.id2Str(value);
        }
    }
    public int textId { set { msgID = value; } }

    public string photo
    {
        set
        {
            m_PhotoName = value;
        }
    }
    public string textureName { set { photo = value; } }

    public void setChoose(int index, int chooseIndex, int talkTableID)
    {
        m_Btns[index].gameObject.SetActive(true);
        UIEventListener lis = UIEventListener.Get(m_Btns[index].gameObject);
        lis.onClick = onChooseClick;
        lis.parameter = chooseIndex;
        // The table text must contain a '|'. The part before the first '|' goes to label 2*index
        // and the rest to label 2*index+1, so button 1 fills labels 2 and 3.
        string[] strs = GHelper.id2Str(talkTableID).Split(new char[] { '|' }, 2);
        m_Text[2 * index].text = strs[0];
        m_Text[2 * index + 1].text = strs[1];
    }

    void onChooseClick(GameObject go)
    {
        int ide = (int)UIEventListener.Get(go).parameter;
        if (OnChoose != null)
        {
            OnChoose(ide);
        }
        hide();
    }

    void hide()
    {
        showWindow(false);
    }

    public void updateUI()
    {
        m_Name.text = m_Talker;
        if (!string.IsNullOrEmpty(m_PhotoName))
        {
            GHelper.setSprite(m_Photo, m_PhotoName);
        }
        m_TweenClose.PlayForward();
    }
}
