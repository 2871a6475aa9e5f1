/// <summary>
/// CC通用数据管理
/// 跨窗口的通用数据应该都可以集中放在该脚本
/// 
/// 冲销活动剩余的次数
/// 
/// 同步神秘商店相关协议
/// </summary>
using System;
using System.Collections.Generic;
using ElviTix.Manager;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using ElviTix.Store;

/// <summary>
/// All state is static; the single instance only wraps listener registration on the shared
/// m_Callback.
/// </summary>
public class SyncSaleManager
{
    public static int m_AddPower;               //体力待领取
    /// <summary>
    /// Event 256 is the one that UpdateRedRemain and SalesCallback fire.
    /// </summary>
    public static CallbackToolkit m_Callback = new CallbackToolkit();   // 接收回调通知

    //===========================================================    
    // 同步神秘商店相关，按照表格排序的
    public static List<int> m_GoodsID   = new List<int>();
    /// <summary>
    /// Filled together with m_GoodsID by UpdateSyncSale; zero ids are dropped from m_GoodsID only,
    /// not from this list or the states.
    /// </summary>
    public static List<int> m_GoodsSeed = new List<int>();
    public static List<int> m_GoodsState = new List<int>();

    /// <summary>
    /// Set to the next 05:00 when the red flag becomes 1, and saved under SalesNextRemainTime; it
    /// is a default DateTime when nothing is saved.
    /// </summary>
    public static DateTime m_RefreshTime = new DateTime();
    // 保存属性
    public static int m_IsRedRemain = 0;
    /// <summary>
    /// The keys include the player's id and account, so each player on the device keeps separate
    /// saved values.
    /// </summary>
    public static string SalesIsRedRemain { get { return string.Format("{0}.{1}.SalesIsRedRemain", PlayerManager.GetInstance().mID, PlayerManager.GetInstance().mAccount); } }
    public static string SalesNextRemainTime { get { return string.Format("{0}.{1}.SalesNextRemainTime", PlayerManager.GetInstance().mID, PlayerManager.GetInstance().mAccount); } }
    
    public static int IsRedRemain { get { return m_IsRedRemain; } }         // 判断是否是总体为红
    public static int ActivityFlag { get { return m_ActivityFlag; } }       // 神秘商店激活状态
    //===========================================================   


    public static List<int> GoodsID { get { return m_GoodsID; } }
    public static List<int> GoodsSeed { get { return m_GoodsSeed; } }
    public static List<int> GoodsState { get { return m_GoodsState; } }
    /// <summary>
    /// shops and isBought are second names for the id and state lists; prices, IsSaleStateList and
    /// IsGetReward below do the same for the seeds, the states and m_PowerRemain.
    /// </summary>
    public static List<int> shops { get { return m_GoodsID; } }
    public static List<int> isBought { get { return m_GoodsState; } }
    public static int PowerRemain { get { return m_PowerRemain; } }
    /// <summary>
    /// 体力领取状态
    /// </summary>
    public static int NotGetState { get { return m_NotGetState; } }

    /// <summary>
    /// 继续同步神秘商店的次数
    /// 来源与礼包赠送
    /// </summary>
    public static int m_PowerRemain = 0;          //活动获取的领取值
    public static int m_NotGetState = 0;          //体力领取状态
    public static int m_ActivityFlag = 0;          //神秘商店激活状态

    // The sale state under the names the sales windows use.
    public static List<int> prices { get { return m_GoodsSeed; } }
    public static List<int> IsSaleStateList { get { return m_GoodsState; } }
    public static int IsGetReward { get { return m_PowerRemain; } }
    public static int saleID { get { return shopID; } }
    public static int salePrice { get { return curPrice; } }
    /// <summary>
    /// saleID and salePrice above return these two fields.
    /// </summary>
    public static int shopID;                       // 选中商品的表格ID
    public static int curPrice;                     // 选中商品的价格
    public static int m_curActivityId;              // 当前活动ID
    public static DateTime m_activityUpdataDate;    // 红点次数在此时间后才更新
    public static long nextRefreshTimeStamp;        // 下次刷新的时间戳
    public static int nextRefreshTime;              // 今日已刷新次数
    public static int exchangeState;                // 交易行是否打开过
    public const string SYNCSALES_OPENFUNC = "SyncSales.OpenFunc";

    /// <summary>
    /// Created with the type, and GetInstance returns this one object.
    /// </summary>
    static SyncSaleManager s_Instance = new SyncSaleManager();

    public static SyncSaleManager GetInstance()
    {
        return s_Instance;
    }

    /// <summary>Listens to m_Callback's events that share a bit with mask.</summary>
    public void AddIDataEventListener(IData.OnDataChanged callback, int mask)
    {
        m_Callback.AddIDataEventListener(callback, mask);
    }

    public void RemoveIDataEventListener(IData.OnDataChanged callback, int mask)
    {
        m_Callback.RemoveIDataEventListener(callback, mask);
    }

