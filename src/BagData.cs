/*
 * Keeps the player's bag as one lazily created instance: a dictionary from item table id to that
 * id's entries, where stackable items are split into stacks of at most ItemBase.pilenum and each
 * equipment piece is its own entry known by its oID. Item wraps one entry and reads its table rows
 * through TableManager. For equipment it also builds an EquipAttribute, whose four attribute
 * dictionaries (base, quench, orange and gem/append) are summed into a fight attribute and a
 * cached force value. Server records enter through AddItem and Update and leave through UseItem,
 * and Arrangement later merges partial stacks and drops empty ones. Each change is broadcast
 * through notify sets that callers fill and the bag iterates in place, while dataCount tracks the
 * number of entries between recounts.
 */
using ElviTix.TableUtility;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;

namespace ElviTix.Manager;

/// <summary>
/// Its constructor is private, so the bag state is reached only through Instance or its aliases.
/// The nested types are the entry model those members store and hand out.
/// </summary>
public class BagData : IData
{
    /// <summary>
    /// Value type. A copy, such as the one Item.equipAttribute returns, copies the levels but
    /// shares the same four dictionaries and the same gem array. Changes made to those through a
    /// copy therefore reach the item, while field assignments on a copy do not. A default instance
    /// has all of them null, which is the state non-equipment entries keep.
    /// </summary>
    public struct EquipAttribute
    {
        /// <summary>
        /// OID
        /// </summary>
        public string oID;

        /// <summary>
        /// 精炼级数
        /// </summary>
        public int refineLevel;

        /// <summary>
        /// 锻造级数
        /// </summary>
        public int forgeLevel;

        /// <summary>
        /// 主属性
        /// </summary>
        public Dictionary<int, EquipAttributeValue> attributeBases;

        /// <summary>
        /// 淬炼属性
        /// </summary>
        public Dictionary<int, EquipAttributeValue> attributesQuench;

        /// <summary>
        /// 橙记属性
        /// </summary>
        public Dictionary<int, EquipAttributeValue> attributesCurrency;

        /// <summary>
        /// 追加属性
        /// </summary>
        public Dictionary<int, EquipAttributeValue> attributesAppend;

        /// <summary>
        /// 角色
        /// </summary>
        public JobType equipJob;

        /// <summary>
        /// 部位
        /// </summary>
        public GameDefines.BodyType equipBodyType;

        /// <summary>
        /// 装备者 0表示没被装备
        /// </summary>
        public int actorIndex;

        public int tatal;
        public AffixModel affixModel;
        public EquipmentMix equipmentMix;

        /// <summary>
        /// 宝石镶嵌数组
        /// </summary>
        public Item[] gems;

        // The fields above under the names callers use.
        public int level { get { return refineLevel; } }
        public int lv { get { return refineLevel; } }
        public int nLevel { get { return refineLevel; } }
        public int mLevel { get { return refineLevel; } }
        public int mRequireLevel { get { return refineLevel; } }
        public int stage { get { return forgeLevel; } }
        public string equipID { get { return oID; } }
        public string __KEY { get { return oID; } }
        public string uuid { get { return oID; } }
        public string guid { get { return oID; } }
        public string mSlotID { get { return oID; } }
        public string mAutoID { get { return oID; } }
        public string m_EquipDataID { get { return oID; } }
        public string id { get { return oID; } }
        public string mMid { get { return oID; } }
        public JobType job_type { get { return equipJob; } }
        public JobType mJob { get { return equipJob; } }
        public GameDefines.BodyType equipBody { get { return equipBodyType; } }
        public GameDefines.BodyType mEquipType { get { return equipBodyType; } }
        public GameDefines.BodyType part { get { return equipBodyType; } }
        public int ownerID { get { return actorIndex; } }
        /// <summary>
        /// Unlike the neighbouring aliases, this returns the job as a number, not a position or a
        /// level.
        /// </summary>
        public int index { get { return (int)equipJob; } }
        public string mUniqueID { get { return oID; } }
        public int Level { get { return refineLevel; } }
        public GameDefines.BodyType Part { get { return equipBodyType; } }
        public GameDefines.BodyType bodyType { get { return equipBodyType; } }
        public JobType Slot { get { return equipJob; } }
        public JobType job { get { return equipJob; } }
        public AffixModel Base { get { return affixModel; } }
        /// <summary>
        /// Returns the mix quality, so it is 0 for a piece without an EquipmentMix row.
        /// </summary>
        public int initGem { get { return quality; } }
        public Dictionary<int, EquipAttributeValue> mainAttrDict { get { return attributeBases; } }
        public Dictionary<int, EquipAttributeValue> atts { get { return attributeBases; } }
        public Dictionary<int, EquipAttributeValue> mBaseAtt { get { return attributeBases; } }
        public Dictionary<int, EquipAttributeValue> attValues { get { return attributeBases; } }
        public Dictionary<int, EquipAttributeValue> att_values { get { return attributeBases; } }
        public Dictionary<int, EquipAttributeValue> attrs { get { return attributeBases; } }
        public Dictionary<int, EquipAttributeValue> mAttributes { get { return attributeBases; } }
        public Dictionary<int, EquipAttributeValue> mAttributeDic { get { return attributeBases; } }
        public Dictionary<int, EquipAttributeValue> subAtts { get { return attributeBases; } }
        public Dictionary<int, EquipAttributeValue> subAttrDict { get { return attributesQuench; } }
        public Dictionary<int, EquipAttributeValue> m_valueGroup { get { return attributesQuench; } }
        public Dictionary<int, EquipAttributeValue> mAttribute { get { return attributesQuench; } }
        public Dictionary<int, EquipAttributeValue> mOtherAtt { get { return attributesQuench; } }
        public Dictionary<int, EquipAttributeValue> randProps { get { return attributesQuench; } }
        public Dictionary<int, EquipAttributeValue> porceAttrDict { get { return attributesCurrency; } }
        public Dictionary<int, EquipAttributeValue> extraAttrDict { get { return attributesAppend; } }
        public Item[] mGems { get { return gems; } }
        public Item[] m_gemHoleAttr { get { return gems; } }
        public Item[] gemArray { get { return gems; } }
        public Item[] gemSlotList { get { return gems; } }
        public AffixModel affix_model { get { return affixModel; } }
        public AffixModel m_Affix { get { return affixModel; } }
        public AffixModel m_AffModel_head { get { return affixModel; } }
        public AffixModel Condition { get { return affixModel; } }
        public AffixModel mEnchantSorce { get { return affixModel; } }
        public AffixModel BaseData { get { return affixModel; } }
        public AffixModel prop { get { return affixModel; } }
        public EquipmentMix m_MixData { get { return equipmentMix; } }
        public EquipmentMix equipColor { get { return equipmentMix; } }
        public AffixModel mAttributeBase { get { return affixModel; } }
        // The rate the compose preview scales the target's values by: nothing scales them, 1.
        public float mRate { get { return 1f; } }
        // The weapon type is the equipment item's sub type.
        public int weaponType { get { ItemBase row = affixModel != null ? TableManager.GetInstance().GetData<ItemBase>(affixModel.DropID) : null; return row != null ? row.subType : 0; } }
        // The state after one more level, or this one when no level-up row follows.
        public EquipAttribute lvlUpData
        {
            get
            {
                // This is a struct copy, so the result shares this instance's dictionaries and
                // only refineLevel differs. The attribute values it holds are the current ones,
                // not values recomputed for the next level. Example: refineLevel 4 gives 5 when
                // EquipmentLevelUp row 5 exists, and stays 4 otherwise.
                EquipAttribute next = this;
                if (TableManager.GetInstance().GetData<EquipmentLevelUp>(refineLevel + 1) != null)
                    next.refineLevel = refineLevel + 1;
                return next;
            }
        }
        /// <summary>
        /// 附魔品质: the quality of the refined (mixed) equipment, 0 when it has none.
        /// </summary>
        public int quality { get { return equipmentMix != null ? equipmentMix.Quality : 0; } }
        public int m_EnchantQuality { get { return quality; } }
        public int Enchantquality { get { return quality; } }
        /// <summary>
        /// enchantID also returns the mix quality, not a row id.
        /// </summary>
        public int enchantID { get { return quality; } }

        /// <summary>
        /// 战斗属性
        /// </summary>
        public ActorData.FightAttribute fightAttribute
        {
            get
            {
                // Built fresh on every read from the four attribute dictionaries, which must all
                // be non-null. EquipAttr1 gives flat sums and EquipAttr2 gives the ratio-style
                // sums. Crit damage, crit rate, speed scale and heal scale start from 1.25, 0.05,
                // 1 and 1, so a piece with none of those entries gets exactly those values.
                ActorData.FightAttribute result = new ActorData.FightAttribute();
                result.critHurt = (MyFloat)(1.25f + EquipAttr2(110002));
                result.critRate = (MyFloat)(0.05f + EquipAttr2(110001));
                result.attribute05 = (MyFloat)EquipAttr2(110005);
                result.attribute06 = (MyFloat)EquipAttr2(110006);
                result.hurtBoost = (MyFloat)EquipAttr2(110007);
                result.toughness = (MyFloat)EquipAttr2(110008);
                result.parryValue = (MyFloat)EquipAttr1(110009);
                result.parryRate = (MyFloat)EquipAttr2(110010);
                result.missRate = (MyFloat)EquipAttr2(110013);
                result.quickScale = (MyFloat)(1f + EquipAttr2(110014));
                result.attribute47 = (MyFloat)EquipAttr2(110047);
                result.attribute48 = (MyFloat)EquipAttr2(110048);
                // Each end of the attack range adds the same flat bonus from a second attribute.
                // Example: min 10 and max 20 with a bonus of 5 give 15 and 25; defense below works
                // the same way.
                result.attackMin = (MyFloat)(EquipAttr1(110003) + EquipAttr1(110036));
                result.attackMax = (MyFloat)(EquipAttr1(110004) + EquipAttr1(110036));
                result.attribute15 = (MyFloat)EquipAttr1(110015);
                result.attribute16 = (MyFloat)EquipAttr1(110016);
                result.attribute17 = (MyFloat)EquipAttr1(110017);
                result.attribute18 = (MyFloat)EquipAttr1(110018);
                result.attribute19 = (MyFloat)EquipAttr1(110019);
                result.defenseMin = (MyFloat)(EquipAttr1(110011) + EquipAttr1(110037));
                result.defenseMax = (MyFloat)(EquipAttr1(110012) + EquipAttr1(110037));
                result.attribute20 = (MyFloat)EquipAttr1(110020);
                result.attribute21 = (MyFloat)EquipAttr1(110021);
                result.attribute22 = (MyFloat)EquipAttr1(110022);
                result.attribute23 = (MyFloat)EquipAttr1(110023);
                result.attribute24 = (MyFloat)EquipAttr1(110024);
                result.hp = (MyFloat)EquipAttr1(110025);
                result.attribute32 = (MyFloat)EquipAttr2(110032);
                result.healScale = (MyFloat)(1f + EquipAttr2(110026));
                result.bloodSuck = (MyFloat)EquipAttr2(110027);
                result.mpRecover = (MyFloat)EquipAttr2(110030);
                result.attribute31 = (MyFloat)EquipAttr2(110031);
                result.attribute35 = (MyFloat)EquipAttr1(110035);
                // The two extra slots are always zero here.
                result.extra1 = (MyFloat)0f;
                result.extra2 = (MyFloat)0f;
                return result;
            }
        }

        /// <summary>
        /// Flat sum over all four sources. Base, orange and quench values are added as stored. The
        /// gem/append value first goes through ActorData.GetGrowAttributeValue with the piece's job
        /// as a number. A key missing from every dictionary gives 0, and a null dictionary throws.
        /// </summary>
        private float EquipAttr1( int attr )
        {
            float result = 0;
            if (this.attributeBases.ContainsKey(attr)) {
                result += (float)this.attributeBases[attr].value;
            }
            if (this.attributesCurrency.ContainsKey(attr)) {
                result += (float)this.attributesCurrency[attr].value;
            }
            if (this.attributesQuench.ContainsKey(attr)) {
                result += (float)this.attributesQuench[attr].value;
            }
            if( this.attributesAppend.ContainsKey( attr ) ) {
                // Only the gem/append part is transformed by job growth; the quench part was
                // already transformed when PutEquipAttributeXiLian stored it.
                result += ActorData.GetGrowAttributeValue((HeroAttType)attr, (float)this.attributesAppend[attr].value, (int)this.equipJob);
            }
            return result;
        } 

