/*
 * Drives the server selection screen. On start it requests the region list, and the reply handler
 * sorts regions by descending ID, builds page buttons in m_ServerGroups and picks an initial
 * region from the saved per-account choice or the server-reported last login. Picking a page fills
 * m_ServerRegionTable with that page's regions. Clicking a region either rejects it, sends a
 * prebook request, or copies it onto the select button. Login points the network client at the
 * region's gateway and then either enters the game or opens name creation, saving the choice in
 * player prefs. canSelectServers stays false until the list has arrived.
 */
using System;
using System.Collections.Generic;
using com.elvitix.mo.message;
using GameLogic.Module.DataInner;
using GameLogic.ResGroup;
using GameLogic.Tlogs;
using GameProtocol;
using Serializer;
using ElviTix.CommonUtility;
using ElviTix.Manager;
using ElviTix.TableUtility;
using UModule.Net;
using UnityEngine;

public class ServerListWindow : WindowActor
{
    public const string ThisWindowName = "ServerSelectWindow";

    /// <summary>
    /// Regions from the latest SCGetRegionList reply, sorted by descending regionID so index 0
    /// holds the highest ID; null until the first reply arrives.
    /// </summary>
    List<RegionInfoMsg> regionDataList;
    /// <summary>
    /// Views of the rows on the shown page, indexed by row; sized in Start to the page size of ten
    /// used by the paging code.
    /// </summary>
    ServerRegionView[] itemViews;

    public UILabel m_lastServerUI;

    public Transform m_ServerListRoot;

    public GridSupport m_ServerRegionTable;
    public GridSupport m_ServerGroups;

    public GridItem m_listLeftItem;
    public ButtonAgent m_BtnSelectServer;
    public ButtonAgent m_BtnLogin;
    public ButtonAgent m_BtnLastTimeServer;

    public Transform m_Order;

    /// <summary>
    /// Stays false until onGetRegionListHandle has set current and the views; region clicks, the
    /// select button's pre-click, login and Update all check it.
    /// </summary>
    bool canSelectServers = false;
    /// <summary>
    /// Region used by login; set on load from the saved choice or the last login, and replaced
    /// whenever a region click passes every state check.
    /// </summary>
    RegionInfoMsg current;
    /// <summary>
    /// While true and the list is loaded, Update presses the select button once the window has
    /// focus, then clears it; login is ignored while it is set.
    /// </summary>
    bool isNeedLogin = false;
    /// <summary>
    /// Region ID of the latest prebook request sent from OnServerClick.
    /// </summary>
    public int PreBookRegionsID;

    public override string windowName
    {
        get { return ThisWindowName; }
    }

    /// <summary>
    /// Per-account prefs key for the last chosen region; an account "abc" gives "abc.server".
    /// </summary>
    string regionKey
    {
        get
        {
            return string.Format("{0}.server", PlayerManager.GetInstance().Account);
        }
    }

    protected override void Start()
    {
        base.Start();
        // The region list panel starts hidden; the select button's pre-click shows it.
        m_ServerListRoot.gameObject.SetActive(false);

        itemViews = new ServerRegionView[10];
        m_ServerGroups.DisableAllGridItem();

        GGameLogic.gameState = GGameLogic.GameState.SelectServer;
        m_ServerGroups.onItemClicked = OnGroupSelected;
        m_BtnSelectServer.voidDelegate = BtnCurrentServer_Click;
        m_BtnSelectServer.interrupt = BtnCurrentServer_PreClick;
        m_BtnLogin.voidDelegate = BtnLogin_Click;
        m_BtnLastTimeServer.voidDelegate = OnServerClick;

        // current is still null at this point, so the view's setter clears its labels until the
        // region list arrives.
        ServerRegionView serverUI = m_BtnSelectServer.GetComponent<ServerRegionView>();
        serverUI.m_region = current;
        serverUI.isCurrentServer = false;

        StartCoroutine(DownloadFile());
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        regionDataList = null;

        itemViews = null;
    }

