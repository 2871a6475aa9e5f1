/*
 * A grid row showing one hero in an arena list. Assigning Hero fills the role icon, level, head
 * icon, name and rounded-up force from the ActorData, and skips any widget that is not assigned.
 * IsChallenging shows or hides the next-challenge label. When it is false, it publishes the hero's
 * ID and job to TaskDataProvider and then builds that label's text from text entry 240127. The
 * alias properties forward to Hero, IsChallenging and m_ItemView.
 */
using UnityEngine;

using ElviTix.Common;

public class ArenaHeroListItem : GridItem
{
    public ItemView m_ItemView;
    public UISprite m_SprRole;
    public UILabel m_LblLevel;
    public UILabel m_LblName;
    public UILabel m_LblForce;
    public UILabel m_LblNextChallengeTime;

    ActorData m_Hero;
    //英雄是否能够挑战
    bool m_IsCahllenging;

    public ActorData Hero
    {
        get { return m_Hero; }
        set
        {
            // Assigning null stores null but leaves the widgets showing the previous hero.
            m_Hero = value;
            if (m_Hero != null)
            {
                if (m_SprRole)
                {
                    GHelper.setSprite(m_SprRole, Formatter.ReflectJobIconSpr(m_Hero.mjobType));
                }
                if (m_LblLevel)
                {
                    // Shows mHeroNextLv after "Lv", e.g. 12 gives "Lv12".
                    m_LblLevel.text = "Lv" + m_Hero.mHeroNextLv;
                }
                if (m_ItemView)
                {
                    m_ItemView.SetHero(m_Hero, false); 
                }
                if (m_LblName)
                {
                    m_LblName.text = m_Hero.mStrName;
                }
                if (m_LblForce)
                {
                    // Force is rounded up, e.g. 1234.2 shows as 1235.
                    m_LblForce.text = Mathf.CeilToInt(HeroToolkit.TheHeroForce(m_Hero)).ToString();
                }
            }
        }
    }

    // The item under the names callers use.
    public ActorData Data { get { return Hero; } set { Hero = value; } }
    public ActorData m_DataPet { get { return Hero; } set { Hero = value; } }
    public bool CanShow { get { return IsChallenging; } set { IsChallenging = value; } }
    public bool enableSelect { get { return IsChallenging; } set { IsChallenging = value; } }
    public ItemView HeroHeadIcon { get { return m_ItemView; } }
    public ItemView m_Head { get { return m_ItemView; } }

    public bool IsChallenging
    {
        get { return m_IsCahllenging; }
        set
        {
            // With no hero the item always counts as challengeable. That hides the time label and
            // keeps the Hero dereferences below from running.
            m_IsCahllenging = Hero == null ? true : value;
            if (m_LblNextChallengeTime)
            {
                m_LblNextChallengeTime.gameObject.SetActive(!m_IsCahllenging);
            }
            if (!m_IsCahllenging && m_LblNextChallengeTime)
            {
                // The hero ID and job are set before the text lookup and template fill, so the
                // template can read them.
                TaskDataProvider.Instance.SetData("AHeroID", Hero.mnHeroID);
                TaskDataProvider.Instance.SetData("AJob", (int)Hero.mjobType);
                string strDst = Strings.LookUpDictionary(240127, new string[0]);
                m_LblNextChallengeTime.text = Strings.DefaultComplateStr(strDst);
            }
        }
    }
}
