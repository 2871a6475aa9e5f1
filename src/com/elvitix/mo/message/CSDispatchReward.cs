/*
 * Holds a list of 32-bit integer ids and converts it to and from the protocol buffer wire format,
 * with each id written as its own field-1 varint entry. AddIds appends and clears the cached size,
 * SerializedSize recomputes the size on demand, and WriteTo emits the entries in list order.
 * MergeFrom appends every field-1 value it reads onto the instance it is given.
 */
namespace com.elvitix.mo.message {
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  #region Netline
    [global::System.Serializable]
    public class CSDispatchReward : PacketDistributed {
        public const int IdsFieldNumber = 1;

        /// <summary>
        /// Grows only through AddIds, which keeps the size cache in step; IdsList returns a
        /// read-only view of this list.
        /// </summary>
        private Google.ProtocolBuffers.Collections.PopsicleList<int> ids_ = new Google.ProtocolBuffers.Collections.PopsicleList<int> ();

        /// <summary>
        /// -1 means not yet computed; SerializedSize returns any other value as is.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public CSDispatchReward() {
            }

        public System.Collections.Generic.IList<int> IdsList {
            get {return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(ids_);}
        }

        public int IdsCount {
            get {return ids_.Count;}
        }

        public int GetIds(int index) {
            return ids_[index];
        }

        public void AddIds(int value) {
            ids_.Add(value);
            memoizedSerializedSize = -1;
        }

        public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) {
                    return size;
                }

                size = 0;
                {
                    // Each id costs one tag byte plus its varint. For ids {1, 300}, dataSize is 1
                    // + 2 = 3 and the tags add 2, giving 5. A negative id takes 10 value bytes.
                    int dataSize = 0;
                    foreach (int element in IdsList) {
                        dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
                    }
                    size += dataSize;
                    size += 1 * IdsList.Count;
                }
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (IdsList.Count > 0) {
                foreach (int element in IdsList) {
                    output.WriteInt32(1, element);
                }
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _res)
        {
            CSDispatchReward res = (CSDispatchReward) _res;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0:
                        {
                            return res;
                        }
                    default:
                        {
                            input.SkipField(tag);
                            break;
                        }
                    case 8: {
                        // Each tag-8 value is appended to what res already holds, so reading
                        // several entries adds them all rather than replacing any.
                        res.AddIds (input.ReadInt32 ());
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
