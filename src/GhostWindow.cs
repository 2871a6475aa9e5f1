/*
 * Drives a tabbed pet screen in which the active tab's index picks a GhostData.Ghost.
 * showGhostView swaps the scene and model, moves the onGhostChange subscription to that ghost's
 * dataChanged event, and shows either the unlock panel or the stats panel. onGhostChange is the
 * hub that redraws the sliders, labels, skill and product grids and the work button for each event
 * type. Player data, bag counts and the exp animation coroutine all route back into it or into its
 * update helpers. Unlock, feed, produce and harvest send CSOperateSprite or CSGetSpriteProduct
 * packets after any local checks, and their results return later as ghost data events. Update
 * polls the production timer and the feed cooldown of the bound ghost every frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ElviTix.Common;
using ElviTix.TableUtility;

using com.elvitix.mo.message;
using UModule.Net;
using ElviTix.Store;

public class GhostWindow : WindowActor
{
    public const string ViewName = "GhostWindow";

    /// <summary>
    /// Selects which bar AddExpAndUpdate animates; exp, happy and hungry also pick m_AddLabel 0, 1
    /// and 2 in that order. none and slider_max have no branch there, so for them the coroutine
    /// only plays the sound, waits and ends, because maxValue stays 0.
    /// </summary>
    public enum SliderType
    {
        none = 0,
        slider_exp,
        slider_happy,
        slider_hungry,
        slider_max
    }

    //-------------------------
    // public fields
    //-------------------------
    public UIToggle[] switchTab;

    /// <summary>
    /// Exactly one of these two panels is active for the shown ghost: unlockView while it is
    /// locked, ghostView once it is unlocked.
    /// </summary>
    public GameObject unlockView;
    public GameObject ghostView;

    /// <summary>
    /// One mount per ghost. showGhostView empties all four and parents the new model under index
    /// mGhostId - 1, so the indexing expects ghost ids 1 to 4.
    /// </summary>
    public Transform[] modelMount;
    /// <summary>
    /// Parent of the loaded background scene; every renderer under it is clipped to SceneBounds
    /// after loading.
    /// </summary>
    public Transform sceneMount;

    //active inspector
    public GameObject _actor_camera;
    /// <summary>
    /// Static pixel rect shared by every instance; ResetViewport recomputes it and assigns it to
    /// every child camera.
    /// </summary>
    public static Rect m_viewport;
    
    /// <summary>
    /// Box in this window's local space. ToWorldBounds converts it for clipping the loaded scene,
    /// and OnDrawGizmos draws it in the editor.
    /// </summary>
    public Bounds SceneBounds;

    //基本信息
    public UILabel ghostNameLb;
    public UILabel ghostLevelLb;
    public UILabel ghostJobSp;

    ////解锁界面
    public ButtonAgent unlockViewUnlockBt;
    /// <summary>
    /// Indexed in parallel with the pet table's produceItems and costItemId arrays by
    /// showUnLockView, so each must be at least as long as its table array.
    /// </summary>
    public ItemView[] unlockViewProduceIcon;
    public ItemView[] unlockViewCastIcon;
    public UILabel unlockViewLv;

    //说明info
    public ButtonAgent m_ButExplain;
    public ButtonAgent m_explain;
    public GridSupport m_explainGrid;
    public UILabel m_ListNames;

    ////属性界面
    public ButtonAgent m_OwnPowerBt;
    public ButtonAgent m_OwnFoodBt;

    public UISlider ghostViewExpSd;
    public UILabel m_ExpValue;
    public ButtonAgent m_ExpSprite;

    /// <summary>
    /// The +amount labels for exp, happy and hungry at 0, 1 and 2. They are shown during
    /// AddExpAndUpdate and hidden when it ends or when a ghost is shown.
    /// </summary>
    public UILabel[] m_AddLabel;

    /// <summary>
    /// Level the exp animation counts from. AddExpAndUpdate sizes the first bar from this level's
    /// row and increments it on each level gained.
    /// </summary>
    public int mCurLv = 0;

    public UISlider ghostViewHappySd;
    public UILabel m_HappyValue;
    public ButtonAgent m_HappySprite;

    public UISlider ghostViewHungrySd;
    public UILabel m_HungryValue;

    public ButtonAgent ghostViewFeedBt;
    public Transform m_FoodMsg;
    public ButtonAgent m_HungrySprite;

    /// <summary>
    /// Cooldown length in seconds, since RefreshCDFillAmount divides the remaining milliseconds by
    /// mFeedCD * 1000.
    /// </summary>
    public int mFeedCD = 0;
    /// <summary>
    /// Static, so the feed cooldown end time outlives this window being destroyed and reopened. It
    /// is compared with PlayerDataManager.nowTime, which Update treats as milliseconds.
    /// </summary>
    public static long m_FeedCDTime = 0;
    /// <summary>
    /// Holds the id of the ghost whose feed cooldown is running. Update refreshes the fill only
    /// when it equals the shown ghost, and RefreshCDFillAmount resets it to 0 on expiry.
    /// </summary>
    public static int interval = 0;
    /// <summary>
    /// Both properties are aliases over the static fields above, so writing either name changes the
    /// same value.
    /// </summary>
    public static int feed_ghost_id { get { return interval; } set { interval = value; } }
    public static long lastfeed_time { get { return m_FeedCDTime; } set { m_FeedCDTime = value; } }

    /// <summary>
    /// Handle of the sound started by AddExpAndUpdate; it is kept so that a new animation or
    /// OnDestroy can stop the previous sound.
    /// </summary>
    protected AudioSystem.Audio m_pAddExpAudio = null; 


    ////生产界面
    public UISlider ghostViewWorkSd;
    public UILabel m_Schedule;

    public UISprite m_WorkingSprite;
    public UISprite m_FinishSprite;

    public ButtonAgent ghostViewWorkBt;
    public ButtonAgent m_deblocking;

    public Transform m_FinishEffect;
    /// <summary>
    /// Effect playing at m_FinishEffect while production is finished. It is null when none is
    /// playing, and the state switch checks this to avoid starting a second copy.
    /// </summary>
    private Effect m_pEffect = null;

    public Transform m_ProductInfo;
    public UILabel m_ProductNum;
    private long m_NowTime = 0;
    public UILabel m_WorkingTime;


    public GridSupport ghostViewProduce;//产出
    /// <summary>
    /// Three tip labels for the happiness bands chosen in updateProductTips; the array needs at
    /// least three entries.
    /// </summary>
    public UILabel[] m_MarkLabel;
    public Transform m_Skills;
    public GridSupport ghostViewSkill;//技能

    public Transform move_LeftPoint;
    public Transform move_RightPoint;
    public Transform[] working_Point;
    /// <summary>
    /// Component on the current model instance. showGhostView destroys its GameObject before
    /// loading the next ghost, and drop items spawn at its mEffectFrom point.
    /// </summary>
    private GhostAI ai;
    public Transform windows_Point;

    //-------------------------
    // private fields
    //-------------------------

    private int tabIdx = -1;
    /// <summary>
    /// tmpCurTime is 1 for the exp animation and 5 for the happy and hungry animations.
    /// NonSerialized keeps Unity from storing an inspector value, so each instance starts from the
    /// 5f initializer.
    /// </summary>
    [NonSerialized]
    public float tmpCurTime = 5f;
    /// <summary>
    /// Shared ghost store taken from DataManager in Start; getByIdx maps a tab index to its ghost.
    /// </summary>
    GhostData ghostData;
    /// <summary>
    /// Ghost bound to the visible tab. showGhostView moves the onGhostChange subscription to it,
    /// and most handlers read it directly, so they rely on a tab having been shown first.
    /// </summary>
    GhostData.Ghost curGhost;

    //-------------------------
    // public properties
    //-------------------------

    public override string WindowName { get { return "GhostWindow"; } }


    //-------------------------
    // protected/private methods
    //-------------------------

    protected override void Start()
    {
        base.Start();
        ResetViewport();
        // Player data and bag item counts drive button labels and the unlock state; OnDestroy
        // removes both registrations through delegates over the same methods.
        PlayerManager.GetInstance().dataChangedHandlers.Add(new IData.OnDataChanged(OnPlayerDataChanged));
        BagData.instance.itemCountHandlers.Add(new BagData.ItemCountNotify(onItemCountChanged));
        ghostData = DataManager.instance.m_GhostDataManager;

        // Every tab reports to onTabStateChange, which works out the active toggle itself, so one
        // handler serves all tabs.
        for (int i = 0; i < switchTab.Length; ++i)
        {
            switchTab[i].onStateChange.Add(new EventDelegate(this, "onTabStateChange"));
        }

        m_OwnPowerBt.onClick = onOwnPowerClick;
        updateOwnPowerBt();
        m_OwnFoodBt.onClick = onOwnFoodClick;
        // Shows the plain count of the item whose id is stored in ConstDefinition 209; updateFood
        // later replaces it with a colored version.
        m_OwnFoodBt.m_Label.m_Text = BagData.instance.CountItem(ElviTix.TableUtility.TableManager.GetInstance().GetData<ConstDefinition>(209).intValue).ToString();
        unlockViewUnlockBt.onClick = onUnlockGhostClick;
        ghostViewFeedBt.onClick = onFeedClick;
        ghostViewWorkBt.onClick = onProduceClick;

        // The deblock handler is bound here only if the button starts active; updateProduceBt
        // binds it again whenever it shows the button.
        if (m_deblocking.gameObject.activeSelf)
        {
            m_deblocking.onClick = onDeblockClick;
        }

        ghostData.dataChanged += onGhostDataChange;
        m_ButExplain.onClick = onExplainClick;
        m_HappySprite.onClick = onHappySpriteClick;
        m_HungrySprite.onClick = onHungrySpriteClick;
        m_explain.gameObject.SetActive(false);


        // Marks the locked tabs only. No ghost is shown yet, because tabIdx stays -1 until the
        // first toggle event reaches onTabStateChange.
        updateTabState();
    }
    protected override void Update()
    {
        // Skipped while idle. For a working ghost, the bar and countdown come from the server end
        // time, and mProduceTime counts as minutes because it is multiplied by 60 to compare with
        // leftTime in seconds.
        if (curGhost.mState != GhostData.Ghost.State.Idel)
        {
            m_NowTime = DataManager.instance.m_PlayerDataManager.nowTime;
            if (m_NowTime < curGhost.mWorkEndTime)
            {
                // The cast applies before the division, so the millisecond gap becomes whole
                // seconds through integer division.
                int leftTime = (int)(curGhost.mWorkEndTime - m_NowTime) / 1000;
                // Percent elapsed, rounded up and clamped to 0 through 100. Example: mProduceTime
                // 30 gives 1800 s; with 450 s left, 100 * 1350 / 1800 = 75, so the bar shows 0.75.
                int per = Mathf.CeilToInt(100f * ((float)(curGhost.mProduceTime * 60f - leftTime) / (curGhost.mProduceTime * 60f)));
                per = per < 100 ? per : 100;
                per = per >= 0 ? per : 0;
                ghostViewWorkSd.value = per / 100f;
                if (leftTime > 0)
                {
                    // Hours appear only when at least 3600 s remain. 3725 s reads 01:02:05 and 125
                    // s reads 02:05, each after the text looked up for 120638.
                    if (leftTime / 3600 > 0)
                    {
                        m_Schedule.m_Text = string.Format(GameDefines.R + "{0}{1:00}:{2:00}:{3:00}", MainToolkit.LookUpDictionary(120638), leftTime / 3600, (leftTime % 3600) / 60, leftTime % 60);
                    }
                    else
                    {
                        m_Schedule.m_Text = string.Format(GameDefines.R + "{0}{1:00}:{2:00}", MainToolkit.LookUpDictionary(120638), (leftTime % 3600) / 60, leftTime % 60);
                    }

                }

            }
            else
            {
                // Once nowTime reaches the end time, the countdown hides and the bar is full. The
                // state and the red point flag are set only on the first frame past the end, not
                // on every frame.
                m_Schedule.gameObject.SetActive(false);
                ghostViewWorkSd.value = 1;
                if (curGhost.mState != GhostData.Ghost.State.ProduceFinish)
                {
                    curGhost.m_nRedPointEnable = true;
                    curGhost.mState = GhostData.Ghost.State.ProduceFinish;
                }
            }
        }
        // The cooldown fill is refreshed only while the cooldown belongs to the shown ghost.
        if (interval == curGhost.mGhostId)
        {
            RefreshCDFillAmount();
        }

    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Stops a sound left playing by an unfinished exp animation.
        if (m_pAddExpAudio != null)
        {
            m_pAddExpAudio.stop();
        }
        ghostViewProduce.Clear();
        ghostViewSkill.Clear();
        m_explainGrid.Clear();
        // Undoes the subscriptions made in Start and showGhostView so that the shared data sources
        // stop calling into a destroyed window.
        PlayerManager.GetInstance().dataChangedHandlers.Remove(new IData.OnDataChanged(OnPlayerDataChanged));
        BagData.instance.itemCountHandlers.Remove(new BagData.ItemCountNotify(onItemCountChanged));
        ghostData.dataChanged -= onGhostDataChange;
        if (null != curGhost)
        {
            curGhost.dataChanged -= onGhostChange;
        }

        //清楚所有掉落物
        if (DropManager.manager != null)
        {
            DropManager.manager.clear();
        }

    }

    /// <summary>
    /// Child 1 of each tab toggle is shown for locked ghosts and hidden for unlocked ones; tab i
    /// maps to ghostData.getByIdx(i).
    /// </summary>
    public void updateTabState()
    {
        for (int i = 0; i < switchTab.Length; i++)
        {
            GhostData.Ghost item = ghostData.getByIdx(i);
            switchTab[i].transform.GetChild(1).gameObject.SetActive(!item.mUnlocked);
        }
    }
    void onGhostDataChange(int type, object param)
    {

    }
    /// <summary>
    /// Central redraw for the bound ghost's dataChanged events. Every case except STATE_CHANGED
    /// receives the ghost as param. showGhostView, AddExpAndUpdate and OnPlayerDataChanged also
    /// call this directly to force a refresh.
    /// </summary>
    void onGhostChange(int type, object param)
    {
        switch (type)
        {
            case (int)GhostData.Ghost.DataEvent.ALL_CHANGED:
                {
                    GhostData.Ghost g = param as GhostData.Ghost;
                    //快乐进度条
                    ghostViewHappySd.value = 1f * g.mHappyValue / g.mMaxHappyValue;
                    m_HappyValue.m_Text = string.Format("{0}/{1}", g.mHappyValue, g.mMaxHappyValue);
                    ghostViewHungrySd.value = 1f * g.mHungryValue / g.mMaxHungryValue;
                    m_HungryValue.m_Text = string.Format("{0}/{1}", g.mHungryValue, g.mMaxHungryValue);
                    // Level-up rows are keyed as ghost id * 1000 + level, so ghost 2 at level 15
                    // reads row 2015; its maxExp sizes the exp bar.
                    int max = ElviTix.TableUtility.TableManager.GetInstance().GetData<SpritePetLevelUp>(g.mGhostId * 1000 + g.mLevel).maxExp;
                    ghostViewExpSd.value = 1f * g.mExp / max;

                    // When IsEqualToPlayerLv holds, the label shows the text for 120576 instead of
                    // numbers. Otherwise exp is clamped for display, so 130 against 100 reads
                    // 100/100.
                    if (g.IsEqualToPlayerLv())
                        m_ExpValue.m_Text = MainToolkit.LookUpDictionary(120576);
                    else
                        m_ExpValue.m_Text = string.Format("{0}/{1}", g.mExp < max ? g.mExp : max, max);
                    // Rebuilds every dependent widget in one pass. updateFood and updateFeedBt
                    // look the ghost up through tabIdx rather than using g.
                    updateSkill(g);
                    updateProduct(g);
                    updateProductTips(g);
                    updateFood();
                    updateFeedBt();
                    CheckFoodMsg(g);
                    updateProduceBt();
                    m_ExpSprite.onClick = onExpSpriteClick;
                    ai.UnhappyTalk();
                    // These three state branches match the ones in STATE_CHANGED below. They set
                    // the skill panel, the progress bar, the work button's name and text, and the
                    // finish effect, so the two copies must stay in step.
                    switch (g.mState)
                    {
                        case GhostData.Ghost.State.Idel:
                            m_Skills.gameObject.SetActive(true);
                            ghostViewWorkSd.transform.parent.gameObject.SetActive(false);
                            ghostViewWorkBt.name = "ghostViewWorkBtReady";
                            ghostViewWorkBt.m_Label.m_Text = MainToolkit.LookUpDictionary(120666);
                            // Leaving the finished state stops the finish effect and clears the
                            // handle, so a later finish can start a fresh one.
                            if (m_pEffect != null)
                            {
                                m_pEffect.stop();
                                m_pEffect = null;
                            }
                            break;
                        case GhostData.Ghost.State.Producing:
                            m_Skills.gameObject.SetActive(false);
                            m_WorkingSprite.gameObject.SetActive(true);
                            m_FinishSprite.gameObject.SetActive(false);
                            m_Schedule.gameObject.SetActive(true);
                            ghostViewWorkSd.transform.parent.gameObject.SetActive(true);
                            ghostViewWorkBt.name = "ghostViewWorkBtIng";
                            ghostViewWorkBt.m_Label.m_Text = MainToolkit.LookUpDictionary(120678);
                            if (m_pEffect != null)
                            {
                                m_pEffect.stop();
                                m_pEffect = null;
                            }
                            break;
                        case GhostData.Ghost.State.ProduceFinish:
                            m_Skills.gameObject.SetActive(false);
                            m_WorkingSprite.gameObject.SetActive(false);
                            m_FinishSprite.gameObject.SetActive(true);
                            m_Schedule.gameObject.SetActive(false);
                            ghostViewWorkSd.transform.parent.gameObject.SetActive(true);
                            ghostViewWorkBt.name = "ghostViewWorkBtIng";
                            ghostViewWorkBt.m_Label.m_Text = MainToolkit.LookUpDictionary(120679);
                            // The effect starts only when no handle is held, so repeated refreshes
                            // in the finished state keep a single copy.
                            if (m_pEffect == null)
                            {
                                m_pEffect = EffectManager.instance.play(1109, null, m_FinishEffect.gameObject, null, null, 0);
                            }
                            break;
                        default:
                            break;
                    }
                    // Scrolls both grids back to their first item after the rebuild.
                    ghostViewSkill.SpringItemToLeft(0, 10);
                    ghostViewProduce.SpringItemToLeft(0, 10);

                }
                break;
            case (int)GhostData.Ghost.DataEvent.UNLOCK_CHANGED:
                {
                    GhostData.Ghost g = param as GhostData.Ghost;
                    //更新界面
                    if (g.mUnlocked && g.mGhostId == curGhost.mGhostId)
                    {
                        UIToggle toggle = switchTab[g.mGhostId - 1];
                        toggle.transform.GetChild(1).gameObject.SetActive(!g.mUnlocked);
                        showGhostView();
                    }
                }
                break;
            case (int)GhostData.Ghost.DataEvent.STATE_CHANGED:
                {
                    // Here param is the new state boxed as an int, not a ghost, so the product and
                    // skill redraws after the switch read curGhost.
                    switch ((GhostData.Ghost.State)(int)param)
                    {
                        case GhostData.Ghost.State.Idel:
                            m_Skills.gameObject.SetActive(true);
                            ghostViewWorkSd.transform.parent.gameObject.SetActive(false);
                            ghostViewWorkBt.name = "ghostViewWorkBtReady";
                            ghostViewWorkBt.m_Label.m_Text = MainToolkit.LookUpDictionary(120666);
                            if (m_pEffect != null)
                            {
                                m_pEffect.stop();
                                m_pEffect = null;
                            }
                            break;
                        case GhostData.Ghost.State.Producing:
                            m_Skills.gameObject.SetActive(false);
                            m_WorkingSprite.gameObject.SetActive(true);
                            m_FinishSprite.gameObject.SetActive(false);
                            m_Schedule.gameObject.SetActive(true);
                            ghostViewWorkSd.transform.parent.gameObject.SetActive(true);
                            ghostViewWorkBt.name = "ghostViewWorkBtIng";
                            ghostViewWorkBt.m_Label.m_Text = MainToolkit.LookUpDictionary(120678);
                            if (m_pEffect != null)
                            {
                                m_pEffect.stop();
                                m_pEffect = null;
                            }
                            break;
                        case GhostData.Ghost.State.ProduceFinish:
                            m_Skills.gameObject.SetActive(false);
                            m_WorkingSprite.gameObject.SetActive(false);
                            m_FinishSprite.gameObject.SetActive(true);
                            m_Schedule.gameObject.SetActive(false);
                            ghostViewWorkSd.transform.parent.gameObject.SetActive(true);
                            ghostViewWorkBt.name = "ghostViewWorkBtIng";
                            ghostViewWorkBt.m_Label.m_Text = MainToolkit.LookUpDictionary(120679);
                            if (m_pEffect == null)
                            {
                                m_pEffect = EffectManager.instance.play(1109, null, m_FinishEffect.gameObject, null, null, 0);
                            }
                            break;
                        default:
                            break;
                    }
                    updateProduceBt();
                    updateProduct(curGhost);
                    updateProductTips(curGhost);

                    // Skills are redrawn only while that grid is active.
                    if (ghostViewSkill.gameObject.activeSelf)
                    {
                        updateSkill(curGhost);
                    }
                    ai.StartRandom();
                }
                break;
            case (int)GhostData.Ghost.DataEvent.EXP_CHANGED:
                {
                    GhostData.Ghost g = param as GhostData.Ghost;
                    int max = ElviTix.TableUtility.TableManager.GetInstance().GetData<SpritePetLevelUp>(g.mGhostId * 1000 + g.mLevel).maxExp;
                    ghostViewExpSd.value = 1f * g.mExp / max;
                    if (g.IsEqualToPlayerLv())
                        m_ExpValue.m_Text = MainToolkit.LookUpDictionary(120576);
                    else
                        m_ExpValue.m_Text = string.Format("{0}/{1}", g.mExp < max ? g.mExp : max, max);
                    // The displayed level is the smaller of the ghost's level and the player's, so
                    // a ghost at 32 with a player at 30 shows Lv30.
                    int lvl = (int)(g.mLevel <= (int)PlayerManager.GetInstance().mPlayerLvl ? (MyInt)g.mLevel : PlayerManager.GetInstance().mPlayerLvl);
                    ghostLevelLb.m_Text = string.Format("Lv{0}", lvl);
                    updateFood();
                    // updateSkill adds a slot every ConstDefinition 190 levels, so the skill grid
                    // is rebuilt only when the level is a multiple of that value.
                    if (g.mLevel % ElviTix.TableUtility.TableManager.GetInstance().GetData<ConstDefinition>(190).intValue == 0)
                    {
                        updateSkill(g);
                    }
                }
                break;
            case (int)GhostData.Ghost.DataEvent.LV_CHANGED:
                {
                    GhostData.Ghost g = param as GhostData.Ghost;
                    int lvl = (int)(g.mLevel <= (int)PlayerManager.GetInstance().mPlayerLvl ? (MyInt)g.mLevel : PlayerManager.GetInstance().mPlayerLvl);
                    ghostLevelLb.m_Text = string.Format("Lv{0}", lvl);
                    // Products are recomputed before the grid is redrawn from them.
                    g.UpdateProducts(g);
                    updateProduct(g);
                    updateFood();
                    updateFeedBt();
                    CheckFoodMsg(g);
                }
                break;
            case (int)GhostData.Ghost.DataEvent.HAPPY_CHANGED:
                {
                    GhostData.Ghost g = param as GhostData.Ghost;
                    ghostViewHappySd.value = 1f * g.mHappyValue / g.mMaxHappyValue;
                    m_HappyValue.m_Text = string.Format("{0}/{1}", g.mHappyValue, g.mMaxHappyValue);
                    // Happiness changes the product preview and the tip labels only while idle;
                    // during production both stay as they were.
                    if (g.mState == GhostData.Ghost.State.Idel)
                    {
                        g.UpdateProducts(g);
                        updateProduct(g);
                        updateProductTips(g);
                    }

                }
                break;
            case (int)GhostData.Ghost.DataEvent.HUNGRY_CHANGED:
                {
                    GhostData.Ghost g = param as GhostData.Ghost;
                    ghostViewHungrySd.value = 1f * g.mHungryValue / g.mMaxHungryValue;
                    m_HungryValue.m_Text = string.Format("{0}/{1}", g.mHungryValue, g.mMaxHungryValue);
                    updateFeedBt();
                    CheckFoodMsg(g);
                }
                break;
            case (int)GhostData.Ghost.DataEvent.PRODUCTS_CHANGED:
                {
                    GhostData.Ghost g = param as GhostData.Ghost;
                    // Arms PlayerSkillEffect so it plays once on the next matching skill item.
                    haveSkill = true;
                    updateSkill(g);
                    updateProduct(g);
                    UpdateWorkHourSkills(g);
                }
                break;
            default:
                break;
        }
    }

    bool haveSkill;
    /// <summary>
    /// Plays the effect on the visible skill item whose index equals the static
    /// GhostSkillItem.idxInGhost. haveSkill is cleared after the first hit, so each
    /// PRODUCTS_CHANGED plays the effect at most once.
    /// </summary>
    public void PlayerSkillEffect()
    {
        GhostSkillItem gs;
        for (int i = 0; i < ghostViewSkill.maxShowItem; i++)
        {
            gs = ghostViewSkill.GetActiveItem(i) as GhostSkillItem;
            if (null != gs && gs.mIdxInGhost == GhostSkillItem.idxInGhost && haveSkill == true)
            {
                gs.PlayerEffect();
                haveSkill = false;
            }
        }
    }

    /// <summary>
    /// Shows one of three tip labels by happiness band: 80 and up, 40 to 79, or below 40, so a
    /// value of 65 shows label 1. Any non-idle state hides all three.
    /// </summary>
    void updateProductTips(GhostData.Ghost g)
    {
        if (g.mState != GhostData.Ghost.State.Idel)
        {
            for (int i = 0; i < m_MarkLabel.Length; i++)
            {
                m_MarkLabel[i].gameObject.SetActive(false);
            }
            return;
        }
        if (g.mHappyValue >= 80)
        {
            m_MarkLabel[0].gameObject.SetActive(true);
            m_MarkLabel[1].gameObject.SetActive(false);
            m_MarkLabel[2].gameObject.SetActive(false);
        }
        else if (g.mHappyValue >= 40 && g.mHappyValue <= 79)
        {
            m_MarkLabel[0].gameObject.SetActive(false);
            m_MarkLabel[1].gameObject.SetActive(true);
            m_MarkLabel[2].gameObject.SetActive(false);
        }
        else
        {
            m_MarkLabel[0].gameObject.SetActive(false);
            m_MarkLabel[1].gameObject.SetActive(false);
            m_MarkLabel[2].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Rebuilds the product grid from g.mProducts, stopping at the first entry whose mdbid is 0, so
    /// entries after that entry are not shown. Items are named by index and reused from the
    /// disabled pool when one with that name exists.
    /// </summary>
    void updateProduct(GhostData.Ghost g)
    {
        ghostViewProduce.DisableAllGridItem();
        GhostProductItem pg = null;
        for (int i = 0, iCount = g.mProducts.Count; i < iCount; ++i)
        {
            if (g.mProducts[i].mdbid == 0)
            {
                break;
            }
            pg = ghostViewProduce.GetDisableItem(i.ToString()) as GhostProductItem;
            if (!pg)
            {
                pg = ghostViewProduce.AddItem(i.ToString()) as GhostProductItem;
            }
            else
            {
                ghostViewProduce.EnableGridItem(i.ToString(), pg);
            }
            pg.mItem = g.mProducts[i];
            pg.mGhost = g;
            pg.updateProduceInfo();
        }
        ghostViewProduce.Reposition(false, new GridSupport.DefaultCompare(), true, true);
    }
    /// <summary>
    /// Shows level / ConstInteger(190) + 1 slots, capped at ConstInteger(370). With 10 and 4, level
    /// 25 gives 3 slots and level 50 gives 4. mSkills must hold at least that many entries. Ids
    /// missing from SpritePetSkill are logged and skipped, while 0 marks an empty slot that still
    /// gets an item.
    /// </summary>
    void updateSkill(GhostData.Ghost z)
    {
        ghostViewSkill.DisableAllGridItem();
        int num = z.mLevel / MainToolkit.ConstInteger(190) + 1;
        num = num < MainToolkit.ConstInteger(370) ? num : MainToolkit.ConstInteger(370);
        GhostSkillItem gsi = null;
        for (int i = 0; i < num; ++i)
        {
            if (z.mSkills[i] != 0 && ElviTix.TableUtility.TableManager.GetInstance().GetData<SpritePetSkill>(z.mSkills[i]) == null)
            {
                LogManager.GetInstance().LogError("没有此技能id，错误id=" + z.mSkills[i]);
                continue;
            }
            // The name encodes both the index and whether the slot is filled, so a pooled item is
            // reused only for the same kind of slot.
            string objName = MainToolkit.NameAs(i, z.mSkills[i] != 0 ? "_true" : "_false");
            gsi = ghostViewSkill.GetDisableItem(objName) as GhostSkillItem;
            if (!gsi)
            {
                gsi = ghostViewSkill.AddItem(objName) as GhostSkillItem;
            }
            else
            {
                ghostViewSkill.EnableGridItem(objName, gsi);
            }
            gsi.mIdxInGhost = i;
            gsi.mGhost = z;
            gsi.isExplaining = false;
            gsi.updateSkillItem();
        }
        ghostViewSkill.Reposition(false, new GridSupport.DefaultCompare(), true, true);
    }

    void updateOwnPowerBt()
    {
        m_OwnPowerBt.m_Label.m_Text = PlayerManager.GetInstance().mEnergy.ToString();
    }
    void updatUnlockBt()
    {
        GhostData.Ghost cg = ghostData.getByIdx(tabIdx);
        if (cg == null) return;
        // The button is enabled only when every set cost slot is covered. A slot with id 0 is
        // treated as no requirement.
        if ((int)PlayerManager.GetInstance().mPlayerLvl >= cg.mSpritePet.requireLevel && (cg.mSpritePet.costItemId[0] == 0 || BagData.instance.CountItem(cg.mSpritePet.costItemId[0]) >= cg.mSpritePet.costItemCount[0]) &&
            (cg.mSpritePet.costItemId[1] == 0 || BagData.instance.CountItem(cg.mSpritePet.costItemId[1]) >= cg.mSpritePet.costItemCount[1]))
        {
            unlockViewUnlockBt.isEnabled = true;
        }
        else
        {
            unlockViewUnlockBt.isEnabled = false;
        }
    }
    /// <summary>
    /// Repeats the checks behind updatUnlockBt and logs the first one that fails. It then sends
    /// CSOperateSprite on 11504 with result 5; feeding and producing use the same packet with
    /// results 2 and 3. The ghost unlocks only when an UNLOCK_CHANGED event comes back.
    /// </summary>
    void onUnlockGhostClick(GameObject go)
    {
        GhostData.Ghost cg = ghostData.getByIdx(tabIdx);
        if (cg == null) return;
        if ((int)PlayerManager.GetInstance().mPlayerLvl < cg.mSpritePet.requireLevel)
        {
            LogManager.GetInstance().LogError("玩家未达到解锁等级");
            return;
        }
        if (cg.mSpritePet.costItemId[0] != 0 && BagData.instance.CountItem(cg.mSpritePet.costItemId[0]) < cg.mSpritePet.costItemCount[0])
        {
            LogManager.GetInstance().LogError("消耗物品不足");
            return;
        }
        if (cg.mSpritePet.costItemId[1] != 0 && BagData.instance.CountItem(cg.mSpritePet.costItemId[1]) < cg.mSpritePet.costItemCount[1])
        {
            LogManager.GetInstance().LogError("消耗物品不足");
            return;
        }
        CSOperateSprite sprite = PacketDistributed.CreatePacket(MessageID.CSOperateSprite) as CSOperateSprite;
        sprite.shengIng = cg.mGhostId;
        sprite.result = 5;
        NetworkManager.instance.SendToGameServer(11504, sprite, 0);
    }

    /// <summary>
    /// Refreshes the work time, the remaining runs, the deblock button and the work button for
    /// curGhost.
    /// </summary>
    public void updateProduceBt()
    {
        UpdateWorkHourSkills(curGhost);
        UpdateProductTimes(curGhost);

        // The deblock button shows only for an idle ghost while SpriteFunctionIsOpen is false,
        // meaning the working count has reached the VIP row's num.
        if (SpriteFunctionIsOpen() || curGhost.mState != GhostData.Ghost.State.Idel)
        {
            m_deblocking.gameObject.SetActive(false);
        }
        else
        {
            m_deblocking.gameObject.SetActive(true);
            if (m_deblocking.gameObject.activeSelf)
            {
                m_deblocking.onClick = onDeblockClick;
            }

        }

        if (curGhost.mState == GhostData.Ghost.State.Idel)
        {
            ghostViewWorkBt.m_Button.gameObject.SetActive(true);
            // The subtitle shows the energy cost from the level-up row, with the GameDefines.G
            // prefix when the player has enough energy and a red tag otherwise.
            if ((int)PlayerManager.GetInstance().mEnergy >= ElviTix.TableUtility.TableManager.GetInstance().GetData<SpritePetLevelUp>(curGhost.mGhostId * 1000 + curGhost.mLevel).energyCost)
            {
                ghostViewWorkBt.m_SubTitle.m_Text = string.Format(GameDefines.G + "{0}", ElviTix.TableUtility.TableManager.GetInstance().GetData<SpritePetLevelUp>(curGhost.mGhostId * 1000 + curGhost.mLevel).energyCost);
            }
            else
            {
                ghostViewWorkBt.m_SubTitle.m_Text = string.Format("[FF0000]{0}", ElviTix.TableUtility.TableManager.GetInstance().GetData<SpritePetLevelUp>(curGhost.mGhostId * 1000 + curGhost.mLevel).energyCost);
            }

        }
        else
        {
            ghostViewWorkBt.m_Button.gameObject.SetActive(false);
        }
        // The button can start work when the ghost is idle, energy covers the cost, and
        // mProduceCount is below the pet's mdwLimitNumber. It is enabled regardless of energy when
        // production is finished, since a click then harvests.
        if (((int)PlayerManager.GetInstance().mEnergy >= ElviTix.TableUtility.TableManager.GetInstance().GetData<SpritePetLevelUp>(curGhost.mGhostId * 1000 + curGhost.mLevel).energyCost && curGhost.mState == GhostData.Ghost.State.Idel && curGhost.mProduceCount < ElviTix.TableUtility.TableManager.GetInstance().GetData<TableSpritePet>(curGhost.mGhostId).mdwLimitNumber) || curGhost.mState == GhostData.Ghost.State.ProduceFinish)
        {
            ghostViewWorkBt.isEnabled = true;
        }
        else
        {
            ghostViewWorkBt.isEnabled = false;
        }

        // The button's children are recentred because the subtitle's width changes with the text.
        CenterChildren cc = ghostViewWorkBt.GetComponent<CenterChildren>();
        if (cc) cc.reCenter();
    }
    /// <summary>
    /// Shows how many of the ConstDefinition 209 item the player owns, in one color when that
    /// covers this ghost's itemGhostFoodCost and in the other otherwise. Owning 3 against a cost of
    /// 5 shows 3 in the second color.
    /// </summary>
    void updateFood()
    {
        GhostData.Ghost fg = ghostData.getByIdx(tabIdx);
        if (fg == null) return;
        int subFoodValue = TableManager.GetInstance().GetData<SpritePetLevelUp>(fg.mGhostId * 1000 + fg.mLevel).itemGhostFoodCost;
        m_OwnFoodBt.m_Label.m_Text = string.Format(FoodConsumeFormat(BagData.instance.CountItem(TableManager.GetInstance().GetData<ConstDefinition>(209).intValue), subFoodValue), BagData.instance.CountItem(TableManager.GetInstance().GetData<ConstDefinition>(209).intValue));
    }
    /// <summary>
    /// Unlike updateFood, the label shows the per-feed cost, colored by whether the owned count
    /// covers it. The button is disabled once hunger reaches its maximum. With no ghost for tabIdx,
    /// the label is blanked and the enabled state is left alone.
    /// </summary>
    void updateFeedBt()
    {
        GhostData.Ghost fg = ghostData.getByIdx(tabIdx);
        if (fg == null)
        {
            ghostViewFeedBt.m_Label.m_Text = string.Empty;
            return;
        }

        ghostViewFeedBt.isEnabled = true;
        if (fg.mHungryValue >= fg.mMaxHungryValue)
        {
            ghostViewFeedBt.isEnabled = false;
        }
        int val = TableManager.GetInstance().GetData<SpritePetLevelUp>(fg.mGhostId * 1000 + fg.mLevel).itemGhostFoodCost;

        ghostViewFeedBt.m_Label.m_Text = string.Format(FoodConsumeFormat(BagData.instance.CountItem(TableManager.GetInstance().GetData<ConstDefinition>(209).intValue), val), val);
    }
    /// <summary>
    /// The click is ignored while the cooldown fill is non-zero or hunger is full. If the owned
    /// count is below the cost, message 258 shows and the path window opens for one unit; otherwise
    /// the feed request goes to the server.
    /// </summary>
    void onFeedClick(GameObject go)
    {
        if (ghostViewFeedBt.m_SubIcon.fillAmount != 0)
        {
            return;
        }
        int now = curGhost.mHungryValue;
        if (now >= curGhost.mMaxHungryValue)
        {
            return;
        }

        if (BagData.instance.CountItem(TableManager.GetInstance().GetData<ConstDefinition>(209).intValue) < TableManager.GetInstance().GetData<SpritePetLevelUp>(curGhost.mGhostId * 1000 + curGhost.mLevel).itemGhostFoodCost)
        {
            MsgCenter.ShowMessageIgnoreSame(258);

            ItemBase itemBase = TableManager.GetInstance().GetData<ItemBase>(TableManager.GetInstance().GetData<ConstDefinition>(209).intValue);
            ItemPathWindow.ShowPath(new ItemPathWindow.SrcInfo(new BagData.Item(itemBase.itemId), 1), WindowActor.JumpType.forward);
            return;
        }

        CSOperateSprite sprite = PacketDistributed.CreatePacket(MessageID.CSOperateSprite) as CSOperateSprite;
        sprite.shengIng = curGhost.mGhostId;
        sprite.result = 2;
        NetworkManager.instance.SendToGameServer(11504, sprite, 0);
    }
    /// <summary>
    /// One button serves both actions: a finished ghost harvests, and any other state tries to
    /// start work.
    /// </summary>
    void onProduceClick(GameObject go)
    {
        if (curGhost.mState == GhostData.Ghost.State.ProduceFinish)
        {
            doHarvest();
        }
        else
        {
            doProduce();
        }
    }

    /// <summary>
    /// Finds the active toggle in tab 0's group and maps it to a tab index. Selecting the tab
    /// already shown returns early, so the scene and model are not reloaded. Only the first four
    /// tabs are mapped.
    /// </summary>
    void onTabStateChange()
    {
        UIToggle toggle = UIToggle.GetActiveToggle(switchTab[0].group);
        if (null == toggle)
        {
            return;
        }
        if (toggle == switchTab[0])
        {
            if (tabIdx == 0)
            {
                return;
            }
            tabIdx = 0;
            showGhostView();
        }
        else if (toggle == switchTab[1])
        {
            if (tabIdx == 1)
            {
                return;
            }
            tabIdx = 1;
            showGhostView();
        }
        else if (toggle == switchTab[2])
        {
            if (tabIdx == 2)
            {
                return;
            }
            tabIdx = 2;
            showGhostView();
        }
        else if (toggle == switchTab[3])
        {
            if (tabIdx == 3)
            {
                return;
            }
            tabIdx = 3;
            showGhostView();
        }
        return;
    }

    /// <summary>
    /// Order matters here. The running animation is stopped by name, which works because
    /// ShowAddProcess starts it by name, and the feed fill is reset before curGhost changes. The
    /// subscription then moves from the old ghost to the new one, so onGhostChange hears only the
    /// ghost on screen.
    /// </summary>
    void showGhostView()
    {
        //清楚所有掉落物
        if (DropManager.manager != null)
        {
            DropManager.manager.clear();
        }
        StopCoroutine("AddExpAndUpdate");
        ghostViewFeedBt.m_SubIcon.fillAmount = 0;
        if (null != curGhost) curGhost.dataChanged -= onGhostChange;
        curGhost = ghostData.getByIdx(tabIdx);
        curGhost.dataChanged += onGhostChange;
        ghostNameLb.m_Text = GHelper.id2Str(curGhost.mSpritePet.spriteNameDictionaryId);
        int lvl = (int)(curGhost.mLevel <= (int)PlayerManager.GetInstance().mPlayerLvl ? (MyInt)curGhost.mLevel : PlayerManager.GetInstance().mPlayerLvl);
        ghostLevelLb.m_Text = string.Format("Lv{0}", lvl);
        // The previous model is destroyed through its AI component, then any scene objects under
        // sceneMount, before the new ghost's assets are loaded.
        if (ai != null)
        {
            UnityEngine.Object.Destroy(ai.gameObject);
            ai = null;
        }

        if (sceneMount.childCount != 0)
        {
            GHelper.destroyChilds(sceneMount);
        }



        // The scene is placed at the mount with an identity local transform, and every renderer
        // under the mount is clipped to SceneBounds in world space. If no renderer is found, the
        // resource name is logged.
        GameObject scenemodel = ResManager.instance.loadSync(curGhost.mSpritePet.sceneRes, ResManager.ResideType.None);
        scenemodel.transform.parent = sceneMount;
        scenemodel.transform.localPosition = Vector3.zero;
        scenemodel.transform.localRotation = Quaternion.identity;
        scenemodel.transform.localScale = Vector3.one;
        if (sceneMount)
        {
            Renderer[] renderers = sceneMount.GetComponentsInChildren<Renderer>();
            if (renderers.Length > 0)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    MainToolkit.ClipModel(ToWorldBounds(SceneBounds), renderers[i].transform);
                }
            }
            else
            {
                LogManager.GetInstance().LogError("--------------符鬼场景没加载成功" + curGhost.mSpritePet.sceneRes);
            }

        }


        // All four model mounts are emptied, not only this ghost's, so after the load below only
        // the new model is mounted.
        for (int i = 0; i < 4; ++i)
        {
            if (modelMount[i].childCount != 0)
            {
                GHelper.destroyChilds(modelMount[i]);
            }
        }
        GameObject goAi = ResManager.instance.loadSync(curGhost.mModel.sResPath, ResManager.ResideType.None);
        ai = goAi.GetComponentInChildren<GhostAI>();
        ai.mGhost = curGhost;
        goAi.transform.parent = modelMount[curGhost.mGhostId - 1];
        NGUITools.SetLayer(goAi, 0);
        goAi.transform.localPosition = Vector3.zero;
        goAi.transform.localScale = Vector3.one;
        // If the model has an actorRange box, that box is validated and given a collider, and the
        // model's position is reset again afterwards.
        UIBox b = ai.actorRange;
        if (b)
        {
            b.ValidateThis();
            b.GetOrAddCollider();
            goAi.transform.localPosition = Vector3.zero;

        }
        MainToolkit.UIScreenBounds(modelMount[curGhost.mGhostId - 1]);

        // A locked ghost stops here on the unlock panel. An unlocked ghost hides the +amount
        // labels and gets a full ALL_CHANGED redraw.
        if (!curGhost.mUnlocked)
        {
            showUnLockView(curGhost);
            updatUnlockBt();
            return;
        }
        ghostView.SetActive(true);
        unlockView.SetActive(false);
        m_ProductInfo.gameObject.SetActive(true);
        for (int i = 0; i < m_AddLabel.Length; i++)
        {
            m_AddLabel[i].gameObject.SetActive(false);
        }
        onGhostChange((int)GhostData.Ghost.DataEvent.ALL_CHANGED, curGhost);
    }

    /// <summary>
    /// Fits the child cameras to a band with a 1136:640 width-to-height ratio, spanning the full
    /// screen width and centred vertically. On a 1920x1080 screen the height is 1920*640/1136 =
    /// 1081 and the top is (1080-1081)/2 = 0 by integer division.
    /// </summary>
    [ContextMenu("ResetViewport")]
    protected void ResetViewport()
    {

        if (_actor_camera)
            _actor_camera.SetActive(true);

        int viewheight = Screen.width * 640 / 1136;
        int viewTop = (Screen.height - viewheight) / 2;
        m_viewport = new Rect(0, viewTop, Screen.width, viewheight);
        foreach (var actor in GetComponentsInChildren<Camera>())
            actor.pixelRect = m_viewport;
    }


    /// <summary>
    /// Shows the message only while both hunger and happiness are below their maxima; either one at
    /// its maximum hides it. The parameter shadows the curGhost field.
    /// </summary>
    private void CheckFoodMsg(GhostData.Ghost curGhost)
    {
        if (curGhost.mHungryValue < curGhost.mMaxHungryValue && curGhost.mHappyValue < curGhost.mMaxHappyValue)
        {
            m_FoodMsg.gameObject.SetActive(true);
        }
        else
        {
            m_FoodMsg.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Fills the unlock panel from the pet table: one produce icon per produceItems slot and one
    /// cost icon per costItemId slot, hiding any slot whose id is 0. Cost counts read owned/needed
    /// in CostConsumeFormat's colors, and the level requirement is colored by whether the player
    /// has reached it.
    /// </summary>
    void showUnLockView(GhostData.Ghost g)
    {
        unlockView.SetActive(true);
        ghostView.SetActive(false);
        m_ProductInfo.gameObject.SetActive(false);
        TableSpritePet tss = g.mSpritePet;
        int[] itemid = tss.produceItems;
        for (int i = 0; i < itemid.Length; i++)
        {
            if (itemid[i] != 0)
            {
                unlockViewProduceIcon[i].gameObject.SetActive(true);
                ItemBase itemBase = ElviTix.TableUtility.TableManager.GetInstance().GetData<ItemBase>(itemid[i]);
                GHelper.setSprite(unlockViewProduceIcon[i].m_ItemIcon, itemBase.icon);
                GHelper.setSprite(unlockViewProduceIcon[i].m_QualityBox, Formatter.ReflectItemBaseBoxSpr(itemBase));
                unlockViewProduceIcon[i].SetReward(TaskReward.NewReward(itemBase.itemId, 0), false, true);
            }
            else
            {
                unlockViewProduceIcon[i].gameObject.SetActive(false);
            }
        }
        int[] castId = tss.costItemId;
        int[] castCount = tss.costItemCount;
        for (int i = 0; i < castId.Length; i++)
        {
            if (castId[i] != 0)
            {
                unlockViewCastIcon[i].gameObject.SetActive(true);
                ItemBase itemBase = ElviTix.TableUtility.TableManager.GetInstance().GetData<ItemBase>(castId[i]);
                GHelper.setSprite(unlockViewCastIcon[i].m_ItemIcon, itemBase.icon);
                GHelper.setSprite(unlockViewCastIcon[i].m_QualityBox, Formatter.ReflectItemBaseBoxSpr(itemBase));
                unlockViewCastIcon[i].m_ItemNum.m_Text = string.Format(CostConsumeFormat(BagData.instance.CountItem(castId[i]), castCount[i]), BagData.instance.CountItem(castId[i]), castCount[i]);
                // Each cost icon opens a source for its item through onUnlockCastShow.
                UIEventListener.Get(unlockViewCastIcon[i].gameObject).onClick = onUnlockCastShow;
            }
            else
            {
                unlockViewCastIcon[i].gameObject.SetActive(false);
            }
        }
        if ((int)PlayerManager.GetInstance().mPlayerLvl >= tss.requireLevel)
        {
            unlockViewLv.m_Text = string.Format("[1fadd2]Lv{0}", tss.requireLevel);
        }
        else
        {
            unlockViewLv.m_Text = string.Format("[FF0000]Lv{0}", tss.requireLevel);
        }
    }
    /// <summary>
    /// Maps the clicked icon back to its cost slot by comparing GameObjects. Item 611 opens store
    /// page 4 and item 613 opens the recharge window; any other item opens the path window for the
    /// full required count.
    /// </summary>
    private void onUnlockCastShow(GameObject go)
    {
        int idx = -1;
        for (int i = 0; i < curGhost.mSpritePet.costItemId.Length; i++)
        {
            if (unlockViewCastIcon[i].gameObject == go)
            {
                idx = i;
                break;
            }
        }
        ItemBase item = ElviTix.TableUtility.TableManager.GetInstance().GetData<ItemBase>(curGhost.mSpritePet.costItemId[idx]);
        if (item.itemId == 611)
        {
            GameStore.OpenStore(4, WindowActor.JumpType.forward, 0);
            return;
        }
        if (item.itemId == 613)
        {
            WindowActor.current.RedirectToWindow("RechargeWindow", WindowActor.JumpType.popup, null);
        }
        else
        {
            ItemPathWindow.ShowPath(new ItemPathWindow.SrcInfo(new BagData.Item(item.itemId), curGhost.mSpritePet.costItemCount[idx]), WindowActor.JumpType.forward);
        }

    }
    /// <summary>
    /// Checks run in this order: the run limit (logged), the VIP working-count gate (silent), then
    /// energy (message 263 with the current energy). Only after all three is result 3 sent, and the
    /// new state comes back as STATE_CHANGED.
    /// </summary>
    void doProduce()
    {
        int mdwLimitNumber = TableManager.GetInstance().GetData<TableSpritePet>(curGhost.mGhostId).mdwLimitNumber;
        if (curGhost.mProduceCount >= mdwLimitNumber)
        {
            LogManager.GetInstance().LogError("已达生产次数上限");
            return;
        }
        if (!SpriteFunctionIsOpen()) { return; }
        SpritePetLevelUp levelUp = TableManager.GetInstance().GetData<SpritePetLevelUp>(curGhost.mGhostId * 1000 + curGhost.mLevel);

        int curEnergy = (int)PlayerManager.GetInstance().mEnergy;
        if (curEnergy < levelUp.energyCost)
        {
            MsgCenter.ShowMessage(263, "EnergyNum=" + PlayerManager.GetInstance().mEnergy);
            return;
        }
        CSOperateSprite sprite = PacketDistributed.CreatePacket(MessageID.CSOperateSprite) as CSOperateSprite;
        sprite.shengIng = curGhost.mGhostId;
        sprite.result = 3;
        NetworkManager.instance.SendToGameServer(11504, sprite, 0);
    }
    /// <summary>
    /// Acts only when the working count exceeds VipBase.num - 1 at the shown VIP level. It then
    /// walks upward to the first level whose num covers the count, stopping at mMaxVip. With 2
    /// working, num 2 now and 3 at the next level, the walk stops one level up, and message 269
    /// gets that level as VIPLV and WorkingNum 3.
    /// </summary>
    void onDeblockClick(GameObject go)
    {
        if (TableManager.GetInstance().GetData<VipBase>(PlayerManager.GetInstance().mShownVipLv) == null)
        {
            LogManager.GetInstance().LogError("VIP信息有误");
            return;
        }
        if (ProducedNum() > TableManager.GetInstance().GetData<VipBase>(PlayerManager.GetInstance().mShownVipLv).num - 1)
        {
            int curVIP = PlayerManager.GetInstance().mShownVipLv;

            for (int j = curVIP; j < PlayerManager.GetInstance().mMaxVip; ++j)
            {
                if (ProducedNum() <= TableManager.GetInstance().GetData<VipBase>(curVIP).num - 1)
                {
                    break;
                }
                curVIP += 1;
            }
            UIParamsPool.m_Instance.Declare("VIPLV", curVIP);
            UIParamsPool.m_Instance.Declare("WorkingNum", ProducedNum() + 1);
            MsgCenter.ShowMessage(269, OnToUpVip);
            return;
        }
    }
    /// <summary>
    /// Message-box callback: buttons 1 and 3 open the recharge window, and it returns true
    /// whichever button is pressed.
    /// </summary>
    public bool OnToUpVip(int i)
    {
        if (i == 3 || i == 1)
        {
            WindowActor.current.RedirectToWindow("RechargeWindow", WindowActor.JumpType.popup, null);
        }
        return true;
    }
    /// <summary>
    /// Callback that sends the start-work request on buttons 1 and 3 without the limit and energy
    /// checks that doProduce makes.
    /// </summary>
    public bool OnToCostDiamonds(int i)
    {
        if (i == 3 || i == 1)
        {
            CSOperateSprite sprite = PacketDistributed.CreatePacket(MessageID.CSOperateSprite) as CSOperateSprite;
            sprite.shengIng = curGhost.mGhostId;
            sprite.result = 3;
            NetworkManager.instance.SendToGameServer(11504, sprite, 0);
        }
        return true;
    }
    /// <summary>
    /// True while the working count is below the VipBase num for the shown VIP level. With num 2, a
    /// start is allowed with one ghost working (1 &lt;= 1) but not with two. A missing VIP row
    /// returns false.
    /// </summary>
    public static bool SpriteFunctionIsOpen()
    {
        if (TableManager.GetInstance().GetData<VipBase>(PlayerManager.GetInstance().mShownVipLv) == null)
        {
            return false;
        }
        if (ProducedNum() <= TableManager.GetInstance().GetData<VipBase>(PlayerManager.GetInstance().mShownVipLv).num - 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Counts working ghosts among the first four as those whose mWorkEndTime is non-zero, so end
    /// times 0, t, 0, t give 4 - 2 = 2. It reads only the shared ghost store, which is why it can
    /// be static.
    /// </summary>
    public static int ProducedNum()
    {
        int num = 0;
        GhostData.Ghost produceGhost = null;
        for (int i = 0; i < 4; ++i)
        {
            produceGhost = DataManager.instance.m_GhostDataManager.getByIdx(i);
            if (produceGhost.mWorkEndTime == 0) num++;
        }
        int workingNum = 4 - num;
        return workingNum;
    }

    /// <summary>
    /// Confirm-box form of doProduce. On buttons 1 or 3 it checks energy again, returning false
    /// with message 263 when short, and otherwise sends result 3. Other buttons return true and
    /// send nothing.
    /// </summary>
    bool DoProduceConfirm(int i)
    {
        if (i == 3 || i == 1)
        {
            SpritePetLevelUp levelUp = TableManager.GetInstance().GetData<SpritePetLevelUp>(curGhost.mGhostId * 1000 + curGhost.mLevel);

            int curEnergy = (int)PlayerManager.GetInstance().mEnergy;
            if (curEnergy < levelUp.energyCost)
            {
                MsgCenter.ShowMessage(263, "EnergyNum=" + PlayerManager.GetInstance().mEnergy);
                return false;
            }
            CSOperateSprite sprite = PacketDistributed.CreatePacket(MessageID.CSOperateSprite) as CSOperateSprite;
            sprite.shengIng = curGhost.mGhostId;
            sprite.result = 3;
            NetworkManager.instance.SendToGameServer(11504, sprite, 0);
        }
        return true;
    }

    /// <summary>
    /// Harvest request on 11506 with no local checks; onProduceClick calls it only in
    /// ProduceFinish.
    /// </summary>
    void doHarvest()
    {
        CSGetSpriteProduct sprite = PacketDistributed.CreatePacket(MessageID.CSGetSpriteProduct) as CSGetSpriteProduct;
        sprite.shengIngId = curGhost.mGhostId;
        NetworkManager.instance.SendToGameServer(11506, sprite, 0);
    }
    /// <summary>
    /// Packs the bar type and the amount into a comma string, because a coroutine started by name
    /// takes one argument. Starting it by name is also what lets showGhostView stop it with
    /// StopCoroutine(string).
    /// </summary>
    public void ShowAddProcess(object a, GhostWindow.SliderType t, int i)
    {
        List<int> paramList = new List<int>();
        paramList.Add((int)t);
        paramList.Add(i);
        string paramStr = MainToolkit.ArrayToString<int>(paramList.ToArray(), ',');
        StartCoroutine("AddExpAndUpdate", paramStr);
    }

    /// <summary>
    /// At or above EnergyTick.energyMax, message 97 shows instead of store page 2 opening.
    /// </summary>
    void onOwnPowerClick(GameObject go)
    {
        if ((int)PlayerManager.GetInstance().mEnergy >= EnergyTick.energyMax)
        {
            MsgCenter.ShowMessage(97);
            return;
        }
        GameStore.OpenStore(2, WindowActor.JumpType.forward, 0);
    }
    /// <summary>
    /// Opens the path window for one unit of the ConstDefinition 209 item.
    /// </summary>
    void onOwnFoodClick(GameObject go)
    {
        ItemBase itemBase = TableManager.GetInstance().GetData<ItemBase>(TableManager.GetInstance().GetData<ConstDefinition>(209).intValue);
        ItemPathWindow.ShowPath(new ItemPathWindow.SrcInfo(new BagData.Item(itemBase.itemId), 1), WindowActor.JumpType.forward);
    }
    /// <summary>
    /// Returns a format string rather than text: one {0} placeholder wrapped in one of two NGUI
    /// color tags, chosen by whether current covers need. The caller supplies the value shown, so
    /// the color and the number can differ, as in updateFeedBt, which colors the cost by the owned
    /// count.
    /// </summary>
    public static string FoodConsumeFormat(int current, int need)
    {
        string format;
        if (current >= need)
        {
            format = "[57f0a6]{0}[-]";
        }
        else
        {
            format = "[f3586e]{0}[-]";
        }
        return format;
    }
    /// <summary>
    /// Same idea with two placeholders, for the owned and needed counts; {0:0} formats an integer
    /// the same way {0} does.
    /// </summary>
    public static string CostConsumeFormat(int current, int need)
    {
        string format;
        if (current >= need)
        {
            format = "[007659]{0:0}/{1:0}[-]";
        }
        else
        {
            format = "[6a1f1e]{0}/{1}[-]";
        }
        return format;
    }
    /// <summary>
    /// Opens the explanation panel and plays its tween. The title comes from one of four dictionary
    /// ids indexed by mGhostId - 1, the grid is filled with every table skill, and clicking the
    /// panel's own button closes it.
    /// </summary>
    void onExplainClick(GameObject go)
    {
        m_explain.gameObject.SetActive(true);
        TweenCtrl ctrl = m_explain.GetComponent<TweenCtrl>();
        if (null != ctrl)
        {
            ctrl.Play(new TweenCtrl.PlayMode[1]);
        }
        int[] titleIndex = new int[]{
            120830,
            120831,
            120832,
            120833,
        };
        m_ListNames.m_Text = MainToolkit.LookUpDictionary(titleIndex[curGhost.mGhostId - 1]);
        enabledAllSkill(curGhost);
        m_explain.isEnabled = true;
        m_explain.onClick = closeExplainClick;
    }
    private void closeExplainClick(GameObject go)
    {
        m_explain.gameObject.SetActive(false);
    }
    /// <summary>
    /// Message 271 receives the per-feed exp as the EachFoodEXP parameter.
    /// </summary>
    void onExpSpriteClick(GameObject go)
    {
        MsgCenter.ShowMessageIgnoreSame(271, "EachFoodEXP=" + curGhost.mFoodExp);

    }
    void onHappySpriteClick(GameObject go)
    {
        MsgCenter.ShowMessageIgnoreSame(272);
    }
    void onHungrySpriteClick(GameObject go)
    {
        MsgCenter.ShowMessageIgnoreSame(273);
    }


    /// <summary>
    /// Lists every skill the pet table defines, normal then special then prof, rather than the
    /// ghost's current slots. Items are keyed by skill id, so a pooled item is reused for the same
    /// skill. They are flagged isExplaining and sorted with GhostSkillCompare.
    /// </summary>
    void enabledAllSkill(GhostData.Ghost g)
    {
        List<int> skillNames = new List<int>();
        int[] defIds = GHelper.toIntArray(g.mSpritePet.normalSkill);
        int[] abiIds = GHelper.toIntArray(g.mSpritePet.specialSkill);
        int[] soulIds = GHelper.toIntArray(g.mSpritePet.profSkill);
        skillNames.AddRange(defIds);
        skillNames.AddRange(abiIds);
        skillNames.AddRange(soulIds);
        m_explainGrid.DisableAllGridItem();
        GhostSkillItem gsi = null;
        for (int i = 0; i < skillNames.Count; ++i)
        {
            gsi = m_explainGrid.GetDisableItem(skillNames[i].ToString()) as GhostSkillItem;
            if (!gsi)
            {
                gsi = m_explainGrid.AddItem(skillNames[i].ToString()) as GhostSkillItem;
            }
            else
            {
                m_explainGrid.EnableGridItem(skillNames[i].ToString(), gsi);
            }
            gsi.mIdxInGhost = i;
            gsi.mGhost = curGhost;
            gsi.explainID = skillNames[i];
            gsi.isExplaining = true;
            gsi.updateSkillItem();
        }
        m_explainGrid.Reposition(false, new GhostSkillCompare(), true, true);
    }
    /// <summary>
    /// Orders explanation items by SortGhostSkillRule; if either side is not a skill item, the
    /// comparison is logged and falls back to GameObject names.
    /// </summary>
    public class GhostSkillCompare : System.Collections.Generic.IComparer<GridItem>
    {
        public int Compare(GridItem x, GridItem y)
        {
            GhostSkillItem lhs = x as GhostSkillItem;
            GhostSkillItem rhs = y as GhostSkillItem;
            if (lhs == null || rhs == null)
            {
                Debug.Log(string.Format("DispatchMisCompare Error:{0}{1}", x.gameObject.name, y.gameObject.name));
                return MainToolkit.Compare(x.gameObject.name, y.gameObject.name);
            }
            return SortGhostSkillRule(lhs) - SortGhostSkillRule(rhs);
        }
    }
    /// <summary>
    /// The key is ((8 - showPriority) &lt;&lt; 6) | explainID, so a higher showPriority gives a
    /// smaller key, with the id in the low bits. Priority 3 and id 5 give (5 &lt;&lt; 6) | 5 = 325.
    /// Skills missing from the table get 0.
    /// </summary>
    public static int SortGhostSkillRule(GhostSkillItem item)
    {
        int res = 0;
        SpritePetSkill skill = ElviTix.TableUtility.TableManager.GetInstance().GetData<SpritePetSkill>(item.explainID);
        if (skill != null)
        {
            res |= 8 - skill.showPriority;
            res <<= 6;
            res |= item.explainID;
        }
        return res;
    }

    /// <summary>
    /// Animates a gain on one bar: it shows +amount, plays sound 278 and three drop items, waits,
    /// then fills the bar from the current value toward current plus gain. At the end it replays
    /// the matching event so the bar settles on the ghost's real data.
    /// </summary>
    IEnumerator AddExpAndUpdate(string str)
    {
        // str is the comma string built by ShowAddProcess: the bar type first, then the gained
        // amount.
        int[] data = GHelper.toIntArray(str);
        SliderType st = (SliderType)data[0];
        int oldValue = data[1];

        // Despite its name, this waits 0.01 s per step of the fill loop.
        WaitForSeconds oneSecond = new WaitForSeconds(0.01f);
        int currentValue = 0;
        int maxValue = 0;
        int workingValue = 0;

        UISlider slider = null;
        UILabel label = null;
        TweenCtrl ctrl = null;

        //加载声音效果
        if (m_pAddExpAudio != null)
        {
            m_pAddExpAudio.stop();
        }
        // The previous animation's sound is stopped just above, so only one plays; the new handle
        // is kept for OnDestroy and the next call.
        m_pAddExpAudio = AudioSystem.mInstance.play(278, null, AudioSystem.SwitchType.Fade, null);

        if (st == SliderType.slider_exp)
        {
            tmpCurTime = 1;
            m_AddLabel[0].gameObject.SetActive(true);
            m_AddLabel[0].m_Text = string.Format("+{0}", oldValue.ToString());
            ctrl = m_AddLabel[0].gameObject.GetComponent<TweenCtrl>();
            if (ctrl) ctrl.PlayForward();
            slider = ghostViewExpSd;
            label = m_ExpValue;
            // The exp bar starts from mCurLv's row. If that row is missing, maxValue stays 0 and
            // the fill loop below is skipped.
            if (ElviTix.TableUtility.TableManager.GetInstance().GetData<SpritePetLevelUp>(curGhost.mGhostId * 1000 + mCurLv) != null)
            {
                maxValue = ElviTix.TableUtility.TableManager.GetInstance().GetData<SpritePetLevelUp>(curGhost.mGhostId * 1000 + mCurLv).maxExp;
            }
            workingValue = mCurLv;
            currentValue = curGhost.mExp;

            //掉宾果
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostExp);
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostExp);
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostExp);
        }
        else if (st == SliderType.slider_happy)
        {
            tmpCurTime = 5;
            m_AddLabel[1].gameObject.SetActive(true);
            m_AddLabel[1].m_Text = string.Format("+{0}", oldValue.ToString());
            ctrl = m_AddLabel[1].gameObject.GetComponent<TweenCtrl>();
            if (ctrl) ctrl.PlayForward();
            slider = ghostViewHappySd;
            label = m_HappyValue;
            maxValue = curGhost.mMaxHappyValue;
            currentValue = curGhost.mHappyValue;
            //掉宾果
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostHappy);
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostHappy);
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostHappy);
        }
        else if (st == SliderType.slider_hungry)
        {
            tmpCurTime = 5;
            m_AddLabel[2].gameObject.SetActive(true);
            m_AddLabel[2].m_Text = string.Format("+{0}", oldValue.ToString());
            ctrl = m_AddLabel[2].gameObject.GetComponent<TweenCtrl>();
            if (ctrl) ctrl.PlayForward();
            slider = ghostViewHungrySd;
            label = m_HungryValue;
            maxValue = curGhost.mMaxHungryValue;
            currentValue = curGhost.mHungryValue;
            //掉宾果
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostHungry);
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostHungry);
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostHungry);
        }
        // The bar stays still for 2.5 s after the label, tween and drops have started.
        yield return new WaitForSeconds(2.5f);

        // oldValue becomes the target total, and elapsed starts at the current fraction of the
        // bar: 40 of 100 plus 30 gives a target of 70 and elapsed 0.4.
        oldValue += currentValue;
        float elapsed = maxValue <= 0 ? 0f : currentValue / (float)maxValue;
        // elapsed grows by real seconds, and the shown value is elapsed * maxValue because rp *
        // tmpCurTime cancels. Any bar therefore fills at one full bar per second whatever
        // tmpCurTime is. In the example above, the loop ends once 100 * elapsed reaches 70, about
        // 0.3 s later.
        while (oldValue > 0 && maxValue > 0)
        {
            elapsed += Time.deltaTime;

            // Exp only: once a full bar has passed and the target still reaches the bar size, the
            // level rolls over while the working level is below the player's. With 90 of 100 plus
            // 30, the target is 120. At elapsed 1 it drops to 20, mCurLv rises, the next row's
            // maxExp sizes the bar, and the level-up window opens.
            if (st == SliderType.slider_exp && elapsed >= tmpCurTime && oldValue >= maxValue && workingValue < (int)PlayerManager.GetInstance().mPlayerLvl)
            {
                elapsed -= tmpCurTime;
                oldValue -= maxValue;
                maxValue = ElviTix.TableUtility.TableManager.GetInstance().GetData<SpritePetLevelUp>(curGhost.mGhostId * 1000 + ++mCurLv).maxExp;
                workingValue = mCurLv;
                ghostLevelLb.m_Text = string.Format("Lv{0}", mCurLv);
                LeveUpWindow.showIt = true;
                LeveUpWindow.spBase = curGhost;
                LeveUpWindow.curGhostLv = mCurLv;
                LeveUpWindow.showSpriteLevelUp();
            }
            float rp = elapsed / tmpCurTime;
            currentValue = (int)(rp * tmpCurTime * maxValue);
            int curDiff = oldValue - currentValue;
            if (curDiff <= 0)
            {
                curDiff = 0;
            }
            // The slider receives elapsed directly, which equals the filled fraction of the bar.
            slider.value = rp * tmpCurTime;
            label.m_Text = string.Format("{0}/{1}", currentValue, maxValue);
            if (curDiff <= 0)
                break;
            yield return oneSecond;

        }
        // Hides the +amount label and redraws from the ghost's data through onGhostChange.
        if (st == SliderType.slider_exp)
        {
            m_AddLabel[0].gameObject.SetActive(false);
            onGhostChange((int)GhostData.Ghost.DataEvent.EXP_CHANGED, curGhost);

        }
        else if (st == SliderType.slider_happy)
        {
            m_AddLabel[1].gameObject.SetActive(false);
            onGhostChange((int)GhostData.Ghost.DataEvent.HAPPY_CHANGED, curGhost);

        }
        else if (st == SliderType.slider_hungry)
        {
            m_AddLabel[2].gameObject.SetActive(false);
            onGhostChange((int)GhostData.Ghost.DataEvent.HUNGRY_CHANGED, curGhost);
        }
    }
    /// <summary>
    /// 物品数量发生变化后回调通知
    /// </summary>
    /// <param name="itId">物品ID</param>
    /// <param name="nowCount">物品现在总数</param>
    void onItemCountChanged(int itId, int nowCount)
    {
        // Only the ConstDefinition 209 item affects the food and feed labels.
        if (itId == TableManager.GetInstance().GetData<ConstDefinition>(209).intValue)
        {
            updateFeedBt();
            updateFood();
        }
        // A change to any of the shown ghost's cost items re-evaluates the unlock button and,
        // while the ghost is locked, redraws the owned/needed counts.
        if (curGhost.mSpritePet.costItemId.Contains(itId))
        {
            updatUnlockBt();
            if (!curGhost.mUnlocked) showUnLockView(curGhost);
        }
    }

    /// <summary>
    /// Shows mdwLimitNumber - mProduceCount runs left, so a limit of 3 with 1 done shows 2. The
    /// count has a red tag at or past the limit and the GameDefines.G prefix otherwise.
    /// </summary>
    public void UpdateProductTimes(GhostData.Ghost ghost)
    {
        m_ProductNum.gameObject.SetActive(true);
        if (curGhost.mProduceCount >= TableManager.GetInstance().GetData<TableSpritePet>(curGhost.mGhostId).mdwLimitNumber)
        {
            m_ProductNum.m_Text = string.Format("[FF0000]{0}{1}", TableManager.GetInstance().GetData<TableSpritePet>(ghost.mGhostId).mdwLimitNumber - ghost.mProduceCount, MainToolkit.LookUpDictionary(120680));
        }
        else
        {
            m_ProductNum.m_Text = string.Format(GameDefines.G + "{0}{1}", TableManager.GetInstance().GetData<TableSpritePet>(ghost.mGhostId).mdwLimitNumber - ghost.mProduceCount, MainToolkit.LookUpDictionary(120680));
        }
    }

    /// <summary>
    /// Dispatches on player data codes. 1003 refreshes the energy label and the work button. 1002
    /// and 1000 refresh the unlock panel for a locked ghost. 1007 refreshes the work button for an
    /// unlocked ghost. 1000 on an unlocked ghost replays EXP_CHANGED, so the displayed level, which
    /// is capped by the player's level, is recomputed.
    /// </summary>
    void OnPlayerDataChanged(int type, object param = null)
    {
        if (type == 1003)
        {
            updateOwnPowerBt();
            updateProduceBt();
            if (!curGhost.mUnlocked)
            {
                updatUnlockBt();
                showUnLockView(curGhost);
            }
        }
        if (type == 1002)
        {

            if (!curGhost.mUnlocked)
            {
                updatUnlockBt();
                showUnLockView(curGhost);
            }
        }
        if (type == 1007)
        {

            if (curGhost.mUnlocked)
            {
                updateProduceBt();
            }
        }

        if (type == 1000)
        {
            if (!curGhost.mUnlocked)
            {
                updatUnlockBt();
                showUnLockView(curGhost);
            }
            else
            {
                onGhostChange((int)GhostData.Ghost.DataEvent.EXP_CHANGED, curGhost);
            }
        }
    }

    /// <summary>
    /// Each of the three drop kinds fires independently with probability 0.6, three items per kind,
    /// from the model's mEffectFrom point.
    /// </summary>
    public void TestDrop()
    {


        float value = UnityEngine.Random.Range(0.0f, 1f);
        if (value < 0.6f)
        {
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostExp);
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostExp);
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostExp);
        }
        value = UnityEngine.Random.Range(0.0f, 1f);
        if (value < 0.6f)
        {
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostHappy);
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostHappy);
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostHappy);
        }
        value = UnityEngine.Random.Range(0.0f, 1f);
        if (value < 0.6f)
        {
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostHungry);
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostHungry);
            DropManager.manager.showDropItem(0, 1, ai.mEffectFrom.position, DropManager.DropType.GhostHungry);
        }
    }

    /// <summary>
    /// Sets mProduceTime from the pet's retWorkingTime by run count. While working with at least
    /// one run counted, or at the limit, it takes index count - 1; otherwise it takes the next
    /// run's index. Each nType 4 skill then scales it by value / 100, so 60 with a value of 80
    /// becomes 48. Update's progress bar reads the result.
    /// </summary>
    private void UpdateWorkHourSkills(GhostData.Ghost curGhost)
    {
        int[] workingTime = TableManager.GetInstance().GetData<TableSpritePet>(curGhost.mGhostId).retWorkingTime;
        if ((curGhost.mState != GhostData.Ghost.State.Idel && curGhost.mProduceCount >= 1) || curGhost.mProduceCount >= TableManager.GetInstance().GetData<TableSpritePet>(curGhost.mGhostId).mdwLimitNumber)
        {
            curGhost.mProduceTime = workingTime[curGhost.mProduceCount - 1];
        }
        else
        {
            curGhost.mProduceTime = workingTime[curGhost.mProduceCount];
        }
        SpritePetSkill skillData = null;
        for (int i = 0; i < curGhost.mSkills.Length; ++i)
        {
            if (curGhost.mSkills[i] != 0)
            {
                skillData = TableManager.GetInstance().GetData<SpritePetSkill>(curGhost.mSkills[i]);
                if (skillData != null && skillData.nType == 4)
                {
                    if ((curGhost.mState != GhostData.Ghost.State.Idel && curGhost.mProduceCount >= 1) || curGhost.mProduceCount >= TableManager.GetInstance().GetData<TableSpritePet>(curGhost.mGhostId).mdwLimitNumber)
                    {
                        curGhost.mProduceTime *= (skillData.value / 100f);
                    }
                    else
                    {
                        curGhost.mProduceTime *= (skillData.value / 100f);
                    }
                }
            }
        }

        // The time label shows only for an idle ghost that still has runs left.
        if (curGhost.mProduceCount < TableManager.GetInstance().GetData<TableSpritePet>(curGhost.mGhostId).mdwLimitNumber && curGhost.mState == GhostData.Ghost.State.Idel)
        {

            m_WorkingTime.gameObject.SetActive(true);
            m_WorkingTime.m_Text = string.Format("{0}{1}", curGhost.mProduceTime, MainToolkit.LookUpDictionary(120816));
        }
        else
        {
            m_WorkingTime.gameObject.SetActive(false);
        }
    }



    /// <summary>
    /// Draws SceneBounds in this window's local space by borrowing the transform matrix, then
    /// restores the previous Gizmos matrix so that other gizmos are unaffected.
    /// </summary>
    void OnDrawGizmos()
    {
        Matrix4x4 oldm = Gizmos.matrix;
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(SceneBounds.center, SceneBounds.size);
        Gizmos.matrix = oldm;
    }
    /// <summary>
    /// Transforms only the min and max corners and rebuilds the box from them. With position
    /// (10,0,0), scale 2, and a box centred at 0 with size 2, the corners become 8 and 12, giving
    /// centre 10 and size 4 on x.
    /// </summary>
    Bounds ToWorldBounds(Bounds bounds)
    {

        Matrix4x4 m = transform.localToWorldMatrix;
        Vector3 min = m.MultiplyPoint(bounds.min);
        Vector3 max = transform.localToWorldMatrix.MultiplyPoint(bounds.max);
        return new Bounds((min + max) * .5f, max - min);
    }
    /// <summary>
    /// Editor menu command that reapplies the renderer clipping showGhostView performs after
    /// loading a scene.
    /// </summary>
    [ContextMenu("clip model")]
    void ClipModel()
    {
        Bounds viewRange = ToWorldBounds(SceneBounds);
        if (sceneMount)
        {
            Renderer[] renderers = sceneMount.GetComponentsInChildren<Renderer>();
            if (renderers.Length > 0)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    MainToolkit.ClipModel(viewRange, renderers[i].transform);
                }
            }
        }
    }
    /// <summary>
    /// The fill is the remaining fraction of the cooldown: with mFeedCD 30 and 15000 ms left it is
    /// 0.5. Once the end time passes, the fill drops to 0, which lets onFeedClick through again,
    /// and both static cooldown fields reset to 0.
    /// </summary>
    public void RefreshCDFillAmount()
    {
        long leftTime = m_FeedCDTime - DataManager.instance.m_PlayerDataManager.nowTime;
        if (leftTime > 0)
        {
            ghostViewFeedBt.m_SubIcon.fillAmount = 1.0f * leftTime / (mFeedCD * 1000);
        }
        else
        {
            ghostViewFeedBt.m_SubIcon.fillAmount = 0f;
            interval = 0;
            m_FeedCDTime = 0;
        }
    }

    /// <summary>
    /// Hides the global UI background while this window is enabled; OnDisable shows it again, so
    /// the two must stay paired.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        if (GRoot.Instance.m_UIBg)
        {
            GRoot.Instance.m_UIBg.SetActive(false);
        }

    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (GRoot.Instance.m_UIBg)
        {
            GRoot.Instance.m_UIBg.SetActive(true);
        }
    }

}
