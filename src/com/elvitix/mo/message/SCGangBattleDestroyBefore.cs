/*
 * Pairs a text value, POEM, in field 1 with an area ID in field 2 for the protocol buffer wire
 * format, with sPoem as a forwarding alias. Setters record presence and reset the cached size.
 * SerializedSize and WriteTo handle the string before the integer, following field order.
 * MergeFrom reads string tag 10 and varint tag 16 until tag 0, and IsInitialized requires both
 * fields.
 */
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class SCGangBattleDestroyBefore : PacketDistributed {
    #region Properties
    public const int PoemFieldNumber = 1;
    public const int AreaidFieldNumber = 2;
    
    private bool hasPoem;
    /// <summary>
    /// Reads as an empty string before any set; hasPOEM, not the text, decides whether the field is
    /// sent.
    /// </summary>
    private string poem_ = string.Empty;
    public bool hasPOEM {
      get { return hasPoem; }
    }
    public string sPoem { get { return POEM; } set { POEM = value; } }
    public string POEM {
      get { return poem_; }
      set { SetPoem(value); }
    }
    public void SetPoem(string value) {
      hasPoem = true;
      serializedSize = -1;
      poem_ = value;
    }
    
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
    
    private int serializedSize = -1;
    public override int SerializedSize() {
      int size = serializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (hasPOEM) {
        // A string field counts tag, varint length and UTF-8 bytes: "abc" gives 1 + 1 + 3 = 5, and
        // a 200-byte text gives 1 + 2 + 200 = 203.
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, POEM);
      }
      if (hasAREAID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, AREAID);
      }
      serializedSize = size;
      return size;
    }
    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (hasPOEM) {
        output.WriteString(1, POEM);
      }
      if (hasAREAID) {
        output.WriteInt32(2, AREAID);
      }
    }
    
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed target) {
      SCGangBattleDestroyBefore message = (SCGangBattleDestroyBefore)target;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          // Tag 10 is field 1 length-delimited; a second occurrence replaces the first text.
          case 10: {
            message.POEM = input.ReadString();
            break;
          }
          case 16: {
            message.AREAID = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      if (!hasPoem) return false;
      if (!hasAreaid) return false;
      return true;
    }
    #endregion
    
  }
}
