/*
 * Builds one citta's display and stat data from its CittaBase table row at the given level. The
 * constructor copies fixed fields from row id. It takes the old ability and skill arrays and the
 * quality item from row id + 1 when that row exists. It then evaluates each attribute formula with
 * the variable lv bound to the level, and rescales the result through the growth table of the hero
 * whose id is the citta id divided by 10. Some properties return those cached values, while the
 * cost properties fetch the row again through Row on each access.
 */
using System;

using ElviTix.TableUtility;
using com.garledor.thrift.s184.@struct;
using com.elvitix.mo.message;
using expression.fundation;
using expression.fundation.tools;
using Newtonsoft.Json.Linq;


/// <summary>
/// 政治心法
/// </summary>
public class CittaData
{
    /// <summary>
    /// 心经Id  1 ~ 14  第1 ~ 14位为 引导任务流程
    /// </summary>
    private int m_id;

    /// <summary>
    /// 等级
    /// </summary>
    private int m_lv;
    
    /// <summary>
    /// 品阶 0 ~ 2
    /// </summary>
    private int m_quality;

    /// <summary>
    /// The constructor never fills this; it stays 0 until QualityMax is set from outside.
    /// </summary>
    private int m_quality_max;

    /// <summary>
    /// 是否自动转职
    /// 1	        ， 0	  , 自动转职心法 
	/// 2	        ， 1	  , 自动升级心法 
	/// 3	        ， 2	  , 自动提升品阶心法
    /// </summary>
    private int m_autolv;

    /// <summary>
    /// 心经心法名称
    /// </summary>
    private string m_name;

    /// <summary>
    /// 描述
    /// </summary>
    private string m_description;

	/// <summary>
	/// 心法属性
	/// 加成属性
	/// </summary>
    public HeroAttValue[] m_hero_att;

    /// <summary>
    /// 心法AbilityIds 升1级new
    /// </summary>
    private int[] m_abilityIds;

    /// <summary>
    /// 各位置skillIds 升1级new
    /// </summary>
    private int[] m_skillids;

    /// <summary>
    /// 心法AbilityIds 升1级old
    /// </summary>
    private int[] m_abilityIds_old;

    /// <summary>
    /// 各位置skillIds 升1级old
    /// </summary>
    private int[] m_skillids_old;

    /// <summary>
    /// The icon property resolves this item id to the citta's icon.
    /// </summary>
    private int m_level_item_id;

    /// <summary>
    /// 品阶物品id
    /// </summary>
    private int m_quality_item_id;

    /// <summary>
    /// 不同英雄对应心法属性， 与herobase对象对应
    /// </summary>
    private ActorData m_heroattdic;

    /// <summary>
    /// 升级新属性
    /// </summary>
    private SkillMsg m_skillmsgNewDic;

    /// <summary>
    /// 升级原属性
    /// </summary>
    private SkillInfo m_skillinfoDic;

    private int m_skill_id;
    

