/*
 * Carries a 32-bit RetCode as protocol buffer field 1 and converts it to and from wire format,
 * treating it as required. SetRetCode marks the field present and clears the size cache that
 * SerializedSize fills. WriteTo writes the field only when it is present. MergeFrom reads into a
 * caller-supplied instance, and IsInitialized reports false until RetCode has been set.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using proto = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class SCDoDailyReward : PacketDistributed {
        #region Fields

        public const int RetCodeFieldNumber = 1;
        #endregion

        bool hasRetCode;int retCode_ = 0;

        /// <summary>
        /// -1 marks a size not yet computed; the value is kept after a SerializedSize call until a
        /// setter resets it.
        /// </summary>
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

    public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) return size;

                size = 0;
                if (HasRetCode) {
                    // For example, RetCode 1 takes a one-byte tag plus a one-byte varint, 2 bytes
                    // in all.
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
            SCDoDailyReward other = (SCDoDailyReward)extensionRegistry;

            while (true) {
                // Any tag other than 0 or 8 is passed to SkipField, so fields this type does not
                // know are read past and dropped.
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
            // Only presence is checked; any value, including 0, counts once set.
            if(!hasRetCode)return false;
            return true;
        }
    }

}
