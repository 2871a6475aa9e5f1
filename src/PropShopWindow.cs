/*
 * Lists the goods of the current shop, GoodsManager.m_iShopId, in a grid and passes a selection to
 * the owning window's BuyGoods. Shop 9 takes the tower path. It waits for SkyPath to sync, builds
 * its goods from the current week's TableTowerShop groups, tags each goods with the SkyPath level
 * that unlocks it, sorts by that level, and rebuilds the grid in Update when the week index
 * changes. The public statics do separate jobs: GetSyncShopGoodsPack builds the shop attribute
 * sync packet, BuySpecialGoods and LackOfMoney drive confirm dialogs for coin, energy and diamond
 * purchases, and CheckCanShopBuyGem picks a gem that a store can supply.
 */
using System.Collections.Generic;
using ElviTix.Dungeon;
using ElviTix.TableUtility;
using ElviTix.Store;
using ElviTix.Manager;
using System;
using System.Collections;
using UnityEngine;
using ElviTix;
using com.elvitix.mo.message;



public class PropShopWindow : ShopWindow
{
    public const string m_WindowName = "PropShopWindow";

  
    /// <summary>
    /// 价格变化
    /// </summary>
    public UILabel m_TxtPriceChange;

    public CurrencyCounter m_CurrencyCounter;


    /// <summary>
    /// Orders tower goods by unlock level, then by table sortId. Ties return 1 rather than 0. Both
    /// items are cast to GoodsGridItem to read their goods.
    /// </summary>
    class TowerShopCompare : IComparer<GridItem>
    {
        public int Compare(GridItem x, GridItem y)
        {
            var goodsItemA = x as GoodsGridItem;
            var goodsItemB = y as GoodsGridItem;
            var goodsObjA = goodsItemA.GetGoods();
            var goodsObjB = goodsItemB.GetGoods();

            if (goodsObjA.m_openLevelIdx != goodsObjB.m_openLevelIdx)
                return goodsObjA.m_openLevelIdx >= goodsObjB.m_openLevelIdx ? 1 : -1;

            return goodsObjA.m_tableData.sortId >= goodsObjB.m_tableData.sortId ? 1 : -1;
        }
    }

    /// <summary>
    /// Week index last used by GetTowerShopGoods. It stays 0 until a tower list is built, which
    /// keeps Update from rebuilding other shops.
    /// </summary>
    private int m_towerShopWeekIdx = 0;
    /// <summary>
    /// False while the grid is being built; Update compares weeks only once it is true.
    /// </summary>
    private bool m_bValid = false;

    /// <summary>
    /// Goods id, 1 or 2, chosen by BuySpecialGoods and read back by OnBuySpecial when the dialog
    /// answers. Because it is static, a second call before the answer overwrites it.
    /// </summary>
    public static int iBuySpecialType;
    // The special goods synced with the fixed ones: 501, the one goods GoodsObject caps by premium
    // level that the fixed list below leaves out.
    const int m_iSpecialGoodsId = 501;

    public override string WindowName
    {
        get { return m_WindowName;  }
    }

    protected override void Start()
    {
        // Building runs as a coroutine because the tower shop has to wait across frames for
        // SkyPath data.
        StartCoroutine(StartProcess());
    }

