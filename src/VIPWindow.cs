/*
 * Shows one VIP level at a time with its description, gift packages and buy or free-claim
 * controls, and lets the player step between levels. ResumeAffairs loads all VIP-type goods into
 * mGoodsVips. It picks a starting level from a JSON message passed through OnRecievedMsg, or else
 * from the tips. LoadVip then fills mLevelGoods for that level, and LoadVipReward lays out one
 * package's reward slots. A purchase goes through Buy_Click, an optional cost confirmation and
 * GoodsManager.BuyGoods. m_Buying holds the package in flight, blocks repeat clicks and feeds the
 * ShowReward coroutine until the rewards are shown.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ElviTix.CoroutineFX;
using ElviTix.Manager;
using ElviTix.TableUtility;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlayerTips = TipView.PlayerTips;

public class VIPWindow : WindowActor
{
	public TreasureDisplay		m_RewardShow;			// 购买会员的奖励动画演示
	public UILabel				m_VipNum;				// 会员的等级
	public UILabel				m_Descript;				// 描述
	public MapChildrenTrans		m_RewardMap;			// 每日奖励隐藏用
	public ButtonAgent			m_RewardTitle;			// 每日奖励标题
	public NGUIRichText			m_RewardDescript;		// 每日奖励的描述
	public ButtonAgent			m_BtnBuy;				// 购买按钮
	public ItemView				m_Reward;				// 会员礼包
	public ButtonAgent			m_NextVip;				// 下一级会员
	public TipView				m_NextTip;				// 下一个会员的提示说明
	public ButtonAgent			m_PrevioursVip;			// 上一级会员
	public TipView				m_PrevioursTip;			// 上一级会员的提示说明
	public ButtonAgent			m_BtnRecharge;			// 充值按钮
	public TipView				m_FreeBuyTip;			// 免费领取的提示

	public const string UIName = "VIPWindow";

	private const int MIN_VIP_LEVEL			= 1;		// 最低的会员等级
	private const int GOODS_TYPE_VIP		= 18;		// 会员礼包的商品类型
	private const int GOODS_SALE			= 3;		// 原价的倍数
	private const int CONFIRM_OPTION_JUMP	= 1;		// 确认的选项
	private const int BUY_NEEDVIP			= 275;		// 会员等级不足的提示
	private const int BUY_NEEDMONEY			= 276;		// 购买花费的提示
	private const int STR_VIP_TIP			= 240050;	// 会员描述的起始编号
	private const int STR_VIP_GOODSTITLE1	= 240633;
	private const int STR_VIP_GOODSTITLE2	= 240634;
	private const int STR_VIP_GOODSTIPS1	= 240635;
	private const int STR_VIP_GOODSTIPS2	= 240636;
	private const int STR_VIP_GOODSBUY1		= 240637;
	private const int STR_VIP_GOODSBUY2		= 240638;

	public override string uiName
	{
		get
		{
			return UIName;
		}
	}

	/// <summary>
	/// Slot 0 is set to the m_Reward template whenever a package is shown; other slots are copies
	/// made on demand and hidden, not destroyed, when a package has fewer rewards.
	/// </summary>
	private ItemView[]		rewardItems;				// 物品格子(奖励的东西)
	private List<GoodsObject> mGoodsVips;				// 所有的会员礼包的相关道具
	/// <summary>
	/// Index into mLevelGoods of the package on show, or -1 when there is none. ChangeReward_Click
	/// steps it.
	/// </summary>
	private int				m_ReceiveIndex;				// 领取的是哪一个道具

	private int				m_vipLevel;					// 会员的级别
	private GoodsObject		m_GoodsVip;					// 当前选中的会员礼包
	private GoodsObject		m_Buying;					// 当前在购买的会员礼包

	/// <summary>
	/// Parsed from the message sent by the opening window, read once in ResumeAffairs and then
	/// cleared.
	/// </summary>
	private JObject			m_LastAction;				// 上一次的操作类型
	private List<GoodsObject> mLevelGoods				= new List<GoodsObject>();	// 当前级别的会员礼包

	protected override void OnRecievedMsg(string msg)
	{
		// An empty message keeps any earlier value.
		if (string.IsNullOrEmpty(msg))
		{
			return;
		}
		m_LastAction	= JsonConvert.DeserializeObject<JObject>(msg);
	}

	protected override bool ResumeAffairs(bool hasToClean, float delay)
	{
		m_RewardShow.gameObject.SetActive(false);
		m_RewardShow.Init(null);

		m_Reward.gameObject.SetActive(false);

		// 将所有属于vip的礼包查询出来
		mGoodsVips				= GoodsManager.ref_instance.FindGoods(
			new Filter<GoodsObject>[] { new GoodsShopFitler(GOODS_TYPE_VIP, false) }
		);

		m_NextVip.onClick		= ChangeVIP_Click;
		m_PrevioursVip.onClick	= ChangeVIP_Click;
		m_RewardTitle.onClick	= ChangeReward_Click;
		m_BtnRecharge.onClick	= Recharge_Click;
		m_BtnBuy.onClick		= Buy_Click;

		// 查找当前vip的等级
		this.m_vipLevel			= PlayerManager.GetInstance().viplv;
		JToken item;
		// A "vip" key in the message overrides the player's own level.
		if (m_LastAction != null && m_LastAction.TryGetValue("vip", out item))
		{
			// 跳转过来的将最后一次的vip记录下来
			m_vipLevel			= item.ToObject<int>();
		}
		else
		{
			// 默认为vip的级别
			for ( int i = m_vipLevel - MIN_VIP_LEVEL; i > 0; i--)
			{
				// Counts down from level - 1 to 1 without breaking, so the lowest level with a
				// Vip.free tip wins. For example, player level 5 with tips at 3 and 2 starts on 2.
				// With no tips the player's level stays.
				if (TipView.TipManager.HasTip("Vip.free."+i))
				{
					// 当前的最佳的vip等级
					m_vipLevel = i;
				}
			}
		}
		// Clamped to 1..MAX_VIPLv, so a player at level 0 or an out-of-range message level still
		// lands on a valid page.
		m_vipLevel				= Mathf.Clamp(m_vipLevel, MIN_VIP_LEVEL, PlayerManager.GetInstance().MAX_VIPLv);

		// 显示会员信息, 该函数会自动计算该级别的提升
		LoadVip(m_vipLevel);

		// 查找当前的会员奖励
		int index = -1;
		// A "goods" key selects that package by GoodsID within the level's list. If the key is
		// absent or the package is not found, index stays -1 and LoadVipReward picks one.
		if (m_LastAction != null && m_LastAction.TryGetValue("goods", out item) && mLevelGoods != null)
		{
			int goodsId = item.ToObject<int>();
			for (int i = 0; i < mLevelGoods.Count; i++)
			{
				if (mLevelGoods[i].GoodsID == goodsId)
				{
					index = i;
					break;
				}
			}
		}
		LoadVipReward(m_vipLevel, index);

		// 清理"后面跳转"数据
		m_LastAction		= null;

		return false;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		rewardItems			= null;
	}

	/// <summary>
	/// 修改会员的等级
	/// </summary>
	/// <param name="go"></param>
	void ChangeVIP_Click(GameObject go)
	{
		// Next and previous move one level within 1..MAX_VIPLv. At either end the level is
		// unchanged and nothing reloads.
		int lOld = this.m_vipLevel;
		if (go == m_NextVip.gameObject && lOld < PlayerManager.GetInstance().MAX_VIPLv)
		{
			lOld++;
		}
		else if (go == m_PrevioursVip.gameObject && lOld > MIN_VIP_LEVEL)
		{
			lOld--;
		}
		if (lOld != this.m_vipLevel)
		{
			LoadVip(lOld);
			// Passing -1 lets LoadVipReward choose the package.
			LoadVipReward(lOld, -1);
		}
	}

	void ChangeReward_Click(GameObject go)
	{
		if (mLevelGoods == null || mLevelGoods.Count == 0)
		{
			return;
		}
		// Cycles to the next package with wraparound. For example, with 3 packages index 2 goes to
		// 0, and -1 goes to 0. With a single package start equals the current index and nothing
		// reloads.
		int start			= ( m_ReceiveIndex + 1 ) % mLevelGoods.Count;
		if (start != m_ReceiveIndex)
		{
			LoadVipReward(m_vipLevel, start);
		}
	}

	void Recharge_Click(GameObject go)
	{
		RechargeConfirm(CONFIRM_OPTION_JUMP);
	}

	/// <summary>
	/// 显示会员的基本信息
	/// </summary>
	/// <param name="vip"></param>
	void LoadVip(int vip)
	{
		// Stored first, because ChangeVIP_Click and the buy check treat m_vipLevel as the shown
		// level.
		this.m_vipLevel		= vip;

		// 下一级
		m_NextVip.gameObject.SetActive(vip < PlayerManager.GetInstance().MAX_VIPLv);
		m_PrevioursVip.gameObject.SetActive(vip > MIN_VIP_LEVEL);

		VipBase vipBase		= TableManager.GetInstance().GetData<VipBase>(vip);
		m_VipNum.text		= vip.ToString();
		// Descriptions are keyed by STR_VIP_TIP plus the level.
		m_Descript.text		= Strings.LookUpDictionary(STR_VIP_TIP + vip);

		// Refilled in place; LoadVipReward and ChangeReward_Click index into this list.
		mLevelGoods.Clear();

		// 查找该级别之下,所有的会员礼包
		GetGoods(mLevelGoods, vip);
	
		// 切换
		ChangeTip(vip);
	}

	/// <summary>
	/// 更换前面的提示
	/// </summary>
	/// <param name="vip_level"></param>
	private void ChangeTip(int vip_level)
	{
		if (m_PrevioursTip)
		{
			// The previous-arrow tip scans down from level - 1 to 1 for the nearest level with a
			// Vip.free tip. With none it falls back to level - 1.
			string bestString	= "Vip.free." + (vip_level - MIN_VIP_LEVEL);
			for (int i = vip_level - MIN_VIP_LEVEL; i >= MIN_VIP_LEVEL; i--)
			{
				string temp		= "Vip.free." + i;
				if (TipView.TipManager.HasTip(temp))
				{
					bestString	= temp;
					break;
				}
			}
			m_PrevioursTip.ChangeName(bestString);
		}

		if (m_NextTip)
		{
			// The next-arrow tip scans up from level + 1 while below MAX_VIPLv. With no match it
			// falls back to level + 1.
			string bestString	= "Vip.free." + (vip_level + 1);
			int cur				= PlayerManager.GetInstance().MAX_VIPLv;
			for (int i = vip_level+1; i < cur; i++)
			{
				string temp		= "Vip.free." + i;
				if (TipView.TipManager.HasTip(temp))
				{
					bestString	= temp;
					break;
				}
			}
			m_NextTip.ChangeName(bestString);
		}
	}

	/// <summary>
	/// 加载该vip的礼包信息
	/// </summary>
	/// <param name="_vp">vip的级别</param>
	void LoadVipReward(int _vp, int index)
	{
		// With no index given, takes the first package in stock, but only when the shown level is
		// within the player's VIP level. Otherwise it ends on the last package. For example, three
		// packages with none in stock give index 2.
		if (index < 0 && mLevelGoods.Count > 0)
		{
			for (int i = 0; i < mLevelGoods.Count; i++)
			{
				index	= i;
				if (mLevelGoods[i].GoodsCount > 0 &&  _vp <= PlayerManager.GetInstance().viplv)
				{
					break;
				}
			}
		}
		// An empty list leaves index -1, which goes to the branch that hides every slot.
		m_ReceiveIndex		= index;
		if (index < mLevelGoods.Count && index >= 0)
		{
			m_GoodsVip		= mLevelGoods[index];
			// 重新布局礼包的道具列表
			int childCount	= 0;
			if (m_GoodsVip != null && m_GoodsVip.mRewards != null)
			{
				childCount	= m_GoodsVip.mRewards.mList.Count;
			}
			MainToolkit.TryMalloc(ref rewardItems, childCount, false);
			rewardItems[0]	= m_Reward;
			for (int i = 0; i < rewardItems.Length; i++)
			{
				if (i < childCount)
				{
					// 不足的格子复制一个新的
					if (!rewardItems[i])
					{
						// A missing slot is cloned from the template and named r plus its index.
						GameObject item			= ComponentToolkit.Copy(m_Reward.gameObject);
						item.name				= "r" + i;
						rewardItems[i]			= item.GetComponent<ItemView>();
					}
					TaskReward reward			= TaskReward.NewReward(m_GoodsVip.mRewards.mList.GetItem(i));
					rewardItems[i].SetReward(reward, false, true);
					rewardItems[i].gameObject.SetActive(true);
				}
				else
				{
					if (rewardItems[i])
					{
						rewardItems[i].gameObject.SetActive(false);
					}
				}
			}

			// 底部的提示
			Currency lCurrency		= m_GoodsVip.mCurrency;
			// A zero currency value selects the free-claim texts. Any other value shows the paid
			// texts with a list price of GOODS_SALE times the trial price; for example, a trial
			// price of 10 shows 30 against 10.
			bool zero				= lCurrency.mValue == 0f;
			if (zero)
			{
				// 免费领取
				m_RewardTitle.mBtnString		= Strings.LookUpDictionary(STR_VIP_GOODSTITLE1);
				m_RewardDescript.RequestText(Strings.DefaultComplateStr(Strings.LookUpDictionary(STR_VIP_GOODSTIPS1),
					"vipNum", _vp
				));
				// 免费领取中
				m_BtnBuy.mBtnString					= Strings.DefaultComplateStr(Strings.LookUpDictionary(STR_VIP_GOODSBUY1),
					"get", m_GoodsVip != null && m_GoodsVip.GoodsCount > 0 ? 0 : 1
				);
				// The button text gets 0 while stock remains and 1 when sold out. The button is
				// clickable only while stock remains.
				m_BtnBuy.m_bCanClick				= m_GoodsVip != null && m_GoodsVip.GoodsCount > 0;
				if (m_FreeBuyTip)
				{
					// The free tip points at this level's key; paid packages use Vip.free.0.
					m_FreeBuyTip.ChangeName("Vip.free." + _vp);
				}
			}
			else
			{
				m_RewardTitle.mBtnString			= Strings.LookUpDictionary(STR_VIP_GOODSTITLE2);
				m_RewardDescript.RequestText(Strings.DefaultComplateStr(Strings.LookUpDictionary(STR_VIP_GOODSTIPS2),
					"price", m_GoodsVip.mPrice.mTrialPrice * GOODS_SALE,
					"sale", m_GoodsVip.mPrice.mTrialPrice
				));
				m_BtnBuy.mBtnString					= Strings.DefaultComplateStr(Strings.LookUpDictionary(STR_VIP_GOODSBUY2),
					"buy", m_GoodsVip != null && m_GoodsVip.GoodsCount > 0 ? 0 : 1
				);
				m_BtnBuy.m_bCanClick				= m_GoodsVip != null && m_GoodsVip.GoodsCount > 0;
				if (m_FreeBuyTip)
				{
					m_FreeBuyTip.ChangeName("Vip.free.0");
				}
			}
			m_RewardMap.enabled					= true;
		}
		else if (rewardItems != null)
		{
			for (int i = 0; i < rewardItems.Length; i++)
			{
				if (rewardItems[i])
				{
					rewardItems[i].gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// 检索查找出该会员级别以下的会员礼包(当前的限定为一个)
	/// </summary>
	/// <param name="_list">返回查找出的结果(注意, 允许Null)</param>
	/// <param name="vip">会员的等级</param>
	/// <returns>返回查找到的总个数</returns>
	private int GetGoods(ICollection<GoodsObject> _list, int vip)
	{
		if (_list == null)
		{
			return 0;
		}
		int result			= 0;
		for (int i = 0; i < mGoodsVips.Count; i++)
		{
			GoodsObject tempObj	= mGoodsVips[i];
			if (tempObj.mCondition.mVIPLv == vip)
			{
				_list.Add(tempObj);
				result++;
			}
		}
		return result;
	}

	/// <summary>
	/// 会员礼包购买
	/// </summary>
	private void Buy_Click(GameObject go)
	{
		// One purchase at a time. m_Buying is set only after BuyGoods accepts, and is cleared by
		// BuyRet on failure or by ShowReward once the rewards are set.
		if (this.m_Buying != null)
		{
			// 请求正在执行
			return;
		}
		// Viewing a level above the player's own prompts for a recharge; RechargeConfirm opens
		// RechargeWindow if the player confirms.
		if (PlayerManager.GetInstance().viplv < this.m_vipLevel)
		{
			// VIP等级不够，需要进行升级
			MsgCenter.ShowMessage(BUY_NEEDVIP, RechargeConfirm);
			return;
		}
		if (this.m_GoodsVip != null && this.m_GoodsVip.GoodsCount > 0)
		{
			// 执行购买操作
			Currency tTrialPrice = this.m_GoodsVip.mCurrency;
			// A priced package needs a confirmation first; a free one is bought immediately.
			if (tTrialPrice.mTrialPrice > 0)
			{
				MsgCenter.ShowMessage(BUY_NEEDMONEY, BuyConfirm, "costNum=" + this.m_GoodsVip.mPrice.mTrialPrice);
			}
			else if (GoodsManager.ref_instance.BuyGoods(m_GoodsVip.GoodsID, BuyRet))
			{
				this.m_Buying = this.m_GoodsVip;
			}
		}
	}

	/// <summary>
	/// 确认购买
	/// </summary>
	/// <param name="result"></param>
	/// <returns></returns>
	private bool BuyConfirm(int result)
	{
		// Only the confirm option starts the purchase.
		if (result == CONFIRM_OPTION_JUMP)
		{
			if (GoodsManager.ref_instance.BuyGoods(m_GoodsVip.GoodsID, BuyRet))
			{
				this.m_Buying		= this.m_GoodsVip;
			}
		}
		return false;
	}

	private void BuyRet(int flag, object obj)
	{
		if (flag == 0)
		{
			// On success the reward animation is stopped and restarted by name, the view moves to
			// the next package, and VIP reward tips are checked again.
			if (this.m_Buying != null)
			{
				StopCoroutine("ShowReward");
				StartCoroutine("ShowReward");
			}
			// 领取成功
			ChangeReward_Click(m_RewardTitle.gameObject);

			// vip的奖励
			PlayerTips.CheckVipRewards();
		}
		else
		{
			// Failure releases the lock so the player can try again.
			this.m_Buying		= null;
		}
	}

	/// <summary>
	/// 动画显示出来
	/// </summary>
	/// <returns></returns>
	IEnumerator ShowReward()
	{
		if (this.m_Buying == null)
		{
			yield break;
		}

		// Waits for the box animation to finish. A frame later it clicks the open button, then
		// fills in the rewards.
		m_RewardShow.StartShow(this.OpenBox, null, m_RewardShow.m_Root.GetChild(0).gameObject, false, null);
		while (m_RewardShow.m_Animator.m_bPlaying)
		{
			yield return null;
		}
		yield return null;

		// 先设置礼物盒打开(该按钮添加了自动使能规则,当所有道具就绪之后自动激活的)
		ButtonAgent.ClickButton(m_RewardShow.m_BtnOpen.gameObject);
		yield return null;

		// Rewards come from m_Buying rather than m_GoodsVip, since BuyRet may already have
		// switched m_GoodsVip to another package.
		TaskReward[] gifts	= new TaskReward[this.m_Buying.mRewards.mList.Count];
		for (int i = 0; i < gifts.Length; i++)
		{
			gifts[i]		= TaskReward.NewReward(this.m_Buying.mRewards.mList.GetItem(i));
		}
		m_RewardShow.SetRewards(gifts, false);

		// Clearing it here lets Buy_Click start another purchase.
		this.m_Buying		= null;
	}

	/// <summary>
	/// 打开礼物盒
	/// </summary>
	/// <param name="result"></param>
	/// <returns></returns>
	bool OpenBox(bool result)
	{
		// Callback passed to StartShow; it accepts every result.
		return true;
	}

	/// <summary>
	/// 确认跳转
	/// </summary>
	/// <param name="result"></param>
	/// <returns></returns>
	private bool RechargeConfirm(int result)
	{
		if (result == CONFIRM_OPTION_JUMP)
		{
			// 需要跳转到充值界面
			WindowActor.sWindowManager.RedirectToWindow("RechargeWindow", WindowActor.JumpType.forward, null);
		}
		return true;
	}
}
