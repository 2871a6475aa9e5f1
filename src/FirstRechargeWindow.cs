/*
 * Window for the first-recharge activity. Start finds the activity, closing the window if it is
 * absent, and shows either the recharge or the claim button from the role's task state. It then
 * builds one icon button per reward by cloning the bound template and records the check key.
 * Claiming sends a reward request guarded by m_IsGettingReward. The reply either runs a hero
 * display coroutine or moves to the recharge window, and m_IsDisplayAnimating blocks reward clicks
 * during that display.
 */
using UnityEngine;
using System.Collections;
using com.elvitix.mo.message;
using com.google.flatbuffers;

/// <summary>
/// @purpose:首充界面
/// </summary>
public class FirstRechargeWindow : WindowActor
{
    public const string WINDOW_NAME = "FirstRechargeWindow";
    public override string WindowName
    {
        get
        {
            return WINDOW_NAME;
        }
    }

    [Tooltip( "绑定充值按钮" )]
    public ButtonAgent m_BtnRecharge;
    [Tooltip( "绑定领奖按钮" )]
    public ButtonAgent m_BtnGetReward;
    [Tooltip( "绑定布局奖励图标的gameObject" )]
    public MapChildrenTrans m_MapReward;
    [Tooltip( "绑定奖励图标按钮" )]
    public ButtonAgent m_BtnReward;

    private ButtonAgent[] m_BtnAgents;
    private TOperateActivity m_Activity;
    private bool m_IsGettingReward;
    private SpecialDrawCard m_CardDisplay;
    private bool m_IsDisplayAnimating;

    /// <summary>
    /// Per-player key built from nameId and id. Start stores true under it in the account record.
    /// </summary>
    public static string REDISH_KEY
    {
        get
        {
            return string.Format( "{0}.{1}.FirstRecharge.check", PlayerManager.GetInstance().nameId, PlayerManager.GetInstance().id );
        }
    }
    public static string _WindowUidIsShow { get { return REDISH_KEY; } }