    IEnumerator StartProcess()
    {
        base.Start();

        m_bValid = false;

        GoodsGridItem curTargetItem = null;

        m_titleLabel.text = GameStore.StoreName(GoodsManager.Instance.m_iShopId);

        List<GoodsObject> currentShow;
        TableTowerShop dataTowerShop = null;
        if (GoodsManager.Instance.m_iShopId == 9)
        {
            m_TxtPriceChange.text = Strings.LookUpDictionary(240261);

            SkyPath.Instance.SyncLadderInfo();
            // Polls once per frame for as long as SkyPath.m_bDirtyInfo is set after the sync
            // request.
            while (SkyPath.Instance.m_bDirtyInfo)
            {
                yield return null;
            }
            yield return null;
            currentShow = GetTowerShopGoods(out dataTowerShop);
        }
        else
        {
            currentShow = GoodsManager.Instance.FindGoods(new GoodsShopFitler(GoodsManager.Instance.m_iShopId));
            // Shop 5 hides the price-change note. Other non-tower shops show dictionary text
            // 240091, and tower shop 9 shows 240261.
            if (GoodsManager.Instance.m_iShopId == 5)
            {
                m_TxtPriceChange.gameObject.SetActive(false);
            }
            else
                m_TxtPriceChange.text = Strings.LookUpDictionary(240091);
        }

        for (int i = 0; i < currentShow.Count; ++i)
        {
            var goods = currentShow[i];
            if (GoodsManager.Instance.m_iShopId == 9)
            {
                // Only tower goods get an unlock level here; goods of other shops keep whatever
                // m_openLevelIdx they already had.
                goods.m_openLevelIdx = TowerShopGoodsOpenIdx(dataTowerShop, goods.m_shopGroupId);
            }

            GoodsGridItem item = m_Grids.AddItem(MainToolkit.NameAs(goods.m_tableData.sortId), prefabItem) as GoodsGridItem;
            item.SetGoods(goods);

            // The goods matching ShopWindow.m_iShowTargetGoodsId is remembered so it can be
            // selected after the grid is sorted.
            if (item.GetGoods().m_tableData.id == ShopWindow.m_iShowTargetGoodsId)
                curTargetItem = item ;
        }
        if (GoodsManager.Instance.m_iShopId == 9)
            m_Grids.Reposition(false, new TowerShopCompare());
        else
            m_Grids.Reposition(false, new GridSupport.DefaultCompare());

        if (m_CurrencyCounter)
        {
            m_CurrencyCounter.SetShopId(GoodsManager.Instance.m_iShopId);
        }
        m_Grids.SelectListener = OnGoodsSelected;

        if (null != curTargetItem)
        {
            // The index is looked up after Reposition, so it reflects the sorted order.
            // OnGoodsSelected ignores its argument and reads m_SelectedItem instead.
            int iGoodsIdx = m_Grids.FindActiveIndex(curTargetItem.gameObject);
            m_Grids.Select(iGoodsIdx);
            OnGoodsSelected(0);

            // Reset to -1 so that a later opening does not jump to the same goods again.
            ShopWindow.m_iShowTargetGoodsId = -1;
        }

        m_bValid = true;

        NofityUsePockets();
    }

    void OnGoodsSelected(int idx)
    {
        AbyssGoodsItem goodsItem = m_Grids.m_SelectedItem as AbyssGoodsItem;
        // Nothing happens unless the selected item is an AbyssGoodsItem whose confirm button is
        // hidden.
        if (!goodsItem || goodsItem.m_btnConfirm.gameObject.activeSelf)
            return;

        focusGoods = goodsItem.GetGoods();
        if (!IsTowerShopGoodsOpen(focusGoods))
        {
            // Goods above the current SkyPath level show message 93 with the required level, and
            // are not bought.
            MsgCenter.ShowMessage(93, "levelNum=" + focusGoods.m_openLevelIdx);
            return;
        }

        if (focusGoods != null)
            m_refWnd.BuyGoods(focusGoods);
    }

    void OnBuyResult(int retCode, object param)
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Returns true for every window event without inspecting it.
    /// </summary>
    protected override bool OnWindowEvent(WindowActor.WindowEvent windowEvent)
    {
        return true;
    }

