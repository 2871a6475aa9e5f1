/*
 * Carries a repeated list of AttStruct messages as field 1, each written as a separate
 * length-delimited entry. AttsList and its alias gang_att_list give read-only views. AddAtts is
 * the only mutator; it appends and clears the cached size so SerializedSize recounts every
 * element. WriteTo writes the entries in list order, and MergeFrom appends each decoded one to the
 * passed instance, so decoding the same bytes twice into one object lists each entry twice.
 * IsInitialized fails if any element fails.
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
  public class SCUpdGangAtt : PacketDistributed {
    public const int AttsFieldNumber = 1;
    private PopsicleList<AttStruct> atts_ = new PopsicleList<AttStruct>();
    public IList<AttStruct> gang_att_list { get { return AttsList; } }
    public IList<AttStruct> AttsList {
      get { return pbc::Lists.AsReadOnly(atts_); }
    }
    /// <summary>
    /// Alias of AttsCount. The count changes only through AddAtts.
    /// </summary>
    public int gang_att_count { get { return AttsCount; } }
    public int AttsCount {
      get { return atts_.Count; }
    }
    public AttStruct GetAtts(int index) {
      return atts_[index];
    }
    public void AddAtts(AttStruct value) {
      atts_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      // Example: three elements of nested size 3 each give 3 × (1 + 1 + 3) = 15 bytes, and an
      // empty list gives 0.
      foreach (AttStruct element in AttsList) {
        int size_element = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(1) +
            pb::CodedOutputStream.ComputeRawVarint32Size((uint) size_element) +
            size_element;
      }
      // The cached value is reset by AddAtts, so the size counts the whole list.
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      foreach (AttStruct element in AttsList) {
        // Every element gets its own tag 1 and length prefix; nothing is packed.
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCUpdGangAtt resultDistributed = (SCUpdGangAtt)extensionRegistry;
      
      while (true) {
        uint tag = input.ReadTag();
        AttStruct subBuilder;
        switch (tag) {
          case 0:
            return resultDistributed;
          case 10: {
            // A new AttStruct for each occurrence keeps the entries independent of each other.
            subBuilder = new AttStruct();
            input.ReadMessage(subBuilder);
            resultDistributed.AddAtts(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // Stops at the first element that is not initialized.
      foreach (AttStruct element in AttsList) {
        if (!element.IsInitialized()) { return false; }
      }
      return true;
    }
  }
}
