/*
 * Grid cell for one dungeon schedule. On Start it shows the schedule name, wrapped by
 * Strings.WrapString with 8 and "..", and fills three monster views from the monsters array.
 */
using UnityEngine;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

/// <summary>
/// @purpose:这个就是每个副本信息界面上每个item的抽象了
/// </summary>
public class MoopingUpWindowItem : GridItem {
  /// <summary>
  /// 显示未扫荡的时候 对应的红怪的名称
  /// </summary>
  public UILabel label;
  /// <summary>
  /// 管理这个怪物的抽象数据的,每个Item显示最多3个怪的模型图片 因为这个抽象里面的数据是和当前只能的第几章绑定的
  /// 随着章节的增加。可能某些已经设计好的item上显示的怪物,在后来的版本里面又要求不要显示了,这就有问题了
  /// 因为早前策划配置数据的方式是区分了 章节 也就是Excel的sheet 后来他们都集成到一个sheet上面了 所以造成某些怪 要么就不显示了
  /// 要么就是章节往前挪了,同一个位置的怪两个章节展示的不一样,因为他们在同一个章节了
  /// </summary>
  public ItemView[] itemVeiws;
  public UITable table;

  private DungeonSchedule m_Schedule;
  public DungeonSchedule data { get { return m_Schedule; } set { m_Schedule = value; } }
  public DungeonSchedule CurrentSchedule {
    get {
      return m_Schedule;
    }
    set {
      m_Schedule = value;
    }
  }
  void Start()
  {
    label.text = Strings.WrapString( GHelper.id2Str( m_Schedule.name ), 8, ".." );
    int[] items = m_Schedule.monsters;

    for( int i = 0; i < 3; ++i )
    {
      // A zero id hides its view. Any non-zero id also sets the table to hideInactive, so hidden
      // views are left out of its layout.
      if( 0 == items[i] )
      {
        itemVeiws[i].gameObject.SetActive( false );
      }
      else
      {
        itemVeiws[i].SetItem( items[i] );
        if (table)
        {
            table.hideInactive = true;
        }
      }
    }
  }
}