    protected override void Update()
    {
        // Rebuilds only once a tower list has been built, meaning the week index is non-zero, and
        // the current week index has moved on. For example, a list built for week 12 is rebuilt
        // once MoDateUtil returns 13.
        if (m_bValid && m_towerShopWeekIdx != 0 && m_towerShopWeekIdx != MoDateUtil.GetCurWeekIdx())
        {
            m_bValid = false;

            // 用于通天塔商店内的道具cell的刷新,先临时添加
            Filter<GridItem> fil = null;
            m_Grids.DestroyItem(fil);

            TableTowerShop dataTowerShop;
            // GetTowerShopGoods also stores the new week index, so the condition above turns false
            // after this rebuild.
            var currentShow = GetTowerShopGoods(out dataTowerShop);
            for (int i = 0; i < currentShow.Count; ++i)
            {
                var goods = currentShow[i];
                if (GoodsManager.Instance.m_iShopId == 9)
                {
                    goods.m_openLevelIdx = TowerShopGoodsOpenIdx(dataTowerShop, goods.m_shopGroupId);
                }

                GoodsGridItem item = m_Grids.AddItem(MainToolkit.NameAs(goods.m_tableData.sortId), prefabItem) as GoodsGridItem;
                item.SetGoods(goods);
            }

            // This reposition uses the two-bool overload instead of TowerShopCompare.
            m_Grids.Reposition(false, false);
            m_bValid = true;
        }

    }

    /// <summary>
    /// Holds goods 2 as fetched by the latest GetSyncShopGoodsPack call.
    /// </summary>
    static ElviTix.Manager.GoodsObject _TmplEnergyRecharge = null;

    /// <summary>
    /// 构造同步数据包
    /// </summary>
    /// <returns></returns>
    public static CSSyncShopAtt GetSyncShopGoodsPack()
    {
        // The shared ShopWindow.m_SyncGoodsList is rebuilt from scratch on each call.
        ShopWindow.m_SyncGoodsList.Clear();

        List<GoodsObject> lstActiveGoods =
            GoodsManager.Instance.FindGoods(new GoodsShopFitler(1));

        // Single goods are added by id beside shop 1's list: 2, 12, 21, 20, 1, 22, 502, 503 and
        // m_iSpecialGoodsId.
        _TmplEnergyRecharge = GoodsManager.Instance.FindGoods(2);
        lstActiveGoods.Add(_TmplEnergyRecharge);
        
        var SpeecialcoinCosType = GoodsManager.Instance.FindGoods(12);
        lstActiveGoods.Add(SpeecialcoinCosType);

        lstActiveGoods.Add(GoodsManager.Instance.FindGoods(21));
        var SpeecialDiamondType = GoodsManager.Instance.FindGoods(20);
        lstActiveGoods.Add(SpeecialDiamondType);

        lstActiveGoods.Add(GoodsManager.Instance.FindGoods(1));
        lstActiveGoods.Add(GoodsManager.Instance.FindGoods(22));
        lstActiveGoods.Add(GoodsManager.Instance.FindGoods(502));
        lstActiveGoods.Add(GoodsManager.Instance.FindGoods(503));
        lstActiveGoods.Add(GoodsManager.Instance.FindGoods(m_iSpecialGoodsId));


        List<GoodsObject> lstAssociationGoods =
            GoodsManager.Instance.FindGoods(new GoodsShopFitler(9));

        List<GoodsObject> lstCareerGoods =
            GoodsManager.Instance.FindGoods(new GoodsShopFitler(5));

        List<GoodsObject> lstArenaShopGOdds =
            GoodsManager.Instance.FindGoods(new GoodsShopFitler(13));

        List<GoodsObject> lstCoinShopGOdds =
            GoodsManager.Instance.FindGoods(new GoodsShopFitler(6));

        List<GoodsObject> lstTowerShopGOdds =
            GoodsManager.Instance.FindGoods(new GoodsShopFitler(18));

        List<GoodsObject> lstSkyShopGOdds =
            GoodsManager.Instance.FindGoods(new GoodsShopFitler(20));

        lstActiveGoods.AddRange(lstAssociationGoods);
        lstActiveGoods.AddRange(lstCareerGoods);
        lstActiveGoods.AddRange(lstArenaShopGOdds);
        lstActiveGoods.AddRange(lstCoinShopGOdds);
        lstActiveGoods.AddRange(lstTowerShopGOdds);
        lstActiveGoods.AddRange(lstSkyShopGOdds);

        // Shops 21 to 28 inclusive, eight shops in all, are added by this loop.
        for (int i = 21; i <= 28; ++i)
        {
            List<GoodsObject> bagGoods = GoodsManager.Instance.FindGoods(new GoodsShopFitler(i));
            lstActiveGoods.AddRange(bagGoods);
        }
        // Only goods with an m_shopAttTable are synced; the rest are dropped here.
        for (int i = 0; i < lstActiveGoods.Count; i++)
        {
            var shopAttTable = lstActiveGoods[i].m_shopAttTable;
            if (shopAttTable != null)
            {
                ShopWindow.m_SyncGoodsList.Add(lstActiveGoods[i]);
            }
        }

        // 标记同步商店中品阶和数量属性到服务器
        int[] syncIDTable =
            {
                1, 2
            };

        CSSyncShopAtt packSyncShop = PacketDistributed.CreatePacket(MessageID.CSSyncShopAtt) as CSSyncShopAtt;

        for (int i = 0; i < ShopWindow.m_SyncGoodsList.Count; ++i)
        {
            // Each synced goods contributes one attribute object, built for attribute ids 1 and 2.
            packSyncShop.AddShopAttIDArray(ShopWindow.m_SyncGoodsList[i].BuildAttObj(syncIDTable));
        }

        return packSyncShop;
    }

