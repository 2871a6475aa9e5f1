/*
 * Carries a required 32-bit RetCode as protocol buffer field 1 and converts it to and from wire
 * format. SetRetCode, reached also through the RetCode setter, marks presence and clears the
 * cached size. SerializedSize caches the total, and WriteTo omits the field until it is set.
 * MergeFrom fills a caller-supplied instance, and IsInitialized is false until RetCode has been
 * set.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using proto = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
[Serializable]
public class SCResetBeast : PacketDistributed {
    #region Fields

    public const int RetCodeFieldNumber = 1;
    #endregion

    bool hasRetCode;int retCode_ = 0;

    /// <summary>
    /// -1 means not yet computed; the first SerializedSize call stores the total here.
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
            SCResetBeast other = (SCResetBeast)extensionRegistry;

            while (true) {
                uint kindString = input.ReadTag();
                
                switch (kindString) {
                    case 0:
                        {
                            return other;
                        }
                    // Tag 8 is field 1 with wire type 0 (varint): (1 << 3) | 0.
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
            // An input with no field 1 leaves the instance uninitialized even though MergeFrom
            // returned normally.
            if(!hasRetCode)return false;
            return true;
        }
    }

}
