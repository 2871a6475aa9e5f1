/*
 * A list entry for a hero who may still be locked. It shows the hero's icon and name, and while
 * the hero's Escape flag is false it hides the name, and for one hide type swaps the icon,
 * according to escapeStatic.arg.
 */
using UnityEngine;
using static GameDefines;

public class LockedHeroListItem : MonoBehaviour
{
    public UISprite m_HeadIcon;
    public UILabel m_HeroName;

    private ActorData m_Data;
    #region IUIItem interface

    public ActorData LockHeroItemData
    {
        get
        {
            return m_Data;
        }
        set
        {
            m_Data = value;
            // Plain assignment replaces any handler already on the actor, so only the most
            // recently bound item refreshes; the setter dereferences the value, so null throws.
            m_Data.OnDataChangedEvent = OnDataChanged;
            OnDataChanged(0);
        }
    }

    // Use this for initialization
    void Awake()
    {
        // The item needs no Update, and its handler still runs on a disabled component.
        this.enabled = false;
    }

    #endregion IUIItem interface

    #region message handlers

    void OnDataChanged(int dataType, object param = null)
    {
        if (m_Data != null)
        {
            GHelper.setSprite(m_HeadIcon, m_Data.Static.icon);
            if (m_Data.Escape)
            {
                m_HeroName.text = m_Data.Name;
                m_HeadIcon.color = new Color(1, 1, 1, 1);
            }
            else
            {
                // This branch never sets the icon colour, so it keeps whatever colour it had
                // before.
                switch ((HideType)m_Data.escapeStatic.arg)
                {
                    case HideType.gray:
                        m_HeroName.text = m_Data.Name;
                        break;
                    case HideType.black:
                        m_HeroName.text = "?????";
                        break;
                    case HideType.xman:
                        m_HeroName.text = "?????";
                        GHelper.setSprite(m_HeadIcon, "xman");
                        break;
                    default:
                        m_HeroName.text = m_Data.Name;
                        break;
                }
            }
        }
    }

    #endregion message handlers
}
