/*
 * Defines wire messages for a protocol-buffer packet layer. Each class derives from
 * PacketDistributed and keeps each field as a value plus a has-flag; the Set methods record
 * presence and drop the cached encoded size. SerializedSize adds up the encoded length of the
 * fields that are present and caches the total. WriteTo emits those same fields in ascending
 * field-number order, so the two methods must stay in step when a field is added. MergeFrom reads
 * tags from a CodedInputStream into an existing instance until the input ends and skips tags it
 * does not know, while IsInitialized reports whether the fields a class treats as required have
 * been set.
 */
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
  
  /// <summary>
  /// Carries a string identifier in field 1 and an int in field 2. IsInitialized accepts it only
  /// when both have been set, whatever their values.
  /// </summary>
  [global::System.Serializable]
  public class CSLockCopy : PacketDistributed {
    public const int RunisUIDFieldNumber = 1;
    /// <summary>
    /// Presence flag for field 1. Only SetRunisUID raises it and nothing in this class lowers it,
    /// so once set the field is written on every encode.
    /// </summary>
    private bool hasRunisUID;
    /// <summary>
    /// Starts as an empty string, so reading RunisUID before anything is set yields "" while
    /// HasRunisUID stays false.
    /// </summary>
    private string runisUID_ = string.Empty;
    public bool HasRunisUID {
      get { return hasRunisUID; }
    }
    /// <summary>
    /// Forwards to RunisUID, so assigning through this name also marks field 1 present and drops
    /// the cached size.
    /// </summary>
    public string uid { get { return RunisUID; } set { RunisUID = value; } }
    public string RunisUID {
      get { return runisUID_; }
      set { SetRunisUID(value); }
    }
    /// <summary>
    /// Every write to field 1 ends here, including the one in MergeFrom. The flag is raised even
    /// for an empty string, and the size cache is cleared so the next SerializedSize recounts.
    /// </summary>
    public void SetRunisUID(string value) {
      hasRunisUID = true;
      memoizedSerializedSize = -1;
      runisUID_ = value;
    }
    
    public const int CopySNFieldNumber = 2;
    private bool hasCopySN;
    private int copySN_;
    public bool HasCopySN {
      get { return hasCopySN; }
    }
    /// <summary>
    /// Forwards to CopySN, so an assignment through this name goes through SetCopySN like any
    /// other.
    /// </summary>
    public int category { get { return CopySN; } set { CopySN = value; } }
    public int CopySN {
      get { return copySN_; }
      set { SetCopySN(value); }
    }
    /// <summary>
    /// Any int is accepted, including 0 and negatives. A value of 0 is still written, because
    /// presence comes from hasCopySN and not from the value.
    /// </summary>
    public void SetCopySN(int value) {
      hasCopySN = true;
      memoizedSerializedSize = -1;
      copySN_ = value;
    }
    
    /// <summary>
    /// -1 means the size has not been computed yet. Otherwise the stored value is returned as is;
    /// the setters reset it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Returns the cached total when one exists; otherwise it adds the tagged size of each present
    /// field. For RunisUID "ab" and CopySN 300, the string costs 1 tag byte + 1 length byte + 2
    /// UTF-8 bytes = 4 and the int costs 1 tag byte + 2 varint bytes = 3, so 7 is stored and
    /// returned.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasRunisUID) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, RunisUID);
      }
      if (HasCopySN) {
        // A negative CopySN is sign-extended to a 10-byte varint, so -1 costs 11 bytes here rather
        // than 2.
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, CopySN);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// Writes only the fields whose flag is set, in the same order SerializedSize counted them, so
    /// the bytes written match the cached size.
    /// </summary>
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      // Calling SerializedSize first leaves the total stored in memoizedSerializedSize.
      int size = SerializedSize();
      if (HasRunisUID) {
        output.WriteString(1, RunisUID);
      }
      if (HasCopySN) {
        output.WriteInt32(2, CopySN);
      }
    }
    
    /// <summary>
    /// Fills the instance passed as packet rather than creating a new one; the cast throws
    /// InvalidCastException if packet is some other PacketDistributed type. Fields found in the
    /// stream overwrite earlier values through the setters, fields that are absent keep whatever
    /// the instance already held, and the same instance is returned.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, global::PacketDistributed packet) {   CSLockCopy result = (CSLockCopy) packet;
     
      while (true) {
        // A tag is the field number shifted left by three, with the wire type in the low three
        // bits. ReadTag yields 0 once the input is exhausted.
        uint tag = input.ReadTag();
        switch (tag) {
          // Tag 0 is the only way out of the loop.
          case 0: {
            
            return result;
          }
          // Unknown tags are skipped whole so the remaining input stays aligned. A known field
          // number arriving with a different wire type also lands here, because it does not match
          // any case exactly.
          default: {
            input.SkipField(tag);
            break;
          }
          // 10 is field 1 << 3 | wire type 2, the length-delimited string.
          case 10: {
            result.RunisUID = input.ReadString();
            break;
          }
          // 16 is field 2 << 3 | wire type 0, a varint. If field 2 appears more than once in the
          // stream, the last value wins.
          case 16: {
            result.CopySN = input.ReadInt32();
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Both fields must have been set at least once; their values are not checked.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasRunisUID) return false;
      if (!hasCopySN) return false;
      return true;
    }
  }
  
  /// <summary>
  /// Holds a single optional int in field 1. IsInitialized is always true, so an empty instance
  /// encodes to zero bytes and still counts as valid.
  /// </summary>
  [global::System.Serializable]
  public class CSRaiseBeast : PacketDistributed {
    public const int TypeFieldNumber = 1;
    private bool hasType;
    private int type_;
    public bool HasType {
      get { return hasType; }
    }
    public int Type {
      get { return type_; }
      set { SetType(value); }
    }
    /// <summary>
    /// Marks field 1 present and clears the cached size, so a Type of 0 is still encoded, as the
    /// two bytes 0x08 0x00.
    /// </summary>
    public void SetType(int value) {
      hasType = true;
      memoizedSerializedSize = -1;
      type_ = value;
    }
    
    /// <summary>
    /// -1 marks the size as not yet computed. The computed size is kept until a setter resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// With no Type set the result is 0; with Type 5 it is 1 tag byte + 1 varint byte = 2.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasType) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Type);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasType) {
        output.WriteInt32(1, Type);
      }
    }
    
    /// <summary>
    /// Uses the same loop as the other messages, with tag 8 (field 1, varint) as the only
    /// recognised tag; the value replaces Type through the setter.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, global::PacketDistributed packet) {   CSRaiseBeast result = (CSRaiseBeast) packet;
     
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.Type = input.ReadInt32();
            break;
          }
        }
      }
    }
    
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Adds an int State in field 3 to the same identifier and int pair as CSLockCopy, and
  /// IsInitialized requires all three.
  /// </summary>
  [global::System.Serializable]
  public class CSReleaseCopy : PacketDistributed {
    public const int RunisUIDFieldNumber = 1;
    private bool hasRunisUID;
    private string runisUID_ = string.Empty;
    public bool HasRunisUID {
      get { return hasRunisUID; }
    }
    /// <summary>
    /// Forwards to RunisUID, so it shares the flag raise and cache reset of SetRunisUID.
    /// </summary>
    public string id { get { return RunisUID; } set { RunisUID = value; } }
    public string RunisUID {
      get { return runisUID_; }
      set { SetRunisUID(value); }
    }
    public void SetRunisUID(string value) {
      hasRunisUID = true;
      memoizedSerializedSize = -1;
      runisUID_ = value;
    }
    
    public const int CopySNFieldNumber = 2;
    private bool hasCopySN;
    private int copySN_;
    public bool HasCopySN {
      get { return hasCopySN; }
    }
    public int category { get { return CopySN; } set { CopySN = value; } }
    public int CopySN {
      get { return copySN_; }
      set { SetCopySN(value); }
    }
    public void SetCopySN(int value) {
      hasCopySN = true;
      memoizedSerializedSize = -1;
      copySN_ = value;
    }
    
    public const int StateFieldNumber = 3;
    private bool hasState;
    private int state_;
    public bool HasState {
      get { return hasState; }
    }
    /// <summary>
    /// Lowercase alias of State; both names read and write the same state_ field.
    /// </summary>
    public int state { get { return State; } set { State = value; } }
    public int State {
      get { return state_; }
      set { SetState(value); }
    }
    public void SetState(int value) {
      hasState = true;
      memoizedSerializedSize = -1;
      state_ = value;
    }
    
    /// <summary>
    /// -1 means the size is not computed yet. Later calls return the cached value until one of the
    /// three setters resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Example: UID "x" (1 + 1 + 1 = 3), CopySN 2 (1 + 1 = 2) and State 0 (1 + 1 = 2) give 7. A
    /// field whose flag is unset adds nothing.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasRunisUID) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, RunisUID);
      }
      if (HasCopySN) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, CopySN);
      }
      if (HasState) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, State);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// Writes fields 1, 2 and 3 in the order SerializedSize counted them.
    /// </summary>
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRunisUID) {
        output.WriteString(1, RunisUID);
      }
      if (HasCopySN) {
        output.WriteInt32(2, CopySN);
      }
      if (HasState) {
        output.WriteInt32(3, State);
      }
    }
    
    /// <summary>
    /// 24 is field 3 with wire type 0. When reading into an instance that already has fields set,
    /// those values stay unless the stream carries the same tag.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, global::PacketDistributed packet) {   CSReleaseCopy result = (CSReleaseCopy) packet;
     
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 10: {
            result.RunisUID = input.ReadString();
            break;
          }
          case 16: {
            result.CopySN = input.ReadInt32();
            break;
          }
          case 24: {
            result.State = input.ReadInt32();
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Requires all three flags, so a message built with only RunisUID and CopySN fails here even
    /// though it encodes without error.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasRunisUID) return false;
      if (!hasCopySN) return false;
      if (!hasState) return false;
      return true;
    }
  }
  
  /// <summary>
  /// Has the same shape as CSRaiseBeast: one optional int in field 1 and no required fields.
  /// </summary>
  [global::System.Serializable]
  public class CSRevive : PacketDistributed {
    public const int TypeFieldNumber = 1;
    private bool hasType;
    private int type_;
    public bool HasType {
      get { return hasType; }
    }
    public int Type {
      get { return type_; }
      set { SetType(value); }
    }
    public void SetType(int value) {
      hasType = true;
      memoizedSerializedSize = -1;
      type_ = value;
    }
    
    /// <summary>
    /// -1 means the size has not been computed; SetType resets it to that.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasType) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Type);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasType) {
        output.WriteInt32(1, Type);
      }
    }
    
    /// <summary>
    /// Only tag 8 sets Type; every other tag up to the end of input is skipped.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, global::PacketDistributed packet) {   CSRevive result = (CSRevive) packet;
     
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.Type = input.ReadInt32();
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Always true, because Type is optional here.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Combines an optional string identifier in field 1 with a repeated int list in field 2, which
  /// is encoded with one tag per element.
  /// </summary>
  [global::System.Serializable]
  public class CSRunisInvite : PacketDistributed {
    public const int RunisUIDFieldNumber = 1;
    private bool hasRunisUID;
    private string runisUID_ = string.Empty;
    public bool HasRunisUID {
      get { return hasRunisUID; }
    }
    public string runid { get { return RunisUID; } set { RunisUID = value; } }
    public string RunisUID {
      get { return runisUID_; }
      // Routes through SetRuinisUID, the only member that writes runisUID_ and raises hasRunisUID.
      set { SetRuinisUID(value); }
    }
    public void SetRuinisUID(string value) {
      hasRunisUID = true;
      memoizedSerializedSize = -1;
      runisUID_ = value;
    }
    
    public const int PidsFieldNumber = 2;
    /// <summary>
    /// Backing list for field 2. This class never replaces or clears it, so values only accumulate
    /// through AddPids.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<int> pids_ = new Google.ProtocolBuffers.Collections.PopsicleList<int>();
    /// <summary>
    /// Callers get a read-only wrapper, so additions must go through AddPids, which also resets the
    /// size cache.
    /// </summary>
    public scg::IList<int> PidsList {
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(pids_); }
    }
    public int PidsCount {
      get { return pids_.Count; }
    }
    /// <summary>
    /// index must lie between 0 and PidsCount - 1.
    /// </summary>
    public int GetPids(int index) {
      return pids_[index];
    }
    /// <summary>
    /// Duplicates are kept and insertion order is preserved; WriteTo emits the list in that order.
    /// </summary>
    public void AddPids(int value) {
      pids_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    /// <summary>
    /// -1 marks the size as not yet computed. The cached total covers the UID and every pid present
    /// when it was computed; setting either resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasRunisUID) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, RunisUID);
      }
      {
        // Sums the varint length of each element, without tags.
        int dataSize = 0;
        foreach (int element in PidsList) {
          dataSize += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Adds one tag byte per element, since the tag for field 2 with wire type 0 is 16 and fits
        // in a single varint byte. For pids 5 and 300 that is 1 + 2 data bytes plus 2 tag bytes =
        // 5; an empty list contributes 0.
        size += 1 * pids_.Count;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRunisUID) {
        output.WriteString(1, RunisUID);
      }
      // Each element gets its own field-2 tag rather than one length-delimited block. The Count
      // check makes an empty list write nothing.
      if (pids_.Count > 0) {
        foreach (int element in PidsList) {
          output.WriteInt32(2, element);
        }
      }
    }
    
    /// <summary>
    /// Tag 16 appends to the list. MergeFrom never clears pids_, so merging into an instance that
    /// already has pids leaves the old ones ahead of the new.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, global::PacketDistributed packet) {   CSRunisInvite result = (CSRunisInvite) packet;
     
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 10: {
            result.RunisUID = input.ReadString();
            break;
          }
          // Only the one-tag-per-element form is recognised here. A length-delimited run of pids
          // would carry tag 18 (field 2, wire type 2) and go to the default case.
          case 16: {
            result.AddPids(input.ReadInt32());
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// No field is required, so an invite with no UID and no pids is valid and encodes to zero
    /// bytes.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Carries one string identifier in field 1, which IsInitialized requires.
  /// </summary>
  [global::System.Serializable]
  public class CSRunisPayoff : PacketDistributed {
    public const int RunisUIDFieldNumber = 1;
    private bool hasRunisUID;
    private string runisUID_ = string.Empty;
    public bool HasRunisUID {
      get { return hasRunisUID; }
    }
    /// <summary>
    /// Forwards to RunisUID, field 1.
    /// </summary>
    public string runisUid { get { return RunisUID; } set { RunisUID = value; } }
    public string RunisUID {
      get { return runisUID_; }
      set { SetRunisUID(value); }
    }
    public void SetRunisUID(string value) {
      hasRunisUID = true;
      memoizedSerializedSize = -1;
      runisUID_ = value;
    }
    
    /// <summary>
    /// Stays -1 until SerializedSize has run after the last SetRunisUID.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// A UID that is set but empty still costs 2 bytes: the tag and a zero length.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasRunisUID) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, RunisUID);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRunisUID) {
        output.WriteString(1, RunisUID);
      }
    }
    
    /// <summary>
    /// Tag 10 is the string in field 1; every other tag is skipped.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, global::PacketDistributed packet) {   CSRunisPayoff result = (CSRunisPayoff) packet;
     
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 10: {
            result.RunisUID = input.ReadString();
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Fails only when field 1 was never set; an empty string passes.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasRunisUID) return false;
      return true;
    }
  }
  
  /// <summary>
  /// Sends two required ints, GraveID in field 1 and AddValue in field 2, each also reachable under
  /// a second property name.
  /// </summary>
  [global::System.Serializable]
  public class CSSetBossDif : PacketDistributed {
    public const int GraveIDFieldNumber = 1;
    private bool hasGraveID;
    private int graveID_;
    public bool HasGraveID {
      get { return hasGraveID; }
    }
    /// <summary>
    /// BossId reads and writes GraveID, field 1.
    /// </summary>
    public int BossId { get { return GraveID; } set { GraveID = value; } }
    public int GraveID {
      get { return graveID_; }
      set { SetGraveID(value); }
    }
    public void SetGraveID(int value) {
      hasGraveID = true;
      memoizedSerializedSize = -1;
      graveID_ = value;
    }
    
    public const int AddValueFieldNumber = 2;
    private bool hasAddValue;
    private int addValue_;
    public bool HasAddValue {
      get { return hasAddValue; }
    }
    /// <summary>
    /// iIndex reads and writes AddValue, field 2.
    /// </summary>
    public int iIndex { get { return AddValue; } set { AddValue = value; } }
    public int AddValue {
      get { return addValue_; }
      set { SetAddValue(value); }
    }
    /// <summary>
    /// Raises the flag and clears the cache before storing the value, and does both on every call,
    /// even when the value is unchanged.
    /// </summary>
    public void SetAddValue(int value) {
      hasAddValue = true;
      memoizedSerializedSize = -1;
      addValue_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Example: GraveID 1 and AddValue 200 give (1 + 1) + (1 + 2) = 5 bytes, since 200 needs two
    /// varint bytes.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasGraveID) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, GraveID);
      }
      if (HasAddValue) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, AddValue);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasGraveID) {
        output.WriteInt32(1, GraveID);
      }
      if (HasAddValue) {
        output.WriteInt32(2, AddValue);
      }
    }
    
    /// <summary>
    /// Tags 8 and 16 are fields 1 and 2 as varints.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, global::PacketDistributed packet) {   CSSetBossDif result = (CSSetBossDif) packet;
     
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.GraveID = input.ReadInt32();
            break;
          }
          case 16: {
            result.AddValue = input.ReadInt32();
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Requires both fields to have been set.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasGraveID) return false;
      if (!hasAddValue) return false;
      return true;
    }
  }
  
  /// <summary>
  /// Holds only a repeated int list in field 1, which is written one tagged element at a time.
  /// </summary>
  [global::System.Serializable]
  public class CSUpdGangAtt : PacketDistributed {
    public const int AttIDsFieldNumber = 1;
    /// <summary>
    /// The list object is never swapped or cleared here, and AddAttIDs is its only writer.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<int> AttIDs_ = new Google.ProtocolBuffers.Collections.PopsicleList<int>();
    public scg::IList<int> AttIDsList {
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(AttIDs_); }
    }
    public int AttIDsCount {
      get { return AttIDs_.Count; }
    }
    public int GetAttIDs(int index) {
      return AttIDs_[index];
    }
    /// <summary>
    /// Appends and clears the cached size; duplicates and order are kept.
    /// </summary>
    public void AddAttIDs(int value) {
      AttIDs_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    /// <summary>
    /// -1 means the size is not computed yet. The cache holds the size of the list as it was when
    /// computed; adding to the list resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      {
        int dataSize = 0;
        foreach (int element in AttIDsList) {
          dataSize += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // Each element costs a one-byte tag (8, field 1 with wire type 0) plus its varint. IDs 3,
        // 7 and 130 give 1 + 1 + 2 data bytes plus 3 tag bytes = 7.
        size += 1 * AttIDs_.Count;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      // An empty list writes nothing, which matches a size of 0.
      if (AttIDs_.Count > 0) {
        foreach (int element in AttIDsList) {
          output.WriteInt32(1, element);
        }
      }
    }
    
    /// <summary>
    /// Tag 8 appends to AttIDs_, so decoding into an instance that already holds IDs extends that
    /// list rather than replacing it.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, global::PacketDistributed packet) {   CSUpdGangAtt result = (CSUpdGangAtt) packet;
     
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.AddAttIDs(input.ReadInt32());
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Always true; an empty list is valid.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Has the same shape as CSRunisPayoff: one required string in field 1, also reachable as uid.
  /// </summary>
  [global::System.Serializable]
  public class CSUpdRunisInfo : PacketDistributed {
    public const int RunisUIDFieldNumber = 1;
    private bool hasRunisUID;
    private string runisUID_ = string.Empty;
    public bool HasRunisUID {
      get { return hasRunisUID; }
    }
    public string uid { get { return RunisUID; } set { RunisUID = value; } }
    public string RunisUID {
      get { return runisUID_; }
      set { SetRunisUID(value); }
    }
    public void SetRunisUID(string value) {
      hasRunisUID = true;
      memoizedSerializedSize = -1;
      runisUID_ = value;
    }
    
    /// <summary>
    /// -1 marks a size that has not been computed.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasRunisUID) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, RunisUID);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// Writes nothing when RunisUID was never set, a state that IsInitialized reports as false.
    /// </summary>
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRunisUID) {
        output.WriteString(1, RunisUID);
      }
    }
    
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, global::PacketDistributed packet) {   CSUpdRunisInfo result = (CSUpdRunisInfo) packet;
     
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 10: {
            result.RunisUID = input.ReadString();
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Checks presence only, not the string's content.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasRunisUID) return false;
      return true;
    }
  }
  
  /// <summary>
  /// Carries two ints and a string in fields 1 to 3, all optional. Each field also has a second
  /// property name that forwards to the main one.
  /// </summary>
  [global::System.Serializable]
  public class GBMsgInfo : PacketDistributed {
    public const int SenderFieldNumber = 1;
    private bool hasSender;
    private int sender_;
    public bool HasSender {
      get { return hasSender; }
    }
    /// <summary>
    /// m_roleId forwards to Sender, field 1.
    /// </summary>
    public int m_roleId { get { return Sender; } set { Sender = value; } }
    public int Sender {
      get { return sender_; }
      set { SetSender(value); }
    }
    public void SetSender(int value) {
      hasSender = true;
      memoizedSerializedSize = -1;
      sender_ = value;
    }
    
    public const int TypeFieldNumber = 2;
    private bool hasType;
    private int type_;
    public bool HasType {
      get { return hasType; }
    }
    /// <summary>
    /// m_msgType forwards to Type, field 2.
    /// </summary>
    public int m_msgType { get { return Type; } set { Type = value; } }
    public int Type {
      get { return type_; }
      set { SetType(value); }
    }
    public void SetType(int value) {
      hasType = true;
      memoizedSerializedSize = -1;
      type_ = value;
    }
    
    public const int ParamFieldNumber = 3;
    private bool hasParam;
    private string param_ = string.Empty;
    public bool HasParam {
      get { return hasParam; }
    }
    /// <summary>
    /// m_message forwards to Param, field 3, so it shares hasParam and the empty-string default.
    /// </summary>
    public string m_message { get { return Param; } set { Param = value; } }
    public string Param {
      get { return param_; }
      set { SetParam(value); }
    }
    public void SetParam(string value) {
      hasParam = true;
      memoizedSerializedSize = -1;
      param_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Example: Sender 1, Type 2 and Param "hi" give 2 + 2 + (1 + 1 + 2) = 8 bytes. Param's length
    /// prefix counts UTF-8 bytes, so a non-ASCII character adds more than one.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasSender) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Sender);
      }
      if (HasType) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, Type);
      }
      if (HasParam) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(3, Param);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasSender) {
        output.WriteInt32(1, Sender);
      }
      if (HasType) {
        output.WriteInt32(2, Type);
      }
      if (HasParam) {
        output.WriteString(3, Param);
      }
    }
    
    /// <summary>
    /// 26 is field 3 with wire type 2; the string read replaces Param through SetParam.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, global::PacketDistributed packet) {   GBMsgInfo result = (GBMsgInfo) packet;
     
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.Sender = input.ReadInt32();
            break;
          }
          case 16: {
            result.Type = input.ReadInt32();
            break;
          }
          case 26: {
            result.Param = input.ReadString();
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Always true; none of the three fields is required.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Holds three ints and two longs in fields 1 to 5, all optional and without second property
  /// names.
  /// </summary>
  [global::System.Serializable]
  public class GBossChgExtend : PacketDistributed {
    public const int PidFieldNumber = 1;
    private bool hasPid;
    private int pid_;
    public bool HasPid {
      get { return hasPid; }
    }
    public int Pid {
      get { return pid_; }
      set { SetPid(value); }
    }
    public void SetPid(int value) {
      hasPid = true;
      memoizedSerializedSize = -1;
      pid_ = value;
    }
    
    public const int ReviveCountFieldNumber = 2;
    private bool hasReviveCount;
    private int reviveCount_;
    public bool HasReviveCount {
      get { return hasReviveCount; }
    }
    public int ReviveCount {
      get { return reviveCount_; }
      set { SetReviveCount(value); }
    }
    public void SetReviveCount(int value) {
      hasReviveCount = true;
      memoizedSerializedSize = -1;
      reviveCount_ = value;
    }
    
    public const int AddAtkCountFieldNumber = 3;
    private bool hasAddAtkCount;
    private int addAtkCount_;
    public bool HasAddAtkCount {
      get { return hasAddAtkCount; }
    }
    public int AddAtkCount {
      get { return addAtkCount_; }
      set { SetAddAtkCount(value); }
    }
    public void SetAddAtkCount(int value) {
      hasAddAtkCount = true;
      memoizedSerializedSize = -1;
      addAtkCount_ = value;
    }
    
    public const int LastDiedTimeFieldNumber = 4;
    private bool hasLastDiedTime;
    /// <summary>
    /// A 64-bit field, encoded with the Int64 calls rather than the Int32 ones.
    /// </summary>
    private long lastDiedTime_;
    public bool HasLastDiedTime {
      get { return hasLastDiedTime; }
    }
    public long LastDiedTime {
      get { return lastDiedTime_; }
      set { SetLastDiedTime(value); }
    }
    /// <summary>
    /// Accepts any long; the has-flag, not the value, decides whether field 4 is written.
    /// </summary>
    public void SetLastDiedTime(long value) {
      hasLastDiedTime = true;
      memoizedSerializedSize = -1;
      lastDiedTime_ = value;
    }
    
    public const int CanAddAtkTimeFieldNumber = 5;
    private bool hasCanAddAtkTime;
    private long canAddAtkTime_;
    public bool HasCanAddAtkTime {
      get { return hasCanAddAtkTime; }
    }
    public long CanAddAtkTime {
      get { return canAddAtkTime_; }
      set { SetCanAddAtkTime(value); }
    }
    public void SetCanAddAtkTime(long value) {
      hasCanAddAtkTime = true;
      memoizedSerializedSize = -1;
      canAddAtkTime_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Fields 4 and 5 use ComputeInt64Size; a value of 1,000,000 there costs 1 tag byte + 3 varint
    /// bytes = 4.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasPid) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Pid);
      }
      if (HasReviveCount) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, ReviveCount);
      }
      if (HasAddAtkCount) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, AddAtkCount);
      }
      if (HasLastDiedTime) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt64Size(4, LastDiedTime);
      }
      if (HasCanAddAtkTime) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt64Size(5, CanAddAtkTime);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasPid) {
        output.WriteInt32(1, Pid);
      }
      if (HasReviveCount) {
        output.WriteInt32(2, ReviveCount);
      }
      if (HasAddAtkCount) {
        output.WriteInt32(3, AddAtkCount);
      }
      if (HasLastDiedTime) {
        output.WriteInt64(4, LastDiedTime);
      }
      if (HasCanAddAtkTime) {
        output.WriteInt64(5, CanAddAtkTime);
      }
    }
    
    /// <summary>
    /// Tags 32 and 40 carry the two longs (fields 4 and 5 as varints) and are read with ReadInt64,
    /// so values beyond the int range keep their full width.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, global::PacketDistributed packet) {   GBossChgExtend result = (GBossChgExtend) packet;
     
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.Pid = input.ReadInt32();
            break;
          }
          case 16: {
            result.ReviveCount = input.ReadInt32();
            break;
          }
          case 24: {
            result.AddAtkCount = input.ReadInt32();
            break;
          }
          case 32: {
            result.LastDiedTime = input.ReadInt64();
            break;
          }
          case 40: {
            result.CanAddAtkTime = input.ReadInt64();
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Always true; every field is optional.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Describes one entry with four fields that follow the setter pattern, plus field 5, playerMax,
  /// which has its own flag and is set and read outside that pattern.
  /// </summary>
  [global::System.Serializable]
  public class GBossChgInfo : PacketDistributed {
    public const int PidFieldNumber = 1;
    private bool hasPid;
    private int pid_;
    public bool HasPid {
      get { return hasPid; }
    }
    /// <summary>
    /// playerId and player_id both forward to Pid, so all three names share field 1.
    /// </summary>
    public int playerId { get { return Pid; } set { Pid = value; } }
    public int player_id { get { return Pid; } set { Pid = value; } }
    public int Pid {
      get { return pid_; }
      set { SetPid(value); }
    }
    public void SetPid(int value) {
      hasPid = true;
      memoizedSerializedSize = -1;
      pid_ = value;
    }
    
    public const int TotalHurtFieldNumber = 2;
    private bool hasTotalHurt;
    private int totalHurt_;
    public bool HasTotalHurt {
      get { return hasTotalHurt; }
    }
    /// <summary>
    /// playerHor forwards to TotalHurt, field 2.
    /// </summary>
    public int playerHor { get { return TotalHurt; } set { TotalHurt = value; } }
    public int TotalHurt {
      get { return totalHurt_; }
      set { SetTotalHurt(value); }
    }
    public void SetTotalHurt(int value) {
      hasTotalHurt = true;
      memoizedSerializedSize = -1;
      totalHurt_ = value;
    }
    
    public const int HeroIDFieldNumber = 3;
    private bool hasHeroID;
    private int heroID_;
    public bool HasHeroID {
      get { return hasHeroID; }
    }
    public int HeroID {
      get { return heroID_; }
      set { SetHeroID(value); }
    }
    public void SetHeroID(int value) {
      hasHeroID = true;
      memoizedSerializedSize = -1;
      heroID_ = value;
    }
    
    public const int StateFieldNumber = 4;
    private bool hasState;
    private int state_;
    public bool HasState {
      get { return hasState; }
    }
    /// <summary>
    /// playerState forwards to State, field 4.
    /// </summary>
    public int playerState { get { return State; } set { State = value; } }
    public int State {
      get { return state_; }
      set { SetState(value); }
    }
    public void SetState(int value) {
      hasState = true;
      memoizedSerializedSize = -1;
      state_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Presence flag for field 5. It is private and has no public reader, so callers cannot ask
    /// whether playerMax was set.
    /// </summary>
    private bool hasPlayerMax_;
    private int playerMax_;
    /// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
    public int playerMax { get { return playerMax_; } set { hasPlayerMax_ = true; playerMax_ = value; memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasPid) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Pid);
      }
      if (HasTotalHurt) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, TotalHurt);
      }
      if (HasHeroID) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, HeroID);
      }
      if (HasState) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, State);
      }
      // Follows the same rule as the other fields: counted only when its flag is set, with tag 40
      // taking one byte.
      if (hasPlayerMax_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, playerMax_);
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasPid) {
        output.WriteInt32(1, Pid);
      }
      if (HasTotalHurt) {
        output.WriteInt32(2, TotalHurt);
      }
      if (HasHeroID) {
        output.WriteInt32(3, HeroID);
      }
      if (HasState) {
        output.WriteInt32(4, State);
      }
      // Field 5 goes last, after State, which keeps the fields in ascending order.
      if (hasPlayerMax_) output.WriteInt32(5, playerMax_);
    }
    
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, global::PacketDistributed packet) {   GBossChgInfo result = (GBossChgInfo) packet;
    // Case 40 below writes the backing fields directly instead of going through the playerMax
    // setter, so it does not clear the cache itself. Clearing it here first keeps a stream that
    // carries only field 5 from leaving a stale size.
    result.memoizedSerializedSize = -1;
     
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.Pid = input.ReadInt32();
            break;
          }
          case 16: {
            result.TotalHurt = input.ReadInt32();
            break;
          }
          case 24: {
            result.HeroID = input.ReadInt32();
            break;
          }
          case 32: {
            result.State = input.ReadInt32();
            break;
          }
          // Sets the flag and the value directly; the cache was already cleared on entry.
          case 40: { result.hasPlayerMax_ = true; result.playerMax_ = input.ReadInt32(); break; }
        }
      }
    }
    
    /// <summary>
    /// Always true; no field is required.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Holds five optional ints in fields 1 to 5, each with a second lowercase name, plus read-only
  /// has-aliases for fields 2, 3 and 5.
  /// </summary>
  [global::System.Serializable]
  public class GBossInfo : PacketDistributed {
    public const int BossIDFieldNumber = 1;
    private bool hasBossID;
    private int bossID_;
    public bool HasBossID {
      get { return hasBossID; }
    }
    /// <summary>
    /// id forwards to BossID, field 1.
    /// </summary>
    public int id { get { return BossID; } set { BossID = value; } }
    public int BossID {
      get { return bossID_; }
      set { SetBossID(value); }
    }
    public void SetBossID(int value) {
      hasBossID = true;
      memoizedSerializedSize = -1;
      bossID_ = value;
    }
    
    public const int DifFieldNumber = 2;
    private bool hasDif;
    private int dif_;
    /// <summary>
    /// hasBoss only reads HasDif and cannot change it.
    /// </summary>
    public bool hasBoss { get { return HasDif; } }
    public bool HasDif {
      get { return hasDif; }
    }
    /// <summary>
    /// boss forwards to Dif, field 2; chap and first below do the same for fields 3 and 5.
    /// </summary>
    public int boss { get { return Dif; } set { Dif = value; } }
    public int Dif {
      get { return dif_; }
      set { SetDif(value); }
    }
    public void SetDif(int value) {
      hasDif = true;
      memoizedSerializedSize = -1;
      dif_ = value;
    }
    
    public const int LastDifFieldNumber = 3;
    private bool hasLastDif;
    private int lastDif_;
    public bool hasChap { get { return HasLastDif; } }
    public bool HasLastDif {
      get { return hasLastDif; }
    }
    public int chap { get { return LastDif; } set { LastDif = value; } }
    public int LastDif {
      get { return lastDif_; }
      set { SetLastDif(value); }
    }
    public void SetLastDif(int value) {
      hasLastDif = true;
      memoizedSerializedSize = -1;
      lastDif_ = value;
    }
    
    public const int StateFieldNumber = 4;
    /// <summary>
    /// Unlike the other flags, hasState is a public field. Writing it directly changes whether
    /// field 4 is encoded but does not reset memoizedSerializedSize, so an already cached size
    /// stays as it was until one of the setters runs.
    /// </summary>
    public bool hasState;
    private int state_;
    public bool HasState {
      get { return hasState; }
    }
    public int state { get { return State; } set { State = value; } }
    public int State {
      get { return state_; }
      set { SetState(value); }
    }
    public void SetState(int value) {
      hasState = true;
      memoizedSerializedSize = -1;
      state_ = value;
    }
    
    public const int FirstKillerFieldNumber = 5;
    private bool hasFirstKiller;
    private int firstKiller_;
    public bool hasFirst { get { return HasFirstKiller; } }
    public bool HasFirstKiller {
      get { return hasFirstKiller; }
    }
    public int first { get { return FirstKiller; } set { FirstKiller = value; } }
    public int FirstKiller {
      get { return firstKiller_; }
      set { SetFirstKiller(value); }
    }
    public void SetFirstKiller(int value) {
      hasFirstKiller = true;
      memoizedSerializedSize = -1;
      firstKiller_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Example: BossID 10, Dif 3 and State 1 give three fields of 2 bytes each, 6 in total; LastDif
    /// and FirstKiller add nothing while unset.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasBossID) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, BossID);
      }
      if (HasDif) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, Dif);
      }
      if (HasLastDif) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, LastDif);
      }
      if (HasState) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, State);
      }
      if (HasFirstKiller) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, FirstKiller);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasBossID) {
        output.WriteInt32(1, BossID);
      }
      if (HasDif) {
        output.WriteInt32(2, Dif);
      }
      if (HasLastDif) {
        output.WriteInt32(3, LastDif);
      }
      if (HasState) {
        output.WriteInt32(4, State);
      }
      if (HasFirstKiller) {
        output.WriteInt32(5, FirstKiller);
      }
    }
    
    /// <summary>
    /// Tags 8, 16, 24, 32 and 40 are fields 1 to 5 as varints. Each read goes through its setter,
    /// so the cache is reset as values arrive.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, global::PacketDistributed packet) {   GBossInfo result = (GBossInfo) packet;
     
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.BossID = input.ReadInt32();
            break;
          }
          case 16: {
            result.Dif = input.ReadInt32();
            break;
          }
          case 24: {
            result.LastDif = input.ReadInt32();
            break;
          }
          case 32: {
            result.State = input.ReadInt32();
            break;
          }
          case 40: {
            result.FirstKiller = input.ReadInt32();
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Always true; every field is optional.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
}