    /// <summary>
    /// Builds one page button per group of at most ten regions and labels it with the names at both
    /// ends of its index range, higher index first. When the count is not a multiple of ten, the
    /// first page takes the remainder and later pages take ten each; 23 regions give 3 pages
    /// covering indices 0-2, 3-12 and 13-22. With an exact multiple, page i covers i*10 to i*10+9.
    /// These ranges must match UpdateServerRegions.
    /// </summary>
    void InitServerList()
    {
        int pageAmount = regionDataList.Count / 10;
        if (regionDataList.Count % 10 > 0)
        {
            pageAmount++;
            for (int i = 0; i < pageAmount; i++) {
                GridItem item = m_ServerGroups.AddItem(i.ToString(), m_listLeftItem.gameObject);
                ButtonAgent btn = item.GetComponent<ButtonAgent>();
                // Page 0 gets low max(0, rem-10) = 0 and high rem-1; a later page i gets low
                // rem+(i-1)*10 and high i*10+rem-1, so for rem 3 and i 1 that is 3 to 12.
                int low = Mathf.Max(0, (regionDataList.Count % 10 + (i - 1) * 10));
                int high = i * 10 + (regionDataList.Count % 10 - 1);
                if (low == high) {
                    btn.content = regionDataList[high].regionName;
                }
                else {
                    btn.content = string.Format("{0}-{1}", regionDataList[high].regionName, regionDataList[low].regionName);
                }
            }
            m_ServerGroups.Reposition(false);
        }
        else {
            for (int i = 0; i < pageAmount; i++) {
                GridItem item = m_ServerGroups.AddItem(i.ToString(), m_listLeftItem.gameObject);
                ButtonAgent btn = item.GetComponent<ButtonAgent>();
                int low = i * 10;
                int high = Mathf.Min(regionDataList.Count - 1, low + 9);
                if (low == high) {
                    btn.content = regionDataList[high].regionName;
                }
                else {
                    btn.content = string.Format("{0}-{1}",regionDataList[high].regionName, regionDataList[low].regionName);
                }
            }
            m_ServerGroups.Reposition(false);
        }
    }

    /// <summary>
    /// 拉取服务器列表
    /// </summary>
    /// <returns></returns>
    System.Collections.IEnumerator DownloadFile()
    {
        CSGetRegionList tempProto = PacketDistributed.CreatePacket(MessageID.CSGetRegionList) as CSGetRegionList;
        // The reply is handled in onGetRegionListHandle, where the list and pages are built; the
        // coroutine itself only sends the request.
        MainToolkit.instance.Request(tempProto, MessageID.SCGetRegionList, onGetRegionListHandle);

        yield break;
    }

    /// <summary>
    /// Page currently shown; starts at -1 so the first selection, even of page 0, passes the
    /// same-page check and fills the table.
    /// </summary>
    private int curIndex = -1;

    // A click on a page of the group list selects that page.
    void OnGroupSelected(GameObject go)
    {
        OnGroupSelected(m_ServerGroups.FindActiveIndex(go));
    }

    /// <summary>
    /// Reselecting the shown page does nothing; otherwise the page is recorded, the grid's current
    /// item has its toggle forced on, and the region table is refilled for that page.
    /// </summary>
    void OnGroupSelected(int index)
    {
        if (curIndex == index)
            return;

        curIndex = index;
        GridItem item = m_ServerGroups.currentSelect;
        if (!item)
            return;

        UIToggle preToggle = item.GetComponent<UIToggle>();
        if (preToggle)
            preToggle.value = true;


        UpdateServerRegions(index);
    }

