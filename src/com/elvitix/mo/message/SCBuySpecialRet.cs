/*
 * Holds a reply with an int return code, a nested BuyResult, an int goods index and a repeated
 * SDataStruct list, and converts it to and from protocol-buffer bytes. The aliases ret, opRet,
 * opRetValid, goodsId, updTask and updTaskCount forward to the canonical members. Setters and
 * AddSDatas mark presence and clear the cached size that SerializedSize fills. WriteTo follows the
 * same field order as the sizing, and MergeFrom applies tags from a stream onto an existing
 * packet.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class SCBuySpecialRet : PacketDistributed
  {
    public const int RetCodeFieldNumber = 1;
    /// <summary>
    /// Set only by SetRetCode. Without it, field 1 is left out of both the size and the output.
    /// </summary>
    private bool _networkHaveRetCode_ede68d38b;
    private int _networkRetCode_;
    public bool HasRetCode {
      get { return _networkHaveRetCode_ede68d38b; }
    }
    public int ret { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return _networkRetCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      _networkHaveRetCode_ede68d38b = true;
      _networkRetCode_ = value;
      memoizedserializedSize = -1;
    }

    public const int ResultFieldNumber = 2;
    private bool _networkHaveResult_e0c5e57fe;
    /// <summary>
    /// Defaults to an empty BuyResult rather than null, and it is emitted on every write even when
    /// HasResult is false.
    /// </summary>
    private global::com.elvitix.mo.message.BuyResult _networkResult_ = new global::com.elvitix.mo.message.BuyResult();
    public bool opRetValid { get { return HasResult; } }
    public bool HasResult {
      get { return _networkHaveResult_e0c5e57fe; }
    }
    public global::com.elvitix.mo.message.BuyResult opRet { get { return Result; } set { Result = value; } }
    public global::com.elvitix.mo.message.BuyResult Result {
      get { return _networkResult_; }
      set { SetResult(value); }
    }
    public void SetResult(global::com.elvitix.mo.message.BuyResult value) {
      _networkHaveResult_e0c5e57fe = true;
      _networkResult_ = value;
      memoizedserializedSize = -1;
    }

    public const int ShopGoodsIndexFieldNumber = 3;
    private bool _networkHaveShopGoodsIndex_f254988f9;
    private int _networkShopGoodsIndex_;
    public bool HasShopGoodsIndex {
      get { return _networkHaveShopGoodsIndex_f254988f9; }
    }
    /// <summary>
    /// Alias of ShopGoodsIndex. Assigning it goes through SetShopGoodsIndex, so it marks field 3
    /// present.
    /// </summary>
    public int goodsId { get { return ShopGoodsIndex; } set { ShopGoodsIndex = value; } }
    public int ShopGoodsIndex {
      get { return _networkShopGoodsIndex_; }
      set { SetShopGoodsIndex(value); }
    }
    public void SetShopGoodsIndex(int value) {
      _networkHaveShopGoodsIndex_f254988f9 = true;
      _networkShopGoodsIndex_ = value;
      memoizedserializedSize = -1;
    }

    public const int SDatasFieldNumber = 4;
    /// <summary>
    /// Repeated field 4. The getter wraps it read-only, so entries are added through AddSDatas,
    /// which keeps the size cache honest.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.SDataStruct> _networkSDatas_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.SDataStruct>();
    public global::System.Collections.Generic.IList<global::com.elvitix.mo.message.SDataStruct> updTask { get { return SDatas; } }
    public global::System.Collections.Generic.IList<global::com.elvitix.mo.message.SDataStruct> SDatas {
      get { return pbc::Lists.AsReadOnly(_networkSDatas_); }
    }
    public int updTaskCount { get { return SDatasCount; } }
    public int SDatasCount {
      get { return _networkSDatas_.Count; }
    }
    public com.elvitix.mo.message.SDataStruct GetSDatas(int index) {
      return _networkSDatas_[index];
    }
    public void AddSDatas(com.elvitix.mo.message.SDataStruct value) {
      _networkSDatas_.Add(value);
      memoizedserializedSize = -1;
    }

    /// <summary>
    /// -1 means not computed. Each setter resets it.
    /// </summary>
    private int memoizedserializedSize = -1;
    public override int SerializedSize() {
      // The cache is reused until a setter or AddSDatas stores -1 again.
      int size = memoizedserializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        // A RetCode of -1 is sign-extended to ten varint bytes, giving 11 with the tag.
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // The size is counted without a presence check. A 130-byte Result needs a 2-byte length: 1
        // + 2 + 130 = 133.
        int msgSize = Result.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      // ShopGoodsIndex 20 adds 2 bytes, and 200 adds 3 because values of 128 and up need a second
      // varint byte.
      if (HasShopGoodsIndex) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, ShopGoodsIndex);
      }
      // Each entry contributes tag, length and payload bytes. The loop adds nothing for an empty
      // list.
      foreach (com.elvitix.mo.message.SDataStruct element in SDatas) {
        int msgSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      memoizedserializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Field 2 is written unconditionally, with its length taken from Result.SerializedSize
      // before the payload.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Result.SerializedSize());
      Result.WriteTo(output);
      if (HasShopGoodsIndex) {
        output.WriteInt32(3, ShopGoodsIndex);
      }
      foreach (com.elvitix.mo.message.SDataStruct element in SDatas) {
        output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed distributedBase) {
      // A packet of another type makes the cast throw. Otherwise the same object is mutated and
      // returned.
      com.elvitix.mo.message.SCBuySpecialRet packet = (com.elvitix.mo.message.SCBuySpecialRet) distributedBase;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return packet;
          }
          // Unknown fields have their value skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            // Tag 8 (1 << 3 | 0) sets field 1, and the last occurrence wins.
            packet.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            // Tag 18 (2 << 3 | 2) reads a whole new BuyResult and swaps it in.
            com.elvitix.mo.message.BuyResult tmp = new global::com.elvitix.mo.message.BuyResult();
            input.ReadMessage(tmp);
            packet.Result = tmp;
            break;
          }
          case 24: {
            // Tag 24 (3 << 3 | 0) carries the goods index as a varint.
            packet.ShopGoodsIndex = input.ReadInt32();
            break;
          }
          case 34: {
            // Tag 34 (4 << 3 | 2) appends to the list, so existing entries survive the merge.
            global::com.elvitix.mo.message.SDataStruct tmp = new global::com.elvitix.mo.message.SDataStruct();
            input.ReadMessage(tmp);
            packet.AddSDatas(tmp);
            break;
          }
        }
      }
    }

    public override bool IsInitialized() {
      // Only nested messages can fail: Result when present, and every list entry.
      if (HasResult) {
        if (!Result.IsInitialized()) {
        return false;
        }
      }
      foreach (com.elvitix.mo.message.SDataStruct element in SDatas) {
        if (!element.IsInitialized()) {
        return false;
        }
      }
      return true;
    }
  }
}
