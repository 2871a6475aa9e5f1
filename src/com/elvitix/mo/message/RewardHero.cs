/*
 * Holds a reward entry: an int hero id, an optional nested HeroInfo and ItemInfo, and repeated
 * EquipmentInfo and AttStruct lists, encoded as protocol buffer fields 1 to 5. Setters and Add
 * methods mark presence and clear the cached size. SerializedSize and WriteTo include the id and
 * the two nested singles only when set, and every list entry every time, writing each nested
 * message as tag, length varint and body. MergeFrom decodes into the instance passed in, replacing
 * singles and appending to lists, and IsInitialized checks the set singles and every list element.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  #region Messages
  [global::System.Serializable]
  public partial class RewardHero : PacketDistributed {
    public RewardHero() {}

    public const int HEROID_FIELD_NUMBER = 1;
    private bool hasHeroID;
    private int heroID_ = 0;
    public bool HasHeroID {
      get { return hasHeroID; }
    }
    /// <summary>
    /// These five aliases all read and write field 1 through HeroID.
    /// </summary>
    public int id { get { return HeroID; } set { HeroID = value; } }
    public int heroId { get { return HeroID; } set { HeroID = value; } }
    public int heroID { get { return HeroID; } set { HeroID = value; } }
    public int uniqueId { get { return HeroID; } set { HeroID = value; } }
    public int CheckRepeatId { get { return HeroID; } set { HeroID = value; } }
    public int HeroID {
      get { return heroID_; }
      set { SetHeroID(value); }
    }
    public void SetHeroID(int value) {
      hasHeroID = true;
      memoizedSerializedSize = -1;
      heroID_ = value;
    }

    public const int HEROINFO_FIELD_NUMBER = 2;
    private bool hasHeroInfo;
    /// <summary>
    /// Starts as an empty HeroInfo, so HeroInfo and its aliases return an object even before any
    /// set; hasHeroInfo decides whether it is sent.
    /// </summary>
    private global::com.elvitix.mo.message.HeroInfo heroInfo_ = new global::com.elvitix.mo.message.HeroInfo();
    /// <summary>
    /// hasHero and typeIsSet both report hasHeroInfo.
    /// </summary>
    public bool hasHero { get { return HasHeroInfo; } }
    public bool typeIsSet { get { return HasHeroInfo; } }
    public bool HasHeroInfo {
      get { return hasHeroInfo; }
    }
    /// <summary>
    /// All four aliases go through HeroInfo and so through SetHeroInfo. The object is stored by
    /// reference, so changes made to it after this reward's size is cached are not counted in that
    /// cached size.
    /// </summary>
    public global::com.elvitix.mo.message.HeroInfo actorInfo { get { return HeroInfo; } set { HeroInfo = value; } }
    public global::com.elvitix.mo.message.HeroInfo hero { get { return HeroInfo; } set { HeroInfo = value; } }
    public global::com.elvitix.mo.message.HeroInfo heroAtt { get { return HeroInfo; } set { HeroInfo = value; } }
    public global::com.elvitix.mo.message.HeroInfo RepeatCard { get { return HeroInfo; } set { HeroInfo = value; } }
    public global::com.elvitix.mo.message.HeroInfo HeroInfo {
      get { return heroInfo_; }
      set { SetHeroInfo(value); }
    }
    public void SetHeroInfo(global::com.elvitix.mo.message.HeroInfo value) {
      hasHeroInfo = true;
      memoizedSerializedSize = -1;
      heroInfo_ = value;
    }

    public const int ITEMINFO_FIELD_NUMBER = 3;
    private bool hasItemInfo;
    /// <summary>
    /// Defaults to an empty ItemInfo, which is sent only after ItemInfo or one of its aliases
    /// assigns a value.
    /// </summary>
    private global::com.elvitix.mo.message.ItemInfo itemInfo_ = new global::com.elvitix.mo.message.ItemInfo();
    /// <summary>
    /// hasItem, restoreFragments and itemIsSet all return HasItemInfo.
    /// </summary>
    public bool hasItem { get { return HasItemInfo; } }
    public bool restoreFragments { get { return HasItemInfo; } }
    public bool itemIsSet { get { return HasItemInfo; } }
    public bool HasItemInfo {
      get { return hasItemInfo; }
    }
    public global::com.elvitix.mo.message.ItemInfo itemInfo { get { return ItemInfo; } set { ItemInfo = value; } }
    public global::com.elvitix.mo.message.ItemInfo item { get { return ItemInfo; } set { ItemInfo = value; } }
    public global::com.elvitix.mo.message.ItemInfo ItemInfo {
      get { return itemInfo_; }
      set { SetItemInfo(value); }
    }
    public void SetItemInfo(global::com.elvitix.mo.message.ItemInfo value) {
      hasItemInfo = true;
      memoizedSerializedSize = -1;
      itemInfo_ = value;
    }

    public const int EQUIPS_FIELD_NUMBER = 4;
    /// <summary>
    /// List for field 4, read through EquipsList as a read-only view and appended through AddEquips
    /// so that the size cache is reset.
    /// </summary>
    private pbc::PopsicleList<global::com.elvitix.mo.message.EquipmentInfo> equips_ = new pbc::PopsicleList<global::com.elvitix.mo.message.EquipmentInfo>();
    public scg::IList<global::com.elvitix.mo.message.EquipmentInfo> EquipsList {
      get { return pbc::Lists.AsReadOnly(equips_); }
    }
    public int EquipsCount {
      get { return equips_.Count; }
    }
    public global::com.elvitix.mo.message.EquipmentInfo GetEquips(int index) {
      return equips_[index];
    }
    public void AddEquips(global::com.elvitix.mo.message.EquipmentInfo value) {
      equips_.Add(value);
      memoizedSerializedSize = -1;
    }

    public const int PLAYERATTARRAY_FIELD_NUMBER = 5;
    /// <summary>
    /// List for field 5, holding AttStruct entries in arrival order and handled the same way as
    /// equips_.
    /// </summary>
    private pbc::PopsicleList<global::com.elvitix.mo.message.AttStruct> playerAttArray_ = new pbc::PopsicleList<global::com.elvitix.mo.message.AttStruct>();
    public scg::IList<global::com.elvitix.mo.message.AttStruct> PlayerAttArrayList {
      get { return pbc::Lists.AsReadOnly(playerAttArray_); }
    }
    public int PlayerAttArrayCount {
      get { return playerAttArray_.Count; }
    }
    public global::com.elvitix.mo.message.AttStruct GetPlayerAttArray(int index) {
      return playerAttArray_[index];
    }
    public void AddPlayerAttArray(global::com.elvitix.mo.message.AttStruct value) {
      playerAttArray_.Add(value);
      memoizedSerializedSize = -1;
    }
    /// <summary>
    /// -1 marks no cached size. Only this object's setters and Add methods reset it, so nested
    /// messages must be complete before SerializedSize or WriteTo runs.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasHeroID) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, HeroID);
      }
      // HeroInfo and ItemInfo are counted when they were set, matching WriteTo.
      if (HasHeroInfo) {
        int heroInfoSize = HeroInfo.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) heroInfoSize) + heroInfoSize;
      }
      if (HasItemInfo) {
        int itemInfoSize = ItemInfo.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) itemInfoSize) + itemInfoSize;
      }
      // Each list entry costs its tag, a length varint and its body. Two equipment entries of 10
      // and 130 bytes add 1 + 1 + 10 and 1 + 2 + 130, 145 bytes in all.
      foreach (global::com.elvitix.mo.message.EquipmentInfo element in EquipsList) {
        int equipSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) equipSize) + equipSize;
      }
      foreach (global::com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
        int attSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) attSize) + attSize;
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      // Writes fields 1 through 5 in the order SerializedSize sums them, and each nested length
      // written here is that child's own SerializedSize.
      int size = SerializedSize();
      if (HasHeroID) {
        output.WriteInt32(1, HeroID);
      }
      if (HasHeroInfo) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) HeroInfo.SerializedSize());
        HeroInfo.WriteTo(output);
      }
      if (HasItemInfo) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) ItemInfo.SerializedSize());
        ItemInfo.WriteTo(output);
      }
      foreach (global::com.elvitix.mo.message.EquipmentInfo element in EquipsList) {
        output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (global::com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
        output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    /// <summary>
    /// Decodes into _distributed, which must be a RewardHero, until ReadTag returns 0. Tag 8 is the
    /// varint hero id, and 18, 26, 34 and 42 are fields 2 to 5, length-delimited. A second HeroInfo
    /// or ItemInfo replaces the first rather than merging into it, while equipment and attribute
    /// entries accumulate, including across repeated calls on the same instance.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _distributed) {
      global::com.elvitix.mo.message.RewardHero _distributedRewardHero = (global::com.elvitix.mo.message.RewardHero) _distributed;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return _distributedRewardHero;
          }
          case 8: {
            _distributedRewardHero.HeroID = input.ReadInt32();
            break;
          }
          case 18: {
            global::com.elvitix.mo.message.HeroInfo _distributed_messageHeroInfo = new global::com.elvitix.mo.message.HeroInfo();
            input.ReadMessage(_distributed_messageHeroInfo);
            _distributedRewardHero.HeroInfo = _distributed_messageHeroInfo;			break;
          }
          case 26: {
            global::com.elvitix.mo.message.ItemInfo _distributed_messageItemInfo = new global::com.elvitix.mo.message.ItemInfo();
            input.ReadMessage(_distributed_messageItemInfo);
            _distributedRewardHero.ItemInfo = _distributed_messageItemInfo;			break;
          }
          case 34: {
            global::com.elvitix.mo.message.EquipmentInfo _distributed_messageEquips = new global::com.elvitix.mo.message.EquipmentInfo();
            input.ReadMessage(_distributed_messageEquips);
            _distributedRewardHero.AddEquips(_distributed_messageEquips);			break;
          }
          case 42: {
            global::com.elvitix.mo.message.AttStruct _distributed_messagePlayerAttArray = new global::com.elvitix.mo.message.AttStruct();
            input.ReadMessage(_distributed_messagePlayerAttArray);
            _distributedRewardHero.AddPlayerAttArray(_distributed_messagePlayerAttArray);			break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Unset singles are not checked, so a default empty HeroInfo or ItemInfo can never fail this
    /// check; empty lists pass.
    /// </summary>
    public override bool IsInitialized() {
      if (HasHeroInfo) {
        if (!HeroInfo.IsInitialized()) return false;
      }
      if (HasItemInfo) {
        if (!ItemInfo.IsInitialized()) return false;
      }
      foreach (global::com.elvitix.mo.message.EquipmentInfo element in EquipsList) {
        if (!element.IsInitialized()) return false;
      }
      foreach (global::com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }
  #endregion
}