    public static void BuySpecialGoods()
    {
        GoodsObject goods = null;
        // Only coin_store and energy_store start a purchase. Any other store id leaves
        // iBuySpecialType unchanged and shows nothing.
        switch ((StoreType)ShopWindow.m_iStoreID)
        {
            case StoreType.coin_store:
                {
                    iBuySpecialType = 1;
                    goods = GoodsManager.Instance.FindGoods(1);
                    // The dialog receives the coin amount and the diamond price of goods 1 as
                    // named parameters.
                    MsgCenter.ShowMessage(176, OnBuySpecial, "coinNum=" + goods.m_iGoodsNum,
                        "diamNum=" + goods.m_GoodsPrice.price);

                }
                break;
            case StoreType.energy_store:
                {
                    iBuySpecialType = 2;
                    goods = GoodsManager.Instance.FindGoods(2);
                    // The energy price is rounded up before display, for example 12.3 becomes 13.
                    int priceNum = Mathf.CeilToInt(goods.m_GoodsPrice.num) ;
                    MsgCenter.ShowMessage(5063, OnBuySpecial, "priceNum=" + priceNum);
                }
                break;
        }
    }

    static bool OnBuySpecial(int iResult)
    {
        // Dialog results 1 and 3 both buy goods iBuySpecialType; the method returns false in every
        // case.
        if (iResult == 1 || iResult == 3)
        {
            GoodsManager.Instance.BuyGoods(PropShopWindow.iBuySpecialType, OnBuySpecialRet);
            return false;
        }
        return false;
    }

    static void OnBuySpecialRet(int retCode, object param)
    {
        // A code of 0 shows message 311; any other code is shown as a message id in its own right.
        if (retCode == 0)
        {
            MsgCenter.ShowMessage(311);
        }else
            MsgCenter.ShowMessage(retCode);
    }

