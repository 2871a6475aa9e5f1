/*
 * Encodes and decodes a request with one optional string, Id, as length-delimited protocol buffer
 * field 1. Setting Id, either directly or while reading, flags it present and clears the cached
 * size, so only a set Id reaches the output.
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
  public class CSGetEquipInfo: PacketDistributed {

    public const int ID_FIELD_NUMBER = 1;
    private bool hasId;
    private string id_ ="";
    public CSGetEquipInfo() {
    }
    
		public bool HasId {
			get { return hasId; }
		}
		public string Id {
			get { return id_; }
			set { SetId(value); }
		}
		
		public void SetId(string value) {
			hasId=true;
			memoizedSerializedSize = -1;
			id_=value;
		}
    /// <summary>
    /// Cached once computed; setting Id resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasId) {
          // A string costs its tag byte, a varint of its UTF-8 byte count, and the bytes
          // themselves: Id "abc" gives 1 + 1 + 3 = 5.
          size += pb::CodedOutputStream.ComputeStringSize(1, Id);
        }
        memoizedSerializedSize = size;
        return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasId) {
        output.WriteString(1, Id);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
		// The cast requires the caller to pass in the CSGetEquipInfo to be filled.
		CSGetEquipInfo thisMessage = (CSGetEquipInfo) extensionRegistry;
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
          // Tag 10 is field 1 with wire type 2 (length-delimited), which is the form a string is
          // written in.
          case 10: {
            thisMessage.Id = input.ReadString();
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
