/*
 * Carries a repeated list of GangBattleGangNumberInfo messages as field 1 of a protocol buffer
 * message. Callers append with AddNumber and read through a read-only view, the count or an index.
 * SerializedSize totals each element with its tag and length prefix, WriteTo emits the same prefix
 * before handing off to each element's WriteTo, and MergeFrom decodes each tag-10 entry into a new
 * element. IsInitialized passes only when every element passes its own check.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class SCGangBattleCityInfo : PacketDistributed {
    #region Properties
    public const int NUMBER = 1;
    private global::Google.ProtocolBuffers.Collections.PopsicleList<com.elvitix.mo.message.GangBattleGangNumberInfo> number_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<com.elvitix.mo.message.GangBattleGangNumberInfo>();
    /// <summary>
    /// Wraps the list read-only, so changes go through AddNumber, which also clears the size cache.
    /// </summary>
    public scg::IList<com.elvitix.mo.message.GangBattleGangNumberInfo> numberList {
      get { return pbc::Lists.AsReadOnly(number_); }
    }
    public int numberCount {
      get { return number_.Count; }
    }
    /// <summary>
    /// The index is passed straight to the list, so an out-of-range index throws from the list's
    /// indexer.
    /// </summary>
    public com.elvitix.mo.message.GangBattleGangNumberInfo GetNumber(int index) {
      return number_[index];
    }
    public void AddNumber(com.elvitix.mo.message.GangBattleGangNumberInfo value) {
      number_.Add(value);
      serializedSize = -1;
    }
    
    private int serializedSize = -1;
    public override int SerializedSize() {
      int size = serializedSize;
      if (size != -1) return size;
      
      size = 0;
      foreach (com.elvitix.mo.message.GangBattleGangNumberInfo element in numberList) {
        int tmpSize = element.SerializedSize();
        // Each element costs tag + length varint + body: a 10-byte element adds 1 + 1 + 10 = 12,
        // and a 200-byte one adds 1 + 2 + 200 = 203. An empty list gives 0.
        size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) tmpSize) + tmpSize;
      }
      serializedSize = size;
      return size;
    }
    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      foreach (com.elvitix.mo.message.GangBattleGangNumberInfo element in numberList) {
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        // The length written here must equal the bytes element.WriteTo emits, which is why both
        // come from the element's SerializedSize.
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed target) {
      SCGangBattleCityInfo message = (SCGangBattleCityInfo)target;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          case 10: {
            // Tag 10 is field 1 length-delimited; each occurrence builds a new element, so
            // repeated tags append in input order rather than replace.
            com.elvitix.mo.message.GangBattleGangNumberInfo subBuilder = new com.elvitix.mo.message.GangBattleGangNumberInfo();
            input.ReadMessage(subBuilder);
            message.AddNumber(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      foreach (com.elvitix.mo.message.GangBattleGangNumberInfo element in numberList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
    #endregion
    
  }
}
