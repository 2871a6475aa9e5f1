/*
 * Carries a paged ranking reply: five optional int fields (return code, rank type, page, max page
 * and total), a repeated list of RankNode entries, and one Myself RankNode. It converts all of
 * this to and from the protocol buffer wire format. Each setter and AddNodes flags presence or
 * appends, and clears the cached length. SerializedSize and WriteTo go through fields 1 to 7 in
 * the same order, MergeFrom reads tags until the input ends, and IsInitialized checks only the
 * nested nodes.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;


namespace com.elvitix.mo.message {
  [Serializable]
  public class SCNGetRank : PacketDistributed {
    #region Fields
    /// <summary>
    /// The ints use varint tags (field &lt;&lt; 3, so field 5 gives 40), and the nodes use
    /// length-delimited tags (field 6 gives 50, field 7 gives 58).
    /// </summary>
    public const int retcode_ = 1;
    public const int ranktype_ = 2;
    public const int page_ = 3;
    public const int maxPage_ = 4;
    public const int rankTotal_ = 5;
    public const int nodes_ = 6;
    public const int myself_ = 7;
    /// <summary>
    /// Each int field has its own presence flag, and only flagged fields are sized and written, so
    /// a value of 0 is still sent when set.
    /// </summary>
    bool hasRetcode;
    int retcode_1;
    bool hasRankType;
    int ranktype_2;
    bool hasPage;
    int page_3;
    bool hasMaxPage;
    int maxPage_4;
    bool hasRankTotal;
    int rankTotal_5;
    PopsicleList<RankNode> nodes_6 = new PopsicleList<RankNode>();
    bool hasMyself;
    /// <summary>
    /// This starts as an empty RankNode, which is counted and written even when HasMyself is false.
    /// </summary>
    RankNode myself_7 = new RankNode();
    int _serialized = -1;
    #endregion
    #region Constructors
    public SCNGetRank() {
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
    public bool HasRankType {
      get {
        return hasRankType;
      }
    }
    public int RankType {
      get {
        return ranktype_2;
      }
      set {
        SetRankType(value);
      }
    }
    public void SetRankType(
        int 
        
        value) {
      hasRankType = true;
      _serialized = -1;
      ranktype_2 = value;
    }
    public bool HasPage {
      get {
        return hasPage;
      }
    }
    public int Page {
      get {
        return page_3;
      }
      set {
        SetPage(value);
      }
    }
    public void SetPage(
        int 
        
        value) {
      hasPage = true;
      _serialized = -1;
      page_3 = value;
    }
    public bool HasMaxPage {
      get {
        return hasMaxPage;
      }
    }
    public int MaxPage {
      get {
        return maxPage_4;
      }
      set {
        SetMaxPage(value);
      }
    }
    public void SetMaxPage(
        int 
        
        value) {
      hasMaxPage = true;
      _serialized = -1;
      maxPage_4 = value;
    }
    public bool HasRankTotal {
      get {
        return hasRankTotal;
      }
    }
    public int RankTotal {
      get {
        return rankTotal_5;
      }
      set {
        SetRankTotal(value);
      }
    }
    public void SetRankTotal(
        int 
        
        value) {
      hasRankTotal = true;
      _serialized = -1;
      rankTotal_5 = value;
    }
    public IList<RankNode> NodesList {
      get {
        // The wrapper is read-only, so new nodes must go through AddNodes to clear the cached
        // length.
        return Lists.AsReadOnly(nodes_6);
      }
    }
    public int NodesCount {
      get {
        return nodes_6.Count;
      }
    }
    public RankNode GetNodes(int index) {
      return nodes_6[index];
    }
    public bool HasMyself {
      get {
        return hasMyself;
      }
    }
    public RankNode Myself {
      get {
        return myself_7;
      }
      set {
        SetMyself(value);
      }
    }
    public void SetMyself(RankNode 
        
        value) {
      hasMyself = true;
      _serialized = -1;
      myself_7 = value;
    }
    #endregion
    #region String methods
    #region Native interface
    public void AddNodes(
        RankNode nodes_8) {
      nodes_6.Add(nodes_8);
      // The list grew, so the cached length is cleared and the next SerializedSize recounts every
      // node.
      _serialized = -1;
    }
    #endregion
    #endregion
    #region Protocol buffer distributed methods
    public override int SerializedSize() {
      int size = _serialized;
      if (size != -1) return size;
      
      size = 0;
      // For example, setting RetCode 0, Page 2 and MaxPage 10 gives 2 + 2 + 2 = 6 bytes for these
      // ints; unset fields add nothing.
      if (HasRetCode) {
        size += CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasRankType) {
        size += CodedOutputStream.ComputeInt32Size(2, RankType);
      }
      if (HasPage) {
        size += CodedOutputStream.ComputeInt32Size(3, Page);
      }
      if (HasMaxPage) {
        size += CodedOutputStream.ComputeInt32Size(4, MaxPage);
      }
      if (HasRankTotal) {
        size += CodedOutputStream.ComputeInt32Size(5, RankTotal);
      }
      foreach (RankNode element in NodesList) {
        // Each node adds a 1-byte tag, a varint length and its body, so 20 nodes of 10 bytes add
        // 20 × 12 = 240.
        int h = element.SerializedSize();
        size += CodedOutputStream.ComputeTagSize(6) + 
            CodedOutputStream.ComputeRawVarint32Size((uint) h) + h;
      }
      {
        // Field 7 is always included, and an empty body still costs 2 bytes.
        int h = Myself.SerializedSize();
        size += CodedOutputStream.ComputeTagSize(7) + 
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
      // Sizing first fills the cached lengths of this message and each node, so the length
      // prefixes below reuse them.
      int size = SerializedSize();
      {
        if (HasRetCode) {
          output.WriteInt32(1, RetCode);
        }
        if (HasRankType) {
          output.WriteInt32(2, RankType);
        }
        if (HasPage) {
          output.WriteInt32(3, Page);
        }
        if (HasMaxPage) {
          output.WriteInt32(4, MaxPage);
        }
        if (HasRankTotal) {
          output.WriteInt32(5, RankTotal);
        }
        // Nodes are written in list order, and MergeFrom keeps that order by appending.
        foreach (RankNode element in NodesList) {
          output.WriteTag(6, WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) element.SerializedSize());
          element.WriteTo(output);
        }
        {
          output.WriteTag(7, WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint) Myself.SerializedSize());
          Myself.WriteTo(output);
        }
      }
    }
    public override PacketDistributed MergeFrom(
        CodedInputStream 
        
        input,
        PacketDistributed _result) {
      SCNGetRank _ret = (SCNGetRank)_result;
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
          case 16: {
            _ret.RankType = input.ReadInt32();
            break;
          }
          case 24: {
            _ret.Page = input.ReadInt32();
            break;
          }
          case 32: {
            _ret.MaxPage = input.ReadInt32();
            break;
          }
          case 40: {
            _ret.RankTotal = input.ReadInt32();
            break;
          }
          case 50: {
            RankNode _6 = new RankNode();
            input.ReadMessage(_6);
            // Nodes are appended in arrival order, so repeated tags accumulate rather than
            // replace.
            _ret.AddNodes(_6);
            break;
          }
          case 58: {
            RankNode _7 = new RankNode();
            input.ReadMessage(_7);
            // A later tag 58 replaces the previous Myself entirely.
            _ret.Myself = _7;
            break;
          }
          // Unrecognised tags are skipped instead of failing the read.
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // No int field is required; only the nested nodes are validated.
      foreach (RankNode element in NodesList) {
        if (!element.IsInitialized())
            return false;
      }
      if (HasMyself) {
        if (!Myself.IsInitialized())
            return false;
      }
      return true;
    }
    
	#endregion
  }
}
