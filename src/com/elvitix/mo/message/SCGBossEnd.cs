/*
 * Carries one int32 Result as field 1 and encodes or decodes it with protocol buffers; SetResult
 * flags presence and clears the cached size.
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
  public class SCGBossEnd : PacketDistributed {
    #region Constructors
    public SCGBossEnd() { }
    #endregion
    #region Properties
    public bool HasResult {
      get { return hasResult; }
    }
    public int Result {
      get { return result_; }
      set { SetResult(value); }
    }
    public void SetResult(int value) {
      hasResult = true;
      memoizedSerializedSize = -1;
      result_ = value;
    }

    #endregion
    #region Methods
    public override int SerializedSize() {
      int serialized_size = memoizedSerializedSize;
      if (serialized_size != -1) return serialized_size;

      serialized_size = 0;
      if (hasResult) {
        // Result = 1 encodes as tag 8 then the value 1, two bytes; a negative Result takes 10
        // varint bytes, 11 in all.
        serialized_size += pb::CodedOutputStream.ComputeInt32Size(1, Result);
      }
      memoizedSerializedSize = serialized_size;
      return serialized_size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int dummy = SerializedSize();
      if (hasResult) {
        output.WriteInt32(1, Result);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
      com.elvitix.mo.message.SCGBossEnd result = (com.elvitix.mo.message.SCGBossEnd) builder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            // End of input reads as tag 0 and returns the instance as filled so far.
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            // Tag 8 is field 1 with varint wire type.
            result.Result = input.ReadInt32();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // Result is required, so decoding input with no field 1 yields an instance that fails this
      // check.
      if (!hasResult) return false;
      return true;
    }
    #endregion
    #region Fields
    public const int RESULT_FIELD_NUMBER = 1;
    /// <summary>
    /// Records whether Result was assigned, separately from its value, which defaults to 0.
    /// </summary>
    private bool hasResult;
    private int result_;
    private int memoizedSerializedSize = -1;
    #endregion

  }
  
}
