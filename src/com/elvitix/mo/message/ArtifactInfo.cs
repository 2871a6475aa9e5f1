/*
 * Carries an item record of five optional int32 fields and encodes or decodes it in the protocol
 * buffer wire format. Fields 1 to 3 go through setters that raise a presence flag and clear the
 * cached size. Fields 4 and 5 have their own flags, raised by the exp and star setters or set
 * directly by MergeFrom. SerializedSize and WriteTo visit the same present fields in field-number
 * order, and MergeFrom fills a given instance from a stream until its end.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using System;
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
    /// <summary>
    /// 神器信息
    /// </summary>
    [global::System.Serializable]
    public class ArtifactInfo : PacketDistributed
    {
        #region Field numbers

        public const int IdFieldNumber = 1;
        public const int QualityFieldNumber = 2;
        public const int LevelFieldNumber = 3;
        #endregion

        private bool hasId;
        private int id_;
        private bool hasQuality;
        private int quality_;
        private bool hasLevel;
        private int level_;
        /// <summary>
        /// Setting a field resets this cached value.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public ArtifactInfo() { }

        /// <summary>
        /// 神器id
        /// </summary>
        public bool HasId
        {
            get { return hasId; }
        }
        /// <summary>
        /// These eight properties all read and write the single Id field, so they are not separate
        /// values. Setting any one of them overwrites the others and marks field 1 present.
        /// </summary>
        public int artifactId { get { return Id; } set { Id = value; } }
        public int id { get { return Id; } set { Id = value; } }
        public int mArtifactId { get { return Id; } set { Id = value; } }
        public int ArtifactBinID { get { return Id; } set { Id = value; } }
        public int proto { get { return Id; } set { Id = value; } }
        public int Type { get { return Id; } set { Id = value; } }
        public int instanceId { get { return Id; } set { Id = value; } }
        public int ArtifactID { get { return Id; } set { Id = value; } }
        public int Id
        {
            get { return id_; }
            set { SetId(value); }
        }
        public void SetId(int value)
        {
            hasId = true;
            memoizedSerializedSize = -1;
            id_ = value;
        }
        /// <summary>
        /// 品质
        /// </summary>
        public bool HasQuality
        {
            get { return hasQuality; }
        }
        /// <summary>
        /// The four properties here share Quality (field 2) in the same way. The four before Level
        /// below likewise share field 3.
        /// </summary>
        public int quality { get { return Quality; } set { Quality = value; } }
        public int ArtifactQuality { get { return Quality; } set { Quality = value; } }
        public int mIndex { get { return Quality; } set { Quality = value; } }
        public int grade { get { return Quality; } set { Quality = value; } }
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
        /// <summary>
        /// 等级
        /// </summary>
        public bool HasLevel
        {
            get { return hasLevel; }
        }
        public int level { get { return Level; } set { Level = value; } }
        public int artifactLevel { get { return Level; } set { Level = value; } }
        public int ArtifactLevel { get { return Level; } set { Level = value; } }
        public int mLevel { get { return Level; } set { Level = value; } }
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
        private bool hasExp_;
        private int exp_;
        /// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
        public int exp { get { return exp_; } set { hasExp_ = true; exp_ = value; memoizedSerializedSize = -1; } }
        private bool hasStar_;
        private int star_;
        /// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
        public int star { get { return star_; } set { hasStar_ = true; star_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// Example: Id 300 takes one tag byte plus two varint bytes, because 300 needs 9 bits,
        /// giving 3 in all. A negative int32 is sign-extended to ten varint bytes, so a Level of -1
        /// costs 11.
        /// </summary>
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasId)
            {
                size += pb::CodedOutputStream.ComputeInt32Size(1, Id);
            }
            if (HasQuality)
            {
                size += pb::CodedOutputStream.ComputeInt32Size(2, Quality);
            }
            if (HasLevel)
            {
                size += pb::CodedOutputStream.ComputeInt32Size(3, Level);
            }
            // Fields 4 and 5 are counted only through their own flags. A value of 0 that was
            // explicitly set still counts: a tag plus a one-byte varint, 2 bytes.
            if (hasExp_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, exp_);
            if (hasStar_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, star_);
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(pb::CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasId)
            {
                output.WriteInt32(1, Id);
            }
            if (HasQuality)
            {
                output.WriteInt32(2, Quality);
            }
            if (HasLevel)
            {
                output.WriteInt32(3, Level);
            }
            if (hasExp_) output.WriteInt32(4, exp_);
            if (hasStar_) output.WriteInt32(5, star_);
        }

        public override global::PacketDistributed MergeFrom(pb::CodedInputStream input, global::PacketDistributed p)
        {
            global::com.elvitix.mo.message.ArtifactInfo result = (global::com.elvitix.mo.message.ArtifactInfo)p;
            // Cases 32 and 40 assign the backing fields directly and so bypass the setters' cache
            // reset. Clearing the cache first keeps a size computed before the merge from being
            // reused after it.
            result.memoizedSerializedSize = -1;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                        {
                            return result;
                        }
                    default:
                        {
                            input.SkipField(tag);
                            break;
                        }
                    // 8, 16 and 24 are fields 1 to 3 with wire type 0 (varint), and 32 and 40
                    // below are fields 4 and 5. A field seen twice keeps its last value.
                    case 8:
                        {
                            result.Id = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            result.Quality = input.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            result.Level = input.ReadInt32();
                            break;
                        }
                    case 32: { result.hasExp_ = true; result.exp_ = input.ReadInt32(); break; }
                    case 40: { result.hasStar_ = true; result.star_ = input.ReadInt32(); break; }
                }
            }
        }

        /// <summary>
        /// No field is required, so even an empty record reports true.
        /// </summary>
        public override bool IsInitialized()
        {
            return true;
        }
    }

}
