/*
 * Shows and fills two guild-battle kill ranking panels, one for the player's own side and one for
 * the enemy side, each with its own grid, loading row and cached list. ShowKillInfo opens a panel,
 * puts a single loading row into its grid and calls GetKillRank, which sends a request for that
 * side to the guild battle server. HandleRankPacket receives the reply, picks the panel by the
 * type carried in the packet, and UpdateList replaces the loading row with one row per entry. The
 * loading row's refresh hook calls GetKillRank again for the same side.
 */
using UnityEngine;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.Sociaty;
using UModule.Net;
using UModule.UI;

public class GuildBattleKillManager : MonoBehaviour
{
    #region 属性
    public Transform UsKillInfoObject;
    public Transform EnemyKillInfoObject;

    public ButtonAgent usKillInfoCloseBtn;//我方击杀界面关闭按钮
    public ButtonAgent enemyKillInfoCloseBtn;//敌方击杀界面关闭按钮

    public RealTimeGrid UsGrid;//我方表格
    public RealTimeGrid EnemyGrid;//敌方表格

    BattleType mBattleType;
    private List<killInfo> _cachedUsInfos;//不做缓存的话显示时候截取部分Level10的数据会有问题，更新list时候会出错
    private List<killInfo> _cachedEnemyInfos;

    /// <summary>
    /// Grid IDs of the current loading rows; the grid callbacks compare each row's ID with these to
    /// tell the loading row from data rows, and the clear callbacks reset them to 0 when the
    /// loading row is cleared.
    /// </summary>
    uint mUsLoadFlag = 0u;
    uint mEnemyLoadFlag = 0u;
    /// <summary>
    /// Set from the network manager when the component is created, then overwritten by the loading
    /// duration of whichever loading row was set up last.
    /// </summary>
    private float mAllTime = NetworkManager.Instance.rltTick;
    #endregion

    #region 回调
    void Start()
    {
        // Close buttons only hide their panel; grid contents and cached lists stay until the next
        // ShowKillInfo or reply.
        usKillInfoCloseBtn.eventhandler = onUsCloseBtn_Click;
        enemyKillInfoCloseBtn.eventhandler = onEnemyBtn_Click;
    }

    void onEnemyBtn_Click(GameObject go)
    {
        EnemyKillInfoObject.gameObject.SetActive(false);
    }

    void onUsCloseBtn_Click(GameObject go)
    {
        UsKillInfoObject.gameObject.SetActive(false);
    }

    void Update()
    {
    }
    #endregion

    #region 表格函数
    /// <summary>
    /// 对敌方排行榜设置数据
    /// </summary>
    void SetEnemyRanker(uint ID, int index, GridItem item, System.Object data, bool fromResources)
    {
        // The loading row gets no kill data; it is given the enemy refresh hook instead, so
        // refreshing it asks for the enemy ranking again.
        if (ID == mEnemyLoadFlag)
        {
            LoadGridItem loadGridItem = item as LoadGridItem;
            if (loadGridItem)
            {
                loadGridItem.mReFreshMethod = DoEnemyRefresh;

                mAllTime = loadGridItem.mLoading.allTime;
            }

            return;
        }

        // Data rows are filled only when the grid item is an EnemyKillInfoItem; any other item
        // type is left untouched.
        killInfo info = data as killInfo;

        EnemyKillInfoItem killInfoItem = item as EnemyKillInfoItem;

        if (!killInfoItem)
        {
            return;
        }

        killInfoItem.SetInfo(info);
    }

    void ClearUsData(uint ID, int index, GridItem item, System.Object data, bool fromResources)
    {
        // Only the loading row needs cleanup: removing its refresh hook and zeroing the flag means
        // later rows can no longer be mistaken for it.
        if (ID == mUsLoadFlag)
        {
            LoadGridItem loadGridItem = item as LoadGridItem;
            if (loadGridItem)
            {
                loadGridItem.mReFreshMethod = null;
            }

            mUsLoadFlag = 0u;

            return;
        }
    }

    void ClearEnemyData(uint ID, int index, GridItem item, System.Object data, bool fromResources)
    {
        if (ID == mEnemyLoadFlag)
        {
            LoadGridItem loadGridItem = item as LoadGridItem;
            if (loadGridItem)
            {
                loadGridItem.mReFreshMethod = null;
            }

            mEnemyLoadFlag = 0u;
        }
    }

    /// <summary>
    /// 对我方排行榜设置数据
    /// </summary>
    void SetUsRanker(uint ID, int index, GridItem item, System.Object data, bool fromResources)
    {
        if (ID == mUsLoadFlag)
        {
            LoadGridItem loadGridItem = item as LoadGridItem;
            if (loadGridItem)
            {
                loadGridItem.mReFreshMethod = DoUsRefresh;

                mAllTime = loadGridItem.mLoading.allTime;
            }

            return;
        }

        killInfo info = data as killInfo;

        UsKillInfoItem testInfoItem = item as UsKillInfoItem;

        if (!testInfoItem)
        {
            return;
        }

        testInfoItem.SetInfo(info);
    }

