/*
 * Drives the biography map screen: it loads the background and lead model, builds one map page per
 * chapter, and keeps the lead's portrait, step counter, teammate icons and prop icons up to date.
 * BiographyManager holds the shared progress state (chapterIndex, curBiographyStateItem,
 * eventDir). The window reads that state to place or run the protagonist model, and pushes it back
 * through SetBiographyItem, which hands each map item's state to curBiogMap.items and
 * curBiogItemOpMgr. Event outcomes (text scenes, battles, rewards, comments) end by moving the
 * current item to a new state, and that item then drives the next step. Step purchases go through
 * a confirmation dialog before a CSBiographyBuy request is sent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.elvitix.mo.message;
using UModule.Net;
using Global;
using ElviTix.Manager;
using TableUtility = ElviTix.TableUtility;

public class BiographyWindow : WindowActor
{
    #region Constants
    public const string NAME = "BiographyWindow";
    #endregion

   
    /// <summary>
    /// Cached LayeredViewport from layeredViewport, set in Start. It stays null if Start returns
    /// early because the biography row is missing, and the null checks in the spring calls depend
    /// on that.
    /// </summary>
    private LayeredViewport layeredView;
    /// <summary>
    /// Only ever cleared in the shown code. ShowProtagonist reads it to decide whether to spring
    /// the camera to the chapter's second map item.
    /// </summary>
    private bool isLeftright = false;
    public UIScrollPage MapPage; 
    #region
    /// <summary>
    /// 任务目录主画板 Layeredviewport
    /// </summary>
    public Transform layeredViewport;
    /// <summary>
    /// 战斗镜头界面父物体
    /// </summary>
    public Transform m_BattleFront;
    /// <summary>
    /// 敌人模型父物体
    /// </summary>
    public Transform m_EnemyModel;
    /// <summary>
    /// 敌人各类型名称的sprite
    /// </summary>
    public UISprite m_EnemySprite_shiti;
    public Transform m_Redbg;
    /// <summary>
    /// 战斗结束，界面切换完后转化剧情
    /// </summary>
    public ButtonAgent m_GetAwards;
    public TreasureDisplay m_TreasureDisplay;
    public GameObject m_ModelRoot;
    /// <summary>
    /// Live progress record of the biography being played, taken from BiographyManager.curBiography
    /// in Start. Its OnBiographyChange event is subscribed there and unsubscribed in OnDestroy.
    /// </summary>
    private BiographyData.Biography m_CaptionData;
    /// <summary>
    /// Static table row for the current biography. It supplies asset names, unlock lists and action
    /// texts, so nearly every display method dereferences it.
    /// </summary>
    private TableUtility.BiographyMain biogInfo;

    /// <summary>
    /// 全部背景(背景根据关卡不同，由data表里相应关卡的prefab来替代)
    /// </summary>
    public Transform m_bg;

    /// <summary>
    /// 从data表中读取的小人预设的父物体,初始预设为停止战斗站立的pose
    /// </summary>
    public Transform m_protagonist;
    /// <summary>
    /// Instance cloned from the inactive m_protagonist template into the current map's model slot
    /// by CloneModel.
    /// </summary>
    private GameObject m_protagonistModel;

    /// <summary>
    /// 进度条信息
    /// </summary>
    public UILabel m_SectionLabel;
    public UILabel m_step_num;
    public ButtonAgent m_BuyStep;
    public UILabel m_reply_time;
    /// <summary>
    /// Price picked in CheckBuyStep and kept so that the later onBuyPoint confirmation can send the
    /// same value.
    /// </summary>
    private int BuyStepCost;

    /// <summary>
    /// 人物信息
    /// </summary>
    public UISprite m_LeadIcon;
    public UILabel m_LeadName;
    public ButtonAgent m_AppraiseButton;
    public UILabel m_LeadLevel;

    /// <summary>
    /// 传说队友、道具、技能
    /// </summary>
    public UISprite[] m_propIcon;
    public UISprite m_PropClone;
    public Transform[] m_friend;     
    public Transform m_friendClone;
    public Object friendprefab;
    public ButtonAgent m_BookButton;
    public Transform m_BiographyBook;
    public GridSupport m_BookViewGrid;
    public UILabel m_BookLabelPrefab;
    public ButtonAgent m_teamBtn;
    public ButtonAgent m_propBtn;
    public ButtonAgent m_SkillsButton;
    public Object m_SkillsPrefab;
    public Transform m_SkillsClone;
    public Transform m_InformationWindows;
    public Transform m_RandomEventShow;
    public ButtonAgent m_Text;
    public UITexture  m_TextTexture;
    public UIPrinterLabel m_TextLabel;
    public Transform m_Question;
    public GameObject m_EventDetails;
    public ButtonAgent m_CommentShow;
    public UILabel m_TitleLabel;

    /// <summary>
    /// 传说重置
    /// </summary>
    public ButtonAgent m_ResetButton;
    /// <summary>
    /// Chapter count for the current biography, refreshed from BiographyManager in
    /// creatBiographyList and isShowRightBt.
    /// </summary>
    private int chapterMax = 0;
    /// <summary>
    /// Map page for the chapter being shown. It is assigned from outside through mmPBiographymap,
    /// and most map methods dereference it without a null check.
    /// </summary>
    private BiographyMap curBiogMap = null;
    //地图拖动中
    public bool mapMove = false;
    #endregion

    public Transform PiontPrefab;
    /// <summary>
    /// 迷雾
    /// </summary>
    public GameObject m_Fog;
    public GameObject m_BattleEvent;

    public UISprite m_PiontBgIcon;
    public UISprite m_BridgeSprite1;
    public UISprite m_BridgeSprite2;
    public UISprite m_BridgeSprite3;
    public UISprite m_BridgeSprite4;
    public UISprite m_direction;

    /// <summary>
    /// 剧情事件
    /// </summary>
    public GameObject[] m_EventGameObj;
    public UISprite[] m_EventIcon;

    /// <summary>
    /// 限制
    /// </summary>
    public UISprite m_UnpassSprite;

    /// <summary>
    /// 标记
    /// </summary>
    public UISprite[] m_EventMark;

    /// <summary>
    /// 获取奖励界面相关
    /// </summary>
    public Transform m_RewardsWindow;
    public Transform m_get_rewards;
    public MapChildrenTrans m_get_rewards_inside;
    public Transform m_virtual_rewards;
    public UILabel m_VirtualRewardsType;
    public Transform m_virtual_rewards_inside;
    public ItemView RewardPrefab;
    /// <summary>
    /// 关卡奖励图片列表
    /// </summary>
    private ItemView[] m_RewardsItem;
    /// <summary>
    /// Backing field for isMoveBack, true while MoveToTarget is running.
    /// </summary>
    private bool isLock;
    #region Variables
    /// <summary>
    /// Euler angles the running model is turned to, one set for each bridge direction reported by
    /// BiographyManager.CurOrientation.
    /// </summary>
    public Vector3 upward = new Vector3();
    public Vector3 downward = new Vector3();
    public Vector3 leftward = new Vector3();
    public Vector3 rightward = new Vector3();
    /// <summary>
    /// 该参数若有修改，其他关联参数不能少改
    /// </summary>
    public Vector3 lookAtCamera = new Vector3();

    //这一大堆参数跟FB走的时候贴棋子一样，是在Run过程中调整出来的
    public float stayTime = 0.005f;//人物起跑延迟时间
    /// <summary>
    /// Base unit for most pauses. The battle intro waits 2x and 4x this value, and the reward popup
    /// waits 1x to 3x.
    /// </summary>
    public float DelayTime = 0.5f;
    /// <summary>
    /// Not read by any method in this class.
    /// </summary>
    public float speed = 0.05f;
    /// <summary>
    /// Delay between steps of the reward-icon flight loops.
    /// </summary>
    public float TitlestayTime = 0.0001f;//获取传说成员的动画时间
    /// <summary>
    /// Step unit for the reward flights. Step k moves Titlespeed * (2k-1), so after n steps the
    /// icon has covered Titlespeed * n². With 0.01, ten steps cover 1.0 world unit.
    /// </summary>
    public float Titlespeed = 0.01f;
    #endregion

    public BiographyMap mmPBiographymap
    {
        get { return curBiogMap; }
        set { curBiogMap = value; }
    }

    /// <summary>
    /// 获取窗口唯一名称
    /// </summary>
    public override string windowName
    {
        get { return NAME; }
    }

    /// <summary>
    /// Setup runs in a fixed order: hide every popup, load the data row, load the background and
    /// lead model, register with BiographyManager, build the chapter pages, fill in the lead info,
    /// then start the opening scene if this is a new start. If the BiographyMain row is missing, it
    /// returns after hiding the panels, with the player-data listener already added. OnDestroy
    /// removes that listener.
    /// </summary>
    protected override void Start()
    {
        base.Start();

		// Added before the early return on purpose, so OnDestroy's Remove always has a matching
		// Add.
		PlayerManager.GetInstance().eventDataUpdate.Add(OnPlayerDataChanged);

        m_RewardsWindow.gameObject.SetActive(false);
        PiontPrefab.gameObject.SetActive(false);
        m_Text.gameObject.SetActive(false);
        m_Question.gameObject.SetActive(false);
        m_GetAwards.gameObject.SetActive(false);
        m_BiographyBook.gameObject.SetActive(false);
        m_InformationWindows.gameObject.SetActive(false);
        m_CommentShow.gameObject.SetActive(false);
        m_EventDetails.SetActive(false);
        m_RandomEventShow.gameObject.SetActive(false);

        //1.数据初始化
        m_CaptionData = BiographyManager.GetInstance().curBiography;
        biogInfo = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyMain>(m_CaptionData.m_biographyId);
        if (biogInfo == null)
            return;

        layeredView = layeredViewport.GetComponent<LayeredViewport>();
        layeredView.onSpringOver = new LayeredViewport.SpringOverDelegate(LayeredViewMoveOver);

        //2.加载背景模型
        GameObject obj = ResManager.Instance.loadSync(biogInfo.m_bgAssetName2, ResManager.ResideType.None);
        obj.transform.parent = m_bg;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;


        //3.初始副本人物
        if (m_protagonist.childCount != 0)
            GHelper.destroyChilds(m_protagonist);
        string assetname = biogInfo.m_leadAssetName;
        GameObject leadModelObj = ResManager.Instance.loadSync(assetname, ResManager.ResideType.None);
        // The lead model is only a template parked under m_protagonist and kept inactive.
        // CloneModel copies it into each map, so its CharacterController is switched off here and
        // in the copy.
        leadModelObj.GetComponent<CharacterController>().enabled = false;
        leadModelObj.transform.parent = m_protagonist;
        // Layer 5 puts the 3D model on the same layer as the NGUI widgets so the UI camera renders
        // it.
        NGUITools.SetLayer(leadModelObj, 5);
        leadModelObj.transform.localScale = Vector3.one;
        m_protagonist.gameObject.SetActive(false);

        // BiographyManager keeps a back reference to this window. InitCurBiogManager runs after
        // that reference is set, so any callbacks it makes can reach the window.
        BiographyManager.GetInstance().BiographyWindow = this;
        BiographyManager.GetInstance().InitCurBiogManager(m_CaptionData.m_biographyId);

        //4.传说按钮状态
        m_CaptionData.OnBiographyChange += onBiographyChange; 
        creatBiographyList();

        // The reset button appears only for biographies flagged as resettable. onResetClick
        // applies further state checks before it allows a reset.
        if (m_CaptionData.m_isResetBiography)
        {
            m_ResetButton.gameObject.SetActive(true);
            m_ResetButton.onClick = onResetClick; 
        }
        else
            m_ResetButton.gameObject.SetActive(false);

        //5.人物信息（照片，名字）
        ShowLeadInfo(); 
        //传说发生变动，执行剧情
        if (BiographyManager.GetInstance().BiographyNewStart(BiographyManager.GetInstance().curBiography.m_biographyId))
        {
            m_CaptionData.m_isNewstart = true;
            string assetname1 = biogInfo.m_ActionName;
            if (!string.IsNullOrEmpty(assetname1) && !assetname1.Equals("\"\""))
            {
                SitcomSystem.Lunch.BiographyTrigger(assetname1);
            }
        }
    }

    /// <summary>
    /// 镜头移动结束时
    /// </summary>
    void LayeredViewMoveOver()
    {
        if (null != curBiogMap && m_firstComming)
        {
            //第一次才会走这个
            m_firstComming = false;

            #region
            if (BiographyManager.GetInstance().IsStartItem(BiographyManager.GetInstance().curBiographyStateItem))
                EffectManager.Instance.play(Effect.EffectType.UIEffect_destination, null, curBiogMap.mProtagonistObj.gameObject, null);
            #endregion
           
        }
    }

    /// <summary>
    /// 邀请队友
    /// </summary>
    /// <param name="go"></param>
    private void BiogInformTeamOnClick(GameObject go)
    {
        // Order value 2 tells BiographyInformation to open on the teammate list. The prop handler
        // uses 4 and the skill handler uses 3. The panel opens only when CurListSum of the
        // matching list is positive.
        int index = 2;
        BiographyInformation biography = m_InformationWindows.GetComponent<BiographyInformation>();
        if (biography != null && biography.CurListSum(m_CaptionData.m_TeammateLists) > 0)
        {
            biography.m_InitOrder = index;
            biography.Init();
        }
    }

    /// <summary>
    /// 道具
    /// </summary>
    /// <param name="go"></param>
    private void BiogInformPropOnClick(GameObject go)
    {
        int index = 4;
        BiographyInformation biography = m_InformationWindows.GetComponent<BiographyInformation>();
        if (biography != null && biography.CurListSum(m_CaptionData.m_PropLists) > 0)
        {
            biography.m_InitOrder = index;
            biography.Init();
        }
    }

    /// <summary>
    /// 技能
    /// </summary>
    /// <param name="go"></param>
    private void BiogInformSkillOnClick(GameObject go)
    {
        int index = 3;
        BiographyInformation biography = m_InformationWindows.GetComponent<BiographyInformation>();
        if (biography != null && biography.CurListSum(m_CaptionData.m_SkillsLists) > 0)
        {
            biography.m_InitOrder = index;
            biography.Init();
        }
    }

    /// <summary>
    /// 人物信息
    /// </summary>
    public void ShowLeadInfo()
    { 
        // Step counter shown as "current/max". The max comes from the same
        // MainToolkit.ConstInteger(299) constant that CheckBuyStep uses as its cap.
        m_step_num.text = string.Format("{0}/{1}", PlayerManager.GetInstance().playerAction, MainToolkit.ConstInteger(299));
        GHelper.setSprite(m_LeadIcon, biogInfo.m_leadIconAssetName);
        m_LeadName.text = string.Format(MainToolkit.LookUpDictionary(biogInfo.m_nameLeadId));
        m_AppraiseButton.m_Label.text = MainToolkit.LookUpDictionary(m_CaptionData.m_curComment);
        m_LeadLevel.text =string.Format(m_CaptionData.m_playerlevel.ToString());
        // Button handlers are set on each call, so calling ShowLeadInfo again replaces them and
        // does not stack them.
        m_BookButton.onClick = onShowBookClick;
        m_BuyStep.onClick = onBuyStepClick;

        //传说信息
        m_teamBtn.onClick = BiogInformTeamOnClick;
        m_propBtn.onClick = BiogInformPropOnClick;
        m_SkillsButton.onClick = BiogInformSkillOnClick;

        updateTeammate();
        updateProp();

        // Finds this biography's slot in the global button list by index biographyId - 1. For
        // example, biography 3 checks g_iBioCondition[2]. The skill tip is switched on when that
        // entry is non-zero. The slot must exist in both lists, and the loop stops at the first
        // match.
        for (int i = 0; i < DataManager.Instance.g_AppMainMgr.g_iBioBtn.Count; ++i)
        {
            if (i < DataManager.Instance.g_AppMainMgr.g_iBioCondition.Count)
            {
                if (((m_CaptionData.m_biographyId - 1) == i))
                {
                    bool ishavereq = false;
                    ishavereq = (DataManager.Instance.g_AppMainMgr.g_iBioCondition[i] == 0 ? false : true);
                    TipView.TipManager.SetTip("BiographyTips.Skill", ishavereq);
                    break;
                }
            }
        }
    }

    //传说书本界面； 刷新书本内容【关于每一段传说的回忆，达到条件解锁，未达到条件置灰】
    private void onShowBookClick(GameObject param)
    {
        m_BiographyBook.gameObject.SetActive(true);
        UIEventListener.Get(m_BiographyBook.gameObject).onClick = onBookCloseClicked;
        m_BookViewGrid.DisableAllGridItem();
        if (m_CaptionData.m_Recollects.Count < 1)
        {
            m_BookLabelPrefab.gameObject.SetActive(true);
            m_BookLabelPrefab.text = MainToolkit.LookUpDictionary(120929);
        }
        else
        {
            m_BookLabelPrefab.gameObject.SetActive(false);
            GridItem newItem = null;
            for (int i = 0; i < m_CaptionData.m_Recollects.Count; i++)
            {
                TableUtility.BiographyDetails reCollect = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyDetails>(m_CaptionData.m_Recollects[i]);
                if (reCollect != null && reCollect.m_nameScoreId != 0)
                {
                    newItem = m_BookViewGrid.GetDisableItem(reCollect.m_nameScoreId.ToString());
                    if (!newItem)
                    {
                        newItem = m_BookViewGrid.AddItem(reCollect.m_nameScoreId.ToString());

                    }
                    else
                    {
                        m_BookViewGrid.EnableGridItem(reCollect.m_nameScoreId.ToString(), newItem);
                    }
                    UILabel button = newItem.gameObject.GetComponent<UILabel>();
                    if (button)
                    {
                        button.text = MainToolkit.LookUpDictionary(reCollect.m_nameScoreId);
                    }
                }
            }
            // Reposition runs after every entry is enabled so the grid lays out only the visible
            // items.
            m_BookViewGrid.Reposition(false, new GridSupport.DefaultCompare(), true, true);
        }
    }

    /// <summary>
    /// 关闭传说书本
    /// </summary>
    /// <param name="param"></param>
    public void onBookCloseClicked(GameObject param)
    {
        m_BiographyBook.gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the recovery-time tween, then runs the check with flag true, so the messages shown are
    /// the ones meant for a direct tap on buy.
    /// </summary>
    private void onBuyStepClick(GameObject param)
    {
        TweenCtrl tween = m_reply_time.GetComponent<TweenCtrl>();
        if (tween)
        {
            tween.PlayForward();
        }
        CheckBuyStep(true);

    }

    // Called without a flag from the event buttons: an automatic check, not a tap on buy.
    public void CheckBuyStep() { CheckBuyStep(false); }

    /// <summary>
    /// Checks run in order and each one can stop the purchase: VIP row present, steps below the
    /// cap, buy count below this VIP level's limit, price row present, enough diamonds. Only then
    /// does a confirmation dialog appear. flag picks message 351 or 350 for a tap, and 346 or 364
    /// for an automatic check.
    /// </summary>
    public void CheckBuyStep(bool flag)
    {
        TableUtility.VipBase vipInfo = TableUtility.TableManager.GetInstance().GetData<TableUtility.VipBase>(PlayerManager.GetInstance().vipLevelId);
        if (vipInfo == null)
        {
            LogManager.GetInstance().LogError("VIP信息有误");
            return;
        }

        // init max action
        int maxAction = MainToolkit.ConstInteger(299);
        if (PlayerManager.GetInstance().playerAction >= maxAction)
        {
            MsgCenter.ShowMessageIgnoreSame(347);
            return;
        }

        int maxBuyTimes = vipInfo.m_maxActionBuyTimes;
        TableUtility.VipBase nextVip = nextVipInfo;

        // When the daily buy limit is reached and a higher VIP level allows more buys, the offer
        // to go to recharge is shown and nothing else happens. The "no more buys" message appears
        // only when no such level exists.
        if (PlayerManager.GetInstance().fbStepBuyTimes >= maxBuyTimes)
        {
            if (nextVip != null)
            {
                MsgCenter.ShowMessage(349, GoToVip, "viplevel=" + nextVip.m_level, "buynum=" + nextVip.m_maxActionBuyTimes);

                return;
            }
            if (flag)
            {
                MsgCenter.ShowMessageIgnoreSame(351);
            }
            else
            {
                MsgCenter.ShowMessageIgnoreSame(346);
            }
            return;
        }

        // Both price lists in row 30 are indexed by how many times steps have already been bought.
        // For example, after 2 purchases the cost is m_yuanbaolist[2] and the step gain is
        // m_actionlist[2]. Both arrays must be longer than the largest reachable buy count.
        TableUtility.ShopDynamicPrice shopDynamicPriceInfo = TableUtility.TableManager.GetInstance().GetData<TableUtility.ShopDynamicPrice>(30);
        if (shopDynamicPriceInfo == null)
            return;
        int[] costInfo = shopDynamicPriceInfo.m_yuanbaolist;
        BuyStepCost = costInfo[PlayerManager.GetInstance().fbStepBuyTimes];

        Currency tmpCurrency = new Currency(BuyStepCost, (int)Currency.Type.DIAMOND);
        if (tmpCurrency.IsMoneyEnough() == false)
        {
            PropShopWindow.LackOfMoney(tmpCurrency);
            return;
        }

        int actionCount = shopDynamicPriceInfo.m_actionlist[PlayerManager.GetInstance().fbStepBuyTimes];
        // A zero step gain at this index ends the check with no dialog, so nothing can be bought
        // at that count.
        if (actionCount != 0)
        {
            if (flag)
            {
                MsgCenter.ShowMessage(350, onBuyPoint, "cost=" + BuyStepCost, "actions=" + actionCount);
            }
            else
            {
                MsgCenter.ShowMessage(364, onBuyPoint, "cost=" + BuyStepCost, "actions=" + actionCount);
            }
            return;
        }
    }

    //前往充值界面
    bool GoToVip(int btn)
    {
        if (btn == (int)(MsgCenter.MsgMask.YES | MsgCenter.MsgMask.OK) || btn == (int)MsgCenter.MsgMask.YES)
        {
            WindowActor.Navigator.RedirectToWindow("RechargeWindow", JumpType.popup, null);
        }
        return true;
    }

    //获取下一级VIP信息
    public TableUtility.VipBase nextVipInfo
    {
        get
        {
            int nextLevel = PlayerManager.GetInstance().vipLevelId;
            int buyTime = HeroToolkit.nextVipLevel.m_maxActionBuyTimes;
            TableUtility.VipBase nextInfo = null;
            do
            {
                nextInfo = TableUtility.TableManager.GetInstance().GetData<TableUtility.VipBase>(++nextLevel);
                if (nextInfo != null && nextInfo.m_maxActionBuyTimes > buyTime)
                    return nextInfo;

            } while (nextInfo != null);

            return nextInfo;
        }
    }

    //购买点数回调方法
    public bool onBuyPoint(int btn)
    {
        if (btn == (int)(MsgCenter.MsgMask.YES | MsgCenter.MsgMask.OK) || btn == (int)MsgCenter.MsgMask.YES)
        {
            CSBiographyBuy getMsg = (PacketDistributed.CreatePacket(MessageID.CSBiographyBuy)) as CSBiographyBuy;
            getMsg.score = BuyStepCost;
            MainToolkit.Net.Request(getMsg, MessageID.SCBiographyBuyRet); 
        }
        return true;
    }

    /// <summary>
    /// Listener for the biography record. A state change re-runs map placement, and a comment
    /// change only updates the label on the appraise button.
    /// </summary>
    public void onBiographyChange(int type, object arg)
    {
        switch (type)
        {
            //刷新起跑等状态；刷新地图位置
            case (int)BiographyData.Biography.UpdateType.BiographyState:
                {
                    Refresh();
                    break;
                }
            case (int)BiographyData.Biography.UpdateType.Comment:
                {
                    m_AppraiseButton.m_Label.text = MainToolkit.LookUpDictionary(m_CaptionData.m_curComment);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// eventDir is None while the protagonist is starting a run. In that case the model is moved to
    /// the current state item, stopping 100 units short on z so it stands in front of the item.
    /// Otherwise the current item is given eventDir through SetBiographyItem.
    /// </summary>
    public void Refresh()
    {
        if (null != curBiogMap)
        {
            if (BiographyManager.GetInstance().eventDir != BiographyManager.State.None) //若不是起跑
            {
                SetBiographyItem(BiographyManager.GetInstance().curBiographyStateItem);
            }
            else            //若是起跑
            {
                GameObject tmpobj = GetBiogItemObject(BiographyManager.GetInstance().curBiographyStateItem);              //获得这个关卡的坐标
                Vector3 targetPos = new Vector3(tmpobj.transform.localPosition.x, tmpobj.transform.localPosition.y, tmpobj.transform.localPosition.z - 100);

                if (IsCanMove(BiographyManager.GetInstance().curBiographyStateItem))
                {
                    StartCoroutine(MoveToTarget(curBiogMap.mProtagonistObj.transform, targetPos));
                }
            }
        }
    }


    /// <summary>
    /// Returns true while the viewed chapter is below the biography's last chapter, which is when a
    /// next-chapter button makes sense.
    /// </summary>
    public bool isShowRightBt()
    {
        bool showBt = false;
        chapterMax = BiographyManager.GetInstance().maxChaperId(BiographyManager.GetInstance().curBiography.m_biographyId);
        if (chapterMax > BiographyManager.GetInstance().chapterIndex)
        {
            showBt = true; 
        }
        return showBt;
    }

    /// <summary>
    /// Resets the recovered-biography marker and the lead-path notification, then detaches both
    /// listeners added in Start. Removing a delegate that was never added is a no-op in C#, so this
    /// is harmless after an early return in Start.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        FBData data = DataManager.Instance.fbData;
        data.recoveredBiography = 0;
        DataManager.Instance.notifyData.clearNotify(NotifyData.NotifyType.LeadPath);
        StopCoroutine("UpdateBiographyTitiel");
        m_CaptionData.OnBiographyChange -= onBiographyChange;

		PlayerManager.GetInstance().eventDataUpdate.Remove(OnPlayerDataChanged);
    }

    /// <summary>
	/// 创建章节地图
    /// </summary>
    private void creatBiographyList()
    {
        chapterMax = BiographyManager.GetInstance().maxChaperId(BiographyManager.GetInstance().curBiography.m_biographyId);
        for (int i = 1; i <= chapterMax; i++)
        {
            MapPage.mIsFbUIScroll = false;
            MapPage.mIsBiogUIScroll = true;
            MapPage.addItem("UI/UI_BiogragyMap");
            if (i > chapterMax)
                chapterMax = i;
        }
        onBiogGroupChange(BiographyManager.GetInstance().chapterIndex - 1);
    }

    /// <summary>
    /// The left button moves back a chapter by flipping the page right, and the right button does
    /// the opposite. chapterIndex is changed before the flip.
    /// </summary>
    private void onLeftClick(GameObject param)
    {
        BiographyManager.GetInstance().chapterIndex--;
        MapPage.flipRight();
    }

    private void onRightClick(GameObject param)
    {
        BiographyManager.GetInstance().chapterIndex++;
        MapPage.flipLeft();
    }

    /// <summary>
    /// 根据传说Id返回GameObject
    /// </summary>
    /// <param name="biographyId"></param>
    /// <returns></returns>
    private GameObject GetBiogItemObject(int biographyId)
    {
        GameObject itemObj = null;
        for (int i = 0; i < curBiogMap.items.Length; i++)
        {
            BiographyItem item = curBiogMap.items[i].GetComponentInChildren<BiographyItem>();
            if (item != null && item.idOnTable == biographyId)
            {
                itemObj = curBiogMap.items[i].gameObject;
            }
        }
        return itemObj;
    }

    /// <summary>
    /// The hundreds digit of the state item id is its chapter: item 1205 gives 1205 / 100 = 12, and
    /// 12 % 10 = 2. When another chapter is on screen, the model is hidden and the camera springs
    /// to map item 1. Otherwise the model is placed and m_firstComming arms the one-time
    /// destination effect in LayeredViewMoveOver.
    /// </summary>
    public void ShowProtagonist()
    {
        if (BiographyManager.GetInstance().chapterIndex != (m_CaptionData.m_curBiographyStateItem / 100) % 10)
        {
            m_protagonist.gameObject.SetActive(false);
            if (layeredView != null && !isLeftright)
            {
                layeredView.SpringItemToScreen(curBiogMap.items[1].gameObject, new Vector2(0.5f, 0.4f));
            }
        }
        else
        {
            CloneModel(BiographyManager.GetInstance().curBiographyStateItem);
            if (layeredView != null)
            {
                m_firstComming = true;
                layeredView.SpringItemToScreen(curBiogMap.mProtagonistObj.gameObject, new Vector2(0.5f, 0.4f));
            }
        }
        if (isLeftright)
        {
            isLeftright = false;
        }
    }

    /// <summary>
    /// Does nothing unless id belongs to the chapter on screen. The model copy is created only when
    /// the map's model slot is empty, so repeated calls just move the existing copy to 100 units in
    /// front of the item and turn it to face the camera.
    /// </summary>
    public void CloneModel(int id)
    {
        if ((id / 100) % 10 != BiographyManager.GetInstance().chapterIndex)
            return;
        if (curBiogMap.mModelObj.childCount == 0)
        {
            m_protagonistModel = Instantiate(m_protagonist.gameObject) as GameObject;
            NGUITools.SetLayer(m_protagonistModel, 5);
            m_protagonistModel.transform.parent = curBiogMap.mModelObj;
            m_protagonistModel.gameObject.SetActive(true);
            m_protagonistModel.transform.localPosition = Vector3.zero;
            m_protagonistModel.transform.localScale = Vector3.one;
            m_protagonistModel.GetComponentInChildren<CharacterController>().enabled = false;
            curBiogMap.mModelObj.transform.localPosition = Vector3.zero;
            // The slot is scaled to 100 because the model sits under a UI-sized hierarchy.
            // m_EnemyModel in the battle intro uses the same kind of scaling.
            curBiogMap.mModelObj.transform.localScale=new Vector3(100, 100, 100);
            curBiogMap.mProtagonistObj.transform.localRotation = Quaternion.Euler(lookAtCamera.x, lookAtCamera.y, lookAtCamera.z);
					}

        GameObject objs =GetBiogItemObject( id );
        curBiogMap.mProtagonistObj.transform.localPosition = new Vector3(objs.transform.localPosition.x, objs.transform.localPosition.y, objs.transform.localPosition.z - 100);
        curBiogMap.mProtagonistObj.transform.localRotation = Quaternion.Euler(lookAtCamera.x, lookAtCamera.y, lookAtCamera.z);
    }

    /// <summary>
    /// 移动人物
    /// </summary>
    public void MoveProtagonist()
    {
        if (BiographyManager.GetInstance().chapterIndex != BiographyManager.GetInstance().curBiographyStateItem / 100 % 10)
        {
            m_protagonist.gameObject.SetActive(false);
            LayeredViewport layeredView = layeredViewport.GetComponent<LayeredViewport>();
            if (layeredView != null)
            {
                layeredView.SpringItemToScreen(curBiogMap.items[1].gameObject, new Vector2(0.5f, 0.4f));
            }
        }
        else
        {
            CloneModel(BiographyManager.GetInstance().lastItemEvent);
            GameObject obj = GetBiogItemObject(BiographyManager.GetInstance().curBiographyStateItem);
            Vector3 targetPos = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z - 100);
            if (IsCanMove(BiographyManager.GetInstance().curBiographyStateItem))
            {
                StartCoroutine(MoveToTarget(curBiogMap.mProtagonistObj.transform, targetPos));
            }
        }
    }

    /// <summary>
    /// Set by ShowProtagonist and cleared in LayeredViewMoveOver after the first spring, so the
    /// destination effect plays once per placement.
    /// </summary>
    private bool m_firstComming = false;

    public bool isMoveBack
    {
        get { return isLock; }
        private set { isLock = value; }
    }

    /// <summary>
    /// Turns the model toward the current bridge direction, blends it from its start to targetpos,
    /// then stands it facing the camera. time grows by deltaTime * 2, so the blend takes about 0.5
    /// s (about 30 frames at 60 fps). The viewport is disabled during the run so dragging cannot
    /// fight the movement.
    /// </summary>
    IEnumerator MoveToTarget(Transform target,Vector3 targetpos)
    {
        isMoveBack = true;
        LayeredViewport layeredView = layeredViewport.GetComponent<LayeredViewport>();
        layeredView.enabled = false;
        Vector3 direction = new Vector3();
        if(BiographyManager.GetInstance().CurOrientation() == BiographyManager.BridgeDirection.dir_up)
        {
            direction = upward;
        }
        else if(BiographyManager.GetInstance().CurOrientation() == BiographyManager.BridgeDirection.dir_down)
        {
            direction = downward;
        }
        else if(BiographyManager.GetInstance().CurOrientation() == BiographyManager.BridgeDirection.dir_left)
        {
            direction = leftward;
        }
        else if(BiographyManager.GetInstance().CurOrientation() == BiographyManager.BridgeDirection.dir_right)
        {
            direction = rightward;
        }

        Animator animator = target.GetComponentInChildren<Animator>();
        if (animator != null)
        {
            if (target && target.gameObject.activeSelf == true)
            {
                
                target.localRotation = Quaternion.Euler(direction.x,direction.y,direction.z);
                float distance = Vector3.Distance(target.transform.localPosition, targetpos); ;

                float time = 0;
                Vector3 startPos = target.localPosition;
                Vector3 endPos =targetpos;
                while (time <= 1f && distance > 0.01f )
                {
                    // The run bool is set only when the base layer is not already in "run01", so
                    // the state is not re-entered every frame.
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("run01"))
                        animator.SetBool("Run01", true);
                                                                              
                    Vector3 pos = Vector3.Lerp(startPos,endPos,Mathf.Clamp01(time));
                    target.localPosition = pos;
                    time += Time.deltaTime * 2;
                    distance = Vector3.Distance(target.transform.localPosition, targetpos);
                    yield return null;
                }
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("run01"))
                {
                    animator.SetBool("Run01",false);
                }
                animator.SetTrigger("Idle");
                target.localRotation = Quaternion.Euler(lookAtCamera.x,lookAtCamera.y,lookAtCamera.z);
                yield return new WaitForSeconds(stayTime*10);
            }

            //更新地图状态数据
            curBiogMap.Refresh();

            com.elvitix.mo.message.BiographyState biogCompoleteState = BiographyManager.GetInstance().GetStateById(BiographyManager.GetInstance().curBiography.m_curBiographyStateItem);
            if (biogCompoleteState == com.elvitix.mo.message.BiographyState.SUCCEED)
                SetBiographyItem(BiographyManager.GetInstance().curBiography.m_curBiographyStateItem, true);
            else
                SetBiographyItem(BiographyManager.GetInstance().curBiography.m_curBiographyStateItem, false , BiographyManager.State.Tween);

            layeredView.enabled = true;
        }

        isMoveBack = false;
        yield break;
    }

    /// <summary>
    /// 设置传说
    /// </summary>
    /// <param name="id">传说地图id，由9，10两位关卡ID(BiographyDetails.id)、</param>
    /// <param name="flag"></param>
    /// <param name="value"></param>
    public void SetBiographyItem(int id, bool flag = false, BiographyManager.State value = BiographyManager.State.None)
    {
        if (BiographyManager.GetInstance().chapterIndex != BiographyManager.GetInstance().curBiography.m_curBiographyStateItem / 100 % 10)
            return;
        for (int i = 0; i < curBiogMap.items.Length; i++)
        {
            BiographyItem item = curBiogMap.items[i].GetComponentInChildren<BiographyItem>();
            if (item != null && item.idOnTable == id)
            {
                if (!flag)
                {
                    if (value != BiographyManager.State.None)
                        item.state = value;
                    if (BiographyManager.GetInstance().eventDir != BiographyManager.State.None)
                    {
                        if (item.state != BiographyManager.GetInstance().eventDir)
                            item.state = BiographyManager.GetInstance().eventDir;
                        BiographyManager.GetInstance().curBiogItemOpMgr.DoOperation(item, (BiographyManager.Operation)item.state);
                    }
                }
                else
                {
                    BiographyManager.GetInstance().eventDir = value;//时间点刷新
                    if (item.state != BiographyManager.GetInstance().eventDir)
                        item.state = BiographyManager.GetInstance().eventDir;
                    BiographyManager.GetInstance().curBiogItemOpMgr.DoOperation(item, (BiographyManager.Operation)item.state);
                }
            }
        }
    }

    /// <summary>
    /// 传说章节切换
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isGaze"></param>
    public void onBiogGroupChange(int index, bool isGaze = false)
    {
        if (isGaze == true)
        {
            MapPage.showPage(index, true);
        }
        else
        {
            MapPage.showPage(index, false);
        }
        BiographyManager.GetInstance().chapterIndex = index + 1;
        m_SectionLabel.text = string.Format(MainToolkit.LookUpDictionary(BiogMapLevel(index+1)));
    }

    /// <summary>
    /// 队员更新
    /// </summary>
    private void updateTeammate()
    {
        List<int> UnlockList = new List<int>(biogInfo.m_unlockTeammates);
        if (null != UnlockList)
        {
            TableUtility.BiographyItems items = null;
            BiographyFriend friend = null;
            for (int i = 0; i < UnlockList.Count; i++)
            {
                if (i < m_friend.Length && i < m_CaptionData.m_TeammateLists.Count)
                {
                    items = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyItems>(UnlockList[i]);
                    if (m_CaptionData.m_TeammateLists[i])
                    {
                        GameObject friendobj = ComponentToolkit.Instantiate(m_friend[i], i.ToString(), friendprefab);
                        friendobj.gameObject.SetActive(true);
                        m_friend[i].gameObject.SetActive(true);
                        friend = friendobj.GetComponent<BiographyFriend>();
                        friend.mPartner = UnlockList[i];	
                        friend.updateFriendItem();
                    }
                    else
                    {
                        m_friend[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 道具图标状态
    /// </summary>
    private void updateProp()
    {
        List<int> UnlockList = new List<int>(biogInfo.m_unlockItem);
        if (null != UnlockList)
        {
            TableUtility.BiographyItems items = null;
            for (int i = 0; i < UnlockList.Count; i++)
            {
                if (i < m_propIcon.Length && i < m_CaptionData.m_PropLists.Count)
                {
                    items = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyItems>(UnlockList[i]);
                    if (items != null)
                    {
                        GHelper.setSprite(m_propIcon[i], items.m_iconAseetName);
                        m_propIcon[i].gameObject.SetActive(true);
                        if (m_CaptionData.m_PropLists[i])
                            m_propIcon[i].color = Color.white;
                        else
                            m_propIcon[i].color = new Color(1.0f / 255, 0, 0, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 章节名称的字典id
    /// </summary>
    /// <param name="chapter"></param>
    int BiogMapLevel(int chapter)
    {
        switch (chapter)
        {
            case 1:
                return 120837;
            case 2:
                return 120838;
            case 3:
                return 120839;
            case 4:
                return 120840;
            case 5:
                return 120841;
            default:
                return 120837;
        }
    }

    /// <summary>
    ///  剧情任务事件文字展示NPC文字剧情
    /// </summary>
    /// <param name="sign"></param>
    /// <param name="Id"></param>
    public void onTextShow(bool sign,int Id)
    {
        m_Text.gameObject.SetActive(true);
        string backgroundptah = biogInfo.m_ActionBgName;
        if (string.IsNullOrEmpty(backgroundptah) || backgroundptah.Equals("\"\""))
        {
            ItemClickEndStory();
            return;
        }
        GHelper.setSprite(m_TextTexture,backgroundptah);
		
        if (sign)
        {
            TableUtility.BiographyRandomEvent events = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyRandomEvent>(Id);
            if (events == null)
                return;
            m_TextLabel.onPrinterCallback = TextCallback;
			m_TextLabel.text =  string.Format(MainToolkit.LookUpDictionary(events.m_nameDetailsId));
        }
        else
        {
            TableUtility.BiographyDetails events = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyDetails>(Id);
            if (events == null)
                return;
            m_TextLabel.onPrinterCallback = TextCallback;
            m_TextLabel.text = string.Format(MainToolkit.LookUpDictionary(events.m_actionContent));
        }
        TweenCtrl tween = m_Text.GetComponent<TweenCtrl>();
        if (tween)
        {
            tween.PlayForward();
        }
    }

    /// <summary>
    /// Called by the printer label when it finishes. From then on a click on the text panel can end
    /// the scene.
    /// </summary>
    void TextCallback()
    {
        m_Text.onClick = onTextClicked;
    }

    /// <summary>
    /// 点击文字展示的剧情时
    /// </summary>
    /// <param name="param"></param>
    public void onTextClicked(GameObject param)
    {
        m_Text.gameObject.SetActive(false);
        ItemClickEndStory();
    }

    /// <summary>
    /// Closing the treasure display also ends the current event on the map.
    /// </summary>
    public void onChestsClicked(GameObject param)
    {
        m_TreasureDisplay.StopShow();
        m_GetAwards.gameObject.SetActive(false);
        ItemClickEndStory();
    }

    /// <summary>
    /// 剧情事件点击之后
    /// </summary>
    public void ItemClickEndStory()
    {
        for (int i = 0; i < curBiogMap.items.Length; i++)
        {
            BiographyItem item = curBiogMap.items[i].GetComponentInChildren<BiographyItem>();
            if (item != null && item.idOnTable == BiographyManager.GetInstance().curBiography.m_curBiographyStateItem)
            {
                item.state = BiographyManager.State.DisTween;
                BiographyManager.GetInstance().curBiogItemOpMgr.DoOperation(item, (BiographyManager.Operation)item.state);
            }
        }
    }
    #region 删除传说界面
    /// <summary>
    /// Closes the window and also removes it from the navigator's sequence, so navigating back will
    /// not return to it.
    /// </summary>
    public void CloseBiogWindow()
    {
        WindowManager.Instance.closeWindow(NAME);
        WindowActor.Navigator.RemoveWinFromSequence(NAME);

    }
	#endregion

    #region 战斗
    public void ShowBattleFront(TableUtility.BiographyDetails caption, int copyGuid)
    {
        StartCoroutine(ShowBattleFrontIE(caption, copyGuid));
    }

    /// <summary>
    /// Battle intro timeline, in units of DelayTime (0.5 s by default): show the panel, wait 2,
    /// replace the enemy model, wait 2, trigger "Skill 0", wait 4 for mark type 12 or 2 otherwise,
    /// then send the enter request. For mark type 12 that totals 4 s. The enemy sprite name is
    /// "Biography_event" followed by the mark type.
    /// </summary>
    IEnumerator ShowBattleFrontIE(TableUtility.BiographyDetails caption, int copyGuid)
    {
        if (caption != null)
        {
            TableUtility.HeroModel ModelId = TableUtility.TableManager.GetInstance().GetData<TableUtility.HeroModel>(caption.m_iconId);
            if (ModelId != null)
            {
                m_BattleFront.gameObject.SetActive(true);
                m_Redbg.gameObject.SetActive(false);

                UISprite allattacks = m_EnemySprite_shiti.gameObject.GetComponent<UISprite>();
                if (allattacks) 
                {
					allattacks.spriteName = "Biography_event"+ caption.m_markType;
                }

                TweenCtrl tw = m_BattleFront.GetComponent<TweenCtrl>();
                if (tw != null)
                {
                    tw.Play();
                }
                

                yield return new WaitForSeconds(DelayTime * 2);
                if (m_EnemyModel.childCount > 0)
                {
                    GHelper.destroyChilds(m_EnemyModel);
                }
                TableUtility.BiographyDetails data = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyDetails>(BiographyManager.GetInstance().curBiographyStateItem);
                // The model comes from the HeroModel row of the event passed in, but the scale and
                // red background follow the current state item's row. Mark type 12 gets the larger
                // 190 scale and the red backdrop, and other types use 120.
                if (m_EnemyModel.childCount == 0 && data != null)
                {
                    GameObject objs = ResManager.Instance.loadSync(ModelId.m_sModelResName, ResManager.ResideType.None);
                    ModelAI ai = objs.AddComponent<ModelAI>();
                    UpdateRenderQAsParentPanel RenderQAsParentPanel = objs.AddComponent<UpdateRenderQAsParentPanel>();
                    RenderQAsParentPanel.m_KeepOneRenderQ = true;
                    int num = 5;
                    NGUITools.SetLayer(objs, num);
                    objs.transform.parent = m_EnemyModel;
                    
                    objs.gameObject.SetActive(true);
                    objs.transform.localScale = Vector3.one;
                    objs.transform.localPosition = Vector3.zero;
                    objs.GetComponent<CharacterController>().enabled = false;

                    if (data.m_markType == 12)
                    {
                        m_EnemyModel.transform.localScale = new Vector3(190, 190, 190);
                        m_Redbg.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_EnemyModel.transform.localScale = new Vector3(120, 120, 120);
                    }
                    m_EnemyModel.transform.LookAt(MainToolkit.LookAtAhead(m_EnemyModel.transform));
                }
                yield return new WaitForSeconds(DelayTime * 2);
                Animator animator = m_EnemyModel.GetComponentInChildren<Animator>();
                if (animator != null)
                {
                    animator.SetTrigger("Skill 0");
                    if (data != null && data.m_markType == 12)
                    {
                        yield return new WaitForSeconds(DelayTime * 4);
                    }
                    else
                    {
                        yield return new WaitForSeconds(DelayTime * 2);
                    }
                }

                onCombatExecute(copyGuid);//发送协议，请求进入战斗
            }
        }
    }
    /// <summary>
    /// 发送战斗请求
    /// </summary>
    public void onCombatExecute(int copyId)
    {
        GGameLogic.m_enGameLogicType = GGameLogic.GameLogicType.LOGICTYPE_ELIMINATE_FB_BIOG;
        FBData fbData = DataManager.Instance.fbData;
        fbData.enterFbGuid = copyId;
        HeroManager.GetInstance().bag.Clear();
        HeroManager.GetInstance().ReleaseSupportHero();
        int[] supportHeroId = HeroManager.GetInstance().InitSupportHero(fbData.enterFbGuid);
        for (int i = 0; i < supportHeroId.Length; i++)
        {
            if (supportHeroId[i] > 0)
            {
                HeroManager.GetInstance().bag.Add(supportHeroId[i]);
            }
        }
        CSEnterCopy enter = (PacketDistributed.CreatePacket(MessageID.CSEnterCopy)) as CSEnterCopy;
        enter.copyId = copyId;
        List<int> heroGuidBagList = HeroManager.GetInstance().bag;
        for (int i = 0; i < heroGuidBagList.Count; i++)
        {
            if (!HeroManager.GetInstance().IsSupportHero(heroGuidBagList[i]))
            {
                enter.AddHeroList(heroGuidBagList[i]);
            }
        }
        enter.SetArtifactId(PetManager.GetInstance().petBatterId);
        NetworkManager.Instance.SendToGameServer(10101, enter, 0);
    }
    /// <summary>
    /// PlayerData改变后
    /// 目前用于等级提升后探索力上限提升
    /// </summary>
    void OnPlayerDataChanged(int category, object arg = null)
    {
        if (category == 1197)
            curBiogMap.RefreshPoint();
    }
    #endregion

    #region 任务目录界面显示奖励（每次进入界面查询一次）
    /// <summary>
    /// Decides which reward popup to show for a finished event. Mark type 5 has no item rewards.
    /// Mark type 17 reads its rewards from a random-event row chosen by m_satisfyval (row 2 when
    /// the value is above 10000, otherwise the row with that id). Other types use the event's own
    /// m_itemId. When nothing is to be shown, the item moves straight to Latter.
    /// </summary>
    public void ShowGetAndVirtualItem(TableUtility.BiographyDetails caption)//添加虚拟奖励物品
    {
        if (caption == null)
            return;
        bool IsItem = false;           //是否出现道具（道具，物品奖励）
        bool IsVirtualReward = false;  //是否出现虚拟物品（运声；技能）
        bool IsJustTest = false;       //是否有章节奖励

        // Chapter awards are kept on the event row. Any non-zero id in the list makes the popup
        // pan over those map items first.
        List<int> copyChpReward = MainToolkit.IntoIntList(caption.m_chapterAwardId, true, 0);

        if (copyChpReward.Count > 0)  //与fb不同，章节奖励在关卡内
        {
            IsJustTest = true;
        }   

        TaskReward[] rewards = null;
        if (caption.m_markType != 5)
        {
            if (caption.m_markType == 17)
            {
                if (m_CaptionData.m_satisfyval > 10000)
                {
                    TableUtility.BiographyRandomEvent basecaption = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyRandomEvent>(2);
                    if (basecaption != null)
                    {
                        rewards = TaskReward.NewRewards(basecaption.m_itemId);
                        if (rewards != null && rewards.Length > 0)
                        {
                            if (IsAddSomething(rewards))
                            {
				                IsItem = true;
                            }

                        }
                    }
                }
                else
                {
                    TableUtility.BiographyRandomEvent basecaption = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyRandomEvent>(m_CaptionData.m_satisfyval);
                    if (basecaption != null)
                    {
                        rewards = TaskReward.NewRewards(basecaption.m_itemId);
                        if (rewards != null && rewards.Length > 0)
                        {
                            if (IsAddSomething(rewards))
                            {
				                IsItem = true;
                            }
                        }
                    }
                }
            }
            else
            {
                rewards = TaskReward.NewRewards(caption.m_itemId); //获得物品,关卡奖励
                if (rewards != null && rewards.Length > 0)
                {
                    IsItem = true;
                }
            }
        }
        // A virtual reward needs a non-zero first mark id and a mark type other than 14, 15 and
        // 16, and UpdateBiogItems must accept the ids. This path returns right after starting the
        // coroutine so the plain reward path below does not also start one.
        if (caption.m_markId[0] != 0 && caption.m_markType != 14 && caption.m_markType != 15 && caption.m_markType != 16)
        {
            if (BiographyManager.GetInstance().UpdateBiogItems(caption.m_markId))
            {
                TableUtility.BiographyItems items = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyItems>(caption.m_markId[0]);
                if (items != null)
                {
                    IsVirtualReward = true;
                    StartCoroutine(ShowGetAndVirtualItemIE(IsItem, IsJustTest, rewards, IsVirtualReward, items));
                    return;
                }
            }
        }

        if (!IsItem && !IsJustTest && !IsVirtualReward)
        {
            SetBiographyItem(caption.m_biophtoId, false , BiographyManager.State.Latter);
        }
        else
        {
            StartCoroutine(ShowGetAndVirtualItemIE(IsItem, IsJustTest, rewards));
        }
    }
    /// <summary>
    /// Blocks map input by disabling every collider in the viewport until the end. The popup then
    /// runs in order: the chapter-award camera tour, the item rewards, and the virtual-reward
    /// flight. It finishes by hiding the popup, putting the current item into Latter and
    /// re-enabling the colliders. rewards is read only when IsItem is true.
    /// </summary>
    IEnumerator ShowGetAndVirtualItemIE(bool IsItem, bool IsJustTest, TaskReward[] rewards, bool IsVirtualReward = false, TableUtility.BiographyItems items =null)//添加虚拟奖励物品
    {
        BoxCollider[] cols = layeredViewport.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < cols.Length; i++)
        {
            cols[i].enabled = false;
        }
        m_RewardsWindow.gameObject.SetActive(true);
        m_get_rewards.gameObject.SetActive(false);
        m_virtual_rewards.gameObject.SetActive(false);
        RewardPrefab.gameObject.SetActive(false);
       
        // The camera tour runs only when the viewed chapter is the current item's chapter. Each
        // award item is sprung to screen, followed by a wait for the spring to finish and
        // DelayTime more. The tour ends back on the protagonist.
        if (IsJustTest && BiographyManager.GetInstance().chapterIndex == BiographyManager.GetInstance().curBiographyStateItem / 100 % 10)
        {
            TableUtility.BiographyDetails data = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyDetails>(BiographyManager.GetInstance().curBiographyStateItem);
            if (data != null && data.m_chapterAwardId.Length>0)
            {
                List<int> ids = MainToolkit.IntoIntList(data.m_chapterAwardId, true, 0);
                if (ids.Count > 0)
                {
                    GameObject tmpobj;
                    for (int i = 0; i < ids.Count; i++)
                    {
                        tmpobj = GetBiogItemObject(ids[i]);
                        if (layeredView != null)
                        {
                            layeredView.SpringItemToScreen(tmpobj.gameObject, new Vector2(0.5f, 0.4f));
                            while(!layeredView.isSpringOver)
                            {
                                yield return null;
                            }

                            yield return new WaitForSeconds(DelayTime);
                       	}
                    }
                    if(layeredView != null)
                    {
                        layeredView.SpringItemToScreen(curBiogMap.mProtagonistObj.gameObject, new Vector2(0.5f, 0.4f));
                    }
                    yield return new WaitForSeconds(DelayTime);
                }
            }
        }


        if (IsItem)//该if说明页面上有奖励，添加奖励物品到页面上
        {
            
            // Pool reuse: slots are created on demand from RewardPrefab under the grid, slots
            // beyond the reward count are hidden, and Remap re-lays out the visible items.
            MainToolkit.TryMalloc(ref m_RewardsItem, rewards.Length);
            for (int i = 0; i < m_RewardsItem.Length; i++)
            {
                if (i < rewards.Length)
                {
                    ItemView m_RewardsIns = m_RewardsItem[i];
                    if (!m_RewardsIns)
                    {
                        GameObject obj = ComponentToolkit.Copy(RewardPrefab.gameObject);
                        obj.transform.parent = m_get_rewards_inside.transform;
                        m_RewardsIns = obj.GetComponent<ItemView>();
                        m_RewardsItem[i] = m_RewardsIns;
                    }
                    m_RewardsIns.SetReward(rewards[i],false,true);
                    m_RewardsIns.gameObject.SetActive(true);
                }
                else
                {
                    if (m_RewardsItem[i])
                    {
                        m_RewardsItem[i].gameObject.SetActive(false);
                    }
                }
            }
            m_get_rewards.gameObject.SetActive(true);
            TweenCtrl rewardTween = m_get_rewards.GetComponent<TweenCtrl>();
            if (null != rewardTween)
            {
                rewardTween.Play();
            }
            m_get_rewards_inside.Remap();

        }

        if (IsVirtualReward)    //该if主要保证有虚拟物品时，将虚拟奖励正确飞行至对应图标上
        {
            TableUtility.BiographyDetails data = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyDetails>(BiographyManager.GetInstance().curBiographyStateItem);
            if (data != null && data.m_markId[0] != 0)
            {
                TableUtility.BiographyItems vtlitem = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyItems>(data.m_markId[0]);
                if (vtlitem != null)
                {
                    Transform source = null;  //起始飞行点
                    Transform target = null;  //终点
                    // Reward type 1 plays a level-up effect on the portrait and then refreshes the
                    // level label, with no flight. Types 2, 3 and 4 set up a flying source
                    // (teammate clone, skill clone or prop sprite) placed on the popup slot, and a
                    // target (the teammate slot with the same unlock id, the skill button, or the
                    // prop icon with the same unlock id).
                    if (vtlitem.m_rewardType == 1)  //等级
                    {
                        EffectManager.Instance.play(Effect.EffectType.UIEffect_1324, null, m_LeadIcon.gameObject, null);
                        yield return new WaitForSeconds(DelayTime);
                        m_LeadLevel.text = string.Format(m_CaptionData.m_playerlevel.ToString());
                    }
                    else if (vtlitem.m_rewardType == 2)  //队友
                    {
                        m_VirtualRewardsType.text = string.Format(MainToolkit.LookUpDictionary(120861));
                        GameObject tmpobj = ComponentToolkit.Instantiate(m_friendClone, "GetFriend", friendprefab);
                        tmpobj.gameObject.SetActive(true);
                        BiographyFriend friend = tmpobj.GetComponentInChildren<BiographyFriend>();
                        if (friend != null)
                        {
                            friend.mPartner = data.m_markId[0];
                            friend.updateFriendItem();
                            source = m_friendClone;  //起始飞行点为传说队友克隆体，
                            source.transform.position = m_virtual_rewards_inside.transform.position;
                            List<int> UnlockList = new List<int>(biogInfo.m_unlockTeammates);  //获取队友icon表
                            for (int i = 0; i < UnlockList.Count; i++)
                            {
                                if (i < m_friend.Length && UnlockList[i] == data.m_markId[0])
                                {
                                    target = m_friend[i];//终点
                                }
                            }
                        }

                    }
                    else if (vtlitem.m_rewardType == 3)  //技能
                    {
                        m_VirtualRewardsType.text = string.Format(MainToolkit.LookUpDictionary(120862));
                        GameObject tmpobj = ComponentToolkit.Instantiate(m_SkillsClone, "GetSkills", m_SkillsPrefab);
                        tmpobj.gameObject.SetActive(true);
				        BiographySkills skill = tmpobj.GetComponentInChildren<BiographySkills>();
                        if (skill != null)
                        {
                            skill.eventId = data.m_markId[0];
                            skill.updateSkillsItem();
                            source = m_SkillsClone;
                            source.transform.position = m_virtual_rewards_inside.transform.position;
                            target = m_SkillsButton.transform;
                        }
                    }
                    else if (vtlitem.m_rewardType == 4)  //道具
                    {
                        m_VirtualRewardsType.text = string.Format(MainToolkit.LookUpDictionary(120863));
                        //是添加不是克隆,用GHelper.cs中实现方法
                        if (!string.IsNullOrEmpty(vtlitem.m_iconAseetName))
                        {
                            GHelper.setSprite(m_PropClone, vtlitem.m_iconAseetName);
                            m_PropClone.gameObject.SetActive(true);
                            source = m_PropClone.transform;
                            source.transform.position = m_virtual_rewards_inside.transform.position;
                            List<int> UnlockList = new List<int>(biogInfo.m_unlockItem);
                            for (int i = 0; i < UnlockList.Count; i++)
                            {
                                if (i < m_propIcon.Length && UnlockList[i] == data.m_markId[0])
                                {
                                    target = m_propIcon[i].transform;
                                }
                            }
                        }
                    }
                    if (vtlitem.m_rewardType != 1)
                    {
                        // A teammate reward with skip-animation on only plays an effect on its
                        // slot. Every other case shows the popup item, waits 3 DelayTime, then
                        // flies the source to its target.
                        if (vtlitem.m_rewardType == 2 && BiographyManager.GetInstance().isSkipAnim)
                        {
                            EffectManager.Instance.play(Effect.EffectType.UIEffect_1326, null, target.gameObject, null);
                        }
                        else
                        {
                            GameObject getReward = ComponentToolkit.Copy(RewardPrefab.gameObject);
                            getReward.transform.parent = m_virtual_rewards_inside.transform;
                            getReward.transform.localPosition = Vector3.zero;
                            ItemView getRewardvib = getReward.GetComponent<ItemView>();
                            getRewardvib.SetReward(items);
                            getReward.gameObject.SetActive(true);
                            m_virtual_rewards.gameObject.SetActive(true);
                            TweenCtrl rewardTween1 = m_virtual_rewards.GetComponent<TweenCtrl>();
                            if (null != rewardTween1)
                            {
                                rewardTween1.Play();
                            }
                            yield return new WaitForSeconds(DelayTime);
                            yield return new WaitForSeconds(DelayTime * 2);

                            EffectManager.Instance.play(Effect.EffectType.UIEffect_1292, null, source.gameObject, null);
                            int i = 1;
                            float distance = Vector3.Distance(source.transform.position, target.transform.position);
                            float distancenow = distance;

                            // Accelerating flight: step k moves Titlespeed * (2k-1). The skill
                            // icon is also scaled by remaining / initial distance, so it shrinks
                            // to nothing on arrival. For example, halfway there it is at 0.5
                            // scale.
                            while (source && Vector3.Distance(source.transform.position, target.transform.position) > 0.0001f)
                            {
                                source.transform.position = Vector3.MoveTowards(source.transform.position, target.transform.position, Titlespeed * i);
                                i += 2;
                                if (vtlitem.m_rewardType == 3)
                                {
                                    source.transform.localScale = Vector3.one * (distancenow / distance);
                                }
                                distancenow = Vector3.Distance(source.transform.position, target.transform.position);
                                yield return new WaitForSeconds(TitlestayTime);
                            }
                            Destroy(getReward);
                        }
                        // Once the icon lands, the matching row of teammate or prop icons is
                        // rebuilt so the new unlock shows. The clone's children are then destroyed
                        // so the next flight starts empty.
                        if (vtlitem.m_rewardType == 2)
                        {
                            updateTeammate();
                        }
                        else if (vtlitem.m_rewardType == 4)
                        {
                            Effect reward = EffectManager.Instance.play(Effect.EffectType.UIEffect_1346, null, target.gameObject, null);
                            updateProp();
                        }
                        if (source.childCount > 0)
                        {
                            GHelper.destroyChilds(source);
                        }
                    }
                }
            }
        }

        yield return new WaitForSeconds(DelayTime * 3);
        m_RewardsWindow.gameObject.SetActive(false);
        SetBiographyItem(BiographyManager.GetInstance().curBiographyStateItem, false, BiographyManager.State.Latter); //设置地图状态

        for (int i = 0; i < cols.Length; i++)
        {
            cols[i].enabled = true;
        }
        yield break;
    }

    /// <summary>
    /// 获得传说奖励后飞向对应图标
    /// </summary>
    public void UpdateBiographyTitle(int itemId, Vector3 startPos)
    {
        StartCoroutine(UpdateBiographyTitleIE(itemId, startPos));
    }

    IEnumerator UpdateBiographyTitleIE(int itemId, Vector3 startPos)
    {
        TableUtility.BiographyItems vtlitem = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyItems>(itemId);
        if (vtlitem == null)
            yield break;

        Transform source = null;  //起始飞行点
        Transform target = null;  //终点
        if (vtlitem.m_rewardType == 1)  //等级
        {
            EffectManager.Instance.play(Effect.EffectType.UIEffect_1324, null, m_LeadIcon.gameObject, null);
            yield return new WaitForSeconds(DelayTime);
            m_LeadLevel.text = string.Format(m_CaptionData.m_playerlevel.ToString());
        }
        else if (vtlitem.m_rewardType == 2)  //队友
        {
            m_VirtualRewardsType.text = string.Format(MainToolkit.LookUpDictionary(120861));
            GameObject tmpobj = ComponentToolkit.Instantiate(m_friendClone, "GetFriend", friendprefab);
            tmpobj.gameObject.SetActive(true);
            BiographyFriend friend = tmpobj.GetComponentInChildren<BiographyFriend>();
            if (friend != null)
            {
                friend.mPartner = itemId;
                friend.updateFriendItem();
                source = m_friendClone;
                source.transform.position = startPos;
                List<int> UnlockList = new List<int>(biogInfo.m_unlockTeammates);
                for (int i = 0; i < UnlockList.Count; i++)
                {
                    if (i < m_friend.Length && UnlockList[i] == itemId)
                    {
                        target = m_friend[i];
                    }
                }
            }
        }
        else if (vtlitem.m_rewardType == 3)  //技能
        {
            m_VirtualRewardsType.text = string.Format(MainToolkit.LookUpDictionary(120862));
            GameObject tmpobj = ComponentToolkit.Instantiate(m_SkillsClone, "GetSkills", m_SkillsPrefab);
            tmpobj.gameObject.SetActive(true);
            BiographySkills skill = tmpobj.GetComponentInChildren<BiographySkills>();
            if (skill != null)
            {
                skill.eventId = itemId;
                skill.updateSkillsItem();
                source = m_SkillsClone;
                source.transform.position = startPos;
                target = m_SkillsButton.transform;
            }
        }
        else if (vtlitem.m_rewardType == 4)  //道具
        {
            m_VirtualRewardsType.text = string.Format(MainToolkit.LookUpDictionary(120863));
            if (!string.IsNullOrEmpty(vtlitem.m_iconAseetName))
            {
                GHelper.setSprite(m_PropClone, vtlitem.m_iconAseetName);
                m_PropClone.gameObject.SetActive(true);
                source = m_PropClone.transform;
                source.transform.position = startPos;
                List<int> UnlockList = new List<int>(biogInfo.m_unlockItem);
                for (int i = 0; i < UnlockList.Count; i++)
                {
                    if (i < m_propIcon.Length && UnlockList[i] == itemId)
                    {
                        target = m_propIcon[i].transform;
                    }
                }
            }
        }

        if (vtlitem.m_rewardType != 1)
        {
            if (vtlitem.m_rewardType == 2 && BiographyManager.GetInstance().isSkipAnim)
            {
                EffectManager.Instance.play(Effect.EffectType.UIEffect_1326, null, target.gameObject, null);
            }
            else
            {
                EffectManager.Instance.play(Effect.EffectType.UIEffect_1292, null, source.gameObject, null);
                int i = 1;
                float distance = Vector3.Distance(source.transform.position, target.transform.position);
                float distancenow = distance;
                // The loop tests distancenow, the value measured after each step. The popup
                // version re-measures in its condition. Both stop within 0.0001 units of the
                // target.
                while (source && distancenow > 0.0001f)
                {
                    source.transform.position = Vector3.MoveTowards(source.transform.position, target.transform.position, Titlespeed * i);
                    i += 2;
                    if (vtlitem.m_rewardType == 3)
                    {
                        source.transform.localScale = Vector3.one * (distancenow / distance);
                    }
                    distancenow = Vector3.Distance(source.transform.position, target.transform.position);
                    yield return new WaitForSeconds(TitlestayTime);
                }
                yield return new WaitForSeconds(DelayTime);
            }

            if (vtlitem.m_rewardType == 2)
            {
                updateTeammate();
            }
            else if (vtlitem.m_rewardType == 4)
            {
                Effect reward = EffectManager.Instance.play(Effect.EffectType.UIEffect_1346, null, target.gameObject, null);
                updateProp();
            }
            yield return new WaitForSeconds(DelayTime);
            if (source.childCount > 0)
            {
                GHelper.destroyChilds(source);
            }
        }
        SetBiographyItem(BiographyManager.GetInstance().curBiographyStateItem, false, BiographyManager.State.DisTween);
    }
    #endregion

	/// <summary>
	/// Clicking the comment popup hides it. If the current event has mark type 8, the window is
	/// closed and the biography list opens: type 1 for a normal biography, type 2 for a resettable
	/// one.
	/// </summary>
	void CommentShowOnClick(GameObject param)
    {
        m_CommentShow.gameObject.SetActive(false);
        TableUtility.BiographyDetails caption = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyDetails>(m_CaptionData.m_curBiographyStateItem);
        if (caption != null && caption.m_markType == 8)
        {
            CloseBiogWindow();
            if (!m_CaptionData.m_isResetBiography)
                BiographyMainWindow.m_Type = 1;
            else
                BiographyMainWindow.m_Type = 2;
            WindowActor.Navigator.JumpToWindow("BiographyMainWindow", JumpType.popup);
        }
    }

    #region 评价展示
    /// <summary>
    /// With isPrintmsg set, shows the comment popup using dictionary id m_curComment + 1 with a
    /// completion percentage and chapter title. Mark type 8 reports the current chapter and other
    /// events report the previous one (chapterIndex - 1). Without isPrintmsg, a mark type 8 event
    /// goes straight to the list window. Either way isPrintmsg is cleared, so the popup is shown at
    /// most once per flag.
    /// </summary>
    public void CommentShow()
    {
        if (BiographyManager.GetInstance().isPrintmsg)
        {
            m_CommentShow.gameObject.SetActive(true);
            m_CommentShow.onClick = CommentShowOnClick;
            m_CommentShow.m_Label.text = MainToolkit.LookUpDictionary(m_CaptionData.m_curComment + 1);

            TableUtility.BiographyDetails caption = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyDetails>(m_CaptionData.m_curBiographyStateItem);
            if(caption!=null&& caption.m_markType==8)
            {
                m_CommentShow.m_SubTitle.text = string.Format("{0}%", BiographyManager.GetInstance().BiogEveryChapterSchedule(m_CaptionData.m_biographyId, BiographyManager.GetInstance().chapterIndex));
                m_TitleLabel.text = string.Format(MainToolkit.LookUpDictionary(120914), MainToolkit.LookUpDictionary(BiogMapLevel(BiographyManager.GetInstance().chapterIndex)));
            }
            else
            {
                m_CommentShow.m_SubTitle.text = string.Format("{0}%", BiographyManager.GetInstance().BiogEveryChapterSchedule(m_CaptionData.m_biographyId, BiographyManager.GetInstance().chapterIndex - 1));
                m_TitleLabel.text = string.Format(MainToolkit.LookUpDictionary(120914), MainToolkit.LookUpDictionary(BiogMapLevel(BiographyManager.GetInstance().chapterIndex - 1)));
            }
            TweenCtrl CommentTween = m_CommentShow.GetComponent<TweenCtrl>();
            if (CommentTween)
            {
                CommentTween.PlayForward();
            }
        }
        else
        {
            TableUtility.BiographyDetails caption = TableUtility.TableManager.GetInstance().GetData<TableUtility.BiographyDetails>(m_CaptionData.m_curBiographyStateItem);
            if (caption != null && caption.m_markType == 8)
            {
                CloseBiogWindow();
                if (!m_CaptionData.m_isResetBiography)
                    BiographyMainWindow.m_Type = 1;
                else
                    BiographyMainWindow.m_Type = 2;
                WindowActor.Navigator.JumpToWindow("BiographyMainWindow", JumpType.popup);
            }
        }
        BiographyManager.GetInstance().isPrintmsg = false;
    }
    #endregion

    #region 问题事件
    /// <summary>
    /// Hands the event index to the question component on m_Question. Nothing happens if that
    /// component is absent.
    /// </summary>
    public void onQuestionShow(int eventIndex)
    {
        BiographyQuestionEvent question = m_Question.GetComponent<BiographyQuestionEvent>();
        if (question != null)
        {
            question.InitQuestionEvent(eventIndex);
        }
    }
    #endregion
    /// <summary>
    /// A reset is refused with a message while the current item's state is below CHAPTEREND.
    /// Otherwise a confirmation dialog leads to ResetChaper.
    /// </summary>
    private void onResetClick(GameObject param)
    {
        if (m_CaptionData != null)
        {
            BiographyState state = BiographyManager.GetInstance().GetStateById(m_CaptionData.m_curBiographyStateItem);
            if (state < BiographyState.CHAPTEREND)
            {
                MsgCenter.ShowMessageIgnoreSame(359);
                return;
            }
            MsgCenter.ShowMessage(360, ResetChaper);
        }
    }
    /// <summary>
    /// On YES (alone or with OK), closes this window and opens the biography list with m_Type 2. It
    /// returns true for every button.
    /// </summary>
    bool ResetChaper(int btn)
    {
        if (btn == (int)(MsgCenter.MsgMask.YES | MsgCenter.MsgMask.OK) || btn == (int)MsgCenter.MsgMask.YES)
        {
            CloseBiogWindow();
            BiographyMainWindow.m_Type = 2;
            WindowActor.Navigator.JumpToWindow("BiographyMainWindow", JumpType.popup);
        }
        return true;
    }

    /// <summary>
    /// 判断是否可移动
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    bool IsCanMove(int id)
    {
        bool result = false;
        float num = 0;
        int MoveToItemId = 0;
        for (int i = 0; i < curBiogMap.items.Length; i++)
        {
            BiographyItem item = curBiogMap.items[i].GetComponentInChildren<BiographyItem>();
            if (item != null)
            {
                GameObject itemObj = curBiogMap.items[i].gameObject;
                if (num < Vector3.Distance(curBiogMap.mProtagonistObj.transform.localPosition, itemObj.transform.localPosition)&&num!=0)//若人物位置点离传说状态点距离更远，那么还需要继续移动
                {
                    MoveToItemId = item.idOnTable;
                }
            }
        }
        if (MoveToItemId != id)
        {
            result = true;
        }
        return result;
    }
    /// <summary>
    /// 进阶界面传说添加虚拟物品判断函数
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    public bool IsAddSomething(TaskReward[] items)
    {
        bool IsAdd = true;
        if (items.Length < 1)
        {
            IsAdd = false;
        }
        else
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].count <= 0)
                {
                    IsAdd = false;
                }
            }
        }
        return IsAdd;
    }
}
