using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
	/// <summary>
	/// Story-mode progress record with scalar flags, a repeated pass list, four opaque byte fields
	/// and a 64-bit field 14.
	/// </summary>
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
		/// Repeated int32, encoded unpacked: one tag per element.
		/// </summary>
		private Google.ProtocolBuffers.Collections.PopsicleList<int> passInfo_ = new Google.ProtocolBuffers.Collections.PopsicleList<int>();
		public const int kItemInfoFieldNumber = 10;
		private bool hasItemInfo;
		/// <summary>
		/// Byte fields default to empty; presence is tracked separately, so an explicitly set empty
		/// value is still written.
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
		private long tItle_;
		private int memoizedSerializedSize = -1;
		
		public BiographyInfo() {}
		
		public bool HasBiogID {
			get { return hasBiogID; }
		}
		public int biogId { get { return BiogID; } set { BiogID = value; } }
		public int BiogID {
			get { return biogID_; }
			set { SetBiogID(value); }
		}
		public void SetBiogID(int value) {
			hasBiogID = true;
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
			skillSelect_ = value;
		}
		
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
		public void AddPassInfo(int value) {
			passInfo_.Add(value);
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
			skills_ = value;
		}
		
		public bool HasTItle {
			get { return hasTItle; }
		}
		public long TItle {
			get { return tItle_; }
			// The setter is SetTitle while the property and flag use TItle; keep both spellings
			// when renaming.
			set { SetTitle(value); }
		}
		public void SetTitle(long value) {
			hasTItle = true;
			tItle_ = value;
		}
		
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
				// Unpacked encoding: body sizes summed, then one tag byte per element since field
				// 9's tag fits in one byte. E.g. values 1 and 300 give (1 + 2) + 2 = 5 bytes.
				int dataSize = 0;
				foreach (int element in PassInfoList) {
					dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
				}
				size += dataSize;
				// This 1 holds only while the field number stays below 16; a larger number needs a
				// 2-byte tag.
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
			
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(pb::CodedOutputStream output) {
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
			// The guard only skips an empty loop; each element is written with its own tag,
			// matching the unpacked size sum.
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
		}
		
		public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
			BiographyInfo builderResultMessage = (BiographyInfo)extensionRegistry;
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
					// Tag 72 is field 9 varint; each occurrence appends. A packed
					// (length-delimited, tag 74) encoding is not handled here.
					case 72:
					{
						builderResultMessage.AddPassInfo(input.ReadInt32());
						break;
					}
					// 82, 90, 98, 106 are fields 10 to 13 length-delimited; 112 is field 14
					// varint.
					case 82:
					{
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
						builderResultMessage.TItle = input.ReadInt64();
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
