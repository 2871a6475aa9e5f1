/*
 * Carries a repeated list of GangCMD messages as field 2. AddCmds appends an item and clears the
 * cached size. Readers get a read-only view, a count or an item by index. SerializedSize and
 * WriteTo walk the list in insertion order and frame each element with its own tag, length and
 * payload. MergeFrom appends one new GangCMD for each tag 18 it reads. The message is initialized
 * only if every element is, and an empty list is valid and serializes to zero bytes.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSGangCMD : PacketDistributed {
    
    public const int CmdsFieldNumber = 2;
    private pbc::PopsicleList<GangCMD> cmds_ = new pbc::PopsicleList<GangCMD>();
    private int memoizedSerializedSize = -1;
    
    public CSGangCMD() {
      }
    
    /// <summary>
    /// This is a read-only wrapper over the backing list. Additions must go through AddCmds so that
    /// the cached size is reset.
    /// </summary>
    public scg::IList<GangCMD> CmdsList {
      get { return pbc::Lists.AsReadOnly(cmds_); }
    }
    public int CmdsCount {
      get { return cmds_.Count; }
    }
    public GangCMD GetCmds(int index) {
      return cmds_[index];
    }
    public void AddCmds(GangCMD value) {
      cmds_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      foreach (GangCMD element in CmdsList) {
        int subsize = element.SerializedSize();
        // Each element costs 1 tag byte + a varint length + its payload. Two elements of sizes 3
        // and 200 give (1+1+3) + (1+2+200) = 208.
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) subsize) + subsize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      foreach (GangCMD element in CmdsList) {
        // Each element repeats the field 2 tag and has its own length prefix.
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSGangCMD result = (CSGangCMD) msg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // Tag 18 is field 2, length-delimited. Each occurrence is appended, so wire order
          // becomes list order.
          case 18: {
            GangCMD subBuilder = new GangCMD();
            input.ReadMessage(subBuilder);
            result.AddCmds(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      foreach (GangCMD element in CmdsList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }
  #endregion
}
