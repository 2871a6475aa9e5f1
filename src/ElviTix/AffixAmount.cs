/*
 * Parses one row of four comma-separated int lists, each into a fixed array of five; unlike the
 * other tables here, missing slots default to 1 rather than 0.
 */
using System;
using Newtonsoft.Json.Linq;

namespace ElviTix
{
namespace TableUtility
{
public class AffixAmount : TableBase
{
    /// <summary>
    /// Each array holds exactly five entries after init.
    /// </summary>
    private int[] m_AmountProb = new int[5];
    private int[] m_AmountIntervalProb = new int[5];
    private int[] m_IntervalRandomMin = new int[5];
    private int[] m_IntervalRandomMax = new int[5];

    public int[] AmountProb{ get { return m_AmountProb; } }
    public int[] AmountIntervalProb{ get { return m_AmountIntervalProb; } }
    public int[] IntervalRandomMin{ get { return m_IntervalRandomMin; } }
    public int[] IntervalRandomMax{ get { return m_IntervalRandomMax; } }

    /// <summary>
    /// 重写TableBase的初始化函数。
    /// </summary>
    public override void init(string[] ds)
    {
        base.init(ds);
        // Example: "3,7" gives [3, 7, 1, 1, 1]. An empty cell splits into one empty entry that
        // fails to parse, so it gives [0, 1, 1, 1, 1], not all ones.
        int amountProbCount = ds[1].Split(new char[]{','}).Length;
       for(int i = 0; i < 5; i++){
            if(i < amountProbCount){
                int.TryParse(ds[1].Split(new char[]{','})[i], out m_AmountProb[i]);
            }else{
                // A present entry that fails to parse stores 0, not this default of 1.
                m_AmountProb[i] = 1;
            }
        }
        int amountIntervalProbCount = ds[2].Split(new char[]{','}).Length;
       for(int i = 0; i < 5; i++){
            if(i < amountIntervalProbCount){
                int.TryParse(ds[2].Split(new char[]{','})[i], out m_AmountIntervalProb[i]);
            }else{
                m_AmountIntervalProb[i] = 1;
            }
        }
        int intervalRandomMinCount = ds[3].Split(new char[]{','}).Length;
       for(int i = 0; i < 5; i++){
            if(i < intervalRandomMinCount){
                int.TryParse(ds[3].Split(new char[]{','})[i], out m_IntervalRandomMin[i]);
            }else{
                m_IntervalRandomMin[i] = 1;
            }
        }
        int intervalRandomMaxCount = ds[4].Split(new char[]{','}).Length;
       for(int i = 0; i < 5; i++){
            if(i < intervalRandomMaxCount){
                int.TryParse(ds[4].Split(new char[]{','})[i], out m_IntervalRandomMax[i]);
            }else{
                m_IntervalRandomMax[i] = 1;
            }
        }
    }
}
}
}
