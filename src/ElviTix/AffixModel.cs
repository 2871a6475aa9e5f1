/*
 * Parses one row of the affix and equipment table. init reads columns 1 to 49 in order: plain ints
 * through int.TryParse, so a bad cell gives 0; comma cells into fixed-length int arrays padded
 * with 0; columns 25, 45, 46 and 49 through ToInts; and two strings. There is no length check, so
 * init needs a row of at least 50 cells. The lower half exposes the later columns, and some
 * earlier ones, under many extra names, each returning the same field or the same array.
 */
using System;
using Newtonsoft.Json.Linq;

namespace ElviTix
{
namespace TableUtility
{
public class AffixModel : TableBase
{
    private int m_AffixType;
    /// <summary>
    /// Column 2, two slots; job, limits, Types, roleType and the other aliases further down all
    /// return this same array.
    /// </summary>
    private int[] m_EquipList = new int[2];
    private int m_GroupId;
    private int m_AffixValueB;
    private int m_AffixValueC;
    /// <summary>
    /// Five slots, like the standard values from column 9; the rare acuity list has four and the
    /// jump model three.
    /// </summary>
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
    /// This int property hides object.GetType, so on an AffixModel reference GetType names the
    /// column; reaching the runtime type needs a cast to object first.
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
        // Five slots: "10,20,30" gives [10, 20, 30, 0, 0].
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
        int.TryParse(ds[15], out m_GetType);
        int.TryParse(ds[16], out m_AffixCondition);
        // Only the description gets the line-break replacement; the equipSkills string from column
        // 42 is stored raw.
        m_AffixDes = ds[17];
        m_AffixDes = m_AffixDes.Replace("\\n","\n");
        int.TryParse(ds[18], out m_ConditionValue);
        int.TryParse(ds[19], out m_ConditionDes);
        int.TryParse(ds[20], out m_AffixId);
        int.TryParse(ds[21], out m_JumpType);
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

        // Columns 25 on, read under the names callers use.
        this._gemHole = ToInts(ds[25]);
        int.TryParse(ds[26], out this._final_async);
        int.TryParse(ds[27], out this._defaultRefine);
        int.TryParse(ds[28], out this._strengthen_att_type);
        int.TryParse(ds[29], out this._strengthen_att);
        int.TryParse(ds[30], out this._final_att_type);
        int.TryParse(ds[31], out this._final_att);
        int.TryParse(ds[32], out this._protrude_att_type);
        int.TryParse(ds[33], out this._protrude_att);
        int.TryParse(ds[34], out this._special_type1);
        int.TryParse(ds[35], out this._special_att1);
        int.TryParse(ds[36], out this._special_type2);
        int.TryParse(ds[37], out this._special_att2);
        int.TryParse(ds[38], out this._fix1Att);
        int.TryParse(ds[39], out this._fix2Att);
        int.TryParse(ds[40], out this._m_AffixDisName);
        int.TryParse(ds[41], out this._m_AffixDisNameAdd);
        // Kept as the raw cell text, with no line-break replacement.
        this._equipSkills = ds[42];
        int.TryParse(ds[43], out this._skillLevel);
        int.TryParse(ds[44], out this._advance);
        // The ToInts results replace the empty arrays these fields start with.
        this._num = ToInts(ds[45]);
        this._decimals = ToInts(ds[46]);

        // Columns 47 on, read under the names callers use.
        int.TryParse(ds[47], out this._star);
        int.TryParse(ds[48], out this._maxLevel);
        this._gemActiveArray = ToInts(ds[49]);
    }

