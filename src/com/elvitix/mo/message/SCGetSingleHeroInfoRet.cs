/*
 * Holds a server reply with a result code, one embedded HeroInfo and a repeated list of
 * EquipmentInfo, in protobuf wire format. MergeFrom routes field 1 to RetCode, field 2 to HeroInfo
 * and each field-3 record to AddEquipList. SerializedSize and WriteTo walk the fields in that same
 * order: the code only when set, the hero always, then each equipment entry. All mutators clear
 * the shared size cache. IsInitialized checks the hero only when it is present, and checks each
 * equipment entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.calravel.botsrv.match.core.bot.message;

using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
    [Serializable]
    public class SCGetSingleHeroInfoRet: PacketDistributed {
        public SCGetSingleHeroInfoRet() { }

        public const int RETCODE_FIELD_NUMBER = 1;
        /// <summary>
        /// Field 1 is counted and written only once this is true.
        /// </summary>
        private bool hasRetCode;
        private int retCode_ = 0;

        public const int HEROINFO_FIELD_NUMBER = 2;
        private bool hasHeroInfo;
        /// <summary>
        /// Starts as a fresh instance and is encoded even when HasHeroInfo is false.
        /// </summary>
        private HeroInfo heroInfo_ = new HeroInfo();

        public const int EQUIPLIST_FIELD_NUMBER = 3;
        /// <summary>
        /// Equipment entries are written in insertion order; duplicates are allowed.
        /// </summary>
        private PopsicleList<EquipmentInfo> equipList_ = new PopsicleList<EquipmentInfo>();
        /// <summary>
        /// -1 means not computed; SetRetCode, SetHeroInfo and AddEquipList reset it.
        /// </summary>
        private int memoizedSerializedSize = -1;

        #region hasRetCode, retCode
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        /// <summary>
        /// Read-write alias of RetCode.
        /// </summary>
        public int reply { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value)
        {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public bool HasHeroInfo {
            get { return hasHeroInfo; }
        }
        public HeroInfo heroInfo { get { return HeroInfo; } set { HeroInfo = value; } }
        public HeroInfo HeroInfo {
            get { return heroInfo_; }
            set { SetHeroInfo(value); }
        }

        public void SetHeroInfo(HeroInfo value) {
            hasHeroInfo = true;
            memoizedSerializedSize = -1;
            heroInfo_ = value;
        }
        public IList<EquipmentInfo> EquipListList {
            // A read-only view, so AddEquipList is the way to add entries and keep the size cache
            // correct.
            get { return Lists.AsReadOnly(equipList_); }
        }

        /// <summary>
        /// Alias of EquipListCount.
        /// </summary>
        public int equipCount { get { return EquipListCount; } }
        public int EquipListCount {
            get { return equipList_.Count; }
        }
        /// <summary>
        /// Valid indexes are 0 to EquipListCount - 1.
        /// </summary>
        public EquipmentInfo GetEquipList(int index) {
            return equipList_[index];
        }

        public void AddEquipList(EquipmentInfo value) {
            equipList_.Add(value);
            memoizedSerializedSize = -1;
        }
        #endregion

        #region added serialize
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)
                return size;

            size = 0;
            if (HasRetCode) {
                size += CodedOutputStream.ComputeInt32Size(SCGetSingleHeroInfoRet.RETCODE_FIELD_NUMBER, RetCode);
            }
            // Counted without checking HasHeroInfo; a 50-byte hero costs 1 + 1 + 50 = 52.
            size += CodedOutputStream.ComputeTagSize(SCGetSingleHeroInfoRet.HEROINFO_FIELD_NUMBER) + CodedOutputStream.ComputeRawVarint32Size((uint)HeroInfo.SerializedSize()) + HeroInfo.SerializedSize();
            // Each entry adds a tag byte, its length varint and its body; with entries of 10 and
            // 150 bytes this is 12 + 153 = 165.
            foreach (EquipmentInfo element in EquipListList) {
                int blobSerializedSize = element.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(SCGetSingleHeroInfoRet.EQUIPLIST_FIELD_NUMBER)
                           + CodedOutputStream.ComputeRawVarint32Size((uint)blobSerializedSize)
                           + blobSerializedSize;
            }
            // Changes made inside HeroInfo or an entry after this point do not clear the cache.
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(CodedOutputStream output) {
            // Fills the cache; the write order below must stay the same as the counting order in
            // SerializedSize.
            int tmp = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(SCGetSingleHeroInfoRet.RETCODE_FIELD_NUMBER, RetCode);
            }
            output.WriteTag(SCGetSingleHeroInfoRet.HEROINFO_FIELD_NUMBER, WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)HeroInfo.SerializedSize());
            HeroInfo.WriteTo(output);
            foreach (EquipmentInfo element in EquipListList) {
                output.WriteTag(SCGetSingleHeroInfoRet.EQUIPLIST_FIELD_NUMBER, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }
        #endregion

        #region MergeFrom
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed packet) {
            SCGetSingleHeroInfoRet builder = (SCGetSingleHeroInfoRet)packet;
            uint tag;
            while (true) {
                // 8 is field 1 as a varint, 18 is field 2 length-delimited, 26 is field 3
                // length-delimited, and 0 ends the loop.
                tag = input.ReadTag();
                switch (tag) {
                    case 0:
                    return builder;
                    case 8: {
                        builder.RetCode = input.ReadInt32();
                        break;
                    }
                    case 18: {
                        HeroInfo subMessage = new HeroInfo();
                        input.ReadMessage(subMessage);
                        // A repeated field 2 overwrites the earlier hero, so the last one wins.
                        builder.HeroInfo = subMessage;
                        break;
                    }
                    case 26: {
                        EquipmentInfo subMessage = new EquipmentInfo();
                        input.ReadMessage(subMessage);
                        // Appended to any entries already in the packet.
                        builder.AddEquipList(subMessage);
                        break;
                    }
                    // Unknown tags are read past and discarded.
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        #endregion

        public override bool IsInitialized() {
            //  just for messages:
            if (HasHeroInfo) {
                if (!HeroInfo.IsInitialized()) return false;
            }
            // Any entry that is not initialized fails the packet.
            foreach (EquipmentInfo element in EquipListList) {
                if (!element.IsInitialized()) return false;
            }

            return true;
        }
    }
}
