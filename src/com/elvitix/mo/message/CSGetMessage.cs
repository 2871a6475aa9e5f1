/*
 * Encodes and decodes a request with two optional fields: a 64-bit Time as field 1 and a 32-bit
 * Type as field 2. Each setter flags its field present and clears the cached size. SerializedSize
 * and WriteTo handle only the flagged fields, Time before Type, and MergeFrom fills a
 * caller-supplied instance from the stream.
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
  public class CSGetMessage: PacketDistributed {

    public const int TIME_FIELD_NUMBER = 1;
    private bool hasTime;
    private long time_ ;
    public const int TYPE_FIELD_NUMBER = 2;
    private bool hasType;
    private int type_ ;
    public CSGetMessage() {
    }
    
		public bool HasTime {
			get { return hasTime; }
		}
		public long Time {
			get { return time_; }
			set { SetTime(value); }
		}
		
		public void SetTime(long value) {
			hasTime=true;
			memoizedSerializedSize = -1;
			time_=value;
		}
    
		public bool HasType {
			get { return hasType; }
		}
		public int Type {
			get { return type_; }
			set { SetType(value); }
		}
		
		public void SetType(int value) {
			hasType=true;
			memoizedSerializedSize = -1;
			type_=value;
		}
    /// <summary>
    /// Cached once computed; each setter resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasTime) {
          // Time is a varint, so its size grows with its magnitude: 1000 needs 2 value bytes,
          // while a value near 2^40 needs 6, each plus the tag byte.
          size += pb::CodedOutputStream.ComputeInt64Size(1, Time);
        }
        if (HasType) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, Type);
        }
        memoizedSerializedSize = size;
        return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasTime) {
        output.WriteInt64(1, Time);
      }
      if (HasType) {
        output.WriteInt32(2, Type);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
		// The instance that is filled and returned is the one the caller passes in.
		CSGetMessage thisMessage = (CSGetMessage) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return thisMessage;
          }
          // Unknown tags have their value skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            // Tag 8 is field 1, read as a 64-bit varint; reading it as 32-bit would lose the high
            // bits of Time.
            thisMessage.Time = input.ReadInt64();
            break;
          }
          // Tag 16 is field 2, the 32-bit Type.
          case 16: {
            thisMessage.Type = input.ReadInt32();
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
