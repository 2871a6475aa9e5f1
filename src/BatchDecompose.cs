/*
 * Runs a batch equipment breakdown. A confirm dialog shows the first queued item and what it
 * breaks down into. On confirmation a coroutine drives the nested DecomposeProcess singleton,
 * which sends the queue to the server in groups and collects the replies. Each successful reply
 * merges its rewards and moves the sent items into a result list; the coroutine fills a progress
 * bar, removes result items from the bag as the bar passes them, then applies the rest and shows
 * the rewards. GetOnekeyDecompose must create or reset the singleton before Start reads it, and
 * OnDestroy clears it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.elvitix.mo.message;
using UnityEngine;

public class BatchDecompose : MonoBehaviour
{
    /// <summary>
    /// Holds one breakdown queue as a static singleton: items move from m_Items to m_DecomposeItem
    /// while a request is pending, and then to m_ResultItems once the server answers with success.
    /// </summary>
    public class DecomposeProcess
    {
        private static DecomposeProcess instance;
        private int m_NumPerLoop;
        private List<BagData.Item> m_Items;
        private List<BagData.Item> m_ResultItems;
        /// <summary>
        /// Items in the request now awaiting a reply; a non-empty list means a request is in
        /// flight.
        /// </summary>
        private List<BagData.Item> m_DecomposeItem;
        private List<ItemInfo> m_RewardItems;
        private int m_TotalCount;
        /// <summary>
        /// Counts items put into requests at send time, not at reply time; skipped items are never
        /// counted, so it can end below m_TotalCount.
        /// </summary>
        private int m_CompleteCount;
        /// <summary>
        /// Cleared by each NextDecompose and set by AplyResult; GetOnekeyDecompose refuses to reuse
        /// the instance while it is false.
        /// </summary>
        private bool m_ResultApplyed;
        private bool m_PlayedSE;
        private BatchDecomposeCallback m_OnComplishCallback;

        public static DecomposeProcess Instance { get { return instance; } }
        /// <summary>
        /// The caller's list is stored by reference, so removals in NextDecompose empty that same
        /// list.
        /// </summary>
        private DecomposeProcess(int perGroup, List<BagData.Item> deleteQ)
        {
            m_NumPerLoop = perGroup;
            m_Items = deleteQ;
            m_TotalCount = m_Items.Count;
            m_RewardItems = new List<ItemInfo>();
            m_ResultItems = new List<BagData.Item>();
            m_DecomposeItem = new List<BagData.Item>();
        }
        /// <summary>
        /// True when there is no instance or no request is pending.
        /// </summary>
        public static bool EndProcess()
        {
            if(instance != null && instance.m_DecomposeItem.Count > 0)
                return false;
            return true;
        }
        public static void Destroy()
        {
            instance = null;
        }

        public BagData.Item NextDecomposeItem { get { return m_Items == null || m_Items.Count <= 0 ? null : m_Items[0]; } }
        public int TotalCount { get { return m_TotalCount; } }
        public bool IsDecomposing { get { return m_DecomposeItem.Count > 0; } }
        public BatchDecomposeCallback OnComplishCallBack { get { return m_OnComplishCallback; } set { m_OnComplishCallback = value; } }

        /// <summary>
        /// Takes existing items off the front of the queue until m_NumPerLoop are gathered,
        /// skipping ones whose m_Exist is false without counting them, and sends their unique IDs
        /// in one request. Returns false when nothing was sent, which ends the coroutine's outer
        /// loop; with 10 queued and groups of 4, calls send 4, 4 and 2, then return false.
        /// </summary>
        public bool NextDecompose()
        {
            if (m_Items.Count == 0)
                return false;
            // Marks the run unapplied, so a new GetOnekeyDecompose is refused until AplyResult
            // runs.
            m_ResultApplyed = false;
            CSBatchDecompose batch = PacketDistributed.CreatePacket(MessageID.CSBatchDecompose) as CSBatchDecompose;
            m_DecomposeItem.Clear();
            while (m_DecomposeItem.Count < m_NumPerLoop && m_Items.Count > 0)
            {
                BagData.Item itemNow = m_Items[0];
                m_Items.RemoveAt(0);
                if (!itemNow.m_Exist)
                    continue;
                m_DecomposeItem.Add(itemNow);
                batch.AddEquipID(itemNow.m_Data.mUniqueID);
            }
            
            if (batch.EquipIDCount > 0)
                MainToolkit.Instance.Request(batch, MessageID.SCBatchDecomposeRet, OnDescomposeRet);

            // Counted before the reply arrives, so the coroutine's target already includes this
            // group while it waits.
            m_CompleteCount += m_DecomposeItem.Count;
            return batch.EquipIDCount > 0;
        }
        public int CompleteCount { get { return m_CompleteCount; } }

        /// <summary>
        /// Reply handler for one group. On success it starts the looping sound once, merges rewards
        /// and moves the group into m_ResultItems. On error it shows the code's message and the
        /// group is dropped. Either way m_DecomposeItem is cleared last, which releases the
        /// coroutine's wait.
        /// </summary>
        void OnDescomposeRet( int _errcode, object _msg )
        {
            if(_errcode == 0)
            {
				// Sound 110 is started only if none is playing; the coroutine stops and destroys
				// it at the end.
				if(!m_PlayedSE && null == SEToolkit.FindAudioSrc(110))
				{
					m_PlayedSE = true;
					AudioSystem.Instance.play(110, null, AudioSystem.SwitchType.Loop, null);
				}
                SCBatchDecomposeRet ret = _msg as SCBatchDecomposeRet;
                RewardMsg reward = ret.mReward;
                // Rewards are merged by ItemID: a reply giving item A ×2 and a later one giving A
                // ×3 leave one A entry with ItemNum 5.
                for (int i = 0; i < reward.ItemsCount; ++i)
                {
                    ItemInfo rewardItem = reward.GetItemList(i);
                    bool add = true;
                    for( int j = 0; j < m_RewardItems.Count; ++j )
                    {
                        ItemInfo item = m_RewardItems[j];
                        if( item.ItemID == rewardItem.ItemID )
                        {
                            item.ItemNum = item.ItemNum + rewardItem.ItemNum;
                            add = false;
                            break;
                        }
                    }

                    if( add )
                        m_RewardItems.Add(rewardItem);
                }
                m_ResultItems.AddRange(m_DecomposeItem);
                if(m_OnComplishCallback != null)
                    m_OnComplishCallback(m_Items.Count > 0);
            }
            else
            {
                MsgCenter.ShowMessage(_errcode);
                if(m_OnComplishCallback != null)
                    m_OnComplishCallback(false);
            }
            m_DecomposeItem.Clear();
        }
        /// <summary>
        /// Removes each remaining result item from the bag and reports it, then shows each merged
        /// reward. Items already removed by AplyDecomposed are no longer in the list, and a second
        /// call before the next NextDecompose does nothing.
        /// </summary>
        public void AplyResult()
        {
            if(m_ResultApplyed)
                return;
            foreach(BagData.Item item in m_ResultItems)
            {
                BagData.instance.UseItem(item.m_EquipInfo.dataID, item, 1);
                SDKManager.OnUseItem(item.m_EquipInfo.dataID, 1, "装备分解");
            }
            for (int i = 0; i < m_RewardItems.Count; i++)
            {
                ItemInfo rewardItem = m_RewardItems[i];
                // 右上角显示物品变化
                TaskManager.ShowHasItemMessage(rewardItem.ItemID, rewardItem.ItemNum);
            }
            m_ResultApplyed = true;
            m_ResultItems.Clear();
        }
        /// <summary>
        /// Removes up to num items from the front of m_ResultItems from the bag and returns how
        /// many it removed. A num of zero or less, or no results returned yet, gives 0.
        /// </summary>
        public int AplyDecomposed(int num)
        {
            int aply = 0;
            while (aply < num && m_ResultItems.Count > 0)
            {
                BagData.Item itemNow = m_ResultItems[0];
                m_ResultItems.RemoveAt(0);
                BagData.instance.UseItem(itemNow.m_EquipInfo.dataID, itemNow, 1);
                ++aply;
                SDKManager.OnUseItem(itemNow.m_EquipInfo.dataID, 1, "装备分解");
            }
            return aply;
        }
        /// <summary>
        /// Returns a copy of the merged rewards and clears them, so a second call returns an empty
        /// list.
        /// </summary>
        public List<ItemInfo> GetResults()
        {
            List<ItemInfo> list = new List<ItemInfo>();
            list.AddRange(m_RewardItems);
            m_RewardItems.Clear();
            return list;
        }

        /// <summary>
        /// Reuses the instance for a new queue; m_RewardItems and m_NumPerLoop are not touched
        /// here.
        /// </summary>
        private void ResetTargetList(List<BagData.Item> deleteQ)
        {
            m_Items = deleteQ;
            m_TotalCount = m_Items.Count;
            m_CompleteCount = 0;
        }

        /// <summary>
        /// Creates or reuses the singleton for q and returns true. Returns false for an empty q, or
        /// when an instance has a request pending or an unapplied run. A freshly created instance
        /// also counts as unapplied, so a second call before any run has been applied returns
        /// false. perGroup only takes effect on creation.
        /// </summary>
        public static bool GetOnekeyDecompose(List<BagData.Item> q, int perGroup)
        {
            if(instance != null)
            {
                if(instance.IsDecomposing || !instance.m_ResultApplyed)
                    return false;
            }
            if(q.Count > 0)
            {
                if(instance == null)
                    instance = new DecomposeProcess(perGroup, q);
                else
                    instance.ResetTargetList(q);
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// next is true after a successful reply when queue items remain, and false on an error.
    /// </summary>
    public delegate void BatchDecomposeCallback(bool next);
    public UISlider m_Progress;
    public UILabel m_TxtPro;
    public UILabel m_TxtConent;
    public ItemView m_SourceItem;
    public ItemView m_DestinationItem;
    /// <summary>
    /// Base fill rate of the bar as a fraction per second; the coroutine raises it when the
    /// per-second item minimum needs more.
    /// </summary>
    public float m_ProcessSpeed = 0.3f;
    /// <summary>
    /// 进度条进度计算过程中设定的每秒最小分解道具数量
    /// </summary>
    public float m_MinDecomposePerSeconds = 1;
    
    DecomposeProcess m_Process;
    public ButtonAgent m_BtnYes;
    public ButtonAgent m_BtnNo;

    /// <summary>
    /// Pauses the bag window when more than one item is queued. For a single item the text names it
    /// and its breakdown output; several items get a fixed text.
    /// </summary>
    void Start()
    {
        m_Process = DecomposeProcess.Instance;
        
        BagWindow bag = WindowActor.Manager.GetWindow("BagWindow") as BagWindow;
        if (bag && m_Process.TotalCount > 1)
        {
            bag.m_Pause = true;
        }
        m_Progress.gameObject.SetActive(false);
        m_BtnYes.submitHandler = BtnYes_Click;
        m_BtnNo.submitHandler = BtnNo_Click;
        
        if (m_Process == null)
            return;

        BagData.Item item = m_Process.NextDecomposeItem;

        string itemName;
        int destinationID = BagData.DecomposeDestinationID(item.m_EquipInfo.type, out itemName);

        if(m_TxtConent)
        {
            if (m_Process.TotalCount > 1)
            {
                m_TxtConent.text = Strings.LookUpDictionary(240257);
            }
            else
            {
                string str_1 = Strings.LookUpDictionary(240258);
                UIParamsPool.Instance.Declare("itemname", item.m_Name);
                // The output name is wrapped with itemName and "[-]" only when itemName is set;
                // both params must be declared before DefaultComplateStr fills the template.
                UIParamsPool.Instance.Declare("getname", !String.IsNullOrEmpty(itemName) ? itemName + MainToolkit.FoundItemName(destinationID) + "[-]" : MainToolkit.FoundItemName(destinationID));
                m_TxtConent.text = Strings.DefaultComplateStr(str_1);
            }
        }

        if(m_SourceItem)
        {
            m_SourceItem.SetItem(item);
        }

        if(m_DestinationItem)
        {
            m_DestinationItem.SetItem(destinationID);
        }
    }
	
	void BtnYes_Click(GameObject go) 
    {
        if(m_Process == null)
            return;
        // Set before the coroutine starts, since replies invoke it.
        m_Process.OnComplishCallBack = OnBatchComplishCallback;
        StartCoroutine( "BatchDecomposeProcess" );
	}
    void BtnNo_Click( GameObject go)
    {
        MsgCenter.Submit( CommandID.CLOSE_WINDOW, 0 );
    }
	
	void OnBatchComplishCallback(bool next)
    {
        
    }
    void OnDestroy()
    {
        DecomposeProcess.Destroy();
    }
    /// <summary>
    /// Disables both buttons, then for each group sent waits until the reply arrives and the bar
    /// reaches the group's target, removing bag items as the bar passes them.
    /// </summary>
    IEnumerator BatchDecomposeProcess()
    {
        m_BtnNo.isEnabled = false;
        m_BtnYes.isEnabled = false;
        m_Progress.value = 0;
        m_Progress.gameObject.SetActive(true);
        m_TxtPro.text = string.Format( "{0}/{1}", 0, m_Process.TotalCount );
        
        yield return null;

        // Cap for the bar while a reply is pending; with 10 items it is 0.9, so the last item is
        // never shown done before the server answers.
        float preValue = (m_Process.TotalCount - 1) / (float)m_Process.TotalCount;
        int preCount = 0;
        // Rate spreads m_MinDecomposePerSeconds items per second over the queue and is raised to
        // m_ProcessSpeed if that is larger. With 10 items and 1 per second this gives 0.1, so 0.3
        // is used and the bar fills in about 3.3 seconds; with 2 items it gives 0.5, which is
        // kept.
        float speed = 1f / (m_Process.TotalCount / m_MinDecomposePerSeconds);

        if (m_ProcessSpeed > speed)
            speed = m_ProcessSpeed;
        while (m_Process.NextDecompose())
        {
            yield return null;

            // With 10 items in groups of 4, the targets are 0.4, 0.8 and 1.0.
            float targetValue = m_Process.CompleteCount / (float)m_Process.TotalCount;
            while (m_Process.IsDecomposing || m_Progress.value < targetValue)
            {
                yield return null;

                float revertValue = Mathf.Clamp(m_Progress.value + Time.deltaTime * speed, 0, targetValue);

                if (m_Process.IsDecomposing)
                    revertValue = Mathf.Min(preValue, revertValue);
                // Items the bar has covered so far; the step from preCount is how many result
                // items are removed this frame. While the reply is pending this group is not in
                // m_ResultItems yet, so fewer may be removed and the rest wait for AplyResult.
                int decomposeCount = (int)(m_Process.TotalCount * revertValue);

                if (m_Process.AplyDecomposed(decomposeCount - preCount) > 0)
                    yield return null;

                preCount = decomposeCount;
                m_Progress.value = revertValue;
                m_TxtPro.text = string.Format("{0}/{1}", preCount, m_Process.TotalCount);
            }
        }

        // Stops the looping sound that the first successful reply started.
        AudioSource source = null;
        if ((source = SEToolkit.FindAudioSrc(110)))
        {
            source.Stop();
            GameObject.Destroy(source.gameObject);
        }
        m_Process.AplyResult();
        yield return null;

        MsgCenter.Submit( CommandID.CLOSE_WINDOW, 0 );
        
        BagWindow bag = WindowManager.Instance.findWindow("BagWindow") as BagWindow;
        // Undoes the pause set in Start, under the same TotalCount check.
        if (bag && m_Process.TotalCount > 1)
        {
            bag.m_Pause = false;
            bag.RepositionToDecompose();
        }
        yield break;
    }
};
