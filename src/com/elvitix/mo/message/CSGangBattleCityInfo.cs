/*
 * A message carrying one required int32, CityId, as field 1, with a presence flag kept beside the
 * value. SetCityid stores the value, marks it present and clears the cached size. SerializedSize
 * and WriteTo emit the field only once it is present, and MergeFrom fills it from tag 8.
 */
namespace com.elvitix.mo.message
{
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  
  [global::System.Serializable]
  public class CSGangBattleCityInfo : PacketDistributed {    
    #region Constants
    public const int kCityIdFieldTag = 1;
    #endregion
    
    #region Fields
    /// <summary>
    /// Raised only by SetCityid, and never lowered. It decides whether field 1 is encoded and
    /// whether IsInitialized passes.
    /// </summary>
    private bool hasCityId;
    private int cityId_;
    #endregion
    
    #region Constructors
    public CSGangBattleCityInfo() {}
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
      // Forces the next SerializedSize to recount, since the new value may need a different varint
      // length.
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
        // One tag byte plus the varint: 5 costs 2 bytes, 300 costs 3, and a negative value costs
        // 11 because int32 negatives are sign-extended to ten bytes.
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
      if (!HasCityId) return false;
      return true;
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGangBattleCityInfo thisobject = (CSGangBattleCityInfo)extensionRegistry;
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
          // Tag 8 is field 1 with wire type 0, from 1 << 3 | 0. If the field occurs more than
          // once, the later value overwrites the earlier one.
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
