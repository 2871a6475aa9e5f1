/*
 * Drives one clickable point on a map shown in BiographyWindow. On Start it builds a numeric point
 * id from the current map data and the parent object's name, reads the matching BiographyDetails
 * and BiographyMain rows, gets the point's state from BiographyManager and adds child visuals
 * cloned from templates the window holds. Clicks pass a set of checks and then send a
 * CSOperateBiography request. After that, BiographyManager's OperatorHandler steps the point
 * through the public EventRespond methods: most steps set index, which also writes the manager's
 * shared curIndex, and hand that state back to DoOperation. Each clone is kept in a field, so
 * later refreshes create it once and destroy it when it is no longer wanted.
 */
using UnityEngine;
using ElviTix;
using ElviTix.Common;
using ElviTix.LMath;
using MovingBattle;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class BiographyItem : MonoBehaviour
{

    //索引
    [System.NonSerialized]
    public int pointId;
    /// <summary>
    /// Both idOnTable and itemId just return pointId, so all three names give the same table key.
    /// </summary>
    public int idOnTable { get { return pointId; } }
    public int itemId { get { return pointId; } }

    //进程状态
    BiographyManager.State m_index;
    /// <summary>
    /// state and m_state both go through index, so setting either one also writes
    /// BiographyManager.curIndex.
    /// </summary>
    public BiographyManager.State state { get { return index; } set { index = value; } }
    public BiographyManager.State m_state { get { return index; } set { index = value; } }

    /// <summary>
    /// Every item reads the same BiographyManager.curIndex, and OnBGClicked ignores clicks unless
    /// it is None. While any point is partway through its sequence, clicks on every point are
    /// therefore ignored.
    /// </summary>
    public BiographyManager.State index
    {
        get { return m_index; }
        set
        {
            // The local field is stored first and then copied into the manager, so the two always
            // hold the last value set through this property.
            m_index = value;
            BiographyManager.GetInstance().curIndex = value;
        }
    }

    //战斗指引
    private Transform mBattleIcon;

    //事件按钮特效
    private Transform mEventBg;

    //未开启特效
    private Transform mUnPassIcon;

    //通过事件图片
    private Transform mEventIcon;

    //Item点击特效
    private Transform mFinderBg;

    //完成特效组件
    private Transform mBgIcon;

    //银、金桥图标
    private Transform mBridgeSprite1;
    /// <summary>
    /// The four bridge clones match directions in showBridge: 3 is up, 1 is down, 4 is left and 2
    /// is right.
    /// </summary>
    private Transform mBridgeSprite2;
    private Transform mBridgeSprite3;
    private Transform mBridgeSprite4;

    //行走指示箭头
    private Transform mDireciton;

    //相应弹窗
    private BiographyWindow m_Window;

    /// <summary>
    /// 详细数据表索引
    /// </summary>
    private BiographyDetails m_BiographyDetails;

    /// <summary>
    /// 地图数据表索引
    /// </summary>
    private BiographyMain m_BiographyMain;

    private BiographyItems BiographyItemsTable;

    /// <summary>
    /// Filled by onRandomExecuteEvent when the random id is below 10000.
    /// </summary>
    private BiographyRandomEvent RandomEventData;

    /// <summary>
    /// 当前点状态
    /// </summary>
    private BiographyState mPointState;

    /// <summary>
    /// If the window or either table row is missing, Start returns before CreatePrototype and
    /// before the click callback is attached, so the point shows no visuals and does not respond to
    /// clicks.
    /// </summary>
    void Start()
    {
        gameObject.SetActive(true);

        //弹窗索引
        m_Window = WindowManager.instance.findWindow("BiographyWindow") as BiographyWindow;

        if (null == m_Window)
        {
            return;
        }

        //组装位置数据以此来读对应点的表
        int index = BiographyManager.GetInstance().curBriogMapData.mapType;
        // The id is the text of mapType*10 + curMapPointIndex followed by the parent's name. For
        // example, mapType 3, point index 2 and parent name "105" give "32" + "105" = "32105".
        string strPointIndex = (index * 10 + BiographyManager.GetInstance().curMapPointIndex).ToString()
             + transform.parent.name;

        // int.Parse throws if the parent's name holds anything but digits or the result does not
        // fit in an int, so parent objects must have numeric names.
        pointId = int.Parse(strPointIndex);

        //读表获取当前点数据
        m_BiographyDetails = TableManager.GetInstance().GetData<BiographyDetails>(pointId);

        //读母表
        m_BiographyMain = TableManager.GetInstance().GetData<BiographyMain>(pointId / 1000);

        if (null == m_BiographyDetails)
        {
            return;
        }

        if (null == m_BiographyMain)
        {
            return;
        }

        // The state is read only here and in RefreshItem and OnBGClicked, so the visuals show the
        // manager's state as of the last of those calls.
        mPointState = BiographyManager.GetInstance().GetStateById(pointId);

        CreatePrototype();

        ButtonAgent ba = ButtonAgent.GetButtonAgent(gameObject);
        ba.clickCallback = OnBGClicked;
    }

    /// <summary>
    /// Rereads this point's state and updates its visuals in place. EventRespondLatter calls it
    /// after a sequence ends.
    /// </summary>
    public void RefreshItem()
    {
        mPointState = BiographyManager.GetInstance().GetStateById(pointId);

        UpdatePrototype();
    }

    #region 创建原型
    /// <summary>
    /// A LOCK point only gets the fog clone. Any other state removes the fog at once, without a
    /// tween, and unless the type is 9 it adds the background, bridges, event art and direction
    /// arrow.
    /// </summary>
    private void CreatePrototype()
    {
        if ((null == m_BiographyDetails) || (null == m_BiographyMain))
        {
            return;
        }

        if (mPointState == BiographyState.LOCK)
        {
            if (null == mFinderBg)
            {
                GameObject goFinderBg = Instantiate(m_Window.m_Fog) as GameObject;
                goFinderBg.transform.parent = transform;
                mFinderBg = goFinderBg.transform;
                goFinderBg.transform.localScale = Vector3.one;
                goFinderBg.transform.localPosition = Vector3.zero;
            }
        }
        else
        {
            if (null != mFinderBg)
            {
                // Destroy takes effect at the end of the frame. After that, Unity's null
                // comparison treats the field as null, and that is what lets the later null checks
                // recreate clones.
                Destroy(mFinderBg.gameObject);
            }

            if (9 != m_BiographyDetails.type)
            {
                if (null == mBgIcon && 9 != m_BiographyDetails.type)
                {
                    // The sprite is set on the window's shared template before cloning, so the
                    // clone takes iconName4. Clones made earlier keep whatever sprite they already
                    // had.
                    GHelper.setSprite(m_Window.m_PiontBgIcon, m_BiographyMain.iconName4);
                    GameObject goBgIcon = GameObject.Instantiate(m_Window.m_PiontBgIcon.gameObject) as GameObject;
                    mBgIcon = goBgIcon.transform;
                    goBgIcon.transform.parent = transform;
                    goBgIcon.transform.localScale = Vector3.one;
                    goBgIcon.transform.localPosition = Vector3.zero;
                }

                showBridge();
                showEventSpriteAndIcon();
                showDirection();
            }
        }
    }

    #endregion

    #region 更新原型
    /// <summary>
    /// Works like CreatePrototype, except that when a fog clone with a TweenCtrl is still present
    /// it plays that tween and returns. The remaining steps then run in OnFogTweenOver once the
    /// tween finishes.
    /// </summary>
    private void UpdatePrototype()
    {
        if ((null == m_BiographyDetails) || (null == m_BiographyMain))
        {
            return;
        }

        if (mPointState == BiographyState.LOCK)
        {
            if (null == mFinderBg)
            {
                GameObject goFinderBg = Instantiate(m_Window.m_Fog) as GameObject;
                goFinderBg.transform.parent = transform;
                mFinderBg = goFinderBg.transform;
                goFinderBg.transform.localScale = Vector3.one;
                goFinderBg.transform.localPosition = Vector3.zero;
            }
        }
        else
        {
            if (null != mFinderBg)
            {
                TweenCtrl tc = mFinderBg.GetComponent<TweenCtrl>();
                if (null != tc)
                {
                    tc.OnCallback = OnFogTweenOver;
                    // default(TweenCtrl.PlayMode) is the enum's zero value.
                    tc.Play(default(TweenCtrl.PlayMode));
                    return;
                }
            }

            // No outer type-9 check is needed here, because showBridge, showEventSpriteAndIcon and
            // showDirection each return for type 9 themselves.
            if (null == mBgIcon && 9 != m_BiographyDetails.type)
            {
                GHelper.setSprite(m_Window.m_PiontBgIcon, m_BiographyMain.iconName4);
                GameObject goBgIcon = GameObject.Instantiate(m_Window.m_PiontBgIcon.gameObject) as GameObject;
                mBgIcon = goBgIcon.transform;
                goBgIcon.transform.parent = transform;
                goBgIcon.transform.localScale = Vector3.one;
                goBgIcon.transform.localPosition = Vector3.zero;
            }

            showBridge();
            showEventSpriteAndIcon();
            showDirection();
        }
    }

    #endregion

    /// <summary>
    /// Callback for the fog tween started in UpdatePrototype. It does nothing unless bOver is true;
    /// otherwise it removes the fog and runs the same setup as the unlocked branch.
    /// </summary>
    void OnFogTweenOver(TweenCtrl.PlayMode pm, bool bOver)
    {
        if (bOver)
        {
            if (null != mFinderBg)
            {
                Destroy(mFinderBg.gameObject);
            }
            if (null == mBgIcon && 9 != m_BiographyDetails.type)
            {
                GHelper.setSprite(m_Window.m_PiontBgIcon, m_BiographyMain.iconName4);
                GameObject goBgIcon = GameObject.Instantiate(m_Window.m_PiontBgIcon.gameObject) as GameObject;
                mBgIcon = goBgIcon.transform;
                goBgIcon.transform.parent = transform;
                goBgIcon.transform.localScale = Vector3.one;
                goBgIcon.transform.localPosition = Vector3.zero;
            }
            showBridge();
            showEventSpriteAndIcon();
            showDirection();
        }
    }

    /// <summary>
    /// 桥显示
    /// </summary>
    private void showBridge()
    {
        // Adds a bridge clone for each direction where IsNeedShowBridge is true and destroys the
        // clone for each direction where it is false.
        if ((null == m_BiographyDetails) || (null == m_BiographyMain))
        {
            return;
        }

        if (9 == m_BiographyDetails.type)
        {
            return;
        }

        // Bridges 1 and 3 get iconName and bridges 2 and 4 get lockedBridge. These are set on the
        // templates before any cloning below, so new clones take them.
        GHelper.setSprite(m_Window.m_BridgeSprite1, m_BiographyMain.iconName);
        GHelper.setSprite(m_Window.m_BridgeSprite2, m_BiographyMain.lockedBridge);

        GHelper.setSprite(m_Window.m_BridgeSprite3, m_BiographyMain.iconName);
        GHelper.setSprite(m_Window.m_BridgeSprite4, m_BiographyMain.lockedBridge);

        //上左
        if (BiographyManager.GetInstance().IsNeedShowBridge(pointId, BiographyManager.BridgeDirection.dir_up))
        {
            // A clone is only created when none exists, so its alpha is decided once. A later
            // change in IsNeedShowHalfBridge does not reach an existing clone.
            if (null == mBridgeSprite3)
            {
                GameObject go = GameObject.Instantiate(m_Window.m_BridgeSprite3.gameObject) as GameObject;
                go.transform.parent = transform;
                mBridgeSprite3 = go.transform;
                UISprite us3 = mBridgeSprite3.GetComponent<UISprite>();
                if (null != us3 && BiographyManager.GetInstance().IsNeedShowHalfBridge(pointId, BiographyManager.BridgeDirection.dir_up))
                {
                    // A half bridge is drawn at half opacity; any other case uses full opacity.
                    us3.alpha = 0.5f;
                }
                else
                {
                    us3.alpha = 1f;
                }
                go.transform.localScale = Vector3.one;
                // The four bridges sit at diagonal offsets of ±85 and ±52 around the point: up at
                // (-85, 52), down at (85, -52), left at (-85, -52) and right at (85, 52).
                go.transform.localPosition = new Vector3(-85, 52, 0);
            }
        }
        else if (null != mBridgeSprite3)
        {
            Destroy((mBridgeSprite3).gameObject);
        }


        //下右
        if (BiographyManager.GetInstance().IsNeedShowBridge(pointId, BiographyManager.BridgeDirection.dir_down))
        {

            if (null == mBridgeSprite1)
            {
                GameObject go = GameObject.Instantiate(m_Window.m_BridgeSprite1.gameObject) as GameObject;
                go.transform.parent = transform;
                mBridgeSprite1 = go.transform;
                UISprite us1 = mBridgeSprite1.GetComponent<UISprite>();
                if (null != us1 && BiographyManager.GetInstance().IsNeedShowHalfBridge(pointId, BiographyManager.BridgeDirection.dir_down))
                {
                    us1.alpha = 0.5f;
                }
                else
                {
                    us1.alpha = 1f;
                }
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(85, -52, 0);
            }
        }
        else if (null != mBridgeSprite1)
        {
            Destroy((mBridgeSprite1).gameObject);
        }

        //左下
        if (BiographyManager.GetInstance().IsNeedShowBridge(pointId, BiographyManager.BridgeDirection.dir_left))
        {

            if (null == mBridgeSprite4)
            {
                GameObject go = GameObject.Instantiate(m_Window.m_BridgeSprite4.gameObject) as GameObject;
                go.transform.parent = transform;
                mBridgeSprite4 = go.transform;
                UISprite us4 = mBridgeSprite4.GetComponent<UISprite>();
                if (null != us4 && BiographyManager.GetInstance().IsNeedShowHalfBridge(pointId, BiographyManager.BridgeDirection.dir_left))
                {
                    us4.alpha = 0.5f;
                }
                else
                {
                    us4.alpha = 1f;
                }
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(-85, -52, 0);
            }
        }
        else if (null != mBridgeSprite4)
        {
            Destroy((mBridgeSprite4).gameObject);
        }

        //右上
        if (BiographyManager.GetInstance().IsNeedShowBridge(pointId, BiographyManager.BridgeDirection.dir_right))
        {

            if (null == mBridgeSprite2)
            {
                GameObject go = GameObject.Instantiate(m_Window.m_BridgeSprite2.gameObject) as GameObject;
                go.transform.parent = transform;
                mBridgeSprite2 = go.transform;
                UISprite us2 = mBridgeSprite2.GetComponent<UISprite>();
                if (null != us2 && BiographyManager.GetInstance().IsNeedShowHalfBridge(pointId, BiographyManager.BridgeDirection.dir_right))
                {
                    us2.alpha = 0.5f;
                }
                else
                {
                    us2.alpha = 1f;
                }
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(85, 52, 0);
            }
        }
        else if (null != mBridgeSprite2)
        {
            Destroy((mBridgeSprite2).gameObject);
        }
    }

    /// <summary>
    /// 新老事件背景显示
    /// </summary>
    private void showEventSpriteAndIcon()
    {

        // Reads m_BiographyDetails without a null check. Every caller has already returned when
        // that row is null.
        if (9 == m_BiographyDetails.type)
        {
            return;
        }

        // The unpassed marker is shown for LOCK and UNLOCK and removed for any other state.
        if (mPointState == BiographyState.LOCK || mPointState == BiographyState.UNLOCK)
        {

            if (null == mUnPassIcon)
            {
                GameObject go = GameObject.Instantiate((m_Window.m_UnpassSprite).gameObject) as GameObject;
                go.transform.parent = transform;
                mUnPassIcon = go.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
        }
        else if (null != mUnPassIcon)
        {
            Destroy(mUnPassIcon.gameObject);
        }

        // 事件背景
        if (mPointState == BiographyState.SUCCEED)
        {
            if (m_BiographyDetails.type == 8 || m_BiographyDetails.type == 7)
            {
                if (null == mEventBg)
                {
                    // m_EventGameObj, m_EventIcon and the related arrays are indexed by type - 1,
                    // so type 7 uses element 6. Each array must reach the largest type that
                    // arrives here.
                    GameObject go = GameObject.Instantiate(m_Window.m_EventGameObj[m_BiographyDetails.type - 1].gameObject) as GameObject;
                    go.transform.parent = transform;
                    mEventBg = go.transform;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                }
            }
            else if (null != mEventBg)
            {
                Destroy(mEventBg.gameObject);
            }
        }
        else if (mPointState == BiographyState.ING)
        {
            if (m_BiographyDetails.type == 1 || m_BiographyDetails.type == 11 || m_BiographyDetails.type == 2 || m_BiographyDetails.type == 12)
            {
                if (null == mEventBg)
                {
                    GameObject go = GameObject.Instantiate((m_Window.m_BattleEvent).gameObject) as GameObject;
                    go.transform.parent = transform;
                    mEventBg = go.transform;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                }
            }
            else if (m_BiographyDetails.type == 17)
            {
                if (null == mEventBg)
                {
                    int pointRandomID = BiographyManager.GetInstance().curBriogMapData.ramdomEvent;

                    // A random id of 10000 or more is read as row 2. For example, 10005 reads row
                    // 2 and 37 reads row 37, which is the same mapping onRandomExecuteIE uses.
                    BiographyRandomEvent tempRandomEvent = TableManager.GetInstance().GetData<BiographyRandomEvent>(pointRandomID >= 10000 ? 2 : pointRandomID);
                    /* 特殊处理 */
                    if (null != tempRandomEvent)
                    {
                        GHelper.setSprite(m_Window.m_EventIcon[m_BiographyDetails.type - 1], tempRandomEvent.ramdectIcon);
                    }

                    GameObject go = GameObject.Instantiate(m_Window.m_EventGameObj[m_BiographyDetails.type - 1]) as GameObject;
                    go.transform.parent = transform;
                    mEventBg = go.transform;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                }
            }
            else if (null != mEventBg)
            {
                Destroy(mEventBg.gameObject);
            }
        }
        else if (m_BiographyDetails.type == 15 || m_BiographyDetails.type == 16 || m_BiographyDetails.type == 14)
        {
            if (null == mEventBg)
            {
                // The first entry of objs is the BiographyItems key whose itemIcon is set on the
                // template before cloning.
                BiographyItems tempBiographyItem = TableManager.GetInstance().GetData<BiographyItems>(m_BiographyDetails.objs[0]);
                if (null != tempBiographyItem)
                {
                    GHelper.setSprite(m_Window.m_EventIcon[m_BiographyDetails.type - 1], tempBiographyItem.itemIcon);
                }
                GameObject go = GameObject.Instantiate(m_Window.m_EventGameObj[m_BiographyDetails.type - 1]) as GameObject;
                go.transform.parent = transform;
                mEventBg = go.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
        }
        else if (m_BiographyDetails.type == 1 || m_BiographyDetails.type == 11 || m_BiographyDetails.type == 2 || m_BiographyDetails.type == 12)
        {
            if (null == mEventBg)
            {
                GHelper.setSprite(m_Window.m_EventIcon[m_BiographyDetails.type - 1], m_BiographyDetails.plsIcon);
                BiographySkillGroup bisGroup = TableManager.GetInstance().GetData<BiographySkillGroup>(m_BiographyDetails.jobType);
                if (null != bisGroup)
                {
                    if (m_BiographyDetails.type == 1)
                    {
                        // Each battle type has its own mark slot: type 1 uses 0, type 2 uses 1,
                        // type 11 uses 2 and type 12 uses 3.
                        GHelper.setSprite(m_Window.m_EventMark[0], bisGroup.batchJobIcon);
                    }
                    else if (m_BiographyDetails.type == 2)
                    {
                        GHelper.setSprite(m_Window.m_EventMark[1], bisGroup.batchJobIcon);
                    }
                    else if (m_BiographyDetails.type == 11)
                    {
                        GHelper.setSprite(m_Window.m_EventMark[2], bisGroup.batchJobIcon);
                    }
                    else if (m_BiographyDetails.type == 12)
                    {
                        GHelper.setSprite(m_Window.m_EventMark[3], bisGroup.batchJobIcon);
                    }
                }
                GameObject go = GameObject.Instantiate(m_Window.m_EventGameObj[m_BiographyDetails.type - 1]) as GameObject;
                go.transform.parent = transform;
                mEventBg = go.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
        }
        else if (m_BiographyDetails.type == 4)
        {
            if (null == mEventBg)
            {
                // objsCount[0] is passed to TaskReward.NewReward, and the reward's id then picks
                // the ItemBase row whose roundIcon is shown.
                TaskReward pItem = TaskReward.NewReward(m_BiographyDetails.objsCount[0]);
                ItemBase pItemBase;
                if (null != pItem)
                {
                    pItemBase = TableManager.GetInstance().GetData<ItemBase>(pItem.id);
                    GHelper.setSprite(m_Window.m_EventIcon[m_BiographyDetails.type - 1], pItemBase.roundIcon);
                }
                GameObject go = GameObject.Instantiate(m_Window.m_EventGameObj[m_BiographyDetails.type - 1]) as GameObject;
                go.transform.parent = transform;
                mEventBg = go.transform;
                // The first TweenCtrl under the clone is kept as mEventIcon. onAwardsExecute later
                // plays the first TweenCtrl under mEventBg.
                TweenCtrl tctmp = mEventBg.GetComponentInChildren<TweenCtrl>();
                if (null != tctmp)
                {
                    mEventIcon = tctmp.transform;
                }
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
        }
        else if (null == mEventBg)
        {
            // Any other type, outside SUCCEED and ING, gets a plain clone of its template with no
            // sprite change.
            GameObject go = GameObject.Instantiate(m_Window.m_EventGameObj[m_BiographyDetails.type - 1]) as GameObject;
            go.transform.parent = transform;
            mEventBg = go.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// 显示路标
    /// </summary>
    private void showDirection( )
    {
        // Compares the state's numeric value, so states with value 0 or 1 never get an arrow.
        // OnBGClicked uses the same test.
        if ((int)mPointState < 2 || 9 == m_BiographyDetails.type)
        {
            return;
        }

        if (BiographyManager.GetInstance().GetAllDirPoints().Contains(pointId))
        {

            if (null == mDireciton)
            {
                GameObject go = GameObject.Instantiate(m_Window.m_direction.gameObject) as GameObject;
                go.transform.parent = transform;
                mDireciton = go.transform;
                go.transform.localScale = Vector3.one;
                // The arrow sits 20 units above the point's centre.
                go.transform.localPosition = new Vector3(0, 20, 0);
            }
        }
        else if (null != mDireciton)
        {
            Destroy(mDireciton.gameObject);
        }
    }

    #region 响应Item点击

    /// <summary>
    /// Points other than useSkillMonsterID must pass three checks, each with its own message: the
    /// current item is done, the point is in canClickPointSetOfCurShow, and the state value is at
    /// least 2. For the useSkillMonsterID point, SUCCEED is ignored, type 6 runs its event directly
    /// without a request, and only type 8 goes on to the request.
    /// </summary>
    private void OnBGClicked(GameObject go)
    {
        if (pointId != BiographyManager.GetInstance().curBriogMapData.useSkillMonsterID)
        {

            // Only this branch rereads the state; the useSkillMonsterID branch tests the stored
            // value.
            mPointState = BiographyManager.GetInstance().GetStateById(pointId);
            // maxIndex / 1000 drops the last three digits, so 32105 becomes 32.
            if (!BiographyManager.GetInstance().CurItemIsDone(BiographyManager.GetInstance().maxIndex / 1000))
            {
                MsgCenter.ShowMessageIgnoreSame(357);
                return;
            }

            //连贯性占用
            if (!BiographyManager.GetInstance().canClickPointSetOfCurShow.Contains(pointId))
            {
                MsgCenter.ShowMessageIgnoreSame(355);
                return;
            }
            //自动完成占用
            if ((int)mPointState < 2)
            {
                MsgCenter.ShowMessageIgnoreSame(356);
                return;
            }
        }
        else
        {
            if (mPointState == BiographyState.SUCCEED)
            {
                return;
            }

            if (m_BiographyDetails.type == 6)
            {
                EventRespondEvent();
                return;
            }
            else if (m_BiographyDetails.type != 8)
            {
                return;
            }
        }

        if (PlayerManager.GetInstance().power < 1)
        {
            // With power below 1, the window's CheckBuyStep(false) runs and no request is sent.
            m_Window.CheckBuyStep(false);
            return;
        }

        // Clicks are dropped while the map is moving or while any point's sequence has curIndex
        // set to something other than None.
        if ((m_Window.mapMove) || BiographyManager.GetInstance().curIndex != BiographyManager.State.None)
        {
            return;
        }

        CSOperateBiography pdata = PacketDistributed.CreatePacket(MessageID.CSOperateBiography) as CSOperateBiography;
        pdata.mapType = BiographyManager.GetInstance().curBriogMapData.mapType;
        pdata.operateType = 5;
        pdata.operateId = pointId;

        BiographyManager.GetInstance().itemClickedId = pointId;

        // A type 8 point whose GetNextStart is greater than its own id, while onGoing is false,
        // selects that next start instead of itself. For example, point 32105 with next start
        // 33001 sets curSelectID to 33001.
        if (m_BiographyDetails.type == 8 && BiographyManager.GetInstance().GetNextStart(pointId) > pointId && !BiographyManager.GetInstance().curBriogMapData.onGoing)
        {
            BiographyManager.GetInstance().curSelectID = BiographyManager.GetInstance().GetNextStart(pointId);
        }
        else
        {
            BiographyManager.GetInstance().curSelectID = pointId;
        }

        // Sends the request with SCOperateBiographyRet as the expected reply. itemClickedId and
        // curSelectID are set above so they are already in place before the reply arrives.
        MainToolkit.instance.Request(pdata, MessageID.SCOperateBiographyRet);
    }

    #endregion

    #region 执行业务逻辑
    /// <summary>
    /// Removes the arrow and then starts the sequence. A SUCCEED point stops here, ING goes
    /// straight to Event and skips the Before script, and any other state goes to Before.
    /// </summary>
    public void EventRespondTween()
    {

        if (null != mDireciton)
        {
            Destroy(mDireciton.gameObject);
        }

        if (mPointState == BiographyState.SUCCEED)
        {
            return;
        }

        if (mPointState == BiographyState.ING)
        {
            index = BiographyManager.State.Event;
            // The cast to Operation converts by numeric value, so the operation run is the one
            // whose value matches the state.
            BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
        }
        else
        {
            index = BiographyManager.State.Before;
            BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
        }
    }

    public void EventRespondBefore()
    {
        string strBefore = m_BiographyDetails.commandB;
        // An empty commandB, or one that holds just a pair of quote characters, counts as having
        // no script, and the sequence moves straight on to Event.
        if (string.IsNullOrEmpty(strBefore) || strBefore.Equals("\"\""))
        {
            index = BiographyManager.State.Event;
            BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
            return;
        }

        // SitcomSystem runs the script and calls EventRespondBeforeOver, which advances to Event.
        SitcomSystem.instance.BiographyTrigger(strBefore, EventRespondBeforeOver);
    }

    void EventRespondBeforeOver()
    {
        index = BiographyManager.State.Event;
        BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
    }

    /// <summary>
    /// Records the point with UpdateMyAdventure and then sends control to a handler chosen by the
    /// point's type. Each handler either advances the sequence itself or leaves that to a window,
    /// script or show it opens.
    /// </summary>
    public void EventRespondEvent()
    {
        BiographyManager.GetInstance().UpdateMyAdventure(pointId);
        switch (m_BiographyDetails.type)
        {
            case 1:
            case 2:
            case 11:
            case 12:
                // In ING, a battle point shows the details panel, or shows it again and replays
                // its tween, instead of starting a fight. In any other state it goes to
                // onCombatExecute.
                if (mPointState == BiographyState.ING)
                {
                    if (null == mBattleIcon)
                    {
                        GameObject go = GameObject.Instantiate(m_Window.m_EventDetails) as GameObject;
                        go.transform.parent = transform;
                        mBattleIcon = go.transform;
                        mBattleIcon.gameObject.SetActive(true);
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        mBattleIcon.gameObject.SetActive(true);
                        BiographyItemEventDetails detail = mBattleIcon.GetComponent<BiographyItemEventDetails>();
                        if (null != detail)
                        {
                            detail.PlayTweenCtrl();
                        }
                    }
                }
                else
                {
                    onCombatExecute();
                }
                break;

            case 3:
            case 13:
                m_Window.onTextShow(false, pointId);
                break;

            case 4:
                onAwardsExecute();
                break;

            case 5:
                onChestsExecute();
                break;

            case 6:
            case 10:
                showChooseExecute();
                break;

            case 7:
                onStartExecute();
                break;

            case 8:
                onEndExecute();
                break;

            case 9:
                onOtherExecute();
                break;
            case 14:
            case 15:
            case 16:
                onVirtualExecute();
                break;
            case 17:
                onRandomExecuteIE();
                break;

            case 18:
                m_Window.onQuestionShow(m_BiographyDetails.question);
                break;

            default:
                onOtherExecute();
                break;
        }
    }

    /// <summary>
    /// Removes the arrow and plays the background's disappear tween, for any type except 4, 7 and
    /// 8, without unlocking points or moving the sequence on.
    /// </summary>
    public void JustDisTween()
    {
        if (null != mDireciton)
        {
            Destroy(mDireciton.gameObject);
        }
        if (null != mEventBg && m_BiographyDetails.type != 8 && m_BiographyDetails.type != 7 && (m_BiographyDetails.type != 4))
        {
            TweenCtrl disTween = mEventBg.GetComponent<TweenCtrl>();
            if (null != disTween)
            {
                disTween.Play(default(TweenCtrl.PlayMode));
                return;
            }
        }
    }

    /// <summary>
    /// Unlocks points for the current map, then plays the background's disappear tween and waits
    /// for OnDisTweenOver. Types 4, 7 and 8, or a background with no TweenCtrl, move on to Award at
    /// once.
    /// </summary>
    public void EventRespondDisTween()
    {

        if (null != mDireciton)
        {
            Destroy(mDireciton.gameObject);
        }

        BiographyManager.GetInstance().UnLockCurPoints(BiographyManager.GetInstance().curBriogMapData.mapType, false, true);

        if (null != mEventBg && m_BiographyDetails.type != 8 && m_BiographyDetails.type != 7 && (m_BiographyDetails.type != 4))
        {
            TweenCtrl disTween = mEventBg.GetComponent<TweenCtrl>();
            if (null != disTween)
            {
                disTween.OnCallback = OnDisTweenOver;
                disTween.Play(default(TweenCtrl.PlayMode));
                return;
            }
        }

        index = BiographyManager.State.Award;
        BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
    }

    void OnDisTweenOver(TweenCtrl.PlayMode pm, bool bOver)
    {
        if (bOver)
        {
            index = BiographyManager.State.Award;
            BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
        }
    }

    /// <summary>
    /// Hands the detail row to the window. This step does not set index, so the next step is left
    /// to code outside this method.
    /// </summary>
    public void EventRespondAward()
    {
        m_Window.ShowGetAndVirtualItem(m_BiographyDetails);
    }

    /// <summary>
    /// Resetting index to None first allows clicks again. The guide shows only on the map's last
    /// point (maxPointId) when mapGuideId is not 0.
    /// </summary>
    public void EventRespondLatter()
    {
        index = BiographyManager.State.None;

        if (pointId == m_BiographyMain.maxPointId && m_BiographyMain.mapGuideId != 0)
        {
            GuideSystem.instance.showGuide(m_BiographyMain.mapGuideId, false, null);
        }

        if (m_BiographyDetails.type == 17)
        {
            BiographyManager.GetInstance().RanOrdefeatTime(true, true);
        }

        // The post script is read before the next points are shown and this item is refreshed, and
        // it runs last with no callback.
        string combat = m_BiographyDetails.post;

        BiographyManager.GetInstance().ShowNextPoints(pointId / 1000, false, true);

        RefreshItem();

        if (!string.IsNullOrEmpty(combat))
        {
            SitcomSystem.instance.BiographyTrigger(combat, null);
        }
    }
    #endregion

    #region 事件响应以及业务逻辑

    /// <summary>
    /// Type 17 fights the combat the manager picked; an id of 0 only logs an error, together with
    /// the current point index. Other types open the battle front with objsCount[0] as the count.
    /// </summary>
    public void onCombatExecute()
    {
        if (m_BiographyDetails.type == 17)
        {
            int combatId = BiographyManager.GetInstance().CurCombatID();
            if (combatId != 0)
            {
                m_Window.onCombatExecute(combatId);
            }
            else
            {
                LogManager.GetInstance().LogError("随机出的战斗为空，当前层为" + BiographyManager.GetInstance().curMapPointIndex);
            }
        }
        else
        {
            m_Window.ShowBattleFront(m_BiographyDetails, (int)m_BiographyDetails.objsCount[0]);
        }

    }

    /// <summary>
    /// 奖励
    /// </summary>
    void onAwardsExecute()
    {

        // Plays the first TweenCtrl under the background, which for type 4 is the one kept in
        // mEventIcon, and moves on to DisTween when it ends. Without a background or tween it
        // moves on at once.
        if (null != mEventBg)
        {
            TweenCtrl disTween = mEventBg.GetComponentInChildren<TweenCtrl>();
            if (null != disTween)
            {
                disTween.OnCallback = OnonAwardsExecuteTweenOver;
                disTween.Play(default(TweenCtrl.PlayMode));
                return;
            }
        }

        index = BiographyManager.State.DisTween;
        BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
    }

    void OnonAwardsExecuteTweenOver(TweenCtrl.PlayMode pm, bool bOver)
    {
        if (bOver)
        {
            index = BiographyManager.State.DisTween;
            BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
        }
    }

    /// <summary>
    /// 宝箱
    /// </summary>
    void onChestsExecute()
    {
        // With pending items it shows the get-awards button, wires it to the window's
        // onChestsClicked and opens the treasure box display. With none, and the button visible,
        // it stops the display. It never moves the sequence on itself.
        if (BiographyManager.GetItem.Count > 0)
        {
            m_Window.m_GetAwards.gameObject.SetActive(true);

            m_Window.m_GetAwards.isEnabled = true;
            m_Window.m_GetAwards.clickCallback = m_Window.onChestsClicked;

            m_Window.m_TreasureDisplay.SetRewards(BiographyManager.GetItem.ToArray(), false);
            m_Window.m_TreasureDisplay.StartShow(OpenRewardBox, BoxStateChanged, m_Window.m_ModelRoot, false);
            m_Window.m_TreasureDisplay.OpenBox();
        }
        else if (m_Window.m_GetAwards.gameObject.activeSelf)
        {
            m_Window.m_TreasureDisplay.StopShow();
        }
    }

    /// <summary>
    /// This callback and BoxStateChanged both always return true, whatever they are passed.
    /// </summary>
    bool OpenRewardBox(bool bDone)
    {
        return true;
    }

    bool BoxStateChanged(bool bReady)
    {
        return true;
    }

    /// <summary>
    /// 选择
    /// </summary>
    void showChooseExecute()
    {
        string strChoose = m_BiographyDetails.chose;
        // An empty chose script logs an error and returns with index left unchanged, so no next
        // step is started.
        if (string.IsNullOrEmpty(strChoose) || strChoose.Equals("\"\""))
        {
            LogManager.GetInstance().LogError("剧情脚本配置为空");
            return;
        }

        SitcomSystem.instance.BiographyTrigger(strChoose, ChooseExecuteOver);
    }

    void ChooseExecuteOver()
    {
        // When isSkip is set nothing happens here. Otherwise the selected point is refreshed in
        // the window with State.None and this point moves on to DisTween.
        if (!BiographyManager.GetInstance().isSkip)
        {
            m_Window.SetBiographyItem(BiographyManager.GetInstance().curSelectID, true, BiographyManager.State.None);
            index = BiographyManager.State.DisTween;
            BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
        }
    }

    /// <summary>
    /// 出发点
    /// </summary>
    void onStartExecute()
    {
        // Start and end points have no event of their own and go straight to the disappear step.
        index = BiographyManager.State.DisTween;
        BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
    }

    /// <summary>
    /// 终点
    /// </summary>
    void onEndExecute()
    {
        index = BiographyManager.State.DisTween;
        BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
    }

    /// <summary>
    /// 其它
    /// </summary>
    void onOtherExecute()
    {
        LogManager.GetInstance().LogError("----------------------当前点已执行");
    }

    /// <summary>
    /// 虚拟奖励
    /// </summary>
    void onVirtualExecute()
    {
        // A first object id of 0 does nothing. If UpdateBiogItems accepts the objects, the window
        // updates its title from this point's world position and does not move the sequence on
        // here. If it refuses them, an error is logged and the sequence goes to DisTween.
        if (m_BiographyDetails.objs[0] != 0)
        {
            if (BiographyManager.GetInstance().UpdateBiogItems(m_BiographyDetails.objs))
            {
                Vector3 icon2DPos = gameObject.transform.position;
                m_Window.UpdateBiographyTitle(m_BiographyDetails.objs[0], icon2DPos);
            }
            else
            {
                LogManager.GetInstance().LogError("你已经获得该物品了");
                index = BiographyManager.State.DisTween;
                BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
            }
        }
    }

    /// <summary>
    /// 随机事件
    /// </summary>
    void onRandomExecuteIE()
    {
        // Logs an error when the random id is 0 or the show component is missing. Ids of 10000 or
        // more are shown as id 2, in the same way as in showEventSpriteAndIcon.
        int randomID = BiographyManager.GetInstance().curBriogMapData.ramdomEvent;
        BiographyRandomShow randomShow = m_Window.m_RandomEventShow.GetComponent<BiographyRandomShow>();
        if (null != randomShow && 0 != randomID)
        {
            // 特殊处理随机战斗
            if (randomID < 10000)
            {
                randomShow.ShowRandom(randomID);
            }
            else
            {
                randomShow.ShowRandom(2);
            }
        }
        else
        {
            LogManager.GetInstance().LogError("随机失败");
        }
    }

    /// <summary>
    /// 随机事件
    /// </summary>
    public void onRandomExecuteEvent()
    {
        // Picks a follow-up from the random event's ramdomType; a missing table row returns
        // without moving the sequence on. For example, id 10007 skips the table and gives
        // randomType 2, and onQuestionShow then receives 10007 itself, not 2.
        int randomID = BiographyManager.GetInstance().curBriogMapData.ramdomEvent;
        int randomType = -1;

        // 特殊处理随机战斗
        if (randomID < 10000)
        {
            RandomEventData = TableManager.GetInstance().GetData<BiographyRandomEvent>(randomID);
            if (null == RandomEventData)
            {
                return;
            }

            randomType = RandomEventData.ramdomType;
        }
        else
        {
            randomType = 2;
        }

        Effect go;

        // Type 1 fights and type 2 asks a question. Types 3, 5 and 6 move on to DisTween, type 4
        // also plays effect 1347 on the step counter, and any other type only logs.
        switch (randomType)
        {
            case 1:
                {
                    onCombatExecute();
                    break;
                }
            case 2:
                {
                    m_Window.onQuestionShow(randomID);
                    break;
                }
            case 3:
                {
                    index = BiographyManager.State.DisTween;
                    BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
                    break;
                }
            case 4:
                {
                    go = EffectManager.instance.play(1347, null, m_Window.m_step_num.gameObject, null, null, 0);

                    index = BiographyManager.State.DisTween;
                    BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
                    break;
                }
            case 5:
                {
                    index = BiographyManager.State.DisTween;
                    BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
                    break;
                }
            case 6:
                {
                    index = BiographyManager.State.DisTween;
                    BiographyManager.GetInstance().OperatorHandler.DoOperation(this, (BiographyManager.Operation)index);
                    break;
                }
            default:
                {
                    onOtherExecute();
                    break;
                }
        }
    }

    #endregion
}