    /// <summary>
    /// Refresh hook of our loading row; it runs the same request that ShowKillInfo sends, and the
    /// reply rebuilds the list.
    /// </summary>
    void DoUsRefresh()
    {
        BattleType type = BattleType.myGang;

        GetKillRank(type);
    }

    void DoEnemyRefresh()
    {
        BattleType type = BattleType.otherGang;

        GetKillRank(type);
    }
    #endregion

    /// <summary>
    /// 更新击杀信息界面
    /// </summary>
    public void ShowKillInfo(BattleType type)
    {
        mBattleType = type;

        if (type == BattleType.myGang)
        {
            UsKillInfoObject.gameObject.SetActive(true);

            UsGrid.Clear();
            // The loading row uses the last template in m_Originals, while data rows use the one
            // before it; with three templates the loading row takes index 2 and data rows index 1.
            mUsLoadFlag = UsGrid.InsertItem("load", null, 0, SetUsRanker, ClearUsData, UsGrid.m_Originals.Count - 1, true, false);
            UsGrid.SpringItemToTop(0, 10f);
        }
        else if (type == BattleType.otherGang)
        {
            EnemyKillInfoObject.gameObject.SetActive(true);


            EnemyGrid.Clear();
            mEnemyLoadFlag = EnemyGrid.InsertItem("load", null, 0, SetEnemyRanker, ClearEnemyData, EnemyGrid.m_Originals.Count - 1, true, false);
            EnemyGrid.SpringItemToTop(0, 10f);
        }

        // The request goes out after the loading row is in place, so the grid shows it until the
        // reply arrives.
        GetKillRank(type);
    }

    /// <summary>
    /// 向服务器请求击杀排行数据
    /// </summary>
    /// <param name="type">击杀仇敌类型</param>
    void GetKillRank(BattleType type)
    {
        CSGetkillNum msg = PacketDistributed.CreatePacket(MessageID.CSGetkillNum) as CSGetkillNum;

        msg.SetType((int)type);

        // The reply with ID SCGetkillNum from the guild battle server is passed to
        // HandleRankPacket, which serves both sides.
        MainToolkit.instance.Request(msg, MessageID.SCGetkillNum, NetworkManager.ServerType.GuildBattle, new MainToolkit.RecieveNetMsgBrodcast(HandleRankPacket));
    }

    /// <summary>
    /// 处理返回击杀排行数据信息
    /// </summary>
    void HandleRankPacket(int acceptFlag, System.Object obj)
    {
        SCGetkillNum packet = obj as SCGetkillNum;

        if (packet == null)
        {
            return;
        }

        // Any non-zero flag drops the reply, so the panel keeps whatever rows it already shows.
        if (acceptFlag != 0)
        {
            return;
        }

        // The side is taken from the packet, not from mBattleType, so a reply updates the panel it
        // was asked for even if the other panel was opened since.
        BattleType type = (BattleType)packet.type;

        if (type == BattleType.myGang)
        {
            UsGrid.Clear();

            // A new list is made on each reply, so the cache holds only the latest packet's
            // entries.
            _cachedUsInfos = new List<killInfo>();
            _cachedUsInfos.Clear();
        }
        else if (type == BattleType.otherGang)
        {
            EnemyGrid.Clear();

            _cachedEnemyInfos = new List<killInfo>();
            _cachedEnemyInfos.Clear();
        }

        UpdateList(packet, type);

    }

    /// <summary>
    /// 更新列表
    /// </summary>
    private void UpdateList(SCGetkillNum packet, BattleType type)
    {
        if (type == BattleType.myGang)
        {
            // The loading row is removed before the ranking rows are added.
            UsGrid.RemoveItemByID(mUsLoadFlag, false);

            // Only the first packet.count entries of infos are read.
            for (int i = 0; i < packet.count; i++)
            {
                _cachedUsInfos.Add(packet.infos[i]);
            }

            for (int i = 0; i < _cachedUsInfos.Count; i++)
            {
                // The entry's type is used both as the row name suffix and as its position in the
                // grid, so two entries with the same type get the same name, "r" plus that type.
                int index = _cachedUsInfos[i].type;

                UsGrid.AddItem("r" + index, _cachedUsInfos[i], index, SetUsRanker, ClearUsData, UsGrid.m_Originals.Count - 2, true, false);
            }

            // Lays out the grid once after all rows are added.
            UsGrid.Reposition(false, false);
        }
        else if (type == BattleType.otherGang)
        {
            EnemyGrid.RemoveItemByID(mEnemyLoadFlag, false);
            for (int i = 0; i < packet.count; i++)
            {
                _cachedEnemyInfos.Add(packet.infos[i]);
            }

            for (int i = 0; i < _cachedEnemyInfos.Count; i++)
            {
                int index = _cachedEnemyInfos[i].type;

                EnemyGrid.AddItem("r" + index, _cachedEnemyInfos[i], index, SetEnemyRanker, ClearEnemyData, EnemyGrid.m_Originals.Count - 2, true, false);
            }

            EnemyGrid.Reposition(false, false);
        }
    }

}
