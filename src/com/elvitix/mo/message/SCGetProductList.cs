/*
 * Holds a reply of an int return code and a product string, and converts them to and from
 * protocol-buffer fields 1 and 2. Each setter marks its field present and clears the cached size.
 * SerializedSize and WriteTo both include a field only when its flag is set, so they always agree.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class SCGetProductList : PacketDistributed
  {
    public const int RetCodeFieldNumber = 1;
    private bool _networkHaveRetCode_ede68d38b;
    private int _networkRetCode_;
    public bool HasRetCode {
      get { return _networkHaveRetCode_ede68d38b; }
    }
    public int RetCode {
      get { return _networkRetCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      _networkHaveRetCode_ede68d38b = true;
      _networkRetCode_ = value;
      memoizedserializedSize = -1;
    }

    public const int ProductsFieldNumber = 2;
    /// <summary>
    /// Presence flag for field 2. An unset Products reads as empty and is skipped on write.
    /// </summary>
    private bool _networkHaveProducts_f267889b;
    private string _networkProducts_ = string.Empty;
    public bool HasProducts {
      get { return _networkHaveProducts_f267889b; }
    }
    public string Products {
      get { return _networkProducts_; }
      set { SetProducts(value); }
    }
    /// <summary>
    /// Storing any value, even an empty one, marks the field present and forces the next
    /// SerializedSize to recount the string length.
    /// </summary>
    public void SetProducts(string value) {
      _networkHaveProducts_f267889b = true;
      _networkProducts_ = value;
      memoizedserializedSize = -1;
    }

    /// <summary>
    /// The cached size is cleared when a setter runs.
    /// </summary>
    private int memoizedserializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedserializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasProducts) {
        // A 130-byte UTF-8 string needs a 2-byte length prefix: 1 + 2 + 130 = 133 bytes.
        size += pb::CodedOutputStream.ComputeStringSize(2, Products);
      }
      memoizedserializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasProducts) {
        output.WriteString(2, Products);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed distributedBase) {
      // Throws on a packet of another type. Otherwise the fields are read into that same object.
      com.elvitix.mo.message.SCGetProductList packet = (com.elvitix.mo.message.SCGetProductList) distributedBase;
      while (true) {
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
            packet.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            // Tag 18 (2 << 3 | 2) reads a length-prefixed string, and a later occurrence replaces
            // an earlier one.
            packet.Products = input.ReadString();
            break;
          }
        }
      }
    }

    /// <summary>
    /// No nested messages exist to validate, so the result is always true.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
}
