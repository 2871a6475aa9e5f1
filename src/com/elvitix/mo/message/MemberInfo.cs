/*
 * Describes one gang member as up to twelve optional fields and converts it to and from the
 * protocol-buffer wire format. Fields 1 to 8 each have a Has flag, a Set method and a property,
 * and several lowercase properties forward to those same fields, so writing through either name
 * changes one stored value and its presence flag. Fields 9 to 12 keep separate backing fields with
 * their own flags. SerializedSize, WriteTo and MergeFrom handle all twelve in field-number order,
 * and every change resets the cached size so the next size query recomputes it.
 */
using System;
using Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
	[Serializable]
	public class MemberInfo : PacketDistributed {
		#region Fields

		public const int PidFieldNumber = 1;
		private bool hasPid;
		private int pid_;

		public const int NameFieldNumber = 2;
		private bool hasName;
		private string name_ = string.Empty;

		public const int ForceFieldNumber = 3;
		private bool hasForce;
		private int force_;

		public const int LvFieldNumber = 4;
		private bool hasLv;
		private int lv_;

		public const int TitleFieldNumber = 5;
		private bool hasTitle;
		private int title_;

		public const int OnlineStateFieldNumber = 6;
		private bool hasOnlineState;
		private int onlineState_;

		public const int LastLogoutTimeFieldNumber = 7;
		private bool hasLastLogoutTime;
		private long lastLogoutTime_;

		public const int HisContributionFieldNumber = 8;
		private bool hasHisContribution;
		private int hisContribution_;

		/// <summary>
		/// Holds the cached size, with -1 meaning it has not been computed. The setters clear it.
		/// </summary>
		private int memoizedSerializedSize = -1;
		#endregion

		#region 构造体
		public MemberInfo() {}

		#endregion

		#region Properties
		public bool HasPid {
			get {
				return hasPid;
			}
		}

		/// <summary>
		/// Both aliases read and write Pid, so setting either one marks field 1 present and clears
		/// the cached size.
		/// </summary>
		public int id { get { return Pid; } set { Pid = value; } }
		public int playerID { get { return Pid; } set { Pid = value; } }
		public int Pid {
			get {
				return pid_;
			}
			
			set {
				this.SetPid(value);
			}
		}
		
		public void SetPid(int value) {
			this.hasPid = true;
			memoizedSerializedSize = -1;
			this.pid_ = value;
		}

		public bool hasPlayerName { get { return HasName; } }
		public bool HasName {
			get {
				return hasName;
			}
		}

		/// <summary>
		/// playerName goes through Name, so it shares field 2's value, its presence flag and its
		/// cache reset.
		/// </summary>
		public string playerName { get { return Name; } set { Name = value; } }
		public string Name {
			get {
				return name_;
			}
			
			set {
				this.SetName(value);
			}
		}
		
		public void SetName(string value) {
			this.hasName = true;
			memoizedSerializedSize = -1;
			this.name_ = value;
		}

		public bool HasForce {
			get {
				return hasForce;
			}
		}

		public int Force {
			get {
				return force_;
			}
			
			set {
				this.SetForce(value);
			}
		}
		
		public void SetForce(int value) {
			this.hasForce = true;
			memoizedSerializedSize = -1;
			this.force_ = value;
		}

		public bool HasLv {
			get {
				return hasLv;
			}
		}

		public int Lv {
			get {
				return lv_;
			}
			
			set {
				this.SetLv(value);
			}
		}
		
		public void SetLv(int value) {
			this.hasLv = true;
			memoizedSerializedSize = -1;
			this.lv_ = value;
		}

		public bool hasGangTitle { get { return HasTitle; } }
		public bool HasTitle {
			get {
				return hasTitle;
			}
		}

		/// <summary>
		/// Both gang_title and gangTitle forward to Title, field 5, so the three names are one
		/// stored value.
		/// </summary>
		public int gang_title { get { return Title; } set { Title = value; } }
		public int gangTitle { get { return Title; } set { Title = value; } }
		public int Title {
			get {
				return title_;
			}
			
			set {
				this.SetTitle(value);
			}
		}
		
		public void SetTitle(int value) {
			this.hasTitle = true;
			memoizedSerializedSize = -1;
			this.title_ = value;
		}

		public bool HasOnlineState {
			get {
				return hasOnlineState;
			}
		}

		public int OnlineState {
			get {
				return onlineState_;
			}
			
			set {
				this.SetOnlineState(value);
			}
		}
		
		public void SetOnlineState(int value) {
			this.hasOnlineState = true;
			memoizedSerializedSize = -1;
			this.onlineState_ = value;
		}

		public bool HasLastLogoutTime {
			get {
				return hasLastLogoutTime;
			}
		}

		public long LastLogoutTime {
			get {
				return lastLogoutTime_;
			}
			
			set {
				this.SetLastLogoutTime(value);
			}
		}
		
		public void SetLastLogoutTime(long value) {
			this.hasLastLogoutTime = true;
			memoizedSerializedSize = -1;
			this.lastLogoutTime_ = value;
		}

		public bool hasTotalGangContribution { get { return HasHisContribution; } }
		public bool HasHisContribution {
			get {
				return hasHisContribution;
			}
		}

		/// <summary>
		/// totalGangContribution forwards to HisContribution, field 8, just as
		/// hasTotalGangContribution reads its presence flag.
		/// </summary>
		public int totalGangContribution { get { return HisContribution; } set { HisContribution = value; } }
		public int HisContribution {
			get {
				return hisContribution_;
			}
			
			set {
				this.SetHisContribution(value);
			}
		}
		
		public void SetHisContribution(int value) {
			this.hasHisContribution = true;
			memoizedSerializedSize = -1;
			this.hisContribution_ = value;
		}
		#endregion

		#region  Methods
		/// <summary>
		/// The flag for field 9 is set only by the gangId setter or by MergeFrom on tag 72; while
		/// it is false the field is neither counted nor written.
		/// </summary>
		private bool hasGangId_;
		private int gangId_;
		/// <summary>Field 9, which the client reads and no other field of this message holds.</summary>
		public int gangId { get { return gangId_; } set { hasGangId_ = true; gangId_ = value; memoizedSerializedSize = -1; } }
		public bool hasGangId { get { return hasGangId_; } }
		private bool hasRealMember_;
		private int realMember_;
		/// <summary>Field 10, which the client reads and no other field of this message holds.</summary>
		public int realMember { get { return realMember_; } set { hasRealMember_ = true; realMember_ = value; memoizedSerializedSize = -1; } }
		public bool hasRealMember { get { return hasRealMember_; } }
		private bool hasDonationConversion_;
		private int donationConversion_;
		/// <summary>Field 11, which the client reads and no other field of this message holds.</summary>
		public int donationConversion { get { return donationConversion_; } set { hasDonationConversion_ = true; donationConversion_ = value; memoizedSerializedSize = -1; } }
		public bool hasDonationConversion { get { return hasDonationConversion_; } }
		private bool hasDonateTime_;
		private long donateTime_;
		/// <summary>Field 12, which the client reads and no other field of this message holds.</summary>
		public long donateTime { get { return donateTime_; } set { hasDonateTime_ = true; donateTime_ = value; memoizedSerializedSize = -1; } }
		/// <summary>
		/// Adds the sizes of the present fields in field-number order and caches the total, which a
		/// setter clears.
		/// </summary>
		public override int SerializedSize() {
			int num = memoizedSerializedSize;
			if (num != -1) {
				return num;
			}

			num = 0;
			if (HasPid) {
				// A non-negative int32 varint takes 1 to 5 bytes, but a negative one is
				// sign-extended to 10, so a Pid of -1 costs 11 bytes with its tag.
				num += CodedOutputStream.ComputeInt32Size(1, Pid);
			}

			if (HasName) {
				num += CodedOutputStream.ComputeStringSize(2, Name);
			}

			if (HasForce) {
				num += CodedOutputStream.ComputeInt32Size(3, Force);
			}

			if (HasLv) {
				num += CodedOutputStream.ComputeInt32Size(4, Lv);
			}

			if (HasTitle) {
				num += CodedOutputStream.ComputeInt32Size(5, Title);
			}

			if (HasOnlineState) {
				num += CodedOutputStream.ComputeInt32Size(6, OnlineState);
			}

			if (HasLastLogoutTime) {
				num += CodedOutputStream.ComputeInt64Size(7, LastLogoutTime);
			}

			if (HasHisContribution) {
				num += CodedOutputStream.ComputeInt32Size(8, HisContribution);
			}

			// Fields 9 to 12 are summed from their backing fields directly; field 12 is a long, so
			// it uses the 64-bit size.
			if (hasGangId_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(9, gangId_);
			if (hasRealMember_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(10, realMember_);
			if (hasDonationConversion_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(11, donationConversion_);
			if (hasDonateTime_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt64Size(12, donateTime_);
			memoizedSerializedSize = num;
			return num;
		}

		public override void WriteTo(CodedOutputStream output) {
			// Filling the cache before writing lets any later size query on this instance return
			// the stored total.
			int _ = this.SerializedSize();
			if (HasPid) {
				output.WriteInt32(1, Pid);
			}

			if (HasName) {
				output.WriteString(2, Name);
			}

			if (HasForce) {
				output.WriteInt32(3, Force);
			}

			if (HasLv) {
				output.WriteInt32(4, Lv);
			}

			if (HasTitle) {
				output.WriteInt32(5, Title);
			}

			if (HasOnlineState) {
				output.WriteInt32(6, OnlineState);
			}

			if (HasLastLogoutTime) {
				output.WriteInt64(7, LastLogoutTime);
			}

			if (HasHisContribution) {
				output.WriteInt32(8, HisContribution);
			}
			// These writes come after field 8 so the output stays in ascending field-number order,
			// matching the order SerializedSize sums in.
			if (hasGangId_) output.WriteInt32(9, gangId_);
			if (hasRealMember_) output.WriteInt32(10, realMember_);
			if (hasDonationConversion_) output.WriteInt32(11, donationConversion_);
			if (hasDonateTime_) output.WriteInt64(12, donateTime_);
		}

		/// <summary>
		/// Reads fields into the instance passed as extensionRegistry until tag 0 appears. A tag
		/// with no case has its value skipped.
		/// </summary>
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry) {
			MemberInfo ret = (MemberInfo)extensionRegistry;
			// Clearing the cache up front covers fields 9 to 12, whose cases below assign the
			// backing fields directly and so bypass the setters' own reset.
			ret.memoizedSerializedSize = -1;
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0: {
						return ret;
					}

					case 8: {
						ret.Pid = input.ReadInt32();
						break;
					}

					// Tag 18 is field 2 (16) plus wire type 2, since a string is length-delimited;
					// the other scalar tags here are multiples of 8 because varints use wire type
					// 0.
					case 18: {
						ret.Name = input.ReadString();
						break;
					}

					case 24: {
						ret.Force = input.ReadInt32();
						break;
					}

					case 32: {
						ret.Lv = input.ReadInt32();
						break;
					}

					case 40: {
						ret.Title = input.ReadInt32();
						break;
					}

					case 48: {
						ret.OnlineState = input.ReadInt32();
						break;
					}

					case 56: {
						ret.LastLogoutTime = input.ReadInt64();
						break;
					}

					case 64: {
						ret.HisContribution = input.ReadInt32();
						break;
					}
					// Tags 72, 80, 88 and 96 are fields 9 to 12 as varints (9 × 8 = 72, and so
					// on); field 12 is read as a 64-bit value.
					case 72: { ret.hasGangId_ = true; ret.gangId_ = input.ReadInt32(); break; }
					case 80: { ret.hasRealMember_ = true; ret.realMember_ = input.ReadInt32(); break; }
					case 88: { ret.hasDonationConversion_ = true; ret.donationConversion_ = input.ReadInt32(); break; }
					case 96: { ret.hasDonateTime_ = true; ret.donateTime_ = input.ReadInt64(); break; }
					default: { input.SkipField(tag); break; }
				}
			}
		}

		/// <summary>
		/// No field is required, so any instance, including an empty one, counts as initialized.
		/// </summary>
		public override bool IsInitialized() {
			return true;
		}
		#endregion
	}
}
