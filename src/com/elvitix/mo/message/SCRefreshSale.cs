/*
 * Holds a reply with an int return code, a nested SaleInfo and a repeated list of AttStruct
 * entries, and converts it to and from protocol-buffer bytes. The setters and AddAttStruct mark
 * presence and clear the cached size. SerializedSize rebuilds the total in field order 1 to 3,
 * which WriteTo repeats when emitting. MergeFrom sets or appends fields as tags arrive, ending at
 * tag 0.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class SCRefreshSale : PacketDistributed
  {
    public const int RetCodeFieldNumber = 1;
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

    public const int SaleInfoFieldNumber = 2;
    private bool _networkHaveSaleInfo_c1b83ac57;
    /// <summary>
    /// Starts as an empty SaleInfo and is sized and written whether or not HasSaleInfo is set.
    /// </summary>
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

    public const int AttStructFieldNumber = 3;
    /// <summary>
    /// Repeated field 3. The AttStruct getter and its alias attrs return a read-only view, so
    /// entries are added through AddAttStruct.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.AttStruct> _networkAttStruct_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.AttStruct>();
    public global::System.Collections.Generic.IList<global::com.elvitix.mo.message.AttStruct> attrs { get { return AttStruct; } }
    public global::System.Collections.Generic.IList<global::com.elvitix.mo.message.AttStruct> AttStruct {
      get { return pbc::Lists.AsReadOnly(_networkAttStruct_); }
    }
    /// <summary>
    /// Reads the live list count. Unlike the list itself, it has no lower-case alias.
    /// </summary>
    public int AttStructCount {
      get { return _networkAttStruct_.Count; }
    }
    public com.elvitix.mo.message.AttStruct GetAttStruct(int index) {
      return _networkAttStruct_[index];
    }
    public void AddAttStruct(com.elvitix.mo.message.AttStruct value) {
      _networkAttStruct_.Add(value);
      memoizedserializedSize = -1;
    }

    /// <summary>
    /// -1 means "not yet computed". The cache is invalidated when fields or the list change.
    /// </summary>
    private int memoizedserializedSize = -1;
    public override int SerializedSize() {
      // The stored total is reused until a setter or AddAttStruct writes -1.
      int size = memoizedserializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // An 8-byte SaleInfo adds 1 tag byte, 1 length byte and 8 payload bytes, 10 in all.
        int msgSize = SaleInfo.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      // Each AttStruct is framed on its own, so two 3-byte entries add 2 × 5 = 10 bytes.
      foreach (com.elvitix.mo.message.AttStruct element in AttStruct) {
        int msgSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      memoizedserializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // SaleInfo is always emitted, framed by its own size, before any list entries.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) SaleInfo.SerializedSize());
      SaleInfo.WriteTo(output);
      foreach (com.elvitix.mo.message.AttStruct element in AttStruct) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed distributedBase) {
      // The cast accepts only an SCRefreshSale, which is filled in place and returned.
      com.elvitix.mo.message.SCRefreshSale packet = (com.elvitix.mo.message.SCRefreshSale) distributedBase;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return packet;
          }
          // Unknown tags have their payload skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            packet.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            // Tag 18 (2 << 3 | 2) reads a new SaleInfo that replaces the current one.
            com.elvitix.mo.message.SaleInfo tmp = new global::com.elvitix.mo.message.SaleInfo();
            input.ReadMessage(tmp);
            packet.SaleInfo = tmp;
            break;
          }
          case 26: {
            // Tag 26 (3 << 3 | 2) appends one AttStruct, so entries already in the packet remain.
            com.elvitix.mo.message.AttStruct tmp = new global::com.elvitix.mo.message.AttStruct();
            input.ReadMessage(tmp);
            packet.AddAttStruct(tmp);
            break;
          }
        }
      }
    }

    public override bool IsInitialized() {
      // SaleInfo is validated only when present, and each list entry must be initialized.
      if (HasSaleInfo) {
        if (!SaleInfo.IsInitialized()) {
        return false;
        }
      }
      foreach (com.elvitix.mo.message.AttStruct element in AttStruct) {
        if (!element.IsInitialized()) {
        return false;
        }
      }
      return true;
    }
  }
}
