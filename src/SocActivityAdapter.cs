/*
 * Builds the gang activity window. Start sets the gang-level selector, fills the activity grid
 * with ruin icons and checks gang membership. A member gets a quit_member listener, and a
 * non-member causes the social window to close at once. The listener is removed in OnDestroy. When
 * the local player leaves the gang, the window closes.
 */
using ElviTix.Sociaty;
using UnityEngine;

using System;

/// <summary>
/// 帮派活动窗口adapter
/// </summary>
public class SocActivityAdapter : WindowAdapter
{
    /// <summary>
    /// 帮派等级
    /// </summary>
    public BinaryControl mSocLvCtrl;

    public GridSupport mActivityGrid;

    /// <summary>
    /// Resource paths of the icons; falls back to a single default path when empty.
    /// </summary>
    public string[] mRuinsIconNames;

    void Start()
    {
        if (mSocLvCtrl)
        {
            // Players without a gang get selection 0.
            mSocLvCtrl.Select = SociatyManager.HasGang ? SociatyManager.Instance.MyGang.GangInfo.MyLv : 0;
        }
        if (mRuinsIconNames == null || mRuinsIconNames.Length == 0)
        {
            // Ensures there is at least one path, so the loop below has a first icon to try.
            mRuinsIconNames = new string[1];
            mRuinsIconNames[0] = "UI/UI_SocActive_Ruins";
        }
        if (mActivityGrid)
        {
            // The grid always gets at least 6 entries. With 2 names, slots 0–1 load assets and
            // slots 2–5 use DefaultItem; with 8 names, 8 entries are added.
            int iconCount = Mathf.Max(6, mRuinsIconNames.Length);
            for (int i = 0; i < iconCount; i++)
            {
                UnityEngine.Object icon = null;
                if (i < mRuinsIconNames.Length)
                {
                    icon = ResManager.Instance.loadAssetSync(mRuinsIconNames[i], ResManager.ResideType.None);
                }
                // Covers both a failed load and slots beyond the name list.
                if (!icon)
                {
                    icon = mActivityGrid.DefaultItem;
                }
                mActivityGrid.AddItem("ruins", icon);
            }
            mActivityGrid.Reposition(true, false);
        }
        // An OpenDate of 0 is treated as not being in a gang, so no listener is registered in that
        // case.
        if (SociatyManager.Instance.MyMember.OpenDate == 0)
        {
            WindowActor.Instance.CloseWindowTotally(WindowID.panelDefinedSocial, false);
        }
        else
        {
            SociatyManager.Instance.AddEventListener(Event_QuitGang, GangEvent.quit_member);
        }
    }
    void OnDestroy()
    {
        // Guards against the manager already being gone at teardown.
        if (SociatyManager.Instance != null)
        {
            SociatyManager.Instance.RemoveEventListener(Event_QuitGang, GangEvent.quit_member);
        }
    }

    void Event_QuitGang(GangEvent type, object target, params object[] args)
    {
        // The quitting member is expected in args[0]; other members leaving leave the window open.
        GangMember actor = args[0] as GangMember;
        if (actor != null && actor.IsMe)
        {
            WindowActor.Instance.CloseWindowTotally(WindowID.panelDefinedSocial, false);
        }
    }
}
