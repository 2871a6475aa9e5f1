/*
 * Holds a server reply with a result code and one embedded EquipmentInfo, in protobuf wire format.
 * MergeFrom fills an instance from a stream. SerializedSize counts and caches the byte total, and
 * WriteTo emits the same fields in the same order. Setters mark their field present and clear the
 * size cache. The embedded message is counted and written even when HasEquipInfo is false; in that
 * case the instance created at construction is sent.
 */
using System;
using com.calravel.botsrv.match.core.bot.message;

using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
    [Serializable]
    public class SCGetEquipInfoRet: PacketDistributed {
        public SCGetEquipInfoRet() { }

        public const int RETCODE_FIELD_NUMBER = 1;
        private bool hasRetCode;
        private int retCode_ = 0;

        public const int EQUIPINFO_FIELD_NUMBER = 2;
        private bool hasEquipInfo;
        /// <summary>
        /// Starts as a fresh instance, so EquipInfo is not null unless a caller assigns null.
        /// </summary>
        private EquipmentInfo equipInfo_ = new EquipmentInfo();

        /// <summary>
        /// -1 marks the size as not yet computed.
        /// </summary>
        private int memoizedSerializedSize = -1;

        #region hasRetCode, retCode
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        /// <summary>
        /// Read-write alias of RetCode; assigning through it also marks the code present.
        /// </summary>
        public int Error { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public bool HasEquipInfo {
            get { return hasEquipInfo; }
        }
        public EquipmentInfo equipInfo { get { return EquipInfo; } set { EquipInfo = value; } }
        public EquipmentInfo EquipInfo {
            get { return equipInfo_; }
            set { SetEquipInfo(value); }
        }

        public void SetEquipInfo(EquipmentInfo value) {
            hasEquipInfo = true;
            memoizedSerializedSize = -1;
            equipInfo_ = value;
        }
        #endregion

        #region added serialize
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)
                return size;

            size = 0;
            if (HasRetCode) {
                size += CodedOutputStream.ComputeInt32Size(SCGetEquipInfoRet.RETCODE_FIELD_NUMBER, RetCode);
            }
            // The cached total includes this body size; a later change made inside EquipInfo
            // itself does not clear the cache, only SetEquipInfo does.
            int blobSerializedSize = EquipInfo.SerializedSize();
            // Field 2 is length-delimited, so a 40-byte body costs 1 tag byte + 1 length byte + 40
            // = 42.
            size += CodedOutputStream.ComputeTagSize(SCGetEquipInfoRet.EQUIPINFO_FIELD_NUMBER) 
                + CodedOutputStream.ComputeRawVarint32Size((uint)blobSerializedSize)
                + blobSerializedSize;

            memoizedSerializedSize = size;

            return size;
        }

        public override void WriteTo(CodedOutputStream output) {
            int tmp = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(SCGetEquipInfoRet.RETCODE_FIELD_NUMBER, RetCode);
            }
            // Written without checking HasEquipInfo, matching SerializedSize, which counts it the
            // same way.
            output.WriteTag(SCGetEquipInfoRet.EQUIPINFO_FIELD_NUMBER, WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)EquipInfo.SerializedSize());
            EquipInfo.WriteTo(output);
        }
        #endregion

        #region MergeFrom
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed packet) {
            SCGetEquipInfoRet builder = (SCGetEquipInfoRet)packet;
            uint tag;
            while (true) {
                // Tag 8 is field 1 as a varint and 18 is field 2 length-delimited; 0 means the
                // stream has ended and the filled packet is returned.
                tag = input.ReadTag();
                switch (tag) {
                    case 0:
                        return builder;
                    case 8: {
                            builder.RetCode = input.ReadInt32();
                            break;
                        }
                    case 18: {
                            // build EquipmentInfo in stream
                            EquipmentInfo subMessage = new EquipmentInfo();

                            input.ReadMessage(subMessage);
                            // If field 2 appears more than once, each occurrence replaces the
                            // previous one, so the last wins.
                            builder.EquipInfo = subMessage;
                            break;
                        }
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        #endregion

        public override bool IsInitialized() {
            //  just for messages:
            if (HasEquipInfo) {
                // An EquipInfo that was never set is not checked.
                if (!EquipInfo.IsInitialized()) return false;
            }
            return true;
        }
    }
}
