/*
 * Encodes and decodes a request carrying one optional 32-bit integer, PlayerId, as protocol buffer
 * field 1. The property setter and MergeFrom both go through SetPlayerId, which flags the field
 * present and clears the cached size. A message with no PlayerId set therefore encodes to nothing.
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
  public class CSGetFriends: PacketDistributed {

    public const int PLAYER_ID_FIELD_NUMBER = 1;
    private bool hasPlayerId;
    private int playerId_ ;
    public CSGetFriends() {
    }
    
		public bool HasPlayerId {
			get { return hasPlayerId; }
		}
		public int PlayerId {
			get { return playerId_; }
			set { SetPlayerId(value); }
		}
		
		/// <summary>
		/// Setting the flag is what makes the value get written, even when that value is 0.
		/// </summary>
		public void SetPlayerId(int value) {
			hasPlayerId=true;
			memoizedSerializedSize = -1;
			playerId_=value;
		}
    /// <summary>
    /// Cached once computed; SetPlayerId resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasPlayerId) {
          // One tag byte plus the varint: PlayerId 1 gives 2 bytes, while -1 gives 11.
          size += pb::CodedOutputStream.ComputeInt32Size(1, PlayerId);
        }
        memoizedSerializedSize = size;
        return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasPlayerId) {
        output.WriteInt32(1, PlayerId);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
		// The caller supplies the CSGetFriends to fill; if PlayerId is read twice, the second
		// value is kept.
		CSGetFriends thisMessage = (CSGetFriends) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return thisMessage;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            thisMessage.PlayerId = input.ReadInt32();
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
