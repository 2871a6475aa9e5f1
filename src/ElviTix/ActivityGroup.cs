using System;
using Newtonsoft.Json.Linq;

namespace ElviTix
{
namespace TableUtility
{
/// <summary>
/// One activity-group row. The arrays have fixed sizes, and short cells are padded with zeros.
/// </summary>
public class ActivityGroup : TableBase
{
    private int m_Type;
    private int m_ResetType;
    private string m_Title;
    private JArray m_Filter;
    private int m_GroupMaxSelection;
    private int m_Delay;
    private int m_SendAgain;
    private int[] m_RewardCount = new int[15];
    private int[] m_Offsets = new int[2];
    private JArray m_Rules;
    private int m_TaskType;

    public int Type{ get { return m_Type; } }
    public int ResetType{ get { return m_ResetType; } }
    public string Title{ get { return m_Title; } }
    public JArray Filter{ get { return m_Filter; } }
    public int GroupMaxSelection{ get { return m_GroupMaxSelection; } }
    public int Delay{ get { return m_Delay; } }
    public int SendAgain{ get { return m_SendAgain; } }
    public int[] RewardCount{ get { return m_RewardCount; } }
    public JArray Rules{ get { return m_Rules; } }
    public int[] Offsets{ get { return m_Offsets; } }
    public int TaskType{ get { return m_TaskType; } }

    /// <summary>
    /// 重写TableBase的初始化函数。
    /// </summary>
    // The row under the names callers use: the title is a dictionary id, the reward count cell lists the group's activity ids
    // (0 for none), the offsets its normal and bonus-time challenge limits.
    public int ID{ get { return DropID; } }
    public int ࡋ{ get { return DropID; } }
    public int name_id{ get { int id; int.TryParse(m_Title, out id); return id; } }
    public int[] activitiet_array{ get { return m_RewardCount; } }
    public int[] LimitCounts{ get { return m_Offsets; } }

    public override void init(string[] ds)
    {
        base.init(ds);
        int.TryParse(ds[1], out m_Type);
        int.TryParse(ds[2], out m_ResetType);
        m_Title = ds[3];
        m_Title = m_Title.Replace("\\n","\n");
        m_Filter = (JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(ds[4].ToString());
        int.TryParse(ds[5], out m_GroupMaxSelection);
        int.TryParse(ds[6], out m_Delay);
        int.TryParse(ds[7], out m_SendAgain);
        // Up to 15 reward counts are read, and extra values in the cell are ignored.
        int rewardCountCount = ds[8].Split(new char[]{','}).Length;
        for(int i = 0; i < 15; i++){
            if(i < rewardCountCount){
                int.TryParse(ds[8].Split(new char[]{','})[i], out m_RewardCount[i]);
            }else{
                m_RewardCount[i] = 0;
            }
        }
        m_Rules = (JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(ds[9].ToString());
        // Example: "3,4,5" gives [3,4], because only two offsets are kept.
        int offsetsCount = ds[10].Split(new char[]{','}).Length;
       for(int i = 0; i < 2; i++){
            if(i < offsetsCount){
                int.TryParse(ds[10].Split(new char[]{','})[i], out m_Offsets[i]);
            }else{
                m_Offsets[i] = 0;
            }
        }
        // The column order here must match the table export, because every field is read by index.
        int.TryParse(ds[11], out m_TaskType);
    }
}
}
}
