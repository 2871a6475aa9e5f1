/*
 * Describes one entry made of three optional int32 fields, PLayerID (field 1), HelpSta (field 2)
 * and IsOnline (field 3), and encodes and decodes it in protobuf format. SCCoopBoxSyncRet carries
 * a list of these entries as its field 4 and calls SerializedSize, WriteTo and IsInitialized on
 * each one. The extra properties uId, pid and helpNum are aliases that go through the normal
 * setters, so they also set the presence flags and clear the size cache.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class CoopBoxHelprs : PacketDistributed {
    public const int PlayerIDFieldNumber = 1;
    private bool hasPlayerID;
    private int pLayerID_;
    public const int HelpStaFieldNumber = 2;
    private bool hasHelpSta;
    private int helpSta_;
    public const int IsOnlineFieldNumber = 3;
    private bool hasIsOnline;
    private int isOnline_;
    private int memoizedSerializedSize = -1;

    public bool HasPlayerID {
      get { return hasPlayerID; }
    }
    /// <summary>
    /// uId and pid both read and write PLayerID, so assigning either one overwrites a value set
    /// through the other or through PLayerID.
    /// </summary>
    public int uId { get { return PLayerID; } set { PLayerID = value; } }
    public int pid { get { return PLayerID; } set { PLayerID = value; } }
    public int PLayerID {
      get { return pLayerID_; }
      set { SetPlayerID(value); }
    }
    public void SetPlayerID(int value) {
      hasPlayerID = true;
      memoizedSerializedSize = -1;
      pLayerID_ = value;
    }

    public bool HasHelpSta {
      get { return hasHelpSta; }
    }
    /// <summary>
    /// helpNum is the same stored value as HelpSta, field 2.
    /// </summary>
    public int helpNum { get { return HelpSta; } set { HelpSta = value; } }
    public int HelpSta {
      get { return helpSta_; }
      set { SetHelpSta(value); }
    }
    public void SetHelpSta(int value) {
      hasHelpSta = true;
      memoizedSerializedSize = -1;
      helpSta_ = value;
    }

    public bool HasIsOnline {
      get { return hasIsOnline; }
    }
    public int IsOnline {
      get { return isOnline_; }
      set { SetIsOnline(value); }
    }
    public void SetIsOnline(int value) {
      hasIsOnline = true;
      memoizedSerializedSize = -1;
      isOnline_ = value;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }

      size = 0;
      if (HasPlayerID) {
        // With PLayerID 7, HelpSta 1 and IsOnline 0 all set, each field costs one tag byte plus
        // one value byte, giving 6 bytes. The parent list adds its own tag and length bytes around
        // this.
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, PLayerID);
      }
      if (HasHelpSta) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, HelpSta);
      }
      if (HasIsOnline) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, IsOnline);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasPlayerID) {
        output.WriteInt32(1, PLayerID);
      }
      if (HasHelpSta) {
        output.WriteInt32(2, HelpSta);
      }
      if (HasIsOnline) {
        output.WriteInt32(3, IsOnline);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CoopBoxHelprs message = (CoopBoxHelprs) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch(tag) {
          case 0: {
            return message;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            message.PLayerID = input.ReadInt32();
            break;
          }
          case 16: {
            message.HelpSta = input.ReadInt32();
            break;
          }
          // Tag 24 is field 3 as a varint; IsOnline is read as a plain int32, not as a bool.
          case 24: {
            message.IsOnline = input.ReadInt32();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
  }
}
