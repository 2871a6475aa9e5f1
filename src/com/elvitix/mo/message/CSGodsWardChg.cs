/*
 * Carries three optional fields: a string Lineup as field 1, and two int32 values, Enemy and
 * MyForece, as fields 2 and 3. Each field has its own presence flag, set only by its own setter.
 * SerializedSize and WriteTo walk the fields in number order and include only those marked
 * present. MergeFrom maps tags back to fields and leaves any field absent from the input as it was
 * on the target.
 */
namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public class CSGodsWardChg : PacketDistributed
	{
		public const int LINEUP_FIELD_NUMBER = 1;
		private bool hasLineup;
		private string lineup_ = string.Empty;
		public string Lineup {
			get { return lineup_; }
			set { SetLineup(value); }
		}
		
		public void SetLineup(string a) {
			hasLineup = true;
			memoizedSerializedSize = -1;
			lineup_ = a;
		}
		
	    public bool HasLineup {
	        get { return hasLineup; }
	    }
		
		public const int ENEMY_FIELD_NUMBER = 2;
		private bool hasEnemy;
		private int enemy_;
		public int Enemy {
			get { return enemy_; }
			set { SetEnemy(value); }
		}
		
		public void SetEnemy(int a) {
			hasEnemy = true;
			memoizedSerializedSize = -1;
			enemy_ = a;
		}
		
	    public bool HasEnemy {
	        get { return hasEnemy; }
	    }
		
		public const int MYFORECE_FIELD_NUMBER = 3;
		private bool hasMyForece;
		private int myForece_;
		public int MyForece {
			get { return myForece_; }
			set { SetMyForece(value); }
		}
		
		public void SetMyForece(int a) {
			hasMyForece = true;
			memoizedSerializedSize = -1;
			myForece_ = a;
		}
		
		private int memoizedSerializedSize = -1;
	    public bool HasMyForece {
	        get { return hasMyForece; }
	    }
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			if (HasLineup) {
			  // A string costs tag, length varint and UTF-8 bytes, so Lineup "abc" gives 1 + 1 + 3
			  // = 5. With Enemy 7 (2 bytes) and MyForece 200 (1 + 2 = 3), the total is 10.
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, Lineup);
			}
			if (HasEnemy) {
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, Enemy);
			}
			if (HasMyForece) {
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, MyForece);
			}
			// Each setter resets the memoized size, so the next SerializedSize or WriteTo counts the change.
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			int size = SerializedSize();
			if (HasLineup) {
				sw.WriteString(1, Lineup);
			}
			if (HasEnemy) {
				sw.WriteInt32(2, Enemy);
			}
			if (HasMyForece) {
				sw.WriteInt32(3, MyForece);
			}
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
			CSGodsWardChg cs = (CSGodsWardChg) target;
			
			while (true) {
			  uint tag = read.ReadTag();
			  switch (tag) {
			    case 0x00: {  //0000
			      return cs;
			    }
			    // 0x0a is field 1 as a length-delimited string (1 << 3 | 2 = 10).
			    case 0x0a: {  //1010
				  cs.Lineup = read.ReadString();
				  break;
				}
			    // 0x10 is field 2 and 0x18 is field 3, both varints (2 << 3 = 16, 3 << 3 = 24).
			    case 0x10: {  //10000
				  cs.Enemy = read.ReadInt32();
				  break;
				}
			    case 0x18: {  //11000
				  cs.MyForece = read.ReadInt32();
				  break;
				}
			    default: { read.SkipField(tag); break; }
			  }
			}
		}
		
		public override bool IsInitialized() {
			return true;
		}
	}
}
