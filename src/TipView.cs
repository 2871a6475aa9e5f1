/*
 * Implements a tree of red-dot tips. TipManager is a lazily created singleton that keeps
 * dot-separated tip names in a tree of Tip nodes. It notifies callbacks registered under a node's
 * exact full name, and all unnamed callbacks, when that node is created or removed while Validate
 * is true. InitTipConditions registers and starts the TipCondition subclasses, and Destroy stops
 * them and drops the whole instance. Each TipView subscribes under one full tip name and shows or
 * hides itself (or its target object) as that tip comes and goes. It plays an effect on the first
 * show and, each frame, hides that effect when the object leaves its parent panel's clip region.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 红点view
/// </summary>
public partial class TipView : MonoBehaviour
{
    #region 定义
    /// <summary>
    /// 红点
    /// </summary>
    public class Tip
    {
        private string name;                    //名字 end的name
        private string fname;                   //名字 完整的路径
        /// <summary>
        /// Null only for the root. Every other node gets it from AppendChild, and RemoveTip uses it
        /// to detach the node and to walk upward.
        /// </summary>
        private Tip parent;
        /// <summary>
        /// True for a node that was itself added as a tip, false for one created only as a path
        /// prefix of a longer name.
        /// </summary>
        private bool end;
        /// <summary>
        /// Keyed by the node's own segment name, so sibling names are unique.
        /// </summary>
        private Dictionary<string, Tip> children;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="strName">节点名称</param>
        /// <param name="bEnd">是否末端节点</param>
        public Tip(string strName,bool bEnd)
        {
            name = strName;
            children = new Dictionary<string, Tip>();
            end = bEnd;
            // Starts as the bare name; AppendChild prefixes it with the parent's path when that
            // path is non-empty.
            fname = strName;
        }

        public bool IsEnd
        {
            get { return end; }
        }
        // The node's own name (the last part of its path).
        public string self { get { return name; } }

        public Tip Parent
        {
            get { return parent; }
        }

        public int ChildrenCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// 添加一个子节点
        /// </summary>
        /// <param name="name">子节点的名字</param>
        /// <param name="bCreate">是否新创建一个</param>
        /// <returns></returns>
        public Tip AppendChild(string name, out bool bCreate, bool bEnd)
        {
            // An existing child is reused, so adding the same path twice creates nothing new and
            // reports bCreate false.
            if (children.ContainsKey(name))
            {
                if (bEnd)
                {
                    // The end flag is only ever raised here, never cleared, so a prefix node later
                    // added by its own name stays an end node.
                    children[name].end = true;
                }
                bCreate = false;
                return children[name];
            }
            else
            {
                Tip tip = new Tip(name, bEnd);
                children.Add(name, tip);
                tip.parent = this;

                // The root's full name is empty, so its children keep their bare name. For
                // example, "bag" under root has full name "bag", and "item" under it gets
                // "bag.item".
                if (!string.IsNullOrEmpty(fname))
                {
                    tip.fname = fname + '.' + name;
                }
                
                bCreate = true;
                return tip;
            }
        }

        /// <summary>
        /// 获取所有子节点的fullname，包括孙子们
        /// </summary>
        /// <param name="list"></param>
        public void GetChildrenFullNames(List<string> list)
        {
            // Pre-order: each child's full name is added before those of its own descendants.
            foreach (Tip tip in children.Values)
            {
                list.Add(tip.FullName);
                tip.GetChildrenFullNames(list);
            }
        }

        /// <summary>
        /// 移除一个子节点
        /// </summary>
        /// <param name="name">目标节点的名字</param>
        /// <returns></returns>
        public bool RemoveChild(string name)
        {
            // Detaches only this direct child; its descendants stay attached to it and are not
            // notified here, which RemoveTip does itself.
            return children.Remove(name);
        }

        /// <summary>
        /// 独立的节点名字,获取该节点自己的名字
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        public string FullName
        {
            get { return fname; }
        }

        /// <summary>
        /// 获取以下所有末端节点的集合
        /// </summary>
        public List<Tip> NextLvTips
        {
            get
            {
                // Collects end nodes at every depth in pre-order. A node that is an end and also
                // has children contributes itself first, then its end descendants.
                List<Tip> result = new List<Tip>();
                foreach (Tip tip in children.Values)
                {
                    if (tip.end)
                    {
                        result.Add(tip);
                    }

                    List<Tip> tempTips = tip.NextLvTips;
                    if (tempTips.Count > 0)
                    {
                        result.AddRange(tempTips);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// 获取指定一级节点以下所有的的节点集合
        /// </summary>
        public List<Tip> AllLvTips
        {
            get
            {
                // Unlike NextLvTips, every descendant is included whether or not it is an end
                // node.
                List<Tip> result = new List<Tip>();
                foreach (Tip tip in children.Values)
                {
                    result.Add(tip);

                    List<Tip> tempTips = tip.AllLvTips;
                    if (tempTips.Count > 0)
                    {
                        result.AddRange(tempTips);
                    }
                }
                return result;
            }
        }

        #region 查找

        /// <summary>
        /// 查找某个tip，参数为tip的匹配符号
        /// </summary>
        /// <param name="link">匹配符号</param>
        /// <returns></returns>
        public Tip FindChildren(string link)
        {
            Tip current = this;
            // Each segment must match a child exactly, starting from this node. From root,
            // "bag.item" returns the "item" node under "bag", and the first missing segment
            // returns null.
            string[] ss = link.Split('.');

            for (int i = 0; i < ss.Length; i++)
            {
                if (!current.children.ContainsKey(ss[i]))
                {
                    return null;
                }

                current = current.children[ss[i]];
            }

            return current;
        }
        #endregion
    }

    /// <summary>
    /// 红点管理器
    /// </summary>
    public class TipManager
    {
        public delegate void TipChangedCallback(string tipName, bool hasTip);       //要求tipName是完整的

        /// <summary>
        /// A notification reaches only the list stored under that exact full name; listeners on
        /// ancestor names hear nothing unless the ancestor node itself is created or removed.
        /// </summary>
        private Dictionary<string, List<TipChangedCallback>> listenerDictManager = new Dictionary<string, List<TipChangedCallback>>();  //有名字的监听
        private List<TipChangedCallback> unnamedListeners = new List<TipChangedCallback>();                                             //没名字的监听（全局的）

        /// <summary>
        /// The root is built as an end node, so RemoveTip's upward cascade stops at it (its IsEnd
        /// is true).
        /// </summary>
        private Tip root = new Tip(string.Empty,true);
        /// <summary>
        /// Created on first use by Instance. Destroy sets it to null, so the next access starts
        /// with an empty tree, no listeners and Validate false.
        /// </summary>
        private static TipManager sington;
        /// <summary>
        /// Gates notifications and HasTip; while false, the tree still changes but nobody is told.
        /// </summary>
        private bool bValidate;
        /// <summary>
        /// Keyed by condition name; registering a second condition with the same name replaces the
        /// stored entry.
        /// </summary>
        private Dictionary<string, TipCondition> activeConditions = new Dictionary<string, TipCondition>();

        private TipManager()
        {

        }
        private static TipManager Instance
        {
            get
            {
                if (sington == null)
                {
                    sington = new TipManager();
                }
                return sington;
            }
        }

        /// <summary>
        /// Validate is raised before any condition starts, so tips a condition adds during
        /// StartListen notify listeners at once. Each condition is stored before it starts
        /// listening.
        /// </summary>
        public static void InitTipConditions()
        {
            // The tips are in use once the game is entered (Destroy drops them when it is left).
            Validate = true;
            TipCondition condition = new BagTips("BagTips");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();

            condition = new HeroTips("HeroTips");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();

            condition = new NewTaskTip("NewTaskTip");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();

            condition = new ActivityTips("ActivityTips");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();

            condition = new SociatyTips("SociatyTips");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();

            // 商店提示
            condition = new SalesTips("SalesTips");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();

            //神器
            condition = new ArtifactTips("ArtifactTips");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();

            //萌宠
            condition = new DemonPot("DemonPotTips");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();
            //组队
            condition = new TeamTips("TeamTips");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();
            //出征
            condition = new DispatchTips("DispatchTips");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();

            condition = null;

            //精灵提示
            condition = new SpriteTips("SpriteTips");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();

            //活动 - 玩家事件
            condition = new PlayerTips("PlayerTips");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();

            //竞技场
            condition = new ArenaTips("ArenaTips");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();

            //传记（武魂）
            condition = new BiographyTips("BiographyTips");
            Instance.activeConditions[condition.Name] = condition;
            condition.StartListen();

            condition = null;
        }

        /// <summary>
        /// Returns null for a name that was never registered.
        /// </summary>
        public static TipCondition GetTipCondition(string tipName)
        {
            if (!Instance.activeConditions.ContainsKey(tipName))
            {
                return null;
            }
            return Instance.activeConditions[tipName];
        }

        /// <summary>
        /// Each stored condition is stopped before the instance is dropped. The tree and listeners
        /// are discarded without sending false notifications.
        /// </summary>
        public static void Destroy()
        {
            if (sington != null)
            {
                foreach (var condition in sington.activeConditions.Values)
                {
                    condition.StopListen();
                }
            }
            sington = null;
        }

        public static bool Validate
        {
            get { return Instance.bValidate; }
            set
            {
                // This is the same as value differing from the current flag; assigning the current
                // value sends nothing.
                if ((Instance.bValidate && !value) ||
                   (!Instance.bValidate && value))
                {
                    Instance.bValidate = value;

                    // AllLvTips includes prefix nodes, so every node in the tree, not only end
                    // ones, is notified with the new value.
                    List<Tip> allEndTips = Instance.root.AllLvTips;
                    foreach (Tip tip in allEndTips)
                    {
                        NotifyTipState(tip.FullName, value);
                    }
                }
            }
        }


        /// <summary>
        /// 添加一个tip
        /// </summary>
        /// <param name="tipName">全局tip，tips结构是树形的</param>
        public static void AddTip(string tipName)
        {
            // The tree is built from root one segment at a time. On an empty tree,
            // AddTip("bag.item") creates "bag" and then "bag.item", notifying "bag" true before
            // "bag.item" true when validated.
            string[] tinyTipNames = tipName.Split('.');
            Tip currentTip = Instance.root;
			bool bCreate;
			
            for (int i = 0; i < tinyTipNames.Length; i++)
            {
                // Only the last segment is marked as an end node. An existing node keeps its
                // earlier end flag, so adding "a.b" after "a" leaves "a" as an end node, and an
                // existing node named as the last segment becomes an end node.
                currentTip = currentTip.AppendChild(tinyTipNames[i],out bCreate, i == tinyTipNames.Length-1);

                // Nodes that already existed are not notified again, even when this call turns
                // them into end nodes.
                if (bCreate && Instance.bValidate)
                {
                    NotifyTipState(currentTip.FullName, true);
                }
            }
        }

        /// <summary>
        /// 移除一个tip
        /// </summary>
        /// <param name="tipName"></param>
        public static void RemoveTip(string tipName)
        {
            // FindChildren from root always yields a node below root, so Parent is never null
            // here.
            Tip targetTip = Instance.root.FindChildren(tipName);
            if (targetTip == null)
            {
                return;
            }

            Tip parentTip = targetTip.Parent;
            if (parentTip.RemoveChild(targetTip.Name))
            {
                if (Instance.bValidate)				//当前正在使用
                {
                    // The target is notified first, then its descendants in reverse pre-order, so
                    // each descendant is told before any of its own ancestors in that list.
                    NotifyTipState(targetTip.FullName, false);

                    List<string> childList = new List<string>();
                    targetTip.GetChildrenFullNames(childList);
                    for (int i = childList.Count - 1; i >= 0; i--)
                    {
                        NotifyTipState(childList[i], false);
                    }
                }

                // The cascade removes prefix nodes left empty. After AddTip("a.b"),
                // RemoveTip("a.b") removes "b"; "a" is then not an end and has no children, so it
                // is removed and notified false too.
                if (!parentTip.IsEnd && parentTip.ChildrenCount == 0)		//如果父节点不是一个tip，并且他不再是任何子节点的父节点
                {
                    RemoveTip(parentTip.FullName);
                }
            }
        }

        /// <summary>
        /// 通知某个tip状态改变
        /// </summary>
        /// <param name="ttName"></param>
        private static void NotifyTipState(string tipName, bool hasTip)
        {
            if (Instance.listenerDictManager.ContainsKey(tipName))
            {
                List<TipChangedCallback> callbacks = Instance.listenerDictManager[tipName];
                // Iterates backward so RemoveAt in the catch does not shift the callbacks still to
                // be visited.
                for (int i = callbacks.Count - 1; i >= 0; i--)
                {
                    try
                    {
                        callbacks[i](tipName, hasTip);
                    }
                    catch
                    {
                        // A callback that throws is dropped for good and its exception is
                        // swallowed; the remaining callbacks still run.
                        callbacks.RemoveAt(i);
                    }
                }               
            }

            // Unnamed listeners receive every notification of every node, after the named ones.
            for (int i = Instance.unnamedListeners.Count - 1; i >= 0; i--)
            {
                try
                {
                    Instance.unnamedListeners[i](tipName, hasTip);
                }
                catch
                {
                    Instance.unnamedListeners.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 添加一个tip的监听者（tipName要求是完整的）
        /// </summary>
        /// <param name="tipName"></param>
        /// <param name="toAdd"></param>
        public static void AddTipListener(string tipName, TipChangedCallback toAdd)
        {
            // Registration does not report the current state; callers query HasTip themselves, as
            // TipView.ChangeName does.
            if (string.IsNullOrEmpty(tipName) || toAdd == null)
            {
                return;
            }

            List<TipChangedCallback> callbacks;
            if (!Instance.listenerDictManager.TryGetValue(tipName,out callbacks))
            {
                callbacks = new List<TipChangedCallback>();
                Instance.listenerDictManager.Add(tipName, callbacks);
            }
            
            // Duplicates are ignored, by delegate equality, so one callback is invoked once per
            // notification.
            if (!callbacks.Contains(toAdd))
            {
                callbacks.Add(toAdd);
            }
        }

        public static void AddUnnamedTipListener(TipChangedCallback toAdd)
        {
            if (toAdd != null && !Instance.unnamedListeners.Contains(toAdd))
            {
                Instance.unnamedListeners.Add(toAdd);
            }
        }

        /// <summary>
        /// 移除事件的监听者
        /// </summary>
        /// <param name="name"></param>
        /// <param name="toRemove"></param>
        public static void RemoveTipListener(string tipName, TipChangedCallback toRemove)
        {
            if (toRemove == null || string.IsNullOrEmpty(tipName))
            {
                return;
            }

            List<TipChangedCallback> callbacks;
            if (!Instance.listenerDictManager.TryGetValue(tipName,out callbacks))
            {
                return;
            }

            callbacks.Remove(toRemove);

            // An emptied list is removed so the dictionary only keeps names with listeners.
            if (callbacks.Count == 0)
            {
                Instance.listenerDictManager.Remove(tipName);
            }
        }

        public static void RemoveUnnamedTipListener(TipChangedCallback toRemove)
        {
            if (toRemove != null)
            {
                Instance.unnamedListeners.Remove(toRemove);
            }
        }

        /// <summary>
        /// 是否有这个tip
        /// </summary>
        /// <param name="ttName"></param>
        /// <returns></returns>
        public static bool HasTip(string tipName)
        {
            // Prefix nodes count too, so "bag" is present while "bag.item" exists. The result is
            // false whenever Validate is false, even if the node exists.
            return Instance.bValidate && Instance.root.FindChildren(tipName) != null;
        }

        /// <summary>
        /// 改变状态，没有就创建一个
        /// </summary>
        /// <param name="tipName"></param>
        /// <param name="bHasTip"></param>
        public static void SetTip(string tipName, bool bHasTip)
        {
            if (bHasTip)
            {
                AddTip(tipName);
            }
            else
            {
                RemoveTip(tipName);
            }
        }

        /// <summary>
        /// Returns the full names of end nodes only, in NextLvTips order.
        /// </summary>
        public static string[] tipNames
        {
            get
            {
                List<Tip> list = Instance.root.NextLvTips;
                string[] result = new string[list.Count];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = list[i].FullName;
                }
                return result;
            }
        }

        public static Tip RootTip
        {
            get { return Instance.root; }
        }
        public static Tip tipRoot { get { return RootTip; } }
        // Whether the VIP functions are open (PlayerManager keeps it in step).
        public static bool OnOpenVipFunc;
    }

    /// <summary>
    /// Base type for the condition objects kept by TipManager; every hook below does nothing or
    /// returns false until a subclass overrides it.
    /// </summary>
    public abstract class TipCondition
    {
        private string name;

        public TipCondition(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }
        
        public virtual void StartListen() { }
        public virtual void StopListen() { }
        public virtual bool CheckCondition() { return false; }
        public virtual bool CheckCondition(int id) { return false; }
        public virtual bool CheckCondition(int taskid, int eventid) { return false; }
        // The event a condition is touched with (the type argument of TouchThis): a click on the
        // item clears its new mark (HeroTips.TipType.newHero).
        public static class State { public const int WhenClicked = 6; }

        public virtual void TouchThis() { }
        public virtual void TouchThis(int id) { }
        public virtual void TouchThis(int id1, int id2) { }
    }
    #endregion

    /// <summary>
    /// 效果静态id
    /// </summary>
    public int m_EffectId = 0;
    /// <summary>
    /// 标签的名字,是完整的
    /// </summary>
    public string m_TipName;
    /// <summary>
    /// 目标物体
    /// </summary>
    public GameObject m_Target;
    /// <summary>
    /// 编辑器模式下是否检测被遮挡
    /// </summary>
    public bool m_ClipCheck = true;
    /// <summary>
    /// 可允许偏移的范围
    /// </summary>
    public Vector2 m_Deviation = new Vector2(1f,1f);

    /// <summary>
    /// The full name this view is subscribed under. It stays null until ChangeName sets it, and an
    /// empty name clears it again.
    /// </summary>
    protected string tipName;              //标签的名字
    /// <summary>
    /// Created on the first true state and kept while hidden; only OnDestroy stops it.
    /// </summary>
    protected Effect m_Effect;
    protected bool m_TipState;
    /// <summary>
    /// Found lazily by CheckPanel; while it is null, no clip test runs.
    /// </summary>
    private UIPanel parentPanel;
    /// <summary>
    /// Lets Update skip the range test on frames where the object has not moved.
    /// </summary>
    private Vector3 lastPos;               //上一帧的物体位置
    /// <summary>
    /// Set by ChangeName, so Start leaves a name that was set in code before Start ran.
    /// </summary>
    protected bool bDirectName = false;  
    // Under the names subclasses use: the tip's name, its shown state, whether it was named directly.
    protected string m_TipsName { get { return tipName; } set { tipName = value; } }
    protected bool m_bShow { get { return m_TipState; } set { m_TipState = value; } }
    protected bool m_HasChangedName { get { return bDirectName; } set { bDirectName = value; } }

    /// <summary>
    /// 主动调整激活状态
    /// 逻辑：有目标物体时激活目标物体，否则激活自身
    /// </summary>
    /// <param name="bActive"></param>
    protected void ValidateActive(bool bActive)
    {
        // The target branch applies only when a target other than this object is assigned;
        // otherwise this object itself is shown or hidden.
        if (m_Target && m_Target != gameObject)
        {
            m_Target.SetActive(bActive);
            if (!gameObject.activeSelf)                      //如果自身没有激活，但是被指定了目标物体的话需要激活一下，因为自身逻辑需要监听
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            gameObject.SetActive(bActive);
        }
    }

    protected virtual void Start()
    {
        // The inspector name is passed through Strings.GetComplateString with backtick delimiters
        // and UIParamsPool.Instance before subscribing; with no name, the view hides itself.
        if (!bDirectName && !string.IsNullOrEmpty(m_TipName))
        {
            ChangeName(Strings.GetComplateString(m_TipName, '`', '`', UIParamsPool.Instance));
        }
        else if (!bDirectName)
        {
            ValidateActive(false);
        }
    }

    /// <summary>
    /// 编辑器模式下如果没有指定panel，需要在第一次进行物体走动的时候自动指定一下
    /// </summary>
    private void CheckPanel()
    {
        // Walks up the ancestors and stops at the first one carrying a UIPanel.
        for (Transform current = transform.parent; parentPanel == null && current != null; current = current.parent)
        {
            parentPanel = current.GetComponent<UIPanel>();
        }
    }

    protected virtual void Update()
    {
        // The search needs m_ClipCheck, which is cleared at the end of the first Update that has
        // an effect, so it runs in that one frame at most.
        if (parentPanel == null && m_ClipCheck && m_Effect != null)
        {
            CheckPanel();
        }

        if (parentPanel != null && m_Effect != null && m_Effect.Target != null && parentPanel.hasClipping)
        {
            Vector3 curPos = transform.position;    //减少计算开支
            // When the object has not moved, the range test is skipped, except on a forced check.
            // m_ClipCheck is cleared at the end of the first frame that has an effect, so the
            // forced check happens only on that Update.
            if (curPos != lastPos || m_ClipCheck)
            {
                // The clip region is compared in the panel's local space, so the world position is
                // converted first.
                Vector3 posInParent = parentPanel.worldToLocal.MultiplyPoint(transform.position);
                bool bActive = IsPositionInRange(posInParent, parentPanel.finalClipRegion);

                // The XOR is true only when the wanted state differs from the effect's current
                // state, which avoids redundant setActive calls.
                if (bActive ^ m_Effect.Target.activeSelf || m_ClipCheck)
                {
                    m_Effect.setActive(bActive);
                }
            }

            lastPos = curPos;
        }

        if (m_Effect != null)
        {
            m_ClipCheck = false;
        }
    }

    /// <summary>
    /// 判断某个坐标是否在区间内
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="v4"></param>
    private bool IsPositionInRange(Vector3 pos, Vector4 v4)
    {
        // v4 holds the center in x,y and the size in z,w. For (0,0,100,50), x spans -50..50 and y
        // spans -25..25. With m_Deviation (1,1), the point must lie at least one unit inside every
        // edge, so x must be within -49..49.
        float minX = v4.x - v4.z * 0.5f;
        float maxX = minX + v4.z;
        float minY = v4.y - v4.w * 0.5f;
        float maxY = minY + v4.w;

        return pos.x - m_Deviation.x >= minX && pos.x + m_Deviation.x <= maxX &&
               pos.y - m_Deviation.y >= minY && pos.y + m_Deviation.y <= maxY;
    }

    protected virtual void OnDestroy()
    {
        // RemoveTipListener ignores a null name, so a view that was never named can be destroyed.
        TipManager.RemoveTipListener(tipName, OnTipStateChanged);
        if (m_Effect != null)
        {
            m_Effect.stop();
            m_Effect = null;
        }
    }

    protected void OnTipStateChanged(string tipName, bool stateChanged)
    {
        // Stores the received state, which subclasses read as m_bShow.
        m_TipState  = stateChanged;
        if (stateChanged)
        {
            ValidateActive(true);
            if (m_EffectId != 0 && m_Effect == null)
            {
                // The effect is started only once; a later false state hides the object but keeps
                // the effect.
                m_Effect = EffectManager.Newbee.play(m_EffectId, null, gameObject);
            }
        }
        else
        {
            ValidateActive(false);
        }
    }

    /// <summary>
    /// 重设名称
    /// </summary>
    /// <param name="newname"></param>
    public virtual void ChangeName(string newname)
    {
        // Marked before anything else, so a later Start does not override this name even when it
        // is empty.
        bDirectName = true;
        // An empty name unsubscribes, hides the badge and clears tipName, so setting the same
        // name again afterwards subscribes again.
        if (string.IsNullOrEmpty(newname))                                  //置空(但是只解锁)
        {
            TipManager.RemoveTipListener(tipName, OnTipStateChanged);
            tipName = null;
            ValidateActive(false);

            return;
        }

        // Renaming to the current name neither resubscribes nor refreshes the shown state.
        if (newname == tipName)                                             //没有变化
        {
            return;
        }

        TipManager.RemoveTipListener(tipName, OnTipStateChanged);
        tipName = newname;
        // The GameObject is renamed to the full tip name.
        gameObject.name = tipName;

        if (!string.IsNullOrEmpty(newname))                                 //如果名字不为空
        {
            // The current state is applied before subscribing, because registering a listener
            // sends nothing by itself.
            OnTipStateChanged(tipName, TipManager.HasTip(tipName));
            TipManager.AddTipListener(tipName, OnTipStateChanged);
        }
    }
}
