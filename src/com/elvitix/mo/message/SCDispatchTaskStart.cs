/*
 * Carries two optional int32 values, the result code (field 1) and Complete (field 2), plus one
 * nested DispatchMissionInfo (field 3), in protocol buffer wire format. The int fields are counted
 * and written only when their setters have raised the presence flags. The nested message is sized
 * and written on every call, using the default empty instance if none was set. MergeFrom drives
 * the same setters, so reading a message both stores values and marks them present.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message{
  [global::System.Serializable]
  public class SCDispatchTaskStart : PacketDistributed{
    #region Tags
    public const int RetCodeFieldTag = 1;
    public const int CompleteFieldTag = 2;
    public const int MissionInfoFieldTag = 3;
    #endregion
    
    #region Constructors
    public SCDispatchTaskStart(){}
    private bool hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode{
      get{ return hasRetCode; }
    }
   public int op { get { return RetCode; } set { RetCode = value; } }
   public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    private bool hasComplete;
    private int complete_ = 0;
    public bool HasComplete{
      get{ return hasComplete; }
    }
   /// <summary>
   /// Forwards to Complete, so assigning through it marks field 2 present just like the main
   /// property.
   /// </summary>
   public int count { get { return Complete; } set { Complete = value; } }
   public int Complete {
      get { return complete_; }
      set { SetComplete(value); }
    }
    
    public void SetComplete(int value) {
      hasComplete = true;
      memoizedSerializedSize = -1;
      complete_ = value;
    }
    private bool hasMissionInfo;
    /// <summary>
    /// Initialized to an empty message so the unconditional field 3 encoding has something to size
    /// and write on a fresh object.
    /// </summary>
    private global::com.elvitix.mo.message.DispatchMissionInfo missionInfo_ = new global::com.elvitix.mo.message.DispatchMissionInfo();
    public bool HasMissionInfo{
      get{ return hasMissionInfo; }
    }
   public global::com.elvitix.mo.message.DispatchMissionInfo data { get { return MissionInfo; } set { MissionInfo = value; } }
   public global::com.elvitix.mo.message.DispatchMissionInfo MissionInfo {
      get { return missionInfo_; }
      set { SetMissionInfo(value); }
    }
    
    public void SetMissionInfo(global::com.elvitix.mo.message.DispatchMissionInfo value) {
      hasMissionInfo = true;
      memoizedSerializedSize = -1;
      missionInfo_ = value;
    }
    #endregion
    
    #region Lite runtime methods
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasRetCode) {
          size += CodedOutputStream.ComputeInt32Size(1, RetCode);
        }
        if (HasComplete) {
          size += CodedOutputStream.ComputeInt32Size(2, Complete);
        }
        // Field 3 is included without checking HasMissionInfo. An empty child still costs 2 bytes:
        // one tag and one zero length.
        size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint) MissionInfo.SerializedSize()) + MissionInfo.SerializedSize();
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasComplete) {
        output.WriteInt32(2, Complete);
      }
      // Writes tag 26, then the child size as a varint length, then the child bytes. The length
      // must equal what MissionInfo.WriteTo produces, or a reader will misframe the fields that
      // follow.
      output.WriteTag(3, WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) MissionInfo.SerializedSize());
      MissionInfo.WriteTo(output);
    }
    
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builderResult){
      global::com.elvitix.mo.message.SCDispatchTaskStart output = (global::com.elvitix.mo.message.SCDispatchTaskStart) builderResult;
      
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
            case 16: {
              output.Complete = input.ReadInt32();
              break;
            }
            // A new DispatchMissionInfo is read for each occurrence and replaces any earlier one
            // through the setter.
            case 26: {
              global::com.elvitix.mo.message.DispatchMissionInfo subMessage = new global::com.elvitix.mo.message.DispatchMissionInfo();
              input.ReadMessage(subMessage);
              output.MissionInfo = subMessage;
              break;
            }
            default: { input.SkipField(tag); break; }
        }
      }
    }
    
    
    public override bool IsInitialized() {
      // The child is validated only when HasMissionInfo is set, so the default empty instance is
      // not checked.
      if (HasMissionInfo && !MissionInfo.IsInitialized()) return false;
      return true;
    }
    
    #endregion
    
  }

}