    /// <summary>
    /// Shows one page using the same index ranges as InitServerList: with a remainder, page 0 shows
    /// indices 0 to rem-1 and page p starts at rem+(p-1)*10; otherwise page p starts at p*10. Rows
    /// past the end of the list are skipped.
    /// </summary>
    void UpdateServerRegions(int currentPage)
    {
        m_ServerRegionTable.DisableAllGridItem();
        if (regionDataList.Count % 10 > 0)
        {
            if (currentPage == 0)
            {
                for (int i = 0; i < regionDataList.Count % 10; i++)
                {
                    int serverid = currentPage * 10 + i;
                    if (serverid < regionDataList.Count)
                    {
                        var item = regionDataList[serverid];
                        // Rows are keyed by regionID, so a disabled row for the same region is
                        // re-enabled before a new one is added; OnServerClick later parses this
                        // name back.
                        var regionItem = m_ServerRegionTable.EnableAnyGridItem(item.regionID.ToString());
                        if (!regionItem)
                        {
                            regionItem = m_ServerRegionTable.AddItem(item.regionID.ToString());
                        }
                        itemViews[i] = regionItem.GetComponent<ServerRegionView>();
                        itemViews[i].m_region = item;

                        PlayerRegionInfo player = PlayerManager.GetInstance().FindServerRegionByID(item.regionID);
                        // The row's marker is on when PlayerManager has a PlayerRegionInfo for
                        // this region.
                        itemViews[i].isCurrentServer = player != null;

                    }
                }
            }
            else
            {
                for (int i = 0; i < itemViews.Length; i++)
                {
                    // With 23 regions, page 2 and row 4 give 3 + 10 + 4 = 17.
                    int serverid = regionDataList.Count % 10 + (currentPage - 1) * 10 + i;
                    if (serverid < regionDataList.Count)
                    {
                        var item = regionDataList[serverid];
                        var regionItem = m_ServerRegionTable.EnableAnyGridItem(item.regionID.ToString());
                        if (!regionItem)
                        {
                            regionItem = m_ServerRegionTable.AddItem(item.regionID.ToString());
                        }
                        itemViews[i] = regionItem.GetComponent<ServerRegionView>();
                        itemViews[i].m_region = item;
                        PlayerRegionInfo player = PlayerManager.GetInstance().FindServerRegionByID(item.regionID);
                        itemViews[i].isCurrentServer = player != null;
                    }
                }
            }

        }
        else
        {
            for (int i = 0; i < itemViews.Length; i++)
            {
                int serverid = currentPage * 10 + i;
                if (serverid < regionDataList.Count)
                {
                    var item = regionDataList[serverid];
                    var regionItem = m_ServerRegionTable.EnableAnyGridItem(item.regionID.ToString());
                    if (!regionItem)
                    {
                        regionItem = m_ServerRegionTable.AddItem(item.regionID.ToString());
                    }
                    itemViews[i] = regionItem.GetComponent<ServerRegionView>();
                    itemViews[i].m_region = item;
                    PlayerRegionInfo player = PlayerManager.GetInstance().FindServerRegionByID(item.regionID);
                    itemViews[i].isCurrentServer = player != null;
                }
            }
        }

        m_ServerRegionTable.Reposition();
        // The click handler is assigned after each fill, and the table is scrolled back to its
        // first item.
        m_ServerRegionTable.onItemClicked = OnServerClick;
        m_ServerRegionTable.SpringItemToTop(0);
    }

    /// <summary>
    /// Handles clicks on region rows and on the last-time button, taking current from the clicked
    /// view. A closed region shows message 312 only when MsgCenter has no current actor. A pre-open
    /// region sends a prebook request and stops. A prebooked region that has not opened yet shows
    /// 405. Any other region becomes the select button's region, and the button is pressed in
    /// forback mode unless it is busy.
    /// </summary>
    void OnServerClick(GameObject go)
    {
        if (!canSelectServers)
            return;

        int index;
        if (go == m_BtnLastTimeServer.gameObject)
        {
            index = RecordManager.prefs.playerPrefs.GetInt(regionKey, 0);
        }
        else {
            // Rows are named by regionID, so a name that does not parse as a number stops the
            // click.
            if (!int.TryParse(go.name, out index))
                return;
        }

        ServerRegionView view = go.GetComponent<ServerRegionView>();
        current = !view ? null : view.m_region;
        if (current.regionState == (int)ProServerListState.ProServerListState_Close)
        {
            if (MsgCenter.Instance.currentActor==null)
            {
                MsgCenter.ShowMessage(312);
            }
            return;
        }
        if (current.regionState == (int)ProServerListState.ProServerListState_PreOpen) {
            CSPrebook info = PacketDistributed.CreatePacket(MessageID.CSPrebook) as CSPrebook;
            info.regionID = current.regionID;
            info.openID = PlayerManager.GetInstance().Account;
            PreBookRegionsID = current.regionID;
            MainToolkit.instance.Request(info, MessageID.SCPrebook);
            return;
        }

        long tmpTime = DataManager.Instance.serverTimeSpan.currentTimeTick;
        // openTime is compared with the server time tick, so a prebooked region can only be picked
        // once that time has passed.
        if (current.regionState == (int)ProServerListState.ProServerListState_PreBook && tmpTime < current.openTime)
        {
            MsgCenter.ShowMessageIgnoreSame(405);
            return;
        }
        PlayerRegionInfo player = PlayerManager.GetInstance().FindServerRegionByID(current.regionID);
        view = m_BtnSelectServer.GetComponent<ServerRegionView>();
        view.m_region = current;
        view.isCurrentServer = player != null;
        if (!m_BtnSelectServer.isBussy)
        {
            m_BtnSelectServer.playMode = TweenCtrl.PlayMode.forback;
            m_BtnSelectServer.DoBtnClick();
        }
    }

