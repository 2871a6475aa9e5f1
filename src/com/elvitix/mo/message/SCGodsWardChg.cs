/*
 * Carries a return code, two repeated lists (AttStruct in field 2, SDataStruct in field 3) and
 * three nested messages (BRInfo, RankNode and SCBattleRecord in fields 4 to 6), and converts them
 * to and from the protocol buffer wire format. Each setter or Add method flags or appends data and
 * clears the cached length. SerializedSize and WriteTo walk fields 1 to 6 in the same order.
 * MergeFrom reads tags until the input ends, appending list items and replacing nested messages.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;


namespace com.elvitix.mo.message {
  [Serializable]
  public class SCGodsWardChg : PacketDistributed {
    #region Fields
    /// <summary>
    /// These are the field numbers. MergeFrom matches full tags, so field 3 as length-delimited is
    /// 3 &lt;&lt; 3 | 2 = 26, and field 6 is 50.
    /// </summary>
    public const int retcode_ = 1;
    public const int atts_ = 2;
    public const int sdatas_ = 3;
    public const int brinfo_ = 4;
    public const int minfo_ = 5;
    public const int vcr_ = 6;
    bool hasRetcode;
    int retcode_1;
    /// <summary>
    /// These presence flags only affect IsInitialized; sizing and writing include all three nested
    /// messages regardless.
    /// </summary>
    bool hasBrInfo;
    bool hasMInfo;
    bool hasVcr;
    PopsicleList<AttStruct> atts_2 = new PopsicleList<AttStruct>();
    PopsicleList<SDataStruct> sdatas_3 = new PopsicleList<SDataStruct>();
    /// <summary>
    /// Nested messages start as empty instances, so SerializedSize and WriteTo can call into them
    /// without a null check.
    /// </summary>
    BRInfo brinfo_4 = new BRInfo();
    RankNode minfo_5 = new RankNode();
    SCBattleRecord vcr_6 = new SCBattleRecord();
    int _serialized = -1;
    #endregion
    #region Constructors
    public SCGodsWardChg() {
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
    public IList<AttStruct> attrs { get { return AttsList; } }
    public IList<AttStruct> AttsList {
      get {
        // The wrapper is read-only, so additions must go through AddAtts to clear the cached
        // length.
        return Lists.AsReadOnly(atts_2);
      }
    }
    public int attrCount { get { return AttsCount; } }
    public int AttsCount {
      get {
        return atts_2.Count;
      }
    }
    public AttStruct GetAtts(int index) {
      return atts_2[index];
    }
    public IList<SDataStruct> taskDatas { get { return SdatasList; } }
    public IList<SDataStruct> SdatasList {
      get {
        // This is read-only in the same way; new items go through AddSDatas.
        return Lists.AsReadOnly(sdatas_3);
      }
    }
    public int SdatasCount {
      get {
        return sdatas_3.Count;
      }
    }
    public SDataStruct GetSDatas(int index) {
      return sdatas_3[index];
    }
    public bool HasBrInfo {
      get {
        return hasBrInfo;
      }
    }
    /// <summary>
    /// This alias and the others below forward to the main properties, so setting any of them goes
    /// through the Set method and flags presence.
    /// </summary>
    public BRInfo warSituation { get { return BrInfo; } set { BrInfo = value; } }
    public BRInfo BrInfo {
      get {
        return brinfo_4;
      }
      set {
        SetBrInfo(value);
      }
    }
    public void SetBrInfo(BRInfo 
        
        value) {
      hasBrInfo = true;
      _serialized = -1;
      brinfo_4 = value;
    }
    public bool HasMInfo {
      get {
        return hasMInfo;
      }
    }
    public RankNode myRankInfo { get { return MInfo; } set { MInfo = value; } }
    public RankNode MInfo {
      get {
        return minfo_5;
      }
      set {
        SetMInfo(value);
      }
    }
    public void SetMInfo(RankNode 
        
        value) {
      hasMInfo = true;
      _serialized = -1;
      minfo_5 = value;
    }
    public bool HasVcr {
      get {
        return hasVcr;
      }
    }
    public SCBattleRecord battleRecord { get { return Vcr; } set { Vcr = value; } }
    public SCBattleRecord Vcr {
      get {
        return vcr_6;
      }
      set {
        SetVCR(value);
      }
    }
    public void SetVCR(SCBattleRecord 
        
        value) {
      hasVcr = true;
      _serialized = -1;
      vcr_6 = value;
    }
    #endregion
    #region String methods
    #region Native interface
    public void AddAtts(
        AttStruct atts_7) {
      atts_2.Add(atts_7);
      // The list grew, so the stored length would be too short unless the cache is cleared.
      _serialized = -1;
    }
    public void AddSDatas(
        SDataStruct sdatas_8) {
      sdatas_3.Add(sdatas_8);
      _serialized = -1;
    }
    #endregion
    #endregion
    #region Protocol buffer distributed methods
    public override int SerializedSize() {
      int size = _serialized;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      foreach (AttStruct element in AttsList) {
        // Each list item adds a 1-byte tag, a varint length and its body, so three items of 4
        // bytes add 3 × (1 + 1 + 4) = 18.
        int h = element.SerializedSize();
        size += CodedOutputStream.ComputeTagSize(2) + 
            CodedOutputStream.ComputeRawVarint32Size((uint) h) + h;
      }
      foreach (SDataStruct element in SdatasList) {
        int h = element.SerializedSize();
        size += CodedOutputStream.ComputeTagSize(3) + 
            CodedOutputStream.ComputeRawVarint32Size((uint) h) + h;
      }
      {
        // Fields 4 to 6 are always counted, even if they were never set; an empty body still costs
        // 2 bytes, the tag plus a zero length.
        int h = BrInfo.SerializedSize();
        size += CodedOutputStream.ComputeTagSize(4) + 
            CodedOutputStream.ComputeRawVarint32Size((uint) h) + h;
      }
      {
        int h = MInfo.SerializedSize();
        size += CodedOutputStream.ComputeTagSize(5) + 
            CodedOutputStream.ComputeRawVarint32Size((uint) h) + h;
      }
      {
        int h = Vcr.SerializedSize();
        size += CodedOutputStream.ComputeTagSize(6) + 
            CodedOutputStream.ComputeRawVarint32Size((uint) h) + h;
      }
      {
        // Only this class's setters and Add methods clear this cache. Editing a nested object or a
        // list item in place leaves the stored total unchanged.
        _serialized = size;
      }
      return size;
    }
    public override void WriteTo(
        CodedOutputStream 
        
        output) {
      // Sizing first fills the cached lengths of this message and each nested part, so the length
      // prefixes below reuse them.
      int size = SerializedSize();
      {
        if (HasRetCode) {
          output.WriteInt32(1, RetCode);
        }
        foreach (AttStruct element in AttsList) {
          output.WriteTag(2, WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) element.SerializedSize());
          element.WriteTo(output);
        }
        foreach (SDataStruct element in SdatasList) {
          output.WriteTag(3, WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) element.SerializedSize());
          element.WriteTo(output);
        }
        {
          // These are written unconditionally, in the same order that SerializedSize counts them.
          output.WriteTag(4, WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) BrInfo.SerializedSize());
          BrInfo.WriteTo(output);
        }
        {
          output.WriteTag(5, WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) MInfo.SerializedSize());
          MInfo.WriteTo(output);
        }
        {
          output.WriteTag(6, WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) Vcr.SerializedSize());
          Vcr.WriteTo(output);
        }
      }
    }
    public override PacketDistributed MergeFrom(
        CodedInputStream 
        
        input,
        PacketDistributed _result) {
      // _result must be an SCGodsWardChg; any other type makes this cast throw
      // InvalidCastException.
      SCGodsWardChg _ret = (SCGodsWardChg)_result;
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
            AttStruct _2 = new AttStruct();
            input.ReadMessage(_2);
            // List items accumulate across repeated tags and across merges into a message that
            // already has items.
            _ret.AddAtts(_2);
            break;
          }
          case 26: {
            SDataStruct _3 = new SDataStruct();
            input.ReadMessage(_3);
            _ret.AddSDatas(_3);
            break;
          }
          case 34: {
            BRInfo _4 = new BRInfo();
            input.ReadMessage(_4);
            // A repeated field 4 replaces the earlier BRInfo instead of merging their contents.
            _ret.BrInfo = _4;
            break;
          }
          case 42: {
            RankNode _5 = new RankNode();
            input.ReadMessage(_5);
            _ret.MInfo = _5;
            break;
          }
          case 50: {
            SCBattleRecord _6 = new SCBattleRecord();
            input.ReadMessage(_6);
            _ret.Vcr = _6;
            break;
          }
          // Unknown tags, or known numbers that arrive with another wire type, are skipped.
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // The return code is required: a message decoded without tag 8 reports itself as
      // uninitialized.
      if (!hasRetcode) return false;
      foreach (AttStruct element in AttsList) {
        if (!element.IsInitialized())
            return false;
      }
      foreach (SDataStruct element in SdatasList) {
        if (!element.IsInitialized())
            return false;
      }
      // Nested parts are validated only when flagged, because unset ones are the empty defaults.
      if (HasBrInfo) {
        if (!BrInfo.IsInitialized())
            return false;
      }
      if (HasMInfo) {
        if (!MInfo.IsInitialized())
            return false;
      }
      if (HasVcr) {
        if (!Vcr.IsInitialized())
            return false;
      }
      return true;
    }
    
	#endregion
  }
}
