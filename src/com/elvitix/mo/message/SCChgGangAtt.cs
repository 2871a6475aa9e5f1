/*
 * Carries one optional 32-bit integer, RetCode, as protocol buffer field 1 and moves it to and
 * from the wire format. Setting RetCode goes through SetRetCode, which marks the field present and
 * clears the cached size. SerializedSize fills that cache, and WriteTo writes the field only when
 * it is present. MergeFrom reads tags into an instance passed in by the caller until the input
 * ends.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using proto = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class SCChgGangAtt : PacketDistributed {
        #region Fields

        public const int RetCodeFieldNumber = 1;
        #endregion

        /// <summary>
        /// hasRetCode tells an assigned zero apart from the default zero, so an explicit 0 is still
        /// written.
        /// </summary>
        bool hasRetCode;int retCode_ = 0;

        int memoizedSerializedSize = -1;
    
    #region Members / Methods

    public bool HasRetCode
    {
        get { return hasRetCode;}
    }
        public int RetCode
        {
            get { return retCode_;}
            set { SetRetCode(value); }
        }
    public void SetRetCode(int value) {
        hasRetCode = true;
        memoizedSerializedSize = -1;
        retCode_ = value;
    }


    #endregion

    /// <summary>
    /// Computes the size once and caches it. Setting RetCode clears the cache.
    /// </summary>
    public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) return size;

                size = 0;
                if (HasRetCode) {
                    // The cost is a tag byte plus a varint: RetCode 5 gives 1 + 1 = 2 bytes, 300
                    // gives 1 + 2 = 3, and any negative value gives 1 + 10 = 11.
                    size += proto::CodedOutputStream.ComputeInt32Size(1, RetCode);
                }
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo (proto::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            } 
        }


        public override PacketDistributed MergeFrom(CodedInputStream input ,PacketDistributed extensionRegistry) {
            // The second argument is the target to fill and must be an SCChgGangAtt, or the cast
            // throws.
            SCChgGangAtt other = (SCChgGangAtt)extensionRegistry;

            while (true) {
                uint kindString = input.ReadTag();
                
                switch (kindString) {
                    case 0:
                        {
                            return other;
                        }
                    case 8:
                        {
                            other.RetCode = input.ReadInt32();
                            break;
                        }
                    default: { input.SkipField(kindString); break; }
                }
            }
        }

        public override bool IsInitialized() {
            return true;
        }
    }

}
