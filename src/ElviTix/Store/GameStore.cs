//------------------------------------------------------------------------
// 特化商店接口调用，用于调用某个具体的商店界面和数据
// 保留老接口，需要对接的系统传进来的store表的ID即可
// 自行判断是否开启特化商店
//------------------------------------------------------------------------

using ElviTix;
using ElviTix.Social;
using ElviTix.TableUtility;
using ElviTix.Manager;
using UnityEngine;
using com.elvitix.mo.message;

namespace ElviTix.Store
{
	/// <summary>
	/// Static entry points: they map a store type to a function id, open the right shop window for
	/// a store id, and look up a store's display name.
	/// </summary>
	public class GameStore
	{
        // 获取跳转商店的窗口是否具备跳转资格
        public static uint FuncId(StoreType storeType)
        {
            // The three arena stores share one value; every store type not listed returns 0.
            switch (storeType)
            {
                case StoreType.arena1_store: // 竞技商店-新手
                case StoreType.arena2_store: // 竞技商店-中级
                case StoreType.arena3_store: // 竞技商店-高级
                    return 8388608u;
                case StoreType.hero_fragment_store:
                    return 8192u;
                case StoreType.sociaty_store: // 家族CC
                    return 131072u;
                case StoreType.artifact_store: // 神器CC
                    return 32768u;
                default:
                    return 0;
            }
        }

        // 打开商业街的跳转口
        public static void OpenStore(int storeID, WindowActor.JumpType jump, ItemPathWindow.SrcInfo sInfo)
        {
            // 钻石仓存的保证
            int chk = sInfo.priceNeed;
            // Only a price type of 6 replaces chk with the value from
            // PropShopWindow.CheckCanShopBuyGem; with no price type, or any other type, priceNeed
            // passes through unchanged.
            if (sInfo.priceType != null && sInfo.priceType.price_type == 6)
            {
                chk = PropShopWindow.CheckCanShopBuyGem((StoreType)storeID, sInfo);
            }

            // Hands the checked amount to the overload below, which records the store and opens
            // its window.
            OpenStore(storeID, jump, chk);
        }

        // 打开商业街的跳转口
        public static void OpenStore(int storeID, WindowActor.JumpType jump, int chk = 0)
        {
            // Ids 4 and 2 are recorded on ShopWindow and every other id on GoodsManager's current
            // tab, before the switch below opens anything.
            if (storeID == 4 || storeID == 2)
            {
                ShopWindow.m_StoreID = storeID;
            }
            else
            {
                GoodsManager.Instance.m_Curr_TabID = storeID;
            }

            // An id that matches no case is only recorded above, and no window opens.
            switch (storeID)
            {
                // Energy and coin ignore jump and chk and start the special goods purchase instead
                // of opening a shop window.
                case (int)StoreType.energy_store: //体力寄售
                case (int)StoreType.coin_store: //金币寄售
                    {
                        // CC需求：点击体力和金币时默认只出一次界面
                        PropShopWindow.BuySpecialGoods();
                    }
                    break;
                // Every store in this group opens the same PropShopWindow.
                case (int)StoreType.item_stre:         //竞技仓库
                case (int)StoreType.arena1_store:      //竞技商店-新手
                case (int)StoreType.arena2_store:      //竞技商店-中级
                case (int)StoreType.arena3_store:      //竞技商店-高级
                case (int)StoreType.tower_store:       // the tower's shop
                case (int)StoreType.hero_fragment_store:      // 英雄碎片商店
                case (int)StoreType.soul_sale:         //天赋商店
                case (int)StoreType.tale_sale:         //天赋商店
                case (int)StoreType.gw_sale_1:         //公会商店-新手
                case (int)StoreType.gw_sale_2:         //公会商店-普通
                case (int)StoreType.gw_sale_3:         //公会商店-中级
                case (int)StoreType.gw_sale_4:         //公会商店-高级
                case (int)StoreType.gw_sale_5:         //公会商店-新手
                case (int)StoreType.gw_sale_6:         //公会商店-普通
                case (int)StoreType.gw_sale_7:         //公会商店-中级
                case (int)StoreType.gw_sale_8:         //公会商店-高级
                    {
                        // 弹出推荐购买的时候，会判定当前弹出的商店，导致无法购买
                        if (chk > 0)
                            ShopWindow.Reset(chk);

                        // A positive chk is handed to ShopWindow.Reset before the window opens;
                        // zero or less skips that step.
                        WindowActor.m_Current.JumpToWindow(
                            "PropShopWindow",
                            jump,
                            null,
                            null);
                    }
                    break;
                // The guild and artifact stores go through RedirectToWindow, which takes one
                // argument fewer than the JumpToWindow call above.
                case (int)StoreType.sociaty_store:     //工会CC
                    {
                        if (chk > 0)
                            ShopWindow.Reset(chk);
                        WindowActor.m_Current.RedirectToWindow(
                            "SocShop",
                            jump,
                            null);
                    }
                    break;
                case (int)StoreType.artifact_store:    //神器商店
                    {
                        if (chk > 0)
                            ShopWindow.Reset(chk);
                        WindowActor.m_Current.RedirectToWindow(
                            "ArtifactShopWindow",
                            jump,
                            null);
                    }
                    break;
            }
        }

        // 获取得到当前商店的名字，记得使用多语言缓存，防止太多不必要的调用
        public static string StoreName(int storeID)
        {
            // The name is a dictionary id on the store table row; an id with no row falls back to
            // the text of entry 330003.
            ShopBase shopInfo = TableManager.GetInstance().GetData<ShopBase>(storeID);
            if (shopInfo == null)
            {
                return Strings.LookUpDictionary(330003);
            }

            return Strings.LookUpDictionary(shopInfo.name);
        }
	}
}
