/*
 * Carries a record of nine optional fields: a string NameKey as field 1 and int32 values for
 * fields 2 to 9. Fields 1 to 8 each have a const field number, a presence flag and a setter that
 * marks the field present. Extra properties such as name, charID, titleID, score and power read
 * and write the same backing fields through those setters. vipLevel has no const or Has accessor;
 * its setter and the reader set its flag and value directly. SerializedSize and WriteTo handle
 * fields in number order and include only those flagged present.
 */
namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public partial class ChgInfo : PacketDistributed
	{
		public const int NAMEKEY_FIELD_NUMBER = 1;
		private bool hasNameKey;
		private string nameKey_ = string.Empty;
		public string name { get { return NameKey; } set { NameKey = value; } }
		public string NameKey {
			get { return nameKey_; }
			set { SetName(value); }
		}
		
		public void SetName(string abf) {
			hasNameKey = true;
			memoizedSerializedSize = -1;
			nameKey_ = abf;
		}
		
	    public bool HasNameKey {
	        get { return hasNameKey; }
	    }
		
		public const int HEADIMAGE_FIELD_NUMBER = 2;
		private bool hasHeadImage;
		private int headImage_;
		public int headIconFbxId { get { return HeadImage; } set { HeadImage = value; } }
		public int HeadImage {
			get { return headImage_; }
			set { SetHead(value); }
		}
		
		public void SetHead(int a) {
			hasHeadImage = true;
			memoizedSerializedSize = -1;
			headImage_ = a;
		}
		
	    public bool HasHeadImage {
	        get { return hasHeadImage; }
	    }
		
		public const int LEVEL_FIELD_NUMBER = 3;
		private bool hasLevel;
		private int level_;
		public int level { get { return Level; } set { Level = value; } }
		public int Level {
			get { return level_; }
			set { SetLv(value); }
		}
		
		public void SetLv(int a) {
			hasLevel = true;
			memoizedSerializedSize = -1;
			level_ = a;
		}
		
	    public bool HasLevel {
	        get { return hasLevel; }
	    }
		
		public const int CURRENTSTAGE_FIELD_NUMBER = 4;
		private bool hasCurrentStage;
		private int currentStage_;
		public int CurrentStage {
			get { return currentStage_; }
			set { SetStage(value); }
		}
		
		public void SetStage(int a) {
			hasCurrentStage = true;
			memoizedSerializedSize = -1;
			currentStage_ = a;
		}
		
	    public bool HasCurrentStage {
	        get { return hasCurrentStage; }
	    }
		
		public const int SEATID_FIELD_NUMBER = 5;
		private bool hasSeatID;
		private int seatID_;
		/// <summary>
		/// charID and mModulePrefix both read and write SeatID, so setting either one changes the
		/// value the other returns.
		/// </summary>
		public int charID { get { return SeatID; } set { SeatID = value; } }
		public int mModulePrefix { get { return SeatID; } set { SeatID = value; } }
		public int SeatID {
			get { return seatID_; }
			set { SetSeatID(value); }
		}
		
		public void SetSeatID(int a) {
			hasSeatID = true;
			memoizedSerializedSize = -1;
			seatID_ = a;
		}
		
	    public bool HasSeatID {
	        get { return hasSeatID; }
	    }
		
		public const int RANK_FIELD_NUMBER = 6;
		private bool hasRank;
		private int rank_;
		/// <summary>
		/// titleID and rank both map to Rank, which is field 6.
		/// </summary>
		public int titleID { get { return Rank; } set { Rank = value; } }
		public int rank { get { return Rank; } set { Rank = value; } }
		public int Rank {
			get { return rank_; }
			set { SetRank(value); }
		}
		
		public void SetRank(int a) {
			hasRank = true;
			memoizedSerializedSize = -1;
			rank_ = a;
		}
		
	    public bool HasRank {
	        get { return hasRank; }
	    }
		
		public const int PLAYERID_FIELD_NUMBER = 7;
		private bool hasPlayerID;
		private int playerID_;
		public int PlayerID {
			get { return playerID_; }
			set { SetPid(value); }
		}
		
		public void SetPid(int abc) {
			hasPlayerID = true;
			memoizedSerializedSize = -1;
			playerID_ = abc;
		}
		
	    public bool HasPlayerID {
	        get { return hasPlayerID; }
	    }
		
		public const int FIGHT_FIELD_NUMBER = 8;
		private bool hasFight;
		private int fight_;
		/// <summary>
		/// score and power both map to Fight, which is field 8.
		/// </summary>
		public int score { get { return Fight; } set { Fight = value; } }
		public int power { get { return Fight; } set { Fight = value; } }
		public int Fight {
			get { return fight_; }
			set { SetFight(value); }
		}
		
		public void SetFight(int a) {
			hasFight = true;
			memoizedSerializedSize = -1;
			fight_ = a;
		}
		
		/// <summary>
		/// The memoized size is computed on first use; setting any field clears it.
		/// </summary>
		private int memoizedSerializedSize = -1;
	    public bool HasFight {
	        get { return hasFight; }
	    }
		
		/// <summary>
		/// hasVipLevel_ decides whether field 9 is sized and written, so a vipLevel of 0 that was
		/// assigned is still sent.
		/// </summary>
		private bool hasVipLevel_;
		private int vipLevel_;
		/// <summary>Field 9, which the client reads and no other field of this message holds.</summary>
		public int vipLevel { get { return vipLevel_; } set { hasVipLevel_ = true; vipLevel_ = value; memoizedSerializedSize = -1; } }
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			if (HasNameKey) {
			  // A NameKey of "ab" adds 1 tag byte, 1 length byte and 2 UTF-8 bytes, 4 in all.
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, NameKey);
			}
			if (HasHeadImage) {
			  // Each int32 field costs one tag byte plus its varint: HeadImage 5 and Level 120 add
			  // 2 each, and a negative value adds 11.
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, HeadImage);
			}
			if (HasLevel) {
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, Level);
			}
			if (HasCurrentStage) {
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, CurrentStage);
			}
			if (HasSeatID) {
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, SeatID);
			}
			if (HasRank) {
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, Rank);
			}
			if (HasPlayerID) {
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(7, PlayerID);
			}
			if (HasFight) {
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, Fight);
			}
			// Tag 9 << 3 still fits in one byte, so a vipLevel of 80 adds 1 + 1 = 2.
			if (hasVipLevel_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(9, vipLevel_);
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			// Fields are written in the same order and under the same flags that SerializedSize
			// counted, so the output length equals that size.
			int size = SerializedSize();
			if (HasNameKey) {
				sw.WriteString(1, NameKey);
			}
			if (HasHeadImage) {
				sw.WriteInt32(2, HeadImage);
			}
			if (HasLevel) {
				sw.WriteInt32(3, Level);
			}
			if (HasCurrentStage) {
				sw.WriteInt32(4, CurrentStage);
			}
			if (HasSeatID) {
				sw.WriteInt32(5, SeatID);
			}
			if (HasRank) {
				sw.WriteInt32(6, Rank);
			}
			if (HasPlayerID) {
				sw.WriteInt32(7, PlayerID);
			}
			if (HasFight) {
				sw.WriteInt32(8, Fight);
			}
			if (hasVipLevel_) sw.WriteInt32(9, vipLevel_);
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
			// Values already on the target stay unless the input carries the same field, in which
			// case the last value read wins.
			ChgInfo cs = (ChgInfo) target;
			// Case 72 assigns vipLevel_ directly instead of through the setter. Clearing the cache
			// here, before reading, is what stops a size cached before the merge from being reused
			// when only field 9 arrives.
			cs.memoizedSerializedSize = -1;
			
			// Tags that match no case are not stored, so field numbers above 8 are skipped by
			// default.
			while (true) {
			  uint tag = read.ReadTag();
			  switch (tag) {
			    case 0x00: {  //0000
			      return cs;
			    }
			    // 0x0a is field 1 as length-delimited (1 << 3 | 2 = 10).
			    case 0x0a: {  //1010
				  cs.NameKey = read.ReadString();
				  break;
				}
			    // 0x10 through 0x40 are fields 2 to 8 as varints, each tag being the field number
			    // shifted left by 3; for example, 0x28 = 5 << 3 = 40 for SeatID.
			    case 0x10: {  //10000
				  cs.HeadImage = read.ReadInt32();
				  break;
				}
			    case 0x18: {  //11000
				  cs.Level = read.ReadInt32();
				  break;
				}
			    case 0x20: {  //100000
				  cs.CurrentStage = read.ReadInt32();
				  break;
				}
			    case 0x28: {  //101000
				  cs.SeatID = read.ReadInt32();
				  break;
				}
			    case 0x30: {  //110000
				  cs.Rank = read.ReadInt32();
				  break;
				}
			    case 0x38: {  //111000
				  cs.PlayerID = read.ReadInt32();
				  break;
				}
			    case 0x40: {  //1000000
				  cs.Fight = read.ReadInt32();
				  break;
				}
			    // 72 is field 9 as a varint (9 << 3 | 0 = 72); the flag is set along with the
			    // value so that WriteTo sends it on.
			    case 72: { cs.hasVipLevel_ = true; cs.vipLevel_ = read.ReadInt32(); break; }
			    default: { read.SkipField(tag); break; }
			  }
			}
		}
		
		public override bool IsInitialized() {
			return true;
		}
	}
}
