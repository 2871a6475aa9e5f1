/*
 * Shows one discount activity group as a grid. SetActivity stores the group, sets the title and
 * icon, and calls UpdateGood. UpdateGood reuses disabled cells keyed by child index, adds cells
 * where none exist, binds each to its PromotionActivity child and repositions the grid.
 */
using UnityEngine;

/// <summary>
/// @purpose:限时折扣演示界面的管理者
/// </summary>
public class ActiveDiscountView : TOperateActView {
  public GridSupport grid;
  public UILabel titleText;
  public UISprite shopSpOfTitle;
  OperateActivityGroup mActivity;

  public override void SetActivity( OperateActivityGroup activ )
  {
    base.SetActivity( activ );
    // Passing the same group again skips the rebuild, although the base call above has already
    // run.
    if( activ == mActivity )
    {
      return;
    }
    mActivity = activ;
    titleText.text = mActivity.title;
    GHelper.setSprite( shopSpOfTitle, mActivity.iconName );
    UpdateGood();
  }
  void OnActivityStateChanged( int id, object arg, params object[] args )
  {
    UpdateGood();
  }
  /// <summary>
  /// @purpose:初始化某一个活动的道具
  /// </summary>
  public void UpdateGood()
  {
    grid.DisableAllGridItem();
    ActiveDiscountItem item = null;
    for( int i = 0; i < mActivity.ChildLength; ++i )
    {
      item = grid.GetDisableItem( i.ToString() ) as ActiveDiscountItem;
      if( !item )
      {
        item = grid.AddItem( i.ToString() ) as ActiveDiscountItem;
      }
      else
      {
        grid.EnableGridItem( i.ToString(), item );
      }
      item.mActivity = (mActivity.ChildAt( i ) as PromotionActivity);
      item.UpdateGoodsInfo();
    }
    grid.Reposition( false, new GridSupport.DefaultCompare(), true, true );
  }
  void OnDestroy()
  {
  }
}//end class
