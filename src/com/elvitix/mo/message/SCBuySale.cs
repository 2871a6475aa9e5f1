/*
 * Holds a reply with an int return code, a nested RewardMsg, a nested SaleInfo and a repeated list
 * of SDataStruct entries, and converts it to and from protocol-buffer bytes. Every setter and
 * AddSDatas marks presence and clears the cached size. SerializedSize sums the same fields that
 * WriteTo then emits, in the same order 1 to 4, so the computed total matches the bytes written.
 * MergeFrom reads tags until 0 and routes each one to the matching setter or to AddSDatas.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class SCBuySale : PacketDistributed
  {
    public const int RetCodeFieldNumber = 1;
    /// <summary>
    /// RetCode is sized and written only when this flag is set. Both retCode and RetCode route
    /// through SetRetCode, which sets it.
    /// </summary>
    private bool _networkHaveRetCode_ede68d38b;
    private int _networkRetCode_;
    public bool HasRetCode {
      get { return _networkHaveRetCode_ede68d38b; }
    }
    public int retCode { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return _networkRetCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      _networkHaveRetCode_ede68d38b = true;
      _networkRetCode_ = value;
      memoizedserializedSize = -1;
    }

    public const int RewardFieldNumber = 2;
    private bool _networkHaveReward_ec2a8e808;
    /// <summary>
    /// Reward and SaleInfo both start as empty instances and are always sized and written
    /// regardless of their presence flags. IsInitialized, by contrast, checks each of them only
    /// when present.
    /// </summary>
    private global::com.elvitix.mo.message.RewardMsg _networkReward_ = new global::com.elvitix.mo.message.RewardMsg();
    public bool hasReward { get { return HasReward; } }
    public bool HasReward {
      get { return _networkHaveReward_ec2a8e808; }
    }
    public global::com.elvitix.mo.message.RewardMsg rewards { get { return Reward; } set { Reward = value; } }
    public global::com.elvitix.mo.message.RewardMsg Reward {
      get { return _networkReward_; }
      set { SetReward(value); }
    }
    public void SetReward(global::com.elvitix.mo.message.RewardMsg value) {
      _networkHaveReward_ec2a8e808 = true;
      _networkReward_ = value;
      memoizedserializedSize = -1;
    }

    public const int SaleInfoFieldNumber = 3;
    private bool _networkHaveSaleInfo_c1b83ac57;
    private global::com.elvitix.mo.message.SaleInfo _networkSaleInfo_ = new global::com.elvitix.mo.message.SaleInfo();
    public bool HasSaleInfo {
      get { return _networkHaveSaleInfo_c1b83ac57; }
    }
    public global::com.elvitix.mo.message.SaleInfo saleInfo { get { return SaleInfo; } set { SaleInfo = value; } }
    public global::com.elvitix.mo.message.SaleInfo SaleInfo {
      get { return _networkSaleInfo_; }
      set { SetSaleInfo(value); }
    }
    public void SetSaleInfo(global::com.elvitix.mo.message.SaleInfo value) {
      _networkHaveSaleInfo_c1b83ac57 = true;
      _networkSaleInfo_ = value;
      memoizedserializedSize = -1;
    }

    public const int SDatasFieldNumber = 4;
    /// <summary>
    /// Repeated field 4, exposed read-only through SDatas and its alias taskDatas, and grown
    /// through AddSDatas.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.SDataStruct> _networkSDatas_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.SDataStruct>();
    public global::System.Collections.Generic.IList<global::com.elvitix.mo.message.SDataStruct> taskDatas { get { return SDatas; } }
    public global::System.Collections.Generic.IList<global::com.elvitix.mo.message.SDataStruct> SDatas {
      get { return pbc::Lists.AsReadOnly(_networkSDatas_); }
    }
    public int taskDataCount { get { return SDatasCount; } }
    public int SDatasCount {
      get { return _networkSDatas_.Count; }
    }
    public com.elvitix.mo.message.SDataStruct GetSDatas(int index) {
      return _networkSDatas_[index];
    }
    /// <summary>
    /// Appending here also resets the size cache, which keeps SerializedSize in step with the list
    /// length.
    /// </summary>
    public void AddSDatas(com.elvitix.mo.message.SDataStruct value) {
      _networkSDatas_.Add(value);
      memoizedserializedSize = -1;
    }

    /// <summary>
    /// This is a size cache, which each setter resets.
    /// </summary>
    private int memoizedserializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedserializedSize;
      // Any value other than -1 is a size already computed since the last setter or append.
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        // RetCode 1 costs 2 bytes: one tag byte and one varint byte.
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // Nested messages are framed as tag, varint length, then payload. A 10-byte Reward adds 1
        // + 1 + 10 = 12 bytes.
        int msgSize = Reward.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      {
        int msgSize = SaleInfo.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      // Each entry is framed separately under tag 4. For example, three 4-byte entries add 3 × (1
      // + 1 + 4) = 18 bytes, and an empty list adds 0.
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
      // Fields 2 and 3 have no presence test here, matching the unconditional blocks in
      // SerializedSize.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Reward.SerializedSize());
      Reward.WriteTo(output);
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) SaleInfo.SerializedSize());
      SaleInfo.WriteTo(output);
      foreach (com.elvitix.mo.message.SDataStruct element in SDatas) {
        output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed distributedBase) {
      // Only an SCBuySale passes this cast. The stream is merged into that object, which is also
      // the return value.
      com.elvitix.mo.message.SCBuySale packet = (com.elvitix.mo.message.SCBuySale) distributedBase;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return packet;
          }
          // Unknown tags have their value skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            // Tag 8 is field 1 as a varint. When it occurs twice, the later value wins.
            packet.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            // Tag 18 is field 2, length-delimited. A new RewardMsg is read and replaces the
            // current one whole.
            com.elvitix.mo.message.RewardMsg tmp = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(tmp);
            packet.Reward = tmp;
            break;
          }
          case 26: {
            // Tag 26 is field 3, length-delimited (3 << 3 | 2). SaleInfo is likewise replaced, not
            // merged.
            com.elvitix.mo.message.SaleInfo tmp = new global::com.elvitix.mo.message.SaleInfo();
            input.ReadMessage(tmp);
            packet.SaleInfo = tmp;
            break;
          }
          case 34: {
            // Tag 34 is field 4. Each occurrence appends one entry, keeping any the packet already
            // held.
            global::com.elvitix.mo.message.SDataStruct tmp = new global::com.elvitix.mo.message.SDataStruct();
            input.ReadMessage(tmp);
            packet.AddSDatas(tmp);
            break;
          }
        }
      }
    }

    public override bool IsInitialized() {
      // Nested messages count only when their flags are set, while every list entry is always
      // checked. The result is true when nothing fails, including an empty packet.
      if (HasReward) {
        if (!Reward.IsInitialized()) {
        return false;
        }
      }
      if (HasSaleInfo) {
        if (!SaleInfo.IsInitialized()) {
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
