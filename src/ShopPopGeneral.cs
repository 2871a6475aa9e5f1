/*
 * Popup for buying one promotion reward. The static SetReward and SetDisCountActivity must supply
 * the reward, its price currency and the activity before the window starts, because Start fills
 * the icon, name, count, owned amount and price from them. The yes button checks the activity
 * state, VIP level and money, then sends CSBuyPromotion. On success the money sprite tween plays
 * and the window jumps back. While open, bag count changes keep the owned amount current.
 */
using System;
using GameLogic.ResGroup;
using GameProtocol;
using com.elvitix.mo.message;
using UnityEngine;
using ElviTix.Manager;

public class ShopPopGeneral : WindowActor
{
    public const string ThisWindowName = "ShopPopGeneral";
    public ItemView activityItemView;
    public UILabel hadNum;
    public UISprite moneySprite;
    public UILabel needNum;

    public ButtonAgent yesBtn;

    [NonSerialized]
    public static PromotionActivity activity;  //当前活动数据
    public static PromotionActivity SetDisCountActivity { set { activity = value; } }

    /// <summary>
    /// Static reward and price data set by SetReward; the values stay after the window closes until
    /// they are replaced.
    /// </summary>
    static TaskReward m_taskReward = null;
    static ElviTix.Manager.Currency m_currencyinfo;

    public override string windowName
    {
        get { return ThisWindowName; }
    }

    protected override void Start()
    {
        base.Start();
        // Paired with the Remove in OnDestroy so no handler stays registered after the window is
        // gone.
        BagData.instance.itemCountNotify.Add(onItemCountChanged);
        InitInfo();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        BagData.instance.itemCountNotify.Remove(onItemCountChanged);
    }

    public void InitInfo() 
    {
        gameObject.SetActive(true);
        yesBtn.voidDelegate = BtnYes_Click;

        // Index 0 holds the icon sprite name and index 1 holds the quality box sprite name.
        string[] spriteandbox = TaskReward.GetIconAndBox(m_taskReward);
        if (activityItemView.m_ItemIcon)
        {
            GHelper.setSprite(activityItemView.m_ItemIcon, spriteandbox[0]);
        }
        if (activityItemView.m_QualityBox)
        {
            GHelper.setSprite(activityItemView.m_QualityBox, spriteandbox[1]);
        }

        if (activityItemView.m_ItemName)
        {
            activityItemView.m_ItemName.text = m_taskReward.Name;
        }
        if (activityItemView.m_Descript)
        {
            activityItemView.m_Descript.text = m_taskReward.ShortDescript;
        }
        if (activityItemView.m_ItemNum)
        {
            // The count label is shown only above 1, as "X" followed by the count.
            activityItemView.m_ItemNum.gameObject.SetActive(m_taskReward.count > 1);
            if (m_taskReward.count > 1)
                activityItemView.m_ItemNum.text = "X" + m_taskReward.count.ToString();
        }

        if (activityItemView.m_FragMark)
        {
            activityItemView.m_FragMark.gameObject.SetActive(m_taskReward.IsFragment);
        }
        hadNum.text = string.Format("{0}", BagData.instance.CountItem(m_taskReward.id));

        GHelper.setSprite(moneySprite, m_currencyinfo.iconResName);
        needNum.text = string.Format("{0}", m_currencyinfo.price);
        
    }

    private void BtnYes_Click(GameObject gobj)
    {
        // The checks run in order and the first failure stops the purchase; an inactive activity
        // shows message 295 and jumps back.
        if (activity.isActive != TaskState.doing)
        {
            MsgCenter.ShowMessageIgnoreSame(295);
            WindowJumpMgr.JumpToWindow(null, JumpType.forback, null, null);
            return;
        }

        if (activity.vipLv > PlayerManager.GetInstance().vipLevel)
        {
            // GoToVip handles the dialog result.
            MsgCenter.ShowMessage(401,new MsgCenter.MsgResult(GoToVip), string.Format("vipLv={0}",activity.vipLv)); // 您的vip等级不足vip{0}无法购买,赶快去充值吧
            return;
        }

        if (!m_currencyinfo.IsMoneyEnough())
        {
            // A lack of money is reported through PropShopWindow with the same currency data.
            PropShopWindow.LackOfMoney(m_currencyinfo);
            return;
        }

        CSBuyPromotion info = PacketDistributed.CreatePacket(MessageID.CSBuyPromotion) as CSBuyPromotion;
        info.pLogicId = activity.bcts_msg.logicID;
        MainToolkit.instance.Request(info, MessageID.SCBuyPromotion,OnBuyResult);
    }

    private bool GoToVip(int resultCode)
    {
        // Result codes 1 and 3 open RechargeWindow as a popup; any result returns true.
        if (resultCode == 3 || resultCode==1)
        {
            WindowJumpMgr.RedirectToWindow("RechargeWindow", JumpType.popup, null);
        }
        return true;
    }

    public static void SetReward(TaskReward taskReward,ElviTix.Manager.Currency m_c)
    {
        // A null reward returns early, so the previous currency data is kept.
        m_taskReward = taskReward;
        if (m_taskReward == null)
            return;

        m_currencyinfo = m_c;

    }

    protected void OnBuyResult(int succ, object tempObj)
    {
        // A nonzero result leaves the window open.
        if (succ == 0)
        {
            if ( moneySprite.GetComponent<TweenCtrl>() != null)
            {
                moneySprite.GetComponent<TweenCtrl>().Play(TweenCtrl.PlayMode.forward);
            }
            WindowJumpMgr.JumpToWindow(null, JumpType.forback, null, null);
        }
    }

    private void onItemCountChanged(int itemID, int count)
    {
        // Only changes to the reward's own item refresh the owned count.
        if (m_taskReward.id == itemID)
        {
            hadNum.text =string.Format("{0}", BagData.instance.CountItem(m_taskReward.id));
        }
    }

}
