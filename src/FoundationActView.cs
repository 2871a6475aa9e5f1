/*
 * Purchase panel with two foundation buttons. SetActivity scans the group's children and sorts
 * FoundationActivity entries into a normal slot and a senior slot by their type bit, then wires
 * both buttons to one handler. The handler takes the slot for the clicked button and checks the
 * player's foundation flags, VIP level and level, in that order. Only if all checks pass does it
 * send a buy request with the chosen type.
 */
using UnityEngine;
using com.elvitix.mo.message;

/// <summary>
/// @purpose:基金活动演示界面的管理者
/// </summary>
public class FoundationActView : TOperateActView
{
    public ButtonAgent m_Button;
    public ButtonAgent m_Button2;

    OperateActivityGroup m_Children;
    FoundationActivity m_FoundationNormal;
    FoundationActivity m_FoundationSenior;

    public override void SetActivity( OperateActivityGroup activ )
    {
        base.SetActivity( activ );
        m_Children = activ;
        for( int i = 0; i < m_Children.ChildLength; ++i )
        {
            FoundationActivity child = m_Children.ChildAt( i ) as FoundationActivity;
            if( null == child )
            {
                continue;
            }
            // Type 6 gives bit 64 and fills the normal slot, and type 7 gives 128 and fills the
            // senior slot. Children of any other type are ignored.
            int foundationbit = (1 << child.mFoundationType);
            if (foundationbit == 64)
            {
                m_FoundationNormal = child;
            }
            else if (foundationbit == 128)
            {
                m_FoundationSenior = child;
            }
        }

        m_Button.onClick = new UIEventListener.VoidDelegate( BtnFoundation_Click );
        m_Button2.onClick = new UIEventListener.VoidDelegate(BtnFoundation_Click);
    }

    private void BtnFoundation_Click( GameObject go )
    {
        FoundationActivity targetFoundationActivity = null ;
        if( go == m_Button.gameObject )
        {
            targetFoundationActivity = m_FoundationNormal;
        }
        else if( go == m_Button2.gameObject )
        {
            targetFoundationActivity = m_FoundationSenior;
        }

        if( null == targetFoundationActivity )
        {
            LogHelper.LogError("你点击了购买基金按钮:" + go +",但是没有找到基金活动的配置信息");
            return;
        }

        // 192 is 64 | 128, so either bit set in the player's flags stops the purchase with message
        // 6305.
        if( (PlayerManager.GetInstance().foundationFlags & 192) != 0 )
        {
            MsgCenter.ShowMessageIgnoreSame(6305);
            return;
        }

        if (targetFoundationActivity.vipLv > PlayerManager.GetInstance().VipLevel)
        {
            MsgCenter.ShowMessage(6306, RechargeConfirm);
            return;
        }

        if (targetFoundationActivity.levelLv > (int)PlayerManager.GetInstance().Level)
        {
            MsgCenter.ShowMessage(6307, RechargeConfirm);
            return;
        }



        CSBuyFoundation msg = PacketDistributed.CreatePacket(MessageID.CSBuyFoundation) as CSBuyFoundation;
        msg.mFoundationType = targetFoundationActivity.mFoundationType;
        MainToolkit.netSession.Request(msg, MessageID.SCBuyFoundation);
        
    }

    /// <summary>
    /// Index 1 redirects to recharge, and false is returned for every index.
    /// </summary>
    bool RechargeConfirm( int index )
    {
        if( index == 1 )
        {//去充值
            WindowActor.CurrentWindowManager.RedirectToWindow( "RechargeWindow", WindowActor.JumpType.forward );
        }
        return false;
    }
}//end class
