/*
 * Holds a reply of an int return code and a text order state, and converts them to and from
 * protocol-buffer fields 1 and 2. Each field is sized and written only when its presence flag is
 * set. The size is cached until either setter clears it.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class SCGetOrderState : PacketDistributed
  {
    public const int RetCodeFieldNumber = 1;
    private bool _networkHaveRetCode_ede68d38b;
    private int _networkRetCode_;
    public bool HasRetCode {
      get { return _networkHaveRetCode_ede68d38b; }
    }
    /// <summary>
    /// Read-only alias of RetCode, so any change goes through RetCode or SetRetCode.
    /// </summary>
    public int Error { get { return RetCode; } }
    public int RetCode {
      get { return _networkRetCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      _networkHaveRetCode_ede68d38b = true;
      _networkRetCode_ = value;
      memoizedserializedSize = -1;
    }

    public const int OrderStateFieldNumber = 2;
    private bool _networkHaveOrderState_f3493b5be;
    /// <summary>
    /// Defaults to empty and is not written until SetOrderState runs. Once set, even an empty
    /// string is written as a 2-byte field.
    /// </summary>
    private string _networkOrderState_ = string.Empty;
    public bool HasOrderState {
      get { return _networkHaveOrderState_f3493b5be; }
    }
    public string OrderState {
      get { return _networkOrderState_; }
      set { SetOrderState(value); }
    }
    public void SetOrderState(string value) {
      _networkHaveOrderState_f3493b5be = true;
      _networkOrderState_ = value;
      memoizedserializedSize = -1;
    }

    /// <summary>
    /// The size is computed and cached. Later setter calls reset the cache.
    /// </summary>
    private int memoizedserializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedserializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasOrderState) {
        // The size is a tag byte, the UTF-8 byte count as a varint, then the bytes, so "OK" gives
        // 1 + 1 + 2 = 4.
        size += pb::CodedOutputStream.ComputeStringSize(2, OrderState);
      }
      memoizedserializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasOrderState) {
        output.WriteString(2, OrderState);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed distributedBase) {
      // The cast requires an SCGetOrderState, and the fields are merged into that same object.
      com.elvitix.mo.message.SCGetOrderState packet = (com.elvitix.mo.message.SCGetOrderState) distributedBase;
      while (true) {
        // 8 is RetCode and 18 is OrderState. A tag of 0 ends the loop, and other tags are
        // skipped by default.
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return packet;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            // A repeated RetCode tag overwrites the earlier value.
            packet.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            packet.OrderState = input.ReadString();
            break;
          }
        }
      }
    }

    /// <summary>
    /// With no nested messages and no required fields, there is nothing to check.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
}
