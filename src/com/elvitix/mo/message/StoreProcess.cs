/*
 * Defines store-related packets and their protobuf wire handling. BuyResult is made of five
 * repeated message lists. CSBuyByTable, CSBuySale, CSBuySpecial and CSGetOrderState carry scalar,
 * string or nested fields, CSSyncShopAtt carries one repeated list, and four further requests have
 * no fields. The classes with fields share one cycle: setters or Add methods store a value and
 * reset a cached size, SerializedSize computes and caches the byte total, WriteTo emits fields in
 * ascending number order, and MergeFrom reads tags into an existing instance until the input ends.
 * Nested and listed messages are sized, written and checked through their own SerializedSize,
 * WriteTo and IsInitialized.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;








namespace com.elvitix.mo.message {
  
  /// <summary>
  /// Holds only repeated fields 2 to 6, each a list of nested messages. There is no field 1 and no
  /// presence flag, so an instance with all lists empty sizes to 0 and writes no bytes.
  /// </summary>
  [global::System.Serializable]
  public class BuyResult : PacketDistributed {
    #region Static variables and constructor

    /// <summary>Field number for Protobuf wire format.</summary>
    public const int PlayerAttArrayFieldNumber = 2;
    /// <summary>Field number for Protobuf wire format.</summary>
    public const int ItemInfoArrayFieldNumber = 3;
    /// <summary>Field number for Protobuf wire format.</summary>
    public const int EquipmentInfoArrayFieldNumber = 4;
    /// <summary>Field number for Protobuf wire format.</summary>
    public const int StatisticFieldNumber = 5;
    /// <summary>Field number for Protobuf wire format.</summary>
    public const int ArtifactInfoFieldNumber = 6;

    #endregion

    #region Constructors and field initializers

    public BuyResult() { }

    #endregion

    #region Properties and methods

    #region getset fields

    /// <summary>
    /// Entries for this list are added through AddPlayerAtt and read through GetPlayerAtt.
    /// playerAttCount is another name for PlayerAttArrayCount.
    /// </summary>
    private PopsicleList<global::com.elvitix.mo.message.AttStruct> playerAttArray_ = new PopsicleList<global::com.elvitix.mo.message.AttStruct> ();
    public IList<global::com.elvitix.mo.message.AttStruct> PlayerAttArrayList {
      get { return pbc::Lists.AsReadOnly(playerAttArray_); }
    }
    public int playerAttCount { get { return PlayerAttArrayCount; } }
    public int PlayerAttArrayCount {
      get { return playerAttArray_.Count; }
    }
    /// <summary>
    /// Indexes the list directly, so an index outside 0 to count-1 throws as list indexing does.
    /// </summary>
    public global::com.elvitix.mo.message.AttStruct GetPlayerAtt(int index) {
      return playerAttArray_[index];
    }
    public void AddPlayerAtt(global::com.elvitix.mo.message.AttStruct value) {
      playerAttArray_.Add(value);
      memoizedSerializedSize = -1;
    }

    private PopsicleList<global::com.elvitix.mo.message.ItemInfo> itemInfoArray_ = new PopsicleList<global::com.elvitix.mo.message.ItemInfo> ();
    public IList<global::com.elvitix.mo.message.ItemInfo> ItemInfoArrayList {
      get { return pbc::Lists.AsReadOnly(itemInfoArray_); }
    }
    /// <summary>
    /// itemCount forwards to ItemInfoArrayCount, the number of field-3 entries.
    /// </summary>
    public int itemCount { get { return ItemInfoArrayCount; } }
    public int ItemInfoArrayCount {
      get { return itemInfoArray_.Count; }
    }
    public global::com.elvitix.mo.message.ItemInfo GetItemInfo(int index) {
      return itemInfoArray_[index];
    }
    public void AddItemInfo(global::com.elvitix.mo.message.ItemInfo value) {
      itemInfoArray_.Add(value);
      memoizedSerializedSize = -1;
    }

    private PopsicleList<global::com.elvitix.mo.message.EquipmentInfo> equipmentInfoArray_ = new PopsicleList<global::com.elvitix.mo.message.EquipmentInfo> ();
    public IList<global::com.elvitix.mo.message.EquipmentInfo> EquipmentInfoArrayList {
      get { return pbc::Lists.AsReadOnly(equipmentInfoArray_); }
    }
    public int equipmentCount { get { return EquipmentInfoArrayCount; } }
    public int EquipmentInfoArrayCount {
      get { return equipmentInfoArray_.Count; }
    }
    public global::com.elvitix.mo.message.EquipmentInfo GetEquipmentInfo(int index) {
      return equipmentInfoArray_[index];
    }
    public void AddEquipmentInfo(global::com.elvitix.mo.message.EquipmentInfo value) {
      equipmentInfoArray_.Add(value);
      memoizedSerializedSize = -1;
    }

    private PopsicleList<global::com.elvitix.mo.message.SDataStruct> statistic_ = new PopsicleList<global::com.elvitix.mo.message.SDataStruct> ();
    /// <summary>
    /// updTask and updTaskCount are other names for StatisticList and StatisticCount, and all of
    /// them read the field-5 list.
    /// </summary>
    public IList<global::com.elvitix.mo.message.SDataStruct> updTask { get { return StatisticList; } }
    public IList<global::com.elvitix.mo.message.SDataStruct> StatisticList {
      get { return pbc::Lists.AsReadOnly(statistic_); }
    }
    public int updTaskCount { get { return StatisticCount; } }
    public int StatisticCount {
      get { return statistic_.Count; }
    }
    public global::com.elvitix.mo.message.SDataStruct GetStatistic(int index) {
      return statistic_[index];
    }
    public void AddStatistic(global::com.elvitix.mo.message.SDataStruct value) {
      statistic_.Add(value);
      memoizedSerializedSize = -1;
    }

    /// <summary>
    /// artifactInfoList and artifactCount forward to ArtifactInfoList and ArtifactInfoCount for
    /// field 6.
    /// </summary>
    private PopsicleList<global::com.elvitix.mo.message.ArtifactInfo> artifactInfo_ = new PopsicleList<global::com.elvitix.mo.message.ArtifactInfo> ();
    public IList<global::com.elvitix.mo.message.ArtifactInfo> artifactInfoList { get { return ArtifactInfoList; } }
    public IList<global::com.elvitix.mo.message.ArtifactInfo> ArtifactInfoList {
      get { return pbc::Lists.AsReadOnly(artifactInfo_); }
    }
    public int artifactCount { get { return ArtifactInfoCount; } }
    public int ArtifactInfoCount {
      get { return artifactInfo_.Count; }
    }
    public global::com.elvitix.mo.message.ArtifactInfo GetArtifactInfo(int index) {
      return artifactInfo_[index];
    }
    public void AddArtifactInfo(global::com.elvitix.mo.message.ArtifactInfo value) {
      artifactInfo_.Add(value);
      memoizedSerializedSize = -1;
    }
    #endregion

    #region Overrided Serialize, Deserialize methods, except fo Parsing
    /// <summary>
    /// A value of -1 means the size has not been computed yet. Adding an entry resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Incidate the full size of the object, can be used as payloadlen only.
    /// </summary>
    public override int SerializedSize() {
      // The cached total is reused as long as no Add method on this object has run since. Changes
      // made inside an entry after caching do not reset it.
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      // Each entry costs tag + varint length + body. Three AttStruct entries of 10 bytes each add
      // 3 * (1 + 1 + 10) = 36 bytes.
      foreach(global::com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
        int msgSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      foreach(global::com.elvitix.mo.message.ItemInfo element in ItemInfoArrayList) {
        int msgSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      foreach(global::com.elvitix.mo.message.EquipmentInfo element in EquipmentInfoArrayList) {
        int msgSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      foreach(global::com.elvitix.mo.message.SDataStruct element in StatisticList) {
        int msgSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      // Field 6 follows the same rule. Field numbers up to 15 need a single tag byte, so every
      // list here pays 1 byte of tag per entry.
      foreach(global::com.elvitix.mo.message.ArtifactInfo element in ArtifactInfoList) {
        int msgSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(6) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      memoizedSerializedSize = size;

      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      // Fills the size cache first. The lists are then written in field order 2 to 6, each entry
      // as tag, length prefix and body, matching how SerializedSize counted them.
      int size = SerializedSize();
      foreach(global::com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach(global::com.elvitix.mo.message.ItemInfo element in ItemInfoArrayList) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach(global::com.elvitix.mo.message.EquipmentInfo element in EquipmentInfoArrayList) {
        output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach(global::com.elvitix.mo.message.SDataStruct element in StatisticList) {
        output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach(global::com.elvitix.mo.message.ArtifactInfo element in ArtifactInfoList) {
        output.WriteTag(6, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry)  {
      // Fills the instance given as the second argument, which must be a BuyResult or the cast
      // throws.
      BuyResult ret = (BuyResult)(object)extensionRegistry;
      while (true) {
        // With wire type 2 the tags are field * 8 + 2: 18, 26, 34, 42 and 50 stand for fields 2 to
        // 6. A tag of 0 marks the end of input and returns the filled instance.
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          default: {
            // Unlisted tags are skipped, including a listed field number sent with a different
            // wire type.
            input.SkipField(tag);
            break;
          }
          // Each entry read is appended. Every list keeps stream order even when entries of
          // different fields are interleaved in the input.
          case 18: {
            global::com.elvitix.mo.message.AttStruct subMessage = new global::com.elvitix.mo.message.AttStruct();
            input.ReadMessage(subMessage);
            ret.AddPlayerAtt(subMessage);
            break;
          }
          case 26: {
            global::com.elvitix.mo.message.ItemInfo subMessage = new global::com.elvitix.mo.message.ItemInfo();
            input.ReadMessage(subMessage);
            ret.AddItemInfo(subMessage);
            break;
          }
          case 34: {
            global::com.elvitix.mo.message.EquipmentInfo subMessage = new global::com.elvitix.mo.message.EquipmentInfo();
            input.ReadMessage(subMessage);
            ret.AddEquipmentInfo(subMessage);
            break;
          }
          case 42: {
            global::com.elvitix.mo.message.SDataStruct subMessage = new global::com.elvitix.mo.message.SDataStruct();
            input.ReadMessage(subMessage);
            ret.AddStatistic(subMessage);
            break;
          }
          case 50: {
            global::com.elvitix.mo.message.ArtifactInfo subMessage = new global::com.elvitix.mo.message.ArtifactInfo();
            input.ReadMessage(subMessage);
            ret.AddArtifactInfo(subMessage);
            break;
          }
        }
      }
    }
    /// <summary>
    /// Returns false at the first entry, in any of the five lists, that reports itself
    /// uninitialized. Empty lists pass.
    /// </summary>
    public override bool IsInitialized() {
      foreach(global::com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
        if (!element.IsInitialized()) return false;
      }
      foreach(global::com.elvitix.mo.message.ItemInfo element in ItemInfoArrayList) {
        if (!element.IsInitialized()) return false;
      }
      foreach(global::com.elvitix.mo.message.EquipmentInfo element in EquipmentInfoArrayList) {
        if (!element.IsInitialized()) return false;
      }
      foreach(global::com.elvitix.mo.message.SDataStruct element in StatisticList) {
        if (!element.IsInitialized()) return false;
      }
      foreach(global::com.elvitix.mo.message.ArtifactInfo element in ArtifactInfoList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
    #endregion

    #endregion
  }
  
  #region Messages
  /// <summary>
  /// A request with an optional int in field 1 and a ShopParamStruct in field 2.
  /// </summary>
  [global::System.Serializable]
  public class CSBuyByTable : PacketDistributed {
    #region Static variables and constructor

    /// <summary>Field number for Protobuf wire format.</summary>
    public const int ShopGoodsIndexFieldNumber = 1;
    /// <summary>Field number for Protobuf wire format.</summary>
    public const int ParamFieldNumber = 2;

    #endregion

    #region Constructors and field initializers

    public CSBuyByTable() { }

    #endregion

    #region Properties and methods

    #region getset fields

    /// <summary>
    /// Only SetShopGoodsIndex sets this flag. An index left at its default is omitted, while an
    /// explicitly set 0 is sent as 2 bytes: tag 8, then value 0.
    /// </summary>
    private bool hasShopGoodsIndex;
    public bool HasShopGoodsIndex {
      get { return hasShopGoodsIndex; }
    }
    private int shopGoodsIndex_ = 0;
    public int ShopGoodsIndex {
      get { return shopGoodsIndex_; }
      set { SetShopGoodsIndex (value); }
    }
    public void SetShopGoodsIndex(int value) {
      hasShopGoodsIndex = true;
      memoizedSerializedSize = -1;
      shopGoodsIndex_ = value;
    }

    private bool hasParam;
    public bool HasParam {
      get { return hasParam; }
    }
    /// <summary>
    /// Starts as an empty ShopParamStruct. SerializedSize and WriteTo use it whether or not
    /// SetParam was called, but IsInitialized checks it only after it was assigned.
    /// </summary>
    private global::com.elvitix.mo.message.ShopParamStruct param_ = new global::com.elvitix.mo.message.ShopParamStruct { };
    public global::com.elvitix.mo.message.ShopParamStruct Param {
      get { return param_; }
      set { SetParam (value); }
    }
    public void SetParam(global::com.elvitix.mo.message.ShopParamStruct value) {
      hasParam = true;
      memoizedSerializedSize = -1;
      param_ = value;
    }
    #endregion

    #region Overrided Serialize, Deserialize methods, except fo Parsing
    /// <summary>
    /// A value of -1 means the size has not been computed yet. The result is kept until an edit
    /// resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Incidate the full size of the object, can be used as payloadlen only.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      // Starts from zero and adds field 1 only when it was set. Field 2 is then always added.
      size = 0;
      if (HasShopGoodsIndex) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, ShopGoodsIndex);
      }
      // Field 2 is counted without a presence check. If Param serializes to 0 bytes, it still adds
      // 2 bytes: the tag and a zero length.
      size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) Param.SerializedSize()) + Param.SerializedSize();
      memoizedSerializedSize = size;

      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      // Writes in the same order SerializedSize counts: field 1 if set, then field 2 with its
      // length prefix.
      if (HasShopGoodsIndex) {
        output.WriteInt32(1, ShopGoodsIndex);
      }
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Param.SerializedSize());
      Param.WriteTo(output);
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry)  {
      // Reads into the instance passed in, which must be a CSBuyByTable or the cast throws.
      CSBuyByTable ret = (CSBuyByTable)(object)extensionRegistry;
      while (true) {
        // Tag 8 is field 1 as a varint and 18 is field 2 as length-delimited. Any other tag is
        // skipped, and 0 ends the loop.
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            ret.ShopGoodsIndex = input.ReadInt32();
            break;
          }
          case 18: {
            global::com.elvitix.mo.message.ShopParamStruct subMessage = new global::com.elvitix.mo.message.ShopParamStruct();
            input.ReadMessage(subMessage);
            // Assigning through Param sets hasParam, so IsInitialized will then check the parsed
            // value.
            ret.Param = subMessage;
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // Param is validated only after it has been assigned; the default instance is skipped.
      if (HasParam) {
        if (!Param.IsInitialized()) return false;
      }
      return true;
    }
    #endregion

    #endregion
  }
  
  /// <summary>
  /// Carries one optional int in field 1. m_SaleID is another name for GoodsId, and both go through
  /// SetGoodsId.
  /// </summary>
  [global::System.Serializable]
  public class CSBuySale : PacketDistributed {
    #region Static variables and constructor

    /// <summary>Field number for Protobuf wire format.</summary>
    public const int GoodsIdFieldNumber = 1;

    #endregion

    #region Constructors and field initializers

    public CSBuySale() { }

    #endregion

    #region Properties and methods

    #region getset fields

    /// <summary>
    /// While this flag is false the message is empty: SerializedSize returns 0 and WriteTo writes
    /// nothing.
    /// </summary>
    private bool hasGoodsId;
    public bool HasGoodsId {
      get { return hasGoodsId; }
    }
    private int goodsId_ = 0;
    public int m_SaleID { get { return GoodsId; } set { GoodsId = value; } }
    public int GoodsId {
      get { return goodsId_; }
      set { SetGoodsId (value); }
    }
    public void SetGoodsId(int value) {
      hasGoodsId = true;
      memoizedSerializedSize = -1;
      goodsId_ = value;
    }
    #endregion

    #region Overrided Serialize, Deserialize methods, except fo Parsing
    /// <summary>
    /// A value of -1 means the size has not been computed yet. The result is kept until a setter
    /// resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Incidate the full size of the object, can be used as payloadlen only.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      // A GoodsId of 5 takes 1 tag byte + 1 value byte = 2. Values of 128 or more need a second
      // varint byte.
      if (HasGoodsId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, GoodsId);
      }
      memoizedSerializedSize = size;

      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasGoodsId) {
        output.WriteInt32(1, GoodsId);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry)  {
      CSBuySale ret = (CSBuySale)(object)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            // Setting through GoodsId marks the field present, so writing this object again
            // includes field 1 even when the value read was 0.
            ret.GoodsId = input.ReadInt32();
            break;
          }
        }
      }
    }
    /// <summary>
    /// There are no nested messages to check, so this returns true in every case.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
    #endregion

    #endregion
  }
  
  /// <summary>
  /// A request with optional ints in fields 1 and 2 and a ShopParamStruct in field 3 that is sized
  /// and written whether or not it was assigned.
  /// </summary>
  [global::System.Serializable]
  public class CSBuySpecial : PacketDistributed {
    #region Static variables and constructor

    /// <summary>Field number for Protobuf wire format.</summary>
    public const int ShopGoodsIndexFieldNumber = 1;
    /// <summary>Field number for Protobuf wire format.</summary>
    public const int BuyCountFieldNumber = 2;
    /// <summary>Field number for Protobuf wire format.</summary>
    public const int ParamFieldNumber = 3;

    #endregion

    #region Constructors and field initializers

    public CSBuySpecial() { }

    #endregion

    #region Properties and methods

    #region getset fields

    private bool hasShopGoodsIndex;
    public bool HasShopGoodsIndex {
      get { return hasShopGoodsIndex; }
    }
    private int shopGoodsIndex_ = 0;
    /// <summary>
    /// mTempIndex is another name for ShopGoodsIndex, and assigning it also marks field 1 present.
    /// </summary>
    public int mTempIndex { get { return ShopGoodsIndex; } set { ShopGoodsIndex = value; } }
    public int ShopGoodsIndex {
      get { return shopGoodsIndex_; }
      set { SetShopGoodsIndex (value); }
    }
    public void SetShopGoodsIndex(int value) {
      hasShopGoodsIndex = true;
      memoizedSerializedSize = -1;
      shopGoodsIndex_ = value;
    }

    /// <summary>
    /// BuyCount goes on the wire only after SetBuyCount or the property setter has run. A default 0
    /// is left out.
    /// </summary>
    private bool hasBuyCount;
    public bool HasBuyCount {
      get { return hasBuyCount; }
    }
    private int buyCount_ = 0;
    public int BuyCount {
      get { return buyCount_; }
      set { SetBuyCount (value); }
    }
    public void SetBuyCount(int value) {
      hasBuyCount = true;
      memoizedSerializedSize = -1;
      buyCount_ = value;
    }

    private bool hasParam;
    public bool HasParam {
      get { return hasParam; }
    }
    private global::com.elvitix.mo.message.ShopParamStruct param_ = new global::com.elvitix.mo.message.ShopParamStruct { };
    public global::com.elvitix.mo.message.ShopParamStruct Param {
      get { return param_; }
      set { SetParam (value); }
    }
    public void SetParam(global::com.elvitix.mo.message.ShopParamStruct value) {
      hasParam = true;
      memoizedSerializedSize = -1;
      param_ = value;
    }
    #endregion

    #region Overrided Serialize, Deserialize methods, except fo Parsing
    /// <summary>
    /// A value of -1 means the size has not been computed yet. The result is kept until an edit
    /// resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Incidate the full size of the object, can be used as payloadlen only.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasShopGoodsIndex) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, ShopGoodsIndex);
      }
      if (HasBuyCount) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, BuyCount);
      }
      // Worked example: ShopGoodsIndex 3 and BuyCount 2 take 2 bytes each. A 4-byte Param adds 1 +
      // 1 + 4 = 6, giving 10 in total.
      size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) Param.SerializedSize()) + Param.SerializedSize();
      memoizedSerializedSize = size;

      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      // Writes field 1 and field 2 only if they were set, then always field 3, in the order
      // SerializedSize counted them.
      int size = SerializedSize();
      if (HasShopGoodsIndex) {
        output.WriteInt32(1, ShopGoodsIndex);
      }
      if (HasBuyCount) {
        output.WriteInt32(2, BuyCount);
      }
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Param.SerializedSize());
      Param.WriteTo(output);
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry)  {
      // Reads into the instance passed in, which must be a CSBuySpecial or the cast throws.
      CSBuySpecial ret = (CSBuySpecial)(object)extensionRegistry;
      while (true) {
        // Tags 8 and 16 are fields 1 and 2 as varints, and 26 is field 3 as length-delimited (3 *
        // 8 + 2).
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            ret.ShopGoodsIndex = input.ReadInt32();
            break;
          }
          case 16: {
            // A repeated field 2 overwrites the earlier value, so the last one read wins.
            ret.BuyCount = input.ReadInt32();
            break;
          }
          case 26: {
            global::com.elvitix.mo.message.ShopParamStruct subMessage = new global::com.elvitix.mo.message.ShopParamStruct();
            input.ReadMessage(subMessage);
            ret.Param = subMessage;
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // Param is checked only once assigned; the empty default is not inspected.
      if (HasParam) {
        if (!Param.IsInitialized()) return false;
      }
      return true;
    }
    #endregion

    #endregion
  }
  
  /// <summary>
  /// Carries one optional string in field 1.
  /// </summary>
  [global::System.Serializable]
  public class CSGetOrderState : PacketDistributed {
    #region Static variables and constructor

    /// <summary>Field number for Protobuf wire format.</summary>
    public const int OrderIDFieldNumber = 1;

    #endregion

    #region Constructors and field initializers

    public CSGetOrderState() { }

    #endregion

    #region Properties and methods

    #region getset fields

    private bool hasOrderID;
    public bool HasOrderID {
      get { return hasOrderID; }
    }
    /// <summary>
    /// Starts empty. An empty string goes on the wire only if it was set explicitly, as a tag and a
    /// zero length.
    /// </summary>
    private string orderID_ = string.Empty;
    public string OrderID {
      get { return orderID_; }
      set { SetOrderID (value); }
    }
    public void SetOrderID(string value) {
      hasOrderID = true;
      memoizedSerializedSize = -1;
      orderID_ = value;
    }
    #endregion

    #region Overrided Serialize, Deserialize methods, except fo Parsing
    /// <summary>
    /// A value of -1 means the size has not been computed yet. The result is kept until a setter
    /// resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Incidate the full size of the object, can be used as payloadlen only.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasOrderID) {
        // A string field costs tag + varint byte length + UTF-8 bytes. An ID of 12 ASCII
        // characters gives 1 + 1 + 12 = 14.
        size += pb::CodedOutputStream.ComputeStringSize(1, OrderID);
      }
      memoizedSerializedSize = size;

      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasOrderID) {
        output.WriteString(1, OrderID);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry)  {
      CSGetOrderState ret = (CSGetOrderState)(object)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          // Tag 10 is field 1 as length-delimited (1 * 8 + 2). Setting through OrderID marks the
          // field present.
          case 10: {
            ret.OrderID = input.ReadString();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
    #endregion

    #endregion
  }
  
  /// <summary>
  /// Has no fields. It sizes to 0, writes no bytes, and MergeFrom skips every tag until the end of
  /// input.
  /// </summary>
  [global::System.Serializable]
  public class CSGetProductList : PacketDistributed {
    #region Constructors and field initializers

    public CSGetProductList() { }

    #endregion

    #region Properties and methods

    #region Overrided Serialize, Deserialize methods, except fo Parsing
    /// <summary>
    /// Nothing resets this cache, so after the first SerializedSize call it holds 0 for good.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Incidate the full size of the object, can be used as payloadlen only.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      memoizedSerializedSize = size;

      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      // Only fills the size cache; with no fields there are no bytes to write.
      int size = SerializedSize();
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry)  {
      CSGetProductList ret = (CSGetProductList)(object)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          default: {
            // Every field in the input is skipped, so input that carries fields still parses into
            // an empty instance.
            input.SkipField(tag);
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
    #endregion

    #endregion
  }
  
  /// <summary>
  /// Same empty layout as CSGetProductList: zero bytes on the wire, and MergeFrom discards all
  /// fields.
  /// </summary>
  [global::System.Serializable]
  public class CSRefreshSale : PacketDistributed {
    #region Constructors and field initializers

    public CSRefreshSale() { }

    #endregion

    #region Properties and methods

    #region Overrided Serialize, Deserialize methods, except fo Parsing
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Incidate the full size of the object, can be used as payloadlen only.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      memoizedSerializedSize = size;

      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry)  {
      CSRefreshSale ret = (CSRefreshSale)(object)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          default: {
            input.SkipField(tag);
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
    #endregion

    #endregion
  }
  
  /// <summary>
  /// Same empty layout as CSGetProductList: SerializedSize gives 0 and WriteTo emits nothing.
  /// </summary>
  [global::System.Serializable]
  public class CSSaleReward : PacketDistributed {
    #region Constructors and field initializers

    public CSSaleReward() { }

    #endregion

    #region Properties and methods

    #region Overrided Serialize, Deserialize methods, except fo Parsing
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Incidate the full size of the object, can be used as payloadlen only.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      memoizedSerializedSize = size;

      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry)  {
      CSSaleReward ret = (CSSaleReward)(object)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          default: {
            input.SkipField(tag);
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
    #endregion

    #endregion
  }
  
  /// <summary>
  /// Same empty layout as CSGetProductList, with one cached size of 0 and no fields to parse.
  /// </summary>
  [global::System.Serializable]
  public class CSSyncSale : PacketDistributed {
    #region Constructors and field initializers

    public CSSyncSale() { }

    #endregion

    #region Properties and methods

    #region Overrided Serialize, Deserialize methods, except fo Parsing
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Incidate the full size of the object, can be used as payloadlen only.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      memoizedSerializedSize = size;

      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry)  {
      CSSyncSale ret = (CSSyncSale)(object)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          default: {
            input.SkipField(tag);
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
    #endregion

    #endregion
  }
  
  /// <summary>
  /// Carries one repeated field 1 made of ShopAttObj messages.
  /// </summary>
  [global::System.Serializable]
  public class CSSyncShopAtt : PacketDistributed {
    #region Static variables and constructor

    /// <summary>Field number for Protobuf wire format.</summary>
    public const int ShopAttIDArrayFieldNumber = 1;

    #endregion

    #region Constructors and field initializers

    public CSSyncShopAtt() { }

    #endregion

    #region Properties and methods

    #region getset fields

    /// <summary>
    /// Callers read the list through a read-only wrapper, and entries are added only through
    /// AddShopAttIDArray, which also clears the cached size.
    /// </summary>
    private PopsicleList<global::com.elvitix.mo.message.ShopAttObj> shopAttIDArray_ = new PopsicleList<global::com.elvitix.mo.message.ShopAttObj> ();
    public IList<global::com.elvitix.mo.message.ShopAttObj> ShopAttIDArrayList {
      get { return pbc::Lists.AsReadOnly(shopAttIDArray_); }
    }
    public int ShopAttIDArrayCount {
      get { return shopAttIDArray_.Count; }
    }
    public global::com.elvitix.mo.message.ShopAttObj GetShopAttIDArray(int index) {
      return shopAttIDArray_[index];
    }
    public void AddShopAttIDArray(global::com.elvitix.mo.message.ShopAttObj value) {
      shopAttIDArray_.Add(value);
      memoizedSerializedSize = -1;
    }
    #endregion

    #region Overrided Serialize, Deserialize methods, except fo Parsing
    /// <summary>
    /// A value of -1 means the size has not been computed yet. Adding an entry resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Incidate the full size of the object, can be used as payloadlen only.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      foreach(global::com.elvitix.mo.message.ShopAttObj element in ShopAttIDArrayList) {
        int msgSize = element.SerializedSize();
        // Two entries of 5 bytes each give 2 * (1 + 1 + 5) = 14 bytes, and an empty list gives 0.
        size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      memoizedSerializedSize = size;

      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      foreach(global::com.elvitix.mo.message.ShopAttObj element in ShopAttIDArrayList) {
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry)  {
      CSSyncShopAtt ret = (CSSyncShopAtt)(object)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          // Tag 10 is field 1 as length-delimited, and each occurrence appends one ShopAttObj in
          // stream order.
          case 10: {
            global::com.elvitix.mo.message.ShopAttObj subMessage = new global::com.elvitix.mo.message.ShopAttObj();
            input.ReadMessage(subMessage);
            ret.AddShopAttIDArray(subMessage);
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // Returns false as soon as one entry reports itself uninitialized. An empty list passes.
      foreach(global::com.elvitix.mo.message.ShopAttObj element in ShopAttIDArrayList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
    #endregion

    #endregion
  }
  
  #endregion

}
