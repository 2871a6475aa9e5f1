/*
 * Runs a sale window of slots, each offering one item at a current price, plus a paid refresh and
 * an energy reward for buying enough slots. Start copies shop ids, prices, bought flags and the
 * reward flag from SyncSaleManager, then Reload fills each slot through the ActivitySales and
 * ItemBase tables. A slot click hands its id and price to SyncSaleManager and opens the pop-up.
 * The refresh button spends diamonds through CSRefreshSale, then a coroutine spins a reel per
 * unbought slot before Reload redraws, while Update fades the reels each frame. The reward button
 * sends CSSaleReward once three slots are bought.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class ActivitySalesWindow : WindowActor
{
    public const string ClassName = "ActivitySalesWindow";
    // The window stack and this window's state under the names the handlers use.
    WindowStack _Actor { get { return WindowStack.instance; } }
    WindowStatement windowSt { get { return statement; } }
    /// <summary>
    /// Bought-slot count needed for the reward; OnDrag, Reload and UpdateRewardInfo test the same
    /// threshold as a literal 3.
    /// </summary>
    [System.NonSerialized]
    public const int MaxBuyCount = 3;
    /// <summary>
    /// Same table id Start reads the refresh price from.
    /// </summary>
    [System.NonSerialized]
    public const int ConstIdReloadPrice = 158;
    /// <summary>
    /// Same table id UpdateRewardInfo reads the reward amount from.
    /// </summary>
    [System.NonSerialized]
    public const int ConstIdPowerReward = 161;
    public override string name { get { return ClassName; } }

    //window  widget
    public UIPanel m_SalesView;
    public ButtonAgent[] m_SalesCommodity;
    public ButtonAgent m_BtnReload;
    public ButtonAgent m_BtnGoBag;
    public UISprite[] m_Sprite_SoldOut;
    public UISprite[] m_SprFragIcon;
    public UILabel[] m_OriPrice;
    public UILabel[] m_CurPrice;
    public UILabel m_SalesDescribe;
    public UILabel m_Label_PayforReload;
    public ActivitySalePopWindow m_ActivitySalePop;

    public Transform m_Wheel;
    public Transform[] m_TrurItem;
    public Transform[] m_ItemInfo;
    public Artascope[] m_RefreshArtascope;
    public FadeEffect[] m_RollEffect;
    public Transform[] m_Price;
    /// <summary>
    /// Passed to MainToolkit.FactorValue together with the reel's remaining fraction in
    /// OnRefreshScrollProcess.
    /// </summary>
    public float rollEmptyPercent = 0.3f;
    /// <summary>
    /// Lowest alpha a reel is drawn with while spinning fast.
    /// </summary>
    public float rollMinAlpha = 0.3f;
    /// <summary>
    /// Extra full turns per spin; with 3 a reel turns 1080 degrees plus the angle to its landing
    /// face.
    /// </summary>
    public int cycle = 3;
    /// <summary>
    /// Phase lengths of each reel's rotation; the coroutine waits their sum, 0.5 + 2 + 1 = 3.5 s by
    /// default, before revealing items.
    /// </summary>
    public float rollSpeedUpTime = 0.5f;
    public float rollAvgTime = 2f;
    public float rollSlowDownTime = 1f;

    public ButtonAgent m_AddPower;
    public Transform m_RewardInfor0;
    public UISprite m_RewardTween;
    public FadeEffect m_RewardEffect;
    public UILabel Label_RewardInfor1;
    public UILabel Label_RewardInfor0;
    public UILabel m_AddPowerLabel;
    public UILabel m_remainRefreshTimes;
    public UILabel m_NumDiamond;
    /// <summary>
    /// Diamonds charged per refresh, read in Start.
    /// </summary>
    private int m_SalePrice;

    //control status
    public List<BagData.Item> m_ItemList = new List<BagData.Item>();                // by list in box, 从0开始
    public List<int> m_ItemIndexList = new List<int>();           // by ptid
    public List<int> m_CurPriceList = new List<int>();            // by current price
    /// <summary>
    /// Summing this list gives the bought count that each threshold check in this class uses.
    /// </summary>
    public List<int> m_GoodIsBuys = new List<int>();              // 0 未买       1 已买
    private int m_Page = 1;
    /// <summary>
    /// 0 while the reward is unclaimed; UpdateRewardInfo and BtnAddPower_Click branch on it.
    /// </summary>
    public int m_IsGetReward = 0;
    /// <summary>
    /// Rebuilt by Reload, one entry per slot; slots without a button stay null.
    /// </summary>
    public ItemBase[] items;
    public ActivitySales[] ItemIndex;

    protected override void Start()
    {
        base.Start();

        m_ActivitySalePop.gameObject.SetActive(false);
        m_Wheel.gameObject.SetActive(false);
        
        // Keeps the diamond label in step with player changes; OnDestroy removes the same handler.
        PlayerManager.GetInstance().PlayerStatusChanged.Add(onPlayerDataChange);
        
        for (int i = 0; i < m_SalesCommodity.Length; i++)
        {
            if(m_SalesCommodity[i])
                m_SalesCommodity[i].m_ClickCallback = OnSalesCommodity_Click;        
        }

        m_BtnReload.m_ClickCallback = OnSalesReload_Click;
        m_BtnGoBag.m_ClickCallback = BtnBag_Click;
        m_AddPower.m_ClickCallback = BtnAddPower_Click;

        UIEventListener.Get(m_SalesView.gameObject).onDrag += OnDrag;    
 
        // Get the const diamond
        ConstDefinition constDefine = TableManager.GetInstance().GetData<ConstDefinition>(158);
        // Without the price entry Start stops here, so no slot is filled and no reward info shown.
        if (constDefine == null)
            return;
        m_SalePrice = constDefine.iValue;
        m_Label_PayforReload.text = m_SalePrice.ToString();

        // Reload reads these lists by slot index, so each must hold an entry for every slot.
        m_ItemIndexList = SyncSaleManager.shops;
        m_CurPriceList = SyncSaleManager.prices;
        m_GoodIsBuys = SyncSaleManager.isBought;
        m_IsGetReward = SyncSaleManager.IsGetReward;
        Reload();

        UpdateRewardInfo();

        SyncSaleManager.UpdateRedRemain(m_Page);
    }

    protected override void Update()
    {
        OnRefreshScrollProcess();
    }

    void OnDrag(GameObject go, Vector2 delta)
    {
        if (m_SalesView != null)
        {
            // The reward glow shows only while inside the scroll view and with at least three
            // slots bought; out of view it is hidden either way.
            int isBuyCount = 0;
            for (int i = 0; i < m_GoodIsBuys.Count; ++i) 
            {
                isBuyCount += m_GoodIsBuys[i];
            }
            if (!m_SalesView.IsVisible(m_RewardEffect.transform.position))
            {
                m_RewardEffect.alpha = 0;
                m_RewardEffect.gameObject.SetActive(false);
            }
            else
            {
                if (isBuyCount >= 3)
                {
                    m_RewardEffect.gameObject.SetActive(true);
                    m_RewardEffect.alpha = 1f;
                }
            }
        }
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();

        PlayerManager.GetInstance().PlayerStatusChanged.Remove(onPlayerDataChange);
    }

    protected override bool OnWindowEvent(WindowEvent WindowEvent)
    {
        switch (WindowEvent)
        {
            case WindowEvent.onGainedFocus:
                break;
            case WindowEvent.onLostFocus:
                break;
        }
        return true;
    }

    void onPlayerDataChange(int type, object param = null)
    {
        // Only status type 1004 refreshes the diamond label.
        if (type == 1004) 
        {
            m_NumDiamond.text = PlayerManager.GetInstance().diamond.ToString();
        }
    }

    void OnSalesCommodity_Click(GameObject go)
    {
        // Index is 1-based, so -1 marks a click from a button outside the array; the third button
        // gives Index 3 and reads list entry 2.
        int Index = -1;
        for (int i = 0; i < m_SalesCommodity.Length; i++)
        {
            if (m_SalesCommodity[i] && m_SalesCommodity[i].gameObject == go)
            {
                Index = i + 1;
                break;
            }
        }
        if (Index < 0)
            return;

        // Clicks are ignored unless this window is the active one.
        if (windowSt != WindowStatement.active)
            return;

        // The pop-up reads shop id and price from SyncSaleManager and its slot from m_Selected, so
        // all three are set before UpdateGoodsInfo.
        SyncSaleManager.shopID = m_ItemIndexList[Index-1];
        SyncSaleManager.curPrice = m_CurPriceList[Index - 1];
        ActivitySalePopWindow.m_Selected = Index-1;
        m_ActivitySalePop.UpdateGoodsInfo();

        m_ActivitySalePop.gameObject.SetActive(true);
    }

    public void Reload()
    {
        ItemIndex = new ElviTix.TableUtility.ActivitySales[m_SalesCommodity.Length];
        items = new ElviTix.TableUtility.ItemBase[m_SalesCommodity.Length];
        for (int i = 0; i < m_SalesCommodity.Length; ++i)
        {
            if (!m_SalesCommodity[i])
                continue;

            m_SalesCommodity[i].m_Icon.gameObject.SetActive(true);
            // The slot's shop id gives an ActivitySales row, whose itemID then gives the ItemBase
            // row with icon and name.
            ItemIndex[i] = (ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ActivitySales), m_ItemIndexList[i])) as ActivitySales;
            items[i] = (ElviTix.TableUtility.TableManager.GetInstance().GetDataByKey(typeof(ItemBase), ItemIndex[i].itemID)) as ItemBase;

            GHelper.setSprite(m_SalesCommodity[i].m_Icon, items[i].itemIcon);
            GHelper.setSprite(m_SalesCommodity[i].m_SubIcon, Formatter.ReflectItemBaseBoxSpr(items[i]));
            m_SalesCommodity[i].m_Label.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(items[i].itemNameId));
            m_SalesCommodity[i].m_SubTitle.text = ItemIndex[i].onsaleCount.ToString();
            // Bought slots show the sold-out sprite and disable their button.
            if (m_GoodIsBuys[i] == 1)
            {
                m_Sprite_SoldOut[i].gameObject.SetActive(true);
                m_SalesCommodity[i].enabled = false;
            }
            else
            {
                m_Sprite_SoldOut[i].gameObject.SetActive(false);
                m_SalesCommodity[i].enabled = true;
            }

            // Item types 2 and 3 also show the extra icon.
            if (items[i].itemType == 2 || items[i].itemType == 3)
            {
                m_SprFragIcon[i].gameObject.SetActive(true);
            }
            else
            {
                m_SprFragIcon[i].gameObject.SetActive(false);
            }

            m_OriPrice[i].text = ItemIndex[i].origPrice.ToString();
            m_CurPrice[i].text = m_CurPriceList[i].ToString();
        }

        //reload button
        {
            int isBuyCount = 0;
            for (int i = 0; i < m_GoodIsBuys.Count; ++i)
            {
                isBuyCount += m_GoodIsBuys[i];
            }
            // Refresh is disabled once three slots are bought; otherwise it is enabled while
            // nextRefreshTime is below ConstInteger(400).
            if (isBuyCount >= 3)
            {
                m_BtnReload.enabled = false;
            }
            else
                m_BtnReload.enabled = SyncSaleManager.nextRefreshTime < MainToolkit.ConstInteger(400);
        }

        m_NumDiamond.text = PlayerManager.GetInstance().diamond.ToString();
        // Shows ConstInteger(400) minus nextRefreshTime; a limit of 5 with nextRefreshTime 2
        // enables the button and shows 3.
        m_remainRefreshTimes.text = string.Format(Strings.LookUpDictionary(120983), MainToolkit.ConstInteger(400) - SyncSaleManager.nextRefreshTime);
    }

    public void UpdateRewardInfo()
    {
        // 判断当前精力奖励是领取状态
        if (m_IsGetReward == 0) 
        {
            // Unclaimed: the claim panel shows; any other value shows only the claimed text.
            m_RewardInfor0.gameObject.SetActive(true);
            Label_RewardInfor1.gameObject.SetActive(false);
            // 获取通定义
            ConstDefinition constDefinition = TableManager.GetInstance().GetData<ConstDefinition>(161);
            // A missing entry returns before the texts and the glow are updated.
            if (constDefinition == null) 
                return;
            m_AddPowerLabel.text = constDefinition.iValue.ToString();
            int isBuyCount = 0;
            TweenRotation tween = m_RewardTween.gameObject.GetComponent<TweenRotation>();
            for (int i = 0; i < m_GoodIsBuys.Count; ++i)
            {
                isBuyCount += m_GoodIsBuys[i];
            }
            // Three bought starts the rotation and glow; fewer stops and hides them, each only
            // when the TweenRotation exists.
            if (isBuyCount >= 3)
            {
                Label_RewardInfor0.text = TableManager.GetInstance().GetData<Dictionary>(120584)._Content.ToString();
                if (tween != null)
                {
                    tween.enabled = true;
                    tween.Play(true);

                    m_RewardEffect.gameObject.SetActive(true);
                    m_RewardEffect.alpha = 1;
                }
            }
            else
            {
                Label_RewardInfor0.text = TableManager.GetInstance().GetData<Dictionary>(120582)._Content.ToString();
                if (tween != null)
                {
                    m_RewardEffect.alpha = 0;
                    m_RewardEffect.gameObject.SetActive(false);

                    tween.enabled = false;
                }
            }
        }
        else 
        {
            m_RewardInfor0.gameObject.SetActive(false);
            Label_RewardInfor1.gameObject.SetActive(true);
            Label_RewardInfor1.text = TableManager.GetInstance().GetData<Dictionary>(120583)._Content.ToString();
        }
    }

    void BtnBag_Click(GameObject go)
    {
        // BagWindow's state is reset with these arguments before the jump.
        BagWindow.Reset(0, 0, null, new int[] {1, 2, 7, 3});
        _Actor.JumpToWindow("BagWindow");
    }
    void BtnAddPower_Click(GameObject go)
    {
        // Acts only while the reward is unclaimed and its panel is showing.
        if (m_IsGetReward == 0 && m_RewardInfor0.gameObject.activeSelf)
        {
            int count = 0;
            for (int i = 0; i < m_GoodIsBuys.Count; ++i)
            {
                count += m_GoodIsBuys[i];
            }
            // Too few purchases shows message 212 instead of sending the request.
            if (count < MaxBuyCount)
            {
                MsgCenter.ShowMessageIgnoreSame(212);
                return;
            }
            CSSaleReward req = (PacketDistributed.CreatePacket(MessageID.CSSaleReward)) as CSSaleReward;
            MainToolkit.requestMsg.Request(req, MessageID.SCSaleReward, SaleRewardProcess);
        }
    }

    void SaleRewardProcess(int code, object value)
    {
        // On code 0, the reward amount and current energy are declared under named keys before
        // message 50 shows.
        if (code == 0)
        {
            UIParamsPool.Current.Declare("getEnergyNum", UIStat.Instance.energyReward);
            UIParamsPool.Current.Declare("EnergyNum", (int)PlayerManager.GetInstance().energy);
            MsgCenter.ShowMessage(50);
        }
    }

    void OnSalesReload_Click(GameObject go)
    {
        //check costDiamond insufficient
        if (m_SalePrice > (int)PlayerManager.GetInstance().diamond)
        {
            PropShopWindow.BuyDiamond(m_SalePrice - (int)PlayerManager.GetInstance().diamond);
            return;
        }

        CSRefreshSale req = (PacketDistributed.CreatePacket(MessageID.CSRefreshSale)) as CSRefreshSale;
        MainToolkit.requestMsg.Request(req, MessageID.SCRefreshSale, RefreshSaleProcess);
    }

    /// <summary>
    /// On success, colliders are disabled so nothing can be clicked while the reels spin;
    /// PlayRefreshSaleEffect turns them back on when the reels stop.
    /// </summary>
    void RefreshSaleProcess(int code, object value)
    {
        // Non-zero codes leave the window unchanged.
        if (code == 0)
        {
            m_BtnGoBag.GetComponent<BoxCollider>().enabled = false;
            m_BtnReload.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < m_SalesCommodity.Length; ++i)
            {
                m_SalesCommodity[i].GetComponent<BoxCollider>().enabled = false;
            }
            StartCoroutine(PlayRefreshSaleEffect());
        }
    }

    /// <summary>
    /// Turns each reel's remaining rotation into a fade: the roll effect shows with alpha equal to
    /// the adjusted fraction, and the reel gets 1 minus it, never below rollMinAlpha.
    /// </summary>
    void OnRefreshScrollProcess()
    {
        if (m_RollEffect != null)
        {
            for (int i = 0; i < m_RollEffect.Length; ++i)
            {
                bool active;
                // A missing reel, or one whose controller is not a PhysicalRoate, counts as 0,
                // which hides its effect.
                Artascope.PhysicalRoate roate = i >= m_RefreshArtascope.Length || !m_RefreshArtascope[i] ? null : m_RefreshArtascope[i].m_StateController as Artascope.PhysicalRoate;
                float percent = roate != null ? roate.remainDegrees / roate.destDegrees : 0f;  // 当前剩余旋转角度百分比
                percent = Mathf.Clamp01(MainToolkit.FactorValue(rollEmptyPercent, 1f, percent));
                if (m_RollEffect[i])
                {
                    active = percent != 0;
                    // SetActive is called only when the current state differs from the wanted one.
                    if (m_RollEffect[i].gameObject.activeSelf ^ active)
                    {
                        m_RollEffect[i].gameObject.SetActive(active);
                    }
                    if (active)
                    {
                        m_RollEffect[i].alpha = percent;
                    }
                    // Fraction 0.8 gives effect alpha 0.8 and reel alpha max(0.3, 0.2) = 0.3; at 0
                    // the reel is fully opaque.
                    float percentalpha = Mathf.Max(rollMinAlpha, 1f - percent);
                    if (m_RefreshArtascope[i])
                    {
                        m_RefreshArtascope[i].m_RunningAlpha = percentalpha;
                    }
                }
            }
        }
    }

    IEnumerator PlayRefreshSaleEffect() 
    {
        RefreshSaleItems(false);//刷新道具的显示
        // Waits the same three phase lengths each reel was given, so the reels should have
        // stopped.
        yield return new WaitForSeconds(rollSpeedUpTime + rollAvgTime + rollSlowDownTime);

        m_Wheel.gameObject.SetActive(false);//转轮隐藏
        // m_ItemInfo, m_GoodIsBuys and m_Price share index i, so each must be at least as long as
        // m_TrurItem.
        for(int i=0; i<m_TrurItem.Length;i++)
        {
            m_TrurItem[i].gameObject.SetActive(true);
            m_ItemInfo[i].gameObject.SetActive(true);
            // Only unbought slots were rolled, so only their prices animate in.
            if(m_GoodIsBuys[i] == 0)
            {
                TweenCtrl tween = m_Price[i].GetComponent<TweenCtrl>();
                if (null != tween)
                {
                    tween.Play(TweenCtrl.PlayMode.forward);
                }
            }
        }
        m_BtnGoBag.GetComponent<BoxCollider>().enabled = true;
        m_BtnReload.GetComponent<BoxCollider>().enabled = true;
        for (int i = 0; i < m_SalesCommodity.Length; ++i)
        {
            m_SalesCommodity[i].GetComponent<BoxCollider>().enabled = true;
        }

        // Reload reruns the reload-button rule and re-enables the slot buttons.
        Reload();//显示出售的道具
    }

    // reload surface items
    void RefreshSaleItems(bool CycleTop)
    {
        // Bought slots keep their item visible and hide their reel; unbought slots hide the item
        // and spin.
        m_Wheel.gameObject.SetActive(true);

        for (int i = 0; i < m_TrurItem.Length; i++)
        {
            if (m_GoodIsBuys[i] == 1)
            {
                m_TrurItem[i].gameObject.SetActive(true);
                m_ItemInfo[i].gameObject.SetActive(true);
            }
            else
            {
                m_TrurItem[i].gameObject.SetActive(false);
                m_ItemInfo[i].gameObject.SetActive(false);
            }
        }

        for (int i=0; i<m_RefreshArtascope.Length; ++i)
        {
            if (m_GoodIsBuys[i] == 1)
            {
                m_RefreshArtascope[i].gameObject.SetActive(false);
            }
            else
            {
                // When items covers fewer slots than there are reels, the landing face gets no
                // sprite and no bit.
                bool hasItem = items != null && i < items.Length;
                m_RefreshArtascope[i].ResetSurfaceFront();
                int partialbits = 0;    // 图集换变的循环位号
                List<int> uns = new List<int>();
                // Collects surfaces not at front so the landing face starts out of view; at least
                // one is needed, since Random.Range(0, 0) returns 0 and uns[0] would then throw.
                for (int j = m_RefreshArtascope[i].surfaceCount - 1; j >= 0; --j)
                {
                    if (!m_RefreshArtascope[i].IsFrontSurface(j))
                    {
                        uns.Add(j);
                    }
                }
                int rndIndex = uns[Random.Range(0, uns.Count)];
                uns.Remove(rndIndex);
                ArtascopeSurface sur = m_RefreshArtascope[i].SurfaceAt(rndIndex);
                if (hasItem)
                {
                    GHelper.setSprite(sur.m_Sprite, items[i].itemIcon);
                    if (sur.m_Sprite2)
                    {
                        GHelper.setSprite(sur.m_Sprite2, Formatter.ReflectItemBaseBoxSpr(items[i]));
                    }
                    // The index is masked to 0 to 31 so the shift stays inside an int; the mask
                    // goes to both sprite calls below.
                    partialbits |= (1 << (rndIndex & 0x1f));
                }
                else if (items == null)
                {
                    // With no items array, a fixed sprite marks the landing face.
                    GHelper.setSprite(sur.m_Sprite, "general.greenadd");
                    partialbits |= (1 << (rndIndex & 0x1f));
                }
                m_RefreshArtascope[i].SetSameAtlasWith(rndIndex, CycleTop, partialbits);
                m_RefreshArtascope[i].RandomSurfaceSprite(CycleTop, partialbits);
                // Spin is the angle to bring that face to front plus cycle full turns; delta 90
                // with cycle 3 gives 1170 degrees.
                float delta = m_RefreshArtascope[i].DeltaAngleToFront(rndIndex, 1);
                m_RefreshArtascope[i].StartRotate(new Artascope.PhysicalRoate(delta + 360f * cycle, rollSpeedUpTime, rollAvgTime, rollSlowDownTime));
            }
        }

        AudioSystem.Instance.play(187, null, AudioSystem.SwitchType.Fade, null);
    }
}
