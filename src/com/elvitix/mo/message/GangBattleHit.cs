/*
 * Carries two int32 values, an ID in field 1 and a number in field 2, to and from the protocol
 * buffer wire format. Each setter marks its field present and clears the size cache.
 * SerializedSize refills that cache from the present fields, WriteTo emits them in field order,
 * and MergeFrom reads tags until the input ends. IsInitialized reports true only after both fields
 * have been set or decoded.
 */
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class GangBattleHit : PacketDistributed {
    #region Properties
    public const int IdFieldNumber = 1;
    public const int Number = 2;
    
    private bool hasId;
    private int id_;
    public bool hasID {
      get { return hasId; }
    }
    public int ID {
      get { return id_; }
      set { SetId(value); }
    }
    /// <summary>
    /// Setting through SetId, or the ID setter, is what makes hasID true; assigning id_ alone would
    /// leave the field out of both the size and the output.
    /// </summary>
    public void SetId(int value) {
      hasId = true;
      serializedSize = -1;
      id_ = value;
    }
    
    private bool hasNumber;
    private int number_;
    public bool hasnumber {
      get { return hasNumber; }
    }
    public int number {
      get { return number_; }
      set { SetNumber(value); }
    }
    public void SetNumber(int value) {
      hasNumber = true;
      serializedSize = -1;
      number_ = value;
    }
    
    /// <summary>
    /// Cached byte size, where -1 means not yet computed. Each setter resets it.
    /// </summary>
    private int serializedSize = -1;
    public override int SerializedSize() {
      int size = serializedSize;
      if (size != -1) return size;
      
      size = 0;
      // Only present fields count. With ID 5 and number 300 the sum is (1 tag + 1 value byte) + (1
      // + 2) = 5 bytes, and a negative int32 takes 10 value bytes.
      if (hasID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, ID);
      }
      if (hasnumber) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, number);
      }
      serializedSize = size;
      return size;
    }
    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (hasID) {
        output.WriteInt32(1, ID);
      }
      if (hasnumber) {
        output.WriteInt32(2, number);
      }
    }
    
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed target) {
      GangBattleHit message = (GangBattleHit)target;
      while (true) {
        uint tag = input.ReadTag();
        // Tags that match no case are dropped and their value skipped.
        switch (tag) {
          // Tag 0 marks the end of input, so the loop returns the target; any field absent from
          // the input keeps its earlier value.
          case 0: {
            return message;
          }
          // Tag 8 is field 1 with varint wire type (1 << 3 | 0), and tag 16 below is field 2. A
          // repeated tag overwrites, so the last value read wins.
          case 8: {
            message.ID = input.ReadInt32();
            break;
          }
          case 16: {
            message.number = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      if (!hasId) return false;
      if (!hasNumber) return false;
      return true;
    }
    #endregion
    
  }
}