    // Columns and values under the names callers use.
    private int[] _gemHole = new int[0];
    /// <summary>
    /// gemHole, m_GemHolesColor, _gemslot1 and gemHoles return the same array instance, so a change
    /// made through one shows through all of them.
    /// </summary>
    public int[] gemHole { get { return this._gemHole; } }
    public int[] m_GemHolesColor { get { return this._gemHole; } }
    public int[] _gemslot1 { get { return this._gemHole; } }
    private int _final_async;
    /// <summary>
    /// quality and _mGrowingFactor are further names for this column 26 value.
    /// </summary>
    public int final_async { get { return this._final_async; } }
    public int _mGrowingFactor { get { return this._final_async; } }
    public int quality { get { return this._final_async; } }
    /// <summary>
    /// _mStrengthID is column 27 under a second name.
    /// </summary>
    private int _defaultRefine;
    public int defaultRefine { get { return this._defaultRefine; } }
    public int _mStrengthID { get { return this._defaultRefine; } }
    /// <summary>
    /// _mAttType and _mBaseValue repeat columns 28 and 29; _mBaseAttType and _mBaseAttValue below
    /// repeat columns 30 and 31.
    /// </summary>
    private int _strengthen_att_type;
    public int strengthen_att_type { get { return this._strengthen_att_type; } }
    public int _mAttType { get { return this._strengthen_att_type; } }
    private int _strengthen_att;
    public int strengthen_att { get { return this._strengthen_att; } }
    public int _mBaseValue { get { return this._strengthen_att; } }
    private int _final_att_type;
    public int final_att_type { get { return this._final_att_type; } }
    public int _mBaseAttType { get { return this._final_att_type; } }
    private int _final_att;
    public int final_att { get { return this._final_att; } }
    public int _mBaseAttValue { get { return this._final_att; } }
    private int _protrude_att_type;
    public int protrude_att_type { get { return this._protrude_att_type; } }
    private int _protrude_att;
    public int protrude_att { get { return this._protrude_att; } }
    private int _special_type1;
    public int special_type1 { get { return this._special_type1; } }
    private int _special_att1;
    public int special_att1 { get { return this._special_att1; } }
    private int _special_type2;
    public int special_type2 { get { return this._special_type2; } }
    private int _special_att2;
    public int special_att2 { get { return this._special_att2; } }
    private int _fix1Att;
    public int fix1Att { get { return this._fix1Att; } }
    /// <summary>
    /// _attralt0, m_Fix1Att, single_att and key all return column 38; the fix2Att names and key2
    /// return column 39.
    /// </summary>
    public int _attralt0 { get { return this._fix1Att; } }
    public int m_Fix1Att { get { return this._fix1Att; } }
    public int single_att { get { return this._fix1Att; } }
    private int _fix2Att;
    public int fix2Att { get { return this._fix2Att; } }
    public int _attrelt0 { get { return this._fix2Att; } }
    public int m_Fix2Att { get { return this._fix2Att; } }
    public int random1 { get { return this._fix2Att; } }
    private int _m_AffixDisName;
    public int m_AffixDisName { get { return this._m_AffixDisName; } }
    private int _m_AffixDisNameAdd;
    public int m_AffixDisNameAdd { get { return this._m_AffixDisNameAdd; } }
    // The dictionary ids of the affix's two attribute names, as the compose window shows them.
    public int mAttributeID { get { return m_AffixDisName; } }
    public int mDefineAttr { get { return m_AffixDisNameAdd; } }
    private string _equipSkills = string.Empty;
    public string equipSkills { get { return this._equipSkills; } }
    private int _skillLevel;
    public int skillLevel { get { return this._skillLevel; } }
    private int _advance;
    public int advance { get { return this._advance; } }
    private int[] _num = new int[0];
    public int[] num { get { return this._num; } }
    private int[] _decimals = new int[0];
    public int[] decimals { get { return this._decimals; } }
    /// <summary>
    /// Column 2 again: job, _mQualityMulti, limits, m_job, typeIds, Types and roleType are all the
    /// same two-slot array.
    /// </summary>
    public int[] job { get { return m_EquipList; } }
    public int[] _mQualityMulti { get { return m_EquipList; } }
    public int[] limits { get { return m_EquipList; } }

    // Columns and values under the names callers use.
    private int _star;
    /// <summary>
    /// orginStar and Star return the same column 47 value; maxLevel and EquipMaxLv both return
    /// column 48.
    /// </summary>
    public int star { get { return this._star; } }
    public int orginStar { get { return this._star; } }
    public int Star { get { return this._star; } }
    private int _maxLevel;
    public int maxLevel { get { return this._maxLevel; } }
    public int EquipMaxLv { get { return this._maxLevel; } }
    private int[] _gemActiveArray = new int[0];
    public int[] gemActiveArray { get { return this._gemActiveArray; } }
    public int[] gemHoles { get { return gemHole; } }
    public int[] m_job { get { return m_EquipList; } }
    public int[] typeIds { get { return m_EquipList; } }
    public int[] Types { get { return m_EquipList; } }
    public int[] roleType { get { return m_EquipList; } }
    /// <summary>
    /// The first equip list slot, which is 0 when the cell is empty or its first entry fails to
    /// parse.
    /// </summary>
    public int JobReq { get { return m_EquipList[0]; } }
    public int key { get { return fix1Att; } }
    public int key2 { get { return fix2Att; } }
}
}
}