    /// <summary>
    /// 更新服务器列表  --  预约成功
    /// </summary>
    /// <param name="serverID"></param>
    public void UpdateCurRegions(int serverID)
    {
        // Adds the region to the stored prebook ID list without duplicating it, and saves prefs at
        // once.
        List<int> list = new List<int>(MainToolkit.StringToIntArray(RecordManager.prefs.playerPrefs.GetString(NotifyManager.defKey.preBookRegionID, string.Empty)));
        if (!list.Contains(serverID))
            list.Add(serverID);
        RecordManager.prefs.playerPrefs.SetString(NotifyManager.defKey.preBookRegionID, MainToolkit.ArrayToString<int>(list.ToArray()));
        RecordManager.prefs.playerPrefs.Save();
        //更新数据
        RegionInfoMsg _curRegion = null;
        // Marks the matching region as PreBook and refreshes every active table row named by its
        // ID, so the booked marker shows without reloading the list.
        if (regionDataList.Count > 0) {
            for (int i = 0; i < regionDataList.Count; i++) {
                if (regionDataList[i].regionID == serverID) {
                    regionDataList[i].regionState = (int)ProServerListState.ProServerListState_PreBook;
                    _curRegion = regionDataList[i];

                    for (int j = 0; j < m_ServerRegionTable.childCount; j++)
                    {
                        GridItem grid = m_ServerRegionTable.GetActiveItem(j);
                        if (grid && grid.name == serverID.ToString())
                        {
                            ServerRegionView view = grid.GetComponent<ServerRegionView>();
                            view.m_region = regionDataList[i];
                            PlayerRegionInfo player = PlayerManager.GetInstance().FindServerRegionByID(regionDataList[i].regionID);
                            view.isCurrentServer = player != null;
                        }
                    }
                }
            }
        }
        ServerRegionView view2 = m_BtnLastTimeServer.GetComponent<ServerRegionView>();
        // The last-time button is refreshed only when it already shows this region and the region
        // was found in the list.
        if (view2 && view2.m_region.regionID == serverID && _curRegion != null)
        {
            view2.m_region = _curRegion;
            PlayerRegionInfo player = PlayerManager.GetInstance().FindServerRegionByID(_curRegion.regionID);
            view2.isCurrentServer = player != null;
        }
        // NotifyManager is told about the change only when its instance exists.
        if (NotifyManager.instance)
        {
            NotifyManager.instance.ReceivedPreBookNotice();
        }
        
    }

    /// <summary>
    /// Interrupt hook of the select button. When the list is loaded and the button plays forward,
    /// it shows the list panel. It returns true while the list has not loaded yet.
    /// </summary>
    bool BtnCurrentServer_PreClick(GameObject go)
    {
        if (canSelectServers && m_BtnSelectServer.playMode == TweenCtrl.PlayMode.forward)
        {
            m_ServerListRoot.gameObject.SetActive(true);
        }
        return !canSelectServers;
    }

