/*
 * Shop messages. ShopAttObj names a goods entry with a special attribute id and a repeated list of
 * attribute ids. ShopAttResult returns a goods id, a special attribute and a repeated list of
 * nested AttStruct records. ShopParamStruct carries an optional int, an optional string and an
 * optional byte string. In each message, setters and Add methods mark presence or append and reset
 * the cached size, SerializedSize computes that cache, WriteTo writes present fields in number
 * order, and MergeFrom fills the given instance.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  #region Messages
  [global::System.SerializableAttribute()]
  public class ShopAttObj : PacketDistributed {
    public const int GoodsIdFieldNumber = 1;
    public const int SpecialAttIdFieldNumber = 2;
    public const int GoodsAttIdFieldNumber = 3;
    private bool hasGoodsId;
    private int goodsId_;
    private bool hasSpecialAttId;
    private int specialAttId_;
    private pbc::PopsicleList<int> goodsAttId_ = new pbc::PopsicleList<int>();
    private int memoizedSerializedSize = -1;
    public bool HasGoodsId {
      get { return hasGoodsId; }
    }
    public int GoodsId {
      get { return goodsId_; }
      set { SetGoodsId(value); }
    }
    public void SetGoodsId(int value) {
      hasGoodsId = true;
      memoizedSerializedSize = -1;
      goodsId_ = value;
    }
    public bool HasSpecialAttId {
      get { return hasSpecialAttId; }
    }
    /// <summary>
    /// Its setter is SetSpecialGoodsId, which sets the presence flag for field 2 despite the
    /// different name.
    /// </summary>
    public int SpecialAttId {
      get { return specialAttId_; }
      set { SetSpecialGoodsId(value); }
    }
    public void SetSpecialGoodsId(int value) {
      hasSpecialAttId = true;
      memoizedSerializedSize = -1;
      specialAttId_ = value;
    }
    /// <summary>
    /// Read-only view of field 3; append through AddGoodsAttId so that the size cache is reset.
    /// </summary>
    public scg::IList<int> GoodsAttIdList {
      get { return pbc::Lists.AsReadOnly<int>(goodsAttId_); }
    }
    public int GoodsAttIdCount {
      get { return goodsAttId_.Count; }
    }
    public int GetGoodsAttId(int index) {
      return goodsAttId_[index];
    }
    public void AddGoodsAttId(int value) {
      goodsAttId_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      // Each id in field 3 costs its varint plus a one-byte tag; GoodsId 10 with ids 1 and 2 gives
      // 2 + (1+1) + (1+1) = 6 bytes.
      size = 0;
      if (HasGoodsId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, GoodsId);
      }
      if (HasSpecialAttId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, SpecialAttId);
      }
      {
        int dataSize = 0;
        foreach (int element in GoodsAttIdList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * goodsAttId_.Count;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasGoodsId) {
        output.WriteInt32(1, GoodsId);
      }
      if (HasSpecialAttId) {
        output.WriteInt32(2, SpecialAttId);
      }
      if (goodsAttId_.Count > 0) {
        foreach (int element in GoodsAttIdList) {
          output.WriteInt32(3, element);
        }
      }
    }
    
    /// <summary>
    /// Casts other to ShopAttObj and fills it in place. GoodsId and SpecialAttId keep the last
    /// value read, while GoodsAttId entries accumulate.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      ShopAttObj result = (ShopAttObj) other;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.GoodsId = input.ReadInt32();
            break;
          }
          case 16: {
            result.SpecialAttId = input.ReadInt32();
            break;
          }
          // Tag 24 is field 3 as a varint. Every occurrence appends, so a list read twice into the
          // same instance holds both sets.
          case 24: {
            result.AddGoodsAttId(input.ReadInt32());
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
  }
  
  [global::System.SerializableAttribute()]
  public class ShopAttResult : PacketDistributed {
    public const int GoodsIdFieldNumber = 1;
    public const int SpecialAttFieldNumber = 2;
    public const int AttValuesFieldNumber = 3;
    private bool hasGoodsId;
    private int goodsId_;
    private bool hasSpecialAtt;
    private int specialAtt_;
    /// <summary>
    /// Holds field 3 as nested AttStruct messages in the order they were added or read.
    /// </summary>
    private pbc::PopsicleList<global::com.elvitix.mo.message.AttStruct> attValues_ = new pbc::PopsicleList<global::com.elvitix.mo.message.AttStruct>();
    private int memoizedSerializedSize = -1;
    public bool HasGoodsId {
      get { return hasGoodsId; }
    }
    /// <summary>
    /// goodsIndexId and goodId both alias GoodsId; setting any of the three changes the same value
    /// and the same flag.
    /// </summary>
    public int goodsIndexId { get { return GoodsId; } set { GoodsId = value; } }
    public int goodId { get { return GoodsId; } set { GoodsId = value; } }
    public int GoodsId {
      get { return goodsId_; }
      set { SetGoodsId(value); }
    }
    public void SetGoodsId(int value) {
      hasGoodsId = true;
      memoizedSerializedSize = -1;
      goodsId_ = value;
    }
    public bool HasSpecialAtt {
      get { return hasSpecialAtt; }
    }
    /// <summary>
    /// shopGoodsId and specialId both alias SpecialAtt, field 2, and write through
    /// SetSpecialGoodsId.
    /// </summary>
    public int shopGoodsId { get { return SpecialAtt; } set { SpecialAtt = value; } }
    public int specialId { get { return SpecialAtt; } set { SpecialAtt = value; } }
    public int SpecialAtt {
      get { return specialAtt_; }
      set { SetSpecialGoodsId(value); }
    }
    public void SetSpecialGoodsId(int value) {
      hasSpecialAtt = true;
      memoizedSerializedSize = -1;
      specialAtt_ = value;
    }
    /// <summary>
    /// Alias that returns the same read-only view as AttValuesList.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.AttStruct> shopAttr { get { return AttValuesList; } }
    public scg::IList<global::com.elvitix.mo.message.AttStruct> AttValuesList {
      get { return pbc::Lists.AsReadOnly<global::com.elvitix.mo.message.AttStruct>(attValues_); }
    }
    public int attCounter { get { return AttValuesCount; } }
    public int AttValuesCount {
      get { return attValues_.Count; }
    }
    public global::com.elvitix.mo.message.AttStruct GetAttValues(int index) {
      return attValues_[index];
    }
    /// <summary>
    /// Appends and resets the cache. Changes made later inside an added AttStruct are not seen by a
    /// size that this message has already cached.
    /// </summary>
    public void AddAttValues(global::com.elvitix.mo.message.AttStruct value) {
      attValues_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasGoodsId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, GoodsId);
      }
      if (HasSpecialAtt) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, SpecialAtt);
      }
      // Each nested record costs tag + length prefix + body. An AttStruct of 4 bytes adds 1 + 1 +
      // 4 = 6, and one of 200 bytes adds 1 + 2 + 200 = 203, because the length itself needs two
      // varint bytes.
      foreach (global::com.elvitix.mo.message.AttStruct element in AttValuesList) {
        int psize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) +
            pb::CodedOutputStream.ComputeRawVarint32Size((uint) psize) + psize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// Writes fields 1 and 2 as varints only when flagged, then every AttStruct, each framed by its
    /// own tag and length.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasGoodsId) {
        output.WriteInt32(1, GoodsId);
      }
      if (HasSpecialAtt) {
        output.WriteInt32(2, SpecialAtt);
      }
      // The length written before each record comes from the same SerializedSize call as the size
      // count, so the two agree as long as the records are not changed in between.
      foreach (global::com.elvitix.mo.message.AttStruct element in AttValuesList) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint)element.SerializedSize());
        element.WriteTo(output);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      ShopAttResult result = (ShopAttResult) other;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.GoodsId = input.ReadInt32();
            break;
          }
          case 16: {
            result.SpecialAtt = input.ReadInt32();
            break;
          }
          // Tag 26 is field 3, length-delimited; each occurrence decodes into a new AttStruct and
          // appends it.
          case 26: {
            AttStruct subMessage = new AttStruct();
            input.ReadMessage(subMessage);
            result.AddAttValues(subMessage);
            break;
          }
        }
      }
    }
    /// <summary>
    /// Returns false at the first nested AttStruct that is not initialized; an empty list passes.
    /// </summary>
    public override bool IsInitialized() {
      foreach (global::com.elvitix.mo.message.AttStruct element in AttValuesList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }
  
  /// <summary>
  /// ShopParamStruct's three fields are independent optional values; none is required and any
  /// combination may be present.
  /// </summary>
  [global::System.SerializableAttribute()]
  public class ShopParamStruct : PacketDistributed {
    public const int IntValueFieldNumber = 1;
    private bool hasIntValue;
    private int intValue_;
    public bool HasIntValue {
      get { return hasIntValue; }
    }
    public int IntValue {
      get { return intValue_; }
      set { SetIntValue(value); }
    }
    public void SetIntValue(int value) {
      hasIntValue = true;
      memoizedSerializedSize = -1;
      intValue_ = value;
    }
    public const int StrValueFieldNumber = 2;
    private bool hasStrValue;
    /// <summary>
    /// Empty defaults are not written on their own. A field is written only after its setter marks
    /// it present, even if the value set equals the default.
    /// </summary>
    private string strValue_ = "";
    public bool HasStrValue {
      get { return hasStrValue; }
    }
    public string StrValue {
      get { return strValue_; }
      set { SetStrValue(value); }
    }
    public void SetStrValue(string value) {
      hasStrValue = true;
      memoizedSerializedSize = -1;
      strValue_ = value;
    }
    public const int BytesValueFieldNumber = 3;
    private bool hasBytesValue;
    private pb::ByteString bytesValue_ = pb::ByteString.Empty;
    public bool HasBytesValue {
      get { return hasBytesValue; }
    }
    public pb::ByteString BytesValue {
      get { return bytesValue_; }
      set { SetBytesValue(value); }
    }
    public void SetBytesValue(pb::ByteString value) {
      hasBytesValue = true;
      memoizedSerializedSize = -1;
      bytesValue_ = value;
    }
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      // IntValue 150, StrValue "ab" and a 3-byte BytesValue give (1+2) + (1+1+2) + (1+1+3) = 12
      // bytes; the string length counts UTF-8 bytes, not characters.
      size = 0;
      if (HasIntValue) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, IntValue);
      }
      if (HasStrValue) {
        size += pb::CodedOutputStream.ComputeStringSize(2, StrValue);
      }
      if (HasBytesValue) {
        size += pb::CodedOutputStream.ComputeBytesSize(3, BytesValue);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasIntValue) {
        output.WriteInt32(1, IntValue);
      }
      if (HasStrValue) {
        output.WriteString(2, StrValue);
      }
      if (HasBytesValue) {
        output.WriteBytes(3, BytesValue);
      }
    }
    
    /// <summary>
    /// Tags 8, 18 and 26 are fields 1 to 3. A field repeated on the wire keeps only its last value,
    /// and unknown fields are skipped.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed other) {
      ShopParamStruct result = (ShopParamStruct) other;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.IntValue = input.ReadInt32();
            break;
          }
          case 18: {
            result.StrValue = input.ReadString();
            break;
          }
          case 26: {
            result.BytesValue = input.ReadBytes();
            break;
          }
        }
      }
    }
    /// <summary>
    /// Always true, because none of the three values is required.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
  #endregion
}
#endregion Designer generated code