    public CittaData(int id, int lv)
    {
		m_id = id;
		m_lv = lv;
		
        CittaBase temp_cb = TableManager.GetInstance().GetData<CittaBase>(m_id);
        // Without a row at id + 1, the old ability and skill arrays stay null and the quality item
        // id stays 0.
        CittaBase next_temp_cb = TableManager.GetInstance().GetData<CittaBase>(m_id+1);
        if(next_temp_cb == null)
        {
            next_temp_cb = null;
        }
        
        // temp_cb is dereferenced without a null check, so a row must exist for id.
        m_name = Strings.LookUpDictionary(temp_cb.NameId);
        m_description = temp_cb.Description;
        m_skill_id = temp_cb.SkillId;
        m_quality = temp_cb.Quality;
        m_autolv = temp_cb.AutoLv;
        m_abilityIds = temp_cb.AbilityIds;
        m_skillids = temp_cb.SkillIds;
       
        m_level_item_id = temp_cb.LevelItemId;
        if(next_temp_cb == null)
        {
            m_abilityIds_old = null;
            m_skillids_old = null;
            m_quality_item_id = 0;
        }
        else
        {
            m_abilityIds_old = next_temp_cb.AbilityIdsOld;
            m_skillids_old = next_temp_cb.SkillIdsOld;
            m_quality_item_id = next_temp_cb.QualityItemId;
        }
        
        
        //以取出的算式长度申请空间
        m_hero_att = new HeroAttValue[(temp_cb != null)?temp_cb.Attributes.Count : 0];

        // lv is declared on the shared evaluator only for this loop and removed afterwards, so the
        // formulas see this citta's level.
        Strings.Evaluator.declare("lv", m_lv, false);

        //遍历申请公式模板
        for (int i = 0; i < m_hero_att.Length; i++)
        {
            // Each attribute is built on its own: an exception is logged and the loop moves on,
            // leaving that slot null.
            try
            {
                JObject jo = temp_cb.Attributes.GetItem(i) as JObject;
                string formula = jo.Value<String>("formula");

                expression.fundation.ExpressionTree tree = Strings.Evaluator.buildExpressionTree(formula);
                float val = 0;
                if (Numberic.getFloat(tree.getValue(), out val))
                {
                    //构建首次加成属性（新手任务用）
                    m_hero_att[i] = new HeroAttValue((HeroAttType)jo.Value<int>("att"), (MyFloat)val);

                    //获取心法id对应英雄成长表id
                    int heroid = m_id / 10;
                    HeroBase herobase = TableManager.GetInstance().GetData<HeroBase>(heroid);
                    if (herobase != null)
                    {
                        //成长属性值重新计算
                        m_hero_att[i].Value = (MyFloat)ActorData.GetGrowAttributeValue(m_hero_att[i].Type, (float)m_hero_att[i].Value, herobase.GrowId);
                    }
                    else
                    {
                        LogManager.GetInstance().LogError("心法没有找到对应的英雄: " + heroid);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.ToString());
            }
        }

        Strings.Evaluator.notDeclare("lv");
    }

    // The citta's data under the names callers use.
    public int cittaId { get { return ID; } }
    /// <summary>
    /// level and Lv share m_lv. Setting either changes only the level; the attributes computed in
    /// the constructor are not recomputed.
    /// </summary>
    public int level { get { return m_lv; } set { m_lv = value; } }
    public int nLevel { get { return m_lv; } }
    public int quality { get { return Quality; } }
    public string name { get { return Name; } }
    public string strName { get { return Name; } }
    public HeroAttValue[] attributeList { get { return HeroAtt; } }

    /// <summary>
    /// This citta's table row: the costs of its next level (items, counts, coin) and of its
    /// break to the next grade, and the hero level it needs.
    /// </summary>
    public CittaBase Row { get { return TableManager.GetInstance().GetData<CittaBase>(m_id); } }
    public int[] itemIds { get { return Row.itemid; } }
    public int[] itemNum { get { return Row.itemnum; } }
    public int coin { get { return Row.coin; } }
    public int nextLevelCitta { get { return Row.exp; } }
    public int[] breakItemIds { get { return Row.book; } }
    public int[] breakItemNum { get { return Row.book_num; } }
    public int breakCoin { get { return Row.grade_coin; } }
    // The citta's icon is its level item's icon; its description key is the row's mIDDes.
    public string icon { get { ItemBase item = TableManager.GetInstance().GetData<ItemBase>(m_level_item_id); return item != null ? item.mIconName : string.Empty; } }
    public string strCittaIcon { get { return icon; } }
    public int descriptionKey { get { return Row.mIDDes; } }

    public int ID
    {
        get { return m_id; }
    }

    public int Lv
    {
        get { return m_lv; }
        set { m_lv = value; }
    }

    public int Quality
    {
        get { return m_quality; }
    }

    public int QualityMax
    {
        get { return m_quality_max; }
        // The only way m_quality_max gets a value.
        set { m_quality_max = value; }
    }

    public int Autolv
    {
        get { return m_autolv; }
    }

    public string Name
    {
        get { return m_name; }
    }

    public string Description
    {
        get { return m_description; }
    }

    public int[] AbilityIds
    {
        get { return m_abilityIds; }
        private set { m_abilityIds = value; }
    }

    public int[] Skillids
    {
        get { return m_skillids; }
        private set { m_skillids = value; }
    }

    public int[] AbilityIds_old
    {
        get { return m_abilityIds_old; }
        private set { m_abilityIds_old = value; }
    }

    public int[] Skillids_old
    {
        get { return m_skillids_old; }
        private set { m_skillids_old = value; }
    }

    public int Level_item_id
    {
        get { return m_level_item_id; }
        private set { m_level_item_id = value; }
    }

    public int Quality_item_id
    {
        get { return m_quality_item_id ; }
        private set { m_quality_item_id = value; }
    }

    public ActorData Heroattdic
    {
        get { return m_heroattdic; }
        private set { m_heroattdic = value; }
    }

    public SkillMsg SkillmsgNewDic
    {
        get { return m_skillmsgNewDic; }
        private set { m_skillmsgNewDic = value; }
    }

    public SkillInfo SkillinfoDic
    {
        get { return m_skillinfoDic; }
        private set { m_skillinfoDic = value; }
    }

    public int SkillId
    {
        get { return m_skill_id; }
        private set { m_skill_id = value; }
    }


    /// <summary>
    /// 替换说明中的占位符
    /// </summary>
    /// <returns></returns>
    public string GetDescriptionString(int a)
    {
        // Returns the dictionary text for the given key as it is. Neither this citta's fields nor
        // m_description take part.
        string temp_str = Strings.LookUpDictionary(a);
        return temp_str;
    }

    public HeroAttValue[] HeroAtt
    {
        get { return m_hero_att; }
    }
}
