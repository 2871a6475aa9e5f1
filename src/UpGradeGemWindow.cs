/*
 * Drives a gem-upgrade window: a left grid lists one title row per gem level held plus a single
 * gem row, and a right panel shows either the highest-level gems or the materials needed for a
 * chosen target. ChooseGem counts the primary and alternative gems one level below the target and
 * picks which ones to spend, and GemUpLvBtn_Click sends them in a compose request. A later bag
 * count change arrives through onItemChanged, which runs the onItemCountChanged coroutine to play
 * the tween ChooseGem chose and rebuild the affected title rows, gem row and target. One-shot
 * flags hand scrolling work to Update until the grid reports it is initialized.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Hello.ErrorHandling;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;
using Mosframe;
using ElviTix.TableUtility;

public class UpGradeGemWindow : WindowActor
{
	public const string wndName = "UpGradeGemWindow";
    UpGradeGem UG;

    public RealTimeGrid mleftGrid;
    public GameObject leftListObject;
    //
    public ButtonAgent m_GemUpLvBtn;
    public ButtonAgent gemGetPath;
    //
    public TweenCtrl tweenCtrl;
    public GameObject boxCollider;
    //
    public GameObject initialContent;

    public GameObject titlePrefab;
    public GameObject itemsPrefab;
    public GameObject rightGemPrefab;

    //rightListObj
    public GameObject maxGemListRoot;
    public MapChildrenTrans rightMapChildernTrans;

    public GameObject rightNeedGemRoot;

    public UILabel compoundCount;
    public UILabel firstGem;
    public UILabel alternativeGem;
    public UISprite[] m_OtherMaterials;
    public UISprite firstMaterial;
    public UISprite firstMaterialBox;
    public UISprite targetMaterial;
    public ButtonAgent[] m_SelectNum ; 

    [System.NonSerialized]
    public int compoundTimes = 0; //合成次数




    #region private member

    private float gemFlagPos = 0.8f ; //选择合成类型时标志出现与左列表顶部位置的偏移量

    private List<BagData.Item> assignLvItems;
    /// <summary>
    /// Uid of the title row last handled by OnLeftItemSelect, so selecting the same title again
    /// does nothing; 0 means none.
    /// </summary>
    private uint leftTitleId = 0;
    /// <summary>
    /// Uid of the single gem row in the left grid; 0 means no gem row exists yet, so
    /// OnLeftItemSelect inserts one instead of replacing its data.
    /// </summary>
    private uint leftgridId = 0;
    private UpGradeWindow upGradeWnd;
    private int oldLeftIndex = -1;
    /// <summary>
    /// Set when the gem row's data is replaced or inserted; Update consumes it to scroll the gem
    /// row into view once the grid is initialized.
    /// </summary>
    private bool m_Replace = false;
    /// <summary>
    /// Set after the gem row moves to the next level; Update consumes it to scroll to the title row
    /// just above the gem row.
    /// </summary>
    bool addLast = false;
    bool removeLast = false;//删除最后一行item状态

    private int firstGemCount;
    private int alternativeGemCount;
    /// <summary>
    /// Upper bound for compoundTimes, taken from the gemDict value of the relevant level.
    /// </summary>
    private int rightMaxCompount;

    [System.NonSerialized]
   public  BagData.Item targetItem;

    BagData.Item[] alternativeGems;
    BagData.Item firstGems;


    #endregion
    private List<GameObject> maxGemItemList = new List<GameObject>();//右侧物品列表

    List<int> titleList = new List<int>();//存储title类型列表

    /// <summary>
    /// Level of the target in the last compose request; 0 means no compose has happened since the
    /// last reset, which changes how UpdateTitleNum and AddTitleItem refresh the right panel.
    /// </summary>
    private int lastCompountLv;
    /// <summary>
    /// Chosen by ChooseGem to match where the spent materials come from, played and then reset to
    /// none by onItemCountChanged.
    /// </summary>
    private effectMethod curEffectMethod = effectMethod.none;

    /// <summary>
    /// Level currently shown in the gem row, or -1 when there is none; UpdateTitleNum only
    /// refreshes the selection when its caller's level matches this.
    /// </summary>
    private int curRealtimeGridIndex = -1;
    public int CurrentGridIndex { get { return curRealtimeGridIndex; } set { curRealtimeGridIndex = value; } }
    public override string WndName
    {
        get { return wndName; }
    }

    protected override void OnEnable()
    {	
        base.OnEnable();
        mleftGrid.SetDefaultCompare(true);
        mleftGrid.Clear();

        // A fresh UpGradeGem is built on every enable, so gemDict reflects the bag at the moment
        // the window opens.
        UG = new UpGradeGem();
        // Removing before adding means repeated enables leave at most one registration, given that
        // delegates built from the same target and method compare equal.
        BagData.instance.OnItemCountChanged.Remove(new BagData.ItemCountNotify(onItemChanged));
        BagData.instance.OnItemCountChanged.Add(new BagData.ItemCountNotify(onItemChanged));
        if (UG.gemDict.Count != 0)
        {
            leftListObject.SetActive(true);
            gemGetPath.gameObject.SetActive(false);
            // initLeftInfo adds one title per held level and then the gem row for the lowest
            // level, so the last item is that gem row.
            initLeftInfo();

            //标记首次选择list第一列item，显示首个右侧物品
            int count = mleftGrid.ItemsCount;
            mleftGrid.SelectLater(count - 1);
            mleftGrid.SpringItemToVisible(count - 1);
        }
        else
        {
            leftListObject.SetActive(false);
            gemGetPath.gameObject.SetActive(true);
        }

        // Runs in both branches, so the right panel always starts with the highest-level gem list
        // and no chosen target.
        initRightInfo();
    }

    protected override void Start()
    {
        // Button and grid callbacks are wired once here rather than on each enable.
        InitUIEvent();
    }

    protected override void OnDisable()
    {
        upGradeWnd = WindowManager.Instance.findWindow("UpGradeWindow") as UpGradeWindow;
        if (upGradeWnd != null)
        {
            upGradeWnd.isGemtype = false;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        titleList.Clear();
        // Pairs with the registration in OnEnable so no bag notification reaches a destroyed
        // window.
        BagData.instance.OnItemCountChanged.Remove(new BagData.ItemCountNotify(onItemChanged));
    }


    private void onItemChanged(int id, int oldCount)
    {
        BagData.Item changeItem = UG.GetItemById(id);
        // Only changes to items flagged old start a refresh, and only while the window is active,
        // since StartCoroutine needs an active object.
        if (changeItem.isOld && gameObject.activeSelf)
        {
            StartCoroutine(onItemCountChanged(id, oldCount));
        }
    }


    #region 事件
    private void InitUIEvent()
    {
        gemGetPath.eventHandler = OnGetPath_Click;
        mleftGrid.HandleSelectChange = OnLeftItemSelect;
        for (int i = 0; i < m_SelectNum.Length; ++i)
        {
            m_SelectNum[i].eventHandler = OnSelectNum_Click;
        }
    }

    void OnGetPath_Click(GameObject go)
    {
        // The fixed item id and the constant row id below select what the acquisition path window
        // shows; the constant's value is read as a list of path rule ids.
        BagData.Item item = new BagData.Item(753);
        ConstDefinition cd = TableManager.GetInstance().GetData<ConstDefinition>(136);
        // Without the constant row there are no rules, so no path window is opened.
        if (cd == null)
        {
            return;
        }

        int[] rules = GHelper.toIntArray(cd.Value);
        ItemPathWindow.SrcInfo srcInfo = new ItemPathWindow.SrcInfo(item);
        srcInfo.isBinded = true;
        srcInfo.requiredCount = 1;
        List<ItemPathWindow.LeadPathExecutor> leadPaths = new List<ItemPathWindow.LeadPathExecutor>();
        // One lead path is built per rule id, each sharing the same source info that asks for one
        // bound item.
        for (int i = 0; i < rules.Length; ++i)
        {
            ItemPathWindow.LeadPathExecutor leadPath = new ItemPathWindow.LeadPathExecutor(
               rules[i], srcInfo);
            leadPaths.Add(leadPath);
        }

        ItemPathWindow.ShowPath(leadPaths, JumpType.forward);
    }


    void OnSelectNum_Click(GameObject go)
    {
        // The button's position in m_SelectNum chooses the action: 0 minimum, 1 minus one, 2 plus
        // one, 3 maximum; all of them go through targetNumChange, which clamps the value.
        for (int i = 0; i < m_SelectNum.Length; ++i)
		{
			if (m_SelectNum[i].gameObject == go)
			{
				switch (i)
				{
				case 0:           //最小      
                    targetNumChange(1); break;
                case 1:           //-1      
                    targetNumChange(compoundTimes - 1); break;
                case 2:           //+1      
                    targetNumChange(compoundTimes + 1); break;
                case 3:           //最大      
                    targetNumChange(rightMaxCompount); break;
				default:
					break;
				}
			}
		}
    }


#endregion
    private void OnLeftItemSelect(GameObject item)
    {
        // Only a row from the last original list (where title rows are added) triggers work;
        // selecting any other row just refills the grid.
        RealTimeGrid.ItemInfo itemInfo = mleftGrid.GetItemInfo(mleftGrid.curSelectedIndex);
        if (itemInfo.listIndex == mleftGrid.m_Originals.Count - 1)
        {
            if (leftTitleId == mleftGrid.GetItemInfo(mleftGrid.curSelectedIndex).uid)
            {
                return;
            }
            leftTitleId = mleftGrid.GetItemInfo(mleftGrid.curSelectedIndex).uid;
            List<BagData.Item> UIitem = mleftGrid.data as List<BagData.Item>;


            // The level is read from the first item of the grid's current data, so that list must
            // not be empty.
            int typeNumber = UIitem[0].mLevel;


            curRealtimeGridIndex = typeNumber;
            // Shift binds looser than subtraction and tighter than or, so this is ((256 - level)
            // << 2) | 1; level 3 gives 253 << 2 = 1012, or 1 = 1013, one above that level's title
            // key 1012, so a title and its gem row sort next to each other and higher levels get
            // smaller keys.
            int sortNumber = 256 - typeNumber << 2 | 1;
           
            // The window keeps a single gem row: when one exists it is moved to the new level by
            // swapping its data and sort key instead of adding another.
            if (leftgridId != 0)
            {         
                mleftGrid.ReplaceData(leftgridId, UIitem);
                mleftGrid.UpdateItemByID(leftgridId, sortNumber);
                m_Replace = true;
            }
            else
            {
                // The gem row goes into the list one below the title list, and its uid is stored
                // so later refreshes can find it.
                leftgridId = mleftGrid.InsertItem(MainToolkit.NameAs(new object[] { typeNumber.ToString(), "Gem" }),UIitem,sortNumber, InitGemsInfo, ClearGems, mleftGrid.m_Originals.Count - 2, false);
                int activeIndex = mleftGrid.FindActiveIndex(leftgridId);
                mleftGrid.SpringItemToVisible(activeIndex);
                m_Replace = true;
            }
        }    
        mleftGrid.TryFillGridVertical(true);
    }

   

    void targetNumChange(int num)
    {
        // Mathf.Clamp tests the minimum first and then the maximum: with rightMaxCompount 5,
        // pressing plus at 5 gives 6 and clamps to 5, and minus at 1 gives 0 and clamps to 1; when
        // rightMaxCompount is 0 the result is 0.
        num = Mathf.Clamp(num, 1, rightMaxCompount);      	
        compoundTimes = num;
        // Re-running ChooseGem with the new count recomputes the needed materials and labels for
        // the same target.
        ChooseGem(targetItem, rightMaxCompount);     
    }

    List<BagData.Item> InitTitleItem(int typeNumber, int lv)
    {
        // Same key scheme as the gem row but with low bit 0, so a title sorts just before its
        // level's gem row.
        int sortTitleItem = 256 - typeNumber << 2 | 0;
        List<BagData.Item> li = UG.GetAssignLvGemInTable(typeNumber);
        // titleList keeps one title row per level; the item list is returned either way so
        // initLeftInfo can track the lowest level.
        if (!titleList.Contains(typeNumber))
        {
            mleftGrid.AddItem(typeNumber.ToString(), li, sortTitleItem, InitTitleInfo, ClearData, mleftGrid.m_Originals.Count - 1, true);
            titleList.Add(typeNumber);
        }
        return li;
    }

    void InitGemSpriteItem(int typeNumber)
    {
        int spriteItemSort = 256 - typeNumber << 2 | 1;
        List<BagData.Item> li = UG.GetAssignLvGemInTable(typeNumber);
        // Stores the new row's uid in leftgridId, which every later gem-row update relies on.
        leftgridId = mleftGrid.AddItem(MainToolkit.NameAs(new object[] { typeNumber.ToString(), "Gem" }), li, spriteItemSort, InitGemsInfo, ClearGems, mleftGrid.m_Originals.Count - 2, false);
    }

    void ClearData(uint dataID, int index, GridItem obj, object itemData, bool isRefreshAll)
    {
    }

    void ClearGems(uint dataID, int index, GridItem obj, object itemData, bool isRefreshAll)
    {
    }

    void InitTitleInfo(uint dataID, int index, GridItem item, object item2, bool isRefreshAll)
    {
        GemGridItem titleItem = item as GemGridItem;       
        List<BagData.Item> tep1 = item2 as List<BagData.Item>;         
        // gemDict maps a level to the value this class also uses as that level's maximum compound
        // count, and that value is what the title displays.
        int typeNumber = UG.gemDict[tep1[0].mLevel];
        titleItem.SetTitle(tep1,typeNumber);
    }

    void InitGemsInfo(uint dataID, int index, GridItem item, object item2, bool isRefreshAll)
    {
        GemGridItem gemsItem = item as GemGridItem;
        List<BagData.Item> tep1 = item2 as List<BagData.Item>;
        // Unlike the title callback, the gem row skips drawing when its level is no longer in
        // gemDict.
        if (UG.gemDict.ContainsKey(tep1[0].mLevel))
        {
            int currentLv = UG.gemDict[tep1[0].mLevel];
            gemsItem.SetGemSprite(tep1, currentLv);
        }
    }

    private void UpdateMaxLvGem()
    {
        if (assignLvItems != null)
            assignLvItems.Clear();
        // assignLvItems always holds the gems at the highest level held; initRightInfo builds its
        // right-hand list from it.
        int Maxlv = UG.GetMaxLv();
        assignLvItems = UG.GetAssignLvGem(Maxlv);
    }

    private void UpdateTitleNum(int titleLv, int index, GemGridItem titleItem, int itemId)
    {
        List<BagData.Item> tep = new List<BagData.Item>();
        tep = UG.GetAssignLvGemInTable(titleLv);
        RealTimeGrid.ItemInfo itemInfo = mleftGrid.GetItemInfo(index);
        mleftGrid.SpringItemToVisible(index);
        // Only title rows are refreshed; the row's data is replaced with the current items of that
        // level.
        if (itemInfo.listIndex == mleftGrid.m_Originals.Count - 1)
        {
            mleftGrid.ReplaceData(itemInfo.uid, tep);
            int gridIndex = mleftGrid.FindActiveIndex(leftgridId);
            GemGridItem gemItem = mleftGrid.GetItem(gridIndex) as GemGridItem;        
                // itemId is the level the caller is refreshing, so the selection count and maximum
                // are updated only when that level is the one the gem row shows.
                if (gemItem != null && (itemId == curRealtimeGridIndex))
                {
                    gemItem.UpdateSelectInfo(UG.gemDict[titleLv], titleLv);
                    rightMaxCompount = UG.gemDict[titleLv];                             
                    // After a compose, the count jumps to the new maximum; before any compose, the
                    // right panel is rebuilt only if no target is chosen.
                    if (lastCompountLv != 0)
                    {
                        targetNumChange(rightMaxCompount);
                    }
                    if (targetItem == null)
                    {
                        initRightInfo();
                    }
                }
               
            
            
        }

    }

    private void AddTitleItem(int titleLv)
    {
        gemGetPath.gameObject.SetActive(false);
        leftListObject.SetActive(true);
        List<BagData.Item> tep = new List<BagData.Item>();  
        tep = UG.GetAssignLvGemInTable(titleLv);    
        int sortTitleItem = 256 - titleLv << 2 | 0;

        // The title is inserted into the last original list with the same sort key scheme as
        // InitTitleItem, and its level is recorded so it is not added twice.
        mleftGrid.InsertItem(titleLv.ToString(), tep, sortTitleItem, InitTitleInfo, ClearData, mleftGrid.m_Originals.Count - 1, false, true);  
        titleList.Add(titleLv);                
        // Before any compose the right panel goes back to its initial highest-level list.
        if (lastCompountLv == 0)
        {
            initRightInfo();
        }

        int dictionaryLv =  titleLv -1;
        // Walks down from the level below titleLv to the nearest level still held. Finding no
        // held level down to 1 is treated as an error.
        for (; !UG.gemDict.ContainsKey(dictionaryLv) && dictionaryLv > 1; dictionaryLv--) { }
        if (!UG.gemDict.ContainsKey(dictionaryLv))
        {
            LogManager.GetInstance().LogError("错误：宝石等级错误，请检查代码");
            return;
        }
        // With titleLv 5 and gemDict keys 2 and 5, the walk checks 4, then 3, stops at 2, and the
        // count and maximum both take gemDict[2].
        compoundTimes = UG.gemDict[dictionaryLv];
        rightMaxCompount = compoundTimes;

        targetNumChange(rightMaxCompount);
    }

    private void RemoveTitleItem(int titleLv, int index, GemGridItem titleGem)
    {
       // Dropping the level from titleList lets AddTitleItem add the title again if that level is
       // held later.
       mleftGrid.RemoveActiveItem(index);
       titleList.Remove(titleLv);      
    }

    private void initLeftInfo()
    {
        List<BagData.Item> tep = null;
        int loopLevel = 0;
        foreach (int Key in UG.gemDict.Keys)
        {
            int lv = UG.gemDict[Key];
            List<BagData.Item> items = InitTitleItem(Key, lv);
            // Keeps the lowest key seen: keys 4, 2, 6 give 4, then 2, then stay 2, so the gem row
            // is built for level 2; the first key is always taken because tep starts null.
            if (Key < loopLevel || tep == null)
            {
                tep = items;
                loopLevel = Key;
            }
        }
        InitGemSpriteItem(loopLevel);
        // Items were added one by one, so the grid is laid out once after all of them are in.
        mleftGrid.Reposition(false, true);
    }

    private void initRightInfo()
    {
		// Stops any material tween still running before the panel it animates is hidden.
		tweenCtrl.Interrupt();
        if (rightNeedGemRoot.activeSelf)
        {
            rightNeedGemRoot.SetActive(false);
        }
        initialContent.SetActive(true);

        if ( maxGemItemList != null)
        {
            // Instances from the previous build are destroyed first so the list does not grow on
            // each refresh.
            for (int i = 0; i < maxGemItemList.Count; i++)
            {
                Object.Destroy(maxGemItemList[i]);
            }
            maxGemItemList.Clear();
        }

        UpdateMaxLvGem();
        for (int i = 0; i < assignLvItems.Count; i++)
        {
            // One instance per highest-level gem, parented under the list root with unit scale,
            // each showing its item through ItemView when present.
            GameObject maxGemItem = Object.Instantiate(rightGemPrefab) as GameObject;
            maxGemItem.transform.parent = maxGemListRoot.transform;
            maxGemItem.transform.localScale = Vector3.one;
            maxGemItem.transform.position = Vector3.zero;
            maxGemItem.SetActive(true);
            maxGemItemList.Add(maxGemItem);

            ItemView maxGemItemView = maxGemItem.GetComponent<ItemView>();
            if (maxGemItemView)
            {
                maxGemItemView.SetItem(assignLvItems[i]);
            }
        }

        // Enabled after the children are added so the mapping component sees the new list.
        rightMapChildernTrans.enabled = true;

    }

    IEnumerator onItemCountChanged(int id, int oldCount)
    {
        // The wait lets the bag finish its changes before the grid and counts are read.
        yield return new WaitForSeconds(0.3f);

        List<BagData.Item> items = UG.GetAssignLvGemInTable(lastCompountLv);
        // While the composed level is still held, the gem row is refreshed in place and removeLast
        // makes Update scroll to it and re-mark its title.
        if (UG.gemDict.ContainsKey(lastCompountLv))
        {
            mleftGrid.ReplaceData(leftgridId, items);
            int sortNumber = 256 - lastCompountLv << 2 | 1;
            mleftGrid.UpdateItemByID(leftgridId, sortNumber);
            curRealtimeGridIndex = lastCompountLv;
            removeLast = true;
        }

        //aniPlay

        switch (curEffectMethod)
        {
            case effectMethod.leftMethod:
                tweenCtrl.Play((SampleStrFilter)"left", new TweenCtrl.PlayMode[1]);
                break; 
            case effectMethod.rightMethod:
                tweenCtrl.Play((SampleStrFilter)"right", new TweenCtrl.PlayMode[1]);
                break;
            case effectMethod.doubleMethod:
                tweenCtrl.Play((SampleStrFilter)"all", new TweenCtrl.PlayMode[1]);
                break;
            case effectMethod.none:
            default:  
                break;
        }
        // The choice is reset so a later bag change without a new ChooseGem plays nothing.
        curEffectMethod = effectMethod.none;

        //anitotal
        while (tweenCtrl.isPlaying)
        {
            yield return null;
        }
        // Refreshes the level data (gemDict and item lists) after the bag change, before any title
        // is checked.
        UG.UpDateLeftGrid();
        UpdateMaxLvGem();
        int removeId = -1;
        int minLv = lastCompountLv;

        BagData.Item slected = UG.GetItemById(id);
        // When the changed item is old, its level plus one becomes the lowest level refreshed. The
        // loop then checks that level and the one above it.
        if (slected.isOld)
        {
            minLv = slected.mLevel + 1;
        }

        //remove the titleItem and create new ones
        for (int i = minLv+1; i >= minLv; i--)
        {
            string titleItemNumber = i.ToString();
            int titleItemIndex = mleftGrid.FindActiveIndex(titleItemNumber);
            // A held level either updates its title or gets a new one; a level no longer held
            // loses its title, and removeId records that a removal happened.
            if (UG.gemDict.ContainsKey(i))
            {
                if (titleItemIndex != -1)
                {
                    GemGridItem titleItem = mleftGrid.GetItem(titleItemIndex) as GemGridItem;
                    UpdateTitleNum(i, titleItemIndex, titleItem, minLv);
                }
                else
                {
                    if (!titleList.Contains(i))
                    {
                        AddTitleItem(i);
                    }
                }
            }
            else
            {
                if (titleItemIndex != -1)
                {
                    GemGridItem titleItem = mleftGrid.GetItem(titleItemIndex) as GemGridItem;
                    RemoveTitleItem(i, titleItemIndex, titleItem);
                    removeId = titleItemIndex;
                }
            }
        }
       
      
        // Gem row handling only runs after a title was removed; updates and additions were already
        // done inside the loop.
        if (removeId != -1)
        {
            if (UG.gemDict.Count != 0)
            {
                // GetNextLevel is given the current target's level, so this needs a target from an
                // earlier ChooseGem.
                int maxTypeNumber = UG.GetNextLevel(targetItem.mLevel);
                // Above 13 the gem row is dropped and all selection state goes back to its
                // starting values.
                if (maxTypeNumber > 13)
                {
                    curRealtimeGridIndex = -1;
                    lastCompountLv = 0;
                    mleftGrid.RemoveItemByID(leftgridId);
                    leftgridId = 0;
                    leftTitleId = 0;
                    oldLeftIndex = -1;
                    initRightInfo();
                }
                else if (minLv != lastCompountLv)
                {
                    mleftGrid.RemoveItemByID(leftgridId);
                    initRightInfo();
                }
                else
                {
                    // Otherwise the gem row is moved to the next level: new data, new sort key,
                    // new displayed level and count, and a new target of the same quality at that
                    // level.
                    List<BagData.Item> li = UG.GetAssignLvGemInTable(maxTypeNumber);
                    mleftGrid.ReplaceData(leftgridId, li);
                    int sortItemNumber = 256 - maxTypeNumber << 2 | 1;
                    mleftGrid.UpdateItemByID(leftgridId, sortItemNumber);
                    int tep1 = mleftGrid.FindActiveIndex(leftgridId);
                    GemGridItem item = mleftGrid.GetItem(tep1) as GemGridItem;
                    item.itemCurLv = maxTypeNumber;

                    curRealtimeGridIndex = maxTypeNumber;
                     item.UpdateSelectInfo(UG.gemDict[maxTypeNumber], maxTypeNumber);


                     int itemsIndex = mleftGrid.ItemsCount;

                    // The grid is refilled only when it has at least 7 items.
                    if (itemsIndex >= 7)
                    {
                        mleftGrid.TryFillGridVertical(true);
                    }
                     addLast = true;
                    compoundTimes = UG.gemDict[maxTypeNumber];
                    rightMaxCompount = compoundTimes;                 
                    targetItem = UG.GetTargetItem(maxTypeNumber, targetItem.quality);
                    GHelper.setSprite(targetMaterial, targetItem.icon);
                    targetNumChange(compoundTimes);
                }
                //改变需要的宝石
                            
            }
            else if (UG.gemDict.Count == 0)
            {               
                mleftGrid.RemoveItemByID(leftgridId);
                mleftGrid.Clear();
                leftgridId = 0;
                leftTitleId = 0;
                targetItem = null;
                compoundTimes = 0;
                lastCompountLv = 0;
                oldLeftIndex = -1;               
                curRealtimeGridIndex = -1;
                leftListObject.SetActive(false);
                gemGetPath.gameObject.SetActive(true);
                initRightInfo();
            }
        }      
        // Re-enables the compose button and hides the input blocker that GemUpLvBtn_Click turned
        // on, after the rebuild is done.
        m_GemUpLvBtn.enabled = true;
        boxCollider.SetActive(false);
    }

    protected override void Update()
    {
       //最后一个列表中有数据时标记放置左列表首个item     
        if (removeLast && mleftGrid.isInited)
        {
            removeLast = false;
            // The row just above the gem row is its title; storing that title's uid makes
            // reselecting it a no-op in OnLeftItemSelect.
            oldLeftIndex = mleftGrid.FindActiveIndex(leftgridId) - 1;
            int index = mleftGrid.FindActiveIndex(leftgridId);
            mleftGrid.SpringItemToVisible(index);
            leftTitleId = mleftGrid.GetItemInfo(oldLeftIndex).uid;
        }

        //新增最后一个item时将父物体设置到显示最后一行item 
        if (addLast && mleftGrid.isInited)
        {
            addLast = false;
            int index = mleftGrid.FindActiveIndex(leftgridId) - 1;
            mleftGrid.SpringItemToVisible(index);
            leftTitleId = mleftGrid.GetItemInfo(index).uid;
            mleftGrid.TryFillGridVertical(true);
        }
        // 属性发生变化后将父物体设置到玩家的最后一条宝石item
        if (m_Replace && mleftGrid.isInited)
        {
            m_Replace = false;
            int index = mleftGrid.FindActiveIndex(leftgridId);
            mleftGrid.SpringItemToVisible(index);
           
        }
    }

    /// <summary>
    /// 选择合成类型并显示出需要的材料个数等
    /// </summary>
    /// <param name="item"></param>
    public void ChooseGem(BagData.Item item, int num)
    {       
        initialContent.SetActive(false);
        rightNeedGemRoot.SetActive(true);

        firstGemCount = 0;
        alternativeGemCount = 0;
        // A different item becomes the target and its icon is shown; the same item keeps the icon
        // already set.
        if (item != targetItem)
        {
            GHelper.setSprite(targetMaterial, item.icon);
            targetItem = item;
        }

        rightMaxCompount = num;
        // The label shows the count before the material check, so a shortage still shows the
        // requested number.
        compoundCount.text = compoundTimes.ToString();

        // The materials are one level below the target, so every lookup from here on uses
        // targetItem.mLevel - 1 as the level.
        int targetItemTypeNumber = targetItem.mLevel - 1;

        // The quality of the same-quality item one level down keys both the primary and the
        // alternative lookups.
        BagData.Item tepTargetItem = UG.GetTargetItem(targetItemTypeNumber, item.quality);

        int tepTargetItemId = tepTargetItem.quality;
        GemLevelFilter gemFilter = new GemLevelFilter(targetItemTypeNumber);


        int needCount = 0;

       
            // Three materials per composition: 4 compositions need 12 gems.
            needCount = compoundTimes * 3;

      
        BagData.Item tepFirstGen = UG.GetRightFirstGem(targetItemTypeNumber, tepTargetItemId);
        List<BagData.Item> tepAlterGems = UG.GetRightAlternativeGemList(targetItemTypeNumber, tepTargetItemId);

        // Missing results count as zero, so the shortage test below works when no gem of that
        // level is held.
        if (tepFirstGen == null)
        {
            firstGemCount = 0;
        }
        else
        {
            firstGemCount = (int)tepFirstGen.amount;
        }


        if (tepAlterGems == null)
        {
            alternativeGemCount = 0;
        }
        else
        {
            for (int i = 0; i < tepAlterGems.Count; i++)
            {
                alternativeGemCount += (int)tepAlterGems[i].amount;
            }
        }





        //判断背包中是否有足够的宝石
        if (firstGemCount + alternativeGemCount < needCount)
        {  //提示buzu
            LogManager.GetInstance().LogError("错误，材料不足");
            return;
        }

        //刷新右侧显示的信息


        BagData.Item showItem = UG.GetAssignGemInTable(targetItemTypeNumber, item.quality);
        GHelper.setSprite(firstMaterial, showItem.icon);
        GHelper.setSprite(firstMaterialBox, Formatter.ReflectItemBoxSpr(showItem));

        List<BagData.Item> otherItems = UG.GetAssignLvGemInTable(targetItemTypeNumber);
        for (int i = 0; i < otherItems.Count; i++)
        {
            // The primary material's icon is taken out of the list so the remaining sprites show
            // only the other materials.
            if (otherItems[i].icon == showItem.icon)
            {
                otherItems.RemoveAt(i);
            }
        }
        for (int i = 0; i < otherItems.Count; i++)
        {
            GHelper.setSprite(m_OtherMaterials[i], otherItems[i].icon);
        }


        // With no primary gem, every needed gem is drawn from the alternatives by RandomItems with
        // the level filter, and the right tween group is chosen.
        if (firstGemCount == 0)      //第一个类型的合成石数量为0
        {
            firstGems = null;     
            firstGem.text = firstGemCount + "/0";
            alternativeGem.text = alternativeGemCount + "/[ffc900]" + needCount;
            alternativeGems = BagData.instance.RandomItems(tepAlterGems, gemFilter, needCount);
            compoundCount.text = "[ffc900]" + compoundTimes.ToString();
            curEffectMethod = effectMethod.rightMethod; 
        }
        else if (firstGemCount -needCount >= 0)   //主材料数量足够,需求宝石得位置应该放置在动画左侧第一位
        {
            firstGem.text = firstGemCount + "/[1fdf0e]" + needCount;
            firstGems = tepFirstGen;
            firstGems.amount = (MyInt)needCount;
            alternativeGem.text = alternativeGemCount + "/0";
            alternativeGems = null;
            compoundCount.text = "[1fdf0e]"+compoundTimes.ToString();
            curEffectMethod = effectMethod.leftMethod;

        }
        else
        {
            firstGem.text = firstGemCount + "/" + firstGemCount;  //主材料数量不足
            // Mixed case: all primary gems are spent and the rest come from the alternatives, for
            // example a need of 12 with 5 primary draws 7 alternatives.
            int fillCount = needCount - firstGemCount;
            firstGems = tepFirstGen;
            firstGems.amount = (MyInt)firstGemCount;           
            alternativeGems = BagData.instance.RandomItems(tepAlterGems, gemFilter, fillCount);
            // The label shows how many alternatives RandomItems returned.
            alternativeGem.text = alternativeGemCount + "/[ffc900]" + alternativeGems.Length;
            compoundCount.text = "[ffc900]" + compoundTimes.ToString(); ;
            curEffectMethod = effectMethod.doubleMethod;  
        }


        // The compose handler is assigned only after a complete material choice, so the button
        // acts only once ChooseGem has succeeded.
        m_GemUpLvBtn.eventHandler = GemUpLvBtn_Click;
    }

    void GemUpLvBtn_Click(GameObject go)
    {
        // Saved so onItemCountChanged knows which level was composed when the bag changes.
        lastCompountLv = targetItem.mLevel; 
        // The blocker and the disabled button stay until the error reply or until
        // onItemCountChanged finishes.
        boxCollider.SetActive(true);
        m_GemUpLvBtn.enabled = false;
        var msg = (PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGemCompose) as com.elvitix.mo.message.CSGemCompose);
        msg.itemId = targetItem.idNumb;

        if (firstGems != null)
        {
            // The request holds one id per gem spent: the primary id repeated amount times and
            // each alternative once, so 5 primary plus 7 alternatives send 12 ids.
            for (int i = 0; i < (int)firstGems.amount; ++i)
            {
                msg.AddItemIds(firstGems.idNumb);
            }
        }
        if (alternativeGems != null)
        {
            for (int index = 0; index < alternativeGems.Length; index++)
            {
                msg.AddItemIds(alternativeGems[index].idNumb);
            }
        }
        // The reply is handled by OnLevelUpGemOver, registered against the matching response
        // message id.
        MainToolkit.S.Request(msg, com.elvitix.mo.message.MessageID.SCGemCompose,
            new MainToolkit.RecieveNetMsgBrodcast(OnLevelUpGemOver));

    }

    void OnLevelUpGemOver(int err, object _)
    {
        // On success the blocker stays up, since the following bag change runs the rebuild that
        // lifts it; on an error the controls are restored here.
        if (err == 0)
        {
            BagWindow bw = WindowManager.Instance.findWindow("BagWindow") as BagWindow;
            if (bw) bw.RepositionToGemLvUp();
        }
        else
        {
            m_GemUpLvBtn.enabled = true;
            boxCollider.SetActive(false);
        }
    }

    /// <summary>
    /// Selects which tween group onItemCountChanged plays: left for primary only, right for
    /// alternatives only, all for both, none to skip.
    /// </summary>
    public enum effectMethod
    {
        leftMethod = 0,
        rightMethod,
        doubleMethod ,
        none,
    }
}
