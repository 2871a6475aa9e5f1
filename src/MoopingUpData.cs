/*
 * Holds sweep results: a version number, a list of reward records, and the money and hero
 * experience gained. clear resets the version and the records but leaves mMoney and mExp
 * unchanged.
 */
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using System;
using System.Collections.Generic;

public class MoopingUpData : IData
{
    private int dataVersion;
    private List<MoopingUpRewardData> rewardData = new List<MoopingUpRewardData>();

    public int version {
        get { return dataVersion; }
        set { dataVersion = value; }
    }

    public List<MoopingUpRewardData> rewards {
        get { return rewardData; }
    }
    public List<MoopingUpRewardData> rewardDatas { get { return rewardData; } }
    public List<MoopingUpRewardData> mRewardDatas { get { return rewardData; } }
    //扫荡获得的金币与英雄经验
    public int mMoney;
    public int mExp;

    public override void init()
    {
        
    }

    public void clear() {
        this.dataVersion = 0;
        this.rewardData.Clear();
    }

    public class MoopingUpRewardData {
        public int time;
        public int hangFbId;

        public List<SettlementData.ItemInfo> rewards = new List<SettlementData.ItemInfo>();
        public List<SettlementData.ItemInfo> stageRewards { get { return rewards; } }
        public List<SettlementData.ItemInfo> itemInfos { get { return rewards; } }
        public int mFloorId { get { return hangFbId; } set { hangFbId = value; } }
        public int mFatigue;
        public int exp;
        public int coin;

        /// <summary>
        /// Puts type 0 entries before all others; among entries of the same type, higher ItemBase
        /// quality comes first. Type 0 entries use their ItemInfo id and others their EquipmentInfo
        /// equipId, and both are looked up in the ItemBase table.
        /// </summary>
        public void sort()
        {
            this.rewards.Sort(delegate(SettlementData.ItemInfo a, SettlementData.ItemInfo b) {
                if (a.m_type != b.m_type) {
                    return a.m_type == 0 ? -1 : 1;
                }
                int aId = a.m_type == 0 ? ((ItemInfo)a.data).id : ((EquipmentInfo)a.data).equipId;
                int bId = b.m_type == 0 ? ((ItemInfo)b.data).id : ((EquipmentInfo)b.data).equipId;
                var aData = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), aId);
                var bData = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), bId);

                return ((ItemBase)bData).quality - ((ItemBase)aData).quality;
            });
        }
    }
}
