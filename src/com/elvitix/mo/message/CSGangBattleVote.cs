/*
 * A message with a single required int32, CityId, as field 1. SetCityid stores it, flags it
 * present and clears the cached size. SerializedSize and WriteTo include field 1 only when
 * flagged, and MergeFrom reads it back from tag 8.
 */
namespace com.elvitix.mo.message
{
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  
  [global::System.Serializable]
  public class CSGangBattleVote : PacketDistributed {    
    #region Constants
    public const int kCityIdFieldTag = 1;
    #endregion
    
    #region Fields
    /// <summary>
    /// True only after SetCityid has run, including through the CityId setter. It gates both
    /// encoding and IsInitialized.
    /// </summary>
    private bool hasCityId;
    private int cityId_;
    #endregion
    
    #region Constructors
    public CSGangBattleVote() {}
    #endregion
    
    #region Properties
    
    public bool HasCityId {
      get { return hasCityId; }
    }
    public int CityId {
      get { return cityId_; }
      set { SetCityid(value); }
    }
    public void SetCityid(int value) {
      hasCityId = true;
      // Invalidates the cached size because the varint length depends on the value: 127 takes one
      // byte, 128 takes two.
      memoizedSerializedSize = -1;
      cityId_ = value;
    }
    
    #endregion
    
    #region Methods
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasCityId) {
        // Counts a tag byte and the varint: CityId 7 adds 2 bytes and CityId -1 adds 11.
        size += pb::CodedOutputStream.ComputeInt32Size(1, CityId);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasCityId) {
        output.WriteInt32(1, CityId);
      }
    }
    
    public override bool IsInitialized() {
      // A vote without CityId counts as incomplete.
      if (!HasCityId) return false;
      return true;
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGangBattleVote thisobject = (CSGangBattleVote)extensionRegistry;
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
          // Tag 8 is field 1 with varint wire type. Setting through CityId also raises hasCityId,
          // so a decoded value counts as present.
          case 8: {
            thisobject.CityId = input.ReadInt32();
            break;
          }
        }
      }
    }
    #endregion
    
  }
}
