/*
 * A window for picking a pet (PetData with artifact info) for one of several modes. ArtifactFilter
 * must run before the window starts: it groups the pet manager's pets by name and keeps the best
 * pet of each name in the static FilteredArtifacts. On Start the window reads its mode from UIStat
 * and fills the grid from that list. It preselects the pet stored for the mode, or else a default,
 * and sorts the rows by quality and level. Tapping the selected row again opens a details popup.
 * Yes writes the choice to the mode's store and goes back, and on destroy an FB_Stroy choice is
 * saved to player data.
 */
using System;
using System.Collections.Generic;
using ElviTix.Common;

using UnityEngine;

public class ArtifactChooseWindow : WindowActor
{
    public const string WindowName = "ArtifactChooseWindow";

    /// <summary>
    /// Callers put an ArtifactChoseType into UIStat under this key before opening the window; Start
    /// reads it.
    /// </summary>
    public const string ChooseTypeKey = WindowName + ".ChooseType";

    /// <summary>
    /// UIStat key for the Arena mode's chosen artifactID. It is read when the window opens and
    /// written when Yes is clicked.
    /// </summary>
    public const string ChosenArtifactKey = WindowName + ".ChosenArtifact";

    //选择战宠类型
    public enum ArtifactChoseType
    {
        /// <summary>
        /// none, and any mode without a case in InitWindow, preselects artifactID 0.
        /// </summary>
        none,
        Arena,  //竞技场
        FB_Stroy,   //副本
        ArenaUsual, //竞技场阵容
        Copy, //新阵容副本
        GodsWars,//新阵容上神战
    }

    /// <summary>
    /// Sorts by petQuality, then lvl, both descending.
    /// </summary>
    public class ArtifactCompare : IComparer<PetData>
    {
        /// <summary>
        /// A negative result puts x first. E.g. quality 5 against 3 gives 3 - 5 = -2, so the higher
        /// quality leads; equal qualities fall back to lvl in the same way.
        /// </summary>
        public int Compare(PetData x, PetData y)
        {
            if (x.petQuality != y.petQuality)
            {
                return y.petQuality - x.petQuality;
            }
            return y.lvl - x.lvl;
        }
    }

    public class ArtifactGridCompare : IComparer<GridItem>
    {
        /// <summary>
        /// Same order as ArtifactCompare, applied through each grid item's m_PetData; both items
        /// must be ArtifactGridItem.
        /// </summary>
        public int Compare(GridItem x, GridItem y)
        {
            ArtifactGridItem artifactX = x as ArtifactGridItem;
            ArtifactGridItem artifactY = y as ArtifactGridItem;
            if (artifactX.m_PetData.petQuality != artifactY.m_PetData.petQuality)
            {
                return artifactY.m_PetData.petQuality - artifactX.m_PetData.petQuality;
            }
            return artifactY.m_PetData.lvl - artifactX.m_PetData.lvl;
        }
    }

    public GridSupport m_Grid;
    public ButtonAgent m_BtnYes;
    public UILabel m_LblTitle;

    /// <summary>
    /// Rebuilt by ArtifactFilter; maps each petName to every pet with that name.
    /// </summary>
    static public Dictionary<string, List<PetData>> ArtifactGroups = new Dictionary<string, List<PetData>>();

    /// <summary>
    /// Holds one pet per name after ArtifactFilter; the three properties below all return this same
    /// list.
    /// </summary>
    static public List<PetData> FilteredArtifacts = new List<PetData>();
    static public List<PetData> SortedList { get { return FilteredArtifacts; } }
    static public List<PetData> petList { get { return FilteredArtifacts; } }
    static public List<PetData> candidatePetList { get { return FilteredArtifacts; } }

    /// <summary>
    /// Index in FilteredArtifacts of the preselected pet; -1 until InitWindow finds one.
    /// </summary>
    private int m_SelectedIndex;
    /// <summary>
    /// The index last handled by OnArtifactSelect, used to tell a repeat tap from a new choice; -1
    /// means none yet.
    /// </summary>
    private int m_LastSelectIndex;

    public override string qmi
    {
        get { return WindowName; }
    }

    private ArtifactGridItem m_SelectedItem;
    private ArtifactChoseType m_ChooseType;

