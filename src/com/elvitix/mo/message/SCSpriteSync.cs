/*
 * Defines a sync reply, SCSpriteSync, with an optional result code and two repeated nested lists:
 * SpriteInfo entries (field 2) and AttStruct entries (field 3). It also defines the SpriteInfo
 * message itself, which has seventeen optional fields. Both classes follow the same path: setters
 * or Add methods mark data present and clear a cached size, SerializedSize sums the tag, length
 * and body of each present item, and WriteTo emits them in that same order. MergeFrom in each
 * class fills the instance passed in. In the sync reply, every nested entry is parsed into a fresh
 * object and appended, so the lists keep input order.
 */
#pragma warning disable 1591, 0612, 3021
using pb = global::Google.ProtocolBuffers;
using muxChannel.gateway;
using com.elvitix.mo.message;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class SCSpriteSync : PacketDistributed {

    /// <summary>
    /// Both lists are created here and never replaced in this class, so the getters and Add methods
    /// use them without null checks.
    /// </summary>
    public SCSpriteSync() {
      spriteInfoArray = new pbc::PopsicleList<SpriteInfo>();
      playerAttArray = new pbc::PopsicleList<AttStruct>();
    }
    
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int result { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    
    public const int SpriteInfoArrayFieldNumber = 2;
    private pbc::PopsicleList<SpriteInfo> spriteInfoArray;
    /// <summary>
    /// A read-only wrapper over the internal list. Callers append through AddSpriteInfo so that the
    /// cached size is cleared.
    /// </summary>
    public scg::IList<SpriteInfo> SpriteInfoArrayList {
      get { return pbc::Lists.AsReadOnly(spriteInfoArray); }
    }
    public int spriteInfoCount { get { return SpriteInfoArrayCount; } }
    public int SpriteInfoArrayCount {
      get { return spriteInfoArray.Count; }
    }
    /// <summary>
    /// Indexes the list directly, so an index outside 0 to SpriteInfoArrayCount - 1 throws.
    /// </summary>
    public SpriteInfo GetSpriteInfo(int index) {
      return spriteInfoArray[index];
    }
    /// <summary>
    /// Appends without checking for duplicates, so the same SpriteInfo added twice is written
    /// twice.
    /// </summary>
    public void AddSpriteInfo(SpriteInfo value) {
      spriteInfoArray.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public const int PlayerAttArrayFieldNumber = 3;
    private pbc::PopsicleList<AttStruct> playerAttArray;
    /// <summary>
    /// An alias that returns the same read-only view as PlayerAttArrayList.
    /// </summary>
    public scg::IList<AttStruct> playerAttList { get { return PlayerAttArrayList; } }
    public scg::IList<AttStruct> PlayerAttArrayList {
      get { return pbc::Lists.AsReadOnly(playerAttArray); }
    }
    public int PlayerAttArrayCount {
      get { return playerAttArray.Count; }
    }
    public AttStruct GetPlayerAttArray(int index) {
      return playerAttArray[index];
    }
    public void AddPlayerAttArray(AttStruct value) {
      playerAttArray.Add(value);
      memoizedSerializedSize = -1;
    }
    
    /// <summary>
    /// Cached size; adding list items resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) {
			return size;
		}
        
        size = 0;
        if (HasRetCode) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
        }
        // Each entry costs a one-byte tag, a varint of its length and its body. Two SpriteInfo
        // entries of 4 and 200 bytes give (1 + 1 + 4) + (1 + 2 + 200) = 209, because 200 needs a
        // two-byte varint.
        foreach (SpriteInfo element in SpriteInfoArrayList) {
          int msgSize = element.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        }
        // AttStruct entries are framed the same way under field 3; an empty list adds nothing.
        foreach (AttStruct element in PlayerAttArrayList) {
          int msgSize = element.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        }
        // Only the Add methods and SetRetCode clear this cache, so editing an entry after the size
        // was cached leaves the old total in place.
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Entries go out in list order, each as tag 2 with length-delimited wire type, then its
      // length, then its bytes, mirroring the sizing loop.
      foreach (SpriteInfo element in SpriteInfoArrayList) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (AttStruct element in PlayerAttArrayList) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    #region MessageStreaming Methods
    /// <summary>
    /// The argument must be an SCSpriteSync. Its lists are not cleared first, so merging into an
    /// instance that already has entries appends the parsed ones after them.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCSpriteSync result = (SCSpriteSync) extensionRegistry;
      
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          case 8: {
            result.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18 is field 2, length-delimited (2 × 8 + 2). Every occurrence adds a new entry,
          // which is how a repeated message field arrives on the wire.
          case 18: {
            SpriteInfo subBuilder = new SpriteInfo();
            input.ReadMessage(subBuilder);
            result.AddSpriteInfo(subBuilder);
            break;
          }
          // Tag 26 is field 3, length-delimited. ReadMessage limits the parse to the entry's
          // declared length before the entry is appended.
          case 26: {
            AttStruct subBuilder = new AttStruct();
            input.ReadMessage(subBuilder);
            result.AddPlayerAttArray(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
      
      return result;
    }
    #endregion

    /// <summary>
    /// Returns false at the first entry in either list that reports itself uninitialized; empty
    /// lists give true.
    /// </summary>
    public override bool IsInitialized() {
        foreach (SpriteInfo element in SpriteInfoArrayList) {
          if (!element.IsInitialized()) return false;
        }
        foreach (AttStruct element in PlayerAttArrayList) {
          if (!element.IsInitialized()) return false;
        }
        return true;
    }
    
  }
  
  #region Messages

  /// <summary>
  /// Holds the state of one sprite. Fields 1 to 11 use the HasX, X and SetX pattern, while fields
  /// 12 to 15, 18 and 19 each use a single lowercase property with a flag field and a value field
  /// declared beside it.
  /// </summary>
  [global::System.Serializable]
  public class SpriteInfo : PacketDistributed {
    public SpriteInfo() { }
    
    public const int SpriteIdFieldNumber = 1;
    private bool hasSpriteId;
    private int spriteId_;
    public bool HasSpriteId {
      get { return hasSpriteId; }
    }
    /// <summary>
    /// id and itemId both read and write SpriteId through its setter, so any of the three names
    /// marks field 1 present.
    /// </summary>
    public int id { get { return SpriteId; } set { SpriteId = value; } }
    public int itemId { get { return SpriteId; } set { SpriteId = value; } }
    public int SpriteId {
      get { return spriteId_; }
      set { SetSpriteId(value); }
    }
    public void SetSpriteId(int value) {
      hasSpriteId = true;
      memoizedSerializedSize = -1;
      spriteId_ = value;
    }
    
    public const int LevelFieldNumber = 2;
    private bool hasLevel;
    private int level_;
    public bool HasLevel {
      get { return hasLevel; }
    }
    public int level { get { return Level; } set { Level = value; } }
    public int lv { get { return Level; } set { Level = value; } }
    public int Level {
      get { return level_; }
      set { SetLevel(value); }
    }
    public void SetLevel(int value) {
      hasLevel = true;
      memoizedSerializedSize = -1;
      level_ = value;
    }
    
    public const int ExpFieldNumber = 3;
    private bool hasExp;
    private int exp_;
    public bool HasExp {
      get { return hasExp; }
    }
    public int exp { get { return Exp; } set { Exp = value; } }
    public int Exp {
      get { return exp_; }
      set { SetExp(value); }
    }
    public void SetExp(int value) {
      hasExp = true;
      memoizedSerializedSize = -1;
      exp_ = value;
    }
    
    public const int HappyFieldNumber = 4;
    private bool hasHappy;
    private int happy_;
    public bool HasHappy {
      get { return hasHappy; }
    }
    public int val { get { return Happy; } set { Happy = value; } }
    public int Happy {
      get { return happy_; }
      set { SetHappy(value); }
    }
    public void SetHappy(int value) {
      hasHappy = true;
      memoizedSerializedSize = -1;
      happy_ = value;
    }
    
    public const int HungerFieldNumber = 5;
    private bool hasHunger;
    private int hunger_;
    public bool HasHunger {
      get { return hasHunger; }
    }
    public int hungry { get { return Hunger; } set { Hunger = value; } }
    public int Hunger {
      get { return hunger_; }
      set { SetHunger(value); }
    }
    public void SetHunger(int value) {
      hasHunger = true;
      memoizedSerializedSize = -1;
      hunger_ = value;
    }
    
    public const int ProduceEndFieldNumber = 6;
    private bool hasProduceEnd;
    /// <summary>
    /// Stored as a 64-bit value and sized with ComputeInt64Size. A negative value takes ten varint
    /// bytes, so 11 bytes with the tag.
    /// </summary>
    private long produceEnd_;
    public bool HasProduceEnd {
      get { return hasProduceEnd; }
    }
    public long produceEndTime { get { return ProduceEnd; } set { ProduceEnd = value; } }
    public long ProduceEnd {
      get { return produceEnd_; }
      set { SetProduceEnd(value); }
    }
    /// <summary>
    /// Like every setter here, it sets the flag and clears the cache, so even assigning 0 makes
    /// field 6 part of the output.
    /// </summary>
    public void SetProduceEnd(long value) {
      hasProduceEnd = true;
      memoizedSerializedSize = -1;
      produceEnd_ = value;
    }
    
    public const int SkillFieldNumber = 7;
    private bool hasSkill;
    /// <summary>
    /// Defaults to the empty ByteString with hasSkill false, so an unset value is left out of the
    /// output.
    /// </summary>
    private pb::ByteString skill_ = pb::ByteString.Empty;
    public bool HasSkill {
      get { return hasSkill; }
    }
    /// <summary>
    /// skillData and skills both route to SetSkill, so either one marks field 7 present.
    /// </summary>
    public pb::ByteString skillData { get { return Skill; } set { Skill = value; } }
    public pb::ByteString skills { get { return Skill; } set { Skill = value; } }
    public pb::ByteString Skill {
      get { return skill_; }
      set { SetSkill(value); }
    }
    public void SetSkill(pb::ByteString value) {
      hasSkill = true;
      memoizedSerializedSize = -1;
      skill_ = value;
    }
    
    public const int ProductFieldNumber = 8;
    private bool hasProduct;
    private string product_ = string.Empty;
    public bool HasProduct {
      get { return hasProduct; }
    }
    public string products { get { return Product; } set { Product = value; } }
    public string Product {
      get { return product_; }
      set { SetProduct(value); }
    }
    /// <summary>
    /// Product here is a string, unlike the RewardMsg of the same name in SCGetSpriteProduct, and
    /// it is sized by its UTF-8 byte length.
    /// </summary>
    public void SetProduct(string value) {
      hasProduct = true;
      memoizedSerializedSize = -1;
      product_ = value;
    }
    
    public const int TeaseCountFieldNumber = 9;
    private bool hasTeaseCount;
    private int teaseCount_;
    public bool HasTeaseCount {
      get { return hasTeaseCount; }
    }
    public int TeaseCount {
      get { return teaseCount_; }
      set { SetTeaseCount(value); }
    }
    public void SetTeaseCount(int value) {
      hasTeaseCount = true;
      memoizedSerializedSize = -1;
      teaseCount_ = value;
    }
    
    public const int FeedHappyFieldNumber = 10;
    private bool hasFeedHappy;
    private int feedHappy_;
    public bool HasFeedHappy {
      get { return hasFeedHappy; }
    }
    public int FeedHappy {
      get { return feedHappy_; }
      set { SetFeedHappy(value); }
    }
    public void SetFeedHappy(int value) {
      hasFeedHappy = true;
      memoizedSerializedSize = -1;
      feedHappy_ = value;
    }
    
    public const int ProduceCountFieldNumber = 11;
    private bool hasProduceCount;
    private int produceCount_;
    public bool HasProduceCount {
      get { return hasProduceCount; }
    }
    public int produceCount { get { return ProduceCount; } set { ProduceCount = value; } }
    public int ProduceCount {
      get { return produceCount_; }
      set { SetProduceCount(value); }
    }
    public void SetProduceCount(int value) {
      hasProduceCount = true;
      memoizedSerializedSize = -1;
      produceCount_ = value;
    }
    
    /// <summary>
    /// Cached once computed; setting a field resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// Each of the later fields keeps its own flag and value pair, and the flag is set only by its
    /// property or by MergeFrom.
    /// </summary>
    private bool hasStar_;
    private int star_;
    /// <summary>Field 12, which the client reads and no other field of this message holds.</summary>
    public int star { get { return star_; } set { hasStar_ = true; star_ = value; memoizedSerializedSize = -1; } }
    private bool hasQuality_;
    private int quality_;
    /// <summary>Field 13, which the client reads and no other field of this message holds.</summary>
    public int quality { get { return quality_; } set { hasQuality_ = true; quality_ = value; memoizedSerializedSize = -1; } }
    private bool hasProduceType_;
    private int produceType_;
    /// <summary>Field 14, which the client reads and no other field of this message holds.</summary>
    public int produceType { get { return produceType_; } set { hasProduceType_ = true; produceType_ = value; memoizedSerializedSize = -1; } }
    private bool hasAnswer_;
    private int answer_;
    /// <summary>Field 15, which the client reads and no other field of this message holds.</summary>
    public int answer { get { return answer_; } set { hasAnswer_ = true; answer_ = value; memoizedSerializedSize = -1; } }
    /// <summary>The end of the work run and the runs done, as the work reply's handler reads them.</summary>
    public long cultivate { get { return ProduceEnd; } set { ProduceEnd = value; } }
    /// <summary>
    /// An alias of ProduceCount, field 11, that goes through its setter.
    /// </summary>
    public int autoSell { get { return ProduceCount; } set { ProduceCount = value; } }
    private bool hasIsRand_;
    /// <summary>
    /// Stored as an int32 for the wire. The property writes 1 or 0, while parsed values are kept as
    /// received, so any nonzero value reads as true.
    /// </summary>
    private int isRand_;
    /// <summary>Field 18, which the client reads and no other field of this message holds.</summary>
    public bool isRand { get { return isRand_ != 0; } set { hasIsRand_ = true; isRand_ = (value ? 1 : 0); memoizedSerializedSize = -1; } }
    private bool hasRand_;
    private string rand_ = string.Empty;
    /// <summary>Field 19, which the client reads and no other field of this message holds.</summary>
    public string rand { get { return rand_; } set { hasRand_ = true; rand_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Returns the cached total if it is set. Otherwise it sums the present fields and stores the
    /// result, so repeated sizing of an unchanged sprite costs one comparison.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) {
			return size;
		}
        
        // Fields are sized in number order, each only if its flag is set, so an instance with no
        // flags set has size 0.
        size = 0;
        if (HasSpriteId) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, SpriteId);
        }
        if (HasLevel) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, Level);
        }
        if (HasExp) {
          size += pb::CodedOutputStream.ComputeInt32Size(3, Exp);
        }
        if (HasHappy) {
          size += pb::CodedOutputStream.ComputeInt32Size(4, Happy);
        }
        if (HasHunger) {
          size += pb::CodedOutputStream.ComputeInt32Size(5, Hunger);
        }
        if (HasProduceEnd) {
          size += pb::CodedOutputStream.ComputeInt64Size(6, ProduceEnd);
        }
        if (HasSkill) {
          size += pb::CodedOutputStream.ComputeBytesSize(7, Skill);
        }
        if (HasProduct) {
          size += pb::CodedOutputStream.ComputeStringSize(8, Product);
        }
        if (HasTeaseCount) {
          size += pb::CodedOutputStream.ComputeInt32Size(9, TeaseCount);
        }
        if (HasFeedHappy) {
          size += pb::CodedOutputStream.ComputeInt32Size(10, FeedHappy);
        }
        if (HasProduceCount) {
          size += pb::CodedOutputStream.ComputeInt32Size(11, ProduceCount);
        }
        if (hasStar_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(12, star_);
        if (hasQuality_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(13, quality_);
        if (hasProduceType_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(14, produceType_);
        if (hasAnswer_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(15, answer_);
        // Field 18 needs a two-byte tag, because 18 × 8 = 144 is above 127. With isRand true, this
        // adds 2 + 1 = 3 bytes.
        if (hasIsRand_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(18, isRand_);
        // Field 19 likewise takes a two-byte tag (19 × 8 + 2 = 154), plus a length varint and the
        // string's UTF-8 bytes, so "ab" adds 2 + 1 + 2 = 5.
        if (hasRand_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(19, rand_);
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasSpriteId) {
        output.WriteInt32(1, SpriteId);
      }
      if (HasLevel) {
        output.WriteInt32(2, Level);
      }
      if (HasExp) {
        output.WriteInt32(3, Exp);
      }
      if (HasHappy) {
        output.WriteInt32(4, Happy);
      }
      if (HasHunger) {
        output.WriteInt32(5, Hunger);
      }
      if (HasProduceEnd) {
        output.WriteInt64(6, ProduceEnd);
      }
      if (HasSkill) {
        output.WriteBytes(7, Skill);
      }
      if (HasProduct) {
        output.WriteString(8, Product);
      }
      if (HasTeaseCount) {
        output.WriteInt32(9, TeaseCount);
      }
      if (HasFeedHappy) {
        output.WriteInt32(10, FeedHappy);
      }
      if (HasProduceCount) {
        output.WriteInt32(11, ProduceCount);
      }
      // Written in the same order and under the same flags as SerializedSize, so the cached size
      // equals the bytes produced.
      if (hasStar_) output.WriteInt32(12, star_);
      if (hasQuality_) output.WriteInt32(13, quality_);
      if (hasProduceType_) output.WriteInt32(14, produceType_);
      if (hasAnswer_) output.WriteInt32(15, answer_);
      if (hasIsRand_) output.WriteInt32(18, isRand_);
      if (hasRand_) output.WriteString(19, rand_);
    }
    #region MessageStreaming Methods
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SpriteInfo result = (SpriteInfo) extensionRegistry;
      // The cache is cleared first because cases 96 to 154 store directly into the backing fields
      // and skip the setters that would otherwise clear it.
      result.memoizedSerializedSize = -1;
      
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Cases 8 to 88 are fields 1 to 11, with tag = field × 8 + wire type. Varint tags end in
          // 0, such as 48 for the int64 field 6, and bytes or string tags end in 2, such as 58 for
          // field 7 and 66 for field 8.
          case 8: {
            result.SpriteId = input.ReadInt32();
            break;
          }
          case 16: {
            result.Level = input.ReadInt32();
            break;
          }
          case 24: {
            result.Exp = input.ReadInt32();
            break;
          }
          case 32: {
            result.Happy = input.ReadInt32();
            break;
          }
          case 40: {
            result.Hunger = input.ReadInt32();
            break;
          }
          case 48: {
            result.ProduceEnd = input.ReadInt64();
            break;
          }
          case 58: {
            result.Skill = input.ReadBytes();
            break;
          }
          case 66: {
            result.Product = input.ReadString();
            break;
          }
          case 72: {
            result.TeaseCount = input.ReadInt32();
            break;
          }
          case 80: {
            result.FeedHappy = input.ReadInt32();
            break;
          }
          case 88: {
            result.ProduceCount = input.ReadInt32();
            break;
          }
          // Tags 96, 104, 112 and 120 are fields 12 to 15 as varints. Each case sets its flag, so
          // a later WriteTo sends the value back out.
          case 96: { result.hasStar_ = true; result.star_ = input.ReadInt32(); break; }
          case 104: { result.hasQuality_ = true; result.quality_ = input.ReadInt32(); break; }
          case 112: { result.hasProduceType_ = true; result.produceType_ = input.ReadInt32(); break; }
          case 120: { result.hasAnswer_ = true; result.answer_ = input.ReadInt32(); break; }
          // Tag 144 is field 18 as a varint, and 154 is field 19, length-delimited. ReadTag
          // returns each as a single value even though each takes two bytes on the wire.
          case 144: { result.hasIsRand_ = true; result.isRand_ = input.ReadInt32(); break; }
          case 154: { result.hasRand_ = true; result.rand_ = input.ReadString(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
      
      return result;
    }
    #endregion
    
    /// <summary>
    /// No SpriteInfo field is required, so every instance counts as initialized.
    /// </summary>
    public override bool IsInitialized() {
        return true;
    }
    
  }
  #endregion
  
}

#pragma warning restore 1591, 0612, 3021
