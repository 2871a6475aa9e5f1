/*
 * Carries an area ID as required field 1 and an optional int32 in field 2, exposed as
 * iDestroyGangId. The area ID goes through a setter that marks presence and clears the size cache,
 * while the field 2 property sets its own flag and clears the cache directly. MergeFrom resets the
 * cache before decoding because its tag-16 branch writes the backing fields without a setter.
 * IsInitialized checks only the area ID.
 */
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class SCGangBattleDestroy : PacketDistributed {
    #region Properties
    public const int AreaidFieldNumber = 1;
    
    private bool hasAreaid;
    private int areaid_;
    public bool hasAREAID {
      get { return hasAreaid; }
    }
    public int AREAID {
      get { return areaid_; }
      set { SetAreaid(value); }
    }
    public void SetAreaid(int value) {
      hasAreaid = true;
      serializedSize = -1;
      areaid_ = value;
    }
    
    /// <summary>
    /// Cached on first use; setting AREAID resets it.
    /// </summary>
    private int serializedSize = -1;
    /// <summary>
    /// Presence flag for field 2; SerializedSize and WriteTo include the field only when this is
    /// true, so a value set to 0 is still written.
    /// </summary>
    private bool hasIDestroyGangId_;
    private int iDestroyGangId_;
    /// <summary>Field 2, which the client reads and no other field of this message holds.</summary>
    public int iDestroyGangId { get { return iDestroyGangId_; } set { hasIDestroyGangId_ = true; iDestroyGangId_ = value; serializedSize = -1; } }
    public override int SerializedSize() {
      int size = serializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (hasAREAID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, AREAID);
      }
      // iDestroyGangId 5 adds 2 bytes; with AREAID 300 as well, the total is 3 + 2 = 5.
      if (hasIDestroyGangId_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, iDestroyGangId_);
      serializedSize = size;
      return size;
    }
    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (hasAREAID) {
        output.WriteInt32(1, AREAID);
      }
      if (hasIDestroyGangId_) output.WriteInt32(2, iDestroyGangId_);
    }
    
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed target) {
      SCGangBattleDestroy message = (SCGangBattleDestroy)target;
      message.serializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          case 8: {
            message.AREAID = input.ReadInt32();
            break;
          }
          // Tag 16 is field 2 as varint; the value and flag go straight into the backing fields,
          // relying on the cache reset made before the loop.
          case 16: { message.hasIDestroyGangId_ = true; message.iDestroyGangId_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    /// <summary>
    /// Field 2 is optional; only the area ID must be present.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasAreaid) return false;
      return true;
    }
    #endregion
    
  }
}
