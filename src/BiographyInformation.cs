/*
 * Shows the information panel for the biography stored in BiographyManager. Init counts the true
 * flags in its team-progress, prop and skill open lists and shows only tabs whose list has at
 * least one. It opens the tab chosen by CurToggleId if that tab's list has a true flag. Toggle
 * changes run onTabStateChange, which maps the active toggle back to CurToggleId and draws either
 * a grid of BiographyInfoPrefab cells or the hero skill tree. Disabling turns every toggle off,
 * and destruction removes their handlers.
 */
using UnityEngine;
using ElviTix.TableUtility;
using System.Collections.Generic;

/// <summary>
/// 传记信息界面
/// </summary>
public class BiographyInformation : MonoBehaviour
{
    //在列表中的顺序
    public int m_InitOrder;
    /// <summary>
    /// Callers set this before Init. Only 2 (team progress), 3 (props) and 4 (skills) show
    /// anything, and CurToggleId - 2 indexes both Toggle and typelist.
    /// </summary>
    [System.NonSerialized]
    public int CurToggleId;
    /// <summary>
    /// Keeps the close handler and toggle delegates from being added again on later Init calls. It
    /// is never reset.
    /// </summary>
    bool isRegister = false;

    //传记开放信息容器列表
    List<bool> toggleList = new List<bool>();
    
    public Transform m_HeroSkillTree;
    public Transform scrollview;
    
    public UIToggle[] Toggle;
    public UILabel m_InfoTitle;
    
    public GridSupport m_grid;
    public Object m_InfoPrefab;
    public ButtonAgent m_InformationClose;
    
    //单个传记Id类
    BiographyData.Biography theBiograph;
    

    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// 传记信息界面初始化
    /// </summary>
    public void Init()
    {
        // BiogItem's click handler sets this entry.
        theBiograph = BiographyManager.GetInstance().Biography_ID;
        if (theBiograph == null)
        {
            return;
        }
        //计算各种0类传记信息容器中True的个数
        List<int> typelist = new List<int>();
        // typelist entries 0, 1 and 2 line up with Toggle[0], Toggle[1] and Toggle[2]. The loop
        // below reads typelist[i] for each toggle, so more than three toggles would index past it.
        typelist.Add(CurListSum(theBiograph.m_CurProgressInfos_IsOpens));//传记队伍
        typelist.Add(CurListSum(theBiograph.m_IsOpen_PropInfoss));//道具
        typelist.Add(CurListSum(theBiograph.m_IsOpen_SkillInfoss));//技能
        
        //获得有传记信息的toggle列表
        if (CurToggleId == 2)
        {
            // toggleList refers to the entry's own list, not a copy.
            toggleList = theBiograph.m_CurProgressInfos_IsOpens;//currentprogress
        }
        else if (CurToggleId == 3)
        {
            toggleList = theBiograph.m_IsOpen_PropInfoss;//prop
        }
        else if (CurToggleId == 4)
        {
            toggleList = theBiograph.m_IsOpen_SkillInfoss;//skill
        }
        else
        {
            return;
        }
        
        //若此传记信息容器中至少一个为True，才开启容器信息界面
        if (CurListSum(toggleList) > 0)//不为0，开放一个容器信息
        {
            gameObject.SetActive(true);
            //隐藏没有容器信息的toggle类
            for (int i = 0; i < Toggle.Length; i++)
            {
                // Every toggle is switched off first, so the Set(true) below is a change from off
                // to on, which runs the onChange handlers.
                Toggle[i].isOn = false;
                if (typelist[i] > 0)
                {
                    Toggle[i].gameObject.SetActive(true);
                }
                else
                {
                    Toggle[i].gameObject.SetActive(false);
                }
            }
            
            //只执行一次
            if (!isRegister)
            {
                isRegister = true;
                //关闭按钮
                m_InformationClose.m_ClickOnClick = InformationCloseOnClick;
                
                //toggle类注册
                for (int j = 0; j < Toggle.Length; j++)
                {
                    // The delegate finds its target by the method name string, so renaming
                    // onTabStateChange breaks this registration without a compile error.
                    Toggle[j].onChange.Add(new EventDelegate(this, "onTabStateChange"));
                }
            }
            
            //打开toggle类
            Toggle[CurToggleId - 2].Set(true);
        }
    }

    /// <summary>
    /// toggle注册调用函数
    /// </summary>
    void onTabStateChange()
    {
        // Uses Toggle[0]'s group for every tab. It returns when no toggle in that group is on, as
        // after OnDisable turns them all off.
        UIToggle activeToggle = UIToggle.GetActiveToggle(Toggle[0].group);
        if (activeToggle == null)
        {
            return;
        }
        
        //传记信息--队伍进度
        if (activeToggle == Toggle[0])
        {
            CurToggleId = 2;
            ShowBiogInfoView();
        }
        //传记信息--道具
        else if (activeToggle == Toggle[1])
        {
            // Tab 3 (props) goes to the skill-tree view, while tabs 2 and 4 use the grid view.
            CurToggleId = 3;
            ShowBiogSkillView();
        }
        //传记信息--技能
        else if (activeToggle == Toggle[2])
        {
            CurToggleId = 4;
            ShowBiogInfoView();
        }

        //重新排列toggle
        UITable table = Toggle[0].transform.parent.GetComponent<UITable>();
        if (table)
        {
            table.Reposition();
        }
    }

