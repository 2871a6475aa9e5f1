using System;
using Newtonsoft.Json.Linq;

namespace ElviTix
{
namespace TableUtility
{
/// <summary>
/// One activity row, where ds[0] is handled by TableBase and fields 1 to 15 are read in column
/// order.
/// </summary>
public class ActivityCfg : TableBase
{
    private int m_ActivityType;
    private int m_UnlockId;
    private string m_Title;
    private string m_BeginTime;
    private int m_RewardDisplay;
    private string m_RewardText;
    private JArray m_Reward;
    private JArray m_PreReward;
    private JArray m_MaterialCost;
    private int m_FunctionId;
    private int[] m_Displays = new int[2];
    private JArray m_Countdown;
    private string m_ActivityInfo;
    private int m_NoticeId;
    private int m_EstimatedTime;

    public int ActivityType{ get { return m_ActivityType; } }
    public int UnlockId{ get { return m_UnlockId; } }
    public string Title{ get { return m_Title; } }
    public string BeginTime{ get { return m_BeginTime; } }
    public int RewardDisplay{ get { return m_RewardDisplay; } }
    public string RewardText{ get { return m_RewardText; } }
    public JArray Reward{ get { return m_Reward; } }
    public JArray PreReward{ get { return m_PreReward; } }
    public JArray MaterialCost{ get { return m_MaterialCost; } }
    public int FunctionId{ get { return m_FunctionId; } }
    public int[] Displays{ get { return m_Displays; } }
    public JArray Countdown{ get { return m_Countdown; } }
    public string ActivityInfo{ get { return m_ActivityInfo; } }
    public int NoticeId{ get { return m_NoticeId; } }
    public int EstimatedTime{ get { return m_EstimatedTime; } }

    // The row's columns under the names callers use: the title is a dictionary id, the type code's hundreds are the activity
    // type and the rest its sub type; the countdown cell holds the go actions with their gaps,
    // the material cost cell the challenges.
    public int ID{ get { return DropID; } }
    public int ActivityId{ get { return DropID; } }
    public int TypeCode{ get { return m_ActivityType; } }
    public int SubType{ get { return m_ActivityType % 100; } }
    public int Name{ get { int id; int.TryParse(m_Title, out id); return id; } }
    public JArray Rewards{ get { return m_Reward; } }
    public JArray Actions{ get { return m_Countdown; } }
    public JArray Challenges{ get { return m_MaterialCost; } }
    public int[] Texts{ get { return m_Displays; } }
    public int notice{ get { return m_NoticeId; } }
    public int actID{ get { return DropID; } }
    public int type{ get { return m_ActivityType; } }
    // Columns 16 on, read when the row has them: the step of the activity (with the type it keys
    // the "open" tip), the banner sprite, the icon sprite, the state filter level the board
    // moves to after it, and the store it opens.
    private int m_Step;
    private string m_Sprite = "";
    private string m_Icon = "";
    private int m_AdvancedLevel;
    private int m_StoreType;
    public int step{ get { return m_Step; } }
    public string sprite{ get { return m_Sprite; } }
    public string icon{ get { return m_Icon; } }
    public int advancedLevel{ get { return m_AdvancedLevel; } }
    public int storeType{ get { return m_StoreType; } }

    /// <summary>
    /// 重写TableBase的初始化函数。
    /// </summary>
    public override void init(string[] ds)
    {
        base.init(ds);
        // A failed parse leaves zero, so an empty or bad number cell reads as 0.
        int.TryParse(ds[1], out m_ActivityType);
        int.TryParse(ds[2], out m_UnlockId);
        m_Title = ds[3];
        // Table cells hold a literal backslash-n, which is turned here into a real newline.
        m_Title = m_Title.Replace("\\n","\n");
        m_BeginTime = ds[4];
        m_BeginTime = m_BeginTime.Replace("\\n","\n");
        int.TryParse(ds[5], out m_RewardDisplay);
        m_RewardText = ds[6];
        m_RewardText = m_RewardText.Replace("\\n","\n");
        // The cell must hold a JSON array. An object or other value makes this cast throw.
        m_Reward = (JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(ds[7].ToString());
        m_PreReward = (JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(ds[8].ToString());
        m_MaterialCost = (JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(ds[9].ToString());
        int.TryParse(ds[10], out m_FunctionId);
        // Only the first two comma-separated values are used, and missing ones become 0. Example:
        // "7" gives [7,0].
        int displaysCount = ds[11].Split(new char[]{','}).Length;
       for(int i = 0; i < 2; i++){
            if(i < displaysCount){
                int.TryParse(ds[11].Split(new char[]{','})[i], out m_Displays[i]);
            }else{
                m_Displays[i] = 0;
            }
        }
        m_Countdown = (JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(ds[12].ToString());
        m_ActivityInfo = ds[13];
        m_ActivityInfo = m_ActivityInfo.Replace("\\n","\n");
        int.TryParse(ds[14], out m_NoticeId);
        int.TryParse(ds[15], out m_EstimatedTime);
        if (ds.Length > 20)
        {
            int.TryParse(ds[16], out m_Step);
            m_Sprite = ds[17];
            m_Icon = ds[18];
            int.TryParse(ds[19], out m_AdvancedLevel);
            int.TryParse(ds[20], out m_StoreType);
        }
    }
}
}
}
