/*
 * Parses one row into two fixed arrays of five ints, GroupProb from column 1 and RandomProb from
 * column 2; missing or unparsable entries give 0, and entries past the fifth are dropped.
 */
using System;
using Newtonsoft.Json.Linq;

namespace ElviTix
{
namespace TableUtility
{
public class AffixModelGroup : TableBase
{
    private int[] m_GroupProb = new int[5];
    private int[] m_RandomProb = new int[5];

    public int[] GroupProb{ get { return m_GroupProb; } }
    public int[] RandomProb{ get { return m_RandomProb; } }

    /// <summary>
    /// 重写TableBase的初始化函数。
    /// </summary>
    public override void init(string[] ds)
    {
        base.init(ds);
        // Example: "40,60" gives [40, 60, 0, 0, 0].
        int groupProbCount = ds[1].Split(new char[]{','}).Length;
       for(int i = 0; i < 5; i++){
            if(i < groupProbCount){
                int.TryParse(ds[1].Split(new char[]{','})[i], out m_GroupProb[i]);
            }else{
                m_GroupProb[i] = 0;
            }
        }
        int randomProbCount = ds[2].Split(new char[]{','}).Length;
       for(int i = 0; i < 5; i++){
            if(i < randomProbCount){
                int.TryParse(ds[2].Split(new char[]{','})[i], out m_RandomProb[i]);
            }else{
                m_RandomProb[i] = 0;
            }
        }
    }
}
}
}
