/*
 * Static helpers that turn configuration tables and the player's local state into hero numbers, UI
 * tips and server requests. Attribute math reads TableManager rows (EquipmentGrow, LevelUp,
 * CittaBase, Compose, AffixProperty) and evaluates table formulas through the shared
 * Strings.DisplayNamespace expression builder. The equipment-to-attribute gain map is parsed once
 * and cached in a static field. Equipment changes keep three things in step: the actor's
 * EquipsInBody slots, each item's equip owner, and the notifications sent to the bag and to
 * HeroManager. Several Check* methods decide whether an action is affordable or available and
 * write the result to TipManager under keys such as Hero.{id}.{feature}. Lineups live in
 * HeroManager lists plus PlayerManager pet ids and travel as "id,id,...|petId" strings through
 * ParseLineUp, GetLineup and SetLineup, which also feed CheckFightMax.
 */
using com.elvitix.mo.message;
using expression.fundation;
using expression.fundation.tools;
using Newtonsoft.Json.Linq;
using ElviTix.TableUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using static TipView;
using UModule.Net;
using UnityEngine;

/// <summary>
/// Every member is static except the four-counter CountHero overload, which needs an instance.
/// </summary>
public class HeroToolkit
{
  /// <summary>
  /// Cache behind EquipAttGains. It stays null until the first read, is filled once, and is never
  /// rebuilt, so later changes to constant string 1000 are not picked up.
  /// </summary>
  private static Dictionary<int, float> equipAttGains;

  /// <summary>
  /// Maps a CodeE2A key to a gain factor. The map is built lazily from constant string 1000, which
  /// holds comma-separated "key=value" pairs. For example "3011=0.5,4012=1.25" gives 3011 -&gt; 0.5
  /// and 4012 -&gt; 1.25.
  /// </summary>
  public static Dictionary<int, float> EquipAttGains
  {
    get
    {
      if (HeroToolkit.equipAttGains == null)
      {
        HeroToolkit.equipAttGains = new Dictionary<int, float>();
        string str = MainToolkit.ConstString(1000);
        char[] chArray = new char[1] { ',' };
        foreach (string s in str.Split(chArray))
        {
          // Empty pieces and pieces without '=' are skipped silently. This allows a trailing comma
          // or blank entries in the constant.
          if (!string.IsNullOrEmpty(s) && s.Contains("="))
          {
            char[] separator = new char[1] { '=' };
            string[] strArray1 = s.Split(separator);
            try
            {
              // Text after a second '=' is ignored. A key that appears again overwrites its
              // earlier value, so the last pair wins.
              int key = int.Parse(strArray1[0].Trim());
              // The value is parsed with InvariantCulture, so the decimal separator is '.'
              // whatever the device locale is.
              float num = float.Parse(strArray1[1].Trim(), System.Globalization.CultureInfo.InvariantCulture);
              HeroToolkit.equipAttGains[key] = num;
            }
            catch (Exception ex)
            {
              // A malformed pair is logged with its text and dropped. Parsing goes on with the
              // remaining pairs, so one bad entry does not empty the whole map.
              LogManager.GetInstance().LogException("\"" + s + "\"" + ex.Message, ex, LogManager.ModuleFilter.Default);
            }
          }
        }
      }
      return HeroToolkit.equipAttGains;
    }
  }

  /// <summary>
  /// Packs a hero id and level into one int. For example hero 12 at level 5 gives 12005. The level
  /// must stay below 1000 or it spills into the id part.
  /// </summary>
  public static int CodeCitta(int heroid, int lv) => heroid * 1000 + lv;

  /// <summary>
  /// Packs citta id, part and level. For example citta 7, part 2 and level 15 give (70 + 2) * 1000
  /// + 15 = 72015. The part must be 0..9 and the level 0..999 for DecodeCitta to split them back
  /// out.
  /// </summary>
  public static int EncodeCitta(int cittaid, int lv, int part) => (cittaid * 10 + part) * 1000 + lv;

  public static void DecodeCitta(int citta, out MyInt lv, out MyInt part, out HeroAttValue[] ret)
  {
    // Decoding 72015 gives lv 15, key 72 and part 2. The CittaBase row is looked up by key, so the
    // row id is the citta id with the part digit attached, not the bare citta id.
    lv = (MyInt) (citta % 1000);
    int key = citta / 1000;
    part = (MyInt) (key % 10);
    ret = null;
    // A zero part or a zero level returns right away with ret null and does no table lookup.
    if ((int) part <= 0 || (int) lv <= 0)
      return;
    CittaBase data = TableManager.GetInstance().GetData<CittaBase>(key);
    if (data == null)
    {
      LogManager.GetInstance().LogError("没有对应心法. id =" + key, LogManager.ModuleFilter.Default);
    }
    else
    {
      // Each Column14 entry is a JObject with a "formula" string and an "att" enum value. The
      // result array has one slot per entry. lv is declared in the shared expression builder
      // before the loop, so every formula is evaluated at the same level.
      ret = new HeroAttValue[data.Column14.Count];
      Strings.DisplayNamespace.declare("lv", lv, false);
      for (int i = 0; i < data.Column14.Count; ++i)
      {
        try
        {
          JObject obj = data.Column14.GetItem(i) as JObject;
          string value = obj.Value<string>("formula");
          ExpressionTree expressionTree = Strings.DisplayNamespace.buildExpressionTree(value);
          float ret1;
          // If a formula does not evaluate to a number, its slot is left null. Callers must
          // therefore accept null entries inside a non-null array.
          if (Numberic.getFloat(expressionTree.getValue(), out ret1))
            ret[i] = new HeroAttValue((HeroAttType) obj.Value<int>("att"), (MyFloat) ret1);
        }
        catch (Exception ex)
        {
          // Any exception while reading or evaluating an entry throws away the whole result, and
          // the error is logged against the row key.
          ret = null;
          LogManager.GetInstance().LogException("心法增加属性配置错误. id =" + key, ex, LogManager.ModuleFilter.Default);
        }
      }
    }
  }

  /// <summary>
  /// Only the last two decimal digits of each enum value are used. For example equip 103 and target
  /// 211 give 3 * 1000 + 11 = 3011. Enum values that agree in their last two digits map to the same
  /// key.
  /// </summary>
  public static int CodeE2A(HeroAttType equip, HeroAttType target) => ((int) equip % 100 * 1000 + (int) target % 100);

  public static float GetE2AGain(HeroAttType equip, HeroAttType target)
  {
    Dictionary<int, float> gains = HeroToolkit.EquipAttGains;
    int key = HeroToolkit.CodeE2A(equip, target);
    // A pair that is not listed in the constant contributes no gain at all, rather than an error.
    return gains.ContainsKey(key) ? gains[key] : 0.0f;
  }

  /// <summary>
  /// Returns the VIP row for the player's level or, if that row is missing, the nearest lower level
  /// that has one. For example, at level 7 with no row 7 but a row 6, it returns row 6. It returns
  /// null if nothing is found down to level 0.
  /// </summary>
  public static VipBase NearestVipBase
  {
    get
    {
      VipBase data = null;
      // Each step reads the row at index and then decrements index. The condition is tested before
      // the next read, so the walk stops right after trying level 0.
      for (int index = PlayerManager.GetInstance().PlayerVipLevel; data == null && index >= 0; data = TableManager.GetInstance().GetData<VipBase>(index--))
        ;
      return data;
    }
  }

  /// <summary>
  /// Exact lookup with no fallback. It is null when the current VIP level has no row, unlike
  /// NearestVipBase.
  /// </summary>
  public static VipBase CurrentVipBase => TableManager.GetInstance().GetData<VipBase>(PlayerManager.GetInstance().PlayerVipLevel);

  // The current VIP row under the names its callers use.
  public static VipBase TheVipInfo => CurrentVipBase;
  public static VipBase CurVipInfo => CurrentVipBase;
  public static VipBase curVipData => CurrentVipBase;
  public static VipBase player_vip => CurrentVipBase;
  public static VipBase vipBase => CurrentVipBase;
  public static VipBase vipData => CurrentVipBase;
  public static VipBase nextVipLevel => CurrentVipBase;

  /// <summary>
  /// Upper clamp only, to the level cap ConstInteger(26). Levels at or below the cap pass through
  /// unchanged, including zero and negative values.
  /// </summary>
  public static int FixHeroLv(int lv) => Mathf.Min(lv, MainToolkit.ConstInteger(26));

  public static void CountHero(List<int> teamList, out int[] counts)
  {
    // Slot i counts heroes whose Job is i + 1.
    counts = new int[4];
    foreach (int heroid in teamList)
    {
      if (!(TableManager.GetInstance().GetDataByKey(typeof (HeroBase), heroid) is HeroBase dataByKey))
        continue;
      // Job must be 1..4 because it indexes the four job counters directly. Ids without a HeroBase
      // row are skipped.
      ++counts[dataByKey.Job - 1];
    }
  }

  /// <summary>
  /// Counts by JobType name instead of by array index. Ids without a HeroBase row, and jobs outside
  /// the four listed cases, are not counted.
  /// </summary>
  public void CountHero(
    List<int> teamlist,
    out int tank,
    out int near,
    out int far,
    out int assist)
  {
    tank = 0;
    near = 0;
    far = 0;
    assist = 0;
    foreach (int heroid in teamlist)
    {
      if (!(TableManager.GetInstance().GetDataByKey(typeof (HeroBase), heroid) is HeroBase dataByKey))
        continue;
      switch ((JobType) dataByKey.Job)
      {
        case JobType.Tank:
          ++tank;
          break;
        case JobType.NearWarrior:
          ++near;
          break;
        case JobType.Assistant:
          ++assist;
          break;
        case JobType.FarWarrior:
          ++far;
          break;
      }
    }
  }

  /// <summary>
  /// Applies a reward message to local state: the item goes to the bag, equipment updates are
  /// applied, the hero is unlocked, and player attributes are set. Attributes are applied with
  /// notify false and a non-empty log label, so ids below 100000 are also reported through
  /// SDKManager.OnSetPlayerAtt.
  /// </summary>
  public static void UpdateRewardHero(RewardHero reward)
  {
    if (reward.HasItemInfo)
      BagData.Instance.AddItem(reward.ItemInfo);
    // EquipsCount is checked before EquipsList is indexed.
    if (reward.EquipsCount > 0)
    {
      for (int index = 0; index < reward.EquipsCount; ++index)
        BagData.Instance.Update(reward.EquipsList[index], 0);
    }
    if (reward.HasHeroInfo)
      HeroManager.GetInstance().UpdateUnlockedHero(reward.HeroInfo);
    if (reward.PlayerAttArrayCount <= 0)
      return;
    for (int index = 0; index < reward.PlayerAttArrayCount; ++index)
      HeroToolkit.SetPlayerAttribute(reward.PlayerAttArrayList[index], false, "奖励玩家英雄头像");
  }