    public static void LackOfMoney(Currency currency)
    {
        var curType = currency.currence_type;
        // Currency types that are not listed fall through and show nothing.
        switch ((CurrencyType)curType)
        {
            case CurrencyType.coin:
                // The shortfall is the price minus the current balance, with the balance cast to
                // int first. For example, a price of 500 with 320 coins asks for 180.
                BuyCoin(currency.price - (int)PlayerManager.GetInstance().CurCoins);
                break;

            case CurrencyType.diamond:
                BuyDiamond(currency.price - (int)PlayerManager.GetInstance().CurDiamonds);
                break;

            case CurrencyType.dragonCoin:
                MsgCenter.ShowMessageIgnoreSame(58);
                break;

            case CurrencyType.arenaPoint:
                MsgCenter.ShowMessage(70);
                break;

            case CurrencyType.yanHuoBi:
                MsgCenter.ShowMessage(10001);
                break;

            case CurrencyType.gang_feat:
                MsgCenter.ShowMessageIgnoreSame(167);
                break;

            case CurrencyType.arenaGod:
                MsgCenter.ShowMessageIgnoreSame(267);
                break;

            case CurrencyType.sheli:
                MsgCenter.ShowMessageIgnoreSame(1006);
                break;

            case CurrencyType.qiangZheBi:
                MsgCenter.ShowMessageIgnoreSame(344);
                break;
            case CurrencyType.chuanqiBi:
                MsgCenter.ShowMessageIgnoreSame(352);
                break;
            case CurrencyType.wanlingjinghua:
                MsgCenter.ShowMessageIgnoreSame(365);
                break;

        }

    }

    static bool OnBuyCoinConfirm(int index)
    {
        if (index == 1)
        {
            // Button 1 buys goods 1 and reports the result through OnBuySpecialRet.
            GoodsManager.Instance.BuyGoods(1, OnBuySpecialRet);
            return false;
        }
        return false;
    }

    static bool OnBuyDiamConfirm(int index)
    {
        if (index == 1)
        {
            // Button 1 opens RechargeWindow as a popup instead of buying directly.
            WindowActor.Instance.RedirectToWindow("RechargeWindow", WindowActor.JumpType.popup);
            return false;
        }
        return false;
    }

    public static void BuyDiamond(int iLack)
    {
        // lackNum is declared before message 7 opens, so it is already in the pool when the dialog
        // shows.
        UIParamsPool.Instance.Declare("lackNum", iLack);
        MsgCenter.ShowMessage(7, OnBuyDiamConfirm);
    }

    public static void BuyCoin(int iLack)
    {
        UIParamsPool.Instance.Declare("lackNum", iLack);
        MsgCenter.ShowMessage(6, OnBuyCoinConfirm);
    }

    List<GoodsObject> GetTowerShopGoods(out TableTowerShop towerShop)
    {
        List<GoodsObject> currentShow = null;
        int iCurWeekIdx = MoDateUtil.GetCurWeekIdx();
        // Stored before the table lookup, so Update sees the new week even if the lookup fails.
        m_towerShopWeekIdx = iCurWeekIdx;
        towerShop = TableManager.GetInstance().GetData<TableTowerShop>(iCurWeekIdx);
        if (towerShop == null)
        {
            LogManager.GetInstance().LogError("没有找到通天塔商店相应的配表信息:id" + iCurWeekIdx);
            // A missing week row returns null, not an empty list.
            return null;
        }

        List<int> lstIds = new List<int>();
        // Ids from the awardIdSecret group come first, then those of each openLevel group; missing
        // groups are skipped.
        var data = TableManager.GetInstance().GetData<ShopGroup>(towerShop.awardIdSecret);
        if (data != null)
            lstIds.AddRange(data.id);

        for (int i = 0; i < towerShop.openLevel.Length; ++i)
        {
            data = TableManager.GetInstance().GetData<ShopGroup>(towerShop.openLevel[i]);
            if (data != null)
                lstIds.AddRange(data.id);
        }
        currentShow = GoodsManager.Instance.FindGoods(new GoodsShopIdFitler(lstIds, false));

        return currentShow;
    }

