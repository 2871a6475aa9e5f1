/*
 * Defines protocol-buffer wire-format message classes for pet, artifact, equipment, player-info
 * and game-entry traffic, all deriving from PacketDistributed. Each setter marks its field present
 * and resets memoizedSerializedSize to -1. SerializedSize then recomputes the byte count and
 * caches it. WriteTo emits only present scalar fields, in field-number order. It writes nested
 * messages as a tag, then a varint length taken from the nested object's own SerializedSize, then
 * the nested body. MergeFrom reads tags until it gets 0 and fills the instance passed in as its
 * second argument: repeated fields are appended to, singular fields are overwritten, and unknown
 * tags are skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;

namespace com.elvitix.mo
{
namespace message
{
    /// <summary>
    /// Carries one repeated int32 in field 1. Each value gets its own tag instead of being packed,
    /// so MergeFrom accepts only tag 8 per value; a packed encoding would arrive as tag 10 and fall
    /// into the default branch, where it is skipped.
    /// </summary>
    [Serializable]
    public class CSGetPetInfo : PacketDistributed 
    {
        public const int IdFieldNumber = 1;
        /// <summary>
        /// Backs the repeated field. Callers only see the read-only wrapper from IdList, so AddId
        /// is the one path that grows the list, and it keeps the size cache in step.
        /// </summary>
        private readonly PopsicleList<int> id_ = new PopsicleList<int>();
        public IList<int> IdList 
        {
            get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(id_); }
        }
        public int IdCount 
        {
            get { return id_.Count; }
        }
        public int GetId(int index) 
        {
            return id_[index];
        }
        public void AddId(int value)
        {
            id_.Add(value);
            // Every mutation must reset the cache; without this, SerializedSize would keep
            // returning the count computed before the new element was added.
            memoizedSerializedSize = -1;
        }
        /// <summary>
        /// -1 means "not yet computed". A real size is never negative, so an empty message's size
        /// of 0 is cached like any other value.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() 
        {
            int size = memoizedSerializedSize;
            // Cache hit: no field is walked again until a setter or Add call resets the value to
            // -1.
            if (size != -1) return size;

            size = 0;
            {
                int dataSize = 0;
                // Sums only the varint payload of each value. For ids {1, 300}, 1 takes one byte
                // and 300 takes two, so dataSize is 3. A negative int32 is sign-extended and
                // always takes ten bytes.
                foreach (int element in IdList)
                {
                    dataSize += CodedOutputStream.ComputeInt32SizeNoTag(element);
                }
                size += dataSize;
                // Field 1 with wire type varint gives tag 8, which fits in one byte, so each
                // element costs exactly one tag byte. For {1, 300} the total is 3 + 2 = 5 bytes.
                size += 1 * id_.Count;
            }
            memoizedSerializedSize = size;
            return size;
        }
        
        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) 
        {
            int size = SerializedSize();
            if (id_.Count > 0) 
            {
                foreach (int element in IdList) 
                {
                    // Writes tag 8 followed by the varint for each element. This matches the
                    // one-tag-byte-per-element count made in SerializedSize.
                    output.WriteInt32(1, element);
                }
            }
        }

        /// <summary>
        /// The second parameter is the object being filled, despite its name. It is cast to this
        /// class, so an argument of any other type throws InvalidCastException. Decoded ids are
        /// appended to whatever the instance already holds, and the same instance is returned.
        /// </summary>
        public override PacketDistributed MergeFrom(
            Google.ProtocolBuffers.CodedInputStream input,
            PacketDistributed extensionRegistry) 
        {
            CSGetPetInfo ret = (CSGetPetInfo)extensionRegistry;
            while (true) 
            {
                // ReadTag returns 0 when the input is exhausted. That is the loop's only normal
                // exit; a stream error ends it by exception instead.
                uint tag = input.ReadTag();

                switch (tag) 
                {
                    case 0:
                        return ret;
                    // 8 = (field 1 << 3) | wire type 0 (varint).
                    case 8: 
                    {
                        ret.AddId(input.ReadInt32());
                        continue;
                    }
                    // Unknown fields are consumed and dropped, not retained, so decoding and then
                    // re-encoding loses them. The break leaves only the switch, and the loop then
                    // reads the next tag.
                    default: { input.SkipField(tag); break; }
                }

            }
        }

        /// <summary>
        /// The message declares no required fields, so any instance counts as initialized.
        /// </summary>
        public override bool IsInitialized() 
        {
            return true;
        }
    }
    
    /// <summary>
    /// Carries one optional int64 in field 1. The hasId flag records presence separately from the
    /// value, so an explicitly set Id of 0 is still sent, while an unset one is omitted.
    /// </summary>
    [Serializable]
    public class CSPetCompose : PacketDistributed 
    {
        public const int IdFieldNumber = 1;
        private bool hasId;
        private long id_;
        public bool HasId 
        {
            get { return hasId; }
        }
        public long Id 
        {
            get { return id_; }
            // The property setter goes through SetId, so assigning Id also marks it present and
            // clears the size cache.
            set { SetId(value); }
        }
        
        public void SetId(long value) 
        {
            hasId = true;
            memoizedSerializedSize = -1;
            id_ = value;
        }

        private int memoizedSerializedSize = -1;
        public override int SerializedSize() 
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            if (HasId) 
            {
                // ComputeInt64Size includes the one tag byte. An Id of 300 gives 1 + 2 = 3 bytes;
                // a negative Id gives 1 + 10 = 11 bytes.
                size += CodedOutputStream.ComputeInt64Size(1, Id);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) 
        {
            int size = SerializedSize();
            // An instance with HasId false writes nothing and has a SerializedSize of 0.
            if (HasId) 
            {
                output.WriteInt64(1, Id);
            }
        }

        public override PacketDistributed MergeFrom(
            Google.ProtocolBuffers.CodedInputStream input,
            PacketDistributed extensionRegistry) 
        {
            CSPetCompose ret = (CSPetCompose)extensionRegistry;
            while (true) 
            {
                uint tag = input.ReadTag();

                switch (tag) 
                {
                    case 0:
                        return ret;
                    // If tag 8 occurs more than once, each occurrence overwrites Id, so the last
                    // value in the stream wins.
                    case 8: 
                    {
                        ret.Id = input.ReadInt64();
                        continue;
                    }
                    default: { input.SkipField(tag); break; }
                }

            }
        }

        public override bool IsInitialized() 
        {
            return true;
        }
    }
    
    /// <summary>
    /// Same layout as CSPetCompose: a single optional int64 on tag 8. Bytes produced by either
    /// class therefore decode into the other with the same Id; only the class the caller picks
    /// tells them apart.
    /// </summary>
    [Serializable]
    public class CSPetDecompose : PacketDistributed 
    {
        public const int IdFieldNumber = 1;
        private bool hasId;
        private long id_;
        public bool HasId 
        {
            get { return hasId; }
        }
        public long Id 
        {
            get { return id_; }
            set { SetId(value); }
        }
        
        public void SetId(long value) 
        {
            hasId = true;
            memoizedSerializedSize = -1;
            id_ = value;
        }

        private int memoizedSerializedSize = -1;
        public override int SerializedSize() 
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            if (HasId) 
            {
                size += CodedOutputStream.ComputeInt64Size(1, Id);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) 
        {
            int size = SerializedSize();
            if (HasId) 
            {
                output.WriteInt64(1, Id);
            }
        }

        public override PacketDistributed MergeFrom(
            Google.ProtocolBuffers.CodedInputStream input,
            PacketDistributed extensionRegistry) 
        {
            CSPetDecompose ret = (CSPetDecompose)extensionRegistry;
            while (true) 
            {
                uint tag = input.ReadTag();

                switch (tag) 
                {
                    case 0:
                        return ret;
                    case 8: 
                    {
                        ret.Id = input.ReadInt64();
                        continue;
                    }
                    default: { input.SkipField(tag); break; }
                }

            }
        }

        public override bool IsInitialized() 
        {
            return true;
        }

    }
    
    /// <summary>
    /// Holds an optional int32 result code in field 1 and a repeated PetInfo submessage in field 2.
    /// Its size and validity depend on each PetInfo's own SerializedSize and IsInitialized.
    /// </summary>
    [Serializable]
    public class SCGetPetInfoRet : PacketDistributed 
    {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        public bool HasRetCode 
        {
            get { return hasRetCode; }
        }
        public int RetCode 
        {
            get { return retCode_; }
            set { SetRetCode(value); }
        }
        
        public void SetRetCode(int value) 
        {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public const int PetInfoFieldNumber = 2;
        private readonly PopsicleList<PetInfo> petInfo_ = new PopsicleList<PetInfo>();
        public IList<PetInfo> PetInfoList 
        {
            get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(petInfo_); }
        }
        public int PetInfoCount 
        {
            get { return petInfo_.Count; }
        }
        public PetInfo GetPetInfo(int index) 
        {
            return petInfo_[index];
        }
        public void AddPetInfo(PetInfo value)
        {
            petInfo_.Add(value);
            // Resets only this object's cache. The element's own size is read fresh from
            // element.SerializedSize() the next time this cache is rebuilt.
            memoizedSerializedSize = -1;
        }

        private int memoizedSerializedSize = -1;
        public override int SerializedSize() 
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            if (HasRetCode) 
            {
                // Tag byte plus varint: a RetCode of 0 gives 2 bytes, and a negative code gives
                // 11.
                size += CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            foreach (PetInfo element in PetInfoList) 
            {
                int elementSize = element.SerializedSize();
                // Each element costs one tag byte for field 2, a varint length prefix, and then
                // its body. A 200-byte PetInfo adds 1 + 2 + 200 = 203 bytes, because a length of
                // 200 needs two varint bytes.
                size += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
            }
            memoizedSerializedSize = size;
            return size;
        }
        
        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) 
        {
            int size = SerializedSize();
            if (HasRetCode) 
            {
                output.WriteInt32(1, RetCode);
            }
            foreach (PetInfo element in PetInfoList) 
            {
                // The order must be tag, then length, then body. The reader's ReadMessage uses the
                // length prefix to bound the nested parse, so the prefix must equal the number of
                // bytes element.WriteTo produces.
                output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(
            Google.ProtocolBuffers.CodedInputStream input,
            PacketDistributed extensionRegistry) 
        {
            SCGetPetInfoRet ret = (SCGetPetInfoRet)extensionRegistry;
            while (true) 
            {
                uint tag = input.ReadTag();

                switch (tag) 
                {
                    case 0:
                        return ret;
                    case 8: 
                    {
                        ret.RetCode = input.ReadInt32();
                        continue;
                    }
                    // 18 = (field 2 << 3) | wire type 2 (length-delimited). A fresh PetInfo is
                    // filled by ReadMessage and then appended, so every occurrence of the tag adds
                    // one list entry.
                    case 18: 
                    {
                        PetInfo subBuilder = new PetInfo();
                        input.ReadMessage(subBuilder);
                        ret.AddPetInfo(subBuilder);
                        continue;
                    }
                    default: { input.SkipField(tag); break; }
                }

            }
        }

        /// <summary>
        /// Valid only when every contained PetInfo reports itself initialized. An empty list yields
        /// true.
        /// </summary>
        public override bool IsInitialized() 
        {
            foreach (PetInfo element in PetInfoList) 
            {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    }
    
    /// <summary>
    /// Response that combines two int32 codes (fields 1 and 2), a single PetInfo (field 3), and
    /// repeated ItemInfo (field 4) and AttStruct (field 5) submessages. The scalar fields are
    /// optional, but the PetInfo is always encoded.
    /// </summary>
    [Serializable]
    public class SCPetComposeRet : PacketDistributed 
    {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        public bool HasRetCode 
        {
            get { return hasRetCode; }
        }
        /// <summary>
        /// Read-only alias for RetCode; there is no setter, so writes must go through RetCode or
        /// SetRetCode.
        /// </summary>
        public int result { get { return RetCode; } }
        public int RetCode 
        {
            get { return retCode_; }
            set { SetRetCode(value); }
        }
        
        public void SetRetCode(int value) 
        {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public const int ComposeResultFieldNumber = 2;
        private bool hasComposeResult;
        private int composeResult_;
        public bool HasComposeResult 
        {
            get { return hasComposeResult; }
        }
        public int ComposeResult 
        {
            get { return composeResult_; }
            set { SetComposeResult(value); }
        }
        
        public void SetComposeResult(int value) 
        {
            hasComposeResult = true;
            memoizedSerializedSize = -1;
            composeResult_ = value;
        }

        public const int CurPetInfoFieldNumber = 3;
        private bool hasCurPetInfo;
        /// <summary>
        /// Starts as a fresh PetInfo instead of null, so SerializedSize and WriteTo can always
        /// dereference it even when HasCurPetInfo is false.
        /// </summary>
        private PetInfo curPetInfo_ = new PetInfo();
        public bool HasCurPetInfo 
        {
            get { return hasCurPetInfo; }
        }
        public PetInfo CurPetInfo 
        {
            get { return curPetInfo_; }
            set { SetPetInfo(value); }
        }
        
        /// <summary>
        /// This is the setter behind CurPetInfo, despite its name. It is the only code that sets
        /// hasCurPetInfo.
        /// </summary>
        public void SetPetInfo(PetInfo value) 
        {
            hasCurPetInfo = true;
            memoizedSerializedSize = -1;
            curPetInfo_ = value;
        }

        public const int ItemListFieldNumber = 4;
        private readonly PopsicleList<ItemInfo> itemList_ = new PopsicleList<ItemInfo>();
        public IList<ItemInfo> ItemListList 
        {
            get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(itemList_); }
        }
        public int ItemListCount 
        {
            get { return itemList_.Count; }
        }
        public ItemInfo GetItemList(int index) 
        {
            return itemList_[index];
        }
        public void AddItemList(ItemInfo value)
        {
            itemList_.Add(value);
            memoizedSerializedSize = -1;
        }
        
        public const int AttStructFieldNumber = 5;
        private readonly PopsicleList<AttStruct> attStruct_ = new PopsicleList<AttStruct>();
        /// <summary>
        /// Alias that returns the same read-only view as AttStructList.
        /// </summary>
        public IList<AttStruct> atts { get { return AttStructList; } }
        public IList<AttStruct> AttStructList 
        {
            get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(attStruct_); }
        }
        public int AttStructCount 
        {
            get { return attStruct_.Count; }
        }
        public AttStruct GetAttStruct(int index) 
        {
            return attStruct_[index];
        }
        public void AddAttStruct(AttStruct value)
        {
            attStruct_.Add(value);
            memoizedSerializedSize = -1;
        }

        private int memoizedSerializedSize = -1;
        public override int SerializedSize() 
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            if (HasRetCode) 
            {
                size += CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            if (HasComposeResult) 
            {
                size += CodedOutputStream.ComputeInt32Size(2, ComposeResult);
            }
            // Unlike fields 1 and 2, field 3 is counted regardless of HasCurPetInfo. An untouched
            // instance still sends its default PetInfo; if that object serializes to 0 bytes, the
            // field still adds 1 + 1 + 0 = 2 bytes.
            int curPetInfoSize = CurPetInfo.SerializedSize();
            size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint) curPetInfoSize) + curPetInfoSize;
            foreach (ItemInfo element in ItemListList) 
            {
                int elementSize = element.SerializedSize();
                // Same tag, length and body arithmetic as field 3, repeated once per ItemInfo;
                // ComputeTagSize(4) is one byte.
                size += CodedOutputStream.ComputeTagSize(4) + CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
            }
            foreach (AttStruct element in AttStructList) 
            {
                int elementSize = element.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(5) + CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
            }
            memoizedSerializedSize = size;
            return size;
        }
        
        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) 
        {
            int size = SerializedSize();
            if (HasRetCode) 
            {
                output.WriteInt32(1, RetCode);
            }
            if (HasComposeResult) 
            {
                output.WriteInt32(2, ComposeResult);
            }
            // Written unconditionally, matching the unconditional count at the start of the
            // CurPetInfo part of SerializedSize; these two must stay in sync or the cached size
            // will be wrong.
            output.WriteTag(3, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) CurPetInfo.SerializedSize());
            CurPetInfo.WriteTo(output);
            foreach (ItemInfo element in ItemListList) 
            {
                output.WriteTag(4, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
            foreach (AttStruct element in AttStructList) 
            {
                output.WriteTag(5, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(
            Google.ProtocolBuffers.CodedInputStream input,
            PacketDistributed extensionRegistry) 
        {
            SCPetComposeRet ret = (SCPetComposeRet)extensionRegistry;
            while (true) 
            {
                uint tag = input.ReadTag();

                switch (tag) 
                {
                    case 0:
                        return ret;
                    case 8: 
                    {
                        ret.RetCode = input.ReadInt32();
                        continue;
                    }
                    // 16 = (field 2 << 3) | varint.
                    case 16: 
                    {
                        ret.ComposeResult = input.ReadInt32();
                        continue;
                    }
                    // 26 = field 3, length-delimited. The decoded PetInfo replaces CurPetInfo as a
                    // whole rather than merging into the existing one, so a second occurrence
                    // discards the first.
                    case 26: 
                    {
                        PetInfo subBuilder = new PetInfo();
                        input.ReadMessage(subBuilder);
                        ret.CurPetInfo = subBuilder;
                        continue;
                    }
                    // 34 = field 4, length-delimited; each occurrence appends one ItemInfo.
                    case 34: 
                    {
                        ItemInfo subBuilder = new ItemInfo();
                        input.ReadMessage(subBuilder);
                        ret.AddItemList(subBuilder);
                        continue;
                    }
                    // 42 = field 5, length-delimited; each occurrence appends one AttStruct.
                    case 42: 
                    {
                        AttStruct subBuilder = new AttStruct();
                        input.ReadMessage(subBuilder);
                        ret.AddAttStruct(subBuilder);
                        continue;
                    }
                    default: { input.SkipField(tag); break; }
                }

            }
        }

        public override bool IsInitialized() 
        {
            // CurPetInfo is checked only when its flag is set, even though WriteTo sends it either
            // way.
            if (HasCurPetInfo) 
            {
                if (!CurPetInfo.IsInitialized()) return false;
            }
            foreach (ItemInfo element in ItemListList) 
            {
                if (!element.IsInitialized()) return false;
            }
            foreach (AttStruct element in AttStructList) 
            {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }

    }
    
    /// <summary>
    /// Carries an optional int32 result code in field 1 and repeated ItemInfo submessages in field
    /// 2.
    /// </summary>
    [Serializable]
    public class SCPetDecomposeRet : PacketDistributed 
    {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        public bool HasRetCode 
        {
            get { return hasRetCode; }
        }
        /// <summary>
        /// Read-write alias; assigning it goes through SetRetCode, so it also marks the field
        /// present.
        /// </summary>
        public int result { get { return RetCode; } set { RetCode = value; } }
        public int RetCode 
        {
            get { return retCode_; }
            set { SetRetCode(value); }
        }
        
        public void SetRetCode(int value) 
        {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public const int ItemListFieldNumber = 2;
        private readonly PopsicleList<ItemInfo> itemList_ = new PopsicleList<ItemInfo>();
        /// <summary>
        /// The items and itemsCount aliases expose the same read-only list and count as
        /// ItemListList and ItemListCount.
        /// </summary>
        public IList<ItemInfo> items { get { return ItemListList; } }
        public IList<ItemInfo> ItemListList 
        {
            get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(itemList_); }
        }
        public int itemsCount { get { return ItemListCount; } }
        public int ItemListCount 
        {
            get { return itemList_.Count; }
        }
        public ItemInfo GetItemList(int index) 
        {
            return itemList_[index];
        }
        public void AddItemList(ItemInfo value)
        {
            itemList_.Add(value);
            memoizedSerializedSize = -1;
        }

        private int memoizedSerializedSize = -1;
        public override int SerializedSize() 
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            if (HasRetCode) 
            {
                size += CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            foreach (ItemInfo element in ItemListList) 
            {
                int elementSize = element.SerializedSize();
                // One tag byte, then the varint length, then the body for each ItemInfo. For
                // example, a 5-byte item adds 1 + 1 + 5 = 7 bytes.
                size += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
            }
            memoizedSerializedSize = size;
            return size;
        }
        
        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) 
        {
            int size = SerializedSize();
            if (HasRetCode) 
            {
                output.WriteInt32(1, RetCode);
            }
            foreach (ItemInfo element in ItemListList) 
            {
                output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(
            Google.ProtocolBuffers.CodedInputStream input,
            PacketDistributed extensionRegistry) 
        {
            SCPetDecomposeRet ret = (SCPetDecomposeRet)extensionRegistry;
            while (true) 
            {
                uint tag = input.ReadTag();

                switch (tag) 
                {
                    case 0:
                        return ret;
                    case 8: 
                    {
                        ret.RetCode = input.ReadInt32();
                        continue;
                    }
                    // Here tag 18 carries an ItemInfo, while SCGetPetInfoRet uses the same tag for
                    // a PetInfo. The bytes alone don't identify the nested type; the receiving
                    // class decides it.
                    case 18: 
                    {
                        ItemInfo subBuilder = new ItemInfo();
                        input.ReadMessage(subBuilder);
                        ret.AddItemList(subBuilder);
                        continue;
                    }
                    default: { input.SkipField(tag); break; }
                }

            }
        }

        /// <summary>
        /// True when the list is empty or when every ItemInfo reports itself initialized.
        /// </summary>
        public override bool IsInitialized() 
        {
            foreach (ItemInfo element in ItemListList) 
            {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }

    }

    /// <summary>
    /// Request carrying an ArtifactInfo submessage in field 1 and two optional int32 values, Level
    /// in field 2 and Quality in field 3.
    /// </summary>
    [Serializable]
    public class CSArtifactUpgrade : PacketDistributed 
    {
        public const int ArtifactInfoFieldNumber = 1;
        private bool hasArtifactInfo;
        private ArtifactInfo artifactInfo_ = new ArtifactInfo();
        public bool HasArtifactInfo 
        {
            get { return hasArtifactInfo; }
        }
        /// <summary>
        /// Alias for ArtifactInfo. Its setter routes through SetArtifactInfo, so assigning it marks
        /// the field present.
        /// </summary>
        public ArtifactInfo info { get { return ArtifactInfo; } set { ArtifactInfo = value; } }
        public ArtifactInfo ArtifactInfo 
        {
            get { return artifactInfo_; }
            set { SetArtifactInfo(value); }
        }
        
        public void SetArtifactInfo(ArtifactInfo value) 
        {
            hasArtifactInfo = true;
            memoizedSerializedSize = -1;
            artifactInfo_ = value;
        }

        public const int LevelFieldNumber = 2;
        private bool hasLevel;
        private int level_;
        public bool HasLevel 
        {
            get { return hasLevel; }
        }
        /// <summary>
        /// level and targetLevel are both aliases of Level (field 2). Assigning either calls
        /// SetLevel and sets HasLevel.
        /// </summary>
        public int level { get { return Level; } set { Level = value; } }
        public int targetLevel { get { return Level; } set { Level = value; } }
        public int Level 
        {
            get { return level_; }
            set { SetLevel(value); }
        }
        
        public void SetLevel(int value) 
        {
            hasLevel = true;
            memoizedSerializedSize = -1;
            level_ = value;
        }

        public const int QualityFieldNumber = 3;
        private bool hasQuality;
        private int quality_;
        public bool HasQuality 
        {
            get { return hasQuality; }
        }
        /// <summary>
        /// quality and targetGrade are both aliases of Quality (field 3). Either setter ends in
        /// SetQuality.
        /// </summary>
        public int quality { get { return Quality; } set { Quality = value; } }
        public int targetGrade { get { return Quality; } set { Quality = value; } }
        public int Quality 
        {
            get { return quality_; }
            set { SetQuality(value); }
        }
        
        public void SetQuality(int value) 
        {
            hasQuality = true;
            memoizedSerializedSize = -1;
            quality_ = value;
        }

        private int memoizedSerializedSize = -1;
        public override int SerializedSize() 
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            int artifactInfoSize = ArtifactInfo.SerializedSize();
            // The ArtifactInfo is counted and written whether or not HasArtifactInfo is set, so a
            // default instance is sent when none was assigned. IsInitialized checks it only when
            // the flag is set.
            size += CodedOutputStream.ComputeTagSize(1) + CodedOutputStream.ComputeRawVarint32Size((uint) artifactInfoSize) + artifactInfoSize;
            if (HasLevel) 
            {
                size += CodedOutputStream.ComputeInt32Size(2, Level);
            }
            if (HasQuality) 
            {
                size += CodedOutputStream.ComputeInt32Size(3, Quality);
            }
            memoizedSerializedSize = size;
            return size;
        }
        
        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) 
        {
            int size = SerializedSize();
            // The nested message is written first because fields are emitted in field-number
            // order. It is followed by the optional Level and Quality.
            output.WriteTag(1, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) ArtifactInfo.SerializedSize());
            ArtifactInfo.WriteTo(output);
            if (HasLevel) 
            {
                output.WriteInt32(2, Level);
            }
            if (HasQuality) 
            {
                output.WriteInt32(3, Quality);
            }
        }

        public override PacketDistributed MergeFrom(
            Google.ProtocolBuffers.CodedInputStream input,
            PacketDistributed extensionRegistry) 
        {
            CSArtifactUpgrade ret = (CSArtifactUpgrade)extensionRegistry;
            while (true) 
            {
                uint tag = input.ReadTag();

                switch (tag) 
                {
                    case 0:
                        return ret;
                    // 10 = (field 1 << 3) | length-delimited; the decoded ArtifactInfo replaces
                    // the current one.
                    case 10: 
                    {
                        ArtifactInfo subBuilder = new ArtifactInfo();
                        input.ReadMessage(subBuilder);
                        ret.ArtifactInfo = subBuilder;
                        continue;
                    }
                    case 16: 
                    {
                        ret.Level = input.ReadInt32();
                        continue;
                    }
                    // 24 = (field 3 << 3) | varint.
                    case 24: 
                    {
                        ret.Quality = input.ReadInt32();
                        continue;
                    }
                    default: { input.SkipField(tag); break; }
                }

            }
        }

        public override bool IsInitialized() 
        {
            if (HasArtifactInfo) 
            {
                if (!ArtifactInfo.IsInitialized()) return false;
            }
            return true;
        }
    }
    
    /// <summary>
    /// Request carrying an optional int32 HeroID in field 1 and an optional string Equip in field
    /// 2.
    /// </summary>
    [Serializable]
    public class CSChangeEquip : PacketDistributed 
    {
        public const int HeroIDFieldNumber = 1;
        private bool hasHeroID;
        private int heroID_;
        public bool HasHeroID 
        {
            get { return hasHeroID; }
        }
        /// <summary>
        /// heroid and actorId are both aliases of HeroID; assignments through them set HasHeroID.
        /// </summary>
        public int heroid { get { return HeroID; } set { HeroID = value; } }
        public int actorId { get { return HeroID; } set { HeroID = value; } }
        public int HeroID 
        {
            get { return heroID_; }
            set { SetHeroID(value); }
        }
        
        public void SetHeroID(int value) 
        {
            hasHeroID = true;
            memoizedSerializedSize = -1;
            heroID_ = value;
        }

        public const int EquipFieldNumber = 2;
        private bool hasEquip;
        /// <summary>
        /// Defaults to an empty string so the getter has a value before any set. The field stays
        /// off the wire until SetEquip sets hasEquip.
        /// </summary>
        private string equip_ = string.Empty;
        public bool HasEquip 
        {
            get { return hasEquip; }
        }
        /// <summary>
        /// equips and equipmentids are both aliases of Equip and share its presence flag.
        /// </summary>
        public string equips { get { return Equip; } set { Equip = value; } }
        public string equipmentids { get { return Equip; } set { Equip = value; } }
        public string Equip 
        {
            get { return equip_; }
            set { SetEquip(value); }
        }
        
        public void SetEquip(string value) 
        {
            hasEquip = true;
            memoizedSerializedSize = -1;
            equip_ = value;
        }

        private int memoizedSerializedSize = -1;
        public override int SerializedSize() 
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            if (HasHeroID) 
            {
                size += CodedOutputStream.ComputeInt32Size(1, HeroID);
            }
            if (HasEquip) 
            {
                // ComputeStringSize counts the tag, a varint length and the UTF-8 bytes. "abc"
                // gives 1 + 1 + 3 = 5; non-ASCII characters take more than one byte each.
                size += CodedOutputStream.ComputeStringSize(2, Equip);
            }
            memoizedSerializedSize = size;
            return size;
        }
        
        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) 
        {
            int size = SerializedSize();
            if (HasHeroID) 
            {
                output.WriteInt32(1, HeroID);
            }
            if (HasEquip) 
            {
                output.WriteString(2, Equip);
            }
        }

        public override PacketDistributed MergeFrom(
            Google.ProtocolBuffers.CodedInputStream input,
            PacketDistributed extensionRegistry) 
        {
            CSChangeEquip ret = (CSChangeEquip)extensionRegistry;
            while (true) 
            {
                uint tag = input.ReadTag();

                switch (tag) 
                {
                    case 0:
                        return ret;
                    case 8: 
                    {
                        ret.HeroID = input.ReadInt32();
                        continue;
                    }
                    // 18 = field 2, length-delimited. ReadString reads that many bytes and decodes
                    // them as UTF-8.
                    case 18: 
                    {
                        ret.Equip = input.ReadString();
                        continue;
                    }
                    default: { input.SkipField(tag); break; }
                }

            }
        }

        public override bool IsInitialized() 
        {
            return true;
        }

    }
    
    /// <summary>
    /// Request carrying an optional string Name in field 1 and an optional int32 Icon in field 2.
    /// This is the reverse field order of CSChangeEquip, where the string is field 2.
    /// </summary>
    [Serializable]
    public class CSChangePlayerInfo : PacketDistributed 
    {
        public const int NameFieldNumber = 1;
        private bool hasName;
        private string name_ = string.Empty;
        public bool HasName 
        {
            get { return hasName; }
        }
        /// <summary>
        /// nick_name and PlayerName are both aliases of Name; either setter sets HasName.
        /// </summary>
        public string nick_name { get { return Name; } set { Name = value; } }
        public string PlayerName { get { return Name; } set { Name = value; } }
        public string Name 
        {
            get { return name_; }
            set { SetName(value); }
        }
        
        public void SetName(string value) 
        {
            hasName = true;
            memoizedSerializedSize = -1;
            name_ = value;
        }

        public const int IconFieldNumber = 2;
        private bool hasIcon;
        private int icon_;
        public bool HasIcon 
        {
            get { return hasIcon; }
        }
        /// <summary>
        /// PlayerHeadID and head are both aliases of Icon and share HasIcon.
        /// </summary>
        public int PlayerHeadID { get { return Icon; } set { Icon = value; } }
        public int head { get { return Icon; } set { Icon = value; } }
        public int Icon 
        {
            get { return icon_; }
            set { SetIcon(value); }
        }
        
        public void SetIcon(int value) 
        {
            hasIcon = true;
            memoizedSerializedSize = -1;
            icon_ = value;
        }

        private int memoizedSerializedSize = -1;
        public override int SerializedSize() 
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            if (HasName) 
            {
                // The string field is counted first because WriteTo emits it first as field 1.
                size += CodedOutputStream.ComputeStringSize(1, Name);
            }
            if (HasIcon) 
            {
                size += CodedOutputStream.ComputeInt32Size(2, Icon);
            }
            memoizedSerializedSize = size;
            return size;
        }
        
        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) 
        {
            int size = SerializedSize();
            if (HasName) 
            {
                output.WriteString(1, Name);
            }
            if (HasIcon) 
            {
                output.WriteInt32(2, Icon);
            }
        }

        public override PacketDistributed MergeFrom(
            Google.ProtocolBuffers.CodedInputStream input,
            PacketDistributed extensionRegistry) 
        {
            CSChangePlayerInfo ret = (CSChangePlayerInfo)extensionRegistry;
            while (true) 
            {
                uint tag = input.ReadTag();

                switch (tag) 
                {
                    case 0:
                        return ret;
                    // 10 = field 1, length-delimited, which is how a string field is encoded.
                    case 10: 
                    {
                        ret.Name = input.ReadString();
                        continue;
                    }
                    // 16 = field 2, varint, decoded into Icon.
                    case 16: 
                    {
                        ret.Icon = input.ReadInt32();
                        continue;
                    }
                    default: { input.SkipField(tag); break; }
                }

            }
        }

        public override bool IsInitialized() 
        {
            return true;
        }

    }
    
    /// <summary>
    /// Request carrying two optional int32 values: Citta in field 1 and Lev in field 2.
    /// </summary>
    [Serializable]
    public class CSCittaUpgrade : PacketDistributed 
    {
        public const int CittaFieldNumber = 1;
        private bool hasCitta;
        private int citta_;
        public bool HasCitta 
        {
            get { return hasCitta; }
        }
        public int Citta 
        {
            get { return citta_; }
            set { SetCitta(value); }
        }
        
        public void SetCitta(int value) 
        {
            hasCitta = true;
            memoizedSerializedSize = -1;
            citta_ = value;
        }

        public const int LevFieldNumber = 2;
        private bool hasLev;
        private int lev_;
        public bool HasLev 
        {
            get { return hasLev; }
        }
        public int Lev 
        {
            get { return lev_; }
            // Lev's setter calls SetLevel, the only method that sets hasLev.
            set { SetLevel(value); }
        }
        
        public void SetLevel(int value) 
        {
            hasLev = true;
            memoizedSerializedSize = -1;
            lev_ = value;
        }

        private int memoizedSerializedSize = -1;
        public override int SerializedSize() 
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            if (HasCitta) 
            {
                size += CodedOutputStream.ComputeInt32Size(1, Citta);
            }
            if (HasLev) 
            {
                // A Lev of 0 set explicitly still costs 2 bytes, because presence, not the value,
                // decides whether it is written.
                size += CodedOutputStream.ComputeInt32Size(2, Lev);
            }
            memoizedSerializedSize = size;
            return size;
        }
        
        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) 
        {
            int size = SerializedSize();
            if (HasCitta) 
            {
                output.WriteInt32(1, Citta);
            }
            if (HasLev) 
            {
                output.WriteInt32(2, Lev);
            }
        }

        public override PacketDistributed MergeFrom(
            Google.ProtocolBuffers.CodedInputStream input,
            PacketDistributed extensionRegistry) 
        {
            CSCittaUpgrade ret = (CSCittaUpgrade)extensionRegistry;
            while (true) 
            {
                uint tag = input.ReadTag();

                switch (tag) 
                {
                    case 0:
                        return ret;
                    case 8: 
                    {
                        ret.Citta = input.ReadInt32();
                        continue;
                    }
                    // 16 = field 2, varint, stored through Lev and thus through SetLevel.
                    case 16: 
                    {
                        ret.Lev = input.ReadInt32();
                        continue;
                    }
                    default: { input.SkipField(tag); break; }
                }

            }
        }

        public override bool IsInitialized() 
        {
            return true;
        }

    }
  
    /// <summary>
    /// Request carrying an optional int32 RegionID in field 1 and two optional strings, PlayerName
    /// in field 2 and Token in field 3.
    /// </summary>
    [Serializable]
    public class CSEnterGame : PacketDistributed 
    {
        public const int RegionIDFieldNumber = 1;
        private bool hasRegionID;
        private int regionID_;
        public bool HasRegionID 
        {
            get { return hasRegionID; }
        }
        /// <summary>
        /// Alias for RegionID; assignment marks it present through SetRegionID.
        /// </summary>
        public int regionId { get { return RegionID; } set { RegionID = value; } }
        public int RegionID 
        {
            get { return regionID_; }
            set { SetRegionID(value); }
        }
        
        public void SetRegionID(int value) 
        {
            hasRegionID = true;
            memoizedSerializedSize = -1;
            regionID_ = value;
        }

        public const int PlayerNameFieldNumber = 2;
        private bool hasPlayerName;
        private string playerName_ = string.Empty;
        public bool HasPlayerName 
        {
            get { return hasPlayerName; }
        }
        /// <summary>
        /// Alias for PlayerName; it shares HasPlayerName with the main property.
        /// </summary>
        public string name { get { return PlayerName; } set { PlayerName = value; } }
        public string PlayerName 
        {
            get { return playerName_; }
            set { SetPlayerName(value); }
        }
        
        public void SetPlayerName(string value) 
        {
            hasPlayerName = true;
            memoizedSerializedSize = -1;
            playerName_ = value;
        }

        public const int TokenFieldNumber = 3;
        private bool hasToken;
        /// <summary>
        /// Like the other strings, it defaults to empty, and the HasToken flag alone decides
        /// whether it is sent.
        /// </summary>
        private string token_ = string.Empty;
        public bool HasToken 
        {
            get { return hasToken; }
        }
        public string Token 
        {
            get { return token_; }
            set { SetToken(value); }
        }
        
        public void SetToken(string value) 
        {
            hasToken = true;
            memoizedSerializedSize = -1;
            token_ = value;
        }

        private int memoizedSerializedSize = -1;
        public override int SerializedSize() 
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            if (HasRegionID) 
            {
                size += CodedOutputStream.ComputeInt32Size(1, RegionID);
            }
            if (HasPlayerName) 
            {
                size += CodedOutputStream.ComputeStringSize(2, PlayerName);
            }
            if (HasToken) 
            {
                // Tag byte, length varint and UTF-8 bytes. A 32-character ASCII token adds 1 + 1 +
                // 32 = 34 bytes.
                size += CodedOutputStream.ComputeStringSize(3, Token);
            }
            memoizedSerializedSize = size;
            return size;
        }
        
        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) 
        {
            int size = SerializedSize();
            if (HasRegionID) 
            {
                output.WriteInt32(1, RegionID);
            }
            if (HasPlayerName) 
            {
                output.WriteString(2, PlayerName);
            }
            if (HasToken) 
            {
                output.WriteString(3, Token);
            }
        }

        public override PacketDistributed MergeFrom(
            Google.ProtocolBuffers.CodedInputStream input,
            PacketDistributed extensionRegistry) 
        {
            CSEnterGame ret = (CSEnterGame)extensionRegistry;
            while (true) 
            {
                uint tag = input.ReadTag();

                switch (tag) 
                {
                    case 0:
                        return ret;
                    case 8: 
                    {
                        ret.RegionID = input.ReadInt32();
                        continue;
                    }
                    case 18: 
                    {
                        ret.PlayerName = input.ReadString();
                        continue;
                    }
                    // 26 = field 3, length-delimited, decoded as a UTF-8 string into Token.
                    case 26: 
                    {
                        ret.Token = input.ReadString();
                        continue;
                    }
                    default: { input.SkipField(tag); break; }
                }

            }
        }

        public override bool IsInitialized() 
        {
            return true;
        }

    }
	
    /// <summary>
    /// A message with no fields: its encoded form is zero bytes, and MergeFrom skips every tag it
    /// meets until the input ends, so any input decodes to an unchanged instance.
    /// </summary>
    [Serializable]
    public class CSGetArtifact : PacketDistributed 
    {
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() 
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            // With no fields the size is always 0, cached on the first call.
            memoizedSerializedSize = size;
            return size;
        }
        
        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) 
        {
            int size = SerializedSize();
        }

        public override PacketDistributed MergeFrom(
            Google.ProtocolBuffers.CodedInputStream input,
            PacketDistributed extensionRegistry) 
        {
            CSGetArtifact ret = (CSGetArtifact)extensionRegistry;
            while (true) 
            {
                uint tag = input.ReadTag();

                switch (tag) 
                {
                    case 0:
                        return ret;
                    // Every non-zero tag is consumed and discarded; the loop ends only at tag 0.
                    default: { input.SkipField(tag); break; }
                }

            }
        }

        public override bool IsInitialized() 
        {
            return true;
        }
    }
    
    /// <summary>
    /// Field-less message like CSGetArtifact: SerializedSize is 0, WriteTo emits no bytes, and
    /// MergeFrom discards everything up to the end tag.
    /// </summary>
    [Serializable]
    public class CSGetDownloadReward : PacketDistributed 
    {
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() 
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            memoizedSerializedSize = size;
            return size;
        }
        
        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) 
        {
            int size = SerializedSize();
        }

        public override PacketDistributed MergeFrom(
            Google.ProtocolBuffers.CodedInputStream input,
            PacketDistributed extensionRegistry) 
        {
            CSGetDownloadReward ret = (CSGetDownloadReward)extensionRegistry;
            while (true) 
            {
                uint tag = input.ReadTag();

                switch (tag) 
                {
                    case 0:
                        return ret;
                    // Any field sent to this class is skipped, so extra data from a sender using a
                    // wider definition is ignored rather than rejected.
                    default: { input.SkipField(tag); break; }
                }

            }
        }

        public override bool IsInitialized() 
        {
            return true;
        }
    }
}
}
