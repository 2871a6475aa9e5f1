/*
 * Carries one optional int32, field 1, exposed as SMask and its alias mask, plus a flag recording
 * whether it was ever set. SerializedSize and WriteTo include the field only when that flag is
 * true, so an untouched instance encodes to zero bytes, while an explicitly set 0 is still
 * written.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class CSGetDatas : PacketDistributed {
    public const int SMASK_FIELD_NUMBER = 1;
    private bool hasSMask;
    private int sMask_ = 0;
    public bool HasSMask {
      get { return hasSMask; }
    }
    /// <summary>
    /// Alias for SMask in both directions; setting it raises HasSMask and clears the cache just
    /// like SetSMask.
    /// </summary>
    public int mask { get { return SMask; } set { SMask = value; } }
    public int SMask {
      get { return sMask_; }
      set { SetSMask(value); }
    }
    public void SetSMask(int value) {
      hasSMask = true;
      memoizedSerializedSize = -1;
      sMask_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// Size is cached after the first call. Setting the mask resets the cache.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasSMask) {
        // Tag byte plus varint: SMask 5 gives 2 bytes, 300 gives 3, and any negative value gives
        // 11, because int32 negatives are sign-extended to ten varint bytes.
        size += pb::CodedOutputStream.ComputeInt32Size(1, SMask);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasSMask) {
        output.WriteInt32(1, SMask);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGetDatas builder = (CSGetDatas) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0:
          {
            return builder;
          }
          case 8: {
            // Tag 8 is field 1 as a varint; the setter marks HasSMask, and a repeated tag leaves
            // the last value.
            builder.SMask = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
  }
  
}

#endregion Designer generated code
