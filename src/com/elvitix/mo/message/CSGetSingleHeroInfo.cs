/*
 * Encodes and decodes a request with two optional 32-bit integers: PlayerId as field 1 and HeroId
 * as field 2. Each setter flags its field and clears the cached size. SerializedSize and WriteTo
 * therefore include just the fields that were set, in field order, while MergeFrom fills a
 * caller-supplied instance until the stream ends.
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
  public class CSGetSingleHeroInfo: PacketDistributed {

    public const int PLAYERID_FIELD_NUMBER = 1;
    private bool hasPlayerId;
    private int playerId_ ;
    public const int HERO_ID_FIELD_NUMBER = 2;
    private bool hasHeroId;
    private int heroId_ ;
    public CSGetSingleHeroInfo() {
    }
    
		public bool HasPlayerId {
			get { return hasPlayerId; }
		}
		public int PlayerId {
			get { return playerId_; }
			set { SetPlayerId(value); }
		}
		
		public void SetPlayerId(int value) {
			hasPlayerId=true;
			memoizedSerializedSize = -1;
			playerId_=value;
		}
    
		public bool HasHeroId {
			get { return hasHeroId; }
		}
		public int HeroId {
			get { return heroId_; }
			set { SetHeroId(value); }
		}
		
		/// <summary>
		/// Routing the property through this method keeps the presence flag and the size cache in
		/// step with the value.
		/// </summary>
		public void SetHeroId(int value) {
			hasHeroId=true;
			memoizedSerializedSize = -1;
			heroId_=value;
		}
    /// <summary>
    /// Cached once computed; SetPlayerId and SetHeroId reset it.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasPlayerId) {
          // With PlayerId 7 and HeroId 200 set, the size is (1 + 1) + (1 + 2) = 5 bytes, since 200
          // needs a two-byte varint.
          size += pb::CodedOutputStream.ComputeInt32Size(1, PlayerId);
        }
        if (HasHeroId) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, HeroId);
        }
        memoizedSerializedSize = size;
        return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasPlayerId) {
        output.WriteInt32(1, PlayerId);
      }
      if (HasHeroId) {
        output.WriteInt32(2, HeroId);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
		// The cast fixes the argument type: passing a message of any other class throws
		// InvalidCastException.
		CSGetSingleHeroInfo thisMessage = (CSGetSingleHeroInfo) extensionRegistry;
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
          // Tags 8 and 16 are fields 1 and 2 as varints; a field seen twice keeps the later value.
          case 8: {
            thisMessage.PlayerId = input.ReadInt32();
            break;
          }
          case 16: {
            thisMessage.HeroId = input.ReadInt32();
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
