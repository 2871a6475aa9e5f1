/*
 * Holds a reply with an int return code and a repeated list of ShopAttResult entries, and converts
 * it to and from protocol-buffer bytes. SetRetCode and AddShopAttArray both clear the cached size.
 * SerializedSize recounts the code and each framed entry, in the same order WriteTo emits them.
 * MergeFrom fills an existing packet from a stream.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class SCSyncAttShopRet : PacketDistributed
  {
    public const int RetCodeFieldNumber = 1;
    /// <summary>
    /// RetCode counts toward size and output only after SetRetCode, or either alias, sets this
    /// flag.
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

    public const int ShopAttArrayFieldNumber = 2;
    /// <summary>
    /// Repeated field 2. ShopAttArray wraps it read-only, so AddShopAttArray is the way to add an
    /// entry.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.ShopAttResult> _networkShopAttArray_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.ShopAttResult>();
    public global::System.Collections.Generic.IList<global::com.elvitix.mo.message.ShopAttResult> ShopAttArray {
      get { return pbc::Lists.AsReadOnly(_networkShopAttArray_); }
    }
    /// <summary>
    /// Alias of ShopAttArrayCount, read from the live list.
    /// </summary>
    public int shopAttrCount { get { return ShopAttArrayCount; } }
    public int ShopAttArrayCount {
      get { return _networkShopAttArray_.Count; }
    }
    public com.elvitix.mo.message.ShopAttResult GetShopAttArray(int index) {
      return _networkShopAttArray_[index];
    }
    /// <summary>
    /// Each append invalidates the cached size so the next count includes the new entry.
    /// </summary>
    public void AddShopAttArray(com.elvitix.mo.message.ShopAttResult value) {
      _networkShopAttArray_.Add(value);
      memoizedserializedSize = -1;
    }

    /// <summary>
    /// -1 means not computed. Adding an entry resets the cache.
    /// </summary>
    private int memoizedserializedSize = -1;
    public override int SerializedSize() {
      // Stays valid only while no setter or append has run since it was stored.
      int size = memoizedserializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        // RetCode 5 costs 2 bytes, and RetCode 1000 costs 3.
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // Each entry is tag, length varint and payload. An empty list leaves only the RetCode bytes,
      // or 0.
      foreach (com.elvitix.mo.message.ShopAttResult element in ShopAttArray) {
        int msgSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      memoizedserializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Entries are written in list order, each prefixed by its own SerializedSize.
      foreach (com.elvitix.mo.message.ShopAttResult element in ShopAttArray) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed distributedBase) {
      // Requires an SCSyncAttShopRet. That object is filled and returned.
      com.elvitix.mo.message.SCSyncAttShopRet packet = (com.elvitix.mo.message.SCSyncAttShopRet) distributedBase;
      while (true) {
        // 8 is RetCode and 18 appends one ShopAttResult. A tag of 0 ends parsing, and any other
        // tag is skipped by default.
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
            // Appending rather than replacing means merging into a packet with entries leaves the
            // old ones in place.
            com.elvitix.mo.message.ShopAttResult tmp = new global::com.elvitix.mo.message.ShopAttResult();
            input.ReadMessage(tmp);
            packet.AddShopAttArray(tmp);
            break;
          }
        }
      }
    }

    public override bool IsInitialized() {
      // Only list entries can fail, so an empty list returns true.
      foreach (com.elvitix.mo.message.ShopAttResult element in ShopAttArray) {
        if (!element.IsInitialized()) {
        return false;
        }
      }
      return true;
    }
  }
}
