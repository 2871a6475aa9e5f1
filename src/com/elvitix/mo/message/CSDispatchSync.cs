/*
 * Represents a message with no fields. Its serialized size is always zero and WriteTo writes
 * nothing; MergeFrom reads the input only to skip it.
 */
namespace com.elvitix.mo.message {
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  #region Netline
    [global::System.Serializable]
    public class CSDispatchSync : PacketDistributed {
        /// <summary>
        /// Set to 0 on the first SerializedSize call; the class has no setters, so nothing resets
        /// it.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public CSDispatchSync() {
            }

        public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) {
                    return size;
                }

                size = 0;
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _res)
        {
            // The cast throws InvalidCastException unless _res is a CSDispatchSync. Nothing that
            // is read changes res, which is returned as passed in.
            CSDispatchSync res = (CSDispatchSync) _res;
            while (true) {
                uint tag = input.ReadTag();
                // Any nonzero tag is ignored and its payload skipped by default; only tag 0 or the
                // end of input ends the loop.
                switch (tag) {
                    case 0:
                        {
                            return res;
                        }
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        public override bool IsInitialized() {
            return true;
         }
    }
    #endregion
}
