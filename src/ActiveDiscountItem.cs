/*
 * One grid cell of a discount promotion. The owning view sets mActivity and then calls
 * UpdateGoodsInfo, which fills the reward view, the limit label and both price labels and wires
 * the click handler. A click checks the activity's VIP level against the player, then its shopId.
 * Only then does it hand the items, cash price and activity to ShopPopGeneral, either refreshing
 * an open popup or opening it.
 */
using UnityEngine;

/// <summary>
/// @purpose:限时折扣活动的物品类型
/// </summary>
public class ActiveDiscountItem : GridItem {
  public ItemView mItem;
  public UILabel mVipLimitText;
  public UISprite mShopSprite;
  public UILabel mCoinText;
  public UILabel mCashText;

  /// <summary>
  /// Not serialized, so it is only ever set at runtime by the owning view, and it must be set
  /// before UpdateGoodsInfo runs.
  /// </summary>
  [System.NonSerialized]
  public PromotionActivity mActivity;

  void Start()
  {
    this.gameObject.SetActive( true );
  }
  void OnDestroy()
  {
  }
  /// <summary>
  /// @purpose:根据活动的数据 更新显示的信息
  /// </summary>
  public void UpdateGoodsInfo()
  {
    mItem.SetReward( mActivity.items, false, true );
    // With a VIP requirement, the TextSwitch alternates between the shop text and the VIP text.
    // Without one, it is disabled so the label keeps a single fixed string.
    if( mActivity.vip > 0 )
    {
      string text1 = string.Format( MainToolkit.LookUpDictionary( 240650 ), mActivity.shopId );
      string text2 = string.Format( MainToolkit.LookUpDictionary( 241404 ), mActivity.vip );
      TextSwitch switchText = mVipLimitText.GetComponent<TextSwitch>();
      switchText.enabled = true;
      switchText.ChangeTexts( new string[] { text1, text2 } );
    }
    else
    {
      TextSwitch switchText = mVipLimitText.GetComponent<TextSwitch>();
      switchText.enabled = false;
      mVipLimitText.text = string.Format( MainToolkit.LookUpDictionary( 240650 ), mActivity.shopId );
    }
    mCoinText.text = string.Format( "{0}", mActivity.coin.price );
    mCashText.text = string.Format( "{0}", mActivity.cash.price );
    // Assigning onClick rather than adding to it means repeated updates replace the handler
    // instead of stacking it.
    UIEventListener.Get( this.gameObject ).onClick = onGoodShow;
  }
  void onGoodShow( GameObject go )
  {
    if( mActivity.vip > PlayerManager.GetInstance().VipLevel )
    {
      MsgCenter.ShowMessage( 401, GoToVip, string.Format( "vipLv={0}", mActivity.vip ) );
      return;
    }
    if( mActivity.shopId <= 0 )
    {
      MsgCenter.ShowMessageIgnoreSame( 296 );
      return;
    }
    //这里的奖励是进入界面的时候设置的
    ShopPopGeneral.SetReward( mActivity.items, mActivity.cash );
    ShopPopGeneral.SetDisCountActivity = mActivity;
    ShopPopGeneral window = (WindowManager.SingleWindowManager.findWindow( "ShopPopGeneral" ) as ShopPopGeneral);
    if( window != null )
    {//看是否已经打开着 由点了道具到另外一个道具之间的跳转
      window.InitInfo();
    }
    else
    {
      WindowActor.CurrentWindowManager.JumpToWindow( "ShopPopGeneral", WindowActor.JumpType.popup );
    }
  }
  bool GoToVip( int index )
  {
    if( index == 3 || index == 1 )
    {
      WindowActor.CurrentWindowManager.RedirectToWindow( "RechargeWindow", WindowActor.JumpType.popup );
    }
    return true;
  }
}//end class