    /// <summary>
    /// openLevel and pass are read as parallel arrays. The result is the pass value paired with the
    /// first openLevel group that contains itemId. Ids in the awardIdSecret group, ids found
    /// nowhere, and a missing secret group all give 0. For example, openLevel {11, 12} and pass {5,
    /// 10} with itemId in group 12 return 10.
    /// </summary>
    int TowerShopGoodsOpenIdx(TableTowerShop towerShop, int itemId)
    {
        List<int> lstIds = new List<int>();

        ShopGroup data = TableManager.GetInstance().GetData<ShopGroup>(towerShop.awardIdSecret);
        if(data == null)
            return 0;
        lstIds.AddRange(data.id);
        if (lstIds.Contains(itemId))
            return 0 ;

        for (int i = 0; i < towerShop.openLevel.Length; ++i)
        {
            lstIds.Clear();

            data = TableManager.GetInstance().GetData<ShopGroup>(towerShop.openLevel[i]);
            if(data == null)
                continue;

            lstIds.AddRange(data.id);
            if (lstIds.Contains(itemId))
                return towerShop.pass[i];
        }

        return 0;
    }

    public static bool IsTowerShopGoodsOpen(GoodsObject goods)
    {
        int curLevel = (int) SkyPath.Instance.m_iCurLevel; // 最新开启的层数
        int openLevel = goods.m_openLevelIdx; // 此商品开放层数
        // For example, a current level of 8 opens goods tagged 5 but not goods tagged 10.
        return curLevel >= openLevel;
    }

    /// <summary>
    /// 查看是否足够抵抗一份宝石的消耗
    /// </summary>
    /// <param name="lackStore"></param>
    /// <param name="itemSrc">指定获取的道具ID</param>
    /// <returns>ret 为0, 则表示非gem, 则有问题...</returns>
    public static int CheckCanShopBuyGem(StoreType lackStore, ItemPathWindow.SrcInfo itemSrc)
    {
        // Stays 0 and is returned when no goods in the store matches.
        int gemId = 0;
        List<GoodsObject> currentShow = GoodsManager.Instance.FindGoods(new GoodsShopFitler((int)lackStore));
        string gemCfg = MainToolkit.ConstString(251);
        // The constant has two ';'-separated parts: a comma list of gem ids and a comma list of
        // numbers, paired by index.
        string[] strItemNum = gemCfg.Split(';');
        List<int> gemIDs = new List<int>(MainToolkit.StringToIntArray(strItemNum[0], ',', true));
        List<int> gemNums = new List<int>(MainToolkit.StringToIntArray(strItemNum[1], ',', true));
        for (int i = 0; i < currentShow.Count; ++i)
        {
            int idx = gemIDs.IndexOf(currentShow[i].m_tableData.id);

            // With an equipment part, a listed gem matches when its paired number equals
            // EquipPart; other goods match by their store table's equipPart. isOtherJob accepts
            // the first candidate in either case. For example, ids 100,101 with numbers 1,2 and an
            // EquipPart of 2 return 101 if the store sells it.
            if (itemSrc.EquipPart != 0)
            {
                if (-1 != idx) // 只有在神界限时商店能查到这个道具
                {
                    if(itemSrc.isOtherJob || gemNums[idx] == itemSrc.EquipPart)
                        return gemIDs[idx]; // 如果是副职业, 则为输出第一个宝石
                }
                if (currentShow[i].m_itemStoreTable != null) // 其他
                {
                    if (itemSrc.isOtherJob || currentShow[i].m_itemStoreTable.equipPart == itemSrc.EquipPart)
                        return currentShow[i].m_tableData.id; // 如果是副职业, 则为输出第一个宝石
                }
            }
            else
            {
                // Without an equipment part, any listed gem is returned, and so is any goods whose
                // store table grade equals ItemGrade.
                if (idx != -1 || (currentShow[i].m_itemStoreTable != null && currentShow[i].m_itemStoreTable.grade == itemSrc.ItemGrade))
                    return currentShow[i].m_tableData.id; // 只有在神界限时商店能查到这个道具
            }
        }
        return gemId;
    }
}
