/*
 * Carries an optional int32 result code (field 1), one nested DispatchInfo message (field 2) and a
 * repeated list of DispatchMissionInfo messages (field 3), and encodes them with the protocol
 * buffer lite runtime. Nested messages are written length-delimited: tag, then a varint length
 * from the child's SerializedSize, then the child's own WriteTo output, so both child methods must
 * agree. The DispatchInfo slot starts as an empty instance and is written whether or not
 * HasDispatchInfo is set. MergeFrom builds a fresh child object for each occurrence and stores it
 * through the setters and AddMissionInfo.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message{
  [global::System.Serializable]
  public class SCDispatchSync : PacketDistributed{
    #region Tags
    public const int RetCodeFieldTag = 1;
    public const int DispatchInfoFieldTag = 2;
    public const int MissionInfoFieldTag = 3;
    #endregion
    
    #region Constructors
    public SCDispatchSync(){}
    private bool hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode{
      get{ return hasRetCode; }
    }
   public int Operate { get { return RetCode; } set { RetCode = value; } }
   public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    private bool hasDispatchInfo;
    /// <summary>
    /// Starts as an empty instance, so DispatchInfo is not null on a new object, and SerializedSize
    /// and WriteTo can call into it without a presence check.
    /// </summary>
    private global::com.elvitix.mo.message.DispatchInfo dispatchInfo_ = new global::com.elvitix.mo.message.DispatchInfo();
    public bool HasDispatchInfo{
      get{ return hasDispatchInfo; }
    }
   public global::com.elvitix.mo.message.DispatchInfo timeout { get { return DispatchInfo; } set { DispatchInfo = value; } }
   public global::com.elvitix.mo.message.DispatchInfo DispatchInfo {
      get { return dispatchInfo_; }
      set { SetDispatchInfo(value); }
    }
    
    public void SetDispatchInfo(global::com.elvitix.mo.message.DispatchInfo value) {
      hasDispatchInfo = true;
      memoizedSerializedSize = -1;
      dispatchInfo_ = value;
    }
    private PopsicleList<global::com.elvitix.mo.message.DispatchMissionInfo> missionInfo_ = new PopsicleList<global::com.elvitix.mo.message.DispatchMissionInfo>();
    /// <summary>
    /// Alias returning the same read-only view as MissionInfoList.
    /// </summary>
    public IList<global::com.elvitix.mo.message.DispatchMissionInfo> dataList { get { return MissionInfoList; } }
    public IList<global::com.elvitix.mo.message.DispatchMissionInfo> MissionInfoList{
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(missionInfo_); }
    }
    public int MissionInfoCount {
      get { return missionInfo_.Count; }
    }
    public global::com.elvitix.mo.message.DispatchMissionInfo GetMissionInfo(int index) {
      return missionInfo_[index];
    }
    
    public void AddMissionInfo(global::com.elvitix.mo.message.DispatchMissionInfo value) {
      missionInfo_.Add(value);
      memoizedSerializedSize = -1;
    }
    #endregion
    
    #region Lite runtime methods
    /// <summary>
    /// A value of -1 means the size has not been computed yet. Otherwise the cached value is
    /// returned; a field change resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Adds field 1 when present, then field 2 unconditionally, then each list element. A child of
    /// 7 bytes costs 1 tag byte + 1 length byte + 7 = 9 bytes; one of 200 bytes needs a 2-byte
    /// length, for 203. The cached total is cleared only by this class's setters, so a child
    /// changed after the total was cached is not reflected here.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasRetCode) {
          size += CodedOutputStream.ComputeInt32Size(1, RetCode);
        }
        size += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint) DispatchInfo.SerializedSize()) + DispatchInfo.SerializedSize();
        foreach (global::com.elvitix.mo.message.DispatchMissionInfo element in MissionInfoList) {
          size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint) element.SerializedSize()) + element.SerializedSize();
        }
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Field 2 is emitted even for the default empty DispatchInfo, matching the unconditional
      // term in SerializedSize.
      output.WriteTag(2, WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) DispatchInfo.SerializedSize());
      DispatchInfo.WriteTo(output);
      foreach (global::com.elvitix.mo.message.DispatchMissionInfo element in MissionInfoList) {
        output.WriteTag(3, WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builderResult){
      global::com.elvitix.mo.message.SCDispatchSync output = (global::com.elvitix.mo.message.SCDispatchSync) builderResult;
      
      while (true) {
            uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return output;
          }
            case 8: {
              output.RetCode = input.ReadInt32();
              break;
            }
            // Tag 18 is field 2 and tag 26 is field 3, both length-delimited. Each occurrence
            // reads into a new child, so a second field 2 replaces the first instead of combining
            // with it, while field 3 entries accumulate in order.
            case 18: {
              global::com.elvitix.mo.message.DispatchInfo subMessage = new global::com.elvitix.mo.message.DispatchInfo();
              input.ReadMessage(subMessage);
              output.DispatchInfo = subMessage;
              break;
            }
            case 26: {
              global::com.elvitix.mo.message.DispatchMissionInfo subMessage = new global::com.elvitix.mo.message.DispatchMissionInfo();
              input.ReadMessage(subMessage);
              output.AddMissionInfo(subMessage);
              break;
            }
            default: { input.SkipField(tag); break; }
        }
      }
    }
    
    
    public override bool IsInitialized() {
      // Children are checked only when present: DispatchInfo when its flag is set, plus every list
      // element.
      if (HasDispatchInfo && !DispatchInfo.IsInitialized()) return false;
      foreach (global::com.elvitix.mo.message.DispatchMissionInfo element in MissionInfoList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
    
    #endregion
    
  }

}