    /// <summary>
    /// 更新神秘的几个商品状态
    /// </summary>
    public static void UpdateSyncSale(int [] _GoodsID, int [] _GoodsSeed, int [] _GoodsState)
    {
        m_GoodsID.Clear();
        m_GoodsSeed.Clear();
        m_GoodsState.Clear();

        for (int i = 0; i < _GoodsID.Length; ++i)
        {
            // Zero ids are dropped while every seed and state is kept, so the lists line up by
            // index only when zeros come last. For example, ids [5, 0, 7] with states [1, 0, 0]
            // give ids [5, 7] and three states.
            if (_GoodsID[i] != 0)
                m_GoodsID.Add(_GoodsID[i]);
        }
        for (int i = 0; i < _GoodsSeed.Length; ++i)
        {
            m_GoodsSeed.Add(_GoodsSeed[i]);
        }
        for (int i = 0; i < _GoodsState.Length; ++i)
        {
            m_GoodsState.Add(_GoodsState[i]);
        }
    }

    //调用神秘商店的刷新次数
    public static void UpdateReward(int _Reward)
    {
        // Stored as is; IsCanGetPower allows claiming only while this is 0.
        m_PowerRemain = _Reward;
    }

    /// <summary>
    /// 重置属性
    /// </summary>
    public static void ResetInfo()
    {
        m_GoodsID.Clear();
        m_GoodsSeed.Clear();
        m_GoodsState.Clear();

        // The lists are cleared even when there is no saved data; in that case the red flag, the
        // refresh time and m_PowerRemain keep their old values.
        if (RecordManager.m_Instance == null || RecordManager.m_Instance.m_Custdata == null)
        {
            return;
        }

        // 获取保存的数值
        m_IsRedRemain = RecordManager.m_Instance.m_Custdata.GetInt(SalesIsRedRemain, 0);
        // An empty saved string means no refresh time was saved and gives the default DateTime.
        if (RecordManager.m_Instance.m_Custdata.GetString(SalesNextRemainTime, string.Empty) == string.Empty)
        {
            m_RefreshTime = new DateTime();
        }
        else
        {
            // Parses the text that UpdateRedRemain saved through m_RefreshTime.ToString, both in
            // the current culture's format.
            m_RefreshTime = Convert.ToDateTime(RecordManager.m_Instance.m_Custdata.GetString(SalesNextRemainTime, string.Empty));
        }
        m_PowerRemain = 0;
    }

    // 更新红点次数（唯一更新的位置）
    public static void UpdateRedRemain(int _IsRedRemain)
    {
        // Only an actual change notifies listeners and saves; setting the same value again does
        // nothing more.
        bool Changed = !(m_IsRedRemain == _IsRedRemain);
        m_IsRedRemain = _IsRedRemain;
        if (Changed)
        {
            // 回调
            m_Callback.NotifyEvent(256, null);

            // 保存

            RecordManager.m_Instance.m_Custdata.SetInt(SalesIsRedRemain, m_IsRedRemain);
            // Setting the flag to 1 also saves the next refresh time; setting it to 0 leaves the
            // saved time as it was.
            if (m_IsRedRemain == 1)
            {
                // 获得刷新时间
                DateTime Now = MoDateUtil.NowTime;
                // Example: at 03:20 the refresh is 05:00 the same day; at 14:00 it is 05:00 the
                // next day.
                if (Now.Hour >= 0 && Now.Hour < 5)
                {
                    // Builds the time as text and parses it back, so both steps use the current
                    // culture's date format.
                    m_RefreshTime = DateTime.Parse(Now.ToShortDateString() + " 05:00:00");
                }
                else
                {
                    m_RefreshTime = DateTime.Parse(Now.AddDays(1).ToShortDateString() + " 05:00:00");
                }

                // 保存刷新时间
                RecordManager.m_Instance.m_Custdata.SetString(SalesNextRemainTime, m_RefreshTime.ToString());
            }
        }
    }

    // 每次主城进入和购买物品、活动时，要重新设置
    public static void SalesCallback()
    {
        // Fires the same event as a red flag change, without changing any value.
        m_Callback.NotifyEvent(256, null);
    }

    /// <summary>
    /// 判断领取体力的红点
    /// </summary>
    /// <returns></returns>
    public static bool IsCanGetPower()   
    {
        bool IsCanGetPower = false;
        int sum = 0;
        // Counts the states equal to 1.
        for (int i = 0; i < m_GoodsState.Count; i++)
        {
            if (m_GoodsState[i] == 1)
            {
                sum += 1;
            }
        }
        // True only when every state is 1 and m_PowerRemain is 0; an empty state list counts as
        // all 1, so it then returns true whenever m_PowerRemain is 0.
        if (sum == m_GoodsState.Count && m_PowerRemain == 0)
        {
            IsCanGetPower = true;
        }
        return IsCanGetPower;
    }
	
	public static void OnDailyTask()
    {
        // Sends the request and names SCSyncSale as the reply message.
        CSSyncSale mSyncSale = PacketDistributed.CreatePacket(MessageID.CSSyncSale) as CSSyncSale;
        MainToolkit.m_SocketMan.Request(mSyncSale, MessageID.SCSyncSale);        

        // The red flag is cleared locally right after the request call, without waiting for the
        // reply.
        UpdateRedRemain(0); //本地更新
    }
}
