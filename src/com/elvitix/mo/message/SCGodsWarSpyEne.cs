/*
 * Carries a return code and one HeroLineup, and converts them to and from the protocol buffer wire
 * format. The setters flag presence and clear the cached size, SerializedSize fills that cache,
 * and WriteTo writes field 1 and then field 2. MergeFrom reads tags until the input ends. The
 * lineup starts as an empty instance and is encoded whether or not it was set.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;


namespace com.elvitix.mo.message {
  [Serializable]
  public class SCGodsWarSpyEne : PacketDistributed {
    #region Fields
    public const int retcode_ = 1;
    public const int lineup_ = 2;
    bool hasRetcode;
    int retcode_1;
    bool hasLineup;
    /// <summary>
    /// The lineup starts as an empty instance, so reading Lineup before any set returns an object
    /// rather than null.
    /// </summary>
    HeroLineup lineup_2 = new HeroLineup();
    int _serialized = -1;
    #endregion
    #region Constructors
    public SCGodsWarSpyEne() {
    }
    #endregion
    #region Properties
    public bool HasRetCode {
      get {
        return hasRetcode;
      }
    }
    public int retCode { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get {
        return retcode_1;
      }
      set {
        SetRetCode(value);
      }
    }
    public void SetRetCode(
        int 
        
        value) {
      hasRetcode = true;
      _serialized = -1;
      retcode_1 = value;
    }
    public bool HasLineup {
      get {
        return hasLineup;
      }
    }
    public HeroLineup lineup { get { return Lineup; } set { Lineup = value; } }
    /// <summary>
    /// This and the neighbouring aliases share one backing field; each one sets through SetLineup,
    /// which flags presence and clears the cache.
    /// </summary>
    public HeroLineup HeroLineup { get { return Lineup; } set { Lineup = value; } }
    public HeroLineup record { get { return Lineup; } set { Lineup = value; } }
    public HeroLineup Lineup {
      get {
        return lineup_2;
      }
      set {
        SetLineup(value);
      }
    }
    public void SetLineup(HeroLineup 
        
        value) {
      hasLineup = true;
      _serialized = -1;
      lineup_2 = value;
    }
    #endregion
    #region String methods
    
    #endregion
    #region Protocol buffer distributed methods
    public override int SerializedSize() {
      int size = _serialized;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // Field 2 is counted even when HasLineup is false. A lineup of h bytes adds 1 tag byte,
        // the varint length and h, so an empty body costs 1 + 1 + 0 = 2.
        int h = Lineup.SerializedSize();
        size += CodedOutputStream.ComputeTagSize(2) + 
            CodedOutputStream.ComputeRawVarint32Size((uint) h) + h;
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
        if (HasRetCode) {
          output.WriteInt32(1, RetCode);
        }
        {
          // The lineup is written unconditionally, matching SerializedSize, so the two stay in
          // agreement.
          output.WriteTag(2, WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) Lineup.SerializedSize());
          Lineup.WriteTo(output);
        }
      }
    }
    public override PacketDistributed MergeFrom(
        CodedInputStream 
        
        input,
        PacketDistributed _result) {
      SCGodsWarSpyEne _ret = (SCGodsWarSpyEne)_result;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {

          case 0: {
            return _ret;
          }
          case 8: {
            _ret.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            HeroLineup _2 = new HeroLineup();
            input.ReadMessage(_2);
            // A later field 2 replaces the earlier lineup instead of merging into it.
            _ret.Lineup = _2;
            break;
          }
          // Unrecognised tags are skipped instead of failing the read.
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // The lineup is validated only when it was set; the return code is optional.
      if (HasLineup) {
        if (!Lineup.IsInitialized())
            return false;
      }
      return true;
    }
    
	#endregion
  }
}
