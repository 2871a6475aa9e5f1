/*
 * A message holding a repeated list of nested GangBattleFightAction entries as field 1. AddActions
 * appends an entry and clears the cached size. SerializedSize and WriteTo frame each entry as a
 * tag, a varint length, then the entry's own bytes, and MergeFrom rebuilds the list in wire order.
 * The message is complete only when every entry is, so an empty list is complete and encodes to
 * nothing.
 */
namespace com.elvitix.mo.message
{
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  
  [global::System.Serializable]
  public class CSGangBattleFightEnd : PacketDistributed {    
    #region Constants
    public const int kActionsFieldTag = 1;
    #endregion
    
    #region Fields
    /// <summary>
    /// Backing store for field 1. Outside code reaches it only through the read-only ActionsList
    /// view, GetActions and AddActions.
    /// </summary>
    private pbc::PopsicleList<com.elvitix.mo.message.GangBattleFightAction> actions_ = new pbc::PopsicleList<com.elvitix.mo.message.GangBattleFightAction>();
    #endregion
    
    #region Constructors
    public CSGangBattleFightEnd() {}
    #endregion
    
    #region Properties
    
    public scg::IList<com.elvitix.mo.message.GangBattleFightAction> ActionsList {
      get { return pbc::Lists.AsReadOnly(actions_); }
    }
    public int ActionsCount {
      get { return actions_.Count; }
    }
    /// <summary>
    /// index must lie in 0..ActionsCount-1.
    /// </summary>
    public com.elvitix.mo.message.GangBattleFightAction GetActions(int index) {
      return actions_[index];
    }
    public void AddActions(com.elvitix.mo.message.GangBattleFightAction value) {
      actions_.Add(value);
      memoizedSerializedSize = -1;
    }
    #endregion
    
    #region Methods
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      foreach (com.elvitix.mo.message.GangBattleFightAction element in ActionsList) {
        int messageSerializedSize = element.SerializedSize();
        // Each entry adds a tag byte, its length prefix and its body. An action with Type 1 and
        // Total 100 has a 4-byte body, so it adds 1 + 1 + 4 = 6.
        size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSerializedSize) + messageSerializedSize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      foreach (com.elvitix.mo.message.GangBattleFightAction element in ActionsList) {
        // Field 1 is written once per entry with the length-delimited wire type. The length prefix
        // lets the reader find where each entry ends.
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint)element.SerializedSize());
        element.WriteTo(output);
      }
    }
    
    public override bool IsInitialized() {
      foreach (com.elvitix.mo.message.GangBattleFightAction element in ActionsList) {
        // A single incomplete action, for example one missing Total, makes the whole message
        // incomplete.
        if(!element.IsInitialized()) return false;
      }
      return true;
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGangBattleFightEnd thisobject = (CSGangBattleFightEnd)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return thisobject;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          // Tag 10 is field 1 with wire type 2. Each occurrence builds a fresh action from its
          // bytes and appends it, so entries keep their wire order.
          case 10: {
            com.elvitix.mo.message.GangBattleFightAction subBuilder = new com.elvitix.mo.message.GangBattleFightAction();
            input.ReadMessage(subBuilder);
            thisobject.AddActions(subBuilder);
            break;
          }
        }
      }
    }
    #endregion
    
  }
}
