/*
 * Encodes two repeated fields: field 1, a list of MemberInfo messages written length-delimited,
 * and field 2, a list of ints written one varint per entry. Each list is exposed only through
 * read-only views and aliases. Its Add method is the only way to grow it and also clears the
 * cached size. SerializedSize sums both lists, WriteTo emits all field 1 entries before all field
 * 2 entries, and MergeFrom appends to whichever list each tag names, so tags may arrive
 * interleaved. IsInitialized checks only the MemberInfo list.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;
using System;
using System.Collections.Generic;
using pb = Google.ProtocolBuffers;
using pbc = Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message {
  [System.Serializable]
  public class SCUpdGangMembers : PacketDistributed {
    public const int UpdMembersFieldNumber = 1;
    public const int DelMembersFieldNumber = 2;
    private PopsicleList<MemberInfo> updMembers_ = new PopsicleList<MemberInfo>();
    /// <summary>
    /// new_members and member_count mirror UpdMembersList and UpdMembersCount, and both views are
    /// read-only.
    /// </summary>
    public IList<MemberInfo> new_members { get { return UpdMembersList; } }
    public IList<MemberInfo> UpdMembersList {
      get { return pbc::Lists.AsReadOnly(updMembers_); }
    }
    public int member_count { get { return UpdMembersCount; } }
    public int UpdMembersCount {
      get { return updMembers_.Count; }
    }
    public MemberInfo GetUpdMembers(int index) {
      return updMembers_[index];
    }
    public void AddUpdMembers(MemberInfo value) {
      updMembers_.Add(value);
      memoizedSerializedSize = -1;
    }

    private PopsicleList<int> delMembers_ = new PopsicleList<int>();
    /// <summary>
    /// quit_members and quit_member_count mirror the field 2 list and its count.
    /// </summary>
    public IList<int> quit_members { get { return DelMembersList; } }
    public IList<int> DelMembersList {
      get { return pbc::Lists.AsReadOnly(delMembers_); }
    }
    public int quit_member_count { get { return DelMembersCount; } }
    public int DelMembersCount {
      get { return delMembers_.Count; }
    }
    public int GetDelMembers(int index) {
      return delMembers_[index];
    }
    public void AddDelMembers(int value) {
      delMembers_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      // Example: one member of nested size 6 adds 1 + 1 + 6 = 8 bytes.
      foreach (MemberInfo element in UpdMembersList) {
        int size_element = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(1) +
            pb::CodedOutputStream.ComputeRawVarint32Size((uint) size_element) +
            size_element;
      }
      {
        // Field 2 entries are unpacked, so each costs a one-byte tag plus its varint. Example: ids
        // 5 and 300 give (1 + 2) + 2 = 5 bytes, and with the member above the total is 13.
        int dataSize = 0;
        foreach (int element in DelMembersList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * delMembers_.Count;
        memoizedSerializedSize = size;
        return size;
      }
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      foreach (MemberInfo element in UpdMembersList) {
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      // An empty list writes nothing for field 2.
      if (delMembers_.Count > 0) {
        foreach (int element in DelMembersList) {
          output.WriteInt32(2, element);
        }
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCUpdGangMembers resultDistributed = (SCUpdGangMembers)extensionRegistry;
      
      while (true) {
        uint tag = input.ReadTag();
        MemberInfo subBuilder;
        switch (tag) {
          case 0:
            return resultDistributed;
          case 10: {
            subBuilder = new MemberInfo();
            input.ReadMessage(subBuilder);
            resultDistributed.AddUpdMembers(subBuilder);
            break;
          }
          // Tag 16 is field 2 as a varint. Each occurrence appends one id, in whatever order it
          // arrives relative to tag 10.
          case 16: {
            resultDistributed.AddDelMembers(input.ReadInt32());
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // Ints in field 2 need no check, so only the members are tested.
      foreach (MemberInfo element in UpdMembersList) {
        if (!element.IsInitialized()) { return false; }
      }
      return true;
    }
  }
}
