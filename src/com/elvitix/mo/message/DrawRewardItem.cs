/*
 * Carries one drawn reward as a protocol-buffer message: an int type, three nested messages of
 * types ItemInfo, RewardHero and EquipmentInfo, and an int-backed bool. The nested slots start as
 * empty instances and are encoded unconditionally, each as tag, length varint and body. Type and
 * IsWhole go out only when set. MergeFrom reads each nested slot into a fresh instance and assigns
 * it through the setter. IsInitialized defers to the nested messages whose flags are set.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
  {

    [global::System.Serializable]
    public class DrawRewardItem : PacketDistributed {
      #region Nested Types
      #endregion

      #region Events
      #endregion

      #region Events Trigger Methods
      #endregion

      #region Constructors
      
      #endregion

      #region Singleton
      #endregion

      #region Fields
      private int memoizedSerializedSize = -1;
      #endregion

      #region Field Names
      public const int kTypeFieldNumber = 1;
      public const int kItemInfoFieldNumber = 2;
      public const int kHeroInfoFieldNumber = 3;
      public const int kEquipmentInfoFieldNumber = 4;
      #endregion

      //base procedure
      public DrawRewardItem() {
      }

      #region Properties
      //Type
      private bool hasType;
      private int type_;
      public bool HasType {
        get{ return hasType; }
      }
      /// <summary>
      /// Both names forward to Type, so writing either marks field 1 present.
      /// </summary>
      public int type { get { return Type; } set { Type = value; } }
      public int RwdType { get { return Type; } set { Type = value; } }
      public int Type {
        get {
          return type_;
        }
        set {
          SetType(value);
        }
      }
      public void SetType(int value) {
        hasType = true;
        memoizedSerializedSize = -1;
        type_ = value;
      }
      
      //ItemInfo1
      private bool hasItemInfo1;
      /// <summary>
      /// Each nested slot is initialized to an empty instance, so reading it before any set never
      /// yields null. Its Has flag nevertheless stays false until something is assigned.
      /// </summary>
      private ItemInfo itemInfo1_ = new ItemInfo();
      /// <summary>
      /// These report the flag, not whether the nested instance holds any data. After a set with an
      /// empty ItemInfo they are still true.
      /// </summary>
      public bool hasItem { get { return HasItemInfo1; } }
      public bool type_itemIsSet { get { return HasItemInfo1; } }
      public bool HasItemInfo1 {
        get{ return hasItemInfo1; }
      }
      public ItemInfo Item { get { return ItemInfo1; } set { ItemInfo1 = value; } }
      public ItemInfo type_item { get { return ItemInfo1; } set { ItemInfo1 = value; } }
      public ItemInfo ItemInfo1 {
        get {
          return itemInfo1_;
        }
        set {
          SetItemInfo(value);
        }
      }
      
      public void SetItemInfo(ItemInfo value) {
        hasItemInfo1 = true;
        memoizedSerializedSize = -1;
        itemInfo1_ = value;
      }
      
      //HeroInfo
      private bool hasHeroInfo;
      private RewardHero heroInfo_ = new RewardHero();
      public bool hasHero { get { return HasHeroInfo; } }
      public bool heroIsSet { get { return HasHeroInfo; } }
      public bool HasHeroInfo {
        get{ return hasHeroInfo; }
      }
      public RewardHero Hero { get { return HeroInfo; } set { HeroInfo = value; } }
      public RewardHero hero { get { return HeroInfo; } set { HeroInfo = value; } }
      public RewardHero HeroInfo {
        get {
          return heroInfo_;
        }
        set {
          SetHeroInfo(value);
        }
      }
      
      public void SetHeroInfo(RewardHero value) {
        hasHeroInfo = true;
        memoizedSerializedSize = -1;
        heroInfo_ = value;
      }
      
      //EquipmentInfo
      private bool hasEquipmentInfo;
      private EquipmentInfo equipmentInfo_ = new EquipmentInfo();
      public bool hasEquip { get { return HasEquipmentInfo; } }
      public bool type_equipIsSet { get { return HasEquipmentInfo; } }
      public bool HasEquipmentInfo {
        get{ return hasEquipmentInfo; }
      }
      public EquipmentInfo mEquip { get { return EquipmentInfo; } set { EquipmentInfo = value; } }
      public EquipmentInfo equip { get { return EquipmentInfo; } set { EquipmentInfo = value; } }
      public EquipmentInfo EquipmentInfo {
        get {
          return equipmentInfo_;
        }
        set {
          SetEquipmentInfo(value);
        }
      }
      
      public void SetEquipmentInfo(EquipmentInfo value) {
        hasEquipmentInfo = true;
        memoizedSerializedSize = -1;
        equipmentInfo_ = value;
      }
            
      #endregion

      private bool hasIsWhole_;
      private int IsWhole_;
      /// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
      public bool IsWhole { get { return IsWhole_ != 0; } set { hasIsWhole_ = true; IsWhole_ = (value ? 1 : 0); memoizedSerializedSize = -1; } }
      /// <summary>
      /// The three nested messages are counted whether or not their flags are set. Each therefore
      /// must be non-null, since its SerializedSize is called here.
      /// </summary>
      public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) {
          return size;
        }

        size = 0;
        if (HasType) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Type);
        }
        {
          int msgSize = ItemInfo1.SerializedSize();
          // A nested field costs its tag, a varint of the body length, and the body itself. An
          // empty EquipmentInfo has size 0, so field 4 then takes 1 + 1 + 0 = 2 bytes.
          size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        }
        {
          int msgSize = HeroInfo.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        }
        {
          int msgSize = EquipmentInfo.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        }
        // Set through IsWhole, the value is 0 or 1, so field 5 costs one tag byte plus one varint
        // byte, 2 in all.
        if (hasIsWhole_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, IsWhole_);
        memoizedSerializedSize = size;
        return size;
      }
      /// <summary>
      /// Each nested body is prefixed with the length its SerializedSize reports. The nested
      /// WriteTo must then write exactly that many bytes, or the reader will split the stream at
      /// the wrong place.
      /// </summary>
      public override void WriteTo(pb::CodedOutputStream output) {
        int size = SerializedSize();
        if (HasType) {
          output.WriteInt32(1, Type);
        }
        {
          output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) ItemInfo1.SerializedSize());
          ItemInfo1.WriteTo(output); 
        }
        {
          output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) HeroInfo.SerializedSize());
          HeroInfo.WriteTo(output);
        }
        {
          output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) EquipmentInfo.SerializedSize());
          EquipmentInfo.WriteTo(output); 
        }
        if (hasIsWhole_) output.WriteInt32(5, IsWhole_);
      }

      /// <summary>
      /// The cache is cleared up front because case 40 writes IsWhole_ directly instead of going
      /// through the property setter.
      /// </summary>
      public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed t) {
        DrawRewardItem result = (DrawRewardItem)t;
        result.memoizedSerializedSize = -1;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return result;
            }
            case 8: {
              result.Type = input.ReadInt32();
              break;
            }
            // Tag 18 is field 2 with wire type 2. A fresh ItemInfo is read and then swapped in
            // whole, so if tag 18 occurs twice only the last body is kept; the earlier instance is
            // not merged into.
            case 18: {
              ItemInfo mm = new ItemInfo();
              input.ReadMessage(mm);
              result.ItemInfo1 = mm;
              break;
            }
            case 26: {
              RewardHero mm = new RewardHero();
              input.ReadMessage(mm);
              result.HeroInfo = mm;
              break;
            }
            case 34: {
              EquipmentInfo mm = new EquipmentInfo();
              input.ReadMessage(mm);
              result.EquipmentInfo = mm;
              break;
            }
            // Tag 40 is field 5 as a varint. Any nonzero int read here makes IsWhole true; for
            // example, 2 reads back as true and is re-encoded as 2, not 1.
            case 40: { result.hasIsWhole_ = true; result.IsWhole_ = input.ReadInt32(); break; }
            default: { input.SkipField(tag); break; }
          }
        }
      }
      /// <summary>
      /// Checks only the nested messages whose flags are set, although SerializedSize and WriteTo
      /// encode all three.
      /// </summary>
      public override bool IsInitialized() {
        if (HasItemInfo1) {
          if (!ItemInfo1.IsInitialized()) {
            return false;
          }
        }
        if (HasHeroInfo) {
          if (!HeroInfo.IsInitialized()) {
            return false;
          }
        }
        if (HasEquipmentInfo) {
          if (!EquipmentInfo.IsInitialized()) {
            return false;
          }
        }
        return true;
      }
    }
  }
