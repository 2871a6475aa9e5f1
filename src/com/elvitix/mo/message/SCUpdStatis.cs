/*
 * Carries a repeated list of SDataStruct messages as field 1, each written with its own tag and
 * length prefix. SDatasList exposes a read-only view. AddSDatas is the only way to add, and it
 * clears the cached size so the next SerializedSize call sums all entries again. WriteTo writes
 * the entries in list order. MergeFrom decodes each tag 10 into a new SDataStruct and appends it
 * to the instance it is given, keeping entries already there. IsInitialized returns false at the
 * first element that fails its own check.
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
  public class SCUpdStatis : PacketDistributed {
    public const int SDatasFieldNumber = 1;
    private PopsicleList<SDataStruct> sDatas_ = new PopsicleList<SDataStruct>();
    public IList<SDataStruct> SDatasList {
      get { return pbc::Lists.AsReadOnly(sDatas_); }
    }
    public int SDatasCount {
      get { return sDatas_.Count; }
    }
    /// <summary>
    /// Bounds are checked only by the list lookup.
    /// </summary>
    public SDataStruct GetSDatas(int index) {
      return sDatas_[index];
    }
    public void AddSDatas(SDataStruct value) {
      sDatas_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      // Example: one entry of nested size 150 needs a 2-byte length, so it costs 1 + 2 + 150 = 153
      // bytes.
      foreach (SDataStruct element in SDatasList) {
        int size_element = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(1) +
            pb::CodedOutputStream.ComputeRawVarint32Size((uint) size_element) +
            size_element;
      }
      // Adding an entry clears the cache.
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      foreach (SDataStruct element in SDatasList) {
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        // The prefix equals the element's own SerializedSize, so a reader can skip or parse
        // exactly that many bytes.
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The second argument is the target. A different type throws at this cast.
      SCUpdStatis resultDistributed = (SCUpdStatis)extensionRegistry;
      
      while (true) {
        uint tag = input.ReadTag();
        SDataStruct subBuilder;
        switch (tag) {
          case 0:
            return resultDistributed;
          case 10: {
            subBuilder = new SDataStruct();
            input.ReadMessage(subBuilder);
            resultDistributed.AddSDatas(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // An empty list passes.
      foreach (SDataStruct element in SDatasList) {
        if (!element.IsInitialized()) { return false; }
      }
      return true;
    }
  }
}
