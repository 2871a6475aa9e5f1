/*
 * Holds one biography's state as a flat protobuf-style message with 26 fields. Fields 1–14 use
 * public Has/Set members. Fields 15–26 use private has-flags behind lower-case properties and
 * direct writes in MergeFrom. SerializedSize and WriteTo both walk fields 1 to 26 in order,
 * counting or writing a field only when its flag is set. Repeated fields 9 and 16 are the
 * exception: they contribute one entry per element, and nothing when empty. MergeFrom clears the
 * cached size once, then assigns each field by its tag until tag 0. Repeated values are appended
 * and scalar values are overwritten.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
	[global::System.Serializable]
	public class BiographyInfo : PacketDistributed
	{
		public const int kBiogIDFieldNumber = 1;
		private bool hasBiogID;
		private int biogID_;
		public const int kResetFieldNumber = 2;
		private bool hasReset;
		private int reset_;
		public const int kCoordFieldNumber = 3;
		private bool hasCoord;
		private int coord_;
		public const int kFirstFieldNumber = 4;
		private bool hasFirst;
		private int first_;
		public const int kAllDoneFieldNumber = 5;
		private bool hasAllDone;
		private int allDone_;
		public const int kLevelFieldNumber = 6;
		private bool hasLevel;
		private int level_;
		public const int kRanOrdefeatFieldNumber = 7;
		private bool hasRanOrdefeat;
		private int ranOrdefeat_;
		public const int kSkillSelectFieldNumber = 8;
		private bool hasSkillSelect;
		private int skillSelect_;
		public const int kPassInfoFieldNumber = 9;
		/// <summary>
		/// Repeated ints written unpacked: each value carries its own field-9 tag, both in the size
		/// and on the wire.
		/// </summary>
		private Google.ProtocolBuffers.Collections.PopsicleList<int> passInfo_ = new Google.ProtocolBuffers.Collections.PopsicleList<int>();
		public const int kItemInfoFieldNumber = 10;
		private bool hasItemInfo;
		/// <summary>
		/// Byte fields default to ByteString.Empty, so the getters return an empty value rather
		/// than null before any set.
		/// </summary>
		private pb::ByteString itemInfo_ = pb::ByteString.Empty;
		public const int kFriendFieldNumber = 11;
		private bool hasFriend;
		private pb::ByteString friend_ = pb::ByteString.Empty;
		public const int kPropFieldNumber = 12;
		private bool hasProp;
		private pb::ByteString prop_ = pb::ByteString.Empty;
		public const int kSkillsFieldNumber = 13;
		private bool hasSkills;
		private pb::ByteString skills_ = pb::ByteString.Empty;
		public const int kTItleFieldNumber = 14;
		private bool hasTItle;
		/// <summary>
		/// Field 14 is a 64-bit value, sized and written with the Int64 routines.
		/// </summary>
		private long tItle_;
		private int memoizedSerializedSize = -1;
		
		public BiographyInfo() {}
		
		public bool HasBiogID {
			get { return hasBiogID; }
		}
		/// <summary>
		/// biogId forwards to BiogID, so setting it marks field 1 present.
		/// </summary>
		public int biogId { get { return BiogID; } set { BiogID = value; } }
		public int BiogID {
			get { return biogID_; }
			set { SetBiogID(value); }
		}
		public void SetBiogID(int value) {
			hasBiogID = true;
			memoizedSerializedSize = -1;
			biogID_ = value;
		}
		
		public bool HasReset {
			get { return hasReset; }
		}
		public int Reset {
			get { return reset_; }
			set { SetReset(value); }
		}
		public void SetReset(int value) {
			hasReset = true;
			memoizedSerializedSize = -1;
			reset_ = value;
		}
		
		public bool HasCoord {
			get { return hasCoord; }
		}
		public int Coord {
			get { return coord_; }
			set { SetCoord(value); }
		}
		public void SetCoord(int value) {
			hasCoord = true;
			memoizedSerializedSize = -1;
			coord_ = value;
		}
		
		public bool HasFirst {
			get { return hasFirst; }
		}
		public int First {
			get { return first_; }
			set { SetFirst(value); }
		}
		public void SetFirst(int value) {
			hasFirst = true;
			memoizedSerializedSize = -1;
			first_ = value;
		}
		
		public bool HasAllDone {
			get { return hasAllDone; }
		}
		public int AllDone {
			get { return allDone_; }
			set { SetAllDone(value); }
		}
		public void SetAllDone(int value) {
			hasAllDone = true;
			memoizedSerializedSize = -1;
			allDone_ = value;
		}
		
		public bool HasLevel {
			get { return hasLevel; }
		}
		public int Level {
			get { return level_; }
			set { SetLevel(value); }
		}
		public void SetLevel(int value) {
			hasLevel = true;
			memoizedSerializedSize = -1;
			level_ = value;
		}
		
		public bool HasRanOrdefeat {
			get { return hasRanOrdefeat; }
		}
		public int RanOrdefeat {
			get { return ranOrdefeat_; }
			set { SetRanOrdefeat(value); }
		}
		public void SetRanOrdefeat(int value) {
			hasRanOrdefeat = true;
			memoizedSerializedSize = -1;
			ranOrdefeat_ = value;
		}
		
		public bool HasSkillSelect {
			get { return hasSkillSelect; }
		}
		public int SkillSelect {
			get { return skillSelect_; }
			set { SetSkillSelect(value); }
		}
		public void SetSkillSelect(int value) {
			hasSkillSelect = true;
			memoizedSerializedSize = -1;
			skillSelect_ = value;
		}
		
		/// <summary>
		/// finishedList is the same read-only view as PassInfoList and cannot be added to.
		/// </summary>
		public System.Collections.Generic.IList<int> finishedList { get { return PassInfoList; } }
		public System.Collections.Generic.IList<int> PassInfoList {
			get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(passInfo_); }
		}
		public int PassInfoCount {
			get { return passInfo_.Count; }
		}
		public int GetPassInfo(int index) {
			return passInfo_[index];
		}
		/// <summary>
		/// Duplicates are kept; each call adds one more entry and one more tag on the wire.
		/// </summary>
		public void AddPassInfo(int value) {
			passInfo_.Add(value);
			memoizedSerializedSize = -1;
		}
		
		public bool HasItemInfo {
			get { return hasItemInfo; }
		}
		public pb::ByteString ItemInfo {
			get { return itemInfo_; }
			set { SetItemInfo(value); }
		}
		public void SetItemInfo(pb::ByteString value) {
			hasItemInfo = true;
			memoizedSerializedSize = -1;
			itemInfo_ = value;
		}
		
		public bool HasFriend {
			get { return hasFriend; }
		}
		public pb::ByteString Friend {
			get { return friend_; }
			set { SetFriend(value); }
		}
		public void SetFriend(pb::ByteString value) {
			hasFriend = true;
			memoizedSerializedSize = -1;
			friend_ = value;
		}
		
		public bool HasProp {
			get { return hasProp; }
		}
		public pb::ByteString Prop {
			get { return prop_; }
			set { SetProp(value); }
		}
		public void SetProp(pb::ByteString value) {
			hasProp = true;
			memoizedSerializedSize = -1;
			prop_ = value;
		}
		
		public bool HasSkills {
			get { return hasSkills; }
		}
		public pb::ByteString Skills {
			get { return skills_; }
			set { SetSkills(value); }
		}
		public void SetSkills(pb::ByteString value) {
			hasSkills = true;
			memoizedSerializedSize = -1;
			skills_ = value;
		}
		
		public bool HasTItle {
			get { return hasTItle; }
		}
		public long TItle {
			get { return tItle_; }
			// The property setter calls SetTitle, which sets the presence flag and clears the
			// cached size like the other setters.
			set { SetTitle(value); }
		}
		public void SetTitle(long value) {
			hasTItle = true;
			memoizedSerializedSize = -1;
			tItle_ = value;
		}
		
		/// <summary>
		/// Each field from 15 on pairs a private has-flag with a value; the flag, not the value,
		/// decides whether the field is counted and written, so a field set to 0 still goes out.
		/// </summary>
		private bool hasIsOpen_;
		private int isOpen_;
		/// <summary>Field 15, which the client reads and no other field of this message holds.</summary>
		public int isOpen { get { return isOpen_; } set { hasIsOpen_ = true; isOpen_ = value; memoizedSerializedSize = -1; } }
		private global::System.Collections.Generic.List<BiogItemInfo> progress_ = new global::System.Collections.Generic.List<BiogItemInfo>();
		/// <summary>Field 16, repeated: the states of the biography's items, as the client's biography keeps them.</summary>
		public global::System.Collections.Generic.List<BiogItemInfo> progress { get { return progress_; } }
		private bool hasCurStage_;
		private int curStage_;
		/// <summary>Field 17, which the client reads and no other field of this message holds.</summary>
		public int curStage { get { return curStage_; } set { hasCurStage_ = true; curStage_ = value; memoizedSerializedSize = -1; } }
		private bool hasIsDig_;
		private int isDig_;
		/// <summary>Field 18, which the client reads and no other field of this message holds.</summary>
		public int isDig { get { return isDig_; } set { hasIsDig_ = true; isDig_ = value; memoizedSerializedSize = -1; } }
		private bool hasIsReward_;
		private int isReward_;
		/// <summary>Field 19, which the client reads and no other field of this message holds.</summary>
		public int isReward { get { return isReward_; } set { hasIsReward_ = true; isReward_ = value; memoizedSerializedSize = -1; } }
		private bool hasFbStates_;
		private global::Google.ProtocolBuffers.ByteString fbStates_ = global::Google.ProtocolBuffers.ByteString.Empty;
		/// <summary>Field 20, which the client reads and no other field of this message holds.</summary>
		public global::Google.ProtocolBuffers.ByteString fbStates { get { return fbStates_; } set { hasFbStates_ = true; fbStates_ = value; memoizedSerializedSize = -1; } }
		private bool hasChapterFlags_;
		private global::Google.ProtocolBuffers.ByteString chapterFlags_ = global::Google.ProtocolBuffers.ByteString.Empty;
		/// <summary>Field 21, which the client reads and no other field of this message holds.</summary>
		public global::Google.ProtocolBuffers.ByteString chapterFlags { get { return chapterFlags_; } set { hasChapterFlags_ = true; chapterFlags_ = value; memoizedSerializedSize = -1; } }
		private bool hasRewardFlags_;
		private global::Google.ProtocolBuffers.ByteString rewardFlags_ = global::Google.ProtocolBuffers.ByteString.Empty;
		/// <summary>Field 22, which the client reads and no other field of this message holds.</summary>
		public global::Google.ProtocolBuffers.ByteString rewardFlags { get { return rewardFlags_; } set { hasRewardFlags_ = true; rewardFlags_ = value; memoizedSerializedSize = -1; } }
		private bool hasDigFlags_;
		private global::Google.ProtocolBuffers.ByteString digFlags_ = global::Google.ProtocolBuffers.ByteString.Empty;
		/// <summary>Field 23, which the client reads and no other field of this message holds.</summary>
		public global::Google.ProtocolBuffers.ByteString digFlags { get { return digFlags_; } set { hasDigFlags_ = true; digFlags_ = value; memoizedSerializedSize = -1; } }
		private bool hasDigCount_;
		private int digCount_;
		/// <summary>Field 24, which the client reads and no other field of this message holds.</summary>
		public int digCount { get { return digCount_; } set { hasDigCount_ = true; digCount_ = value; memoizedSerializedSize = -1; } }
		private bool hasDigTime_;
		private long digTime_;
		/// <summary>Field 25, which the client reads and no other field of this message holds.</summary>
		public long digTime { get { return digTime_; } set { hasDigTime_ = true; digTime_ = value; memoizedSerializedSize = -1; } }
		private bool hasScore_;
		private int score_;
		/// <summary>Field 26, which the client reads and no other field of this message holds.</summary>
		public int score { get { return score_; } set { hasScore_ = true; score_ = value; memoizedSerializedSize = -1; } }
		/// <summary>
		/// Every field is counted in field-number order, mirroring WriteTo, and the sum is cached
		/// until a setter or MergeFrom clears it.
		/// </summary>
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			if (HasBiogID) {
				size += pb::CodedOutputStream.ComputeInt32Size(1, BiogID);
			}
			if (HasReset) {
				size += pb::CodedOutputStream.ComputeInt32Size(2, Reset);
			}
			if (HasCoord) {
				size += pb::CodedOutputStream.ComputeInt32Size(3, Coord);
			}
			if (HasFirst) {
				size += pb::CodedOutputStream.ComputeInt32Size(4, First);
			}
			if (HasAllDone) {
				size += pb::CodedOutputStream.ComputeInt32Size(5, AllDone);
			}
			if (HasLevel) {
				size += pb::CodedOutputStream.ComputeInt32Size(6, Level);
			}
			if (HasRanOrdefeat) {
				size += pb::CodedOutputStream.ComputeInt32Size(7, RanOrdefeat);
			}
			if (HasSkillSelect) {
				size += pb::CodedOutputStream.ComputeInt32Size(8, SkillSelect);
			}
			{
				// Field 9 is summed as value bytes plus one tag byte per element: values 3 and 200
				// take 1 + 2 = 3 data bytes, plus 2 tag bytes, so 5. An empty list adds 0.
				int dataSize = 0;
				foreach (int element in PassInfoList) {
					dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
				}
				size += dataSize;
				// The tag for field 9, varint, is 72, under 128, so it fits in one byte and the
				// tag cost is exactly the element count.
				size += 1 * passInfo_.Count;
			}
			if (HasItemInfo) {
				size += pb::CodedOutputStream.ComputeBytesSize(10, ItemInfo);
			}
			if (HasFriend) {
				size += pb::CodedOutputStream.ComputeBytesSize(11, Friend);
			}
			if (HasProp) {
				size += pb::CodedOutputStream.ComputeBytesSize(12, Prop);
			}
			if (HasSkills) {
				size += pb::CodedOutputStream.ComputeBytesSize(13, Skills);
			}
			if (HasTItle) {
				size += pb::CodedOutputStream.ComputeInt64Size(14, TItle);
			}
			
			// Field 15's tag (120) still fits in one byte. From field 16 upward, tags need two
			// bytes, which ComputeInt32Size and ComputeTagSize already include.
			if (hasIsOpen_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(15, isOpen_);
			foreach (BiogItemInfo element in progress_) {
				int elementSize = element.SerializedSize();
				// A progress entry of 4 bytes adds 2 tag bytes + 1 length byte + 4 = 7.
				size += pb::CodedOutputStream.ComputeTagSize(16) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
			}
			if (hasCurStage_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(17, curStage_);
			if (hasIsDig_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(18, isDig_);
			if (hasIsReward_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(19, isReward_);
			if (hasFbStates_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeBytesSize(20, fbStates_);
			if (hasChapterFlags_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeBytesSize(21, chapterFlags_);
			if (hasRewardFlags_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeBytesSize(22, rewardFlags_);
			if (hasDigFlags_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeBytesSize(23, digFlags_);
			if (hasDigCount_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(24, digCount_);
			if (hasDigTime_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt64Size(25, digTime_);
			if (hasScore_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(26, score_);
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(pb::CodedOutputStream output) {
			// The sizes of the nested progress entries, computed here, are reused below as their
			// length prefixes.
			int size = SerializedSize();
			if (HasBiogID) {
				output.WriteInt32(1, BiogID);
			}
			if (HasReset) {
				output.WriteInt32(2, Reset);
			}
			if (HasCoord) {
				output.WriteInt32(3, Coord);
			}
			if (HasFirst) {
				output.WriteInt32(4, First);
			}
			if (HasAllDone) {
				output.WriteInt32(5, AllDone);
			}
			if (HasLevel) {
				output.WriteInt32(6, Level);
			}
			if (HasRanOrdefeat) {
				output.WriteInt32(7, RanOrdefeat);
			}
			if (HasSkillSelect) {
				output.WriteInt32(8, SkillSelect);
			}
			// Each value is written as its own field-9 entry, not as one packed block, which
			// matches the per-element tag count in SerializedSize.
			if (passInfo_.Count > 0) {
				foreach (int element in PassInfoList) {
					output.WriteInt32(9, element);
				}
			}
			if (HasItemInfo) {
				output.WriteBytes(10, ItemInfo);
			}
			if (HasFriend) {
				output.WriteBytes(11, Friend);
			}
			if (HasProp) {
				output.WriteBytes(12, Prop);
			}
			if (HasSkills) {
				output.WriteBytes(13, Skills);
			}
			if (HasTItle) {
				output.WriteInt64(14, TItle);
			}
			if (hasIsOpen_) output.WriteInt32(15, isOpen_);
			// Each progress entry is written as tag 16 with wire type 2, its length, then its
			// body, in list order.
			foreach (BiogItemInfo element in progress_) {
				output.WriteTag(16, pb::WireFormat.WireType.LengthDelimited);
				output.WriteRawVarint32((uint) element.SerializedSize());
				element.WriteTo(output);
			}
			if (hasCurStage_) output.WriteInt32(17, curStage_);
			if (hasIsDig_) output.WriteInt32(18, isDig_);
			if (hasIsReward_) output.WriteInt32(19, isReward_);
			if (hasFbStates_) output.WriteBytes(20, fbStates_);
			if (hasChapterFlags_) output.WriteBytes(21, chapterFlags_);
			if (hasRewardFlags_) output.WriteBytes(22, rewardFlags_);
			if (hasDigFlags_) output.WriteBytes(23, digFlags_);
			if (hasDigCount_) output.WriteInt32(24, digCount_);
			if (hasDigTime_) output.WriteInt64(25, digTime_);
			if (hasScore_) output.WriteInt32(26, score_);
		}
		
		public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
			BiographyInfo builderResultMessage = (BiographyInfo)extensionRegistry;
			// The cases for fields 15–26 assign the backing fields directly without touching the
			// cache. Clearing it once up front means the next SerializedSize recounts everything
			// read, since nothing in the loop reads the cache.
			builderResultMessage.memoizedSerializedSize = -1;
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0:
					{
						return builderResultMessage;
					}
					case 8:
					{
						builderResultMessage.BiogID = input.ReadInt32();
						break;
					}
					case 16:
					{
						builderResultMessage.Reset = input.ReadInt32();
						break;
					}
					case 24:
					{
						builderResultMessage.Coord = input.ReadInt32();
						break;
					}
					case 32:
					{
						builderResultMessage.First = input.ReadInt32();
						break;
					}
					case 40:
					{
						builderResultMessage.AllDone = input.ReadInt32();
						break;
					}
					case 48:
					{
						builderResultMessage.Level = input.ReadInt32();
						break;
					}
					case 56:
					{
						builderResultMessage.RanOrdefeat = input.ReadInt32();
						break;
					}
					case 64:
					{
						builderResultMessage.SkillSelect = input.ReadInt32();
						break;
					}
					case 72:
					{
						// Tag 72 (9 << 3 | 0) appends one value per occurrence; only unpacked
						// entries are recognised here.
						builderResultMessage.AddPassInfo(input.ReadInt32());
						break;
					}
					case 82:
					{
						// Tag 82 is field 10 with wire type 2 (10 << 3 | 2); the read bytes
						// replace any earlier value.
						builderResultMessage.ItemInfo = input.ReadBytes();
						break;
					}
					case 90:
					{
						builderResultMessage.Friend = input.ReadBytes();
						break;
					}
					case 98:
					{
						builderResultMessage.Prop = input.ReadBytes();
						break;
					}
					case 106:
					{
						builderResultMessage.Skills = input.ReadBytes();
						break;
					}
					case 112:
					{
						// Tag 112 is field 14, varint (14 << 3 | 0), read as a 64-bit value.
						builderResultMessage.TItle = input.ReadInt64();
						break;
					}
					// Tag 120 is field 15, varint (15 << 3 | 0); the flag is set by hand because
					// this bypasses the property.
					case 120: { builderResultMessage.hasIsOpen_ = true; builderResultMessage.isOpen_ = input.ReadInt32(); break; }
					// Tag 130 is field 16, length-delimited (16 << 3 | 2); each occurrence parses
					// a new BiogItemInfo and appends it to progress_.
					case 130: { BiogItemInfo temp = new BiogItemInfo(); input.ReadMessage(temp); builderResultMessage.progress_.Add(temp); break; }
					// Tags 136, 144 and 152 are fields 17, 18 and 19, each varint (n << 3).
					case 136: { builderResultMessage.hasCurStage_ = true; builderResultMessage.curStage_ = input.ReadInt32(); break; }
					case 144: { builderResultMessage.hasIsDig_ = true; builderResultMessage.isDig_ = input.ReadInt32(); break; }
					case 152: { builderResultMessage.hasIsReward_ = true; builderResultMessage.isReward_ = input.ReadInt32(); break; }
					// Tags 162, 170, 178 and 186 are the byte fields 20–23, each length-delimited
					// (n << 3 | 2).
					case 162: { builderResultMessage.hasFbStates_ = true; builderResultMessage.fbStates_ = input.ReadBytes(); break; }
					case 170: { builderResultMessage.hasChapterFlags_ = true; builderResultMessage.chapterFlags_ = input.ReadBytes(); break; }
					case 178: { builderResultMessage.hasRewardFlags_ = true; builderResultMessage.rewardFlags_ = input.ReadBytes(); break; }
					case 186: { builderResultMessage.hasDigFlags_ = true; builderResultMessage.digFlags_ = input.ReadBytes(); break; }
					case 192: { builderResultMessage.hasDigCount_ = true; builderResultMessage.digCount_ = input.ReadInt32(); break; }
					// Tag 200 is field 25, varint (25 << 3 | 0), read as 64 bits to match
					// ComputeInt64Size and WriteInt64.
					case 200: { builderResultMessage.hasDigTime_ = true; builderResultMessage.digTime_ = input.ReadInt64(); break; }
					case 208: { builderResultMessage.hasScore_ = true; builderResultMessage.score_ = input.ReadInt32(); break; }
					// Tags outside this set, including a field-9 entry with any other wire type,
					// are skipped.
					default: { input.SkipField(tag); break; }
				}
			}
		}
		
		/// <summary>
		/// No field is required and progress entries are not inspected, so this is always true.
		/// </summary>
		public override bool IsInitialized() {
			return true;
		}
	}
	
}
