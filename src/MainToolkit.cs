/*
 * Lazily creates one shared toolkit object, reachable through many alias properties, that pairs
 * outgoing network requests with the callbacks waiting for their replies, and adds a large set of
 * static helpers. Request registers callbacks under the expected reply id in a per-instance table,
 * then sends the packet. OnRecievedNetMsg removes that id's whole list and notifies it, so each
 * registration serves a single reply. Callbacks whose Unity target has been destroyed are skipped
 * both when added and when notified. The static helpers need no instance: they read game tables
 * through TableManager, convert points and rectangles between camera, panel and transform spaces,
 * parse delimited strings into arrays, and supply interpolation, bit and random-selection
 * arithmetic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using com.elvitix.mo.message;
using UModule.Net;
using ElviTix.TableUtility;
using static NotificationAgent;

public partial class MainToolkit
{
    /// <summary>
    /// Backing field for the shared instance. It is filled on first access through Toolkit and set
    /// back to null by Destroy.
    /// </summary>
    private static MainToolkit mToolkit;
    /// <summary>
    /// Creates the instance on first read. After Destroy, the next read builds a fresh instance
    /// whose callback table starts empty.
    /// </summary>
    public static MainToolkit Toolkit
    {
        get
        {
            if (mToolkit == null)
            {
                mToolkit = new MainToolkit();
            }
            return mToolkit;
        }
    }
    /// <summary>
    /// Every alias from here down forwards to Toolkit, so all of them share one instance and one
    /// pending-callback table.
    /// </summary>
    public static MainToolkit Instance { get { return Toolkit; } }
    public static MainToolkit instance { get { return Toolkit; } }
    public static MainToolkit inst { get { return Toolkit; } }
    public static MainToolkit S { get { return Toolkit; } }
    public static MainToolkit Singleton { get { return Toolkit; } }
    public static MainToolkit s_instance { get { return Toolkit; } }
    public static MainToolkit s_Instance { get { return Toolkit; } }
    public static MainToolkit sInstance { get { return Toolkit; } }
    public static MainToolkit shareToolkit { get { return Toolkit; } }
    public static MainToolkit manager { get { return Toolkit; } }
    public static MainToolkit GetInstance() { return Toolkit; }
    // The same toolkit under the names that its request callers use.
    public static MainToolkit MessageMgr { get { return Toolkit; } }
    public static MainToolkit InternalSender { get { return Toolkit; } }
    public static MainToolkit NetClient { get { return Toolkit; } }
    public static MainToolkit netManager { get { return Toolkit; } }
    public static MainToolkit network { get { return Toolkit; } }
    public static MainToolkit Net { get { return Toolkit; } }
    public static MainToolkit Server { get { return Toolkit; } }
    public static MainToolkit Network { get { return Toolkit; } }
    public static MainToolkit NetMsgCenter { get { return Toolkit; } }
    public static MainToolkit GameNetEventDispatch { get { return Toolkit; } }
    public static MainToolkit ShowLoadingSymbol { get { return Toolkit; } }
    public static MainToolkit net { get { return Toolkit; } }
    public static MainToolkit SendReq { get { return Toolkit; } }
    public static MainToolkit netSession { get { return Toolkit; } }
    public static MainToolkit requestMsg { get { return Toolkit; } }
    public static MainToolkit ref_NetClient { get { return Toolkit; } }
    public static MainToolkit networkInstance { get { return Toolkit; } }
    public static MainToolkit netMsgSystem { get { return Toolkit; } }
    public static MainToolkit NetProxy { get { return Toolkit; } }
    public static MainToolkit m_SocketMan { get { return Toolkit; } }
    public static MainToolkit m_MsgTransact { get { return Toolkit; } }
    public static MainToolkit s_net { get { return Toolkit; } }
    // True when the value is one of the collection's items.
    public static bool IsValueInCollection<T>(T value, ICollection<T> collection)
    {
        // A null collection gives false instead of throwing. Membership uses the collection's own
        // Contains and equality.
        return collection != null && collection.Contains(value);
    }
    // 安全销毁
    public static void Destroy()
    {
        // Only the static reference is dropped. The next accessor call builds a new instance, so
        // callbacks registered on the old one are not reached through the accessors any more.
        mToolkit = null;
    }

    /// <summary>
    /// Signature of a reply handler: errorCode and data are passed through unchanged from
    /// OnRecievedNetMsg.
    /// </summary>
    public delegate void RecieveNetMsgBrodcast(int errorCode, object data);
    // 等待响应的回复消息表
    private Dictionary<int, List<MsgBroadcast>> mMessages;

    // Constructor
    private MainToolkit()
    {
        // The constructor is private, so Toolkit is the only place an instance is created.
        this.mMessages = new Dictionary<int, List<MsgBroadcast>>();
    }

    // do net request. not wait response immediately.
    public void Request(PacketDistributed packet, MessageID expectID, params RecieveNetMsgBrodcast[] broadcasts)
    {
        // A null packet returns before anything is registered, so no callback is left waiting for
        // a reply that was never requested.
        if (packet == null)
        {
            return;
        }
        // Callbacks are registered before the send, so a reply handled right after the send
        // already finds them.
        this.AddMsgCallback(expectID, broadcasts);
        // The id sent comes from the packet itself, while callbacks are keyed by expectID, so the
        // request id and the awaited reply id may differ.
        NetworkManager.netCoreLib.SendToGameServer((int)packet.getMessageID(), packet, 0);
    }

    public void Request(PacketDistributed packet, MessageID expectID, NetworkManager.ServerType serverType, params RecieveNetMsgBrodcast[] broadcasts)
    {
        if (packet == null)
        {
            return;
        }
        // The server type is cast to int to pick the socket.
        SocketObject socket = NetworkManager.netCoreLib.GetSocketServer((int)serverType);
        // With no socket for that server type, nothing is registered and nothing is sent. The
        // caller receives neither a callback nor an error.
        if (socket != null)
        {
            this.AddMsgCallback(expectID, broadcasts);
            socket.SendMessage((int)packet.getMessageID(), packet);
        }
    }

    /// <summary>
    /// Drops every pending wait. The removed callbacks are never notified.
    /// </summary>
    public void ClearMsgCallback()
    {
        if (this.mMessages != null)
        {
            this.mMessages.Clear();
        }
    }

    /// <summary>
    /// Removes all callbacks waiting on this id. A later reply with that id then makes
    /// OnRecievedNetMsg return false.
    /// </summary>
    public void RemoveMsgCallback(MessageID expectID)
    {
        if (this.mMessages != null)
        {
            this.mMessages.Remove((int)expectID);
        }
    }

    public void AddMsgCallback(MessageID expectID, params RecieveNetMsgBrodcast[] broadcasts)
    {
        int id = (int)expectID;
        // A null or empty broadcasts array does nothing and creates no table entry.
        if (broadcasts != null && broadcasts.Length > 0)
        {
            List<MsgBroadcast> callbacks;
            // The list for an id is created on the first wait and reused by later registrations
            // until a reply consumes it.
            if (!this.mMessages.TryGetValue(id, out callbacks))
            {
                callbacks = new List<MsgBroadcast>();
                this.mMessages[id] = callbacks;
            }
            for (int i = 0; i < broadcasts.Length; i++)
            {
                // Each delegate is wrapped so that a callback whose Unity target is already
                // destroyed, or a null delegate, fails isVaild and is skipped.
                MsgBroadcast mb = new MsgBroadcast(broadcasts[i]);
                // Contains on the struct uses field-wise value equality, and delegates compare by
                // target and method, so the same method on the same object is stored once. If
                // every delegate is invalid, the list stays empty but the entry still exists.
                if (mb.isVaild && !callbacks.Contains(mb))
                {
                    callbacks.Add(mb);
                }
            }
        }
    }

    // The overload for handlers that hand the reply's result as uint.
    public bool OnRecievedNetMsg(MessageID messageID, uint nErrorCode, object param) { return OnRecievedNetMsg(messageID, (int)nErrorCode, param); }

    // go notify waited process
    public bool OnRecievedNetMsg(MessageID messageID, int nErrorCode, object param)
    {
        bool isWaited = false;
        int id = (int)messageID;
        List<MsgBroadcast> callbacks;
        if (this.mMessages.TryGetValue(id, out callbacks))
        {
            // The entry is removed before any callback runs. This makes registrations one-shot,
            // and a callback that registers again for the same id gets a new list that waits for
            // the next reply instead of being wiped.
            this.mMessages.Remove(id);
            isWaited = true;
            // looping the inverse will prevent the exception that lements was removed during the enumeration
            for (int i = callbacks.Count - 1; i >= 0; i--)
            {
                // Notify checks validity again, so a Unity target destroyed after registration is
                // skipped at this point.
                callbacks[i].Notify(nErrorCode, param);
            }
        }
        // True whenever an entry existed, even if it was empty or every callback was skipped.
        // False only when nothing was waiting on this id.
        return isWaited;
    }

    public static void SetLayerRecursively(GameObject obj, int newLayer)
    {
        // Passing true includes inactive children, and the result also contains obj's own
        // Transform, so the root's layer changes too.
        foreach (Transform tran in obj.GetComponentsInChildren<Transform>(true))
        {
            tran.gameObject.layer = newLayer;
        }
    }
    /// <summary>
    /// 判断AABB的碰撞检测
    /// </summary>
    /// <param name="bounds1"></param>
    /// <param name="bounds2"></param>
    /// <returns></returns>
    public static bool IsBoundsInCollision(Bounds bounds1, Bounds bounds2, float rate = 1f)
    {
        // Separating-axis test for axis-aligned boxes: on each axis, the boxes are apart when the
        // distance between centers exceeds half the sum of their sizes.
        Vector3 diff = bounds1.center - bounds2.center;
        diff.x = Mathf.Abs(diff.x);
        diff.y = Mathf.Abs(diff.y);
        diff.z = Mathf.Abs(diff.z);

        Vector3 length = bounds1.size + bounds2.size;
        // rate scales the allowed distance. With x sizes 2 and 2 the limit is 2. Centers 2.5 apart
        // are separated at rate 1, but at rate 1.5 the limit is 3, so they are not separated on x.
        length *= 0.5f * rate;
        // An axis whose summed size is zero or less never separates. Two flat boxes with zero z
        // size therefore count as colliding on z at any z distance.
        if (diff.x > length.x && length.x > 0f)
        {
            return false;
        }
        if (diff.y > length.y && length.y > 0f)
        {
            return false;
        }
        if (diff.z > length.z && length.z > 0f)
        {
            return false;
        }
        // Reached when no axis separates. Distance exactly equal to the limit counts as a
        // collision.
        return true;
    }
    /// <summary>
    /// 调整方向
    /// </summary>
    /// <param name="tran"></param>
    /// <returns></returns>
    public static Vector3 LookAtAhead(Transform tran)
    {
        Vector3 vec;
        vec = default(Vector3);
        UICamera camera = UICamera.FindCameraForLayer(5);
        // The result is the transform's world position moved 30 units toward negative z, e.g.
        // (1,2,5) gives (1,2,-25). x and y are unchanged.
        Vector3 mvec = new Vector3(tran.position.x, tran.position.y, tran.position.z - 30);
        vec = mvec;
        return vec;
    }

    // 消息传播（回调某个行为）
    public struct MsgBroadcast
    {
        /// <summary>
        /// The wrapped handler, and whether its target was a Unity object when the wrapper was
        /// built.
        /// </summary>
        private RecieveNetMsgBrodcast _broadcast;
        private bool _isUnityObject;
        public MsgBroadcast(RecieveNetMsgBrodcast broadcast)
        {
            this._broadcast = broadcast;
            // Recorded once at construction. Unity's overloaded comparison treats a destroyed
            // object as null, so this tells "target destroyed" apart from "target never was a
            // Unity object".
            this._isUnityObject = (broadcast != null && (broadcast.Target as UnityEngine.Object) != null);
        }
        public bool isVaild
        {
            get
            {
                if (this._broadcast == null)
                {
                    return false;
                }
                if (this._isUnityObject)
                {
                    UnityEngine.Object o = this._broadcast.Target as UnityEngine.Object;
                    // A destroyed Unity object still has a non-null reference, but the overloaded
                    // == reports it as null, so the callback is treated as gone.
                    if (o == null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Invalid handlers are skipped silently, with no error and no removal from any list.
        /// </summary>
        public void Notify(int nErrorCode, object param)
        {
            if (this.isVaild)
            {
                this._broadcast(nErrorCode, param);
            }
        }
    }

    #region Cast

    public static T CastData<T>(object data)
    {
        // Gives default(T) both when data is null and when it has another type. For value types
        // this cannot be told apart from a real zero or false.
        if (data != null && data is T)
        {
            return (T)data;
        }
        return default(T);
    }

    /// <summary>
    /// True when the cast succeeded or when data is null; false only for non-null data of another
    /// type. CastData&lt;int&gt;(null, out r) returns true with r 0, while CastData&lt;int&gt;("a",
    /// out r) returns false.
    /// </summary>
    public static bool CastData<T>(object data, out T result)
    {
        if (data != null && data is T)
        {
            result = (T)data;
            return true;
        }
        result = default(T);
        return data == null;
    }

    /// <summary>
    /// Compares name with each value's ToString exactly and case-sensitively, in the order
    /// Enum.GetValues returns, and stops at the first match. Numeric strings do not match.
    /// </summary>
    public static bool TryCaseEnum<T>(string name, out T value)
    {
        System.Array values = System.Enum.GetValues(typeof(T));
        for (int i = 0; i < values.Length; i++)
        {
            T item = (T)values.GetValue(i);
            if (item.ToString() == name)
            {
                value = item;
                return true;
            }
        }
        value = default(T);
        return false;
    }

    /// <summary>
    /// Case-insensitive substring match that takes the first value, in Enum.GetValues order, whose
    /// name contains keyword. For names Alpha and Beta the keyword "ET" finds Beta, and an empty
    /// keyword matches the first value.
    /// </summary>
    public static bool TryFindEnum<T>(string keyword, out T value)
    {
        System.Array values = System.Enum.GetValues(typeof(T));
        for (int i = 0; i < values.Length; i++)
        {
            T item = (T)values.GetValue(i);
            if (item.ToString().ToLower().Contains(keyword.ToLower()))
            {
                value = item;
                return true;
            }
        }
        value = default(T);
        return false;
    }

    #endregion

    # region Rects and Region

    public static Bounds UIScreenBounds2D(Transform localTran, bool is2D)
    {
               
        // When is2D is set, the result is the reference-resolution rectangle from UIScreenBounds.
        // Otherwise it is the model camera's pixel rectangle.
        if (is2D)
        {
            return UIScreenBounds(localTran);
        }
        
        UnityEngine.Camera cameraModel = null;
        // The model camera of GRoot.Root is preferred. The layer lookup is used only when no root
        // exists.
        if (GRoot.Root == null)
        {
            cameraModel = NGUITools.FindCameraForLayer(5);
        }
        else
        {
            cameraModel = GRoot.Root.mModelCamera;
        }
            
        if (cameraModel == null)
        {
            // With no camera, the result is a zero-size Bounds at the origin, which callers cannot
            // tell apart from a real empty rectangle.
            return new Bounds();
        }
        // The screen corners are converted at depth 0 from the camera.
        Vector3 lb = cameraModel.ScreenToWorldPoint(new Vector3(0, 0));
        Vector3 rt = cameraModel.ScreenToWorldPoint(new Vector3(cameraModel.pixelWidth, cameraModel.pixelHeight));
        // A Transform tests false when null or destroyed. In that case the bounds stay in world
        // space.
        if (localTran)
        {
            lb = localTran.worldToLocalMatrix.MultiplyPoint(lb);
            rt = localTran.worldToLocalMatrix.MultiplyPoint(rt);
        }
        // The size is rt - lb, so a localTran that mirrors an axis gives negative size components.
        Bounds screenRect = new Bounds((lb+rt) * 0.5f, rt - lb);

        return screenRect;
    }

    public static Bounds UIScreenBounds(Transform localTran)
    {
        UnityEngine.Camera cameraModel = null;
        if (GRoot.Root == null)
        {
            cameraModel = NGUITools.FindCameraForLayer(5);
        }
        else
        {
            cameraModel = GRoot.Root.mModelCamera;
        }

        if (cameraModel == null)
        {
            return new Bounds();
        }
        
        // Unlike the pixel-based path, the rectangle is RefWidth by RefHeight, centered on the
        // camera's local origin. With 1280 by 720 the local corners are (-640,-360) and (640,360)
        // before the camera transform is applied.
        Vector3 RefSize = new Vector3(UILayout.RefWidth, UILayout.RefHeight);

        Vector3 refLB = cameraModel.transform.localToWorldMatrix.MultiplyPoint(RefSize * -0.5f);
        Vector3 refRT = cameraModel.transform.localToWorldMatrix.MultiplyPoint(RefSize * 0.5f);
        if (localTran)
        {
            refLB = localTran.worldToLocalMatrix.MultiplyPoint(refLB);
            refRT = localTran.worldToLocalMatrix.MultiplyPoint(refRT);
        }
        Bounds screenRect = new Bounds((refLB + refRT) * 0.5f, refRT - refLB);

        return screenRect;
    }

    #endregion

    #region Array Operation


    // 调整表
    public static void TryMalloc<T>(ref T[] list, int count, bool sumCount = false)
    {
        // A count of zero or less leaves list untouched, even when it is null.
        if (count <= 0) { return; }
        // With sumCount, the target is the current length plus count; otherwise it is count alone.
        // For length 4 and count 3, sumCount gives 7, while without it the target 3 is below 4 and
        // the array is kept. The array never shrinks.
        int resultCount = sumCount && list != null ? (list.Length + count) : count;
        if (list != null && list.Length >= resultCount)
        {
            return;
        }
        T[] data = new T[resultCount];
        if (list != null)
        {
            // Existing items keep their indices, and new slots hold default(T).
            System.Array.Copy(list, data, list.Length);
        }
        // Only the caller's ref variable is replaced. Any other reference to the old array still
        // sees the old, shorter array.
        list = data;
    }

    // 表排序 大到小true  小到大false
    public static void SortArray(int[] array, bool isTure)
    {
        // In-place exchange sort that compares every pair (i, j>i), so it takes O(n squared)
        // comparisons.
        for (int i = 0; i < array.Length - 1; ++i)
        {
            for (int j = i + 1; j < array.Length; ++j)
            {
                int current = array[i];
                int next = array[j];
                // With isTure false, a pair swaps when current > next, giving ascending order:
                // [3,1,2] becomes [1,2,3]. With true, the XOR swaps when current <= next, giving
                // descending order, and equal values are swapped as well.
                if ((current > next) ^ isTure)
                {
                    array[i] = next;
                    array[j] = current;
                }
            }
        }
    }

    #endregion

    #region Dungeon FB and level up limits

    public static DungeonSchedule FindPrevioursFB(int blockID)
    {
        // Linear scan over every schedule row. The first row met while enumerating the pool whose
        // blockIDs contains blockID is returned. A null blockIDs list never matches.
        IDictionary<int, TableBase> mapPool = TableManager.GetInstance().GetDataPool(typeof(DungeonSchedule));
        if (mapPool != null)
        {
            foreach (var tb in mapPool.Values)
            {
                DungeonSchedule ds = tb as DungeonSchedule;
                if (IsValueInCollection<int>(blockID, ds.blockIDs))
                {
                    return ds;
                }
            }
        }
        return null;
    }

    public static int[] FindPrevioursFBs(int levelUpID)
    {
        DungeonBlock dungeon = TableManager.GetInstance().GetData<DungeonBlock>(levelUpID);
        if (dungeon == null)
        {
            return null;
        }
        // The block's unlock condition is parsed into an expression tree, and its references are
        // read from that tree instead of evaluating the condition.
        com.elvitix.core.expression.EpsTree e = com.elvitix.core.expression.ExpressionManager.GetExpression(dungeon.unlockCondition);
        if (e == null)
        {
            return null;
        }

        // free necessary expresssion checking and scan all references by using the dungeon previous fb expression
        List<string> listReference = new List<string>();
        e.GetReferences(listReference, false);

        // R2_28 每关的下关引用都是这样，每次使用都必须去掉开头的 R2_
        {
            // 这里不需要返回给调用者 listReference
            for (int i = listReference.Count - 1; i >= 0; --i)
            {
                if (!listReference[i].StartsWith("R2_"))
                {
                    listReference.RemoveAt(i);
                }
            }
        }

        // Null, not an empty array, is returned when the condition references no matching names.
        if (listReference.Count == 0)
        {
            return null;
        }

        int[] fbIDs = new int[listReference.Count];
        for (int i = 0; i < fbIDs.Length; i++)
        {
            // Substring(3) drops the three-character prefix, so "R2_28" gives 28. A remainder that
            // is not a number leaves 0 in that slot instead of failing.
            int.TryParse(listReference[i].Substring(3), out fbIDs[i]);
        }

        return fbIDs;
    }

    public static FunctionOpen FoundFuncIDCondition(uint func_id)
    {
        // 0 is rejected because every mask contains all bits of 0, so it would match the first
        // row.
        if (func_id == 0)
        {
            return null;
        }
        IDictionary<int, TableBase> tableFuntc = TableManager.GetInstance().GetDataPool(typeof(FunctionOpen));
        if (tableFuntc != null)
        {
            foreach (var tb in tableFuntc.Values)
            {
                FunctionOpen funcTable = tb as FunctionOpen;
                // A row matches when its mask holds every bit of func_id: func_id 0b0100 matches
                // funcMask 0b0110 but not 0b0010. The first matching row in pool order wins.
                if ((funcTable.funcMask & func_id) == func_id)
                {
                    return funcTable;
                }
            }
        }
        return null;
    }

    public static LevelUp FoundLevelUpID(uint func_id)
    {
        // Zero is treated as no function and gives null. Otherwise rows are matched by exact
        // funcID equality.
        if (func_id == 0)
        {
            return null;
        }
        IDictionary<int, TableBase> tableFuntc = TableManager.GetInstance().GetDataPool(typeof(LevelUp));
        if (tableFuntc != null)
        {
            foreach (var tb in tableFuntc.Values)
            {
                LevelUp funcTable = tb as LevelUp;
                if (funcTable.funcID == func_id)
                {
                    return funcTable;
                }
            }
        }
        return null;
    }

    public static void ShowFunctionLimitMsg(uint func_id)
    {
        // 功能矩阵项解析
        FunctionOpen open_func = FoundFuncIDCondition(func_id);
        if (open_func != null)
        {
            // The function row names the dungeon that unlocks it. When that dungeon row exists,
            // its localized name is placed in the UI parameter pool under "fbName" before the
            // message is shown.
            DungeonSchedule fb_table = TableManager.GetInstance().GetData<DungeonSchedule>(open_func.dungeonID);
            if (fb_table != null)
            {
                UIParamsPool.Instance.Declare("fbName", Strings.LookUpDictionary(fb_table.nameID));
                MsgCenter.ShowMessageIgnoreSame(126);
            }
            else
            {
                // With no function row or no dungeon row, the other message is shown and no
                // parameter is declared.
                MsgCenter.ShowMessageIgnoreSame(107);
            }
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(107);
        }
    }

    #endregion

    #region General query
    public static string FoundItemIcon(int itemID)
    {
        ItemBase table = TableManager.GetInstance().GetData<ItemBase>(itemID);
        if (table == null)
        {

            // Missing item rows give an empty icon name.
            return string.Empty;
        }
        return table.icon;
    }
    public static string FoundItemName(int itemID)
    {
        ItemBase table = TableManager.GetInstance().GetData<ItemBase>(itemID);
        if (table == null)
        {
            return string.Empty;
        }
        // Goes through this class's string overload of LookUpDictionary. Numeric text resolves
        // through the Dictionary table, and any other text is returned as it is.
        return LookUpDictionary(table.nameID);
    }
    public static string FoundHeadIcon(int head_id)
    {
        HeadList head = TableManager.GetInstance().GetDataByKey(typeof(HeadList), head_id) as HeadList;
        if (head == null)
        {
            // Missing head rows fall back to a fixed icon name.
            return "heroheads.lingyuan";
        }
        return head.mIcon;
    }
    public static string FoundHeroName(int heroID)
    {
        HeroBase table = TableManager.GetInstance().GetData<HeroBase>(heroID);
        // Resolves through Strings.LookUpDictionary, not through this class's own lookup.
        return Strings.LookUpDictionary(table.nameID);
    }

    #endregion

    # region Arithmetric

    public static float Sum(params float[] arrayData)
    {
        float result = 0;
        for (int i = 0; i < arrayData.Length; ++i)
        {
            result += arrayData[i];
        }
        return result;
    }

    public static float Avg(params float[] arrayData)
    {
        // An empty input gives 0 instead of the NaN that 0/0 would produce.
        return arrayData.Length > 0 ? (Sum(arrayData) / arrayData.Length) : 0;
    }
    #endregion

    #region Color
    public static Color TheColorValue(string colorString)
    {
        // The text is read as a 32-bit ARGB hex value, and a leading "0x" is accepted by Convert.
        // Text that is not hex throws.
        UInt32 color = System.Convert.ToUInt32(colorString, 16);

        // "FF336699" gives a=255, r=51, g=102, b=153, divided by 255 to (0.2,0.4,0.6,1). A
        // six-digit string such as "336699" has alpha 0, so the color is fully transparent.
        return new Color
        {
            a = (color & 0xFF000000) >> 24,
            r = (color & 0x00FF0000) >> 16,
            g = (color & 0x0000FF00) >> 8,
            b = (color & 0x000000FF),
        } / 255f;
    }
    #endregion

    #region VIP

    public static VipBase TheVipBase(int op)
    {
        // op caps the player's VIP level. With player level 7, op 5 reads row 5 and op 10 reads
        // row 7. A missing row gives null.
        int level = Mathf.Min(PlayerManager.GetInstance().VipLevel, op);
        VipBase vip_base = TableManager.GetInstance().GetDataByKey(typeof(VipBase), level) as VipBase;
        return vip_base;
    }

    #endregion

    #region Check Align Anchor return bool

    /// <summary>
    /// Each of these tests groups the nine pivots by one edge or center line. Center passes both
    /// center tests, and a corner such as TopLeft passes AlignLeft and AlignTop but neither center
    /// test.
    /// </summary>
    public static bool AlignHCenter(UIWidget.Pivot p)
    {
        return (p == UIWidget.Pivot.Center || p == UIWidget.Pivot.Top || p == UIWidget.Pivot.Bottom);
    }

    public static bool AlignVCenter(UIWidget.Pivot p)
    {
        return (p == UIWidget.Pivot.Center || p == UIWidget.Pivot.Left || p == UIWidget.Pivot.Right);
    }

    public static bool AlignLeft(UIWidget.Pivot p)
    {
        return (p == UIWidget.Pivot.Left || p == UIWidget.Pivot.TopLeft || p == UIWidget.Pivot.BottomLeft);
    }

    public static bool AlignRight(UIWidget.Pivot p)
    {
        return (p == UIWidget.Pivot.Right || p == UIWidget.Pivot.TopRight || p == UIWidget.Pivot.BottomRight);
    }

    public static bool AlignTop(UIWidget.Pivot p)
    {
        return (p == UIWidget.Pivot.Top || p == UIWidget.Pivot.TopLeft || p == UIWidget.Pivot.TopRight);
    }

    public static bool AlignBottom(UIWidget.Pivot p)
    {
        return (p == UIWidget.Pivot.Bottom || p == UIWidget.Pivot.BottomLeft || p == UIWidget.Pivot.BottomRight);
    }

    #endregion


    #region Const Declare

    // VIP特权1
    public static float VIP_Abyss_Coin_Amplitude(int level)
    {
        // level caps the player's VIP level the same way as TheVipBase.
        VipBase table = TheVipBase(level);
        if (table == null)
        {
            return 0f;
        }
        // The table stores the value scaled by 10000, so a stored 2500 becomes 0.25. A missing row
        // gives 0.
        return table.abyssCoinAmplitude * 0.0001f;
    }

    // 整值
    public static int ConstInteger(int id)
    {
        // A missing row gives 0, which callers cannot tell apart from a stored 0. The float and
        // string readers below behave the same with 0 and an empty string.
        ConstDefinition table = TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), id) as ConstDefinition;
        if (table == null)
        {
            return 0;
        }
        return table.intValue;
    }
    // 浮点
    public static float ConstFloat(int id)
    {
        ConstDefinition table = TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), id) as ConstDefinition;
        if (table == null)
        {
            return 0f;
        }
        return table.floatValue;
    }
    // 字符串
    public static string ConstString(int id)
    {
        ConstDefinition table = TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), id) as ConstDefinition;
        if (table == null)
        {
            return string.Empty;
        }
        return table.stringValue;
    }

    public static SysNotification NewNotification(int id)
    {
        NotificationSchedule schedule = TableManager.GetInstance().GetData<NotificationSchedule>(id);
        if (schedule == null)
        {
            return null;
        }
        // The notification is built field by field from the schedule row, and the row id is kept
        // as fScheduleId.
        SysNotification notify = new SysNotification();
        notify.fScheduleId = id;
        notify.strMsg = schedule.message;
        notify.strTitle = schedule.title;
        // An empty action button text leaves the notification's own default in place.
        if (!string.IsNullOrEmpty(schedule.actionButton))
        {
            notify.strActionButton = schedule.actionButton;
        }
        // The table integer is cast to the enum without a range check.
        notify.timeUnit = (TimeUnit)schedule.timeUnit;
        // The text must match the pattern exactly, or ParseExact throws. The ':' in the pattern
        // stands for the current culture's time separator.
        notify.time = System.DateTime.ParseExact(schedule.time, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
        notify.number = schedule.number;
        // Any positive sound value enables sound; zero or negative disables it.
        notify.sound = schedule.sound > 0;
        return notify;
    }

    #endregion


    #region Copy and String To Array

    public static float[] CopyFloatArray(float[] array)
    {
        // Builds an independent array of the same length, so later changes to either array do not
        // affect the other.
        float[] copy = new float[array.Length];
        for (int i = 0; i < array.Length; i++)
        {
            copy[i] = array[i];
        }
        return copy;
    }

    public static int[] CopyIntArray(int[] array)
    {
        int[] copy = new int[array.Length];
        for (int i = 0; i < array.Length; i++)
        {
            copy[i] = array[i];
        }
        return copy;
    }

    public static int[] StringToIntArray(string str, Char cut = ',', bool noneZero = true)
    {
        List<int> list = new List<int>();
        // Splits on cut. Parts that do not parse, including the empty parts produced by ",,", are
        // dropped without error.
        string[] STRInfo = str.Split(cut);
        for (int i = 0; i < STRInfo.Length; i++)
        {
            int value = 0;
            if (Int32.TryParse(STRInfo[i], out value))
            {
                // Zeros are kept only when noneZero is false. "3,0,x,5" gives [3,5], or [3,0,5]
                // with noneZero false. Leading and trailing spaces are allowed by TryParse.
                if (value != 0 || !noneZero)
                {
                    list.Add(value);
                }
            }
        }
        return list.ToArray();
    }

    public static long[] StringToLongArray(string str, Char cut = ',', bool noneZero = true)
    {
        List<long> list = new List<long>();
        // Same rules as StringToIntArray, but each part is parsed into a 64-bit value.
        string[] STRInfo = str.Split(cut);
        for (int i = 0; i < STRInfo.Length; i++)
        {
            long value = 0;
            if (Int64.TryParse(STRInfo[i], out value))
            {
                if (value != 0 || !noneZero)
                {
                    list.Add(value);
                }
            }
        }
        return list.ToArray();
    }
    // change string to array
    public static float[] StringToFloatArray(string str, Char cut = ',', bool noneZero = true)
    {
        List<float> list = new List<float>();
        string[] STRInfo = str.Split(cut);
        for (int i = 0; i < STRInfo.Length; i++)
        {
            float value = 0;
            // Parsing follows the current culture's number format, which decides the decimal
            // separator.
            if (float.TryParse(STRInfo[i], out value))
            {
                if (value != 0 || !noneZero)
                {
                    list.Add(value);
                }
            }
        }
        return list.ToArray();
    }

    // change array to string
    public static string ArrayToString<T>(T[] array, char cut = ',')
    {
        // Builds "1,2,3" from [1,2,3] with no trailing separator. An empty array gives an empty
        // string, and a null element adds nothing.
        string retStr = string.Empty;
        for (int i = 0; i < array.Length; i++)
        {
            retStr += array[i];
            if (i != array.Length - 1)
            {
                retStr += cut;
            }
        }
        return retStr;
    }

    # endregion

    # region 数据get

    // 判断字符串是否有
    public static bool IsContainsTargetStr(string str, string target, char split = ',')
    {
        // Whole-token comparison, not substring: "10,20" with target "1" gives false.
        string[] array = str.Split(split);
        foreach (string _str in array)
        {
            if (_str == target)
            {
                return true;
            }
        }
        return false;
    }

    public static bool ParseLineup(string input, out int[] lineup, out int formationType)
    {
        lineup = null;
        formationType = 0;
        if (string.IsNullOrEmpty(input))
        {
            return false;
        }
        // The expected form is "lineup|formation". Parts after the second are ignored.
        string[] array = input.Split('|');
        if (array.Length == 0)
        {
            return false;
        }
        // The first part is parsed by Strings.ParseArray into lineup. If it fails, the result is
        // false.
        if (array.Length > 0 && !Strings.ParseArray(array[0], out lineup))
        {
            return false;
        }

        // A missing second part keeps formationType 0 and still returns true. A second part that
        // is not a number returns false.
        if (array.Length > 1 && !int.TryParse(array[1], out formationType))
        {
            return false;
        }
        return true;
    }

    public static bool ParseInt(string str, ref int result)
    {
        string tmpStr = str;
        int fromBase = 10;
        // A "0x" or "0X" prefix switches to base 16, and Convert then reads eight hex digits as
        // two's complement, so "0xFFFFFFFF" gives -1.
        if (str.StartsWith("0x") || str.StartsWith("0X"))
        {
            tmpStr = str.Substring(2);
            fromBase = 16;
        }
        try
        {
            result = Convert.ToInt32(tmpStr, fromBase);
            return true;
        }
        catch (System.Exception ex)
        {
            // On a parse failure the exception is logged, false is returned, and result keeps its
            // previous value.
            LogManager.GetInstance().LogException(ex.Message, ex);
            return false;
        }
    }

    public static List<int> IntoIntList(int[] list, bool CheakNone = false, int Contrast = 0)
    {
        List<int> IntList = new List<int>();
        for (int i = 0; i < list.Length; i++)
        {
            // With CheakNone, values equal to Contrast are skipped. [0,5,0,7] gives [5,7], or
            // [0,0,7] when Contrast is 5.
            if (CheakNone)
            {
                if (list[i] != Contrast)
                {
                    IntList.Add(list[i]);
                }
            }
            else
            {
                IntList.Add(list[i]);
            }
        }
        return IntList;
    }

    public static List<int> ByteToIntList(byte[] list, bool CheakNone = false, int Contrast = 0)
    {
        List<int> IntList = new List<int>();
        for (int i = 0; i < list.Length; i++)
        {
            if (CheakNone)
            {
                // Bytes are widened to int before the comparison, so a Contrast outside 0..255
                // filters nothing.
                if (list[i] != Contrast)
                {
                    IntList.Add(list[i]);
                }
            }
            else
            {
                IntList.Add(list[i]);
            }
        }
        return IntList;
    }

    public static List<bool> ByteToBoolList(byte[] list)
    {
        List<bool> BoolList = new List<bool>();
        for (int i = 0; i < list.Length; i++)
        {
            // Only a byte equal to exactly 1 becomes true. 2 or 255 become false.
            if (list[i] == 1)
            {
                BoolList.Add(true);
            }
            else
            {
                BoolList.Add(false);
            }
        }
        return BoolList;
    }

    public static Vector3 ChangeVector(Vector3 newV, Vector3 targetV, bool XBoolchoose, bool YBoolchoose, bool ZBoolchoose)
    {
        // Vector3 is a struct, so targetV is a copy and the caller's vector is unchanged. With
        // newV (1,2,3), targetV (7,8,9) and only Y chosen, the result is (7,2,9).
        if (XBoolchoose)
        {
            targetV.x = newV.x;
        }
        if (YBoolchoose)
        {
            targetV.y = newV.y;
        }
        if (ZBoolchoose)
        {
            targetV.z = newV.z;
        }
        return targetV;
    }

    public static List<int> CheckBits(int tmpvalue)
    {
        List<int> tmpbits = new List<int>();
        int newvalue = 1;
        for (int i = 0; i < 32; i++)
        {
            // The masks are tested from the low bit upward, so 10 gives [2,8]. At i = 31 the mask
            // is int.MinValue, so -1 gives 32 entries ending in a negative one.
            newvalue = 1 << i;
            if ((tmpvalue & newvalue) != 0)
            {
                tmpbits.Add(newvalue);
            }
        }
        return tmpbits;
    }

    public static List<int> CheckBitsIndex(int tmpvalue)
    {
        List<int> tmpbits = new List<int>();
        int newvalue = 1;
        for (int i = 0; i < 32; i++)
        {
            newvalue = 1 << i;
            if ((tmpvalue & newvalue) != 0)
            {
                // Adds bit positions instead of masks, so 10 gives [1,3].
                tmpbits.Add(i);
            }
        }
        return tmpbits;
    }

    // tran coordinate from worldspace to localspace, tran.world ->  tran.local
    public static Vector3 Position2Local(Transform transform, Transform localTran)
    {
        // this make the children's positon in this object
        if (localTran)
        {
            // When localTran is null or destroyed, the world position is returned unchanged.
            return localTran.worldToLocalMatrix.MultiplyPoint(transform.transform.position);
        }
        return transform.transform.position;
    }
    public static Vector3 Position2Local(Vector3 position, Transform tran)
    {
        // this make the children's positon in this object
        if (tran)
        {
            // The raw world point is mapped into tran's local space, or returned as it is when
            // tran is missing.
            return tran.worldToLocalMatrix.MultiplyPoint(position);
        }
        return position;
    }
    // change coordinate from  srcTran spaces to dstTran spaces. refPostion must be the position in sprTran local Space
    public static Vector3 ChangeLocalPositionSpace(Vector3 refPostion, Transform sprTran, Transform dstTran)
    {
        Vector3 result = refPostion;
        // A missing source treats refPostion as already in world space. A missing destination
        // leaves the result in world space.
        if (sprTran)
        {
            result = sprTran.localToWorldMatrix.MultiplyPoint(result);
        }
        if (dstTran)
        {
            result = dstTran.worldToLocalMatrix.MultiplyPoint(result);
        }
        return result;
    }


    public static void MoveTargetToScreenPoint(UnityEngine.Camera camera, Transform target, Vector2 screenPoint)
    {
        if (!camera || !target)
        {
            return;
        }
        // convert localPosition to screen coordinate
        Vector3 refPosition = camera.transform.worldToLocalMatrix.MultiplyPoint(target.position);
        // The target keeps its depth along the camera's forward axis, so only its screen x and y
        // change and its distance from the camera plane stays the same.
        Vector3 curPosition = new Vector3(screenPoint.x, screenPoint.y, refPosition.z);
        curPosition = camera.ScreenToWorldPoint(curPosition);
        target.position = curPosition;
    }

    public static Vector3 LocalDeltaToScreenPoint(UnityEngine.Camera camera, Transform refTran, Vector3 refPos, Vector2 delta)
    {
        if (!camera || !refTran)
        {
            // With a missing camera or reference transform the result is zero.
            return Vector2.zero;
        }
        // The Vector2 conversions drop z. delta is converted as a screen point at depth 0, mapped
        // into refTran's space and compared with refPos in x and y only, so the result's z is
        // always 0.
        Vector2 v0 = refPos;
        Vector2 v1 = camera.ScreenToWorldPoint(delta);
        v1 = refTran.worldToLocalMatrix.MultiplyPoint(v1);
        Vector3 deltaPos = v1 - v0;
        return deltaPos;
    }

    public static Bounds GetWidgetBounds(UIWidget widget)
    {
        // Passing no local transform gives bounds in world space.
        return GetWidgetBounds(widget, null);
    }

    public static Bounds GetWidgetBounds(UIWidget widget, Transform localTran)
    {
        if (!widget)
        {
            return new Bounds();
        }
        // Only corners 0 and 2 are used, as opposite corners of the widget. The other two are not
        // converted.
        Vector3[] corners = widget.worldCorners;
        if (localTran)
        {
            corners[0] = localTran.worldToLocalMatrix.MultiplyPoint(corners[0]);
            corners[2] = localTran.worldToLocalMatrix.MultiplyPoint(corners[2]);
        }
        return new Bounds((corners[0] + corners[2]) * 0.5f, corners[2] - corners[0]);
    }

    public static Bounds GetPanelClipBounds(UIPanel panel, Transform localTran)
    {
        if (!panel)
        {
            return new Bounds();
        }
        // Local-space bounds of the panel
        Vector4 v = panel.clipRange;
        // clipRange holds the center in x and y and the size in z and w. (0,0,200,100) gives min
        // (-100,-50) and max (100,50) in panel space.
        Vector3 center = new Vector3(v.x, v.y);
        Vector3 size = new Vector2(v.z, v.w);
        Vector3 minScreen = center - 0.5f * size;
        Vector3 maxScreen = minScreen + size;
        // When localTran is the panel itself, the clip rectangle is already in that space.
        // Otherwise the panel's local-to-world matrix is applied, followed by localTran's
        // world-to-local matrix when one is given, so a null localTran gives world space.
        if (localTran != panel.transform)
        {
            Matrix4x4 mat = panel.transform.localToWorldMatrix;
            if (localTran)
            {
                mat = localTran.worldToLocalMatrix * mat;
            }
            minScreen = mat.MultiplyPoint(minScreen);
            maxScreen = mat.MultiplyPoint(maxScreen);
        }

        return new Bounds((minScreen + maxScreen) * .5f, maxScreen - minScreen);
    }

    // localTran means the 3D model localTran 也可以理解为真实的场景UI 上
    public static void ClipModel(Bounds modelBounds, Transform localTran)
    {
        if (!localTran || !localTran.renderer)
        {
            return;
        }
        // Reading renderer.materials gives per-renderer material instances, so the vector set
        // below affects only this renderer.
        Material[] mats = localTran.renderer.materials;
        // The reference is the model camera's screen rectangle in world space. modelBounds must be
        // in that same space, and only its x and y are used.
        Bounds refScreenBounds = UIScreenBounds2D(null, false);
        Vector4 modelClipRange = new Vector4();
        // A zero-size model gets the full range. The layout is min x, max x, min y, max y, each as
        // a 0..1 fraction of the screen, not x, y, width, height.
        if (modelBounds.size == Vector3.zero)
        {
            modelClipRange.x = 0;
            modelClipRange.y = 1;
            modelClipRange.z = 0;
            modelClipRange.w = 1;
        }
        else
        {
            // 3D模型的局部UI上的位置 =》屏幕3D模型的位置
            Vector2 lb_ref = refScreenBounds.min;
            Vector2 rt_ref = refScreenBounds.max;
            Vector2 lb_model = (Vector2)modelBounds.min;
            Vector2 rt_model = (Vector2)modelBounds.max;

            //lb_model scale to 0 ~ 1
            modelClipRange.x = (lb_model.x - lb_ref.x) / (rt_ref.x - lb_ref.x);
            modelClipRange.y = (rt_model.x - lb_ref.x) / (rt_ref.x - lb_ref.x);
            modelClipRange.z = (lb_model.y - lb_ref.y) / (rt_ref.y - lb_ref.y);
            modelClipRange.w = (rt_model.y - lb_ref.y) / (rt_ref.y - lb_ref.y);
        }

        for (int i = 0; i < mats.Length; i++)
        {
            // Only materials using that shader receive _ClipRange. All others keep their values.
            if (mats[i].shader.name != "UI shader/Clip Model")
            {
                continue;
            }
            mats[i].SetVector("_ClipRange", modelClipRange);
        }
    }

    public static void ResetPanelClipPosition(UIPanel panel, Vector3 referPos)
    {
        if (!panel)
        {
            return;
        }
        // because localObject contain the clip area, so we must keep both(localObject and the clipArea) all change at the same time.
        Vector3 refScreenPos = panel.transform.localPosition;
        // cause this function will change the clip position of it, so the localposition of the panel must be calculated first.
        panel.transform.localPosition = referPos;
        // calc the other offset that depender the  panel.clipPosition
        Vector3 offset = referPos - refScreenPos;
        // The clip offset moves against the panel's movement so the clipped content stays in place
        // on screen. Moving the panel from (0,0) to (30,-20) changes clipOffset (0,0) to (-30,20).
        Vector2 curPos = panel.clipOffset;
        curPos.x = curPos.x - offset.x;
        curPos.y = curPos.y - offset.y;
        panel.clipOffset = curPos; // will change the clipping position

        UIScrollView scrollView = panel.GetComponent<UIScrollView>();
        if (scrollView != null)
        {
            // The scroll view's bars are refreshed after the clip change so that they match the
            // new offset.
            scrollView.UpdateScrollbars(false);
        }
    }

    /// <summary>
    /// ConstraintTargetInScreenOffset
    /// </summary>
    /// <param name="camera"></param>
    /// <param name="target"></param>
    /// <param name="reference"></param>
    /// <returns> offset to ref point </returns>
    public static Vector2 ConstraintTargetInScreenOffset(UnityEngine.Camera camera, Transform target, Vector4 reference)
    {
        if (!camera || !target)
        {
            return Vector3.zero;
        }
        // target of this camera viewing space position
        Vector3 wsPosition = camera.transform.worldToLocalMatrix.MultiplyPoint(target.transform.position);
        // The screen corners are taken at the target's own depth, so they lie in the target's
        // plane.
        Vector3 lbPosition = new Vector3(0, 0, wsPosition.z);

        Vector3 rtPosition = new Vector3(camera.pixelWidth, camera.pixelHeight, wsPosition.z);
        lbPosition = camera.ScreenToWorldPoint(lbPosition);
        rtPosition = camera.ScreenToWorldPoint(rtPosition);

        //==target's parent space
        Transform parent = target.transform.parent;
        // Both corners are brought into the parent's space, the same space as the target's
        // localPosition. The target must therefore have a parent.
        lbPosition = parent.worldToLocalMatrix.MultiplyPoint(lbPosition);
        rtPosition = parent.worldToLocalMatrix.MultiplyPoint(rtPosition);
        {
            float lbX, rtX, rtY, lbY;
            // reference is a rectangle around the target's local position: x,y offset its center,
            // z is its width and w its height. rtY is its top edge and lbY its bottom edge.
            lbX = target.transform.localPosition.x + reference.x - reference.z * .5f;
            rtX = lbX + reference.z;
            rtY = target.transform.localPosition.y + reference.y + reference.w * .5f;
            lbY = rtY - reference.w;


            // A positive offset pushes the rectangle right or up when it leaves the left or bottom
            // of the screen; a negative offset pushes it left or down. With screen x from -100 to
            // 100 and the rectangle from -120 to -20, xOffset is 20. A rectangle wider than the
            // screen gets the sum of both terms.
            float xOffset = Mathf.Max(0.0f, lbPosition.x - lbX) + Mathf.Min(0.0f, rtPosition.x - rtX);
            float yOffset = Mathf.Max(0.0f, lbPosition.y - lbY) + Mathf.Min(0.0f, rtPosition.y - rtY);
            return new Vector2(xOffset, yOffset);
        }
    }

    /// <summary>
    /// ConstraintTargetInScreen
    /// </summary>
    /// <param name="camera"></param>
    /// <param name="target"></param>
    /// <param name="reference"></param>
    public static void ConstraintTargetInScreen(UnityEngine.Camera camera, Transform target, Vector4 reference)
    {
        if (!camera || !target)
        {
            return;
        }
        Vector2 offset = ConstraintTargetInScreenOffset(camera, target, reference);
        // The position is written only when a correction is needed.
        if (offset != Vector2.zero)
        {
            Vector3 curPos = target.transform.localPosition;
            curPos += new Vector3(offset.x, offset.y);
            target.transform.localPosition = curPos;
        }
    }

    public static void ConstraintTargetInScreen(UnityEngine.Camera camera, UIPanel target)
    {
        if (!camera || !target)
        {
            return;
        }
        // The panel's clipRange serves as the rectangle around the panel's local position.
        ConstraintTargetInScreen(camera, target.transform, target.clipRange);
    }

    public static Vector2 TheTouchOrMousePosition()
    {
        if (Input.touchCount > 0)
        {
            // While any touch exists, the first touch wins over the mouse. The mouse position is
            // returned as Vector2, so its z is dropped.
            return Input.touches[0].position;
        }
        return Input.mousePosition;
    }

    // 裁剪区域转局部坐标
    public static Bounds GetPanelClipBounds2Local(UIPanel panel, Transform localTran)
    {
        // The result matches GetPanelClipBounds, built through ChangeLocalPositionSpace from the
        // bottom-left and top-right corners of the clip rectangle. A null localTran gives world
        // space.
        Vector4 v = panel.clipRange;
        Vector3 lbScreen = new Vector3(v.x - v.z * .5f, v.y - v.w * .5f);
        Vector3 rtScreen = lbScreen + new Vector3(v.z, v.w);

        lbScreen = ChangeLocalPositionSpace(lbScreen, panel.transform, localTran);
        rtScreen = ChangeLocalPositionSpace(rtScreen, panel.transform, localTran);
        return new Bounds(0.5f * (lbScreen + rtScreen), rtScreen - lbScreen);
    }

    # endregion

    # region math func

    public static bool IsCurveUseful(AnimationCurve curve)
    {
        if (curve == null)
        {
            return false;
        }
        // At least two keys are required. EvaluateCurvePercent reads both the first and the last
        // key.
        if (curve.length < 2)
        {
            return false;
        }
        return true;
    }

    public static bool CheckAnyBits(int bitSwitch, int bitsMask)
    {
        // With mask 0b0110 and switch 0b0100, CheckAnyBits is true and CheckAllBits is false. A
        // zero mask makes any false and all true.
        return ((bitSwitch & bitsMask) != 0);
    }

    public static bool CheckAllBits(int bitSwitch, int bitsMask)
    {
        return ((bitSwitch & bitsMask) == bitsMask);
    }

    public static float KValue(float start, float end, float k)
    {
        // Unclamped linear interpolation: start 10, end 20 and k 0.25 give 12.5, and k 1.5
        // extrapolates to 25.
        return start + k * (end - start);
    }
    //if start equals with end
    public static float JugeValue(float TmpStart, float TmpEnd, float jugevalue)
    {
        if (TmpStart == TmpEnd)
        {
            // When the bounds are equal, jugevalue is added as an absolute step instead of a
            // fraction: start and end 5 with jugevalue 2 give 7, while start 5, end 9 and
            // jugevalue 0.5 also give 7.
            return TmpStart + jugevalue;
        }
        else
        {
            return TmpStart + jugevalue * (TmpEnd - TmpStart);
        }

    }

    public static Vector4 KValue(Vector4 start, Vector4 end, float k)
    {
        // Unclamped, like the float version.
        return start + k * (end - start);
    }

    public static Vector3 KValue(Vector3 tmpStart, Vector3 tmpEnd, Vector3 jugevalue)
    {
        Vector3 TmpResult = new Vector3();
        // Each axis gets its own factor from jugevalue, so the axes can advance at different
        // rates.
        TmpResult.x = KValue(tmpStart.x, tmpEnd.x, jugevalue.x);
        TmpResult.y = KValue(tmpStart.y, tmpEnd.y, jugevalue.y);
        TmpResult.z = KValue(tmpStart.z, tmpEnd.z, jugevalue.z);
        return TmpResult;
    }

    public static bool CountNum(ref int maxnum, int myrate)
    {
        // The counter advances on every call and resets to 0 when it reaches myrate. With myrate 3
        // the calls return false, false, true, and then the cycle repeats. A myrate of 1 or less
        // makes every call true.
        maxnum = maxnum + 1;
        if (maxnum >= myrate)
        {
            maxnum = 0;
            return true;
        }
        return false;
    }

    public static float Lerp(float curValue, float destValue, float rate, float epslon)
    {
        float distance = Mathf.Abs(destValue - curValue);
        // Snapping to the target inside epsilon lets repeated per-frame calls finish exactly
        // instead of approaching forever. Mathf.Lerp clamps rate to 0..1.
        if (distance <= epslon)
        {
            return destValue;
        }
        return Mathf.Lerp(curValue, destValue, rate);
    }

    public static Vector3 Lerp(Vector3 curValue, Vector3 destValue, float rate, float epslon)
    {
        // Same snapping rule on the vector distance. Vector3.Lerp also clamps rate.
        if ((curValue - destValue).magnitude <= epslon)
        {
            return destValue;
        }
        return Vector3.Lerp(curValue, destValue, rate);
    }

    // STEPSUM==(m+1)*m/2
    public static int StepSum(int stepNum)
    {
        if (stepNum > 0)
        {
            // 4 gives 10. Products above int.MaxValue wrap in an unchecked context, which starts
            // at stepNum 46341.
            return (stepNum + 1) * stepNum / 2;
        }
        return 0;
    }
    public static T[] ProductRandom<T>(BetterList<T> arraylist, int size)
    {
        T[] countBetter = new T[size];
        List<T> IDArray = new List<T>();
        for (int listIdx = 0; listIdx < arraylist.size; listIdx++)
        {
            IDArray.Add(arraylist[listIdx]);
        }
        // A source shorter than size is padded with random duplicates until it holds exactly size
        // items, so every original item appears in the result at least once.
        while (IDArray.Count < size)
        {
            int TmpIdx = UnityEngine.Random.Range(0, IDArray.Count);
            IDArray.Add(IDArray[TmpIdx]);
        }

        // size items are drawn without replacement, so a source of size or more items gives
        // distinct positions in random order. Random.Range excludes its upper bound.
        for (int tmpTimes = 0; tmpTimes < size; tmpTimes++)
        {
            int PutIdx = UnityEngine.Random.Range(0, IDArray.Count);
            countBetter[tmpTimes] = IDArray[PutIdx];
            IDArray.RemoveAt(PutIdx);
        }
        return countBetter;
    }
    public static T[] ProductRandom<T>(ICollection<T> list, int count)
    {
        T[] countBetter = new T[count];
        List<T> IDArray = new List<T>();
        foreach (T t in list)
        {
            IDArray.Add(t);
        }
        // Same padding and drawing as the BetterList overload, but the copy is filled by
        // enumerating the collection.
        while (IDArray.Count < count)
        {
            int TmpIdx = UnityEngine.Random.Range(0, IDArray.Count);
            IDArray.Add(IDArray[TmpIdx]);
        }

        for (int tmpTimes = 0; tmpTimes < count; tmpTimes++)
        {
            int PutIdx = UnityEngine.Random.Range(0, IDArray.Count);
            countBetter[tmpTimes] = IDArray[PutIdx];
            IDArray.RemoveAt(PutIdx);
        }
        return countBetter;
    }

    public static bool CloseTo(Transform tran, Vector3 position, float rate, float epslon)
    {
        // Called repeatedly, the local position converges: each call moves one Lerp step toward
        // the target and returns true, snapping exactly, once within epsilon.
        if ((tran.localPosition - position).magnitude <= epslon)
        {
            tran.localPosition = position;
            return true;
        }
        tran.localPosition = Vector3.Lerp(tran.localPosition, position, rate);
        return false;
    }
    public static bool CloseToWorldPosition(Transform tran, Vector3 position, float rate, float epslon)
    {
        // Same rule as CloseTo, applied to the world position.
        if ((tran.position - position).magnitude <= epslon)
        {
            tran.position = position;
            return true;
        }
        tran.position = Vector3.Lerp(tran.position, position, rate);
        return false;
    }
    public static bool CloseTo(Transform source, Transform dest, float rate, float epslon)
    {
        // Follows another transform's current world position. A moving destination is re-read on
        // every call.
        if ((source.position - dest.position).magnitude <= epslon)
        {
            source.position = dest.position;
            return true;
        }
        source.position = Vector3.Lerp(source.position, dest.position, rate);
        return false;
    }

    public static bool IsAllZero(int[] array)
    {
        // An empty array counts as all zero.
        foreach (int tmpNum in array)
        {
            if (tmpNum != 0)
            {
                return false;
            }
        }
        return true;
    }

    public static float FactorValue(float minValue, float maxValue, float curValue)
    {
        // Equal bounds give 0 instead of dividing by zero. Otherwise this inverts KValue without
        // clamping: min 10, max 20 and cur 15 give 0.5, while cur 25 gives 1.5.
        if (maxValue == minValue)
        {
            return 0f;
        }
        return (curValue - minValue) / (maxValue - minValue);
    }

    public static string NameAs(params System.Object[] strings)
    {
        string tmpStr = string.Empty;
        for (int index = 0; index < strings.Length; ++index)
        {
            if (index > 0)
            {
                tmpStr += "_";
            }
            // NameAs("hero", 3, "a") gives "hero_3_a". NameInfo splits that back, but a part that
            // itself contains "_" does not come back as one piece.
            tmpStr += strings[index].ToString();
        }
        return tmpStr;
    }

    public static string[] NameInfo(string strInfo)
    {
        string[] TmpInfo = strInfo.Split('_');
        return TmpInfo;
    }

    public static string[] EquipmentsStr(BagData.Item[] equipList)
    {
        string[] pftEquipStr = new string[equipList.Length];
        for (int i = 0; i < equipList.Length; i++)
        {
            // Slots holding an item that tests false become "0", so the output keeps the same
            // length and slot order as equipList.
            if (equipList[i])
            {
                pftEquipStr[i] = equipList[i].mEquipData.oID;
            }
            else
            {
                pftEquipStr[i] = "0";
            }
        }
        return pftEquipStr;
    }

    /// <summary>
    /// 比较两个名字，名字可能是数字，从小到大。0为等于，大于0为大
    /// </summary>
    /// <param name="name1"></param>
    /// <param name="name2"></param>
    /// <returns></returns>
    public static int Compare(string name1, string name2)
    {
        string[] elementsOfName1 = name1.Split('_');
        string[] elementsOfName2 = name2.Split('_');

        int minLength = Mathf.Min(elementsOfName1.Length, elementsOfName2.Length);
        for (int i = 0; i < minLength; ++i)
        {
            int value1, value2;
            // A pair of parts compares numerically only when both parse as integers. "lv_2" comes
            // before "lv_10", where plain text order would put "10" first.
            if (Int32.TryParse(elementsOfName1[i], out value1) &&
                Int32.TryParse(elementsOfName2[i], out value2))
            {
                if (value1 != value2)
                {
                    return value1 - value2;
                }
            }
            else
            {
                if (elementsOfName1[i] != elementsOfName2[i])
                {
                    // Parts that are not numeric use string.Compare, which is culture-sensitive.
                    return string.Compare(elementsOfName1[i], elementsOfName2[i]);
                }
            }
        }
        // When every shared part is equal, the name with fewer parts comes first: "a_1" comes
        // before "a_1_2".
        return (elementsOfName1.Length - elementsOfName2.Length);
    }

    public static void ShiftList<T>(List<T> list)
    {
        // Rotates left by one: [1,2,3] becomes [2,3,1]. Lists of zero or one item are unchanged.
        if (list.Count > 1)
        {
            T first = list[0];
            list.RemoveAt(0);
            list.Add(first);
        }
    }

    public static int CountSelectedHeros(JobType job)
    {
        int sum = 0;
        foreach (int heroGID in HeroManager.GetInstance().bag)
        {

            // Ids without attributes are skipped. JobType_None counts every hero that has
            // attributes.
            ActorData ad = HeroManager.GetInstance().AttributeList[heroGID];
            if (ad == null)
            {
                continue;
            }
            if (job == JobType.JobType_None
                || ad.HeroJob == job)
            {
                ++sum;
            }
        }
        return sum;

    }

    public static void SortHeroListByJob(List<int> heroGidList)
    {
        // Sorts the caller's list in place using CompareJob.
        heroGidList.Sort(new CompareJob());

    }

    public static float RangeValue(float offset, int count, int unitID)
    {
        // Places unit unitID among count units spaced offset apart and centered on 0. Count 3 with
        // offset 10 gives -10, 0, 10. Count 4 gives -15, -5, 5, 15, where the half-step below
        // recenters even counts.
        int index = count / 2;
        float value = (unitID - index) * offset;
        if (count % 2 == 0)
        {
            value += offset / 2;
        }
        return value;
    }


    /// <summary>
    ///  MainToolkit.Toolkit.EvaluateCurvePercent(AnimationCurve curve, float percent);
    ///  percent [0,1]   ： 是曲线[Key.time.start, Key.time.end] 方向采样的比例
    ///  return [0,1] ：其曲线上的值位于花清单value.start, value.end 的比例
    /// </summary>
    /// <param name="curve"></param>
    /// <param name="percent"></param>
    /// <returns></returns>
    public static float EvaluateCurvePercent(AnimationCurve curve, float percent)
    {
        Keyframe[] mapInfo = curve.keys;
        float mapStartX = mapInfo[0].time;
        float mapEndX = mapInfo[mapInfo.Length - 1].time;
        // The curve must have at least one key. percent is clamped to 0..1 by Mathf.Lerp and
        // mapped into the time span between the first and last keys.
        float positionX = Mathf.Lerp(mapStartX, mapEndX, percent);

        float mapStartY = mapInfo[0].value;
        float mapEndY = mapInfo[mapInfo.Length - 1].value;
        float positionY = curve.Evaluate(positionX);


        // When the first and last values are equal, the raw difference is returned instead of a
        // ratio. Keys (0,0) and (2,10) with a value of 4 at time 1 give 0.4 for percent 0.5.
        if (mapStartY == mapEndY)
        {
            return positionY - mapStartY;
        }

        return (positionY - mapStartY) / (mapEndY - mapStartY);
    }
    #endregion

    #region Dictionary
    // A dictionary id that a table holds as text (a name column).
    public static string LookUpDictionary(string dictID)
    {
        int id;
        // Numeric text such as "1203" is looked up in the Dictionary table, while other text such
        // as "Hello" is returned unchanged.
        return int.TryParse(dictID, out id) ? LookUpDictionary(id) : dictID;
    }
    public static string LookUpDictionary(int dictID)
    {
        Dictionary dt = TableManager.GetInstance().GetData<Dictionary>(dictID);
        // An id with no row gives an empty string.
        return dt != null ? dt.text : string.Empty;
    }
    #endregion
}