  public static int LvOfHeroResonate(ActorData data)
  {
    if (data == null)
      return 0;
    // The result is the lowest quality among the three equipped items, capped at 12. Any empty slot
    // makes the result 0.
    int num = 12;
    for (int index = 0; index < 3; ++index)
    {
      // Only the first three body slots are inspected, so EquipsInBody must have at least three
      // entries.
      if (data.EquipsInBody[index] != null)
      {
        num = Mathf.Min(num, data.EquipsInBody[index].dataBase.quality);
      }
      else
      {
        num = 0;
        break;
      }
    }
    return num;
  }

  public static int ComposeHeroId(ActorData data)
  {
    // The hero's name_num is used as an ItemBase key. The first composeID of that item is the
    // hero's compose id, and it is 0 when no ItemBase row exists.
    int dictionaryId = data.mHeroData.name_num;
    return !(TableManager.GetInstance().GetDataByKey(typeof (ItemBase), dictionaryId) is ItemBase dataByKey) ? 0 : dataByKey.composeID[0];
  }

  /// <summary>
  /// Returns 0 when the item converts to false or has no dataBase. Otherwise it returns the first
  /// composeID entry.
  /// </summary>
  public static int ComposeEquipFragmnetID(BagData.Item item) => (bool) item && item.dataBase != null ? item.dataBase.composeID[0] : 0;

  public static Compose ComposeEquip(BagData.Item item)
  {
    if (!(bool) item)
      return null;
    if (item.dataBase == null)
      return null;
    // When isEquip is set, the item's first composeID entry is an item whose own first composeID entry is the
    // compose id, which adds one extra lookup.
    int composeId = item.dataBase.composeID[0];
    if (item.isEquip)
    {
      ItemBase data = TableManager.GetInstance().GetData<ItemBase>(composeId);
      if (data == null)
        return null;
      composeId = data.composeID[0];
    }
    // Returns null when no Compose row exists for the resolved id.
    return TableManager.GetInstance().GetData<Compose>(composeId);
  }

  /// <summary>
  /// Builds a single CSChangeAtt from the non-null entries of atts and returns how many were
  /// packed. Nothing is sent when atts is empty or every entry is null, and the return value is 0
  /// in that case.
  /// </summary>
  public static int UploadPlayerAttribute(
    ObjectList<AttStruct> atts,
    MainToolkit.RecieveNetMsgBrodcast onRecv)
  {
    if (atts.count <= 0)
      return 0;
    string lprint = string.Empty;
    CSChangeAtt packet = PacketDistributed.CreatePacket(MessageID.CSChangeAtt) as CSChangeAtt;
    int num = 0;
    for (int index = 0; index < atts.count; ++index)
    {
      AttStruct attStruct = atts.Get(index);
      if (attStruct != null)
      {
        lprint += $"{(PlayerAttType)attStruct.Id}={attStruct.IntValue};";
        packet.AddPlayerAttArray(attStruct);
        ++num;
      }
    }
    if (num > 0)
      MainToolkit.Toolkit.Request(packet, MessageID.SCChangeAttRet, onRecv);
    return num;
  }

  /// <summary>
  /// Transform counts as unlocked when the TRANSFORM skill in skill set 0 has a level above 0. A
  /// missing skill set or skill entry throws, and the catch logs it and reports locked.
  /// </summary>
  public static bool IsHeroTransformUnlocked(ActorData data)
  {
    bool flag;
    try
    {
      flag = data.GetSkillInfo[0][SkillManager.TRANSFORM].mSkillLevel > 0;
    }
    catch (Exception ex)
    {
      LogManager.GetInstance().LogException(ex.Message, ex, LogManager.ModuleFilter.Default);
      flag = false;
    }
    return flag;
  }

  /// <summary>
  /// Returns false if the transform is already unlocked. Otherwise it needs the hero's
  /// mnQualityLevel to reach VersionHero.transformStar and transformLevel to be at most
  /// ConstInteger(20). A missing VersionHero row ends in the catch and yields false.
  /// </summary>
  public static bool CanUnlockHeroTransform(ActorData data)
  {
    try
    {
      if (data.GetSkillInfo[0][SkillManager.TRANSFORM].mSkillLevel > 0)
        return false;
      VersionHero dataByKey = TableManager.GetInstance().GetDataByKey(typeof (VersionHero), data.mnHeroID) as VersionHero;
      return dataByKey.transformStar <= data.mnQualityLevel && dataByKey.transformLevel <= MainToolkit.ConstInteger(20);
    }
    catch (Exception ex)
    {
      LogManager.GetInstance().LogException(ex.Message, ex, LogManager.ModuleFilter.Default);
      return false;
    }
  }

  /// <summary>
  /// Gives the same result as IsHeroTransformUnlocked, including false when the skill entry is
  /// missing.
  /// </summary>
  public static bool CanlockHeroTransform(ActorData hero)
  {
    try
    {
      if (hero.GetSkillInfo[0][SkillManager.TRANSFORM].mSkillLevel > 0)
        return true;
      return false;
    }
    catch (Exception ex)
    {
      LogManager.GetInstance().LogException(ex.Message, ex, LogManager.ModuleFilter.Default);
      return false;
    }
  }

  /// <summary>
  /// With a null item this returns true for any real slot, which is how callers express "empty this
  /// slot". A real item must have ITEM_TYPE 1, match the actor's job, and target this exact body
  /// type.
  /// </summary>
  public static bool CanHeroMatchEquip(ActorData actor, BagData.Item item, GameDefines.BodyType type)
  {
    if (actor == null)
      return false;
    if (item == null)
      return type != GameDefines.BodyType.none;
    // The item must be of kind 1, its owner field must match the actor's mjobType, and its body type must
    // equal the requested slot.
    return item.dataBase.ITEM_TYPE == 1 && actor.mjobType == item.equipAttribute.equipJob && item.equipAttribute.equipBodyType == type;
  }

  /// <summary>
  /// Applies a whole three-slot loadout given by unique ids. Index i maps to BodyType i + 1. A null
  /// array, a missing entry or an id that is not found becomes null, which empties that slot. Items
  /// that fail CanHeroMatchEquip are skipped and leave their slot unchanged.
  /// </summary>
  public static void ChangeEquipment(ActorData actor, string[] equip)
  {
    if (actor == null)
      return;
    bool flag = false;
    HashSet<ActorData> actorDataSet = new HashSet<ActorData>();
    for (int index = 0; index < 3; ++index)
    {
      BagData.Item itemByUniqueId = null;
      if (equip != null && index < equip.Length)
        itemByUniqueId = BagData.Instance.FindEquipmentByUniqueID(equip[index]);
      GameDefines.BodyType type = (GameDefines.BodyType) (index + 1);
      if (HeroToolkit.CanHeroMatchEquip(actor, itemByUniqueId, type))
      {
        // If the item is already worn by this actor, nothing changes for this slot. A null item
        // gives a null owner, so the slot is cleared below.
        ActorData actorData = itemByUniqueId == null ? null : itemByUniqueId.EquipOwner;
        if (actorData != actor)
        {
          if (actorData != null)
          {
            // The previous wearer loses the item from the same slot index, because the body type
            // fixes the slot. That wearer is refreshed once after the loop, even when it loses
            // several items.
            actorData.EquipsInBody[index] = null;
            if (!actorDataSet.Contains(actorData))
              actorDataSet.Add(actorData);
          }
          BagData.Item itema = actor.EquipsInBody[index];
          if (itema != itemByUniqueId)
          {
            if (itema != null)
            {
              // The outgoing item is detached and the bag is notified before the new item takes
              // the slot, so the item never shows two owners.
              itema.ModifyEquipHero(null);
              BagData.Instance.NotifyItemEquipChanged(itema);
            }
            actor.EquipsInBody[index] = itemByUniqueId;
            if ((bool) itemByUniqueId)
              itemByUniqueId.ModifyEquipHero(actor);
            flag = true;
          }
        }
      }
    }
    // notify runs even when nothing changed. Force reset and the HeroManager notification happen
    // only if some slot actually changed.
    actor.notify(-1);
    if (flag)
    {
      actor.ResetForce();
      HeroManager.NotifyHeroChanged(actor, HeroDataType.equip);
    }
    // Heroes that gave up items get the same refresh as the actor. A set is used, so each is
    // refreshed once.
    foreach (ActorData actorData in actorDataSet)
    {
      actorData.ResetForce();
      actorData.notify(-1);
      HeroManager.NotifyHeroChanged(actorData, HeroDataType.equip);
    }
  }

  /// <summary>
  /// A team may hold at most one Tank and up to four heroes of any other job.
  /// </summary>
  public static int TeamHeroLimit(JobType job) => job == JobType.Tank ? 1 : 4;

  public static void ChangeEquipment(ActorData actor, BagData.Item item)
  {
    if (actor == null || item == null)
      return;
    // The slot comes from the item's own body type, so the item always goes into the slot it is
    // made for.
    HeroToolkit.ChangeEquipment(actor, item, item.equipAttribute.equipBodyType);
  }

  /// <summary>
  /// Equips one item into one slot, or empties the slot when item is null. If the item is worn by
  /// another hero, that hero's slot is emptied first through a recursive call with a null item.
  /// That call passes the match check and sends that hero's notifications.
  /// </summary>
  public static void ChangeEquipment(ActorData actor, BagData.Item item, GameDefines.BodyType type)
  {
    if (!HeroToolkit.CanHeroMatchEquip(actor, item, type))
      return;
    if ((bool) item)
    {
      ActorData actor1 = item.EquipOwner;
      // Re-equipping an item on its current owner is a no-op and sends no notifications.
      if (actor1 == actor)
        return;
      if (actor1 != null)
        HeroToolkit.ChangeEquipment(actor1, null, item.equipAttribute.equipBodyType);
    }
    // BodyType values start at 1, so the slot index is type - 1.
    BagData.Item itema = actor.EquipsInBody[(int) type - 1];
    if (itema == item)
      return;
    if ((bool) itema)
    {
      itema.ModifyEquipHero(null);
      BagData.Instance.NotifyItemEquipChanged(itema);
    }
    actor.EquipsInBody[(int) type - 1] = item;
    if ((bool) item)
      item.ModifyEquipHero(actor);
    // Recomputes fight attributes before notifying, so listeners see the new numbers.
    actor.UpdateFightAttribute();
    actor.notify(-1);
    HeroManager.NotifyHeroChanged(actor, HeroDataType.equip);
  }

