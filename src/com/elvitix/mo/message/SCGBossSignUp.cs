/*
 * Carries a single int32 RetCode in field 1 and converts it to and from protocol buffer bytes;
 * IsInitialized requires that RetCode was set.
 */
using com;
using com.elvitix;
using com.elvitix.mo;
using com.elvitix.mo.message;
using pbc = global::Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  [global::System.Serializable]
  public class SCGBossSignUp : PacketDistributed {
    #region Constructors
    public SCGBossSignUp() { }
    #endregion
    #region Properties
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

    #endregion
    #region Methods
    /// <summary>
    /// Cached after the first call and reset by SetRetCode.
    /// </summary>
    public override int SerializedSize() {
      int serialized_size = memoizedSerializedSize;
      if (serialized_size != -1) return serialized_size;

      serialized_size = 0;
      if (hasRetCode) {
        // The field costs one tag byte plus the varint. RetCode = 0 still takes 2 bytes once set,
        // and 127 is the largest value that fits in one varint byte.
        serialized_size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      memoizedSerializedSize = serialized_size;
      return serialized_size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int dummy = SerializedSize();
      // Skipped when unset, so an unset instance serializes to zero bytes and, once decoded, fails
      // IsInitialized.
      if (hasRetCode) {
        output.WriteInt32(1, RetCode);
      }
    }
    /// <summary>
    /// Unrecognised tags drop into default, which skips their payload.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
      com.elvitix.mo.message.SCGBossSignUp result = (com.elvitix.mo.message.SCGBossSignUp) builder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          // ReadTag returns 0 when the input is exhausted.
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            // Tag 8 is field 1 with varint wire type; the property setter marks presence.
            result.RetCode = input.ReadInt32();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // This required-field check looks only at the presence flag, not at the stored value.
      if (!hasRetCode) return false;
      return true;
    }
    #endregion
    #region Fields
    public const int RETCODE_FIELD_NUMBER = 1;
    private bool hasRetCode;
    private int retCode_;
    private int memoizedSerializedSize = -1;
    #endregion

  }
  
}
