using System.Collections.Generic;
using UnityEngine;
using ElviTix.TableUtility;
using ElviTix.Store;

/// <summary>
/// The "how to get it" popup (UI_itemget): shows an item with the count wanted and the list of
/// lead paths (LeadPath rows named by the item's path list); clicking a path jumps to the window
/// where the item is gained.
/// </summary>
public class ItemPathWindow : WindowActor
{
    public const string name = "ItemPathWindow";
    public override string WindowName
    {
        get { return name; }
    }

    /// <summary>What a lead path opens; LeadPath.Step holds it, LeadPath.TargetId its argument.</summary>
    public enum PathAction
    {
        none = 0,
        window = 1,      // target: a window of WindowNames
        fb = 2,          // target: dungeon id, opens FightFBWindow
        store = 3,       // target: store id (GameStore.OpenStore)
        compose = 4,     // opens UpGradeWindow
        equip_lvup = 5,  // opens HeroDetailWindow
    }

    public enum WebAction
    {
        none = 0,
        fb = 1,
    }

    /// <summary>Windows that a PathAction.window path opens, by LeadPath.TargetId.</summary>
    public static readonly string[] WindowNames = { "MainWindow", "BagWindow", "HeroListWindow", "DrawWindow", "ArtifactWindow", "GhostWindow", "PropShopWindow", "HaoTian" };

    /// <summary>The item a path window is opened for and how many of it are wanted.</summary>
    public struct SrcInfo
    {
        public int itemId;
        public ItemBase item;
        public int requiredCount;
        public int haveCount;
        public int priceNeed;
        public ItemBase priceType;
        public int EquipPart;
        public bool isOtherJob;
        public string customName;
        public string customTitle;
        public string customMessage;

        /// <summary>
        /// The grade of the goods asked for, and the colour of the gem hole they are for.
        /// </summary>
        public int ItemGrade;
        public int gemColor;

        public int craftId { get { return itemId; } set { itemId = value; } }
        public int ArtifactId { get { return itemId; } set { itemId = value; } }
        public int craftNum { get { return requiredCount; } set { requiredCount = value; } }
        public string Name { get { return customName; } set { customName = value; } }
        public string Discription { get { return customMessage; } set { customMessage = value; } }
        public int Grade { get { return ItemGrade; } set { ItemGrade = value; } }
        public int m_GemColor { get { return gemColor; } set { gemColor = value; } }
        // Set by the gem windows: a bound item asked for, and the gem level carried in the box instance field.
        public bool isBinded;
        public int iBoxInstID;

        public SrcInfo(ItemBase config) : this()
        {
            item = config;
            itemId = config != null ? config.id : 0;
        }

        public SrcInfo(BagData.Item bagItem) : this(bagItem != null ? bagItem.config : null)
        {
        }

        public SrcInfo(BagData.Item bagItem, int required) : this(bagItem)
        {
            requiredCount = required;
        }

        public SrcInfo(BagData.Item bagItem, int have, int need, int equipPart) : this(bagItem, need)
        {
            haveCount = have;
            EquipPart = equipPart;
        }

        // The ingredient of a named item: have and need counts and the item's name for the title.
        public SrcInfo(BagData.Item bagItem, int have, int need, string name) : this(bagItem, need)
        {
            haveCount = have;
            customName = name;
        }
    }

    /// <summary>One lead path (a LeadPath row) for an item, and whether it can be followed now.</summary>
    public struct LeadPathExecutor
    {
        public LeadPath path;
        public SrcInfo src;
        public int m_LimitMsgId;

        public LeadPathExecutor(int pathId) : this(pathId, default(SrcInfo))
        {
        }

        public LeadPathExecutor(int pathId, SrcInfo info)
        {
            path = TableManager.GetInstance().GetData<LeadPath>(pathId);
            src = info;
            m_LimitMsgId = 0;
        }

        public bool valid { get { return path != null; } }
        public bool isValid { get { return valid; } }
        public bool isvalid { get { return valid; } }

        public bool CanLead { get { return valid && m_LimitMsgId == 0; } }
        public bool isClickEnable { get { return CanLead; } }
        public bool CanExecute { get { return CanLead; } }
        public bool isCanLeading { get { return CanLead; } }
        public int CannotLeadID { get { return m_LimitMsgId; } }
        public int m_nRejectMsgId { get { return m_LimitMsgId; } }
        public bool opened { get { return CanLead; } }
        public string lockDescript { get { return MainToolkit.LookUpDictionary(m_LimitMsgId); } }

        public PathAction mActionType { get { return valid ? (PathAction)path.Step : PathAction.none; } }
        public int targetId { get { return valid ? path.TargetId : 0; } }
        public string title { get { return valid ? MainToolkit.LookUpDictionary(path.Title) : string.Empty; } }
        public string description { get { return valid ? MainToolkit.LookUpDictionary(path.Description) : string.Empty; } }
        public string iconName { get { return "itemget.path_" + (int)mActionType; } }
        public string lockedText { get { return MainToolkit.LookUpDictionary(240090); } }

        public static void ExecutePath(LeadPathExecutor exec, WindowActor.JumpType jump)
        {
            if (!exec.valid)
                return;
            switch (exec.mActionType)
            {
            case PathAction.store:
                GameStore.OpenStore(exec.targetId, jump, exec.src);
                break;
            case PathAction.fb:
                WindowJumper.Instance.JumpToWindow("FightFBWindow", jump, null);
                break;
            case PathAction.compose:
                WindowJumper.Instance.JumpToWindow("UpGradeWindow", jump, null);
                break;
            case PathAction.equip_lvup:
                WindowJumper.Instance.JumpToWindow("HeroListWindow", jump, null);
                break;
            case PathAction.window:
                if (exec.targetId >= 0 && exec.targetId < WindowNames.Length)
                    WindowJumper.Instance.JumpToWindow(WindowNames[exec.targetId], jump, null);
                break;
            }
        }
    }

