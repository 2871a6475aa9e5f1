/*
 * Carries a return code and a repeated list of AttStruct entries, and converts them to and from
 * the protocol buffer wire format. SetRetCode and AddAtt flag or append data and clear the cached
 * size. SerializedSize and WriteTo emit field 1 and then each entry as field 2, in list order.
 * MergeFrom reads tags until the input ends and appends entries, and IsInitialized checks only the
 * entries.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;


namespace com.elvitix.mo.message {
  [Serializable]
  public class SCOpenStrongerPoint : PacketDistributed {
    #region Fields
    public const int retcode_ = 1;
    public const int att_ = 2;
    /// <summary>
    /// Field 1 is sized and written only while this flag is true.
    /// </summary>
    bool hasRetcode;
    int retcode_1;
    PopsicleList<AttStruct> att_2 = new PopsicleList<AttStruct>();
    /// <summary>
    /// Cached encoded length, where -1 means not computed. Adding entries resets it.
    /// </summary>
    int _serialized = -1;
    #endregion
    #region Constructors
    public SCOpenStrongerPoint() {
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
    public IList<AttStruct> attrs { get { return AttList; } }
    public IList<AttStruct> AttList { 
      get {
        // The view is read-only, so entries must be added through AddAtt, which clears the cached
        // size.
        return Lists.AsReadOnly(att_2);
      }
    }
    public int attrCount { get { return AttCount; } }
    public int AttCount { 
      get {
        return att_2.Count;
      }
    }
    public AttStruct GetAtt(int index) {
      return att_2[index];
    }
    #endregion
    #region String methods
    #region Native interface
    public void AddAtt(
        AttStruct att_3) {
      att_2.Add(att_3);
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
        // A code of 0 still takes 2 bytes once set; a negative one takes 11.
        size += CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      foreach (AttStruct element in AttList) {
        int h = element.SerializedSize();
        // Each entry adds a 1-byte tag, a varint length and its body, so 5 entries of 6 bytes add
        // 5 × (1 + 1 + 6) = 40.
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
      // Sizing first fills the caches, so each entry's length prefix below reuses its stored size.
      int size = SerializedSize();
      {
        if (HasRetCode) {
          output.WriteInt32(1, RetCode);
        }
        foreach (AttStruct element in AttList) {
          output.WriteTag(2, WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) element.SerializedSize());
          element.WriteTo(output);
        }
      }
    }
    public override PacketDistributed MergeFrom(
        CodedInputStream 
        
        input,
        PacketDistributed _result) {
      SCOpenStrongerPoint _ret = (SCOpenStrongerPoint)_result;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {

          case 0: {
            return _ret;
          }
          case 8: {
            // A repeated tag 8 overwrites the earlier return code.
            _ret.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            AttStruct _2 = new AttStruct();
            input.ReadMessage(_2);
            // Entries are appended, so they keep their arrival order and accumulate across merges.
            _ret.AddAtt(_2);
            break;
          }
          // Other tags are skipped instead of rejected.
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // There is no required field, and an empty list passes.
      foreach (AttStruct element in AttList) {
        if (!element.IsInitialized())
            return false;
      }
      return true;
    }
    
	#endregion
  }
}