  /// <summary>
  /// Checks gold and the bag against compose costs and builds a five-slot take list. Slots 0..3
  /// mirror the input slots. Slot 4 holds item 510, used only to cover a shortfall in input slot 1.
  /// It returns false as soon as gold or any other slot is short, and materials may then be partly
  /// filled.
  /// </summary>
  public static bool GetComposeCost(
    BagData.Item[] _materials,
    int _cost,
    out BagData.Item[] materials,
    out int cost)
  {
    materials = new BagData.Item[5];
    // cost is passed through unchanged. The out form lets callers chain it with CheckCompose's
    // money.
    cost = _cost;
    if ((int) PlayerManager.GetInstance().PlayerGold < _cost)
      return false;
    for (int index = 0; index < _materials.Length; ++index)
    {
      BagData.Item material = _materials[index];
      if (material != null)
      {
        // The bag is counted by the material's DropID, not by the item's own id.
        int num = BagData.Instance.CountItem(material.dataBase.DropID);
        if ((int) material.Count > num)
        {
          if (index == 1)
          {
            // Only slot 1 may be topped up from item 510. For example, a need of 10 with 6 in the
            // bag and 5 of item 510 gives slot 1 = 6 and slot 4 = 4. With only 3 of item 510, 6 +
            // 3 < 10 and the result is false.
            int num1 = BagData.Instance.CountItem(510);
            if (num1 + num < (int) material.Count)
              return false;
            materials[index] = new BagData.Item(_materials[index].dataBase.DropID);
            materials[index].Count = (MyInt) num;
            materials[4] = new BagData.Item(510);
            materials[4].Count = (MyInt) ((int) material.Count - num);
          }
          else
            return false;
        }
        else
        {
          materials[index] = new BagData.Item(_materials[index].dataBase.DropID);
          materials[index].Count = material.Count;
        }
      }
    }
    return true;
  }

  /// <summary>
  /// Sums the costs for one compose step into four fixed slots that match the Column1/Column3/Column5/Column7 item
  /// columns. A slot stays null when its total is zero. It returns false for a null compose or an
  /// out-of-range step.
  /// </summary>
  public static bool CheckCompose(Compose compose, out BagData.Item[] costs, out int money)
  {
    costs = new BagData.Item[4];
    money = 0;
    bool flag1 = false;
    bool flag2 = compose != null;
    if (flag2)
    {
      // Compose types other than 1 and 3 charge only step 0. Type 3 also stays at step 0.
      int index = 0;
      if (compose.Column10 == 1)
      {
        // For an owned hero the step index is its current mnQualityLevel value and only that step is charged.
        if (HeroManager.GetInstance().m_Heros.ContainsKey(compose.Column11))
        {
          ActorData unlockedActor = HeroManager.GetInstance().GetUnlockedActor(compose.Column11);
          index = unlockedActor.mnQualityLevel;
        }
        else
        {
          // For a hero not yet owned the index is star - 1 and flag1 makes the loop charge every
          // step from 0. For example, star 3 sums steps 0, 1 and 2.
          if (TableManager.GetInstance().GetData<HeroBase>(compose.Column11) is HeroBase data)
            index = data.star - 1;
          flag1 = true;
        }
      }
      else if (compose.Column10 == 3)
      {
        // Type 3 is affordable only while its hero is not unlocked or has heroCittaLv 0. Otherwise the
        // costs are still summed, but false is returned.
        CittaBase data = TableManager.GetInstance().GetData<CittaBase>(compose.Column11);
        // For type 3 the CittaBase row's Column13 holds the hero id. A missing CittaBase row
        // throws here.
        int heroId = data.Column13;
        ActorData unlockedActor = HeroManager.GetInstance().GetUnlockedActor(heroId);
        if (unlockedActor == null)
          flag2 = true;
        else if (unlockedActor.heroCittaLv == 0)
          flag2 = true;
        else
          flag2 = false;
      }
      // A step past the end of Column9 means no such step exists. costs stay all null, money stays
      // 0, and the result is false.
      if (index < compose.Column9.Length)
      {
        int[] numArray = new int[4];
        // Column9 holds gold per step. Columns 2, 4, 6 and 8 hold per-step counts for the items in
        // Columns 1, 3, 5 and 7. For example, an owned hero at quality 2 charges step 2 only,
        // while an unowned star-3 hero charges steps 0..2 combined.
        for (int index1 = flag1 ? 0 : index; index1 <= index; ++index1)
        {
          money += compose.Column9[index1];
          numArray[0] += compose.Column2[index1];
          numArray[1] += compose.Column4[index1];
          numArray[2] += compose.Column6[index1];
          numArray[3] += compose.Column8[index1];
        }
        if (numArray[0] > 0)
        {
          costs[0] = new BagData.Item(compose.Column1);
          costs[0].Count = (MyInt) numArray[0];
        }
        else
          costs[0] = null;
        if (numArray[1] > 0)
        {
          costs[1] = new BagData.Item(compose.Column3);
          costs[1].Count = (MyInt) numArray[1];
        }
        else
          costs[1] = null;
        if (numArray[2] > 0)
        {
          costs[2] = new BagData.Item(compose.Column5);
          costs[2].Count = (MyInt) numArray[2];
        }
        else
          costs[2] = null;
        if (numArray[3] > 0)
        {
          costs[3] = new BagData.Item(compose.Column7);
          costs[3].Count = (MyInt) numArray[3];
        }
        else
          costs[3] = null;
      }
      else
        flag2 = false;
    }
    return flag2;
  }

  public static bool CheckCompose(int composeid, out BagData.Item[] costs, out int money)
  {
    // An unknown id gives a null Compose, which CheckCompose turns into false with empty costs.
    Compose dataByKey = TableManager.GetInstance().GetDataByKey(typeof (Compose), composeid) as Compose;
    return HeroToolkit.CheckCompose(dataByKey, out costs, out money);
  }

  /// <summary>
  /// Needs gold &gt;= money and, for each non-null material, a bag count by DropID of at least its
  /// Count. A null materials array checks gold only.
  /// </summary>
  public static bool IsItemOrCoinEnough(int money, BagData.Item[] materials) => (int) PlayerManager.GetInstance().PlayerGold >= money && (materials == null || materials.All<BagData.Item>(m => !(bool)m || DataManager.Instance.bagData.CountItem(m.dataBase.DropID) >= (int)m.Count));

  /// <summary>
  /// Asks the server for the current values of the listed player attributes. The SCSyncAttRet reply
  /// goes to func. An empty list sends nothing.
  /// </summary>
  public static void SyncPlayerAtt(MainToolkit.RecieveNetMsgBrodcast func, params PlayerAttType[] types)
  {
    if (types.Length == 0)
      return;
    CSSyncAtt packet = PacketDistributed.CreatePacket(MessageID.CSSyncAtt) as CSSyncAtt;
    for (int index = 0; index < types.Length; ++index)
      packet.AddPlayerAttIDArray((int) types[index]);
    MainToolkit.Toolkit.Request(packet, MessageID.SCSyncAttRet, func);
  }

  /// <summary>
  /// Combines player attribute ids, hero attribute ids and hero ids into one CSSyncAtt. Null arrays
  /// are skipped. The result is null when every array is null or empty, so callers can skip
  /// sending.
  /// </summary>
  public static CSSyncAtt PackageSyncAttrs(
    PlayerAttType[] types,
    HeroAttType[] atts,
    int[] heroids)
  {
    bool flag = false;
    CSSyncAtt packet = PacketDistributed.CreatePacket(MessageID.CSSyncAtt) as CSSyncAtt;
    if (types != null)
    {
      flag |= types.Length > 0;
      for (int index = 0; index < types.Length; ++index)
        packet.AddPlayerAttIDArray((int) types[index]);
    }
    if (atts != null)
    {
      flag |= atts.Length > 0;
      for (int index = 0; index < atts.Length; ++index)
        packet.AddHeroAttIDArray((int) atts[index]);
    }
    if (heroids != null)
    {
      flag |= heroids.Length > 0;
      for (int index = 0; index < heroids.Length; ++index)
        packet.AddHeroIDArray(heroids[index]);
    }
    return !flag ? null : packet;
  }

  public static CSSyncAtt PackageSyncAttrs(PlayerAttType[] types) => HeroToolkit.PackageSyncAttrs(types, null, null);

  public static void DownloadAttribute(PlayerAttType[] types) => HeroToolkit.DownloadAttribute(types, null, null);

  public static void DownloadAttribute(PlayerAttType[] types, HeroAttType[] atts, int[] heroids)
  {
    CSSyncAtt packet = HeroToolkit.PackageSyncAttrs(types, atts, heroids);
    if (packet == null)
      return;
    // Sent without a reply handler, unlike SyncPlayerAtt, so any response is handled elsewhere.
    NetworkManager.Instance.SendToGameServer(10305, packet);
  }

  /// <summary>
  /// Fills an experience bar. At or above the level cap the bar is full and both numbers are 0.
  /// Otherwise max is heroExp from the LevelUp row for the level, read as at least 1, and nowExp is
  /// capped at max. For example, heroExp 200 with 50 exp gives 0.25, and with 250 exp gives 1.
  /// </summary>
  public static void HasHeroExpInfo(ActorData data, out float progress, out int nowExp, out int max)
  {
    if ((int) data.mHeroNextLv >= MainToolkit.ConstInteger(26))
    {
      progress = 1f;
      nowExp = 0;
      max = 0;
    }
    else
    {
      LevelUp keyDictionary = TableManager.GetInstance().GetDataByKey(typeof (LevelUp), Mathf.Max(1, (int) data.mHeroNextLv)) as LevelUp;
      max = keyDictionary.heroExp;
      nowExp = Mathf.Min(data.mnExpNum, max);
      progress = nowExp / (float) max;
    }
  }

  /// <summary>
  /// With next false this is an exact lookup. With next true, a missing row falls back downward.
  /// For example, lv 30 with no row 30 but a row 29 returns row 29. The walk stops after trying
  /// level 0, so it returns row 0 or null.
  /// </summary>
  public static LevelUp FindLevel(int lv, bool next)
  {
    LevelUp data;
    for (data = TableManager.GetInstance().GetData<LevelUp>(lv); data == null && next && lv > 0; data = TableManager.GetInstance().GetData<LevelUp>(lv))
      --lv;
    return data;
  }