    /// <summary>
    /// Hides the panel when the button plays forward; OnServerClick presses this button in forback
    /// mode and Update presses it in forward mode.
    /// </summary>
    void BtnCurrentServer_Click(GameObject go) {
        if (m_BtnSelectServer.playMode == TweenCtrl.PlayMode.forward) {
            m_ServerListRoot.gameObject.SetActive(false);
        }
    }

    void BtnLogin_Click(GameObject gobj)
    {
        // Login is ignored until the list is loaded, while the list panel is open, or while an
        // automatic press is pending.
        if (!canSelectServers || m_ServerListRoot.gameObject.activeSelf||isNeedLogin)
            return;

        PlayerManager.GetInstance().Region = current;
        
        PlayerRegionInfo playerMsg = PlayerManager.GetInstance().FindServerRegionByID(current.regionID);
        if (NetworkManager.Instance.currentNetClient !=null)
        {
            // The gateway of the chosen region is applied only when a network client exists.
            NetworkManager.Instance.currentNetClient.ResetUrl(current.gateway);
        }


        // Without a PlayerRegionInfo for the region, the region ID is put into UIStat and
        // CreateNameWindow opens; otherwise the game is entered directly. Both paths save the
        // region under regionKey, which the next list reply reads back.
        if (playerMsg == null)
        {
            UIStat.info.SetValue("regionID", current.regionID);
            WindowJumpMgr.RedirectToWindow("CreateNameWindow", JumpType.forward, null);

            RecordManager.prefs.playerPrefs.SetInt(regionKey, current.regionID);
            RecordManager.prefs.playerPrefs.Save();
        }
        else {
            RecordManager.prefs.playerPrefs.SetInt(regionKey, current.regionID);
            RecordManager.prefs.playerPrefs.Save();
            GGameGateWay.EnterGame(current.regionID);

        }

        // Rewrites the stored prebook list from the regions now in PreBook state; when there are
        // none, the stored list is left as it was.
        List<int> list = new List<int>();
        for (int i = 0; i < regionDataList.Count; i++) {
            if (regionDataList[i].regionState == (int)ProServerListState.ProServerListState_PreBook)
                list.Add(regionDataList[i].regionID);
        }
        if (list.Count>0) {
            RecordManager.prefs.playerPrefs.SetString(NotifyManager.defKey.preBookRegionID, MainToolkit.ArrayToString<int>(list.ToArray()));
            RecordManager.prefs.playerPrefs.Save();
        }
        NotifyManager.instance.ReceivedPreBookNotice();

    }

    RegionInfoMsg FindRegion(int regionID)
    {
        // Scans from the end, so with duplicate IDs the match at the highest index wins; null when
        // no region has the ID.
        for (int i = regionDataList.Count - 1; i >= 0; i--)
        {
            if (regionDataList[i].regionID == regionID)
                return regionDataList[i];
        }

        return null;
    }

    int FindRegionIndex(int regionID) {
        // Same scan as FindRegion but returns the index, or -1 when the ID is absent.
        for (int i = regionDataList.Count - 1; i >= 0; i--) {
            if (regionDataList[i].regionID == regionID) {
                return i;
            }
                
        }

        return -1;
    }

    protected override void Update()
    {
        // Automatic press of the select button, done only while this window has focus, the list
        // panel is closed and the button is idle.
        if (canSelectServers && isNeedLogin)
        {
            if (WindowJumpMgr.IsFocusWindow(this) && !m_ServerListRoot.gameObject.activeSelf && !m_BtnSelectServer.isBussy)
            {
                m_BtnSelectServer.playMode = TweenCtrl.PlayMode.forward;
                m_BtnSelectServer.DoBtnClick();
                isNeedLogin = false;
            }
        }
    }