    public UISprite iconSprite;
    public UILabel nameLabel;
    public UILabel countLabel;
    public UILabel descLabel;
    public GridSupport pathGrid;
    public ItemLeadPathView pathTemplate;

    static SrcInfo s_Src;
    static List<LeadPathExecutor> s_Paths = new List<LeadPathExecutor>();

    /// <summary>The paths named by the item's path list (ItemBase.propertyShow), those that are valid.</summary>
    public static List<LeadPathExecutor> PathsOf(SrcInfo src)
    {
        var list = new List<LeadPathExecutor>();
        int[] ids;
        if (src.item != null && Strings.ParseArray(src.item.propertyShow, out ids))
        {
            for (int i = 0; i < ids.Length; ++i)
            {
                var e = new LeadPathExecutor(ids[i], src);
                if (e.valid)
                    list.Add(e);
            }
        }
        return list;
    }

    public static void ShowPath(SrcInfo src, WindowActor.JumpType jump = WindowActor.JumpType.forward, WindowActor wnd = null, GameObject btn = null)
    {
        Show(src, PathsOf(src), jump, wnd, btn);
    }

    public static void ShowPath(ItemBase item, WindowActor.JumpType jump = WindowActor.JumpType.forward, WindowActor wnd = null)
    {
        if (item == null)
            return;
        ShowPath(new SrcInfo(item), jump, wnd);
    }

    public static void ShowPath(BagData.Item item, WindowActor.JumpType jump = WindowActor.JumpType.forward, WindowActor wnd = null)
    {
        if (item == null)
            return;
        ShowPath(new SrcInfo(item), jump, wnd);
    }

    public static void ShowPath(List<LeadPathExecutor> paths, WindowActor.JumpType jump = WindowActor.JumpType.forward, WindowActor wnd = null)
    {
        Show(paths.Count > 0 ? paths[0].src : default(SrcInfo), paths, jump, wnd, null);
    }

    /// <summary>Coin is a player attribute, so its paths are those of the coin item (1002).</summary>
    public static void ShowCoinPath(int needCoin, WindowActor.JumpType jump = WindowActor.JumpType.forward, WindowActor wnd = null)
    {
        SrcInfo src = new SrcInfo(TableManager.GetInstance().GetData<ItemBase>(1002));
        src.requiredCount = needCoin;
        ShowPath(src, jump, wnd);
    }

    static void Show(SrcInfo src, List<LeadPathExecutor> paths, WindowActor.JumpType jump, WindowActor wnd, GameObject btn)
    {
        s_Src = src;
        s_Paths = paths;
        WindowJumper.Instance.JumpToWindow(name, jump, wnd, btn);
        ItemPathWindow win = WindowJumper.Instance.GetWindow(name) as ItemPathWindow;
        if (win)
            win.Refresh();
    }

    public static WebPath FindWebPath(WebAction action, int target)
    {
        Dictionary<int, TableBase> pool = TableManager.GetInstance().GetDataPool(typeof(WebPath));
        if (pool == null)
            return null;
        foreach (TableBase row in pool.Values)
        {
            WebPath web = row as WebPath;
            if (web != null && web.action == (int)action && web.target == target)
                return web;
        }
        return null;
    }

    /// <summary>Opens the web guide in the browser; false when there is none.</summary>
    public static bool ShowWeb(WebPath web)
    {
        if (web == null || string.IsNullOrEmpty(web.url))
            return false;
        Application.OpenURL(web.url);
        return true;
    }

    protected override void Start()
    {
        base.Start();
        Refresh();
    }

    public void Refresh()
    {
        if (s_Src.item != null)
        {
            GHelper.setSprite(iconSprite, s_Src.item.icon);
            nameLabel.text = string.IsNullOrEmpty(s_Src.customName) ? MainToolkit.LookUpDictionary(s_Src.item.NAME_) : s_Src.customName;
            int have = BagData.GetInstance().CountItem(s_Src.itemId);
            countLabel.text = s_Src.requiredCount > 0 ? have + "/" + s_Src.requiredCount : have.ToString();
        }
        if (!string.IsNullOrEmpty(s_Src.customMessage))
            descLabel.text = s_Src.customMessage;

        pathGrid.DisableAllGridItem();
        for (int i = 0; i < s_Paths.Count; ++i)
        {
            GridItem gitem = pathGrid.AddItem("p" + i, pathTemplate.gameObject);
            gitem.GetComponent<ItemLeadPathView>().Executor = s_Paths[i];
        }
        pathGrid.Reposition(true, false);
        pathGrid.OnSelectionChange = OnPathClick;
    }

    void OnPathClick(GameObject go)
    {
        ItemLeadPathView view = pathGrid.GetSelectedComponent<ItemLeadPathView>();
        if (!view)
            return;
        LeadPathExecutor exec = view.Executor;
        if (exec.CanLead)
            LeadPathExecutor.ExecutePath(exec, WindowActor.JumpType.forward);
        else if (exec.m_LimitMsgId != 0)
            MsgCenter.ShowMessage(exec.m_LimitMsgId);
    }
}
