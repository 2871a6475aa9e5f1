/*
 * Carries one optional 32-bit integer, ArtifactId, as protocol buffer field 1 and converts it to
 * and from wire format. Assigning ArtifactId calls SetRetCode, which stores the value, marks it
 * present and clears the cached size. SerializedSize then recomputes, and WriteTo writes the field
 * only when it is present. MergeFrom fills a caller-supplied instance from tags until the input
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
public class SCDelArtifact : PacketDistributed {
    #region Fields

    public const int ArtifactIdFieldNumber = 1;
    #endregion

    bool hasArtifactId;int artifactId_ = 0;

    int memoizedSerializedSize = -1;
    
    #region Members / Methods

    public bool HasArtifactId
    {
        get { return hasArtifactId;}
    }
    public int ArtifactId
    {
        get { return artifactId_;}
        set { SetRetCode(value); }
    }
    /// <summary>
    /// Stores into artifactId_ and hasArtifactId; the ArtifactId setter routes here.
    /// </summary>
    public void SetRetCode(int value) {
        hasArtifactId = true;
        memoizedSerializedSize = -1;
        artifactId_ = value;
    }


    #endregion

    /// <summary>
    /// Cached after the first call. Changing ArtifactId resets it.
    /// </summary>
    public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) return size;

                size = 0;
                if (HasArtifactId) {
                    size += proto::CodedOutputStream.ComputeInt32Size(1, ArtifactId);
                }
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo (proto::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasArtifactId) {
                output.WriteInt32(1, ArtifactId);
            } 
        }


        public override PacketDistributed MergeFrom(CodedInputStream input ,PacketDistributed extensionRegistry) {
            SCDelArtifact other = (SCDelArtifact)extensionRegistry;

            while (true) {
                uint kindString = input.ReadTag();
                
                switch (kindString) {
                    // ReadTag yields 0 at the end of the input, which ends the loop and hands back
                    // the filled instance.
                    case 0:
                        {
                            return other;
                        }
                    case 8:
                        {
                            // A repeated field-1 tag overwrites the earlier value, so the last one
                            // in the input wins.
                            other.ArtifactId = input.ReadInt32();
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