    private void onGetRegionListHandle(int succ, object content)
    {
        // Any nonzero result is ignored, leaving canSelectServers false so the screen stays
        // unusable.
        if (succ == 0) {
            SCGetRegionList regionlist = content as SCGetRegionList;
            // The list is reused and cleared on later replies, so the page code always reads the
            // newest regions.
            if (regionDataList == null)
                regionDataList = new List<RegionInfoMsg>();
            else
                regionDataList.Clear();

            regionDataList.AddRange(regionlist.regionInfo);

            //按照ID排序

            regionDataList.Sort(new RegionInfoCompare());

            // Sorting happens before the pages are built, so the first page holds the highest IDs.
            InitServerList();

            m_ServerGroups.Select(0);
            // m_Order is shown only when IsHavePreBookRegion finds a region in the PreOpen state.
            m_Order.gameObject.SetActive(IsHavePreBookRegion());

			// Region saved at the last login for this account, 0 when none is stored.
			int regionID = RecordManager.prefs.playerPrefs.GetInt(regionKey, 0);

            int targetIndex = FindRegionIndex(regionID);

            string lastone = string.Empty;
			string servercapion = string.Empty;

            // Both captions come from the Dictionary table by key; a caption stays empty when its
            // entry is missing.
            Dictionary<int, TableBase> dictionaryPool = TableManager.GetInstance().GetDataPool(typeof(Dictionary));
            foreach (TableBase notice in dictionaryPool.Values)
            {
                Dictionary einfo = notice as Dictionary;
                if (einfo == null)
                    continue;
                if (einfo.key == 240652)
                {
                    lastone = einfo.value;
                }

                if (einfo.key == 240653)
                {
                    servercapion = einfo.value;
                }

            }

            // The saved region is used when it is still listed and not closed, and the label shows
            // servercapion.
            if (targetIndex >= 0 && regionDataList[targetIndex].regionState != (int)ProServerListState.ProServerListState_Close)
            {
                m_lastServerUI.text = servercapion;
                current = regionDataList[targetIndex];

                ServerRegionView serverUI = m_BtnSelectServer.GetComponent<ServerRegionView>();
                serverUI.m_region = current;
                PlayerRegionInfo player = PlayerManager.GetInstance().FindServerRegionByID(current.regionID);
                serverUI.isCurrentServer = player != null;
            }
            else {
                isNeedLogin = false;
                m_BtnLastTimeServer.gameObject.SetActive(true);
                ServerRegionView serverView = m_BtnSelectServer.GetComponent<ServerRegionView>();

                // Otherwise the reply's lastLoginedRegion is tried, falling back to
                // regionDataList[0], which holds the highest ID.
                int lastServer = content == null ? 0 : (content as SCGetRegionList).lastLoginedRegion;
                current = (regionDataList[0]);

                for (int i = 0; i < regionDataList.Count; i++)
                {
                    if (regionDataList[i].regionID == lastServer)
                    {
                        current = (regionDataList[i]);
                        break;
                    }
                }

                serverView.m_region = current;
                m_lastServerUI.text = lastone;
                PlayerRegionInfo player = PlayerManager.GetInstance().FindServerRegionByID(current.regionID);
                serverView.isCurrentServer = player != null;

            }

            // 最近服务器
            ServerRegionView tempView = m_BtnLastTimeServer.GetComponent<ServerRegionView>();
            // The last-time button mirrors current and is hidden when its regionID is 0 or less.
            if (tempView && current != null)
            {
                tempView.m_region = current;
                PlayerRegionInfo player = PlayerManager.GetInstance().FindServerRegionByID(current.regionID);
                tempView.isCurrentServer = player != null;
                tempView.gameObject.SetActive(current.regionID > 0);
            }

            // Set last, so clicks are accepted only once current and every view have been set.
            canSelectServers = true;
        }
    }

    /// <summary>
    /// 是否存在预约服务器
    /// </summary>
    /// <returns></returns>
    public bool IsHavePreBookRegion() {
        // Returns true when any region is in the PreOpen state; the whole list is scanned even
        // after a match.
        bool result = false;
        if (regionDataList.Count > 0) {
            for (int i = 0; i < regionDataList.Count; i++) {
                if (regionDataList[i].regionState == (int)ProServerListState.ProServerListState_PreOpen) {
                    result = true;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Sorts regions by descending regionID: Compare returns y - x, so x 5 and y 9 give 4 and 9 is
    /// placed before 5.
    /// </summary>
    class RegionInfoCompare : IComparer<RegionInfoMsg>
    {
        public RegionInfoCompare()
        { }

        public int Compare(RegionInfoMsg x, RegionInfoMsg y)
        {
            return y.regionID - x.regionID;
        }
    }
}
