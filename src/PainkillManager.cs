/*
 * Keeps the client's state for nest clearing and offerings: offering counts, three buff
 * multipliers, the highest cleared nest, and the lists of cleared nests with unclaimed or claimed
 * boxes. Each Send method builds a packet and sends it to the Chat server with a callback. Each
 * Handle method copies a server reply into the fields. Nests are 0-based here and 1-based on the
 * wire, so indexes get +1 when sent and −1 when read. State changes reach listeners through
 * painkillNotify, which calls every delegate in notifySet.
 */
using System.Collections.Generic;
using UModule.Net;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using UnityEngine;
using ElviTix.Sociaty;

public class PainkillManager
{
    #region 通知事件
    /// <summary>
    /// Implicit numbering gives none = 0 up to yetClear = 4.
    /// </summary>
    public enum mNestState
    {
        none = 0,
        notClear,
        clearing,
        getingReward,
        yetClear
    }

    public mNestState[] nestStates;

    public delegate void Notify(int nType, object param = null);
    /// <summary>
    /// Being a HashSet, it registers a delegate only once however often it is added, and the call
    /// order is not fixed.
    /// </summary>
    public HashSet<Notify> notifySet = new HashSet<Notify>();
    //之所以用int类型作为那枚举类型的转换，是因为这枚举类型有负数也有正数，我不清除toLua是如何处理这种情况的
    public void painkillNotify(int nType, object param = null)
    {
        // Listeners must not add to or remove from notifySet while being called, because changing
        // a HashSet during enumeration makes the next MoveNext throw.
        var it = notifySet.GetEnumerator();
        while (it.MoveNext())
        {
            it.Current(nType, param);
        }
    }
    #endregion
    public int nestTotalNum = 15;
    //可以祭天的总次数
    public MyInt nestMaxCount = 1;
    public MyInt nestNowCount = 0;
    //增加速度的buff
    public MyFloat speedValue = 1.0f;
    public MyFloat luckyValue = 1.0f;
    public MyFloat rareValue = 1.0f;
    //武魂三种精魄等级加成
    public MyFloat[] robotBuffValue = new MyFloat[3]{ new MyFloat(1f), new MyFloat( 1f), new MyFloat(1f) };
    /// <summary>
    /// SetBuffValue keeps at most one element different from 1.
    /// </summary>
    public float[] nestBuffValue = new float[3] { 1f, 1f, 1f };
    public MyFloat nestMaxBuff = 1.0f;
    public MyInt cleanCount = 3;
    public MyInt nestBuyClearCount = 0;
    /// <summary>
    /// Holds the 0-based index of the highest cleared nest; -1 means none is cleared.
    /// </summary>
    public MyInt finishIndex = -1;
    public int lastFinishIndex = -1;
    /// <summary>
    /// Holds the next open nest, finishIndex + 1; it stays -1 until the first info reply or a
    /// reset.
    /// </summary>
    public MyInt nestProgress = -1;
    /// <summary>
    /// Holds the 0-based cleared nests whose box is not yet claimed; finishList holds the claimed
    /// ones.
    /// </summary>
    public List<int> curCleaningIndex = new List<int>();
    public List<int> finishList = new List<int>();
    public List<string> itemList = new List<string>();
    public BagData.Item itemReward;

    public HashSet<Notify> notify { get { return notifySet; } }
    public HashSet<Notify> notifyList { get { return notifySet; } }
    public MyInt maxFeteCount { get { return nestMaxCount; } }
    public MyInt curFeteCount { get { return nestNowCount; } }
    // The clearings left today: the server's count, one more a clearing bought, cleanCount again at the day's reset.
    public MyInt maxClearance { get { return nestBuyClearCount; } }
    public MyInt fightNestId { get { return finishIndex; } }
    public MyInt currentOpenNestIndex { get { return nestProgress; } }
    // The three buffs as the offerings raised them (the window's labels); Factors holds the one chosen for the fight.
    public MyFloat[] buffValues { get { return robotBuffValue; } }
    public float[] Factors { get { return nestBuffValue; } }
    public MyFloat ChallengeBuff { get { return nestMaxBuff; } }
    public bool BossAlive { get { return canFete; } }
    public bool AnyBoxExist { get { return hasCleaningReward; } }
    //祭天消耗的道具: the cost the server gives with the offering's info and after each offering
    public BagData.Item feteConsume { get { return itemReward; } }
    public BagData.Item FeteCost { get { return feteConsume; } }
    //怪物对属性的加成
    public MyFloat NpcAddition = 1.0f;
    // The nests cleared whose box is not taken yet, and the nests' clearers in order.
    public List<int> bossNest { get { return curCleaningIndex; } }
    public List<string> bossNestNames { get { return itemList; } }
    public bool openFeteUI;
    public int nestCost;
    //正在挑战的关卡
    public int nestIndex;

