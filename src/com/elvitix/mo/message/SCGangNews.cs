/*
 * Holds a repeated list of GangNewsInfo entries under field 1 and converts it to and from protocol
 * buffer wire format. Entries are added only through AddNews, both by callers and by MergeFrom
 * while it parses a stream, and each add clears the cached byte size. SerializedSize rebuilds that
 * cache on demand. WriteTo fills the cache first, then emits every entry in list order as a
 * tagged, length-prefixed record.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGangNews :
      PacketDistributed {
    #region Constructors
    #endregion
    #region Fields
    public const int NewsFieldNumber = 1;
    /// <summary>
    /// Backing store for field 1; it starts empty, so a fresh message serializes to zero bytes.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GangNewsInfo> News_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GangNewsInfo>();
 
    #endregion
    #region Properties
    public scg::IList<global::com.elvitix.mo.message.GangNewsInfo> news { get { return NewsList; } }
    public scg::IList<global::com.elvitix.mo.message.GangNewsInfo> NewsList {
      get {
        // Callers get a read-only wrapper, so new entries have to go through AddNews, which also
        // resets the size cache.
        return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(News_);
      }
    }
    public int NewsCount {
      get { return News_.Count; }
    }
    /// <summary>
    /// The index must lie in 0 to NewsCount - 1.
    /// </summary>
    public global::com.elvitix.mo.message.GangNewsInfo GetNews(int index) {
      return News_ [index];
    }
    #endregion
    public void AddNews(global::com.elvitix.mo.message.GangNewsInfo node) {
      News_.Add( node );
      SerializedSizeCache = -1;
    }
 
    #region Methods
    /// <summary>
    /// -1 means not yet computed. Adding an entry resets the cached size.
    /// </summary>
    int SerializedSizeCache = -1;
    public override int SerializedSize() {
      int size = SerializedSizeCache;
			if (size != -1) {
        return size;
      }

      size = 0;
      // Each entry costs its tag, a varint length prefix and its body. A 130-byte entry adds 1 + 2
      // + 130 = 133 bytes, because 130 needs two varint bytes.
      foreach (global::com.elvitix.mo.message.GangNewsInfo _ in this.NewsList) {
        int SerializedObjectSize = _.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) SerializedObjectSize) + SerializedObjectSize;
      }
      SerializedSizeCache = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      // Fills this message's size cache before any bytes are written.
      int size = this.SerializedSize();
      foreach (global::com.elvitix.mo.message.GangNewsInfo _ in this.NewsList) {
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        // The length prefix comes from the entry's own SerializedSize, so a reader can skip or
        // bound the nested record.
        output.WriteRawVarint32((uint) _.SerializedSize());
        _.WriteTo(output);
      }
    }
 
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed packet) {
      // Parsed entries go into the packet passed in, not into this instance, and are appended
      // after any entries it already holds.
      SCGangNews ret = (SCGangNews) packet;
      global::com.elvitix.mo.message.GangNewsInfo subBuilder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          // ReadTag returns 0 at the end of input, which ends the loop and hands back the filled
          // packet.
          case 0: {
            return ret;
          }
          // Tag 10 is field 1 with wire type 2 (1 << 3 | 2). Tags that match no case have their
          // payload skipped by default.
          case 10: {
            subBuilder = new global::com.elvitix.mo.message.GangNewsInfo();
            input.ReadMessage(subBuilder);
            ret.AddNews(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      // An empty list passes. Otherwise a single uninitialized entry fails the whole message.
      foreach (global::com.elvitix.mo.message.GangNewsInfo element in NewsList) {
        if (!element.IsInitialized()) {
          return false;
        }
      }
      return true;
    }
    #region MessageStreaming

    #endregion
    #endregion
  }
  #endregion
  
}
