/*
 * Parses one row of the activity group table. init reads columns 1 to 11 into fields, splitting
 * comma cells into fixed-length int arrays and parsing JSON cells into JArray. It reads columns 12
 * to 18 only when the row has more than 18 cells. The getters return these fields, some under two
 * names, and hand out the arrays themselves rather than copies.
 */
using System;
using Newtonsoft.Json.Linq;

namespace ElviTix
{
namespace TableUtility
{
public class ActivityGroup : TableBase
{
    private int m_Type;
    private int m_ResetType;
    private string m_Title;
    private JArray m_Filter;
    private int m_GroupMaxSelection;
    private int m_Delay;
    private int m_SendAgain;
    /// <summary>
    /// Always 15 slots; the fill loop in init shows how short and long cells are handled.
    /// </summary>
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
    /// <summary>
    /// A title that is not a plain integer gives 0.
    /// </summary>
    public int name_id{ get { int id; int.TryParse(m_Title, out id); return id; } }
    public int[] activitiet_array{ get { return m_RewardCount; } }
    public int[] LimitCounts{ get { return m_Offsets; } }
    // Columns 12 on, read when the row has them: the show start and end times (JSON lists of time
    // ranges), the player level and the function the group needs, its feature bit mask, its
    // sort order and its icon.
    private JArray m_ShowStartTimes = new JArray();
    private JArray m_ShowEndTimes = new JArray();
    private int m_RequiredLevel;
    private int m_RequiredFunc;
    private int m_FeatureMask;
    private int m_Sort;
    private string m_Icon = "";
    public JArray show_stime{ get { return m_ShowStartTimes; } }
    public JArray show_etime{ get { return m_ShowEndTimes; } }
    public int RequiredLevel{ get { return m_RequiredLevel; } }
    public int RequiredFunc{ get { return m_RequiredFunc; } }
    public int FeatureMask{ get { return m_FeatureMask; } }
    /// <summary>
    /// levels returns the same feature mask value under a second name.
    /// </summary>
    public int levels{ get { return m_FeatureMask; } }
    public int sort{ get { return m_Sort; } }
    public string icon{ get { return m_Icon; } }

    public override void init(string[] ds)
    {
        base.init(ds);
        int.TryParse(ds[1], out m_Type);
        int.TryParse(ds[2], out m_ResetType);
        m_Title = ds[3];
        m_Title = m_Title.Replace("\\n","\n");
        // The cast needs the cell to hold a JSON array: a JSON object there throws
        // InvalidCastException, and JSON null leaves the field null.
        m_Filter = (JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(ds[4].ToString());
        int.TryParse(ds[5], out m_GroupMaxSelection);
        int.TryParse(ds[6], out m_Delay);
        int.TryParse(ds[7], out m_SendAgain);
        int rewardCountCount = ds[8].Split(new char[]{','}).Length;
        // Example: "101,102" gives [101, 102, 0, ...], and entries past the 15th are dropped. An
        // entry that fails to parse stores 0, including the single empty entry an empty cell
        // splits into.
        for(int i = 0; i < 15; i++){
            if(i < rewardCountCount){
                int.TryParse(ds[8].Split(new char[]{','})[i], out m_RewardCount[i]);
            }else{
                m_RewardCount[i] = 0;
            }
        }
        m_Rules = (JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(ds[9].ToString());
        int offsetsCount = ds[10].Split(new char[]{','}).Length;
       // The two limits: "5" gives [5, 0].
       for(int i = 0; i < 2; i++){
            if(i < offsetsCount){
                int.TryParse(ds[10].Split(new char[]{','})[i], out m_Offsets[i]);
            }else{
                m_Offsets[i] = 0;
            }
        }
        int.TryParse(ds[11], out m_TaskType);
        // A length above 18 guarantees index 18 exists; shorter rows keep the defaults of empty
        // JArrays, zeros and an empty icon.
        if (ds.Length > 18)
        {
            // An empty cell keeps the empty JArray instead of being parsed.
            if (ds[12].Length > 0) m_ShowStartTimes = JArray.Parse(ds[12]);
            if (ds[13].Length > 0) m_ShowEndTimes = JArray.Parse(ds[13]);
            int.TryParse(ds[14], out m_RequiredLevel);
            int.TryParse(ds[15], out m_RequiredFunc);
            int.TryParse(ds[16], out m_FeatureMask);
            int.TryParse(ds[17], out m_Sort);
            m_Icon = ds[18];
        }
    }
}
}
}