    public PainkillManager()
    {
        // The table limits are read before the request so that the reply's handling sees them.
        cleanCount = TableManager.GetInstance().GetData<ConstDefinition>(387).IntValue;
        nestMaxCount = TableManager.GetInstance().GetData<ConstDefinition>(383).IntValue;
        nestTotalNum = TableManager.GetInstance().GetData<ConstDefinition>(388).IntValue;
        speedValue = TableManager.GetInstance().GetData<ConstDefinition>(394).ConstValue;
        luckyValue = TableManager.GetInstance().GetData<ConstDefinition>(398).ConstValue;
        rareValue = TableManager.GetInstance().GetData<ConstDefinition>(397).ConstValue;
        // The nest's buff at its top: CodeBuffValue's cap of the first buff.
        nestMaxBuff = (float)speedValue + 1;
        SendGetPainkillInfo(new MainToolkit.RecieveNetMsgBrodcast(onSetTips));
    }

    public static PainkillManager GetInstance()
    {
        // Returns null until SociatyManager and its application exist, so callers must check the
        // result.
        if (SociatyManager.instance != null && SociatyManager.instance.application != null)
        {
            return SociatyManager.instance.application.painkillManager;
        }
        return null;
    }

    public bool hasCleaningReward
    {
        get
        {
            // An empty pending list gives false without any table lookup.
            if (curCleaningIndex.Count > 0)
            {
                for (int i = 0; i < curCleaningIndex.Count; i++)
                {
                    // The DevilClean row key is the nest index + 1; for example, pending [0, 2]
                    // reads rows 1 and 3, and the first nonzero RewardID gives true.
                    if (TableManager.GetInstance().GetData<DevilClean>(curCleaningIndex[i] + 1).RewardID != 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }
    }

    public bool canFete
    {
        get
        {
            // Both counts are cast to int before the comparison.
            if ((int)nestNowCount < (int)nestMaxCount)
            {
                return true;
            }
            return false;
        }
    }

    //祭天协议
    public void SendGetPainkillInfo(MainToolkit.RecieveNetMsgBrodcast onRecieve)
    {
        CSGetPainkillInfo cs = PacketDistributed.CreatePacket(MessageID.CSGetPainkillInfo) as CSGetPainkillInfo;
        MainToolkit.netManager.Request(cs, MessageID.SCGetPainkillInfo, NetworkManager.ServerType.Chat, onRecieve);
    }

    public void HandleGetPainkillInfo(SCGetPainkillInfo cs)
    {
        nestNowCount = cs.painkilled;
        robotBuffValue = CodeBuffValue(cs.juejing);
        nestBuyClearCount = cs.tollgateclclear;
        // The server's layer is 1-based; for example, layerindex 3 gives finishIndex 2 and then
        // nestProgress 3.
        finishIndex = cs.layerindex - 1;
        // The test uses the value from before this reply, so once nestProgress has reached
        // nestTotalNum this reply leaves it unchanged.
        if ((int)nestProgress < nestTotalNum)
        {
            nestProgress = (int)finishIndex + 1;
        }
        finishList.Clear();
        for (int i = 0; i < cs.GetNestRewardindexLength; i++)
        {
            finishList.Add(cs.nestRewardindex[i] - 1);
        }
        curCleaningIndex.Clear();
        // Every nest from 0 to finishIndex that is not in finishList counts as pending; for
        // example, finishIndex 3 with finishList [0, 2] gives [1, 3], and finishIndex -1 gives an
        // empty list.
        for (int i = 0; i <= finishIndex; i++)
        {
            if (!finishList.Contains(i))
            {
                curCleaningIndex.Add(i);
            }
        }

        // The clearers list is replaced by the reply's items, in their order.
        if (itemList.Count>0)
        {
            itemList.Clear();
        }
        if (cs.itemlength>0)
        {
            for (int i=0; i<cs.itemlength;i++)
            {
                itemList.Add(cs.items[i]);
            }
        }
    }
    
    //请求领取构杰奖励 
    public void SendGetReward(MainToolkit.RecieveNetMsgBrodcast msgReceive, int index)
    {
        CSGetNestReward cs = PacketDistributed.CreatePacket(MessageID.CSGetNestReward) as CSGetNestReward;
        // Converts the 0-based local index to the server's 1-based index.
        cs.SetNestIndex(index+1);
        MainToolkit.netManager.Request(cs, MessageID.SCGetNestReward, NetworkManager.ServerType.Chat, msgReceive);
    }

    /// <summary>
    /// Expects a 0-based index and moves the nest from pending to claimed; a duplicate is logged
    /// but still removed and notified.
    /// </summary>
    public void HandleGetReward(int index)
    {
        if (!finishList.Contains(index))
        {
            finishList.Add(index);
        }
        else
        {
            LogManager.GetInstance().LogError("错误：我已经领取的list中 已经有此索引了");
        }
        if (curCleaningIndex.Contains(index))
        {
            curCleaningIndex.Remove(index);
        }

        painkillNotify((int)Constants.PainkillNotify.FeteState);
    }

    public void SendOpenFeteUI(MainToolkit.RecieveNetMsgBrodcast msgReceive)
    {
        CSGetFeteInfo cs = PacketDistributed.CreatePacket(MessageID.CSGetFeteInfo) as CSGetFeteInfo;
        MainToolkit.netManager.Request(cs, MessageID.SCGetFeteInfo, NetworkManager.ServerType.Chat, msgReceive);
    }

    //祭天信息
    public void HandleGetFeteInfo(SCGetFeteInfo cs)
    {
        robotBuffValue = CodeBuffValue(cs.cself);
        if (cs.itemGain.items.Count > 0)
        {
            // Only the first item of the gain is kept; an empty list leaves the earlier cost in
            // place.
            itemReward = new BagData.Item(cs.itemGain.items[0].type);
            itemReward.number = cs.itemGain.items[0].number;
        }
    }

    public void SendBuyClearNum(MainToolkit.RecieveNetMsgBrodcast msgReceive)
    {
        CSBuyClearNum cs = PacketDistributed.CreatePacket(MessageID.CSBuyClearNum) as CSBuyClearNum;
        MainToolkit.netManager.Request(cs, MessageID.SCBuyClearNum, NetworkManager.ServerType.Chat, msgReceive);
    }
    //buy clear count ok back
    public void HandleGetBuyClearNum()
    {
        // Adds one to the local count; the server's count is taken again on the next info reply.
        nestBuyClearCount++;
    }

    public void SendOpenClearUI(MainToolkit.RecieveNetMsgBrodcast msgReceive, int index)
    {
        CSGetClearNestInfo cs = PacketDistributed.CreatePacket(MessageID.CSGetClearNestInfo) as CSGetClearNestInfo;
        cs.SetNestIndex(index + 1);
        MainToolkit.netManager.Request(cs, MessageID.SCGetClearNestInfo, NetworkManager.ServerType.Chat, msgReceive);
    }
    //请求关卡清理状态信息
    public void HandleGetClearNestInfo(SCGetClearNestInfo cs)
    {
        robotBuffValue = CodeBuffValue(cs.cleangrade);
    }
    //向服务器提交祭天
    public void SendActiveFete(MainToolkit.RecieveNetMsgBrodcast onRecieve)
    {
        CSActiveFete cs = PacketDistributed.CreatePacket(MessageID.CSActiveFete) as CSActiveFete;
        MainToolkit.netManager.Request(cs, MessageID.SCActiveFete, NetworkManager.ServerType.Chat, onRecieve);
    }

    public void HandleActiveFete(SCActiveFete cs)
    {
        // The reply is applied only while the local count is below the maximum; otherwise the
        // state is left as it was.
        if ((int)nestNowCount < (int)nestMaxCount)
        {
            //加上次数的buff
            robotBuffValue = CodeBuffValue(cs.cself);
            nestNowCount++;
            // Listeners get FeteState before itemReward changes, so during that call FeteCost
            // still holds the earlier cost.
            painkillNotify((int)Constants.PainkillNotify.FeteState);
            if (cs.isGain)
            {
                // When isGain is set, the first entry of itemGain.items is read.
                itemReward = new BagData.Item(cs.itemGain.items[0].type);
                itemReward.number = cs.itemGain.items[0].number;
            }
        }
        else
        {
            LogManager.GetInstance().LogError("错误：祭天次数已经超了，你是如何祭天的？？");
        }
    }

    public void HandleNestStateChanged(SCNestStateChanged cs)
    {
        // Only these two states are handled; any other nestState value changes nothing.
        switch (cs.nestState)
        {
            case (int)Constants.PainkillNotify.NestNegativeReward:
                {
                    //reset setting
                    ResetProgress();
                    painkillNotify((int)Constants.PainkillNotify.NestNegativeReward);
                    break;
                }
            case (int)Constants.PainkillNotify.NestReward:
                {
                    // For example, nestIndex 5 gives finishIndex 4 and, if progress was below the
                    // total, nestProgress 5.
                    finishIndex = cs.nestIndex - 1;
                    if (nestTotalNum > (int)nestProgress)
                    {
                        nestProgress = (int)finishIndex + 1;
                    }
                    string dataitems = cs.items;
                    if (!curCleaningIndex.Contains(cs.nestIndex - 1))
                    {
                        curCleaningIndex.Add(cs.nestIndex - 1);
                    }
                    else
                    {
                        LogManager.GetInstance().LogError("错误：我已经领取的list中 已经有此索引了");
                    }
                    // The clearer is appended even after a duplicate index is logged, so itemList
                    // can hold more entries than curCleaningIndex.
                    itemList.Add(dataitems);
                    painkillNotify((int)Constants.PainkillNotify.NestReward, dataitems);
                    break;
                }
        }
    }

    //tips数据设置完成回调函数
    void onSetTips(int idx, object param)
    {
        if (idx == 0)
        {
            painkillNotify((int)Constants.PainkillNotify.FeteState);
        }         
    }

    /// <summary>
    /// set buff value when selected
    /// </summary>
    
    #region value changed 
    public int hangLun;
    /// <summary>
    /// Copies one buff into Factors and sets the others to 1; for example, index 1 with buffs [1.2,
    /// 1.5, 1.1] gives [1, 1.5, 1]. An index outside 0–2 sets all three to 1.
    /// </summary>
    public void SetBuffValue(int index)
    {
        hangLun = index;
        for (int i=0; i<nestBuffValue.Length; i++)
        {
            if (i==index)
            {
                nestBuffValue[i] = (float)robotBuffValue[i];
            }
            else
            {
                nestBuffValue[i] = 1;
            }
        }
    }
    /// <summary>
    /// Each buff is 1 + rate × countCode, clamped between 0 and its cap + 1. For example, rate 0.1
    /// and countCode 5 give 1.5, which becomes 1.3 when speedValue is 0.3. Slot 1 uses the rare
    /// rate and cap, and slot 2 the lucky ones.
    /// </summary>
    private MyFloat[] CodeBuffValue(int countCode)
    {
        MyFloat[] jingpo = new MyFloat[3];

        ConstDefinition conGross = TableManager.GetInstance().GetData<ConstDefinition>(386);
        ConstDefinition conLucky = TableManager.GetInstance().GetData<ConstDefinition>(396);
        ConstDefinition conRare = TableManager.GetInstance().GetData<ConstDefinition>(395);
        float grossValue = conGross.ConstValue;
        float lucky = conLucky.ConstValue;
        float rare = conRare.ConstValue;

        // A large negative countCode is held at the floor of 0.
        jingpo[0] = new MyFloat(Mathf.Clamp(1 + grossValue * countCode, 0, (float)speedValue + 1));
        jingpo[1] = new MyFloat(Mathf.Clamp(1 + rare * countCode, 0, (float)rareValue + 1));
        jingpo[2] = new MyFloat(Mathf.Clamp(1 + lucky * countCode, 0, (float)luckyValue + 1));
        return jingpo;
    }
    #endregion
    //重置剩余祭天值
    public void ResetValue()
    {
        // Restores the day's counts and leaves nest progress and the lists as they are.
        nestNowCount = 0;
        nestBuyClearCount = cleanCount;
        painkillNotify((int)Constants.PainkillNotify.ResetValue);
    }

    void ResetProgress()
    {
        finishIndex = -1;
        // Progress 0 opens the first nest, and finishIndex -1 marks none as cleared.
        nestProgress = 0;
    }
}
