/*
 * Carries a repeated list of GBossChgInfo messages as field 1, each encoded as its own
 * length-delimited entry. The list is exposed read-only through ChgInfo and its alias
 * m_player_info, so AddChgInfo is the only way to grow it, and it also clears the cached size.
 * SerializedSize sums tag, length prefix and nested size for each element, WriteTo emits them in
 * list order, and MergeFrom appends each decoded entry to the instance it is given. IsInitialized
 * passes only if every element passes.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;
using System;
using System.Collections.Generic;
using pb = Google.ProtocolBuffers;
using pbc = Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message {
  [System.Serializable]
  public class SCUpdChgInfo : PacketDistributed {
    public const int ChgInfoFieldNumber = 1;
    private PopsicleList<GBossChgInfo> chgInfo_ = new PopsicleList<GBossChgInfo>();
    /// <summary>
    /// Both return a read-only view over chgInfo_, and the view rejects writes.
    /// </summary>
    public IList<GBossChgInfo> m_player_info { get { return ChgInfo; } }
    public IList<GBossChgInfo> ChgInfo {
      get { return pbc::Lists.AsReadOnly(chgInfo_); }
    }
    public int m_player_count { get { return ChgInfoCount; } }
    public int ChgInfoCount {
      get { return chgInfo_.Count; }
    }
    /// <summary>
    /// The index is not checked here, so an out-of-range index fails in the list lookup.
    /// </summary>
    public GBossChgInfo GetChgInfo(int index) {
      return chgInfo_[index];
    }
    public void AddChgInfo(GBossChgInfo value) {
      chgInfo_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      // An empty list gives 0. Example: two elements of nested size 4 and 130 give (1 + 1 + 4) +
      // (1 + 2 + 130) = 139.
      foreach (GBossChgInfo element in ChgInfo) {
        int size_element = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(1) +
            pb::CodedOutputStream.ComputeRawVarint32Size((uint) size_element) +
            size_element;
      }
      // Cached after the first call; adding elements resets it.
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      foreach (GBossChgInfo element in ChgInfo) {
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        // Each element's length prefix comes from its own SerializedSize, matching the bytes its
        // WriteTo produces.
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCUpdChgInfo resultDistributed = (SCUpdChgInfo)extensionRegistry;
      
      while (true) {
        uint tag = input.ReadTag();
        GBossChgInfo subBuilder;
        switch (tag) {
          case 0:
            return resultDistributed;
          case 10: {
            subBuilder = new GBossChgInfo();
            input.ReadMessage(subBuilder);
            // Appends, so decoding into a non-empty instance keeps the existing entries.
            resultDistributed.AddChgInfo(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      foreach (GBossChgInfo element in ChgInfo) {
        if (!element.IsInitialized()) { return false; }
      }
      return true;
    }
  }
}