    /// <summary>
    /// Groups all pets by petName and keeps only the top-sorted pet from each group in
    /// FilteredArtifacts. Must run before the window starts.
    /// </summary>
    public static void ArtifactFilter()
    {
        // Clearing both first makes repeated calls rebuild from the current pet list instead of
        // appending to it.
        FilteredArtifacts.Clear();
        ArtifactGroups.Clear();
        foreach (var artifact in PetManager.GetInstance().petDataList)
        {
            if (!ArtifactGroups.ContainsKey(artifact.petName))//先构造gourp里Set
            {
                ArtifactGroups[artifact.petName] = new List<PetData>();
            }
            ArtifactGroups[artifact.petName].Add(artifact);
        }
        foreach (var groupItem in ArtifactGroups.Values)//group里去重
        {
            // After the sort, index 0 holds the best pet of that name. No group is empty, because
            // each is created for its first pet.
            groupItem.Sort(new ArtifactCompare());
            FilteredArtifacts.Add(groupItem[0]);
        }
    }

    //事件绑定
    void InitUIEvents()
    {
        // Bound before InitWindow, so the listener is in place when InitWindow selects a row.
        m_BtnYes.onClick = BtnYes_Click;
        m_Grid.SelectListener = OnArtifactSelect;
    }

    
    
    void InitWindow()
    {
        m_SelectedIndex = -1;
        m_LastSelectIndex = -1;
        ArtifactGridItem selItem = null;
        int selPetId = 0;
        // Reads the artifactID stored for this mode; modes without a case keep 0.
        switch (m_ChooseType)
        {
            case ArtifactChoseType.FB_Stroy:
                {
                    selPetId = PetManager.GetInstance().petOnShowID;
                }
                break;
            case ArtifactChoseType.ArenaUsual:
                {
                    selPetId = PlayerManager.GetInstance().mArenaPetId;
                }
                break;
            case ArtifactChoseType.Copy:
                {
                    selPetId = PlayerManager.GetInstance().mCopyPetId;
                }
                break;
            case ArtifactChoseType.GodsWars:
                {
                    selPetId = PlayerManager.GetInstance().mGodsWarsPetId;
                }
                break;
            case ArtifactChoseType.Arena:
                selPetId = UIStat.Instance.GetValue<int>(ChosenArtifactKey);
                break;
        }
        // Grid items are named by their index in FilteredArtifacts. A match records the item so it
        // can be found again after sorting.
        for (int i = 0; i < FilteredArtifacts.Count; ++i)
        {
            ArtifactGridItem gridItem = m_Grid.AddItem(i.ToString()) as ArtifactGridItem;
            gridItem.SetPetInfo(FilteredArtifacts[i]);
            if (FilteredArtifacts[i].artifactID == selPetId)
            {
                m_SelectedIndex = i;
                selItem = gridItem;
            }
        }
        //默认选第一个战宠 (none without a pet)
        if (m_SelectedIndex == -1 && FilteredArtifacts.Count > 0)
        {
            m_SelectedIndex = 0;
            // Sorts a copy so FilteredArtifacts keeps its order. The default is the top pet by
            // quality, then level; it goes to petOnShowID and, in the three lineup modes, to that
            // mode's store.
            List<PetData> sortedArtifacts = new List<PetData>(FilteredArtifacts);
            sortedArtifacts.Sort(new ArtifactCompare());
            int defaultPetId = sortedArtifacts[0].artifactID;
            PetManager.GetInstance().petOnShowID = defaultPetId;
            switch (m_ChooseType)
            {
                case ArtifactChoseType.ArenaUsual:
                    {
                        PlayerManager.GetInstance().mArenaPetId = defaultPetId;
                        break;
                    }
                case ArtifactChoseType.Copy:
                    {
                        PlayerManager.GetInstance().mCopyPetId = defaultPetId;
                        break;
                    }
                case ArtifactChoseType.GodsWars:
                    {
                        PlayerManager.GetInstance().mGodsWarsPetId = defaultPetId;
                        break;
                    }
            }

        }
        // Re-sorting moves rows away from their list indices, so the selected item's position is
        // looked up again below.
        m_Grid.Reposition(true, new ArtifactGridCompare(), true, false);
        // With no stored match, the first row after sorting is selected.
        if (null == selItem)
        {
            m_Grid.Select(0);
        }
        else
        {
            int activeIndex = m_Grid.FindActiveIndex(selItem.gameObject);
            m_Grid.Select(activeIndex);
        }
    }
    //Unity接口
    protected override void Start()
    {
        base.Start();
        // The mode must be read before InitWindow, which branches on it.
        m_ChooseType = UIStat.Instance.GetValue<ArtifactChoseType>(ChooseTypeKey);
        InitUIEvents();
        InitWindow();
    }

