/*
 * Represents a two-field reply, an int32 RetCode as field 1 and an int64 EnterTime as field 2,
 * with protocol buffer encoding and decoding. Fields are written only when their presence flags
 * are set. MergeFrom fills a supplied instance until the input ends, and IsInitialized requires
 * RetCode.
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
  public class SCEnterGrave : PacketDistributed {
    #region Constructors
    public SCEnterGrave() { }
    #endregion
    #region Properties
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Read-only alias for RetCode; it cannot be used to set the code.
    /// </summary>
    public int err_code { get { return RetCode; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    public bool HasEnterTime {
      get { return hasEnterTime; }
    }
    public long EnterTime {
      get { return enterTime_; }
      set { SetEnterTime(value); }
    }
    public void SetEnterTime(long value) {
      hasEnterTime = true;
      memoizedSerializedSize = -1;
      enterTime_ = value;
    }

    #endregion
    #region Methods
    /// <summary>
    /// Cached after first use; a later set resets it.
    /// </summary>
    public override int SerializedSize() {
      int serialized_size = memoizedSerializedSize;
      if (serialized_size != -1) return serialized_size;

      serialized_size = 0;
      if (hasRetCode) {
        serialized_size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasEnterTime) {
        // EnterTime takes a tag byte plus an int64 varint. A value of 0 still costs 2 bytes once
        // set, while an unset field costs nothing.
        serialized_size += pb::CodedOutputStream.ComputeInt64Size(2, EnterTime);
      }
      memoizedSerializedSize = serialized_size;
      return serialized_size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int dummy = SerializedSize();
      if (hasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasEnterTime) {
        output.WriteInt64(2, EnterTime);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
      com.elvitix.mo.message.SCEnterGrave result = (com.elvitix.mo.message.SCEnterGrave) builder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          // A zero tag marks the end of the input and returns the filled instance.
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.RetCode = input.ReadInt32();
            break;
          }
          // 16 is field 2 with varint wire type, (2 << 3) | 0, read as a 64-bit value.
          case 16: {
            result.EnterTime = input.ReadInt64();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // Only RetCode is required; EnterTime may be absent.
      if (!hasRetCode) return false;
      return true;
    }
    #endregion
    #region Fields
    public const int RETCODE_FIELD_NUMBER = 1;
    private bool hasRetCode;
    private int retCode_;
    public const int ENTERTIME_FIELD_NUMBER = 2;
    private bool hasEnterTime;
    private long enterTime_;
    private int memoizedSerializedSize = -1;
    #endregion

  }
  
}
