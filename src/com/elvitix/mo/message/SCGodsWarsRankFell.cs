/*
 * Carries one int rank in field 1 and converts it to and from the protocol buffer wire format. The
 * rank is written only after SetMyRank or MyRank has marked it present. The computed length is
 * cached until the next set, and decoding reads tags until the input ends.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;


namespace com.elvitix.mo.message {
  [Serializable]
  public class SCGodsWarsRankFell : PacketDistributed {
    #region Fields
    public const int myrank_ = 1;
    /// <summary>
    /// Without this flag the rank is left out, so a rank of 0 travels only when it was set
    /// explicitly.
    /// </summary>
    bool hasMyrank;
    int myrank_1;
    int _serialized = -1;
    #endregion
    #region Constructors
    public SCGodsWarsRankFell() {
    }
    #endregion
    #region Properties
    public bool HasMyRank {
      get {
        return hasMyrank;
      }
    }
    public int MyRank {
      get {
        return myrank_1;
      }
      set {
        SetMyRank(value);
      }
    }
    public void SetMyRank(
        int 
        
        value) {
      hasMyrank = true;
      _serialized = -1;
      myrank_1 = value;
    }
    #endregion
    #region String methods
    #region Native interface
    #endregion
    #endregion
    #region Protocol buffer distributed methods
    public override int SerializedSize() {
      int size = _serialized;
      if (size != -1) return size;
      
      size = 0;
      if (HasMyRank) {
        // A rank of 300 takes 3 bytes: tag 8 plus a 2-byte varint, because values from 128 to
        // 16383 need two bytes.
        size += CodedOutputStream.ComputeInt32Size(1, MyRank);
      }
      {
        _serialized = size;
      }
      return size;
    }
    public override void WriteTo(
        CodedOutputStream 
        
        output) {
      int size = SerializedSize();
      {
        if (HasMyRank) {
          output.WriteInt32(1, MyRank);
        }
      }
    }
    public override PacketDistributed MergeFrom(
        CodedInputStream 
        
        input,
        PacketDistributed _result) {
      SCGodsWarsRankFell _ret = (SCGodsWarsRankFell)_result;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {

          case 0: {
            return _ret;
          }
          case 8: {
            // Tag 8 is field 1 as a varint; a later occurrence replaces the earlier rank.
            _ret.MyRank = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // This always returns true, since the rank is optional and there are no nested messages.
      return true;
    }
    
	#endregion
  }
}
