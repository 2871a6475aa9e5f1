/*
 * Pairs a gang ID (int32, field 1) with a gang HP held as a 64-bit integer (field 2) for the
 * protocol buffer wire format. iGangId and iHp are aliases of the main properties. Setters mark
 * presence and reset the cached size, and MergeFrom reads varint tags 8 and 16. IsInitialized
 * accepts any state, even an empty message.
 */
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class GangHPObj : PacketDistributed {
    #region Properties
    public const int GangidFieldNumber = 1;
    public const int GanghpFieldNumber = 2;
    
    private bool hasGangid;
    private int gangid_;
    public bool hasGANGID {
      get { return hasGangid; }
    }
    public int iGangId { get { return GANGID; } set { GANGID = value; } }
    public int GANGID {
      get { return gangid_; }
      set { SetGangID(value); }
    }
    public void SetGangID(int value) {
      hasGangid = true;
      serializedSize = -1;
      gangid_ = value;
    }
    
    private bool hasGanghp;
    /// <summary>
    /// A long, so HP values beyond the int32 range, such as 3,000,000,000, round-trip through
    /// ReadInt64 and WriteInt64.
    /// </summary>
    private long ganghp_;
    public bool hasGANGHP {
      get { return hasGanghp; }
    }
    public long iHp { get { return GANGHP; } set { GANGHP = value; } }
    public long GANGHP {
      get { return ganghp_; }
      set { SetGangHP(value); }
    }
    public void SetGangHP(long value) {
      hasGanghp = true;
      serializedSize = -1;
      ganghp_ = value;
    }
    
    private int serializedSize = -1;
    public override int SerializedSize() {
      int size = serializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (hasGANGID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, GANGID);
      }
      // With GANGID 7 and GANGHP 1000 the size is (1 + 1) + (1 + 2) = 5 bytes; 3,000,000,000 needs
      // 5 varint bytes, so field 2 would then take 6.
      if (hasGANGHP) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt64Size(2, GANGHP);
      }
      serializedSize = size;
      return size;
    }
    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (hasGANGID) {
        output.WriteInt32(1, GANGID);
      }
      if (hasGANGHP) {
        output.WriteInt64(2, GANGHP);
      }
    }
    
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed target) {
      GangHPObj message = (GangHPObj)target;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          case 8: {
            message.GANGID = input.ReadInt32();
            break;
          }
          case 16: {
            message.GANGHP = input.ReadInt64();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    /// <summary>
    /// No field is required, so a message decoded from empty input still counts as initialized.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
    #endregion
    
  }
}