        /// <summary>
        /// Reads the same four sources as EquipAttr1, but base and orange values are multiplied by
        /// GameDefines.MILLION and divided by the player's MaxLevel. The same stored value
        /// therefore yields a different result whenever MaxLevel changes. Quench values are added
        /// as stored, and gem values go through job growth.
        /// </summary>
        private float EquipAttr2( int attr )
        {
            float result = 0;
            if (this.attributeBases.ContainsKey(attr)) {
                result += (float)this.attributeBases[attr].value * GameDefines.MILLION / (int)PlayerManager.GetInstance().MaxLevel;
            }
            if (this.attributesCurrency.ContainsKey(attr)) {
                result += (float)this.attributesCurrency[attr].value * GameDefines.MILLION / (int)PlayerManager.GetInstance().MaxLevel;
            }
            if (this.attributesQuench.ContainsKey(attr)) {
                result += (float)this.attributesQuench[attr].value;
            }
            if( this.attributesAppend.ContainsKey( attr ) ) {
                result += ActorData.GetGrowAttributeValue((HeroAttType)attr, (float)this.attributesAppend[attr].value, (int)this.equipJob);
            }
            return result;
        }
        /// <summary>
        /// 设置某个宝石孔对应的宝石
        /// </summary>
        public void SetGem( int holeindex, Item item)
        {
            // holeindex must lie inside gems, which holds three holes for pieces built here. The
            // comparison is by reference: putting the same gem object back does nothing, while a
            // different object with the same id still goes through remove and add.
            Item oldGem = this.gems[holeindex];
            if (oldGem == item) {
                return;
            }
            // The old gem's value comes out before the new one goes in, so swapping gems in one
            // hole never counts both. Example: a hole holding a +5 gem on some attribute gets a +8
            // gem on the same attribute. The entry drops to 0 and is removed, then comes back as
            // 8.
            if (oldGem != null) {
                RemoveGemAtt(oldGem);
            }
            this.gems[holeindex] = item;
            if (item != null) {
                AddGemAtt(item);
            }
        }

        //宝石属性数值计算
        //HeroAttType attributeType属性类型
        public float GetGemAtt(HeroAttType attributeType)
        {
            // Returns the raw stored gem/append value, without the job growth that EquipAttr1 and
            // EquipAttr2 apply; 0 when the attribute is absent.
            float result = 0;

            int index = (int)attributeType;
            if (attributesAppend.ContainsKey(index))
            {
                result = (float)attributesAppend[index].value;
            }

            return result;
        }

        public void RemoveGemAtt(Item gem)
        {
            // A gem row holds one attribute id and one value per job, indexed by job minus one, so
            // a job value of 2 reads index 1. The gem must have a TableGem row (equipmentGem) and
            // the piece a job of at least 1, or the indexing fails.
            int attindex = (int)this.equipJob - 1;
            int index1 = gem.equipmentGem.attributeIDs[attindex];
            // Nothing happens if this gem's attribute has no entry.
            if (attributesAppend.ContainsKey(index1))
            {
                EquipAttributeValue eav = attributesAppend[index1];
                EquipAttributeValue newEav = new EquipAttributeValue(
                                                                (HeroAttType)index1,
                                                                (float)eav.value - gem.equipmentGem.attributes[attindex],
                                                                (int)eav.growAttributeLevel
                );
                // An entry brought back to exactly 0 is removed, so gem attributes with no value
                // do not stay listed. Otherwise the reduced value replaces the entry and keeps its
                // growth level.
                if (newEav.value == (MyFloat)0f)
                {
                    attributesAppend.Remove(index1);
                }
                else
                {
                    attributesAppend[index1] = newEav;
                }
            }
        }

        public void AddGemAtt(Item gem)
        {
            // Uses the same per-job indexing as RemoveGemAtt. The value is added to any existing
            // entry for that attribute, or starts a new one.
            int attindex = (int)this.equipJob - 1;
            int index1 = gem.equipmentGem.attributeIDs[attindex];
            EquipAttributeValue eav; 

            // An existing entry keeps its growth level, and a new entry gets growth level 0. The
            // final index assignment never throws on an existing key.
            if (attributesAppend.ContainsKey(index1))
            {
                eav = new EquipAttributeValue(
                                            (HeroAttType)index1,
                                            (float)attributesAppend[index1].value + gem.equipmentGem.attributes[attindex],
                                            (int)attributesAppend[index1].growAttributeLevel
                );
            }
            else
            {
                eav = new EquipAttributeValue(
                                            (HeroAttType)index1,
                                            gem.equipmentGem.attributes[attindex],
                                            0
                );
            }
            attributesAppend[index1] = eav;
        }
    }


    /// <summary>
    /// 装备属性
    /// </summary>
    public struct EquipAttributeValue
    {
        /// <summary>
        /// 属性类型
        /// </summary>
        public HeroAttType valueType;

        /// <summary>
        /// 属性数值
        /// </summary>
        public MyFloat value;

        /// <summary>
        /// 成长的当前等级
        /// </summary>
        public MyInt growAttributeLevel;

        // The fields above under the names callers use.
        public HeroAttType _attId { get { return valueType; } set { valueType = value; } }
        public HeroAttType att_type { get { return valueType; } set { valueType = value; } }
        public HeroAttType attType { get { return valueType; } set { valueType = value; } }
        public HeroAttType mAttType { get { return valueType; } set { valueType = value; } }
        public HeroAttType mAttribute { get { return valueType; } set { valueType = value; } }
        public HeroAttType m_Type { get { return valueType; } set { valueType = value; } }
        public HeroAttType type { get { return valueType; } set { valueType = value; } }
        public HeroAttType attr { get { return valueType; } set { valueType = value; } }
        public MyFloat _value { get { return this.value; } set { this.value = value; } }
        public MyFloat att_value { get { return this.value; } set { this.value = value; } }
        public MyFloat mValue { get { return this.value; } set { this.value = value; } }
        public MyFloat currentInitAttributeValue { get { return this.value; } set { this.value = value; } }
        public MyInt m_RecastTimes { get { return growAttributeLevel; } set { growAttributeLevel = value; } }
        public MyInt qualityStageModel { get { return growAttributeLevel; } set { growAttributeLevel = value; } }
        public MyFloat m_value { get { return this.value; } set { this.value = value; } }
        public MyFloat UpLvAttValue { get { return this.value; } }
        public MyFloat val { get { return this.value; } set { this.value = value; } }

        /// <summary>
        /// Parameters in order: attribute type, value and growth level. The last two are converted
        /// to MyFloat and MyInt.
        /// </summary>
        public EquipAttributeValue(HeroAttType p0, float p1, int p2)
        {
            valueType = p0;
            value = (MyFloat)p1;
            growAttributeLevel = (MyInt)p2;
        }
    }

    /// <summary>
    /// 装备战力值比较
    /// </summary>
    /// <summary>
    /// 背包分页: the bag tab an item's row (ItemBase.BagType) puts it in.
    /// </summary>
    public enum BagType
    {
        bt_none,
        bt_equip,
        bt_prop,
        bt_chip,
        bt_crystal,
    }

    /// <summary>
    /// 装备品质: qualities above et_treasure are sorted as treasures.
    /// </summary>
    public enum EquipType
    {
        et_normal = 3,
        et_treasure = 4,
    }

    public class EquipForceCompare : IComparer<Item>
    {
        /// <summary>
        /// Is +1 when sorting by rising force and -1 when sorting by falling force; the constructor
        /// sets it once.
        /// </summary>
        int compareValue;

        public EquipForceCompare(bool increase)
        {
            this.compareValue = increase ? 1 : -1;
        }

        public int Compare(Item x, Item y)
        {
            // When either side is null, only x decides: a non-null x gives compareValue, otherwise
            // the result is -compareValue. With increase true, a null x therefore sorts before y,
            // and two nulls also give -compareValue.
            if (x == null || y == null)
            {
                return x != null ? compareValue : -compareValue;
            }
            else
            {
                // Example: increase true, with x at 120 and y at 100, gives a difference of 20 and
                // returns 1, so List.Sort puts y first. Equal forces return 0. TheForce must be
                // computable for both items.
                float result = x.TheForce - y.TheForce;
                if (result < 0)
                {
                    return -compareValue;
                }
                else if (result > 0)
                {
                    return compareValue;
                }
                else
                {
                    return 0;
                }
            }
        }
    }
    
    /// <summary>
    /// One bag entry. It is either a stack of a non-equipment item with its Count, a single
    /// equipment piece with Count 1, or a Count-0 template built from a table id, as SumItems,
    /// RandomItems and m_Synthesis make. The private param field keeps the server record (ItemInfo
    /// or EquipmentInfo) the entry came from, and stays null for entries built from an id.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// 装备信息详情
        /// </summary>
        private object param;

        /// <summary>
        /// Writing count directly skips the Count setter and its change notification.
        /// </summary>
        public MyInt count;
      
        /// <summary>
        /// 物品基数据
        /// </summary>
        private ItemBase data;

        /// <summary>
        /// Set only for gem-type items, from the TableGem row with the same id; null for every
        /// other type.
        /// </summary>
        private TableGem itemGem;

        public delegate void SelfNotify();

        /// <summary>
        /// Stored by value, so the SetGem, RemoveGemAtt and PutEquipAttribute calls made here
        /// change the field itself. equipAttribute, in contrast, hands out copies.
        /// </summary>
        private BagData.EquipAttribute attribute;

        /// <summary>
        /// 战力值
        /// </summary>
        private float theForce;

        /// <summary>
        /// 持有者
        /// </summary>
        private ActorData ownHero;

        /// <summary>
        /// One callback each. The bag clears the remove callback after it throws once.
        /// </summary>
        private SelfNotify onItemChangedNotify;
        private SelfNotify onItemRemoveNotify;

