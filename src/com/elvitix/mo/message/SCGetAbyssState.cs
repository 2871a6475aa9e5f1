/*
 * Carries a return code and a raw byte string as protocol buffer fields 1 and 2, with has-flags
 * deciding which of them go on the wire. Each setter marks its flag and clears the cached size.
 * SerializedSize, WriteTo and MergeFrom each handle the two fields in the same order, so the
 * computed size matches the bytes written.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGetAbyssState : PacketDistributed {

    public const int RETCODE_FIELD_NUMBER = 1;
    public const int STATES_FIELD_NUMBER = 2;
    /// <summary>
    /// Set only through SetRetCode, so a RetCode of 0 is written only when it was assigned.
    /// </summary>
    private bool hasRetCode;
    private int retCode_ = 0;
    private bool hasStates;
    /// <summary>
    /// States starts as ByteString.Empty. An explicitly set empty value still marks HasStates and
    /// costs two bytes on the wire: a tag and a zero length.
    /// </summary>
    private pb::ByteString states_ = pb::ByteString.Empty;
    private int memoizedSerializedSize = -1;
    
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }

    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    
    public bool HasStates {
      get { return hasStates; }
    }
    
    public pb::ByteString States {
      get { return states_; }
      set { SetStates(value); }
    }
    
    public void SetStates(pb::ByteString value) {
      hasStates = true;
      memoizedSerializedSize = -1;
      states_ = value;
    }

    /// <summary>
    /// Size comes only from fields whose Has flag is set; for example, with neither set the size is
    /// 0. A later Set resets the cache.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasStates) {
        // ComputeBytesSize counts the tag, the varint length and the bytes themselves, so a 4-byte
        // States gives 1 + 1 + 4 = 6.
        size += pb::CodedOutputStream.ComputeBytesSize(2, States);
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasStates) {
        output.WriteBytes(2, States);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The passed message is cast to SCGetAbyssState, filled in place, and returned when ReadTag
      // yields 0 at the end of input.
      SCGetAbyssState builder = (SCGetAbyssState) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return builder;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          // Tag 8 is field 1 as a varint. A repeated occurrence overwrites the earlier one.
          case 8: {
            builder.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18 is field 2, length-delimited, read whole as bytes.
          case 18: {
            builder.States = input.ReadBytes();
            break;
          }
        }
      }
    }

    public override bool IsInitialized() {
      // There are no nested messages to check, so the result is always true.
      return true;
    }
  }
  #endregion
  
}
