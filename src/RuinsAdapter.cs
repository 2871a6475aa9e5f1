/*
 * Drives the list entry for a guild ruins run. On Start it picks one of three layouts from a
 * feature check and from the record stored in DataManager.instance.CItemUnionDatas under
 * DataManager.ruinsId. The go button opens the "RuinsActivity" window when that record exists.
 * Without a record it sends CSCheckRunis, and a state-2 reply creates the record and opens the
 * window. The buy path chains a confirm dialog, buying goods 22, a CSGetRandCopy request and an
 * offer to enter through BtnGo_Click. While rootTimer is shown, Update counts down from
 * ruinsData.startTime, and an unpassed run that expires is dropped and reset to the buy layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using ElviTix.Sociaty;
using ElviTix.Manager;

// 昆仓界
public class RuinsAdapter : GridItem
{
	public ButtonAgent btnGo;
	public ButtonAgent btnBuy;
	public Transform rootButton;
	public Transform rootTimer;
	public UILabel txtTimeCD;
	public UILabel txtTimer;
	public UILabel txtEnegerCost;
	
	public UISlider sliderAttribute;
	
	/// <summary>
	/// Set when the expiry dialog is first shown. Nothing in this class clears it, so the record
	/// removal and dialog 165 happen at most once per instance.
	/// </summary>
	private bool m_bActived;
    private int m_iMaxEnergy;
    private int m_iNeedENergy;

    // Use this for initialization
    void Start()
	{
	    btnGo.mPressCallback = new UIEventListener.VoidDelegate(BtnGo_Click);
	    btnBuy.mPressCallback = new UIEventListener.VoidDelegate(BtnBuy_Click);
		// True when a record for the current ruinsId is already stored, whether finished or not.
		bool isbehind = DataManager.instance.CItemUnionDatas.ContainsKey(DataManager.ruinsId);	
		m_iMaxEnergy = PlayerManager.GetInstance().energyMax;
		m_iNeedENergy = MainToolkit.ConstInteger(81);
		
		// Without this feature both buttons are hidden and txtEnegerCost shows the unlock text.
		// The early return leaves rootButton and rootTimer as they were.
		if (!PlayerManager.GetInstance().HasAnyFunc(134217728))
		{ 
			btnGo.gameObject.SetActive(false);
			btnBuy.gameObject.SetActive(false);
		    var levelup = MainToolkit.FoundLevelUpID(134217728);
		    if (levelup != null)
		    {
                // Uses the same text 241176 as InitEneryCostInfo, but with "state" 0 and the
                // target level from FoundLevelUpID. If no level-up entry is found, the label is
                // shown with whatever text it already had.
                UIParamsPool.instance.Declare("state", 0);
                UIParamsPool.instance.Declare("lvNum", levelup.mTargetValue);
		        txtEnegerCost.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(241176));
		    }
            txtEnegerCost.gameObject.SetActive(true);
		    return;
		}
        else if (isbehind && !DataManager.instance.CItemUnionDatas[DataManager.ruinsId].isFinished)
		{
			// An unfinished record means a run is in progress, so only the go button and the
			// countdown show. Update takes over from here.
			rootButton.gameObject.SetActive(false);
			rootTimer.gameObject.SetActive(true);
            btnGo.gameObject.SetActive(true);
            btnBuy.gameObject.SetActive(false);
            txtEnegerCost.gameObject.SetActive(false);
		}
		else
		{
		    // Any finished record is dropped here, so a later BtnGo_Click asks the server instead
		    // of reopening the old run.
		    if (DataManager.instance.CItemUnionDatas.ContainsKey(DataManager.ruinsId))
		    {
		        DataManager.instance.CItemUnionDatas.Remove(DataManager.ruinsId);
		    }
			InitEneryCostInfo();
		}
	}


	protected override void Update()
	{
		if (rootTimer.gameObject.activeSelf)
		{
			var StoreUnionCItemData = DataManager.instance.CItemUnionDatas[DataManager.ruinsId];
			// Both times are in milliseconds. A negative difference is only logged, and the
			// remaining time then comes out larger than CItemUnionRate.
			var timer = DataManager.instance.timeDataProvider.serverTime - DataManager.instance.ruinsData.startTime;
            if (timer < 0)
            {
                LogManager.GetInstance().LogError("time error now=" + DataManager.instance.timeDataProvider.serverTime + ",old=" +
                                  DataManager.instance.ruinsData.startTime);
            }
		    
			// The cast applies before the division. For example, timer 125500 gives 125 s, and
			// with a rate of 3600 lefttime is 3475, shown as "00:57:55".
			int lefttime = GameDefines.CItemUnionRate - (int)timer/1000;
			if (lefttime < 0)
			{
				rootTimer.gameObject.SetActive(false);
				// A passed record is kept. Only an unpassed one is removed and reported through
				// dialog 165, whose onConfirm restores the buy layout.
				if (!StoreUnionCItemData.isPass && !m_bActived)
				{
				    DataManager.instance.CItemUnionDatas.Remove(DataManager.ruinsId);
                    m_bActived = true;
                    MsgCenter.ShowMessage(165,new MsgCenter.MsgResult(onConfirm));
				}
			}
			else 
			{
                var textTime = String.Format("{0:00}:{1:00}:{2:00}", lefttime / 3600, lefttime % 3600 / 60, lefttime % 60); //time
			    // CDTime and open are declared before text 240370 is resolved into txtTimer.
			    UIParamsPool.instance.Declare("CDTime",textTime);
                UIParamsPool.instance.Declare("open", 0);
			    txtTimer.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240370));
			}
		}
	}
	
	//进入废墟
	private void BtnGo_Click(GameObject go)
	{
        // With a stored record the window opens directly; otherwise the server is asked first and
        // onCheckRuins handles the reply.
        if (DataManager.instance.CItemUnionDatas.ContainsKey(DataManager.ruinsId))
        {
			// check the member's data is complete.
		    if (SociatyManager.instance.playerGang.gangMembers.Length == 1) 
		    {
				// A one-entry member list triggers a member refresh and a gang attribute sync
				// before the window opens.
				SociatyManager.instance.playerGang.GetMembers();
				HeroToolkit.SyncPlayerAtt(null, PlayerAttType.player_gang_id, PlayerAttType.player_gang_title, PlayerAttType.player_gang_contribution, PlayerAttType.player_gang_feats);
		    }

            // RuinsFightLog and RuinsRewardWindow look the record up through curActiveId, so it
            // must match ruinsId before the jump.
            DataManager.curActiveId = DataManager.ruinsId;
            WindowActor.@default.JumpToWindow("RuinsActivity");
        }
        else
        {
            CSCheckRunis tCheckRunis = PacketDistributed.CreatePacket(MessageID.CSCheckRunis) as CSCheckRunis;
            MainToolkit.SendReq.Request(tCheckRunis, MessageID.SCCheckRunis, onCheckRuins);
        }
	}


    /// <summary>
    /// On success, an empty cEntityUnionID switches to the buy layout, while state 2 creates and
    /// stores a new record and enters the run. Other states change nothing here.
    /// </summary>
    private void onCheckRuins(int ack, object msg)
    {
        
        var packet = msg as SCCheckRunis;
        if (ack == 0)
        {
            if (packet.cItemUnion != null)
            {
                var cItemUnion = packet.cItemUnion;
                if (string.IsNullOrEmpty(cItemUnion.cEntityUnionID)) // 结束
                {
                    rootButton.gameObject.SetActive(false);
                    btnGo.gameObject.SetActive(false);
                    btnBuy.gameObject.SetActive(true);
                }
                else if (cItemUnion.state == 2) //进入昆仑界
                {
                    DataManager.instance.inCItemUnion = true;
                    DataManager.curActiveId = cItemUnion.cEntityUnionID;
                    DataManager.ruinsId = cItemUnion.cEntityUnionID;
                    var oneData = new RuinsData();
                    // The new record replaces any earlier entry under the same id. ruinsId and
                    // curActiveId now point at it.
                    DataManager.instance.CItemUnionDatas[cItemUnion.cEntityUnionID] = oneData;
                    oneData.uniqueTag = cItemUnion.cEntityUnionID;
                    int unionLefttime = 0;
                    // The window opens only if time parses as an integer. Otherwise the record
                    // stays stored without leftTime or ownerId.
                    if (int.TryParse(cItemUnion.time, out unionLefttime))
                    {
                        oneData.leftTime = unionLefttime;
                        oneData.ownerId = PlayerManager.GetInstance().playerId;
                        oneData.isBeginningGeted = true;
                        if (SociatyManager.instance.playerGang.gangMembers.Length == 1) 
                        {
							SociatyManager.instance.playerGang.GetMembers();
							HeroToolkit.SyncPlayerAtt(null, PlayerAttType.player_gang_id, PlayerAttType.player_gang_title, PlayerAttType.player_gang_contribution, PlayerAttType.player_gang_feats);
                        }
                        WindowActor.@default.JumpToWindow("RuinsActivity");
                    }
                    // Set for every state-2 reply, after the window jump, even when time failed to
                    // parse.
                    DataManager.instance.ruinsData.startTime = cItemUnion.beginTime;
                }
            }
        }
        else
        {
            // A nonzero ack is shown as a message by its code.
            MsgCenter.ShowMessage(ack);
        }
        // Tasks from the reply are applied on success and on failure alike.
        TaskDataProvider.instance.UpdateDatas(packet.tasks);
    }

    // 砖石购买
    private void BtnBuy_Click(GameObject go)
    {
        // If goods 22 is missing, the error is logged and no dialog appears.
        var item = GoodsManager.instance.FindGoods(22);
        if (item == null)
        {
            LogManager.GetInstance().LogError("GoodID:" + 22 + "not find");
            return;
        }
        // Dialog 149 gets the discounted price as a costDiam parameter and reports the choice to
        // onBuyConfirm.
        MsgCenter.ShowMessage(149, new MsgCenter.MsgResult(onBuyConfirm), new string[] { "costDiam=" + item.mBase.discountPrice });
    }

    private bool onBuyConfirm(int idx)
    {
        // Choices 1 and 3 continue. A player whose unionId is 0 gets message 163 and nothing is
        // bought. Every path returns false.
        if (idx == 3 || idx == 1)
        {
            if (SociatyManager.instance.gangData.unionId == 0)
            {
                MsgCenter.ShowMessage(163);
                return false;
            }

            GoodsManager.instance.BuyGoods(22, onBuyResult);
			return false;
        }
        return false;
    }

    private void onBuyResult(int ack, object msg)
    {
        if (ack == 0)
        {         
			// A successful purchase is followed by a CSGetRandCopy request, whose reply goes to
			// onGetRandCopy.
			CSGetRandCopy packet = PacketDistributed.CreatePacket(MessageID.CSGetRandCopy) as CSGetRandCopy;
			MainToolkit.SendReq.Request(packet, MessageID.SCGetRandCopy, onGetRandCopy);
        }
        else
        {
            MsgCenter.ShowMessage(ack);
        }
    }

    private void onGetRandCopy(int ack, object msg)
    {
        if (ack == 0)
        {
            btnGo.gameObject.SetActive(true);
            btnBuy.gameObject.SetActive(false);
            rootButton.gameObject.SetActive(false);
		
            // ruinsId may have no record, in which case AreaData stays null and the timer is not
            // shown.
            var AreaData = DataManager.instance.CItemUnionDatas.ContainsKey(DataManager.ruinsId) ? DataManager.instance.CItemUnionDatas[DataManager.ruinsId] : null;
            if (AreaData!=null)
            {
                // RuinsFBMainEntry plays sound 169 once when isBeginningGeted is set, and clearing
                // isEnter keeps it from resyncing on entry.
                AreaData.isBeginningGeted = true;
                AreaData.isEnter = false;
            }

            rootTimer.gameObject.SetActive(AreaData != null);

            // Dialog 153 leads to onGotoRuinsConfirm, which reuses the go-button path.
            MsgCenter.ShowMessage(153,new MsgCenter.MsgResult(onGotoRuinsConfirm)); //立刻进入废墟
        }
        else
        {
            MsgCenter.ShowMessage(ack);
        }
    }
	//前往废墟
	private bool onGotoRuinsConfirm(int idx)
    {
        if (idx == 3 || idx == 1)
        {
            // BtnGo_Click does not read its argument, so null is passed.
            BtnGo_Click(null);
			return false;
        }
        return false;
    }

    private bool onConfirm(int idx)
    {
        if (idx == 3 || idx == 1) //  关闭的时候，重新开启
        {
            InitEneryCostInfo();
            return false;
        }
        return false;
    }

    private void InitEneryCostInfo()
    {
        rootTimer.gameObject.SetActive(false);
        btnBuy.gameObject.SetActive(true);
        btnGo.gameObject.SetActive(false);
        
        var item = GoodsManager.instance.FindGoods(22);
        if (item == null)
        {
            LogManager.GetInstance().LogError("GoodID:" + 22 + "not find");
            return;
        }
        // Buying is offered only while restCount is above 0. At 0, text 241176 with "state" 1
        // replaces the button.
        btnBuy.gameObject.SetActive(item.restCount > 0);
        if (item.restCount > 0)
        {
            txtEnegerCost.gameObject.SetActive(false);
        }
        else
        {
            UIParamsPool.instance.Declare("state", 1);
            txtEnegerCost.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(241176));
            txtEnegerCost.gameObject.SetActive(true);
        }
    }
}
