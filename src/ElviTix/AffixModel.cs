using System;
using Newtonsoft.Json.Linq;

namespace ElviTix
{
namespace TableUtility
{
/// <summary>
/// An affix definition row with 25 columns. Fixed-size arrays pad missing values with 0.
/// </summary>
public class AffixModel : TableBase
{
    private int m_AffixType;
    private int[] m_EquipList = new int[2];
    private int m_GroupId;
    private int m_AffixValueB;
    private int m_AffixValueC;
    private int[] m_AffixValueA = new int[5];
    private int m_AffixValueMax;
    private int m_AffixValueMin;
    private int[] m_AffixValueStandard = new int[5];
    private int[] m_AffixRareAculity = new int[4];
    private int m_GrowthPotentialMin;
    private int m_GrowthPotentialMax;
    private int m_AffixWeight;
    private int m_AffixLevel;
    private int m_GetType;
    private int m_AffixCondition;
    private string m_AffixDes;
    private int m_ConditionValue;
    private int m_ConditionDes;
    private int m_AffixId;
    private int m_JumpType;
    private int[] m_JumpModel = new int[3];
    private int m_SortId;
    private int m_ShowType;

    public int AffixType{ get { return m_AffixType; } }
    public int[] EquipList{ get { return m_EquipList; } }
    public int GroupId{ get { return m_GroupId; } }
    public int AffixValueB{ get { return m_AffixValueB; } }
    public int AffixValueC{ get { return m_AffixValueC; } }
    public int[] AffixValueA{ get { return m_AffixValueA; } }
    public int AffixValueMax{ get { return m_AffixValueMax; } }
    public int AffixValueMin{ get { return m_AffixValueMin; } }
    public int[] AffixValueStandard{ get { return m_AffixValueStandard; } }
    public int[] AffixRareAculity{ get { return m_AffixRareAculity; } }
    public int GrowthPotentialMin{ get { return m_GrowthPotentialMin; } }
    public int GrowthPotentialMax{ get { return m_GrowthPotentialMax; } }
    public int AffixWeight{ get { return m_AffixWeight; } }
    public int AffixLevel{ get { return m_AffixLevel; } }
    /// <summary>
    /// This property hides object.GetType, so on an AffixModel reference GetType reads this field
    /// instead.
    /// </summary>
    public int GetType{ get { return m_GetType; } }
    public int AffixCondition{ get { return m_AffixCondition; } }
    public string AffixDes{ get { return m_AffixDes; } }
    public int ConditionValue{ get { return m_ConditionValue; } }
    public int ConditionDes{ get { return m_ConditionDes; } }
    public int AffixId{ get { return m_AffixId; } }
    public int JumpType{ get { return m_JumpType; } }
    public int[] JumpModel{ get { return m_JumpModel; } }
    public int SortId{ get { return m_SortId; } }
    public int ShowType{ get { return m_ShowType; } }

    /// <summary>
    /// 重写TableBase的初始化函数。
    /// </summary>
    public override void init(string[] ds)
    {
        base.init(ds);
        int.TryParse(ds[1], out m_AffixType);
        // Two equipment ids are kept, and any values after the second are dropped.
        int equipListCount = ds[2].Split(new char[]{','}).Length;
       for(int i = 0; i < 2; i++){
            if(i < equipListCount){
                int.TryParse(ds[2].Split(new char[]{','})[i], out m_EquipList[i]);
            }else{
                m_EquipList[i] = 0;
            }
        }
        int.TryParse(ds[3], out m_GroupId);
        int.TryParse(ds[4], out m_AffixValueB);
        int.TryParse(ds[5], out m_AffixValueC);
        int affixValueACount = ds[6].Split(new char[]{','}).Length;
       for(int i = 0; i < 5; i++){
            if(i < affixValueACount){
                int.TryParse(ds[6].Split(new char[]{','})[i], out m_AffixValueA[i]);
            }else{
                m_AffixValueA[i] = 0;
            }
        }
        int.TryParse(ds[7], out m_AffixValueMax);
        int.TryParse(ds[8], out m_AffixValueMin);
        int affixValueStandardCount = ds[9].Split(new char[]{','}).Length;
       for(int i = 0; i < 5; i++){
            if(i < affixValueStandardCount){
                int.TryParse(ds[9].Split(new char[]{','})[i], out m_AffixValueStandard[i]);
            }else{
                m_AffixValueStandard[i] = 0;
            }
        }
        // Four entries are kept here, while the value arrays nearby keep five.
        int affixRareAculityCount = ds[10].Split(new char[]{','}).Length;
       for(int i = 0; i < 4; i++){
            if(i < affixRareAculityCount){
                int.TryParse(ds[10].Split(new char[]{','})[i], out m_AffixRareAculity[i]);
            }else{
                m_AffixRareAculity[i] = 0;
            }
        }
        int.TryParse(ds[11], out m_GrowthPotentialMin);
        int.TryParse(ds[12], out m_GrowthPotentialMax);
        int.TryParse(ds[13], out m_AffixWeight);
        int.TryParse(ds[14], out m_AffixLevel);
        // Column 15 fills m_GetType, the field behind the property that hides object.GetType.
        int.TryParse(ds[15], out m_GetType);
        int.TryParse(ds[16], out m_AffixCondition);
        m_AffixDes = ds[17];
        m_AffixDes = m_AffixDes.Replace("\\n","\n");
        int.TryParse(ds[18], out m_ConditionValue);
        int.TryParse(ds[19], out m_ConditionDes);
        int.TryParse(ds[20], out m_AffixId);
        int.TryParse(ds[21], out m_JumpType);
        // Up to three jump values are kept, and an empty cell gives [0,0,0] only when it fails to
        // parse.
        int jumpModelCount = ds[22].Split(new char[]{','}).Length;
       for(int i = 0; i < 3; i++){
            if(i < jumpModelCount){
                int.TryParse(ds[22].Split(new char[]{','})[i], out m_JumpModel[i]);
            }else{
                m_JumpModel[i] = 0;
            }
        }
        int.TryParse(ds[23], out m_SortId);
        int.TryParse(ds[24], out m_ShowType);
    }
}
}
}