  protected override void Start()
  {
    base.Start();
    m_Activity = OperateActivityManager.SingleInstance.FindActivity( (int)TOperateActivity.Type.FirstRechage );
    if( null == m_Activity )
    {
        WindowActor.CurrentWindowManager.CloseWindowTotally( WINDOW_NAME, false );
        return;
    }
    m_BtnRecharge.onClick = Recharge_Click;
    // Exactly one of the two buttons is visible: recharge until the state is complish, and claim
    // after it.
    m_BtnRecharge.gameObject.SetActive( TaskState.complish != m_Activity.stateOfCurRole );

    m_BtnGetReward.onClick = GetReward_Click;
    m_BtnGetReward.gameObject.SetActive( TaskState.complish == m_Activity.stateOfCurRole );

    if( m_Activity.rewards != null && m_Activity.rewards.Length > 0 )
    {
        m_BtnAgents = new ButtonAgent[m_Activity.rewards.Length];
        // The bound button serves as slot 0 and the loop copies it for every other slot, so three
        // rewards give the template plus two copies.
        m_BtnAgents[0] = m_BtnReward;
        for( int i = 0; i < m_BtnAgents.Length; i++ )
        {
            if( !m_BtnAgents[i] )
            {
                GameObject btn = ComponentToolkit.Copy( m_BtnReward.gameObject );
                m_BtnAgents[i] = ButtonAgent.GetButtonAgent( btn );
            }
            m_BtnAgents[i].gameObject.SetActive( true );
            string[] iconAndBox = TaskReward.GetIconAndBox( m_Activity.rewards[i] );
            m_BtnAgents[i].icon = iconAndBox[0];
            m_BtnAgents[i].border = iconAndBox[1];
            m_BtnAgents[i].onClick = Reward_Click;
            // A count of zero or less shows no text; a count of 5 shows "x5".
            m_BtnAgents[i].countString = m_Activity.rewards[i].count > 0 ? "x" + m_Activity.rewards[i].count : string.Empty;
            // The frag child is optional; when it is present, it is shown only for fragment
            // rewards.
            GameObject frag = ComponentToolkit.FindChildByName( m_BtnAgents[i].gameObject, "frag" );
            if( frag )
            {
                frag.SetActive( m_Activity.rewards[i].IsFragment );
            }
        }
    }
    else
    {
        m_BtnReward.gameObject.SetActive( false );
    }

    TipView.TipManager.RemoveTip( "FirstRecharge.check" );
    RecordManager.SingletonInstance.Account.SetBoolean(REDISH_KEY, true);
  }
  protected override void OnDestroy()
  {
      m_BtnAgents = null;
      m_Activity = null;
      m_CardDisplay = null;
      base.OnDestroy();
  }
  void Recharge_Click( GameObject go )
  {
    WindowActor.CurrentWindowManager.JumpToWindow( "RechargeWindow", WindowActor.JumpType.exchange );
  }
  void GetReward_Click( GameObject go )
  {
    // Repeat clicks are ignored while a request is pending; GetRewardRet clears the flag.
    if( m_IsGettingReward )
    {
        return;
    }
    if( m_Activity != null )
    {
      m_IsGettingReward = true;
      CSGetOAReward msg = PacketDistributed.CreatePacket( MessageID.CSGetOAReward ) as CSGetOAReward;
      msg.id = m_Activity.id;
      MainToolkit.netSession.Request( msg, MessageID.SCGetOAReward, new MainToolkit.RecieveNetMsgBrodcast( GetRewardRet ) );
    }
  }
  void Reward_Click( GameObject go )
  {
    if( m_IsDisplayAnimating )
    {
      return;
    }
    int index = -1;
    // Maps the clicked object back to its slot, which equals the rewards index because the slots
    // were built in that order.
    for (int i = 0; i < m_BtnAgents.Length; i++)
    {
        if (m_BtnAgents[i].gameObject == go)
        {
            index = i;
            break;
        }
    }
    if (index == -1)
    {
        return;
    }
    RewardInfoWindow.RewardInfoClicked = m_Activity.rewards[index];
    WindowActor.CurrentWindowManager.JumpToWindow( "RewardInfoWindow", WindowActor.JumpType.forward );
  }
  void GetRewardRet( int ret, object user )
  {
    m_IsGettingReward = false;
    // On success, the first hero reward for which HeroManager returns an actor starts the display
    // and returns early. Every other outcome falls through to the recharge window.
    if( 0 == ret && m_Activity != null  && this.m_Activity.rewards != null)
    {
      for (int i = 0; i < this.m_Activity.rewards.Length; i++)
      {
        if (this.m_Activity.rewards[i].type == TaskReward.RewardType.hero)
        {
            ActorData actor = HeroManager.GetInstance().GetUnlockedActor(this.m_Activity.rewards[i].id);
            if (actor != null)
            {
                this.StartCoroutine("DisplayHero", actor);
                return;
            }
        }
      }
    }
    WindowActor.CurrentWindowManager.JumpToWindow( "RechargeWindow", WindowActor.JumpType.exchange );
  }
  IEnumerator DisplayHero( ActorData actor )
  {
    m_IsDisplayAnimating = true;
    if (m_BtnGetReward != null)
    {
        m_BtnGetReward.gameObject.SetActive( false );
    }
    if (m_BtnRecharge != null)
    {
        m_BtnRecharge.gameObject.SetActive( false );
    }
    // Waits one frame after hiding the buttons before loading the display asset.
    yield return null;
    Object drawCardRes = ResManager.SingleInstance.loadAssetSync( "UI/UI_DrawShow", ResManager.ResideType.None );
    if (!drawCardRes)
    {
        WindowActor.CurrentWindowManager.JumpToWindow( "RechargeWindow", WindowActor.JumpType.exchange );
        yield break;
    }

    GameObject drawCard = ComponentToolkit.Instantiate( this.transform, "hero", drawCardRes );
    m_CardDisplay = drawCard.GetComponent<SpecialDrawCard>();
    
    PanelLayer pl = new PanelLayer( drawCard.transform );
    // Sets the depth one above this window's panel so the display draws on top of it.
    pl.SetPanelDepth( this.mPanelDepth + 1 );

    m_CardDisplay.Display( actor );
    // The loop ends once the display component is destroyed; only then does the window jump to
    // recharge and clear the animating flag.
    while (m_CardDisplay)
    {
        yield return null;
    }
    WindowActor.CurrentWindowManager.JumpToWindow( "RechargeWindow", WindowActor.JumpType.exchange );
    m_IsDisplayAnimating = false;
  }
}