  /// <summary>
  /// The level is clamped to the cap first, so levels past the cap read the cap's row. It returns 0
  /// when no row exists.
  /// </summary>
  public static int LookUpHeroUpgradeExp(int cur) => !(TableManager.GetInstance().GetDataByKey(typeof (LevelUp), Mathf.Min(cur, MainToolkit.ConstInteger(26))) is LevelUp dataByKey) ? 0 : dataByKey.heroExp;

  public static int SetPlayerAttribute(AttStruct att, bool notify) => HeroToolkit.SetPlayerAttribute(att, notify, null);

  /// <summary>
  /// Routes an attribute by id range. Below 100000 it becomes a PlayerProperty. 100000-100999 goes
  /// to member attributes and 101000-101999 to gang attributes. Higher ids are matched by enum. It
  /// returns the change in value, and 0 for an id that is not handled. notify is only used in the
  /// SDK call.
  /// </summary>
  public static int SetPlayerAttribute(AttStruct att, bool notify, string lprint)
  {
    if (att.Id < 100000)
    {
      PlayerProperty playerProperty = new PlayerProperty(att);
      // The SDK report fires only when a log label is supplied, so the overload without lprint
      // never reports.
      if (!string.IsNullOrEmpty(lprint))
        SDKManager.OnSetPlayerAtt(playerProperty, notify, lprint);
      return playerProperty.chgValue;
    }
    if (att.Id < 101000)
      return ElviTix.Sociaty.SociatyManager.SetMemberAttribute(att);
    if (att.Id < 102000)
      return ElviTix.Sociaty.SociatyManager.SetGangAttribute(att);
    switch ((PlayerAttType) att.Id)
    {
      case PlayerAttType.haoTianToken:
        int oldy = OperateActivityManager.instance.haoTianToken;
        OperateActivityManager.instance.haoTianToken = att.IntValue;
        // the HaoTian window counts the tokens again on this attribute's change
        PlayerManager.GetInstance().NotifyValueChanged(att.Id);
        // Returns the delta. For example, tokens going from 5 to 12 return 7.
        return att.IntValue - oldy;
    }
    return 0;
  }

  public static float GetEquipValue1(
    HeroAttType attType,
    int baseValue,
    int lv,
    int quality,
    int pos)
  {
    EquipmentGrow keyDictionary = TableManager.GetInstance().GetDataByKey(typeof (EquipmentGrow), (int) attType) as EquipmentGrow;
    // pos is 1-based and indexes the per-position Range and Value arrays, so pos 0 or a pos past
    // the arrays' length throws.
    int num = keyDictionary.Range[pos - 1];
    float factor = keyDictionary.Value[pos - 1];
    // Example: base 10, lv 5, factor 2, Range 3 and quality 3 give 10 * 5 * 2 * 3 * (3 * 0.5 + 0.5)
    // = 600. Quality 1 gives a multiplier of 1.
    return baseValue * lv * factor * num * (quality * 0.5f + 0.5f);
  }

  /// <summary>
  /// Scales the attack input by the effective damage from GetEDPS1, the quality multiplier (quality
  /// * 0.5 + 0.5), and the row's per-position Operation. For example, quality 3 gives a multiplier
  /// of 2.
  /// </summary>
  public static float GetEquipValue2(HeroAttType attType, int attack, int lv, int quality, int pos) => attack * HeroToolkit.GetEDPS1(lv, pos) * (quality * 0.5f + 0.5f) * (TableManager.GetInstance().GetDataByKey(typeof (EquipmentGrow), (int) attType) as EquipmentGrow).Operation[pos - 1];

  public static float GetEquipValue3(
    HeroAttType attType,
    int defence,
    int lv,
    int quality,
    int pos)
  {
    // Same as GetEquipValue2 scaled by GameDefines.EQUIP_DEFENCE_FACTOR.
    return (float) HeroToolkit.GetEquipValue2(attType, defence, lv, quality, pos) * GameDefines.EQUIP_DEFENCE_FACTOR;
  }

  public static float GetEDPS1(int lv, int pos)
  {
    float standardAttack = HeroToolkit.GetStandardAttack(lv, pos);
    float standardDefend = HeroToolkit.GetStandardDefend(lv, pos);
    // Attack is reduced by the defence share def / (def + DEFEND_LEVEL_FACTOR * lv). For example, def 100, DEFEND_LEVEL_FACTOR 10
    // and lv 10 keep half the attack.
    return standardAttack * (float) (1.0 - (double) standardDefend / ((double) standardDefend + GameDefines.DEFEND_LEVEL_FACTOR * (double) lv));
  }

  public static float GetStandardAttack(int lv, int quality)
  {
    EquipmentGrow dataByKey = TableManager.GetInstance().GetDataByKey(typeof (EquipmentGrow), 110003) as EquipmentGrow;
    // Operation is stored in hundredths, so it is divided by 100 before being multiplied by lv and Range.
    // Rows 110003 and 110011 supply the reference attack and defence.
    return (float) ((double) (dataByKey.Operation[quality - 1] / 100f) * lv * dataByKey.Range[quality - 1]);
  }

  /// <summary>
  /// Same formula as GetStandardAttack on the defence row. For example, Operation 250, lv 10 and
  /// Range 4 give 2.5 * 10 * 4 = 100. The second argument is used only as a 1-based array index.
  /// </summary>
  public static float GetStandardDefend(int lv, int quality)
  {
    EquipmentGrow dataByKey = TableManager.GetInstance().GetDataByKey(typeof (EquipmentGrow), 110011) as EquipmentGrow;
    return (float) ((double) (dataByKey.Operation[quality - 1] / 100f) * lv * dataByKey.Range[quality - 1]);
  }

  /// <summary>
  /// Picks a formula by attribute: parry_value_9 uses the defence formula, hp_25 the attack-based
  /// one, and every other type the base formula. The result is multiplied by 0.0001. When toFight
  /// is set, the value is adjusted for combat, as described below.
  /// </summary>
  public static float GetHeroEquipAttribute(
    HeroAttType attType,
    int baseValue,
    int lv,
    int pos,
    int quality,
    bool toFight = false)
  {
    float heroEquipAttribute = 0.0f;
    switch (attType)
    {
      case HeroAttType.hero_none:
        // hero_none contributes nothing and makes no table lookup.
        heroEquipAttribute = 0.0f;
        break;
      case HeroAttType.parry_value_9:
        heroEquipAttribute = HeroToolkit.GetEquipValue3(attType, baseValue, lv, pos, quality) * 0.0001f;
        break;
      case HeroAttType.hp_25:
        heroEquipAttribute = HeroToolkit.GetEquipValue2(attType, baseValue, lv, pos, quality) * 0.0001f;
        break;
      default:
        heroEquipAttribute = HeroToolkit.GetEquipValue1(attType, baseValue, lv, pos, quality) * 0.0001f;
        break;
    }
    if (toFight)
    {
      switch (attType)
      {
        case HeroAttType.cri_pro_1:
        case HeroAttType.cri_hurt_2:
        case HeroAttType.hurt_boost_7:
        case HeroAttType.toughness_8:
        case HeroAttType.parry_pro_10:
        case HeroAttType.miss_pro_13:
        case HeroAttType.quick_14:
        case HeroAttType.healed_26:
        case HeroAttType.blood_27:
        case HeroAttType.mp_recover_30:
        case HeroAttType.mp_save_31:
        case HeroAttType.mp_32:
        case HeroAttType.max_mp_35:
          // This first group is rescaled by the player level through FixEquipAttr2.
          heroEquipAttribute = HeroToolkit.FixEquipAttr2(heroEquipAttribute);
          break;
        case HeroAttType.patt_3:
        case HeroAttType.matt_4:
        case HeroAttType.normal_skill_effect_5:
        case HeroAttType.finish_skill_effect_6:
        case HeroAttType.parry_value_9:
        case HeroAttType.pdef_11:
        case HeroAttType.mdef_12:
        case HeroAttType.att_light_15:
        case HeroAttType.att_fire_16:
        case HeroAttType.att_nature_17:
        case HeroAttType.att_dark_18:
        case HeroAttType.att_ice_19:
        case HeroAttType.def_light_20:
        case HeroAttType.def_fire_21:
        case HeroAttType.def_nature_22:
        case HeroAttType.def_dark_23:
        case HeroAttType.def_ice_24:
        case HeroAttType.hp_25:
        case HeroAttType.attack_36:
        case HeroAttType.def_37:
          // This second group passes through FixEquipAttr1, which returns the gain unchanged.
          heroEquipAttribute = HeroToolkit.FixEquipAttr1(heroEquipAttribute);
          break;
        default:
          // Any type outside both groups becomes 0 for combat. For example, hitrate_pro_39 keeps
          // its display value but gives 0 when toFight is set.
          heroEquipAttribute = 0.0f;
          break;
      }
    }
    return heroEquipAttribute;
  }

  /// <summary>
  /// Applies server hero attributes to an unlocked hero. Heroes that are not unlocked are ignored.
  /// notify is true only for the last entry, so ResetForce runs once per message.
  /// </summary>
  public static void UpdateHeroAttribute(HeroAtt heroatt)
  {
    ActorData unlockedActor = HeroManager.GetInstance().GetUnlockedActor(heroatt.HeroID);
    if (unlockedActor == null)
      return;
    for (int index = 0; index < heroatt.AttArrayCount; ++index)
      HeroToolkit.SetHeroAttribute(unlockedActor, heroatt.AttArray[index], index == heroatt.AttArrayCount - 1);
    // Fight attributes are recomputed even when AttArray is empty.
    unlockedActor.UpdateFightAttribute();
  }

  /// <summary>
  /// Identity. It marks the attribute group that needs no level scaling.
  /// </summary>
  private static float FixEquipAttr1(float gain) => gain;

  /// <summary>
  /// Scales a gain by GameDefines.EQUIP_ATTR_LEVEL_FACTOR divided by the player's level.
  /// </summary>
  private static float FixEquipAttr2(float gain) => gain * GameDefines.EQUIP_ATTR_LEVEL_FACTOR / (int)PlayerManager.GetInstance().PlayerLevel;