    /// <summary>
    /// GridSupport
    /// </summary>
    void ShowBiogInfoView()
    {
        //传记信息--队伍进度:显示scrollview
        m_HeroSkillTree.gameObject.SetActive(false);
        scrollview.gameObject.SetActive(true);
        
        //拿到传记Biography数据
        BiographyMain CurBiogInfo = TableManager.GetInstance().GetData<BiographyMain>(theBiograph.bId);
        if (CurBiogInfo == null)
        {
            return;
        }
        
        List<int> CurCurProgressInfos = new List<int>();//队伍进度
        if (CurToggleId == 2)
        {
            // Table ids and open flags are paired by index. An id is shown only when its flag is
            // true, and ids past the end of the flag list count as closed. Example: ids [11, 12,
            // 13] with flags [true, false] show only 11.
            CurCurProgressInfos = new List<int>(CurBiogInfo.currentprogress);
            toggleList = theBiograph.m_CurProgressInfos_IsOpens;
            m_InfoTitle.m_Content = MainToolkit.LookUpDictionary(120875);
        }
        //传记信息--技能
        else if (CurToggleId == 4)
        {
            CurCurProgressInfos = new List<int>(CurBiogInfo.skill_ID);
            toggleList = theBiograph.m_IsOpen_SkillInfoss;
            m_InfoTitle.m_Content = MainToolkit.LookUpDictionary(120876);
        }
        //传记信息--道具
        else if (CurToggleId == 3)
        {
            CurCurProgressInfos = new List<int>(CurBiogInfo.prop_ID);
            toggleList = theBiograph.m_IsOpen_PropInfoss;
            m_InfoTitle.m_Content = MainToolkit.LookUpDictionary(120877);
        }
        
        //GridSupport
        m_grid.DisableAllGridItem();
        BiographyInfoPrefab info = null;
        for (int i = 0; i < CurCurProgressInfos.Count; i++)
        {
            if (i < toggleList.Count && toggleList[i])
            {
                // Grid items are keyed by the id string. A disabled item with that key is reused
                // and re-enabled; otherwise a new one is added.
                info = m_grid.GetDisableItem(CurCurProgressInfos[i].ToString()) as BiographyInfoPrefab;
                if (!info)
                {
                    info = m_grid.AddItem(CurCurProgressInfos[i].ToString()) as BiographyInfoPrefab;
                }
                else
                {
                    m_grid.EnableGridItem(CurCurProgressInfos[i].ToString(), info);
                }
                info.prefabInfoId = CurCurProgressInfos[i];
                info.ShowInfoItems();
            }
        }
        m_grid.Reposition(false, new GridSupport.DefaultCompare(), true, true);
        m_grid.SpringItemToTop(0, 15.0f);
    }

    /// <summary>
    /// 显示主将技能界面
    /// </summary>
    void ShowBiogSkillView()
    {
        //隐藏scrollview信息界面
        scrollview.gameObject.SetActive(false);
        // This view always uses text 120877, the same text the grid view sets for tab 3.
        m_InfoTitle.m_Content = MainToolkit.LookUpDictionary(120877);

        //拿到传记Biography数据
        BiographyMain CurBiogInfo = TableManager.GetInstance().GetData<BiographyMain>(theBiograph.bId);
        if (CurBiogInfo == null)
        {
            return;
        }
        List<int> CurProgressInfos = new List<int>();//技能传记信息Id
        if (CurToggleId == 3)
        {
            CurProgressInfos = new List<int>(CurBiogInfo.prop_ID);

            BiographySkillTree behavier = m_HeroSkillTree.GetComponent<BiographySkillTree>();
            if (behavier != null)
            {
                m_HeroSkillTree.gameObject.SetActive(true);
                
                // Reads the marker at bId - 1, so biography 1 uses index 0. An id past the marker
                // count throws. Integer division by 100 drops the last two digits; for example, a
                // marker of 305 gives stateID 3.
                int stateID = DataManager.Instance.BiographyData.remainSkillIDs[theBiograph.bId - 1] / 100;
                behavier.LoadHeroSkill(CurProgressInfos, true, stateID, theBiograph.mprogress);
            }
        }
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    void InformationCloseOnClick(GameObject go)
    {
        gameObject.SetActive(false);
    }



    /// <summary>
    /// Resetting every toggle here means the next Init starts from all tabs off.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < Toggle.Length; i++)
        {
            Toggle[i].Set(false);
        }
    }

    /// <summary>
    /// Removes the EventDelegates added once in Init, together with any other onChange handlers on
    /// these toggles.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < Toggle.Length; i++)
        {
            Toggle[i].onChange.Clear();
        }
    }

    //计算各种0类传记信息容器中True的个数
    public int CurListSum(List<bool> curlist)
    {
        int num = 0;
        if (curlist.Count < 1)
        {
            return num;
        }
        for (int i = 0; i < curlist.Count; i++)
        {
            if (curlist[i])
            {
                num += 1;
            }
        }
        return num;
    }
}
