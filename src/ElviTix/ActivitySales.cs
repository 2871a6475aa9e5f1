/*
 * Parses one row of the sales table. Columns 1 to 7 become the type, reset, jump and rate fields
 * plus six float base rates. The sale item, count and original price are read only when the row
 * has more than 10 cells; otherwise they stay 0.
 */
using System;
using Newtonsoft.Json.Linq;

namespace ElviTix
{
namespace TableUtility
{
public class ActivitySales : TableBase
{
    private int m_ActivityType;
    private int m_ResetType;
    private int m_Jump;
    private int m_FirstSelectRate;
    private int m_GlobalRate;
    /// <summary>
    /// Always six entries after init.
    /// </summary>
    private float[] m_BaseRate = new float[6];
    private int m_MaxSelected;

    public int ActivityType{ get { return m_ActivityType; } }
    public int ResetType{ get { return m_ResetType; } }
    public int Jump{ get { return m_Jump; } }
    public int FirstSelectRate{ get { return m_FirstSelectRate; } }
    public int GlobalRate{ get { return m_GlobalRate; } }
    public float[] BaseRate{ get { return m_BaseRate; } }
    public int MaxSelected{ get { return m_MaxSelected; } }
    // Columns 8 on, read when the row has them: the item on sale, how many it sells and the
    // original price the window shows struck through.
    private int m_SaleItemId;
    private int m_SaleCount;
    private int m_OrigPrice;
    public int itemID{ get { return m_SaleItemId; } }
    /// <summary>
    /// Returns the same value as itemID; m_SellNum likewise repeats onsaleCount.
    /// </summary>
    public int m_ItemID{ get { return m_SaleItemId; } }
    public int onsaleCount{ get { return m_SaleCount; } }
    public int m_SellNum{ get { return m_SaleCount; } }
    public int origPrice{ get { return m_OrigPrice; } }

    /// <summary>
    /// 重写TableBase的初始化函数。
    /// </summary>
    public override void init(string[] ds)
    {
        base.init(ds);
        int.TryParse(ds[1], out m_ActivityType);
        int.TryParse(ds[2], out m_ResetType);
        int.TryParse(ds[3], out m_Jump);
        int.TryParse(ds[4], out m_FirstSelectRate);
        int.TryParse(ds[5], out m_GlobalRate);
        // Parsing uses the invariant culture's decimal separator, and a failed parse leaves 0.
        int baseRateCount = ds[6].Split(new char[]{','}).Length;
       // Six slots: "0.5,0.25" gives [0.5, 0.25, 0, 0, 0, 0], and entries past the sixth are
       // dropped.
       for(int i = 0; i < 6; i++){
            if(i < baseRateCount){
                m_BaseRate[i] = ToFloat(ds[6].Split(new char[]{','})[i]);
            }else{
                m_BaseRate[i] = 0;
            }
        }
        int.TryParse(ds[7], out m_MaxSelected);
        // A length above 10 guarantees index 10 exists.
        if (ds.Length > 10)
        {
            int.TryParse(ds[8], out m_SaleItemId);
            int.TryParse(ds[9], out m_SaleCount);
            int.TryParse(ds[10], out m_OrigPrice);
        }
    }
}
}
}