  /// <summary>
  /// Writes one server attribute into the matching ActorData field. hero_skillLevel takes the
  /// string value, and the other cases take the int. Unlisted ids change nothing but still trigger
  /// ResetForce when notify is set.
  /// </summary>
  public static void SetHeroAttribute(ActorData hero, AttStruct att, bool notify)
  {
    if (hero == null)
      return;
    switch ((HeroAttType) att.Id)
    {
      case HeroAttType.hero_exp:
        hero.mnExpNum = att.IntValue;
        break;
      case HeroAttType.hero_lv:
        hero.mHeroNextLv = (MyInt) att.IntValue;
        break;
      case HeroAttType.hero_star:
        hero.mnQualityLevel = att.IntValue;
        break;
      case HeroAttType.hero_skillpoint:
        hero.mSoulScore = att.IntValue;
        break;
      case HeroAttType.hero_skillLevel:
        hero.ResetTalentSkill(att.StrValue);
        break;
      case HeroAttType.hero_starMap:
        hero.mnStarLevel = att.IntValue;
        break;
    }
    if (!notify)
      return;
    hero.ResetForce();
  }

  /// <summary>
  /// Sums the chosen field over the given rows of mFightAttribute. With no levels the sum is 0. Elemental attack
  /// and defence types add the generic matt or mdef value to each element.
  /// </summary>
  public static float GetAttribute(ActorData hero, HeroAttType attType, params int[] levels)
  {
    if (hero == null)
      return 0.0f;
    float attribute = 0.0f;
    // Each entry in levels is an index into mFightAttribute. For example, levels {0, 2} sum rows 0
    // and 2. attack_36 and def_37 average the physical and magic values of each row.
    switch (attType)
    {
      case HeroAttType.cri_pro_1:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].cri_pro;
        break;
      case HeroAttType.cri_hurt_2:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].cri_hurt;
        break;
      case HeroAttType.patt_3:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].patt;
        break;
      case HeroAttType.matt_4:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].matt;
        break;
      case HeroAttType.normal_skill_effect_5:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].normal_skill_pro;
        break;
      case HeroAttType.finish_skill_effect_6:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].finish_skill_pro;
        break;
      case HeroAttType.hurt_boost_7:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].penetrate;
        break;
      case HeroAttType.toughness_8:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].anti_penetrate;
        break;
      case HeroAttType.parry_value_9:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].parry_number;
        break;
      case HeroAttType.parry_pro_10:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].parry_pro;
        break;
      case HeroAttType.pdef_11:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].pdef;
        break;
      case HeroAttType.mdef_12:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].mdef;
        break;
      case HeroAttType.miss_pro_13:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].miss_pro;
        break;
      case HeroAttType.quick_14:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].quick;
        break;
      case HeroAttType.att_light_15:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].att_light + (float) hero.mFightAttribute[levels[index]].matt;
        break;
      case HeroAttType.att_fire_16:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].att_fire + (float) hero.mFightAttribute[levels[index]].matt;
        break;
      case HeroAttType.att_nature_17:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].att_nature + (float) hero.mFightAttribute[levels[index]].matt;
        break;
      case HeroAttType.att_dark_18:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].att_dark + (float) hero.mFightAttribute[levels[index]].matt;
        break;
      case HeroAttType.att_ice_19:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].att_ice + (float) hero.mFightAttribute[levels[index]].matt;
        break;
      case HeroAttType.def_light_20:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].def_light + (float) hero.mFightAttribute[levels[index]].mdef;
        break;
      case HeroAttType.def_fire_21:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].def_fire + (float) hero.mFightAttribute[levels[index]].mdef;
        break;
      case HeroAttType.def_nature_22:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].def_nature + (float) hero.mFightAttribute[levels[index]].mdef;
        break;
      case HeroAttType.def_dark_23:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].def_dark + (float) hero.mFightAttribute[levels[index]].mdef;
        break;
      case HeroAttType.def_ice_24:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].def_ice + (float) hero.mFightAttribute[levels[index]].mdef;
        break;
      case HeroAttType.hp_25:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].hp;
        break;
      case HeroAttType.healed_26:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].health;
        break;
      case HeroAttType.blood_27:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].blood;
        break;
      case HeroAttType.mp_recover_30:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].mp_recover;
        break;
      case HeroAttType.mp_save_31:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].mp_save;
        break;
      case HeroAttType.mp_32:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].mp;
        break;
      case HeroAttType.max_mp_35:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].max_mp;
        break;
      case HeroAttType.cur_mp:
        // cur_mp, cur_hp_percent and the hero_* types return at once and ignore levels.
        return (float) hero.GetMp();
      case HeroAttType.cur_hp_percent:
        // Current HP as a fraction of row 0's HP, in units of 1/10000. For example, 300 of 1200
        // gives 2500.
        return (float) hero.GetHp() / (float) hero.mFightAttribute[0].hp * 10000f;
      case HeroAttType.attack_36:
        for (int index = 0; index < levels.Length; ++index)
          attribute += ((float) hero.mFightAttribute[levels[index]].patt + (float) hero.mFightAttribute[levels[index]].matt) * 0.5f;
        break;
      case HeroAttType.def_37:
        for (int index = 0; index < levels.Length; ++index)
          attribute += ((float) hero.mFightAttribute[levels[index]].pdef + (float) hero.mFightAttribute[levels[index]].mdef) * 0.5f;
        break;
      case HeroAttType.hitrate_pro_39:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].hitrate_pro;
        break;
      case HeroAttType.pre_pro_40:
        for (int index = 0; index < levels.Length; ++index)
          attribute += (float) hero.mFightAttribute[levels[index]].pre_pro;
        break;
      case HeroAttType.hero_exp:
        return hero.mnExpNum;
      case HeroAttType.hero_lv:
        return (int)hero.mHeroNextLv;
      case HeroAttType.hero_star:
        return hero.mnQualityLevel;
      default:
        // An unsupported type is logged with the hero's name and yields 0.
        LogManager.GetInstance().LogError(hero.mStrName + " 不支持属性类型:" + attType, LogManager.ModuleFilter.Default);
        break;
    }
    return attribute;
  }

  /// <summary>
  /// Sums the rounded-up nForce of each unlocked hero in the list, plus the pet artifact's BVal
  /// when petid is found. For example, forces 100.2 and 50.5 give 101 + 51 = 152. Ids that are not
  /// unlocked add nothing.
  /// </summary>
  public static int TheHeroTeamForce(List<int> teamList, int petid = 0, bool resetForce = true)
  {
    int num1 = 0;
    for (int index = teamList.Count - 1; index >= 0; --index)
    {
      ActorData unlockedActor = HeroManager.GetInstance().GetUnlockedActor(teamList[index]);
      if (unlockedActor != null)
      {
        // With resetForce, each hero's force is recomputed before it is read. Otherwise the stored
        // value is used as is.
        if (resetForce)
          unlockedActor.ResetForce();
        num1 += Mathf.CeilToInt(unlockedActor.nForce);
      }
    }
    PetData petById = PetManager.GetInstance().FindPet(petid);
    if (petById != null)
      num1 += Mathf.CeilToInt(petById.artifact.ArtifactAttr.BVal);
    return num1;
  }

  /// <summary>
  /// Raw sum of all seven defence fields. Unlike GetFigthAttValue, the elemental defences are not
  /// combined with mdef here.
  /// </summary>
  public static float DefenceOf(ActorData.FightAttribute fatt)
  {
    return (float) fatt.pdef + (float) fatt.def_nature + (float) fatt.mdef + (float) fatt.def_light + (float) fatt.def_ice + (float) fatt.def_fire + (float) fatt.def_dark;
  }

  /// <summary>
  /// Raw sum of all seven attack fields, with no averaging or element-plus-matt mixing.
  /// </summary>
  public static float AttackOf(ActorData.FightAttribute fatt)
  {
    return (float) fatt.att_dark + (float) fatt.att_fire + (float) fatt.att_ice + (float) fatt.att_light + (float) fatt.matt + (float) fatt.att_nature + (float) fatt.patt;
  }

  /// <summary>
  /// Only equipment has a force. Other items and null give 0.
  /// </summary>
  public static float EquipForce(BagData.Item item) => item != null && item.isEquip ? item.TheForce : 0.0f;

  public static float TheHeroForce(ActorData data) => HeroToolkit.DebugHeroForce(data);

  /// <summary>
  /// Returns the stored nForce without recomputing it. It is 0 for a null actor.
  /// </summary>
  public static float DebugHeroForce(ActorData data) => data == null ? 0.0f : data.nForce;

  public static bool CheckHeroStarMapActive(ActorData act)
  {
    // The whole star-map check is gated by a function flag. When the flag is missing, no tips are
    // touched and the result is false.
    if (!PlayerManager.GetInstance().HasAnyFunc(16777216U))
      return false;
    int nextStarId = StarMapManager.GetNextStarId(act);
    // CheckLevelUp returning 0 means the next star can be taken. The same result is stored under
    // both the StarMap and the CanStarMap tip keys.
    int num = StarMapManager.CheckLevelUp(act, nextStarId, true) == 0 ? 1 : 0;
    TipManager.SetTip($"Hero.{act.mnHeroID}.StarMap", num != 0);
    int flag = StarMapManager.CheckLevelUp(act, nextStarId, true) == 0 ? 1 : 0;
    TipManager.SetTip($"Hero.{act.mnHeroID}.CanStarMap", flag != 0);
    return flag != 0;
  }

  public static void CheckAllHerosStarMapActive()
  {
    if (!PlayerManager.GetInstance().HasAnyFunc(16777216U))
      return;
    // Refreshes star-map tips for every owned hero. No result is collected.
    foreach (ActorData actorData in HeroManager.GetInstance().m_Heros.Values)
      HeroToolkit.CheckHeroStarMapActive(actorData);
  }

  public static bool IsCanAllHerosStarMapUp()
  {
    foreach (ActorData actorData in HeroManager.GetInstance().m_Heros.Values)
    {
      // Stops at the first hero in the bag that can advance. Heroes not in the bag are never
      // checked, and heroes after the stop keep their old tips.
      if (HeroManager.GetInstance().bag.Contains(actorData.mnHeroID) && HeroToolkit.CheckHeroStarMapActive(actorData))
        return true;
    }
    return false;
  }

  /// <summary>
  /// True only when the level is between 1 and cap - 1, exp reaches the upgrade threshold, and the
  /// bag holds enough of item 501 for the row's soulJadeCost. For example, lv 10, threshold 500,
  /// exp 600, soulJadeCost 3 and 2 in the bag give false. No tip is set.
  /// </summary>
  public static bool CheckHeroLevelUp(ActorData data)
  {
    if (data == null)
      return false;
    int num1 = MainToolkit.ConstInteger(26);
    int num2 = (int) data.mHeroNextLv < num1 ? 1 : 0;
    if ((int) data.mHeroNextLv <= 0)
      num2 = 0;
    if (num2 != 0)
      num2 = data.mnExpNum < HeroToolkit.LookUpHeroUpgradeExp((int) data.mHeroNextLv) ? 0 : 1;
    if (num2 != 0)
    {
      LevelUp data1 = TableManager.GetInstance().GetData<LevelUp>(HeroToolkit.FixHeroLv((int) data.mHeroNextLv));
      num2 = data1 == null ? 0 : (BagData.Instance.CountItem(501) >= data1.soulJadeCost ? 1 : 0);
    }
    return num2 != 0;
  }

  public static void CheckAllHerosLevelUp()
  {
    foreach (ActorData actorData in HeroManager.GetInstance().m_Heros.Values)
      HeroToolkit.CheckHeroLevelUp(actorData);
  }

  public static bool CheckHeroEvolution(ActorData act)
  {
    if (act == null)
      return false;
    // The compose row is found through the hero's item entry. A hero without one gives compose id
    // 0, which CheckCompose turns into false.
    int composeid = HeroToolkit.ComposeHeroId(act);
    BagData.Item[] costs;
    int money;
    bool flag = HeroToolkit.CheckCompose(composeid, out costs, out money);
    // CheckCompose only sums the costs. GetComposeCost then confirms gold and materials, including
    // the item 510 top-up.
    if (flag)
      flag = HeroToolkit.GetComposeCost(costs, money, out BagData.Item[] _, out money);
    TipManager.SetTip($"Hero.{act.mnHeroID}.Evolution", flag);
    return flag;
  }

  public static bool CheckHeroCapacity(ActorData act)
  {
    if (act == null)
      return false;
    HeroBase data = TableManager.GetInstance().GetData<HeroBase>(act.mnHeroID);
    // Both lists are stored as strings and converted with GHelper.toIntArray. A hero with an empty
    // delegateProperty list returns false before the constant is read.
    int[] intArray1 = GHelper.toIntArray(data.delegateProperty);
    if (intArray1.Length < 1)
      return false;
    int[] intArray2 = GHelper.toIntArray(TableManager.GetInstance().GetData<ConstDefinition>(211).Column3);
    List<int> list = new List<int>();
    list.AddRange(intArray1);
    List<int> collection = new List<int>();
    collection.AddRange(intArray2);
    // True when any id in the hero's delegateProperty list also appears in constant 211.
    return list.Intersect<int>(collection).ToList<int>().Count > 0;
  }

  /// <summary>
  /// Same test as CheckHeroCapacity, against constant 210 instead of 211.
  /// </summary>
  public static bool CheckHeroOccupy(ActorData act)
  {
    if (act == null)
      return false;
    HeroBase data = TableManager.GetInstance().GetData<HeroBase>(act.mnHeroID);
    int[] intArray1 = GHelper.toIntArray(data.delegateProperty);
    if (intArray1.Length < 1)
      return false;
    int[] intArray2 = GHelper.toIntArray(TableManager.GetInstance().GetData<ConstDefinition>(210).Column3);
    List<int> list = new List<int>();
    list.AddRange(intArray1);
    List<int> collection = new List<int>();
    collection.AddRange(intArray2);
    return list.Intersect<int>(collection).ToList<int>().Count > 0;
  }

  /// <summary>
  /// Returns true at the first hero in the bag that can evolve. That call also sets the hero's
  /// Evolution tip, so tips for heroes after it are not refreshed.
  /// </summary>
  public static bool CheckAllHerosUpgrade()
  {
    bool flag = false;
    foreach (ActorData actorData in HeroManager.GetInstance().m_Heros.Values)
    {
      if (HeroManager.GetInstance().bag.Contains(actorData.mnHeroID))
      {
        flag = HeroToolkit.CheckHeroEvolution(actorData);
        if (flag)
          return flag;
      }
    }
    return flag;
  }

  public static bool CheckHeroEvolution(
    ActorData act,
    out BagData.Item[] costs,
    out BagData.Item[] cost_20,
    out int money)
  {
    // A null actor still gets arrays of the expected sizes (4 and 5), so callers can index them
    // without null checks.
    if (act == null)
    {
      costs = new BagData.Item[4];
      cost_20 = new BagData.Item[5];
      money = 0;
      return false;
    }
    int composeid = HeroToolkit.ComposeHeroId(act);
    bool flag = HeroToolkit.CheckCompose(composeid, out costs, out money);
    if (flag)
      flag = HeroToolkit.GetComposeCost(costs, money, out cost_20, out money);
    else
      cost_20 = new BagData.Item[5];
    TipManager.SetTip($"Hero.{act.mnHeroID}.Evolution", flag);
    return flag;
  }

  public static bool CheckHeroTransable(ActorData act)
  {
    if (act == null)
      return false;
    // The Skillup.transform tip follows CanUnlockHeroTransform, so it is cleared once the
    // transform is unlocked.
    bool flag = HeroToolkit.CanUnlockHeroTransform(act);
    TipManager.SetTip($"Hero.{act.mnHeroID}.Skillup.transform", flag);
    return flag;
  }

  public static void CheckCittaCanUPOrCompose(ActorData act)
  {
    bool flag = false;
    int num1 = (int) act.heroCitta;
    int num2 = (int) act.heroCittaLv;
    // With heroCitta 0 the hero has no citta yet, so the tip reflects whether the first citta's compose
    // step 0 is affordable and its feature is open.
    if (num1 == 0)
    {
      string cittaList = TableManager.GetInstance().GetData<HeroBase>(act.mnHeroID).citta;
      if (Strings.IsEmpty(cittaList))
        return;
      // The hero's citta list is comma-separated, and only its first id is used. CittaBase
      // Column10 gives the compose id, and the check covers the Column1, Column5 and Column7 items
      // against their step-0 counts plus the step-0 gold in Column9.
      int[] intArray = MainToolkit.StringToIntArray(cittaList, ',', true);
      int composeId = TableManager.GetInstance().GetData<CittaBase>(intArray[0]).Column10;
      Compose data1 = TableManager.GetInstance().GetData<Compose>(composeId);
      int item1 = data1.Column1;
      int num3 = data1.Column2[0];
      int item2 = data1.Column5;
      int num4 = data1.Column6[0];
      int num5 = data1.Column7;
      int num6 = data1.Column8[0];
      int num7 = data1.Column9[0];
      int num8 = BagData.Instance.CountItem(item1);
      int num9 = BagData.Instance.CountItem(item2);
      int num10 = BagData.Instance.CountItem(num5);
      int num11 = (int) PlayerManager.GetInstance().PlayerGold;
      bool flag1 = num8 >= num3 && num9 >= num4 && num10 >= num6 && num11 >= num7;
      // Even when everything is affordable, the tip is cleared while the citta feature flag is
      // missing.
      if (!PlayerManager.GetInstance().HasAnyFunc(536870912U))
        flag1 = false;
      TipManager.SetTip("Hero." + act.mnHeroID.ToString() + ".Citta", flag1);
    }
    else
    {
      // The CittaData is built from the hero's highest transform-level entry and its current citta
      // value. It supplies the threshold and both cost sets.
      int num12 = act.mTransformLvRange[act.mTransformLvRange.Length - 1];
      CittaData cittaData = new CittaData(num12, num1);
      // The id of the next citta is mnHeroID * 10 + heroCittaLv + 1. It must exist before the break branch can
      // raise the tip.
      int citta = act.mnHeroID * 10 + num2 + 1;
      int num13 = TableManager.GetInstance().GetData<CittaBase>(citta) != null ? 1 : 0;
      // Reaching the threshold nextLevelCitta selects the break costs. Below it, the upgrade costs apply
      // instead.
      if (num1 >= cittaData.nextLevelCitta && num13 != 0)
      {
        int[] breakItems = cittaData.breakItemIds;
        int[] breakCounts = cittaData.breakItemNum;
        int num14 = (int) PlayerManager.GetInstance().PlayerGold;
        int num15 = 1;
        // Each break item is checked against its count, and a single shortfall clears the tip.
        // Gold is checked against breakCoin after the items.
        for (int index = 0; index < breakItems.Length; ++index)
        {
          int num16 = BagData.Instance.CountItem(breakItems[index]);
          if (num16 < breakCounts[index])
            num15 = 0;
        }
        if (num14 < cittaData.breakCoin)
          num15 = 0;
        bool flag2 = num15 != 0;
        TipManager.SetTip("Hero." + act.mnHeroID.ToString() + ".Citta", flag2);
      }
      else if (num1 < cittaData.nextLevelCitta)
      {
        // Upgrade costs work the same way as break costs: every item count must be met and gold
        // must reach coin.
        int[] upItems = cittaData.itemIds;
        int[] upCounts = cittaData.itemNum;
        int num17 = (int) PlayerManager.GetInstance().PlayerGold;
        int num18 = 1;
        for (int index = 0; index < upItems.Length; ++index)
        {
          int num19 = BagData.Instance.CountItem(upItems[index]);
          if (num19 < upCounts[index])
            num18 = 0;
        }
        if (num17 < cittaData.coin)
          num18 = 0;
        bool flag3 = num18 != 0;
        TipManager.SetTip("Hero." + act.mnHeroID.ToString() + ".Citta", flag3);
      }
      else
        TipManager.SetTip("Hero." + act.mnHeroID.ToString() + ".Citta", flag);
    }
  }

  public static void CheckHeroSkillup(ActorData act)
  {
    if (act == null)
      return;
    // Twelve skill slots are checked, each with its own tip key ending in the slot index.
    for (int index = 0; index < 12; ++index)
    {
      bool flag = UpgradeManager.CanUpgradeSkill(act, index);
      TipManager.SetTip($"Hero.{act.mnHeroID}.Skillup.{index}", flag);
    }
  }

  public static float EquipFactor(BagData.Item item)
  {
    if (item == null || !item.isEquip)
      return 0.0f;
    float num = item.equipAttribute.refineLevel / (float) (int) PlayerManager.GetInstance().PlayerLevel;
    // For example, refineLevel 50 with PlayerLevel 100 and quality 4 gives 0.5 * 4 * 0.2 = 0.4. A non-equipment item or
    // null gives 0.
    return (float) ((double) num * item.dataBase.quality * 0.20000000298023224);
  }

  public static void CheckFightMax(LineupType type, int force = 0)
  {
    // A force of 0 means "compute from the stored lineup of this type". A report is sent only when
    // the result exceeds the recorded maximum in mfight_max.
    int num = force == 0 ? 0 : force;
    if (force == 0)
    {
      // Other lineup types leave num at 0, so they only report if the recorded maximum is below 0.
      switch (type)
      {
        case LineupType.LINEUP_ARENA:
          num = HeroToolkit.TheHeroTeamForce(HeroManager.GetInstance().m_arenaHeroIds, PlayerManager.GetInstance().mArenaPetId);
          break;
        case LineupType.LINEUP_COPY:
          num = HeroToolkit.TheHeroTeamForce(HeroManager.GetInstance().m_lastChooseHeroIds, PlayerManager.GetInstance().mCopyPetId);
          break;
        case LineupType.LINEUP_GODSWARS_DEFEND:
          num = HeroToolkit.TheHeroTeamForce(HeroManager.GetInstance().m_defendHeroIds, PlayerManager.GetInstance().mGodsWarsPetId);
          break;
      }
    }
    if (num <= PlayerManager.GetInstance().mfight_max)
      return;
    CSUpdMaxFight packet = PacketDistributed.CreatePacket(MessageID.CSUpdMaxFight) as CSUpdMaxFight;
    packet.SetFight(num);
    packet.SetLineup(HeroToolkit.GetLineup(type));
    // The lineup string reported with the force comes from GetLineup, in the same "ids|pet" form
    // that SetLineup sends.
    MainToolkit.Toolkit.Request(packet, MessageID.SCUpdMaxFight, NetworkManager.ServerType.Chat);
  }

  public static void ReplaceRenderMaterial(GameObject rObj, string path)
  {
    // The row key is the hash of the asset name after the last '/', plus "_", plus the loaded
    // scene name. For example, "Models/h01" in scene "Battle" gives "h01_Battle". The same model
    // can therefore be tinted differently per scene.
    string str = path.Substring(path.LastIndexOf('/') + 1) + "_" + Application.loadedLevelName;
    SkinnedMeshRenderer componentInChildren = rObj.GetComponentInChildren<SkinnedMeshRenderer>();
    TableMaterial data = TableManager.GetInstance().GetData<TableMaterial>(Animator.StringToHash(str));
    if (data != null)
    {
      // Only the first SkinnedMeshRenderer in the children is changed. Renderer.material hands
      // back a per-renderer instance, so the shared material asset keeps its values.
      componentInChildren.material.SetColor("_Color", new Color(data.Color[0], data.Color[1], data.Color[2], data.Color[3]));
      componentInChildren.material.SetColor("_LightColor", new Color(data.LightColor[0], data.LightColor[1], data.LightColor[2], data.LightColor[3]));
      componentInChildren.material.SetColor("_SpecularColor", new Color(data.SpecularColor[0], data.SpecularColor[1], data.SpecularColor[2], data.SpecularColor[3]));
      componentInChildren.material.SetVector("_LightDir", new Vector4(data.LightDir[0], data.LightDir[1], data.LightDir[2], data.LightDir[3]));
      componentInChildren.material.SetFloat("_Warp", (float) data.Warp);
      componentInChildren.material.SetFloat("_Ambient", (float) data.Ambient);
      componentInChildren.material.SetFloat("_Shininess", (float) data.Shininess);
      componentInChildren.material.SetFloat("_Cutoff", (float) data.Cutoff);
    }
    else
      LogManager.GetInstance().LogError(rObj.name + " 没有找到材质: " + str, LogManager.ModuleFilter.Battle, rObj);
  }

  /// <summary>
  /// Single-row form of GetAttribute. Elemental attack and defence add matt or mdef, and attack_36
  /// and def_37 average. Types without a case, such as hitrate_pro_39 and pre_pro_40, are logged
  /// and return 0.
  /// </summary>
  public static float GetFigthAttValue(ActorData.FightAttribute fightAtts, HeroAttType type)
  {
    switch (type)
    {
      case HeroAttType.cri_pro_1:
        return (float) fightAtts.cri_pro;
      case HeroAttType.cri_hurt_2:
        return (float) fightAtts.cri_hurt;
      case HeroAttType.patt_3:
        return (float) fightAtts.patt;
      case HeroAttType.matt_4:
        return (float) fightAtts.matt;
      case HeroAttType.normal_skill_effect_5:
        return (float) fightAtts.normal_skill_pro;
      case HeroAttType.finish_skill_effect_6:
        return (float) fightAtts.finish_skill_pro;
      case HeroAttType.hurt_boost_7:
        return (float) fightAtts.penetrate;
      case HeroAttType.toughness_8:
        return (float) fightAtts.anti_penetrate;
      case HeroAttType.parry_value_9:
        return (float) fightAtts.parry_number;
      case HeroAttType.parry_pro_10:
        return (float) fightAtts.parry_pro;
      case HeroAttType.pdef_11:
        return (float) fightAtts.pdef;
      case HeroAttType.mdef_12:
        return (float) fightAtts.mdef;
      case HeroAttType.miss_pro_13:
        return (float) fightAtts.miss_pro;
      case HeroAttType.quick_14:
        return (float) fightAtts.quick;
      case HeroAttType.att_light_15:
        return (float) fightAtts.att_light + (float) fightAtts.matt;
      case HeroAttType.att_fire_16:
        return (float) fightAtts.att_fire + (float) fightAtts.matt;
      case HeroAttType.att_nature_17:
        return (float) fightAtts.att_nature + (float) fightAtts.matt;
      case HeroAttType.att_dark_18:
        return (float) fightAtts.att_dark + (float) fightAtts.matt;
      case HeroAttType.att_ice_19:
        return (float) fightAtts.att_ice + (float) fightAtts.matt;
      case HeroAttType.def_light_20:
        return (float) fightAtts.def_light + (float) fightAtts.mdef;
      case HeroAttType.def_fire_21:
        return (float) fightAtts.def_fire + (float) fightAtts.mdef;
      case HeroAttType.def_nature_22:
        return (float) fightAtts.def_nature + (float) fightAtts.mdef;
      case HeroAttType.def_dark_23:
        return (float) fightAtts.def_dark + (float) fightAtts.mdef;
      case HeroAttType.def_ice_24:
        return (float) fightAtts.def_ice + (float) fightAtts.mdef;
      case HeroAttType.hp_25:
        return (float) fightAtts.hp;
      case HeroAttType.healed_26:
        return (float) fightAtts.health;
      case HeroAttType.blood_27:
        return (float) fightAtts.blood;
      case HeroAttType.max_mp_35:
        return (float) fightAtts.max_mp;
      case HeroAttType.mp_recover_30:
        return (float) fightAtts.mp_recover;
      case HeroAttType.mp_save_31:
        return (float) fightAtts.mp_save;
      case HeroAttType.mp_32:
        return (float) fightAtts.mp;
      case HeroAttType.attack_36:
        return ((float) fightAtts.patt + (float) fightAtts.matt) * 0.5f;
      case HeroAttType.def_37:
        return ((float) fightAtts.pdef + (float) fightAtts.mdef) * 0.5f;
      default:
        LogManager.GetInstance().LogError("不支持属性类型:" + type, LogManager.ModuleFilter.Default);
        return 0.0f;
    }
  }

  public static float FigureOutForce(HeroAttType type, float value)
  {
    // The force formula comes from the AffixProperty row keyed by the attribute's enum value. A
    // missing row or a formula that cannot be parsed yields 0.
    AffixProperty data1 = TableManager.GetInstance().GetData<AffixProperty>((int) type);
    if (data1 == null)
      return 0.0f;
    ExpressionBuilder expressionBuilder = Strings.DisplayNamespace;
    ExpressionTree expressionTree = expressionBuilder.buildExpressionTree(data1.m_ForceFormula);
    if (expressionTree == null)
      return 0.0f;
    // x is declared after the tree is built but before getValue, and evaluation reads it then. For
    // example, a formula x*0.5 with value 40 gives 20.
    expressionBuilder.declare("x", value, false);
    float ret1;
    return Numberic.getFloat(expressionTree.getValue(), out ret1) ? ret1 : 0.0f;
  }

  /// <summary>
  /// Adds a per-attribute force for each fight field. Elemental values are passed raw here, without
  /// matt or mdef added. The hero_none formula is then applied to the total.
  /// </summary>
  public static float TheForceV2(ActorData.FightAttribute ft)
  {
    float force = 0.0f;
    force += HeroToolkit.FigureOutForce(HeroAttType.cri_hurt_2, (float) ft.cri_hurt);
    force += HeroToolkit.FigureOutForce(HeroAttType.cri_pro_1, (float) ft.cri_pro);
    force += HeroToolkit.FigureOutForce(HeroAttType.normal_skill_effect_5, (float) ft.normal_skill_pro);
    force += HeroToolkit.FigureOutForce(HeroAttType.finish_skill_effect_6, (float) ft.finish_skill_pro);
    force += HeroToolkit.FigureOutForce(HeroAttType.hurt_boost_7, (float) ft.penetrate);
    force += HeroToolkit.FigureOutForce(HeroAttType.toughness_8, (float) ft.anti_penetrate);
    force += HeroToolkit.FigureOutForce(HeroAttType.parry_value_9, (float) ft.parry_number);
    force += HeroToolkit.FigureOutForce(HeroAttType.parry_pro_10, (float) ft.parry_pro);
    force += HeroToolkit.FigureOutForce(HeroAttType.miss_pro_13, (float) ft.miss_pro);
    force += HeroToolkit.FigureOutForce(HeroAttType.hitrate_pro_39, (float) ft.hitrate_pro);
    force += HeroToolkit.FigureOutForce(HeroAttType.pre_pro_40, (float) ft.pre_pro);
    force += HeroToolkit.FigureOutForce(HeroAttType.patt_3, (float) ft.patt);
    force += HeroToolkit.FigureOutForce(HeroAttType.matt_4, (float) ft.matt);
    force += HeroToolkit.FigureOutForce(HeroAttType.att_light_15, (float) ft.att_light);
    force += HeroToolkit.FigureOutForce(HeroAttType.att_fire_16, (float) ft.att_fire);
    force += HeroToolkit.FigureOutForce(HeroAttType.att_nature_17, (float) ft.att_nature);
    force += HeroToolkit.FigureOutForce(HeroAttType.att_dark_18, (float) ft.att_dark);
    force += HeroToolkit.FigureOutForce(HeroAttType.att_ice_19, (float) ft.att_ice);
    force += HeroToolkit.FigureOutForce(HeroAttType.pdef_11, (float) ft.pdef);
    force += HeroToolkit.FigureOutForce(HeroAttType.mdef_12, (float) ft.mdef);
    force += HeroToolkit.FigureOutForce(HeroAttType.def_light_20, (float) ft.def_light);
    force += HeroToolkit.FigureOutForce(HeroAttType.def_fire_21, (float) ft.def_fire);
    force += HeroToolkit.FigureOutForce(HeroAttType.def_nature_22, (float) ft.def_nature);
    force += HeroToolkit.FigureOutForce(HeroAttType.def_dark_23, (float) ft.def_dark);
    force += HeroToolkit.FigureOutForce(HeroAttType.def_ice_24, (float) ft.def_ice);
    force += HeroToolkit.FigureOutForce(HeroAttType.hp_25, (float) ft.hp);
    force += HeroToolkit.FigureOutForce(HeroAttType.max_mp_35, (float) ft.max_mp);
    force += HeroToolkit.FigureOutForce(HeroAttType.healed_26, (float) ft.health);
    force += HeroToolkit.FigureOutForce(HeroAttType.blood_27, (float) ft.blood);
    force += HeroToolkit.FigureOutForce(HeroAttType.mp_recover_30, (float) ft.mp_recover);
    force += HeroToolkit.FigureOutForce(HeroAttType.mp_save_31, (float) ft.mp_save);
    force += HeroToolkit.FigureOutForce(HeroAttType.mp_32, (float) ft.mp);
    force += HeroToolkit.FigureOutForce(HeroAttType.quick_14, (float) ft.quick);
    float total = HeroToolkit.FigureOutForce(HeroAttType.hero_none, force);
    // A hero_none result of 0, whether from a missing row, a bad formula or a formula that yields
    // 0, falls back to the raw sum. For example, a sum of 1000 with hero_none formula x*1.1 gives
    // 1100.
    return total != 0.0f ? total : force;
  }

  /// <summary>
  /// Parses a lineup string of the form "id,id,...|petId" into the lists for the given type. For
  /// example, "101,205,330|7" stores three hero ids and pet 7. A null or empty string clears the
  /// list and sets the pet id to 0.
  /// </summary>
  public static void ParseLineUp(string lrint, LineupType type)
  {
    List<int> intList = new List<int>();
    int newbie = 0;
    if (!string.IsNullOrEmpty(lrint))
    {
      char[] chArray = new char[1] { '|' };
      string[] strArray1 = lrint.Split(chArray);
      if (strArray1 != null)
      {
        string[] strArray2 = strArray1[0].Split(new char[1]
        {
          ','
        });
        if (strArray2 != null)
        {
          foreach (string s in strArray2)
          {
            if (string.IsNullOrEmpty(s))
              continue;
            // Non-numeric hero ids make Convert.ToInt32 throw. Empty pieces, such as those left by
            // a trailing comma, are skipped.
            int num = Convert.ToInt32(s, 10);
            intList.Add(num);
          }
        }
        if (strArray1.Length > 1)
        {
          string[] strArray3 = strArray1[1].Split(new char[1]{ ',' });
          if (strArray3.Length > 0)
          {
            int result = 0;
            // The pet part is parsed with TryParse, so text that is not a number leaves the pet id
            // at 0 instead of throwing.
            if (int.TryParse(strArray3[0], out result))
              newbie = result;
          }
        }
      }
    }
    // Types other than the three listed are parsed but stored nowhere.
    switch (type)
    {
      case LineupType.LINEUP_ARENA:
        HeroManager.GetInstance().m_arenaHeroIds.Clear();
        HeroManager.GetInstance().m_arenaHeroIds.AddRange(intList);
        PlayerManager.GetInstance().mArenaPetId = newbie;
        break;
      case LineupType.LINEUP_COPY:
        HeroManager.GetInstance().m_lastChooseHeroIds.Clear();
        HeroManager.GetInstance().m_lastChooseHeroIds.AddRange(intList);
        PlayerManager.GetInstance().mCopyPetId = newbie;
        break;
      case LineupType.LINEUP_GODSWARS_DEFEND:
        HeroManager.GetInstance().m_defendHeroIds.Clear();
        HeroManager.GetInstance().m_defendHeroIds.AddRange(intList);
        PlayerManager.GetInstance().mGodsWarsPetId = newbie;
        break;
    }
  }

  /// <summary>
  /// Inverse of ParseLineUp. For example, ids [101, 205] with pet 7 give "101,205|7". Unlisted
  /// types return an empty string.
  /// </summary>
  public static string GetLineup(LineupType type)
  {
    string lineup = string.Empty;
    switch (type)
    {
      case LineupType.LINEUP_ARENA:
        lineup += MainToolkit.ArrayToString<int>(HeroManager.GetInstance().m_arenaHeroIds.ToArray(), ',');
        lineup = $"{lineup}|{PlayerManager.GetInstance().mArenaPetId}";
        break;
      case LineupType.LINEUP_COPY:
        lineup += MainToolkit.ArrayToString<int>(HeroManager.GetInstance().m_lastChooseHeroIds.ToArray(), ',');
        lineup = $"{lineup}|{PlayerManager.GetInstance().mCopyPetId}";
        break;
      case LineupType.LINEUP_GODSWARS_DEFEND:
        lineup += MainToolkit.ArrayToString<int>(HeroManager.GetInstance().m_defendHeroIds.ToArray(), ',');
        lineup = $"{lineup}|{PlayerManager.GetInstance().mGodsWarsPetId}";
        break;
    }
    return lineup;
  }

  /// <summary>
  /// The pet id for the type is stored at once. The team is sent to the server only if it differs
  /// from the stored one. Otherwise the computed force is just checked against the recorded
  /// maximum.
  /// </summary>
  public static void SetLineup(
    List<int> team,
    int petid,
    LineupType type,
    params MainToolkit.RecieveNetMsgBrodcast[] otherFuncs)
  {
    List<int> ids = null;
    int num1 = 0;
    bool flag = false;
    switch (type)
    {
      case LineupType.LINEUP_ARENA:
        ids = HeroManager.GetInstance().m_arenaHeroIds;
        num1 = PlayerManager.GetInstance().mArenaPetId;
        PlayerManager.GetInstance().mArenaPetId = petid;
        break;
      case LineupType.LINEUP_COPY:
        ids = HeroManager.GetInstance().m_lastChooseHeroIds;
        num1 = PlayerManager.GetInstance().mCopyPetId;
        PlayerManager.GetInstance().mCopyPetId = petid;
        break;
      case LineupType.LINEUP_GODSWARS_DEFEND:
        ids = HeroManager.GetInstance().m_defendHeroIds;
        num1 = PlayerManager.GetInstance().mGodsWarsPetId;
        PlayerManager.GetInstance().mGodsWarsPetId = petid;
        break;
    }
    // A different team size or pet counts as a change without comparing ids.
    if (team.Count != ids.Count || petid != num1)
    {
      flag = true;
    }
    else
    {
      // Both lists are sorted by job so that a reordered but identical team does not count as a
      // change. The sort is done in place, so the caller's team list and the stored list are both
      // reordered.
      MainToolkit.SortHeroListByJob(ids);
      MainToolkit.SortHeroListByJob(team);
      for (int index = 0; index < ids.Count; ++index)
      {
        if (ids[index] != team[index])
        {
          flag = true;
          break;
        }
      }
    }
    // Force is computed with resetForce on, so every hero's force is refreshed before it is sent
    // or compared.
    int num2 = HeroToolkit.TheHeroTeamForce(team, petid);
    if (!flag)
    {
      HeroToolkit.CheckFightMax(type, num2);
    }
    else
    {
      // The stored list is replaced before the request goes out, so local state reflects the new
      // team whatever the server reply.
      ids.Clear();
      ids.AddRange(team);
      string lint = string.Empty;
      string lprint = lint + MainToolkit.ArrayToString<int>(team.ToArray(), ',') + "|" + petid;
      CSSetLineup packet = PacketDistributed.CreatePacket(MessageID.CSSetLineup) as CSSetLineup;
      packet.SetType((int) type);
      packet.SetLineup(lprint);
      packet.SetFight(num2);
      // The sent force is also kept in UIStat under the choose-hero window's key for display.
      UIStat.Instance.SetValue<int>(ChooseHeroWindow.lineupForceKey, num2);
      MainToolkit.Toolkit.Request(packet, MessageID.SCSetLineup, NetworkManager.ServerType.Chat, otherFuncs);
    }
  }

  /// <summary>
  /// Picks a suggested item for each of the three body slots. Candidates are sorted with
  /// SuggestEquipCompare, and the first candidate of each body type wins, so slot type - 1 gets the
  /// best match. Slots with no candidate stay null.
  /// </summary>
  public static BagData.Item[] GetSuggestEquipments(
    ActorData actor,
    List<BagData.Item> existEquipments,
    bool clone)
  {
    if (actor == null || existEquipments == null)
      return null;
    List<BagData.Item> candidates;
    // With clone, the list is first filtered to the actor's job, excluding this hero through
    // excludeHeroId.
    if (clone)
    {
      EquipFilter equipFilter = new EquipFilter();
      equipFilter.profession = actor.mjobType;
      equipFilter.excludeHeroId = actor.mnHeroID;
      candidates = Filter<BagData.Item>.FilterTargets(existEquipments, equipFilter);
    }
    else
      candidates = existEquipments;
    // The sort works in place. When clone is false, the list sorted is the caller's own list.
    candidates.Sort(new SuggestEquipCompare(actor));
    BagData.Item[] itemArray = new BagData.Item[3];
    for (int index = 0; index < candidates.Count; ++index)
    {
      BagData.Item obj = candidates[index];
      int num = (int) obj.equipAttribute.equipBodyType - 1;
      if (itemArray[num] == null)
        itemArray[num] = obj;
    }
    return itemArray;
  }

  public static bool CheckSuggestEquipments(
    ActorData act,
    List<BagData.Item> existEquipments,
    out BagData.Item[] suggests)
  {
    suggests = null;
    if (act == null)
      return false;
    string path = $"Hero.{act.mnHeroID}.suggest";
    bool clone = true;
    // Without a given list, candidates come from the bag already filtered, so clone is set to
    // false to skip a second filter.
    if (existEquipments == null)
    {
      EquipFilter equipFilter = new EquipFilter();
      equipFilter.profession = act.mjobType;
      equipFilter.excludeHeroId = act.mnHeroID;
      existEquipments = BagData.Instance.FindEquipments(equipFilter);
      clone = false;
    }
    suggests = HeroToolkit.GetSuggestEquipments(act, existEquipments, clone);
    if (suggests == null)
    {
      TipManager.RemoveTip(path);
      return false;
    }
    bool flag = false;
    for (int index = 0; index < suggests.Length; ++index)
    {
      // The tip is raised if any slot's suggestion differs from what is worn. This includes a null
      // suggestion against a worn item.
      if (suggests[index] != act.EquipsInBody[index])
      {
        flag = true;
        break;
      }
    }
    TipManager.SetTip(path, flag);
    return flag;
  }
}