        /// <summary>
        /// Template constructor. Count starts at 0, and an unknown id leaves data null, which
        /// isValid reports. Equipment takes its attributes from its AffixModel row, which must
        /// exist for that id.
        /// </summary>
        public Item(int id)
        {
            this.data = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), id) as ItemBase;
            // Set before any callback can be attached, so no change notification fires.
            this.Count = (MyInt)0;
            if (this.data == null)
            {
                return ;
            }
            if (this.data.itemType == (int)GameDefines.ItemType.equipment)
            {
                //装备
                attribute.oID = string.Empty;
                AffixModel am = TableManager.GetInstance().GetDataByKey(typeof(AffixModel), this.data.id) as AffixModel;
                attribute.affixModel = am;
                // A defaultRefine of 0 or less makes the template show the piece at the player's
                // MaxLevel.
                attribute.refineLevel = (int)(am.defaultRefine <= 0 ? PlayerManager.GetInstance().MaxLevel : (MyInt)am.defaultRefine);
                attribute.forgeLevel = 0;
                // job holds the job at index 0 and the body part at index 1.
                attribute.equipJob = (JobType)attribute.affixModel.job[0];
                attribute.equipBodyType = (GameDefines.BodyType)attribute.affixModel.job[1];
                // Three gem holes. The gem-list parsing and SetGem index into this array.
                attribute.gems = new Item[3];
                int attrID = am.strengthen_att_type;
                int maxValue = am.strengthen_att;
                int refinelv = attribute.refineLevel;
                int finalLV = am.final_async;
                int heroJob = am.job[0];
                attribute.attributeBases = new Dictionary<int, EquipAttributeValue>();
                attribute.attributesQuench = new Dictionary<int, EquipAttributeValue>();
                attribute.attributesCurrency = new Dictionary<int, EquipAttributeValue>();
                attribute.attributesAppend = new Dictionary<int, EquipAttributeValue>();
                // Each base value uses refinelv both as the refine level passed to
                // GetHeroEquipAttribute and as the growth level. If final_att_type equals
                // strengthen_att_type, the second index assignment replaces the first. No forge
                // scaling or orange attributes are applied, and the quench, orange and gem
                // dictionaries stay empty. The oID stays empty, so isHasQuench is false for
                // templates.
                attribute.attributeBases[attrID] = new EquipAttributeValue((HeroAttType)attrID, HeroToolkit.GetHeroEquipAttribute((HeroAttType)attrID, maxValue, refinelv, finalLV, heroJob, false), refinelv);
                attrID = am.final_att_type;
                maxValue = am.final_att;
                attribute.attributeBases[attrID] = new EquipAttributeValue((HeroAttType)attrID, HeroToolkit.GetHeroEquipAttribute((HeroAttType)attrID, maxValue, refinelv, finalLV, heroJob, false), refinelv);
                // The mix row is looked up by the same table id. When none exists, quality reads 0
                // and isRefineEquipment is false.
                EquipmentMix em = TableManager.GetInstance().GetData<EquipmentMix>(id);
                attribute.equipmentMix = em;
            }
            else if (this.data.itemType == (int)GameDefines.ItemType.gem)
            {
                //宝石
                itemGem = TableManager.GetInstance().GetData<TableGem>(id);
            }
        }

        /// <summary>
        /// Private; NewObject wraps it and rejects unknown ids and equipment. attribute stays
        /// default, so members that read its dictionaries (fightAttribute, TheForce) cannot be used
        /// on these entries.
        /// </summary>
        private Item(ItemInfo p0)
        {
            // Keeps the server record for equipInfoData; EquipInfo returns null for it because it
            // is not an EquipmentInfo.
            this.param = p0;
            this.data = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), p0.itemID) as ItemBase;
            this.Count = (MyInt)p0.itemCount;
            if (this.data != null && this.data.itemType == (int)GameDefines.ItemType.gem)
            {
                //宝石
                itemGem = TableManager.GetInstance().GetData<TableGem>(p0.itemID);
            }
        }

        /// <summary>
        /// Builds an entry from server equipment. Levels, wearer index and attribute text come from
        /// the record, while job and body part come from the AffixModel row keyed by the item id,
        /// which must exist. An unknown templateID returns early with data null, and NewObject then
        /// discards the entry.
        /// </summary>
        private Item(EquipmentInfo p0)
        {
            this.param = p0;
            this.data = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), p0.templateID) as ItemBase;
            if (this.data == null)
            {
                return;
            }
            this.Count = (MyInt)1;
            attribute.oID = p0.oID;
            attribute.refineLevel = p0.refineLevel;
            attribute.forgeLevel = p0.forgelv;
            attribute.affixModel = TableManager.GetInstance().GetDataByKey(typeof(AffixModel), this.data.id) as AffixModel;
            attribute.equipJob = (JobType)attribute.affixModel.job[0];
            attribute.equipBodyType = (GameDefines.BodyType)attribute.affixModel.job[1];
            attribute.gems = new Item[3];
            // Must run before the gem loop. It replaces all four dictionaries with new ones, which
            // would discard any gem values added earlier.
            PutEquipAttribute(p0.itemJsonStr);
            attribute.actorIndex = p0.actorIndex;
            attribute.tatal = 0;

            EquipmentMix item = TableManager.GetInstance().GetData<EquipmentMix>(p0.templateID);
            attribute.equipmentMix = item;

            int[] gemList;
            // p0.gems lists one gem table id per hole. A positive id puts a new template gem in
            // that hole and adds its value, and any other value empties the hole and takes out the
            // value of whatever gem was there. A list longer than the three holes would run past
            // the gems array.
            if (Strings.ParseArray(p0.gems, out gemList))
            {
                for (int j = 0; j < gemList.Length; j++)
                {
                    if (gemList[j] > 0)
                    {
                        attribute.SetGem(j, new Item(gemList[j]));
                    }
                    else
                    {
                        Item gem = attribute.gems[j];
                        if (gem != null)
                        {
                            attribute.RemoveGemAtt(gem);
                        }
                        attribute.gems[j] = null;
                    }
                }
            }
        }

        /// <summary>
        /// An id is legal when its ItemBase row exists and, if any types are given, its itemType is
        /// one of them. With no types, as AddItem calls it, only the row is checked.
        /// </summary>
        public static bool IsItemLegal(int p0, params int[] p1)
        {
            ItemBase itemdata = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), p0) as ItemBase;
            if (itemdata == null)
            {
                return false;
            }
            // The Length test makes an empty type list accept every type.
            if (!MainToolkit.IsValueInCollection<int>( itemdata.itemType, p1) && p1.Length != 0)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 装备数据修改通知
        /// </summary>
        public SelfNotify NotifyChanged
        {
            get
            {
                return this.onItemChangedNotify;
            }

            set
            {
                // Replaces any previous callback, since an item holds only one.
                this.onItemChangedNotify = value;
            }
        }

        /// <summary>
        /// 装备删除通知
        /// </summary>
        public SelfNotify NotifyRemoved
        {
            get
            {
                return this.onItemRemoveNotify;
            }

            set
            {
                this.onItemRemoveNotify = value;
            }
        }

        /// <summary>
        /// 装备对象
        /// </summary>
        public EquipmentInfo EquipInfo
        {
            get
            {
                // Is null for entries made from an ItemInfo or from a table id.
                return this.param as EquipmentInfo;
            }
        }

        public object equipInfoData
        {
            get
            {
                return this.param;
            }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public MyInt Count
        {
            get
            {
                return this.count;
            }
            set
            {
                // Compares the old and new values, so writing the same number does nothing and
                // only a real change calls NotifyChanged. Example: 3 to 3 is silent, 3 to 2
                // notifies.
                int old = (int)this.count;
                this.count = value;
                if ((MyInt)old != this.count && this.NotifyChanged != null)
                {
                    this.NotifyChanged();
                }
            }
        }

        /// <summary>
        /// 物品ID
        /// </summary>
        public int itemID
        {
            get
            {
                // Is 0 when the table row was not found; the many id aliases below all read this.
                return this.data != null ? this.data.id : 0;
            }
        }

        /// <summary>
        /// 宝石数据对象
        /// </summary>
        public TableGem equipmentGem
        {
            get
            {
                return this.itemGem;
            }
        }

        /// <summary>
        /// 装备数据
        /// </summary>
        // The item's data under the names its callers use.
        public ItemBase m_Attribute { get { return dataBase; } }
        public ItemBase mItemBase { get { return dataBase; } }
        public ItemBase mItemData { get { return dataBase; } }
        public ItemBase config { get { return dataBase; } }
        public ItemBase itemdata { get { return dataBase; } }
        public ItemBase itemBase { get { return dataBase; } }
        public ItemBase Config { get { return dataBase; } }
        public ItemBase mItemRow { get { return dataBase; } }
        public ItemBase iteminfo { get { return dataBase; } }
        public ItemBase mItem { get { return dataBase; } }
        public ItemBase BaseData { get { return dataBase; } }
        public ItemBase confData { get { return dataBase; } }
        public ItemBase m_ItemData { get { return dataBase; } }
        public ItemBase template { get { return dataBase; } }
        public ItemBase item_base { get { return dataBase; } }
        public ItemBase TheBase { get { return dataBase; } }
        public ItemBase baseInfo { get { return dataBase; } }
        public ItemBase mTableData { get { return dataBase; } }
        public ItemBase mConfig { get { return dataBase; } }
        public ItemBase m_Define { get { return dataBase; } }
        public BagData.EquipAttribute m_EquipData { get { return equipAttribute; } }
        public BagData.EquipAttribute mEquipData { get { return equipAttribute; } }
        public BagData.EquipAttribute equipAttr { get { return equipAttribute; } }
        public BagData.EquipAttribute lvUpAttr { get { return equipAttribute; } }
        public BagData.EquipAttribute mEquipAtt { get { return equipAttribute; } }
        public BagData.EquipAttribute bagEquipAttribute { get { return equipAttribute; } }
        public BagData.EquipAttribute m_attribute { get { return equipAttribute; } }
        public BagData.EquipAttribute mAttribute { get { return equipAttribute; } }
        public BagData.EquipAttribute equip_attribute { get { return equipAttribute; } }
        public BagData.EquipAttribute m_EquipAttri { get { return equipAttribute; } }
        public BagData.EquipAttribute mEquipAttribute { get { return equipAttribute; } }
        public BagData.EquipAttribute equiptData { get { return equipAttribute; } }
        public MyInt number { get { return Count; } set { Count = value; } }
        public MyInt Number { get { return Count; } set { Count = value; } }
        public MyInt StackVal { get { return Count; } set { Count = value; } }
        public MyInt m_Count { get { return Count; } set { Count = value; } }
        public MyInt amount { get { return Count; } set { Count = value; } }
        public MyInt statck { get { return Count; } set { Count = value; } }
        public MyInt mCount { get { return Count; } set { Count = value; } }
        public MyInt _itemCnt { get { return Count; } set { Count = value; } }
        public MyInt m_BagCountUnit { get { return Count; } set { Count = value; } }
        public int id { get { return itemID; } }
        public int ID { get { return itemID; } }
        public ItemBase bid { get { return data; } }
        public int _ItemID { get { return itemID; } }
        public int itemId { get { return itemID; } }
        public int idNumb { get { return itemID; } }
        public int m_TableID { get { return itemID; } }
        public int m_DefineId { get { return itemID; } }
        public int m_BagItemID { get { return itemID; } }
        public EquipmentInfo m_EquipInfo { get { return EquipInfo; } }
        public EquipmentInfo mServerData { get { return EquipInfo; } }
        public EquipmentInfo equipInfo { get { return EquipInfo; } }
        public ActorData mHero { get { return EquipOwner; } }
        public ActorData mCarrier { get { return EquipOwner; } }
        public ActorData owner { get { return EquipOwner; } }
        public ActorData curActor { get { return EquipOwner; } }
        public ActorData m_BelongedHero { get { return EquipOwner; } }
        public string Name { get { return itemName; } }
        public string name { get { return itemName; } }
        public string m_ItemName { get { return itemName; } }
        public string mItemName { get { return itemName; } }
        public string m_Name { get { return itemName; } }
        public string item_name { get { return itemName; } }
        public bool m_IsEquip { get { return isEquip; } }
        public bool IsEquipment { get { return isEquip; } }
        public bool mIsEquip { get { return isEquip; } }
        public bool m_IsGem { get { return isGemStone; } }
        public bool isGem { get { return isGemStone; } }
        public float m_FightPower { get { return TheForce; } }
        public string m_description { get { return description; } }
        public string item_description { get { return description; } }
        public BagData.EquipAttribute ItemAttribute { get { return equipAttribute; } }
        public BagData.EquipAttribute mEquip { get { return equipAttribute; } }
        public BagData.EquipAttribute equipConfig { get { return equipAttribute; } }
        public BagData.EquipAttribute equipment { get { return equipAttribute; } }
        public BagData.EquipAttribute m_Data { get { return equipAttribute; } }
        public ItemBase mValue { get { return dataBase; } }
        public ItemBase itemInfo { get { return dataBase; } }
        public ItemBase now { get { return dataBase; } }
        public ItemBase GoodsInfo { get { return dataBase; } }
        public ItemBase bagEquipTemplate { get { return dataBase; } }
        public ItemBase defData { get { return dataBase; } }
        public ItemBase tableItem { get { return dataBase; } }
        public ItemBase itemsettings { get { return dataBase; } }
        public ItemBase m_Info { get { return dataBase; } }
        public ItemBase ItemInfo { get { return dataBase; } }
        /// <summary>
        /// Reads through dataBase directly, so it throws when the entry has no table row.
        /// </summary>
        public int[] ItemTable { get { return dataBase.ItemTable; } }
        public ItemBase MainPropInfo { get { return dataBase; } }
        // The hero wearing the item, whose force is recomputed when the item changes.
        public ActorData cachedItem { get { return EquipOwner; } }
        public bool CanCraft { get { return isComposeItem; } }
        public bool m_upgradeEnabled { get { return isEquip; } }
        // View links a window sets while the item is shown in a cell and drops when the cell is released.
        public GameObject gameObject;
        /// <summary>
        /// Like gameObject, set by a view and not used by the bag itself.
        /// </summary>
        public BagSlotItem m_SlotRef;
        public object item { get { return equipInfoData; } }
        public MyInt gain { get { return Count; } set { Count = value; } }
        public MyInt nNum { get { return Count; } set { Count = value; } }
        public ActorData mEquiperName { get { return EquipOwner; } }
        public bool m_EquipmentHeroExist { get { return EquipOwner != null; } }
        public bool bEquiped { get { return EquipOwner != null; } }
        public bool m_IsReal { get { return isHasQuench; } }
        public string metaName { get { return itemName; } }
        public string equipStringInfo { get { return readDetails; } }
        public int index { get { return itemID; } }

        /// <summary>
        /// 宝石可升级: a gem whose row names a next gem.
        /// </summary>
        public bool canGemLvUp { get { return itemGem != null && itemGem.gemNextID > 0; } }

        /// <summary>
        /// 宝石可镶嵌: a gem whose required level the player has reached.
        /// </summary>
        public bool equipable { get { return itemGem != null && itemGem.needLevel <= (int)PlayerManager.GetInstance().Level; } }
        public SelfNotify m_Notify { get { return NotifyChanged; } set { NotifyChanged = value; } }
        public GameDefines.ItemType Type { get { return type; } }
        public bool isValid { get { return data != null; } }
        public bool m_Exist { get { return data != null; } }
        /// <summary>
        /// Is 0 for non-gems, because itemGem is only set for gem-type items.
        /// </summary>
        public int gemLevel { get { return itemGem != null ? itemGem.gemLevel : 0; } }
        public int m_GemLevel { get { return gemLevel; } }
        public int m_CurrHoleLvIndex { get { return gemLevel; } }
        public int level { get { return gemLevel; } }
        public int mLevel { get { return gemLevel; } }
        public int mType { get { return gemAttType; } }
        public int gemHoleColor { get { return gemAttType; } }
        public int m_EquipHoleColor { get { return gemAttType; } }
        /// <summary>
        /// quality and the row icon read data directly and need a table row.
        /// </summary>
        public int quality { get { return data.quality; } }
        // Set by a view that drops the icon it showed; null gives the row's icon again.
        string iconOverride;
        public string icon { get { return iconOverride ?? data.icon; } set { iconOverride = value; } }
        // Set when the item joins the bag (NotifyAddItem).
        public bool isNew;
        // The bag holds this very entry (not a count-0 template).
        public bool isOld { get { List<Item> held = BagData.instance.GetItems(itemID); return held != null && held.Contains(this); } }
        // No hero wears it: the one-key break-up takes such pieces and the heroes' equip tips check them.
        public bool locked { get { return EquipOwner == null; } }
        /// <summary>
        /// Returns the forge level, which the Item(int) constructor leaves at 0.
        /// </summary>
        public int evolveLv { get { return equipAttribute.forgeLevel; } }
        // The main bag's own items, equipment and props (not chips or crystals): the equipment tab lists them.
        public bool IsMainProp { get { return data != null && (data.BagType == (int)BagType.bt_equip || data.BagType == (int)BagType.bt_prop); } }
        /// <summary>
        /// The chip tab's entries; IsMainProp covers the equipment and prop tabs.
        /// </summary>
        public bool IsBuilding { get { return data != null && data.BagType == (int)BagType.bt_chip; } }
        // An item with a sell price can be sold.
        public bool CanDelete { get { return data != null && data.SHOP_USE[1] > 0; } }
        /// <summary>
        /// Ordering follows the table id.
        /// </summary>
        public int Order { get { return itemID; } }
        public int m_No { get { return gemLevel; } }
        public bool IsEquipped { get { return EquipOwner != null; } }
        /// <summary>
        /// Suit key is the mix row's set_id as text. It is null without a mix row or with set_id 0,
        /// so two equal non-null keys mark pieces of the same set.
        /// </summary>
        public string mSuit_Key { get { EquipmentMix mix = equipAttribute.equipmentMix; return (mix != null && mix.set_id != 0) ? mix.set_id.ToString() : null; } }
        // The gem attribute is unlocked when every gem hole of the equipment holds a gem.
        public bool mIsGemAttributeUnlock
        {
            get
            {
                // Works on a copy, which shares the gems array with the item.
                EquipAttribute a = equipAttribute;
                if (a.affixModel == null || a.gems == null)
                    return false;
                // Only holes whose gemHole entry is nonzero must be filled, and the loop stops at
                // the shorter of gemHole and gems. Example: gemHole {1, 1, 0} with gems {A, B,
                // null} gives true, and with gems {A, null, null} gives false. A model with no
                // nonzero holes gives true.
                int[] holes = a.affixModel.gemHole;
                for (int i = 0; i < holes.Length && i < a.gems.Length; i++)
                {
                    if (holes[i] != 0 && a.gems[i] == null)
                        return false;
                }
                return true;
            }
        }
        public int mEquipTypeId { get { return (int)equipAttribute.equipBodyType; } }
        public string mDesName { get { return description; } }
        public string exp_des { get { return description; } }
        // BagTips' compose check: the compose items, and the hero stones (ItemType hero_fragment, whose
        // para[0] is their hero's Compose row, as the bag's fragment panel reads them).
        public bool IsComposable { get { return isComposeItem || data.itemType == (int)GameDefines.ItemType.hero_fragment; } }
        /// <summary>
        /// A pile size above 1 means entries of this id can hold more than one unit.
        /// </summary>
        public bool IsStackable { get { return data.pilenum > 1; } }

        /// <summary>
        /// 装备视图: the item itself when it is equipment, else null.
        /// </summary>
        public Item equip { get { return isEquip ? this : null; } }
        public GameDefines.BodyType eEquipPart { get { return equipAttribute.equipBodyType; } }

        /// <summary>
        /// 碎片: an equipment, hero or citta fragment.
        /// </summary>
        public bool m_IsFragment
        {
            get
            {
                // Needs a table row; all three fragment types count.
                return data.itemType == (int)GameDefines.ItemType.equip_fragment || data.itemType == (int)GameDefines.ItemType.hero_fragment
                    || data.itemType == (int)GameDefines.ItemType.citta_fragment;
            }
        }
        public bool isFragment { get { return m_IsFragment; } }
        public bool mIsFrag { get { return m_IsFragment; } }
        public bool isPartIcon { get { return m_IsFragment; } }

        /// <summary>
        /// 专属技能: equipment whose row names a skill trigger; its name and its description.
        /// </summary>
        public bool m_ExclusiveSkill { get { return isEquip && data._mSkillTriggerID[0] > 0; } }
        /// <summary>
        /// Dictionary text for the first skill trigger id; null when the piece has none.
        /// </summary>
        public string m_ExclusiveSkillName { get { return m_ExclusiveSkill ? MainToolkit.LookUpDictionary(data._mSkillTriggerID[0]) : null; } }
        public string m_ExclusiveSkillDetail { get { return description2; } }
        public string mEquipActiveSkillName { get { return m_ExclusiveSkillName; } }
        public string mEquipActiveSkillDesc { get { return m_ExclusiveSkillDetail; } }
        public string mSkillName { get { return m_ExclusiveSkillName; } }
        public string mDetailDes { get { return m_ExclusiveSkillDetail; } }

        /// <summary>
        /// 套装: equipment whose row names suit types; the suit descriptions, one a suit type.
        /// </summary>
        public bool m_ChildSuit { get { return isEquip && data._mSuitType[0] > 0; } }
        public string[] m_ChildSuitDesc
        {
            get
            {
                // Non-suit items, and any non-equipment, get an empty array rather than null.
                if (!m_ChildSuit)
                {
                    return new string[0];
                }
                // One looked-up text for each _mSuitType entry, including any later entries that
                // are zero.
                string[] descs = new string[data._mSuitType.Length];
                for (int i = 0; i < descs.Length; i++)
                {
                    descs[i] = MainToolkit.LookUpDictionary(data._mSuitType[i]);
                }
                return descs;
            }
        }
        public string[] mEquipSuits { get { return m_ChildSuitDesc; } }

        /// <summary>
        /// 合成目标: a template of the item that the Compose row in para[0] makes, or null.
        /// </summary>
        public Item m_Synthesis
        {
            get
            {
                // para[0] is read as a Compose id. Each read builds a new Count-0 template of
                // getItem, so two reads never return the same object.
                Compose tableData = TableManager.GetInstance().GetData<Compose>(data.para[0]);
                return tableData != null ? new Item(tableData.getItem) : null;
            }
        }

        public BagData.EquipAttribute equipAttribute
        {
            get
            {
                // Returns a copy of the struct; see EquipAttribute for what a copy shares.
                return attribute;
            }
        }

        /// <summary>
        /// 装备战力值
        /// </summary>
        public float TheForce
        {
            get
            {
                // Computed on first read and cached; a force of exactly 0 is recomputed on every
                // read. PutEquipAttribute resets the cache, so the next read after an Update
                // recomputes. Needs the equipment dictionaries, which entries from ItemInfo lack.
                if (theForce == 0)
                {
                    theForce = HeroToolkit.TheForceV2(this.equipAttribute.fightAttribute);
                }
                return theForce;
            }
        }

        /// <summary>
        /// 修改装备的所属英雄
        /// </summary>
        public void ModifyEquipHero(ActorData data)
        {
            // Only equipment takes an owner, and other types ignore the call. It needs a table row
            // because it reads dataBase.itemType.
            if (this.dataBase.itemType == (int)GameDefines.ItemType.equipment)
            {
                ownHero = data;
                // actorIndex follows the owner: 0 when none, else the hero's eyeType. ownerID and
                // readDetails report it.
                if (data == null)
                {
                    attribute.actorIndex = 0;
                }
                else
                {
                    attribute.actorIndex = data.eyeType;
                }
            }
        }

        /// <summary>
        /// 从所属英雄身上卸下该装备
        /// </summary>
        public void RemoveThisEquipFromHero()
        {
            // Non-equipment is ignored.
            if (!isEquip)
            {
                return;
            }
            ActorData owner = EquipOwner;
            if (owner != null)
            {
                // Takes the piece off the hero through HeroToolkit.ChangeEquipment with a null
                // piece for its body part, then clears the owner. A piece no one wears only has
                // its owner cleared again.
                HeroToolkit.ChangeEquipment(owner, null, equipAttribute.equipBodyType);
            }
            ModifyEquipHero(null);
        }

        /// <summary>
        /// 物品描述
        /// </summary>
        public String description
        {
            get
            {
                // Text from the dictionary by the row's descID; needs a table row.
                int desc = this.dataBase.descID;
                return MainToolkit.LookUpDictionary(desc);
            }
        }

        /// <summary>
        /// 基数据
        /// </summary>
        public ItemBase dataBase
        {
            get
            {
                return data;
            }
        }
  
        /// <summary>
        /// 类型
        /// </summary>
        public GameDefines.ItemType type
        {
            get
            {
                // Needs a table row; Type and the type checks below rely on it.
                return (GameDefines.ItemType)this.data.itemType;
            }
        }

        /// <summary>
        /// The only way to build an entry from an ItemInfo. It returns null for an unknown id, and
        /// equipment sent as an ItemInfo is logged and refused, because equipment must come with
        /// its EquipmentInfo.
        /// </summary>
        public static Item NewObject(ItemInfo p0)
        {
            Item item = new Item(p0);
            if (item.dataBase == null)
            {
                return null;
            }
            if (item.dataBase.itemType == (int)GameDefines.ItemType.equipment)
            {
                LogManager.GetInstance().LogError(string.Format("{0}({1}) 是装备却被作为其他物品存储.", item.itemName, p0.itemID), LogManager.ModuleFilter.Default);
                return null;
            }
            return item;
        }

        /// <summary>
        /// The reverse guard: a record whose row is not equipment is logged and refused, and an
        /// unknown template id gives null.
        /// </summary>
        public static Item NewObject(EquipmentInfo p0)
        {
            Item item = new Item(p0);
            if (item.dataBase == null)
            {
                return null;
            }
            if (item.dataBase.itemType != (int)GameDefines.ItemType.equipment)
            {
                LogManager.GetInstance().LogError(string.Format("{0}({1}) 不是装备却被作为装备存储.", item.itemName, p0.templateID), LogManager.ModuleFilter.Default);
                return null;
            }
            return item;
        }

        /// <summary>
        /// Refreshes this entry in place from a new server record. The object, its Count, its owner
        /// and its callbacks are kept. The template id may differ from before, but its ItemBase and
        /// AffixModel rows must exist.
        /// </summary>
        public void Update(EquipmentInfo p0)
        {
            this.param = p0;
            this.data = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), p0.templateID) as ItemBase;
            attribute.oID = p0.oID;
            attribute.refineLevel = p0.refineLevel;
            attribute.forgeLevel = p0.forgelv;
            attribute.affixModel = TableManager.GetInstance().GetDataByKey(typeof(AffixModel), data.id) as AffixModel;
            attribute.equipJob = (JobType)attribute.affixModel.job[0];
            attribute.equipBodyType = (GameDefines.BodyType)attribute.affixModel.job[1];
            // Rebuilds all attribute dictionaries, so the gem values must be added again below.
            // The gems array is kept, so each hole is compared against the gem it held before.
            PutEquipAttribute(p0.itemJsonStr);

            int[] gemList;
            // Uses the same hole rules as the EquipmentInfo constructor. An unparsable list leaves
            // the old gems in place, while the rebuilt gem/append dictionary holds none of their
            // values.
            if (Strings.ParseArray(p0.gems, out gemList))
            {
                for (int j = 0; j < gemList.Length; j++)
                {
                    if (gemList[j] > 0)
                    {
                        attribute.SetGem(j, new Item(gemList[j]));
                    }
                    else
                    {
                        Item gem = attribute.gems[j];
                        if (gem != null)
                        {
                            attribute.RemoveGemAtt(gem);
                        }
                        attribute.gems[j] = null;
                    }
                }
            }
            attribute.actorIndex = p0.actorIndex;
            attribute.tatal = 0;
        }

        /// <summary>
        /// 物品名称
        /// </summary>
        public string itemName
        {
            get
            {
                // Uses Strings.LookUpDictionary, while the descriptions use
                // MainToolkit.LookUpDictionary.
                return Strings.LookUpDictionary(data.name);
            }
        }
       
        /// <summary>
        /// 获取装备所属英雄
        /// </summary>
        public ActorData EquipOwner
        {
            get
            {
                return ownHero;
            }
        }

        /// <summary>
        /// 是否装备
        /// </summary>
        public bool isEquip
        {
            get
            {
                // Needs a table row. Most equipment-only members below test this first.
                return data.itemType == (int)GameDefines.ItemType.equipment;
            }
        }

        /// <summary>
        /// 是否是宝石
        /// </summary>
        public bool isGemStone
        {
            get
            {
                return data.itemType == (int)GameDefines.ItemType.gem;
            }
        }

        public bool isCanColorfull
        {
            get
            {
                // Only server equipment (isHasQuench) can qualify.
                if (!isHasQuench)
                {
                    return false;
                }
                BagData.EquipAttribute e = attribute;
                // It also requires refineLevel to equal the AffixModel's advance and to stay below
                // the constant read by ConstInteger(3).
                return e.affixModel.advance == attribute.refineLevel
                        && attribute.refineLevel < MainToolkit.ConstInteger( 3 )
                        ;
            }
        }

        //宝石属性
        public int gemAttType
        {
            get
            {
                if (!isGemStone)
                {
                    return 0;
                }
                return itemGem != null ? itemGem.gemType : 0;//宝石属性
            }
        }

        /// <summary>
        /// 宝石属性增加百分比
        /// </summary>
        public int gemAttPercent
        {
            get
            {
                // Equipment adds up the percent of the gem in each hole, each gem answering from
                // its own TableGem row, and empty holes add nothing. Example: gems of 10 and 15
                // with one hole empty give 25. A gem gives its own row value, and any other item
                // gives 0.
                if (this.isEquip)
                {
                    Item[] eas = equipAttribute.gems;
                    int result = 0;
                    if (eas != null)
                    {
                        for (int i = 0; i < eas.Length; i++)
                        {
                            if (eas[i] != null)
                            {
                                result += eas[i].gemAttPercent;
                            }
                        }
                    }
                    return result;
                }
                else if (isGemStone)
                {
                    return itemGem != null ? itemGem.gemAttPercent : 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// 是否合成道具
        /// </summary>
        public bool isComposeItem
        {
            get
            {
                // Needs a table row; these three types count as compose items.
                return data.itemType == (int)GameDefines.ItemType.itembasic || data.itemType == (int)GameDefines.ItemType.gift || data.itemType == (int)GameDefines.ItemType.essence;
            }
        }

        /// <summary>
        /// 是否是 带真身的 HeroStuff.
        /// </summary>
        public bool isHeroStuff
        {
            get
            {
                // True for a gift whose Compose row (id in para[0]) has iconType 1 and whose
                // getItem names an actor that HeroManager has unlocked.
                if (data.itemType != (int)GameDefines.ItemType.gift) return false;
                Compose tableData = TableManager.GetInstance().GetData<Compose>(data.para[0]);
                if (tableData == null) return false;
                return (tableData.iconType == 1 && HeroManager.GetInstance().GetUnlockedActor(tableData.getItem) != null);
            }
        }

        public int getHeroID
        {
            get
            {
                // Any compose item's Compose getItem, or 0 without a row. Unlike the two members
                // around it, this does not check iconType.
                if (!isComposeItem) return 0;
                Compose tableData = TableManager.GetInstance().GetData<Compose>(data.para[0]);
                return (tableData != null) ? tableData.getItem : 0;
            }
        }

        /// <summary>
        /// 获取真身id
        /// </summary>
        public Item GetHeroIDItem
        {
            get
            {
                // Only itembasic items whose Compose row has iconType 2 give a result, which is a
                // new Count-0 template of getItem.
                if (data.itemType != (int)GameDefines.ItemType.itembasic) return null;
                Compose tableData = TableManager.GetInstance().GetData<Compose>(data.para[0]);
                if (tableData == null || tableData.iconType != 2) return null;
                return new Item(tableData.getItem);
            }
        }

        /// <summary>
        /// 是否精炼后的装备
        /// </summary>
        public bool isRefineEquipment
        {
            get
            {
                // Set when an EquipmentMix row exists for the piece's id.
                return attribute.equipmentMix != null;
            }
        }

        /// <summary>
        /// 是否可以品阶的装备
        /// </summary>
        public bool isColorfulEquip
        {
            get
            {
                // A positive first specialAffix entry marks the piece.
                return isEquip && data.specialAffix[0] > 0;
            }
        }

        /// <summary>
        /// 是否洗练过的装备
        /// </summary>
        public bool isHasQuench
        {
            get
            {
                // Server equipment carries an oID while templates from Item(int) get an empty one,
                // so this separates real pieces from templates.
                return isEquip && !string.IsNullOrEmpty(attribute.oID);
            }
        }

        /// <summary>
        /// 是否洗练过的装备
        /// </summary>
        public bool isGemHasQuench
        {
            get
            {
                return isGemStone && !string.IsNullOrEmpty(attribute.oID);
            }
        }

        /// <summary>
        /// 装备未洗练婚过
        /// </summary>
        public bool isNonequip
        {
            get
            {
                // The complement among equipment: a template or a piece without an oID.
                return isEquip && string.IsNullOrEmpty(attribute.oID);
            }
        }


        /// <summary>
        /// 是否可以淬炼的装备
        /// </summary>
        public bool isQuenchEquip
        {
            get {
                // A positive first gemHole entry marks the piece.
                return isEquip && data.gemHole[0] > 0;
            }
        }

        /// <summary>
        /// 物品单行描述
        /// </summary>
        public String description1
        {
            get
            {
                // Declares three UI params (equipEffNum3 to 5) holding the protrude value and both
                // special values at the current refine level. They are computed with the last
                // argument true, unlike the stored values. Then the specialAffix[1] text is filled
                // by Strings.DefaultComplateStr, so the declares must come first.
                if (isEquip)
                {
                    if (attribute.affixModel != null)
                    {
                        HeroAttType attType = (HeroAttType)attribute.affixModel.protrude_att_type;
                        int baseValue = attribute.affixModel.protrude_att;
                        int rv = this.attribute.refineLevel;
                        int finalAsync = attribute.affixModel.final_async;
                        int job = attribute.affixModel.job[0];
                        float attributeValue = HeroToolkit.GetHeroEquipAttribute(attType, baseValue, rv, finalAsync, job, true);
                        // Formatter.FormatAttValue turns the value into text for the attribute
                        // type before it is declared.
                        UIParamsPool.Instance.Declare("equipEffNum3", Formatter.FormatAttValue(attType, attributeValue));

                        attType = (HeroAttType)attribute.affixModel.special_type1;
                        baseValue = attribute.affixModel.special_att1;
                        attributeValue = HeroToolkit.GetHeroEquipAttribute(attType, baseValue, rv, finalAsync, job, true);
                        UIParamsPool.Instance.Declare("equipEffNum4", Formatter.FormatAttValue(attType, attributeValue));

                        attType = (HeroAttType)attribute.affixModel.special_type2;
                        baseValue = attribute.affixModel.special_att2;
                        attributeValue = HeroToolkit.GetHeroEquipAttribute(attType, baseValue, rv, finalAsync, job, true);
                        UIParamsPool.Instance.Declare("equipEffNum5", Formatter.FormatAttValue(attType, attributeValue));
                    }
                    String desc = MainToolkit.LookUpDictionary(data.specialAffix[1]);
                    return Strings.DefaultComplateStr(desc);
                }
                return null;
            }
        }

        /// <summary>
        /// 专属加成说明
        /// </summary>
        public String description2
        {
            get
            {
                if (isEquip)
                {
                    // The specialAffix[0] text; null for non-equipment.
                    return MainToolkit.LookUpDictionary(data.specialAffix[0]);
                }
                return null;
            }
        }

        /// <summary>
        /// 宝石属性
        /// </summary>
        public string[] InsetGem
        {
            get
            {
                if (isEquip)
                {
                    // Always two texts, from the first two gemHole entries, whatever the number of
                    // holes.
                    string[] gems = new string[2];
                    gems[0] = MainToolkit.LookUpDictionary(data.gemHole[0]);
                    gems[1] = MainToolkit.LookUpDictionary(data.gemHole[1]);
                    return gems;
                }
                return null;
            }
        }

        /// <summary>
        /// 装备属性
        /// </summary>
        private void PutEquipAttribute(string equipAttribute)
        {
            // Builds new dictionaries rather than clearing the old ones, so EquipAttribute copies
            // taken earlier keep the old values.
            attribute.attributeBases = new Dictionary<int, EquipAttributeValue>();
            attribute.attributesQuench = new Dictionary<int, EquipAttributeValue>();
            attribute.attributesCurrency = new Dictionary<int, EquipAttributeValue>();
            attribute.attributesAppend = new Dictionary<int, EquipAttributeValue>();
            // Base and orange values come from the AffixModel first, then the quench values from
            // the server text.
            PutEquipAttributeBase();
            PutEquipAttributeXiLian(equipAttribute);
            // Clears the force cache so TheForce recomputes from the new values.
            this.theForce = 0;
        }

        /// <summary>
        /// 装备基础属性
        /// </summary>
        private void PutEquipAttributeBase()
        {
            // Without an AffixModel, nothing is added and the base and orange dictionaries stay
            // empty.
            AffixModel baseModel = attribute.affixModel;
            if (baseModel == null)
            {
                return;
            }
            
            // Each nonzero type in the AffixModel adds one entry. Strengthen and final go to the
            // base dictionary, while protrude and the two specials go to the orange dictionary.
            // Add throws when one dictionary gets the same type twice.
            if (baseModel.strengthen_att_type != 0)
            {
                EquipAttributeValue eav = new EquipAttributeValue();
                eav.valueType = (HeroAttType)baseModel.strengthen_att_type;
                eav.value = (MyFloat)HeroToolkit.GetHeroEquipAttribute(eav.valueType, baseModel.strengthen_att, attribute.refineLevel, baseModel.final_async, (int)attribute.equipJob, false);
                //锻造等级影响属性值
                if (attribute.forgeLevel != 0)
                {
                    // A nonzero forge level scales the value by 1 plus num[forgeLevel - 1] over
                    // strengthen_att. Example: value 100, strengthen_att 200, num[0] 50 and
                    // forgeLevel 1 give 100 × 1.25 = 125. num needs an entry for every forge level
                    // used.
                    eav.value = (MyFloat)((float)eav.value * (1 + (baseModel.num[attribute.forgeLevel - 1] * 1.0f / baseModel.strengthen_att)));
                }
                attribute.attributeBases.Add((int)eav.valueType, eav);
            }

            if (baseModel.final_att_type != 0)
            {
                EquipAttributeValue eav = new EquipAttributeValue();
                eav.valueType = (HeroAttType)baseModel.final_att_type;
                eav.value = (MyFloat)HeroToolkit.GetHeroEquipAttribute(eav.valueType, baseModel.final_att, attribute.refineLevel, baseModel.final_async, (int)attribute.equipJob, false);
                //锻造等级影响属性值
                if (attribute.forgeLevel != 0)
                {
                    // The final attribute scales the same way but reads the decimals array and
                    // final_att.
                    eav.value = (MyFloat)((float)eav.value * (1 + (baseModel.decimals[attribute.forgeLevel - 1] * 1.0f / baseModel.final_att)));
                }
                attribute.attributeBases.Add((int)eav.valueType, eav);
            }

            if (baseModel.protrude_att_type != 0)
            {
                EquipAttributeValue eav = new EquipAttributeValue();
                eav.valueType = (HeroAttType)baseModel.protrude_att_type;
                eav.value = (MyFloat)HeroToolkit.GetHeroEquipAttribute(eav.valueType, baseModel.protrude_att, attribute.refineLevel, baseModel.final_async, (int)attribute.equipJob, false);
                // Orange values get no forge scaling.
                attribute.attributesCurrency.Add((int)eav.valueType, eav);
            }

            if (baseModel.special_type1 != 0)
            {
                EquipAttributeValue eav = new EquipAttributeValue();
                eav.valueType = (HeroAttType)baseModel.special_type1;
                eav.value = (MyFloat)HeroToolkit.GetHeroEquipAttribute(eav.valueType, baseModel.special_att1, attribute.refineLevel, baseModel.final_async, (int)attribute.equipJob, false);
                attribute.attributesCurrency.Add((int)eav.valueType, eav);
            }

            if (baseModel.special_type2 != 0)
            {
                EquipAttributeValue eav = new EquipAttributeValue();
                eav.valueType = (HeroAttType)baseModel.special_type2;
                eav.value = (MyFloat)HeroToolkit.GetHeroEquipAttribute(eav.valueType, baseModel.special_att2, attribute.refineLevel, baseModel.final_async, (int)attribute.equipJob, false);
                attribute.attributesCurrency.Add((int)eav.valueType, eav);
            }
        }
        
        /// <summary>
        /// 装备洗练属性
        /// </summary>
        private void PutEquipAttributeXiLian(string attributeText)
        {
            // The text is entries separated by ';', each in the form 'type,recastID'. type is a
            // HeroAttType number and recastID an EquipmentRecastAffix row id. A null text throws
            // on Split, and an empty text adds nothing.
            string[] attributes = attributeText.Split(';');
            for (int i = 0; i < attributes.Length; i++)
            {
                // Empty segments, such as the one after a trailing ';', are skipped. A non-numeric
                // field or a missing comma makes the parsing below throw.
                if( string.IsNullOrEmpty( attributes[i] ) ) {
                    continue;
                }
                EquipAttributeValue eav = new EquipAttributeValue();
                string[] item = attributes[i].Split(',');
                eav.valueType = (HeroAttType)int.Parse(item[0]);
                int quencheApply = int.Parse(item[1]);
                EquipmentRecastAffix recastAffix = TableManager.GetInstance().GetData<EquipmentRecastAffix>(quencheApply);
                // A missing recast row ends parsing, and later entries are not added.
                if (recastAffix == null) {
                    return;
                }
                // Picks the row column for the type; types not listed keep the value 0 before
                // growth.
                switch (eav.valueType)
                {
                    case HeroAttType.hp_25:
                        eav.value = (MyFloat)recastAffix.hp;
                        break;
                    case HeroAttType.attack_36:
                        eav.value = (MyFloat)recastAffix.attack;
                        break;
                    case HeroAttType.def_37:
                        eav.value = (MyFloat)recastAffix.def;
                        break;
                    case HeroAttType.hurt_boost_7:
                        eav.value = (MyFloat)recastAffix.hurt_reduction_rate;
                        break;
                    case HeroAttType.parry_value_9:
                        eav.value = (MyFloat)recastAffix.dodge_value;
                        break;
                    case HeroAttType.toughness_8:
                        eav.value = (MyFloat)recastAffix.hardiness;
                        break;
                    case HeroAttType.cri_pro_1:
                        eav.value = (MyFloat)recastAffix.critical_strike;
                        break;
                    case HeroAttType.quick_14:
                        eav.value = (MyFloat)recastAffix.highest_speed;
                        break;
                    case HeroAttType.blood_27:
                        eav.value = (MyFloat)recastAffix.hp_rate;
                        break;
                    case HeroAttType.healed_26:
                        eav.value = (MyFloat)recastAffix.hp_improvment;
                        break;
                    case HeroAttType.miss_pro_13:
                        eav.value = (MyFloat)recastAffix.miss;
                        break;
                    case HeroAttType.cri_hurt_2:
                        eav.value = (MyFloat)recastAffix.critical_attack;
                        break;
                    case HeroAttType.parry_pro_10:
                        eav.value = (MyFloat)recastAffix.dodge;
                        break;
                    case HeroAttType.mp_recover_30:
                        eav.value = (MyFloat)recastAffix.mp_recovery;
                        break;
                    default:
                        break;
                }
                // The value is stored after the job growth transform, and growAttributeLevel keeps
                // the recast row id. Add throws when the same type appears twice in the text.
                eav.value = (MyFloat)ActorData.GetGrowAttributeValue( eav.valueType, (float)eav.value, (int)attribute.equipJob );
                eav.growAttributeLevel = (MyInt)quencheApply;
                attribute.attributesQuench.Add((int)eav.valueType, eav);
            }
        }

        /// <summary>
        /// 获取装备的所有主属性
        /// </summary>
        public List<EquipAttributeValue> GetEquipAttributesBase(IComparer<EquipAttributeValue> comparer)
        {
            // Copies the values out of the dictionary. Without a comparer the order is the
            // dictionary's enumeration order.
            List<EquipAttributeValue> result = new List<EquipAttributeValue>();
            foreach (var v in attribute.attributeBases.Values)
            {
                result.Add(v);
            }
            if (comparer != null)
            {
                result.Sort(comparer);
            }
            return result;
        }

        /// <summary>
        /// 获取装备的所有橙装属性
        /// </summary>
        public List<EquipAttributeValue> GetEquipAttributesOrange(IComparer<EquipAttributeValue> comparer)
        {
            // Same as the base list, but over attributesCurrency, which holds the protrude and
            // special values.
            List<EquipAttributeValue> result = new List<EquipAttributeValue>();
            foreach (var v in attribute.attributesCurrency.Values)
            {
                result.Add(v);
            }
            if (comparer != null)
            {
                result.Sort(comparer);
            }
            return result;
        }

        /// <summary>
        /// 获得阅读详情
        /// </summary>
        public string readDetails
        {
            get
            {
                // Debug text giving type and name. For equipment it adds the oID, then each
                // attribute group with a header only when the group is non-empty, then color, job,
                // part and the wearer when actorIndex is positive. Other items show Count and
                // color.
                string desc = string.Format("{0}({1}):", (GameDefines.ItemType)dataBase.itemType, MainToolkit.LookUpDictionary(dataBase.name));
                if (dataBase.itemType == (int)GameDefines.ItemType.equipment)
                {
                    string attributeInfo = string.Format("UID({0})", equipAttribute.oID);
                    if (attribute.attributeBases.Count > 0)
                    {
                        attributeInfo += " 主属性: ";
                    }
                    foreach (EquipAttributeValue eav in attribute.attributeBases.Values)
                    {
                        attributeInfo += Formatter.FormatHeroAttribute((int)eav.valueType, "attribute=value0 ", new float[] { (float)eav.value });
                    }
                    if (attribute.attributesQuench.Count > 0)
                    {
                        attributeInfo += " 洗练: ";
                    }
                    foreach (EquipAttributeValue eav in attribute.attributesQuench.Values)
                    {
                        attributeInfo += Formatter.FormatHeroAttribute((int)eav.valueType, "attribute=value0 ", new float[] { (float)eav.value });
                    }
                    if (attribute.attributesCurrency.Count > 0)
                    {
                        attributeInfo += " 橙装: ";
                    }
                    foreach (EquipAttributeValue eav in attribute.attributesCurrency.Values)
                    {
                        attributeInfo += Formatter.FormatHeroAttribute((int)eav.valueType, "attribute=value0 ", new float[] { (float)eav.value });
                    }
                    if (attribute.attributesAppend.Count > 0)
                    {
                        attributeInfo += " 宝石: ";
                    }
                    foreach (EquipAttributeValue eav in attribute.attributesAppend.Values)
                    {
                        attributeInfo += Formatter.FormatHeroAttribute((int)eav.valueType, "attribute=value0 ", new float[] { (float)eav.value });
                    }
                    desc += string.Format("品阶:{0} {1} 角色:{2} 部位:{3} {4} ", new object[] {
                        dataBase.color,
                        attributeInfo,
                        equipAttribute.equipJob,
                        equipAttribute.equipBodyType,
                        equipAttribute.actorIndex <= 0 ? string.Empty : "装备者:" + equipAttribute.actorIndex
                    });
                }
                else
                {
                    desc += string.Format("数量:{0} 品阶:{1} ", this.Count, dataBase.color);
                }
                return desc;
            }
        }
        
        public static implicit operator bool(Item exists)
        {
            // Lets code test an entry with if (item) or !item. It is true for any non-null
            // reference, even one with no table row.
            return !(exists == null);
        }
    }

    /// <summary>
    /// Created by Instance and dropped by Destroy.
    /// </summary>
    private static BagData s_instance;
    /// <summary>
    /// Entry count, raised by NotifyAddItem, lowered by NotifyRemovedItem and reset to the true
    /// count by CountSlot.
    /// </summary>
    private int dataCount;
    /// <summary>
    /// Set by UseItem when a partly used stack remains; Arrangement does nothing until it is set.
    /// </summary>
    private bool needToArrangement;
    /// <summary>
    /// Maps table id to entries. Non-equipment lists hold stacks, and equipment lists hold one
    /// entry per piece. Keys can stay with empty lists after entries are used up.
    /// </summary>
    private Dictionary<int, List<Item>> itemList = new Dictionary<int, List<Item>>();
    /// <summary>
    /// The itemList keys that hold equipment; FindEquipments and FindEquipmentByUniqueID walk only
    /// these.
    /// </summary>
    private HashSet<int> equipmentList = new HashSet<int>();

    /// <summary>
    /// Callers add and remove delegates through the properties below. A HashSet keeps one copy of
    /// each delegate, and the notify methods iterate the sets directly, so a callback that changes
    /// the set it is called from throws InvalidOperationException.
    /// </summary>
    private HashSet<ItemNotify> onAddItemHash = new HashSet<ItemNotify>();
    private HashSet<ItemNotify> onRemoveItemHash = new HashSet<ItemNotify>();
    private HashSet<ItemCountNotify> onItemCountChangedHash = new HashSet<ItemCountNotify>();
    private HashSet<ItemNotify> onStuffChangedHash = new HashSet<ItemNotify>();
    private HashSet<ItemNotify> onEquipChangedHash = new HashSet<ItemNotify>();
    private BagData()
    {
    }

    public static BagData Instance
    {
        get
        {
            // Created on first access and kept until Destroy.
            if (s_instance == null)
            {
                s_instance = new BagData();
            }
            return s_instance;
        }
    }

    // The bag under the names its callers use.
    public static BagData instance { get { return Instance; } }
    public static BagData GetInstance() { return Instance; }
    public static BagData Singleton { get { return Instance; } }
    public static BagData CurData { get { return Instance; } }
    public static BagData mInstance { get { return Instance; } }
    public static BagData PropPocket { get { return Instance; } }
    public static BagData m_ItemCount { get { return Instance; } }
    public static BagData ds_instance { get { return Instance; } }
    public static BagData mData { get { return Instance; } }
    public static BagData theBagData { get { return Instance; } }
    public static BagData currency { get { return Instance; } }
    public static BagData inst { get { return Instance; } }
    public static BagData OP { get { return Instance; } }

    /// <summary>
    /// The next access builds an empty bag with empty notify sets, so listeners must be added
    /// again.
    /// </summary>
    public static void Destroy() {
        s_instance = null;
    }

    /// <summary>
    /// Maps source ids 1 to 3 to 514 and 4 to 6 to 515; any other id gives 0.
    /// </summary>
    public static int DecomposeDestinationID(int srcCorpsID)
    {
        int corpsID = srcCorpsID;
        switch (corpsID)
        {
            case 1:
            case 2:
            case 3:
                return 514;

            case 4:
            case 5:
            case 6:
                return 515;
        }
        return 0;
    }

    //分解
    public static int DecomposeDestinationID(int srcCorpsID, out string colorStr)
    {
        // Same mapping as the one-argument form. colorStr gets the same tag string for ids 4 to 6
        // and stays empty for the rest.
        colorStr = string.Empty;
        switch (srcCorpsID)
        {
            case 1:
            case 2:
            case 3:
                return 514;
            case 4:
                colorStr = "[00ff00]";
                return 515;
            case 5:
            case 6:
                colorStr = "[00ff00]";
                return 515;
        }
        colorStr = string.Empty;
        return 0;
    }

    /// <summary>
    /// 道具数目变化通知
    /// </summary>
    public HashSet<ItemCountNotify> NotifyGetItemCount
    {
        get
        {
            return this.onItemCountChangedHash;
        }
    }

    /// <summary>
    /// 添加道具通知
    /// </summary>
    public HashSet<ItemNotify> NotifyAddItems
    {
        get
        {
            return this.onAddItemHash;
        }
    }

    /// <summary>
    /// 删除道具通知
    /// </summary>
    public HashSet<ItemNotify> NotifyRemoveItems
    {
        get
        {
            return this.onRemoveItemHash;
        }
    }


    /// <summary>
    /// 真身刷新时通知
    /// </summary>
    public HashSet<ItemNotify> NotifyStuffChanged
    {
        get {
            return this.onStuffChangedHash;
        }
    }


    /// <summary>
    /// 可穿戴装备刷新通知
    /// </summary>
    public HashSet<ItemNotify> NotifyEquipChanged
    {
        get {
            return onEquipChangedHash;
        }
    }


    // The notify sets and sizes under the names their callers use.
    public HashSet<ItemCountNotify> itemCountNotify { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> OnItemCountNotify { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> onItemCountNotify { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> m_ItemCountNotify { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> onItemCountChanged { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> OnItemCountChanged { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> ItemCountChangeEvent { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> onItemCountChg { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> ItemCountListeners { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> mNotifyList { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> onItemChanged { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> NotifyItemCounts { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> itemCountHandlers { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> itemCountChanged { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> ItemCountNotifyEvent { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> itemCountNotifyList { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> eventor { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> m_DelegateOnCount { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> m_NotifyCenter_Count { get { return onItemCountChangedHash; } }
    public HashSet<ItemNotify> onNewItemjoin { get { return onAddItemHash; } }
    public HashSet<ItemNotify> ItemAddListeners { get { return onAddItemHash; } }
    public HashSet<ItemNotify> OnRemove { get { return onRemoveItemHash; } }
    public HashSet<ItemNotify> m_ItemRemove { get { return onRemoveItemHash; } }
    public HashSet<ItemNotify> removeEventHandler { get { return onRemoveItemHash; } }
    public HashSet<ItemNotify> ItemRemoveListeners { get { return onRemoveItemHash; } }
    public HashSet<ItemNotify> OnItemChanged { get { return onStuffChangedHash; } }
    public HashSet<ItemNotify> updateEventHandler { get { return onStuffChangedHash; } }
    public HashSet<ItemNotify> equipChangeEvent { get { return onEquipChangedHash; } }
    public Dictionary<int, List<Item>> Items { get { return itemList; } }
    public Dictionary<int, List<Item>> m_Content { get { return itemList; } }
    public Dictionary<int, List<Item>> ContainerList { get { return itemList; } }
    public Dictionary<int, List<Item>> mItemListDic { get { return itemList; } }
    public HashSet<ItemCountNotify> added { get { return onItemCountChangedHash; } }
    public HashSet<ItemCountNotify> mCountNotify { get { return onItemCountChangedHash; } }
    public HashSet<ItemNotify> m_ItemAdding { get { return onAddItemHash; } }
    public int minBagMaxNum { get { return INIT_SIZE; } }
    public int capacity { get { return maxSize; } }
    public int m_SlotOccupiedNumber { get { return SIZE; } }

    /// <summary>
    /// 初始显示物品数量
    /// </summary>
    public int INIT_SIZE
    {
        get
        {
            // Read from the configured constants on every access; maxSize below works the same
            // way.
            return MainToolkit.ConstInteger(35);
        }
    }

    /// <summary>
    /// 默认显示容器的大小
    /// </summary>
    public int maxSize
    {
        get
        {
            return MainToolkit.ConstInteger(36);
        }
    }

    /// <summary>
    /// 当前背包总数量
    /// </summary>
    public int SIZE
    {
        get
        {
            return dataCount;
        }
    }

    /// <summary>
    /// 是否可以扩充容器
    /// </summary>
    public bool enableEnlarge
    {
        get
        {
            // True when a positive MaxBagCount is not above SIZE. Example: MaxBagCount 40 with
            // SIZE 40 or more gives true, SIZE 39 gives false, and a MaxBagCount of 0 gives false.
            int maxCount = PlayerManager.GetInstance().MaxBagCount;
            return maxCount > 0 && !(maxCount > SIZE);
        }
    }

    private void NotifyItemCountChanged(int itemID, int itemCount)
    {
        // Each count listener gets the id and the signed change, positive for additions and
        // negative for uses.
        foreach (ItemCountNotify item in onItemCountChangedHash)
        {
            item(itemID, itemCount);
        }
    }

    private void NotifyRemovedItem(List<Item> list)
    {
        // Lowers dataCount by the list size before any callback runs. Then, for each entry from
        // last to first, it calls the entry's own NotifyRemoved and then every bag remove
        // listener.
        dataCount -= list.Count;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            Item item = list[i];
            if (item.NotifyRemoved != null)
            {
                try
                {
                    item.NotifyRemoved();
                }
                catch (Exception err)
                {
                    // A per-item callback that throws is logged and cleared so it cannot fire
                    // again, and the bag listeners still run. Bag listeners are not wrapped, so an
                    // exception from one stops the loop.
                    LogManager.GetInstance().LogException(err.Message, err, LogManager.ModuleFilter.Default, null);
                    item.NotifyRemoved = null;
                }
            }
            foreach (var action in onRemoveItemHash)
            {
                if (action == null) continue;
                action(item);
            }
        }
    }

    private void NotifyAddItem(List<Item> list)
    {
        // Raises dataCount by the list size, then marks each entry isNew and calls every add
        // listener, last entry first.
        dataCount += list.Count;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            Item item = list[i];
            item.isNew = true;
            foreach (var action in onAddItemHash)
            {
                action(item);
            }
        }
    }

    public void Remove_OnRemoveItemNotify(ItemNotify onWillItemRemove)
    {
        // Only remove listeners have a named remover here; the other sets are changed through
        // their properties.
        onRemoveItemHash.Remove(onWillItemRemove);
    }

    //真身变化时执行这个
    private void NotifyUpdItem(Item item)
    {
        // Update is the shown caller, once a piece has been refreshed in place.
        foreach (var action in onStuffChangedHash)
        {
            action(item);
        }
    }

    //装备部位变化会执行这个
    public void NotifyItemEquipChanged(Item item)
    {
        foreach (var action in onEquipChangedHash)
        {
            action(item);
        }
    }

    /// <summary>
    /// 更新装备
    /// </summary>
    /// <param name="itemInfo">基础操作对象</param>
    /// <param name="judgeItemID">装备对象判断依据 为空 则以itemInfo当前物品ID的装备为判据</param>
    public Item Update(EquipmentInfo itemInfo, int judgeItemID = 0)
    {
        Item result = null;
        List<Item> exists;
        //判据为0 就是当前装备字段的装备
        int currentID = judgeItemID != 0 ? judgeItemID : itemInfo.templateID;
        // Looks in the list for judgeItemID, or for the record's templateID when judgeItemID is 0,
        // and matches the entry by oID.
        if (itemList.TryGetValue(currentID, out exists))
        {
            for (int i = 0; i < exists.Count; i++)
            {
                // An unknown oID falls through to AddItem, so the record becomes a new piece.
                if (exists[i].equipAttribute.oID == itemInfo.oID)
                {
                    //更新属性
                    exists[i].Update(itemInfo);
                    result = exists[i];
                    //判据不等于0 意味着需要将装备转移列表,转移容器
                    if (judgeItemID != 0)
                    {
                        // A nonzero judgeItemID means the piece was listed under an old id. It
                        // moves to the templateID list, that key joins equipmentList, and an
                        // emptied old list is removed together with its equipmentList key. The
                        // move sends no add or remove notice and leaves dataCount as it is.
                        if (!itemList.ContainsKey(itemInfo.templateID))
                        {
                            itemList.Add(itemInfo.templateID, new List<Item>());
                        }
                        itemList[itemInfo.templateID].Add(exists[i]);
                        this.equipmentList.Add(itemInfo.templateID);
                        exists.RemoveAt(i);
                        if (exists.Count == 0)
                        {
                            itemList.Remove(currentID);
                            equipmentList.Remove(currentID);
                        }
                    }
                    // Only the stuff-changed listeners hear about an update.
                    NotifyUpdItem(result);
                    return result;
                }
            }
        }
        return AddItem(itemInfo);
    }

    public Item AddItem(ItemInfo sev)
    {
        // Any type with a table row passes, including equipment, which NewObject then refuses
        // below.
        if (!Item.IsItemLegal(sev.itemID))
        {
            LogManager.GetInstance().LogError(string.Format("道具({0})不存在",sev.itemID), LogManager.ModuleFilter.Default);
            return null;
        }

        if (!this.itemList.ContainsKey(sev.itemID))
        {
            this.itemList.Add(sev.itemID, new List<Item>());
        }
        List<Item> cur = this.itemList[sev.itemID];

        Item item;
        List<Item> addItems = new List<Item>();
        int count = sev.itemCount;
        // A negative count is a deduction. It goes to UseItem with force, which takes whatever is
        // there, and nothing is returned.
        if (count < 0) {
            //道具扣除使用使用容器的 扣除逻辑方法 不入库啦
            UseItem(sev.itemID, null, -count, true);
            return null;
        }
        //取得最后一组物品
        if (cur.Count > 0)
        {
            // First fills the last stack up to pilenum. Example: pilenum 99, a last stack of 95
            // and an incoming count of 210. The last stack takes 4 to reach 99, and the loop below
            // adds new stacks of 99, 99 and 8.
            item = cur[cur.Count - 1];
            int temp = Mathf.Min(item.dataBase.pilenum - (int)item.Count, count);
            item.Count = (MyInt)((int)item.Count + temp);
            count -= temp;
        }
        else
        {
            // With no stack yet, the first one keeps the server record. A count of 0 still creates
            // and announces a Count-0 entry.
            item = Item.NewObject(sev);
            if (item == null) return null;
            int temp = Mathf.Min(item.dataBase.pilenum, count);
            item.Count = (MyInt)temp;
            count -= temp;
            cur.Add(item);
            addItems.Add(item);
        }
        // Further stacks are plain templates from the id, holding at most pilenum each.
        while (count > 0)
        {
            Item newItem = new Item(sev.itemID);
            // A pile size below 1 stops the loop, and the rest of the count is not stored.
            if(newItem.dataBase.pilenum < 1)
                break;
            int temp = Mathf.Min(newItem.dataBase.pilenum, count);
            newItem.Count = (MyInt)temp;
            count -= temp;
            cur.Add(newItem);
            addItems.Add(newItem);
        }
        if (addItems.Count > 0)
        {
            NotifyAddItem(addItems);
        }
        // Reports the full server count, even when part of it was not stored.
        NotifyItemCountChanged(sev.itemID, sev.itemCount);
        // Returns the stack filled first or the first new one, not necessarily the last stack
        // touched.
        return item;
    }

    /// <summary>
    /// 添加装备
    /// </summary>
    public Item AddItem(EquipmentInfo sev)
    {
        // Every piece becomes its own entry, even when its oID is already in the bag; Update is
        // the call that looks the oID up first.
        Item item = Item.NewObject(sev);
        if (item == null)
        {
            return null;
        }
        if (!this.itemList.ContainsKey(sev.templateID))
        {
            this.itemList.Add(sev.templateID, new List<Item>());
        }
        // Records the key so equipment searches reach this list.
        equipmentList.Add(item.dataBase.id);
        List<Item> cur = this.itemList[sev.templateID];
        cur.Add(item);
        List<Item> addItem = new List<Item>();
        addItem.Add(item);
        NotifyAddItem(addItem);
        NotifyItemCountChanged(sev.templateID, 1);
        return item;
    }

    /// <summary>
    /// 获取所有物品列表
    /// </summary>
    public Dictionary<int, List<Item>> AllItems
    {
        get
        {
            return itemList;
        }
    }

    public List<Item> GetItems(int id)
    {
        // Returns the live list, so changing it changes the bag without any notice; null for an id
        // never added.
        if (itemList.ContainsKey(id))
        {
            return itemList[id];
        }
        return null;
    }

    /// <summary>
    /// Signature of count listeners: the table id and the signed change.
    /// </summary>
    public delegate void ItemCountNotify(int itemID, int itemCount);
    public delegate void ItemNotify(Item itemData);

    /// <summary>
    /// 按照数据类型统计物品
    /// </summary>
    /// <param name="filter">物品过滤器</param>
    public List<Item> SumItems (Filter<Item> filter)
    {
        // Builds one row per equipment piece and one merged row per non-equipment id. Example: two
        // stacks of 99 and 8 that pass the filter give one new template with Count 107. The filter
        // runs on each entry before merging, and a null filter takes all.
        List<Item> lists = new List<Item>();
        foreach (int key in itemList.Keys)
        {
            List<Item> cur = itemList[key];
            Item temp = null;
            for (int i = 0; i < cur.Count; i++)
            {
                Item item = cur[i];
                if (filter != null && !filter.FilterTarget(item))
                {
                    continue;
                }
                // Equipment rows are the bag entries themselves, not copies.
                if (item.isEquip)
                {
                    //装备
                    lists.Add(item);
                }
                else
                {
                    //非装备
                    if (temp == null)
                    {
                        // The merged row is a fresh Count-0 template with no callbacks, so raising
                        // its Count notifies no one.
                        temp = new Item(key);
                        lists.Add(temp);
                    }
                    temp.Count = (MyInt)((int)temp.Count + (int)item.Count);
                }
            }
        }
        return lists;
    }

    /// <summary>
    /// 随机物品
    /// </summary>
    /// <param name="lists">物品列表集合</param>
    /// <param name="count">随机个数</param>
    public Item[] RandomItems(List<Item> lists, Filter<Item> filter, int count)
    {
        // With lists given, that list itself is trimmed; otherwise a SumItems result is used.
        List<Item> sums = lists != null ? lists : SumItems(filter);
        // Random entries are removed until at most count remain.
        while (sums.Count > count)
        {
            int index = UnityEngine.Random.Range(0, sums. Count);
            sums.RemoveAt(index);
        }
        int listsTotal = sums.Count;
        Item[] items = new Item[count];
        for (int i = 0; i < count; i++)
        {
            if (listsTotal == 0) {
                break;
            }
            // Each slot i scans cyclically from index i for an entry with Count above 0. It puts a
            // one-unit template in the slot and lowers that entry's Count. Example: A with Count 3
            // and B with Count 0 for three slots gives three units of A, and A ends at 0. Slots
            // stay null once every entry is used up.
            for (int j = i; j < sums.Count + i; j++)
            {
                Item temp = sums[j % sums.Count];
                if ((int)temp.Count > 0)
                {
                    items[i] = new Item(temp.dataBase.id);
                    items[i].Count = (MyInt)1;
                    temp.Count = (MyInt)((int)temp.Count - 1);
                    break;
                }
            }
        }
        return items;
    }

    /// <summary>
    /// 统计物品
    /// </summary>
    public int CountSlot()
    {
        // Recounts all entries and resets dataCount to match.
        List<int> keys = new List<int>(itemList.Keys);
        int count = 0;
        for (int i = 0; i < keys.Count; i++)
        {
            List<Item> items = GetItems(keys[i]);
            if( items != null ) {
                count += items.Count;
            }
        }
        dataCount = count;
        return count;
    }

    /// <summary>
    /// 统计物品
    /// </summary>
    public int CountItem (int id)
    {
        // Ids 611 and 613 are answered from PlayerManager's ZuanShi and XuanTie values rather than
        // from bag entries.
        if (id == 611)
        {
            return (int)PlayerManager.GetInstance().ZuanShi;
        }
        if (id == 613)
        {
            return (int)PlayerManager.GetInstance().XuanTie;
        }
        // Every other id sums the Count of its entries, giving 0 when there are none.
        List<Item> list = GetItems(id);
        if (list != null) {
            int count = 0;
            foreach (Item item in list) {
                count += (int)item.Count;
            }
            return count;
        }
        return 0;
    }

    /// <summary>
    /// Returns the first entry for the id, or null when there is none.
    /// </summary>
    public Item AnyItem(int itemID)
    {
        List<Item> items = GetItems(itemID);
        if (items == null || items.Count == 0)
        {
            return null;
        }
        return items[0];
    }

    public bool HasItem (Item item)
    {
        // Uses the implicit bool, so null gives false; otherwise the check is by reference within
        // the id's list.
        if (!item)
        {
            return false;
        }
        List<Item> items = GetItems(item.itemID);
        return items != null && items.Contains(item);
    }

    /// <summary>
    /// 整理道具
    /// 重叠一起放
    /// 置底处理
    /// </summary>
    /// <returns>消失的道具数量</returns>
    public int Arrangement()
    {
        // Runs only after a use has left a partial stack.
        if (!needToArrangement) {
            return 0;
        }
        List<Item> deleteList = new List<Item>();
        // The listeners are called after the lock is released.
        lock (itemList)
        {
            List<int> keys = new List<int>(itemList.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                List<Item> items = itemList[keys[i]];
                // Equipment lists are skipped, judged by their first entry.
                if (items.Count == 0 || items[0].isEquip)
                {
                    continue;
                }
                Item mergeOrg = null;
                //合并第一个
                for (int j = items.Count - 1; j >= 0; j--)
                {
                    // Walking from the end lets the loop remove the current entry and go on.
                    Item temp = items[j];
                    // Zero-count entries are dropped and collected for the removal notice.
                    if ((int)temp.Count == 0)
                    {
                        items.Remove(temp);
                        deleteList.Add(temp);
                        continue;
                    }
                    // Full stacks are left alone.
                    if ((int)temp.Count == temp.dataBase.pilenum)
                    {
                        continue;
                    }
                    // The first partial stack found becomes the merge target.
                    if (mergeOrg == null)
                    {
                        mergeOrg = temp;
                    }
                    else
                    {
                        // Pours from the earlier stack into the target. Example: pilenum 10 with
                        // stacks [4, 7, 6]. The 6 becomes the target. The 7 gives 4, so the target
                        // is full and the 7 is left at 3. That 3 becomes the target, and the 4
                        // then moves into it and is removed. The result is [7, 10], and the method
                        // returns 1.
                        int move = Mathf.Min(mergeOrg.dataBase.pilenum - (int)mergeOrg.Count, (int)temp.Count);
                        mergeOrg.Count = (MyInt)((int)mergeOrg.Count + move);
                        temp.Count = (MyInt)((int)temp.Count - move);
                        if ((int)temp.Count == 0)
                        {
                            items.Remove(temp);
                            deleteList.Add(temp);
                            temp = null;
                        }
                        // A full target hands over to the stack that fed it, or to null when that
                        // stack was emptied.
                        if ((int)mergeOrg.Count == mergeOrg.dataBase.pilenum)
                        {
                            mergeOrg = temp;
                        }
                    }
                }
            }
        }
        // Notification lowers dataCount for the dropped entries before CountSlot recounts.
        if (deleteList.Count > 0) {
            NotifyRemovedItem(deleteList);
        }
        // Runs after notification, so dataCount ends equal to the true number of stacks.
        CountSlot();
        // Cleared after each run; the next partial use sets it again.
        needToArrangement = false;
        return deleteList.Count;
    }

    /// <summary>
    /// 使用物品, failing when the bag holds fewer than count.
    /// </summary>
    public int UseItem(int itemID, Item target, int count)
    {
        // Non-forced: a shortfall takes nothing and returns 0.
        return UseItem(itemID, target, count, false);
    }

    /// <summary>
    /// 使用物品
    /// </summary>
    public int UseItem(int itemID, Item target, int count, bool force)
    {
        // A count of 0 or less takes nothing and notifies no one.
        if (count <= 0)
        {
            return 0;
        }
        // Without force, nothing is taken unless the whole count is available.
        if (!force && CountItem(itemID) < count)
        {
            return 0;
        }
        int countMove = 0;
        int countTemp = 0;
        List<Item> source = GetItems(itemID);
        List<Item> deleteList = new List<Item>();
        GameDefines.ItemType type = GameDefines.ItemType.none;
        // A target of the same id is drawn from first, then the remaining count comes from the
        // last entries of the id's list.
        if (target && target.itemID == itemID)
        {
            countTemp = Mathf.Min(count, (int)target.Count);
            countMove += countTemp;
            target.Count = (MyInt)((int)target.Count - countTemp);
            // Any stack left partly used marks the bag for Arrangement.
            needToArrangement |= (int)target.Count > 0;
            type = (GameDefines.ItemType)target.dataBase.itemType;
            // An emptied target leaves the list, is taken off its hero if it is equipment, and is
            // announced.
            if ((int)target.Count == 0 && source != null)
            {
                if (source.Remove(target)) {
                    target.RemoveThisEquipFromHero();
                    deleteList.Add(target);
                }
                
            }
        }
        // Stops early when the list runs out, which can only happen with force, so the return
        // value can be below count.
        while (countMove < count)
        {
            if (source == null || source.Count == 0)
            {
                break;
            }
            // Takes from the last entry, so the stack AddItem fills is used up first.
            Item temp = source[source.Count - 1];
            if (type == GameDefines.ItemType.none)
            {
                type = (GameDefines.ItemType)temp.dataBase.itemType;
            }
            countTemp = Mathf.Min(count - countMove, (int)temp.Count);
            countMove += countTemp;
            temp.Count = (MyInt)((int)temp.Count - countTemp);
            needToArrangement |= (int)temp.Count > 0;
            if ((int)temp.Count == 0)
            {
                deleteList.Add(temp);
                if (source.Remove(temp))
                {
                    temp.RemoveThisEquipFromHero();
                }
            }
        }
        // Once the last piece of an equipment id is used, the key leaves equipmentList.
        if (type == GameDefines.ItemType.equipment && source.Count == 0)
        {
            equipmentList.Remove(itemID);
        }
        // The removal notice lowers dataCount, and the count notice reports the amount actually
        // taken as a negative number.
        NotifyRemovedItem(deleteList);
        NotifyItemCountChanged(itemID, -countMove);
        return countMove;
    }

    /// <summary>
    /// Walks each id's list from last to first. A null filter returns every entry, including
    /// zero-count ones.
    /// </summary>
    public List<Item> FindItems(Filter<Item> filter)
    {
        List<Item> result = new List<Item>();
        foreach (List<Item> items in itemList.Values)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                Item item = items[i];
                if (filter == null || filter.FilterTarget(item))
                {
                    result.Add(item);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Only ids in equipmentList are searched, and Filter.FilterTargets applies the given filters
    /// to each non-empty list.
    /// </summary>
    public List<Item> FindEquipments(params Filter<Item>[] filter)
    {
        List<Item> result = new List<Item>();
        foreach (int key in equipmentList)
        {
            List<Item> exists;
            if (itemList.TryGetValue(key, out exists) && exists != null && exists.Count > 0)
            {
                List<Item> temp = Filter<Item>.FilterTargets(exists, filter);
                result.AddRange(temp);
            }
        }
        return result;
    }


    /// <summary>
    /// Returns the first equipment entry whose oID matches, or null when none does.
    /// </summary>
    public Item FindEquipmentByUniqueID( string oid )
    {
        foreach (var key in equipmentList) {
            List<Item> exists;
            if (itemList.TryGetValue(key, out exists) && exists != null && exists.Count > 0) {
                foreach (Item item in exists) {
                    if( item.equipAttribute.oID == oid ) {
                        return item;
                    }
                }
            }
        }
        return null;
    }
}