    /// <summary>
    /// Does no per-frame work and does not call the base Update.
    /// </summary>
    protected override void Update()
    {
    }

    void BtnYes_Click(GameObject go)
    {
        // Does nothing until a row has been selected.
        if (null != m_SelectedItem)
        {
            // petOnShowID is set in every mode; the mode-specific stores only in the cases below.
            PetManager.GetInstance().petOnShowID = m_SelectedItem.m_PetData.artifactID;
            switch (m_ChooseType)
            {
                case ArtifactChoseType.ArenaUsual:
                    {
                        PlayerManager.GetInstance().mArenaPetId = m_SelectedItem.m_PetData.artifactID;
                        break;
                    }
                case ArtifactChoseType.Copy:
                    {
                        PlayerManager.GetInstance().mCopyPetId = m_SelectedItem.m_PetData.artifactID;
                        break;
                    }
                case ArtifactChoseType.GodsWars:
                    {
                        PlayerManager.GetInstance().mGodsWarsPetId = m_SelectedItem.m_PetData.artifactID;
                        break;
                    }
                case ArtifactChoseType.Arena:
                    {
                        // Arena stores the choice in UIStat. The lineup window's artifact sprite
                        // is refreshed only when that window is open, the role has the
                        // artifact-result flag and the pet is found.
                        PetData petData = PetManager.GetInstance().FindPet(m_SelectedItem.m_PetData.artifactID);
                        UIStat.Instance.SetValue<int>(ChosenArtifactKey, m_SelectedItem.m_PetData.artifactID);
                        ArenaProcessManager.Role myRole = ArenaProcessManager.instance.myRole;
                        if (myRole != null && ArenaProcessManager.instance.HasAnyFlag(myRole.OPFLAG_ARTIFACTRESULT) && petData != null)
                        {
                            ArenaLineUpWindow arenaLineUpWindow = WindowManager.Instance.findWindow(ArenaLineUpWindow.NAME) as ArenaLineUpWindow;
                            if (null != arenaLineUpWindow)
                            {
                                GHelper.setSprite(arenaLineUpWindow.m_SprMyArtifact, petData.iconId);
                            }
                        }
                        break; 
                    }
            }

            // Goes back to the previous window only after a pet was chosen.
            wndMgr.JumpToWindow(null, WindowActor.JumpType.forback, this, null);
        }
     
    }

    void OnArtifactSelect(int index)
    {
        m_SelectedItem = m_Grid.SelectedItem as ArtifactGridItem;
        if (null == m_SelectedItem)
        {
            return;
        }
        // Tapping the selected row again opens the popup with
        // "ArtifactId,artifactQuality,artifactLevel", e.g. "7,3,12".
        if (m_LastSelectIndex == index)
        {
            PetData ditem = m_SelectedItem.m_PetData;
            string args = string.Format("{0},{1},{2}", ditem.artifact.ArtifactId, ditem.artifact.artifactQuality, ditem.artifact.artifactLevel);
            ChatPetPopWindow.ShowPopInfo(args, WindowActor.JumpType.forward, this);
        }
        else
        {
            // Clears the highlight on the previous row; the null check skips this when no item
            // comes back.
            ArtifactGridItem gridItem = m_Grid.GetActiveItem(m_LastSelectIndex) as ArtifactGridItem;
            if (null != gridItem)
            {
                gridItem.SelectPet(false);
            }
            m_LastSelectIndex = index;
            m_SelectedItem.SelectPet(true);
        }  
    }

    protected override bool OnWindowEvent(WindowActor.WindowEvent we)
    {
        switch (we)
        {
            case WindowActor.WindowEvent.onDestroy:
                {
                    // Key is per player, from account and mid; only the FB_Stroy choice persists when
                    // the window closes.
                    string prefsKey = string.Format("{0}.{1}.BattlePet", PlayerManager.GetInstance().account, PlayerManager.GetInstance().mid);
                    if (m_ChooseType == ArtifactChoseType.FB_Stroy)
                    {
                        RecordManager.Instance.mPlayerData.SetString(prefsKey, PetManager.GetInstance().petOnShowID.ToString());
                    }
                }
                break;
        }
        return true;
    }
}
