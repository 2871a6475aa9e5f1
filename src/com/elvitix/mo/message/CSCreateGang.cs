/*
 * Keeps two optional strings and one optional int as a protocol buffer message and converts them
 * to and from the wire format. Each setter marks its field present and clears the cached size.
 * SerializedSize adds up only the present fields and caches the total, and WriteTo writes those
 * same fields in field-number order. MergeFrom reads tags until the input ends and assigns through
 * the setters, so a field read from the wire also counts as present.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSCreateGang : PacketDistributed {
    
    public const int NameFieldNumber = 1;
    public const int DeclarationFieldNumber = 2;
    public const int IsAutoAcceptFieldNumber = 3;
    private bool hasName;
    private bool hasDeclaration;
    private bool hasIsAutoAccept;
    private int isAutoAccept_;
    private string name_ = string.Empty;
    private string declaration_ = string.Empty;
    /// <summary>
    /// -1 means the size has not been computed yet. Once computed it is cached until a setter
    /// resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    public CSCreateGang() {
      }
    
    public bool HasName {
      get { return hasName; }
    }
    /// <summary>
    /// name, decl and pub are aliases that forward to Name, Declaration and IsAutoAccept, so
    /// writing through them also sets the presence flag.
    /// </summary>
    public string name { get { return Name; } set { Name = value; } }
    public string Name {
      get { return name_; }
      set { SetName(value); }
    }
    /// <summary>
    /// Any assigned value marks the field present, even string.Empty. Nothing clears the flag
    /// again, so once a field is set it is written on every serialization.
    /// </summary>
    public void SetName(string value) {
      hasName = true;
      memoizedSerializedSize = -1;
      name_ = value;
    }
    
    public bool HasDeclaration {
      get { return hasDeclaration; }
    }
    public string decl { get { return Declaration; } set { Declaration = value; } }
    public string Declaration {
      get { return declaration_; }
      set { SetDeclaration(value); }
    }
    public void SetDeclaration(string value) {
      hasDeclaration = true;
      memoizedSerializedSize = -1;
      declaration_ = value;
    }
    
    public bool HasIsAutoAccept {
      get { return hasIsAutoAccept; }
    }
    public int pub { get { return IsAutoAccept; } set { IsAutoAccept = value; } }
    public int IsAutoAccept {
      get { return isAutoAccept_; }
      set { SetIsAutoAccept(value); }
    }
    public void SetIsAutoAccept(int value) {
      hasIsAutoAccept = true;
      memoizedSerializedSize = -1;
      isAutoAccept_ = value;
    }
    
    /// <summary>
    /// Returns the cached value when it is not -1. Otherwise it adds tag plus payload for each
    /// present field. Example: with only Name "abc" set, the size is 1 tag byte + 1 length byte + 3
    /// UTF-8 bytes = 5.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasName) {
        size += pb::CodedOutputStream.ComputeStringSize(1, Name);
      }
      if (HasDeclaration) {
        size += pb::CodedOutputStream.ComputeStringSize(2, Declaration);
      }
      if (HasIsAutoAccept) {
        // A negative IsAutoAccept is encoded as a ten-byte varint, so this field then costs 11
        // bytes.
        size += pb::CodedOutputStream.ComputeInt32Size(3, IsAutoAccept);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// Uses the same presence checks and order as SerializedSize, so the bytes written match the
    /// size it reports.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasName) {
        output.WriteString(1, Name);
      }
      if (HasDeclaration) {
        output.WriteString(2, Declaration);
      }
      if (HasIsAutoAccept) {
        output.WriteInt32(3, IsAutoAccept);
      }
    }
    
    /// <summary>
    /// Fills msg, not this instance. msg must be a CSCreateGang or the cast throws. Tag 0 marks the
    /// end of input and returns it. Unknown tags are skipped so that extra fields do not stop the
    /// read.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSCreateGang result = (CSCreateGang) msg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // A tag is the field number shifted left by three plus the wire type: 10 is field 1
          // length-delimited, 18 is field 2 length-delimited, 24 is field 3 varint. When a field
          // appears twice, the last value wins because each case only assigns.
          case 10: {
            result.Name = input.ReadString();
            break;
          }
          case 18: {
            result.Declaration = input.ReadString();
            break;
          }
          case 24: {
            result.IsAutoAccept = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// All three fields are optional, so any instance, even an empty one, counts as initialized.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  #endregion
}
