/*
 * Encodes three optional int32 fields, numbered 1 to 3. Several alias properties read and write
 * each one, all routed through its main property and its Set method. Setting a field flags it and
 * clears the cached size. SerializedSize and WriteTo handle only flagged fields, in number order,
 * and MergeFrom fills the object it is handed from tags 8, 16 and 24.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class CSOperateBiography : PacketDistributed {
    #region Cache of results of calculations of sub 'Struct' (sub-'Message' in Proto) messages
      private int memoizedSerializedSize = -1;
    #endregion
    #region Constructors
    public CSOperateBiography() { }
    #endregion
    #region Constants
    public const int BIOGID_FIELD_NUMBER = 1;
    public const int OPCODE_FIELD_NUMBER = 2;
    public const int PARAM_FIELD_NUMBER = 3;
    #endregion
    #region Fields
    private bool hasBiogid;
    private int biogid_ = 0;
    private bool hasOpcode;
    private int opcode_ = 0;
    private bool hasParam;
    private int param_ = 0;
    #endregion
    #region Properties
    public bool HasBiogid {
      get { return hasBiogid; }
    }
    /// <summary>
    /// Each of these four aliases reads Biogid and assigns through it, so all five names share
    /// field 1. Writing to any of them flags the field and resets the size cache.
    /// </summary>
    public int TaskID { get { return Biogid; } set { Biogid = value; } }
    public int id { get { return Biogid; } set { Biogid = value; } }
    public int biographyId { get { return Biogid; } set { Biogid = value; } }
    public int mapType { get { return Biogid; } set { Biogid = value; } }
    public int Biogid {
      get { return biogid_; }
      set { SetBiogId(value); }
    }
    public void SetBiogId(int value) {
      hasBiogid = true;
      memoizedSerializedSize = -1;
      biogid_ = value;
    }
    public bool HasOpcode {
      get { return hasOpcode; }
    }
    /// <summary>
    /// Three more names for field 2; they read and write Opcode and its storage.
    /// </summary>
    public int Type { get { return Opcode; } set { Opcode = value; } }
    public int type { get { return Opcode; } set { Opcode = value; } }
    public int operateType { get { return Opcode; } set { Opcode = value; } }
    public int Opcode {
      get { return opcode_; }
      set { SetOpcode(value); }
    }
    /// <summary>
    /// After any call, field 2 counts as present and is written, even when the value is 0.
    /// </summary>
    public void SetOpcode(int transmitInterval) {
      hasOpcode = true;
      memoizedSerializedSize = -1;
      opcode_ = transmitInterval;
    }
    public bool HasParam {
      get { return hasParam; }
    }
    /// <summary>
    /// Five aliases for field 3. Each assigns through Param, so SetParam keeps the flag and the
    /// cache in step.
    /// </summary>
    public int result { get { return Param; } set { Param = value; } }
    public int answer { get { return Param; } set { Param = value; } }
    public int operateValue { get { return Param; } set { Param = value; } }
    public int operateId { get { return Param; } set { Param = value; } }
    public int Value { get { return Param; } set { Param = value; } }
    public int Param {
      get { return param_; }
      set { SetParam(value); }
    }
    public void SetParam(int withDrawPayUserName) {
      hasParam = true;
      memoizedSerializedSize = -1;
      param_ = withDrawPayUserName;
    }
    #endregion

    #region Serialize

    /// <summary>
    /// Each flagged field costs a one-byte tag plus its varint. With Biogid = 5, Opcode = 2 and
    /// Param = 1000 the size is 2 + 2 + 3 = 7 bytes; with nothing set it is 0.
    /// </summary>
    public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasBiogid) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Biogid);
            }
            if (HasOpcode) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, Opcode);
            }
            if (HasParam) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, Param);
            }
            memoizedSerializedSize = size;
            return size;
    }

    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
        int size = SerializedSize();
            if (HasBiogid) {
              output.WriteInt32(1, Biogid);
            }
            if (HasOpcode) {
              output.WriteInt32(2, Opcode);
            }
            if (HasParam) {
              output.WriteInt32(3, Param);
            }
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
        // Values go into the object passed in, cast to CSOperateBiography, and that object is
        // returned; this instance is unchanged.
        CSOperateBiography parsedMessage = (CSOperateBiography)extensionRegistry;
        while (true) {
            uint tag = input.ReadTag();
            uint fieldNumber = tag;
            switch (fieldNumber) {
                case 0:
                    return parsedMessage;
                case 8: {
                    parsedMessage.Biogid = input.ReadInt32();
                    break;
                }
                case 16: {
                    parsedMessage.Opcode = input.ReadInt32();
                    break;
                }
                // 24 is field 3 as a varint. As with the other fields, a repeated tag keeps the
                // last value.
                case 24: {
                    parsedMessage.Param = input.ReadInt32();
                    break;
                }
                default: { input.SkipField(tag); break; }
            }
        }
    }
    public override bool IsInitialized() {
        return true;
    }
    #endregion
  }
}
