/*
 * Carries an optional string RoomID as field 1 and an OpCommand as embedded message field 2.
 * fromRoomID reads and writes RoomID, and mOp and oprt both read and write Cmd, all through the
 * same setters. cmd_ starts as a new OpCommand, and field 2 is sized and written without checking
 * HasCommand. IsInitialized, by contrast, checks the command only once it has been set.
 */
namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public class CSOpCommand : PacketDistributed
	{
		public const int ROOMID_FIELD_NUMBER = 1;
		private bool hasRoomID;
		private string roomID_ = string.Empty;
		public string fromRoomID { get { return RoomID; } set { RoomID = value; } }
		public string RoomID {
			get { return roomID_; }
			set { SetRoomID(value); }
		}
		
		public void SetRoomID(string a) {
			hasRoomID = true;
			memoizedSerializedSize = -1;
			roomID_ = a;
		}
		
	    public bool HasRoomID {
	        get { return hasRoomID; }
	    }
		
		public const int CMD_FIELD_NUMBER = 2;
		private bool hasCmd;
		private OpCommand cmd_ = new OpCommand();
		public OpCommand mOp { get { return Cmd; } set { Cmd = value; } }
		public OpCommand oprt { get { return Cmd; } set { Cmd = value; } }
		public OpCommand Cmd {
			get { return cmd_; }
			set { SetCommand(value); }
		}
		
		public void SetCommand(OpCommand a) {
			hasCmd = true;
			memoizedSerializedSize = -1;
			cmd_ = a;
		}
		
		private int memoizedSerializedSize = -1;
	    public bool HasCommand {
	        get { return hasCmd; }
	    }
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			if (HasRoomID) {
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, RoomID);
			}
			{
			  // Only SetRoomID and SetCommand clear this cached size. If the held OpCommand is
			  // changed in place after a size call, the cached total stays as it was, while
			  // WriteTo asks Cmd for its size again to build the length prefix.
			  int msgSize = Cmd.SerializedSize();
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
			}
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			int size = SerializedSize();
			if (HasRoomID) {
				sw.WriteString(1, RoomID);
			}
			sw.WriteTag(2, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
			sw.WriteRawVarint32((uint) Cmd.SerializedSize());
			Cmd.WriteTo(sw);
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
			CSOpCommand cs = (CSOpCommand) target;
			
			while (true) {
			  uint tag = read.ReadTag();
			  switch (tag) {
			    case 0x00: {  //0000
			      return cs;
			    }
			    case 0x0a: {  //1010
				  cs.RoomID = read.ReadString();
				  break;
				}
			    // 0x12 is field 2 as length-delimited (2 << 3 | 2 = 18); a new OpCommand replaces
			    // the held one rather than being merged into it.
			    case 0x12: {  //10010
					OpCommand subMessage = new OpCommand();
					
					read.ReadMessage(subMessage);
					cs.Cmd = subMessage;
					
				  	break;
				}
			    default: { read.SkipField(tag); break; }
			  }
			}
		}
		
		public override bool IsInitialized() {
			if (HasCommand && !Cmd.IsInitialized()) return false;
			return true;
		}
	}		
}
