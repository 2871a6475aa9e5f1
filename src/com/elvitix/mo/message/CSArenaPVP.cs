/*
 * Holds a request of four optional 32-bit integers and converts it to and from the protocol buffer
 * wire format. Each field has a private value and a presence flag. The setter, and every alias
 * property that routes through it, raises the flag and clears the cached encoded size.
 * SerializedSize sums only the flagged fields and caches the total, WriteTo emits those same
 * fields in field-number order, and MergeFrom fills an instance the caller hands in until the
 * stream ends. A field never set is left out of the output, while one set to 0 is still written.
 */
using System;

using pb = global::Google.ProtocolBuffers;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using com.elvitix.mo;

namespace com.elvitix.mo.message{
  #region Messages
  [global::System.Serializable]
  public class CSArenaPVP: PacketDistributed {

    /// <summary>
    /// Field numbers 1 to 4 match the tags MergeFrom reads: a varint field's tag is its field
    /// number times 8, giving 8, 16, 24 and 32.
    /// </summary>
    public const int RECEIVER_FIELD_NUMBER = 1;
    private bool hasReceiver;
    private int receiver_ ;
    public const int PVP_CODE_FIELD_NUMBER = 2;
    private bool hasPvpCode;
    private int pvpCode_ ;
    public const int CHANNEL_FIELD_NUMBER = 3;
    private bool hasChannel;
    private int channel_ ;
    public const int PARAM_FIELD_NUMBER = 4;
    private bool hasParam;
    private int param_ ;
    public CSArenaPVP() {
    }
    
		public bool HasReceiver {
			get { return hasReceiver; }
		}
		/// <summary>
		/// Alias of Receiver; writing through it goes to SetReceiver, so it also marks the field
		/// present and clears the cached size.
		/// </summary>
		public int SrcRoleID { get { return Receiver; } set { Receiver = value; } }
		public int Receiver {
			get { return receiver_; }
			set { SetReceiver(value); }
		}
		
		public void SetReceiver(int value) {
			hasReceiver=true;
			memoizedSerializedSize = -1;
			receiver_=value;
		}
    
		public bool HasPvpCode {
			get { return hasPvpCode; }
		}
		/// <summary>
		/// code and reqType both read and write the same PvpCode value, so the last write through
		/// any of the three names wins.
		/// </summary>
		public int code { get { return PvpCode; } set { PvpCode = value; } }
		public int reqType { get { return PvpCode; } set { PvpCode = value; } }
		public int PvpCode {
			get { return pvpCode_; }
			set { SetPvpCode(value); }
		}
		
		public void SetPvpCode(int value) {
			hasPvpCode=true;
			memoizedSerializedSize = -1;
			pvpCode_=value;
		}
    
		public bool HasChannel {
			get { return hasChannel; }
		}
		public int operType { get { return Channel; } set { Channel = value; } }
		public int Channel {
			get { return channel_; }
			set { SetChannel(value); }
		}
		
		public void SetChannel(int value) {
			hasChannel=true;
			memoizedSerializedSize = -1;
			channel_=value;
		}
    
		public bool HasParam {
			get { return hasParam; }
		}
		public int chooseKind { get { return Param; } set { Param = value; } }
		public int Param {
			get { return param_; }
			set { SetParam(value); }
		}
		
		public void SetParam(int value) {
			hasParam=true;
			memoizedSerializedSize = -1;
			param_=value;
		}
    /// <summary>
    /// Cache of the encoded size, set on first use and reset by the setters.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasReceiver) {
          // ComputeInt32Size counts the one-byte tag plus the varint value: Receiver 5 gives 2
          // bytes and 300 gives 3. A negative value gives 11, because it is sign-extended to ten
          // varint bytes.
          size += pb::CodedOutputStream.ComputeInt32Size(1, Receiver);
        }
        if (HasPvpCode) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, PvpCode);
        }
        if (HasChannel) {
          size += pb::CodedOutputStream.ComputeInt32Size(3, Channel);
        }
        if (HasParam) {
          size += pb::CodedOutputStream.ComputeInt32Size(4, Param);
        }
        memoizedSerializedSize = size;
        return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasReceiver) {
        output.WriteInt32(1, Receiver);
      }
      if (HasPvpCode) {
        output.WriteInt32(2, PvpCode);
      }
      if (HasChannel) {
        output.WriteInt32(3, Channel);
      }
      if (HasParam) {
        output.WriteInt32(4, Param);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
		// The instance to fill arrives as the second argument and must be a CSArenaPVP, or the
		// cast throws. Fields already present stay unless the stream carries them again, and a
		// repeated tag keeps the last value read.
		CSArenaPVP thisMessage = (CSArenaPVP) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          // ReadTag returns 0 once the input is exhausted, which is the only normal return from
          // this loop.
          case 0: {
            return thisMessage;
          }
          // Unknown tags have their value skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            thisMessage.Receiver = input.ReadInt32();
            break;
          }
          case 16: {
            thisMessage.PvpCode = input.ReadInt32();
            break;
          }
          case 24: {
            thisMessage.Channel = input.ReadInt32();
            break;
          }
          case 32: {
            thisMessage.Param = input.ReadInt32();
            break;
          }
        }
      }
    }
    
    public override bool IsInitialized() {
      return true;
    }
  }
  #endregion
  
}
