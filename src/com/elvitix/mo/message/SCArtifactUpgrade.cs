/*
 * Holds a reply that carries an int result code, one ArtifactInfo, and three repeated lists of
 * AttStruct, ItemInfo and SDataStruct entries, and converts it to and from the protocol buffer
 * wire format. Setters and Add methods record presence and clear the cached size. SerializedSize
 * sums the size of each field and caches the total. WriteTo writes fields 1 to 5 in number order,
 * using the nested sizes as length prefixes. MergeFrom reads tags until end of input and routes
 * each value through the same setters and Add methods. IsInitialized reports false if any nested
 * message that is present reports itself incomplete.
 */
namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public class SCArtifactUpgrade : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        private bool hasArtifactInfo;
        /// <summary>
        /// Starts as an empty instance rather than null, so SerializedSize and WriteTo have a
        /// message to encode before SetArtifactInfo runs; hasArtifactInfo stays false until a
        /// setter runs.
        /// </summary>
        private ArtifactInfo artifactInfo_ = new ArtifactInfo();
        /// <summary>
        /// Repeated field 3. Entries are kept in arrival order and are only ever appended, through
        /// AddPlayerAtt.
        /// </summary>
        private Google.ProtocolBuffers.Collections.PopsicleList<AttStruct> playerAtts_ = new Google.ProtocolBuffers.Collections.PopsicleList<AttStruct>();
        public const int ArtifactInfoFieldNumber = 2;
        public const int PlayerAttsFieldNumber = 3;
        private Google.ProtocolBuffers.Collections.PopsicleList<ItemInfo> itemInfoList_ = new Google.ProtocolBuffers.Collections.PopsicleList<ItemInfo>();
        public const int ItemInfoListFieldNumber = 4;
        private Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> sDatas_ = new Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct>();
        public const int SDatasFieldNumber = 5;
        /// <summary>
        /// Cached encoded size; -1 means not yet computed. The setters and Add methods reset it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public SCArtifactUpgrade() {
        }

        public bool HasRetCode {
            get { return this.hasRetCode; }
        }

        /// <summary>
        /// Alias that reads and writes the same value as RetCode, so setting it also marks the
        /// field present.
        /// </summary>
        public int retCode { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        /// <summary>
        /// Marks the field present even when value is 0, so an explicitly set zero result code is
        /// still written by WriteTo.
        /// </summary>
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public bool HasArtifactInfo {
            get { return this.hasArtifactInfo; }
        }

        public ArtifactInfo artifact { get { return ArtifactInfo; } set { ArtifactInfo = value; } }
        public ArtifactInfo ArtifactInfo {
            get { return artifactInfo_; }
            set { SetArtifactInfo(value); }
        }

        /// <summary>
        /// Stores the reference as given and replaces any earlier message rather than merging into
        /// it. Callers should pass a non-null message, because SerializedSize and WriteTo call into
        /// it unconditionally.
        /// </summary>
        public void SetArtifactInfo(ArtifactInfo value) {
            hasArtifactInfo = true;
            memoizedSerializedSize = -1;
            artifactInfo_ = value;
        }

        public System.Collections.Generic.IList<AttStruct> attrs { get { return PlayerAttsList; } }
        public System.Collections.Generic.IList<AttStruct> PlayerAttsList {
            // Returns a read-only wrapper over the backing list. Appends must go through
            // AddPlayerAtt so that the cached size is reset.
            get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly<AttStruct>(this.playerAtts_); }
        }

        public int attrCount { get { return PlayerAttsCount; } }
        public int PlayerAttsCount {
            get { return playerAtts_.Count; }
        }

        /// <summary>
        /// The index must lie in 0..PlayerAttsCount-1; the list indexer throws for anything else.
        /// </summary>
        public AttStruct GetPlayerAtt(int index) {
            return playerAtts_[index];
        }

        public void AddPlayerAtt(AttStruct value) {
            playerAtts_.Add(value);
            memoizedSerializedSize = -1;
        }

        public System.Collections.Generic.IList<ItemInfo> items { get { return ItemInfoListList; } }
        public System.Collections.Generic.IList<ItemInfo> ItemInfoListList {
            get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly<ItemInfo>(this.itemInfoList_); }
        }

        public int itemCount { get { return ItemInfoListCount; } }
        public int ItemInfoListCount {
            get { return itemInfoList_.Count; }
        }

        public ItemInfo GetItemInfoList(int index) {
            return itemInfoList_[index];
        }

        public void AddItemInfoList(ItemInfo value) {
            itemInfoList_.Add(value);
            memoizedSerializedSize = -1;
        }

        public System.Collections.Generic.IList<SDataStruct> taskDatas { get { return SDatasList; } }
        public System.Collections.Generic.IList<SDataStruct> SDatasList {
            get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly<SDataStruct>(this.sDatas_); }
        }

        public int SDatasCount {
            get { return sDatas_.Count; }
        }

        public SDataStruct GetSDatas(int index) {
            return sDatas_[index];
        }

        public void AddSDatas(SDataStruct value) {
            sDatas_.Add(value);
            memoizedSerializedSize = -1;
        }

        /// <summary>
        /// Returns the cached total when one is available. Otherwise it sums each field's tag,
        /// length prefix and payload and caches the result. For example, a RetCode of 5 costs 2
        /// bytes (a 1-byte tag plus a 1-byte varint), while a negative code costs 11, because
        /// negative int32 values encode as 10-byte varints.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasRetCode) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            {
                // Field 2 is counted whether or not HasArtifactInfo is set. An empty ArtifactInfo
                // of size 0 still adds 2 bytes: one for the tag and one for the zero length.
                int msgSize = ArtifactInfo.SerializedSize();
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            // Each list entry is a separate length-delimited record. An entry of 300 bytes adds 1
            // tag byte, 2 length bytes and 300 payload bytes, 303 in all.
            foreach (AttStruct element in PlayerAttsList) {
                int msgSize = element.SerializedSize();
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            foreach (ItemInfo element in ItemInfoListList) {
                int msgSize = element.SerializedSize();
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(4) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            foreach (SDataStruct element in SDatasList) {
                int msgSize = element.SerializedSize();
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(5) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
            // Fills the size cache before any bytes go out; the nested lengths written below come
            // from each child's own SerializedSize.
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            // Written unconditionally, which matches the size computation, so the bytes written
            // agree with SerializedSize.
            output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) ArtifactInfo.SerializedSize());
            ArtifactInfo.WriteTo(output);
            // Lists are written in field order 3, 4, 5, and each list keeps its element order.
            foreach (AttStruct element in PlayerAttsList) {
                output.WriteTag(3, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
            foreach (ItemInfo element in ItemInfoListList) {
                output.WriteTag(4, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
            foreach (SDataStruct element in SDatasList) {
                output.WriteTag(5, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            // The second argument is the object being filled and is the one returned at the end. A
            // PacketDistributed of any other type makes this cast throw InvalidCastException.
            SCArtifactUpgrade thisRef = (SCArtifactUpgrade) extensionRegistry;
            while (true) {
                // A tag is the field number shifted left three bits, combined with the wire type.
                // So 8 is field 1 as a varint, and 18, 26, 34 and 42 are fields 2 to 5 as
                // length-delimited data. ReadTag returns 0 at end of input, which ends the loop.
                uint tag = input.ReadTag();
                switch (tag) {
                case 0: {
                    return thisRef;
                }
                default: {
                    // Unknown field numbers, and known numbers arriving with a different wire
                    // type, are read past and dropped.
                    input.SkipField(tag);
                    break;
                }
                case 8: {
                    thisRef.RetCode = input.ReadInt32();
                    break;
                }
                case 18: {
                    // A fresh message replaces any ArtifactInfo already held, so if field 2
                    // appears more than once in the input, only the last occurrence is kept.
                    ArtifactInfo subMessage = new ArtifactInfo();
                    input.ReadMessage(subMessage);
                    thisRef.ArtifactInfo = subMessage;
                    break;
                }
                case 26: {
                    // Repeated entries are appended, so merging into an object that already holds
                    // entries extends its lists instead of replacing them.
                    AttStruct subMessage = new AttStruct();
                    input.ReadMessage(subMessage);
                    thisRef.AddPlayerAtt(subMessage);
                    break;
                }
                case 34: {
                    ItemInfo subMessage = new ItemInfo();
                    input.ReadMessage(subMessage);
                    thisRef.AddItemInfoList(subMessage);
                    break;
                }
                case 42: {
                    SDataStruct subMessage = new SDataStruct();
                    input.ReadMessage(subMessage);
                    thisRef.AddSDatas(subMessage);
                    break;
                }
                }
            }
        }

        public override bool IsInitialized() {
            // The artifact is checked only when it has been set. List entries are checked one by
            // one, and the first incomplete one ends the scan with false.
            if (HasArtifactInfo && !ArtifactInfo.IsInitialized()) {
                return false;
            }
            foreach (AttStruct element in PlayerAttsList) {
                if (!element.IsInitialized()) {
                    return false;
                }
            }
            foreach (ItemInfo element in ItemInfoListList) {
                if (!element.IsInitialized()) {
                    return false;
                }
            }
            foreach (SDataStruct element in SDatasList) {
                if (!element.IsInitialized()) {
                    return false;
                }
            }
            return true;
        }
    }
}
