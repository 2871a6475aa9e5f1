/*
 * Holds a reply with an int return code, a repeated list of AttStruct entries and a nested
 * ItemInfo, and converts it to and from protocol-buffer bytes. Here the list is field 2 and the
 * single message is field 3, so the list is sized and written before ItemInfo. Setters and
 * AddAttStruct clear the cached size. MergeFrom appends list entries and replaces ItemInfo as
 * their tags arrive.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class SCSaleReward : PacketDistributed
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

    public const int AttStructFieldNumber = 2;
    /// <summary>
    /// Repeated field 2, exposed read-only through AttStruct and attrList, and grown with
    /// AddAttStruct.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.AttStruct> _networkAttStruct_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.AttStruct>();
    public global::System.Collections.Generic.IList<global::com.elvitix.mo.message.AttStruct> attrList { get { return AttStruct; } }
    public global::System.Collections.Generic.IList<global::com.elvitix.mo.message.AttStruct> AttStruct {
      get { return pbc::Lists.AsReadOnly(_networkAttStruct_); }
    }
    public int AttStructCount {
      get { return _networkAttStruct_.Count; }
    }
    public com.elvitix.mo.message.AttStruct GetAttStruct(int index) {
      return _networkAttStruct_[index];
    }
    public void AddAttStruct(com.elvitix.mo.message.AttStruct value) {
      _networkAttStruct_.Add(value);
      // Clearing the cache here is what lets SerializedSize count the new entry.
      memoizedserializedSize = -1;
    }

    public const int ItemInfoFieldNumber = 3;
    private bool _networkHaveItemInfo_bf2f4ea7c;
    /// <summary>
    /// Starts as an empty ItemInfo rather than null, and it is always sized and written, whatever
    /// HasItemInfo says.
    /// </summary>
    private global::com.elvitix.mo.message.ItemInfo _networkItemInfo_ = new global::com.elvitix.mo.message.ItemInfo();
    public bool HasItemInfo {
      get { return _networkHaveItemInfo_bf2f4ea7c; }
    }
    public global::com.elvitix.mo.message.ItemInfo item { get { return ItemInfo; } set { ItemInfo = value; } }
    public global::com.elvitix.mo.message.ItemInfo ItemInfo {
      get { return _networkItemInfo_; }
      set { SetItemInfo(value); }
    }
    public void SetItemInfo(global::com.elvitix.mo.message.ItemInfo value) {
      _networkHaveItemInfo_bf2f4ea7c = true;
      _networkItemInfo_ = value;
      memoizedserializedSize = -1;
    }

    /// <summary>
    /// This is a size cache. Adding AttStruct entries resets it.
    /// </summary>
    private int memoizedserializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedserializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // Each entry adds tag, length and payload. Three 6-byte entries give 3 × 8 = 24 bytes.
      foreach (com.elvitix.mo.message.AttStruct element in AttStruct) {
        int msgSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      {
        // The ItemInfo block follows the list, matching field 3 coming after field 2. A 12-byte
        // ItemInfo adds 14.
        int msgSize = ItemInfo.SerializedSize();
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
      // The write order (1, list entries, then 3) mirrors SerializedSize, so the cached total
      // matches the output.
      foreach (com.elvitix.mo.message.AttStruct element in AttStruct) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) ItemInfo.SerializedSize());
      ItemInfo.WriteTo(output);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed distributedBase) {
      // Any other packet type makes the cast throw. The result is the same, now-filled object.
      com.elvitix.mo.message.SCSaleReward packet = (com.elvitix.mo.message.SCSaleReward) distributedBase;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return packet;
          }
          // Unknown tags are skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            packet.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            // Tag 18 (2 << 3 | 2) appends one AttStruct, keeping earlier entries.
            com.elvitix.mo.message.AttStruct tmp = new global::com.elvitix.mo.message.AttStruct();
            input.ReadMessage(tmp);
            packet.AddAttStruct(tmp);
            break;
          }
          case 26: {
            // Tag 26 (3 << 3 | 2) reads a fresh ItemInfo that replaces the existing one.
            com.elvitix.mo.message.ItemInfo tmp = new global::com.elvitix.mo.message.ItemInfo();
            input.ReadMessage(tmp);
            packet.ItemInfo = tmp;
            break;
          }
        }
      }
    }

    public override bool IsInitialized() {
      // List entries are checked first, then ItemInfo if it is present. Any failure returns false
      // at once.
      foreach (com.elvitix.mo.message.AttStruct element in AttStruct) {
        if (!element.IsInitialized()) {
        return false;
        }
      }
      if (HasItemInfo) {
        if (!ItemInfo.IsInitialized()) {
        return false;
        }
      }
      return true;
    }
  }
}
