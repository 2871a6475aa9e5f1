/*
 * Holds a reply with an optional int result code and a list of ArtifactInfo messages, encoded as
 * protocol buffer field 1 and repeated field 2. Entries are appended through AddArtifactInfo,
 * which clears the cached size, and are exposed as a read-only view. WriteTo emits one
 * length-delimited record per entry in list order. MergeFrom rebuilds the list by appending each
 * record it reads.
 */
namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public class SCGetArtifact : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        private Google.ProtocolBuffers.Collections.PopsicleList<ArtifactInfo> artifactInfo_ = new Google.ProtocolBuffers.Collections.PopsicleList<ArtifactInfo>();
        /// <summary>
        /// Cached encoded size, -1 until first computed; AddArtifactInfo resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public const int ArtifactInfoFieldNumber = 2;
        public SCGetArtifact() {
        }

        public bool HasRetCode {
            get { return this.hasRetCode; }
        }

        /// <summary>
        /// Alias for RetCode.
        /// </summary>
        public int retCode { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public System.Collections.Generic.IList<ArtifactInfo> artifacts { get { return ArtifactInfoList; } }
        /// <summary>
        /// Wraps the backing list as read-only, and artifacts returns the same view. Additions must
        /// go through AddArtifactInfo.
        /// </summary>
        public System.Collections.Generic.IList<ArtifactInfo> ArtifactInfoList {
            get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly<ArtifactInfo>(this.artifactInfo_); }
        }

        public int artifactCount { get { return ArtifactInfoCount; } }
        public int ArtifactInfoCount {
            get { return artifactInfo_.Count; }
        }

        /// <summary>
        /// The index must lie in 0..ArtifactInfoCount-1.
        /// </summary>
        public ArtifactInfo GetArtifactInfo(int index) {
            return artifactInfo_[index];
        }

        public void AddArtifactInfo(ArtifactInfo value) {
            artifactInfo_.Add(value);
            memoizedSerializedSize = -1;
        }

        /// <summary>
        /// With no entries and no code the total is 0, which is cached like any other value. Each
        /// entry of size n adds 1 tag byte, the varint length of n, and n.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasRetCode) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            foreach (ArtifactInfo element in ArtifactInfoList) {
                int msgSize = element.SerializedSize();
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            // Each element's length prefix comes from its own SerializedSize, so the prefix
            // matches the payload that follows it.
            foreach (ArtifactInfo element in ArtifactInfoList) {
                output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            SCGetArtifact thisRef = (SCGetArtifact) extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                case 0: {
                    return thisRef;
                }
                default: {
                    input.SkipField(tag);
                    break;
                }
                case 8: {
                    thisRef.RetCode = input.ReadInt32();
                    break;
                }
                // Tag 18 is field 2 as length-delimited data. Each occurrence becomes a new entry
                // appended after any existing ones.
                case 18: {
                    ArtifactInfo subMessage = new ArtifactInfo();
                    input.ReadMessage(subMessage);
                    thisRef.AddArtifactInfo(subMessage);
                    break;
                }
                }
            }
        }

        public override bool IsInitialized() {
            // The result code is not required. Only the entries are checked, and the first
            // incomplete one returns false.
            foreach (ArtifactInfo element in ArtifactInfoList) {
                if (!element.IsInitialized()) {
                    return false;
                }
            }
            return true;
        }
    }
}
