/*
 * Carries an optional 32-bit RetCode as field 1 and an ArtifactInfo message as field 2, and
 * converts them to and from protocol buffer wire format. Both setters mark their field present and
 * clear the cache that SerializedSize fills. artifactInfo_ starts as a new ArtifactInfo, and field
 * 2 is sized and written whether or not HasArtifactInfo is set. MergeFrom reads into a
 * caller-supplied instance, building a new ArtifactInfo for each field-2 entry. IsInitialized
 * checks only an assigned ArtifactInfo.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using proto = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
[Serializable]
public class SCUnlockArtifact : PacketDistributed {
    #region Fields

    public const int RetCodeFieldNumber = 1;
    public const int ArtifactInfoFieldNumber = 2;
    #endregion

    bool hasRetCode;int retCode_ = 0;
    
    /// <summary>
    /// Starting from a new ArtifactInfo keeps ArtifactInfo non-null for the field-2 steps, which
    /// run whether or not HasArtifactInfo is set.
    /// </summary>
    bool hasArtifactInfo;ArtifactInfo artifactInfo_ = new ArtifactInfo();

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

    public bool HasArtifactInfo
    {
        get { return hasArtifactInfo;}
    }
    public ArtifactInfo ArtifactInfo
    {
        get { return artifactInfo_;}
        set { SetArtifactInfo(value); }
    }
    public void SetArtifactInfo(ArtifactInfo value) {
        hasArtifactInfo = true;
        memoizedSerializedSize = -1;
        artifactInfo_ = value;
    }


    #endregion

    /// <summary>
    /// Cached once computed. Changes to RetCode or ArtifactInfo reset the cached total.
    /// </summary>
    public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) return size;

                size = 0;
                if (HasRetCode) {
                    size += proto::CodedOutputStream.ComputeInt32Size(1, RetCode);
                }
                int messageSizeArtifactInfo = ArtifactInfo.SerializedSize();
                // An 8-byte ArtifactInfo adds 1 + 1 + 8 = 10; with RetCode 0 set, the total is 2 +
                // 10 = 12.
                size += proto::CodedOutputStream.ComputeTagSize(2) + proto::CodedOutputStream.ComputeRawVarint32Size((uint) messageSizeArtifactInfo) + messageSizeArtifactInfo;
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo (proto::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            } 
            output.WriteTag (2, proto::WireFormat.WireType.LengthDelimited);
            // The length prefix is recomputed from ArtifactInfo and has to equal the bytes its
            // WriteTo emits next.
            output.WriteRawVarint32 ((uint)ArtifactInfo.SerializedSize());
            ArtifactInfo.WriteTo (output);
        }


        public override PacketDistributed MergeFrom(CodedInputStream input ,PacketDistributed extensionRegistry) {
            SCUnlockArtifact other = (SCUnlockArtifact)extensionRegistry;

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
                    case 18:
                        {
                            ArtifactInfo subBuilder = new ArtifactInfo();
                            input.ReadMessage(subBuilder);
                            // Field 2 replaces ArtifactInfo with a freshly read object, and an
                            // earlier one is dropped.
                            other.ArtifactInfo = subBuilder;
                            break;
                        }
                    default: { input.SkipField(kindString); break; }
                }
            }
        }

        public override bool IsInitialized() {

            // RetCode is not required; only an assigned ArtifactInfo is checked.
            if(HasArtifactInfo)if (!ArtifactInfo.IsInitialized()) return false;
            return true;
        }
    }

}
