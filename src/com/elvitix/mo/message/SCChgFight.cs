/*
 * Carries two optional int32 values, Pid as field 1 and fight as field 2, and encodes or decodes
 * them in the protocol buffer wire format. Each setter sets a presence flag and clears the cached
 * size. SerializedSize and WriteTo include a field only when its flag is set. MergeFrom fills a
 * supplied instance until the input ends.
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
  public class SCChgFight : PacketDistributed {
    #region Constructors
    public SCChgFight() { }
    #endregion
    #region Properties
    public bool HasPid {
      get { return hasPid; }
    }
    public int Pid {
      get { return pid_; }
      set { SetPid(value); }
    }
    public void SetPid(int value) {
      hasPid = true;
      memoizedSerializedSize = -1;
      pid_ = value;
    }

    public bool HasFight {
      get { return hasFight; }
    }
    public int fight {
      get { return fight_; }
      set { SetFight(value); }
    }
    public void SetFight(int value) {
      hasFight = true;
      memoizedSerializedSize = -1;
      fight_ = value;
    }

    #endregion
    #region Methods
    /// <summary>
    /// Cached after the first call; setting Pid or fight resets it.
    /// </summary>
    public override int SerializedSize() {
      int serialized_size = memoizedSerializedSize;
      if (serialized_size != -1) return serialized_size;

      serialized_size = 0;
      if (hasPid) {
        // An int32 costs one tag byte plus its varint. Pid = 5 gives 2 bytes, while a negative Pid
        // is sign-extended to 10 varint bytes, giving 11 in all.
        serialized_size += pb::CodedOutputStream.ComputeInt32Size(1, Pid);
      }
      if (HasFight) {
        serialized_size += pb::CodedOutputStream.ComputeInt32Size(2, fight);
      }
      memoizedSerializedSize = serialized_size;
      return serialized_size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int dummy = SerializedSize();
      if (hasPid) {
        output.WriteInt32(1, Pid);
      }
      if (HasFight) {
        output.WriteInt32(2, fight);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
      com.elvitix.mo.message.SCChgFight result = (com.elvitix.mo.message.SCChgFight) builder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          // ReadTag returns 0 when no bytes remain, which ends the loop.
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          // 8 is field 1 and 16 is field 2, both with varint wire type; a decoded value of 0 still
          // sets the presence flag.
          case 8: {
            result.Pid = input.ReadInt32();
            break;
          }
          case 16: {
            result.fight = input.ReadInt32();
            break;
          }
        }
      }
    }
    /// <summary>
    /// No field is required, so every instance, even an empty one, reports itself initialized.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
    #endregion
    #region Fields
    public const int PID_FIELD_NUMBER = 1;
    public const int FIGHT_FIELD_NUMBER = 2;
    private bool hasPid;
    private int pid_;
    private bool hasFight;
    private int fight_;
    private int memoizedSerializedSize = -1;
    #endregion

  }
  
}
