/*
 * Defines three messages: SCGetSysInfo, a reply with a return code and a repeated list of
 * SysInfoMsg entries; ServerRegister, holding one server id; and ServerHeartBeat, which has no
 * fields. All three use the same cached size, presence-guarded writes and a tag-dispatch MergeFrom
 * loop whose default branch calls SkipField. In SCGetSysInfo each list entry is written as its own
 * length-delimited field 2, and decoding appends every such entry in arrival order.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using UModule.Net;
using com.elvitix.mo.message;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class SCGetSysInfo : PacketDistributed
    {

        public const int RET_CODE_FIELD_NUMBER = 1;
        private bool hasRetCode;
        private int retCode_ = 0;
        public bool HasRetCode
        {
            get { return hasRetCode; }
        }
        public int result { get { return RetCode; } }
        public int RetCode
        {
            get { return retCode_; }
            set { SetRetCode(value); }
        }
        public void SetRetCode(int value)
        {
            hasRetCode = true;
            mSerializedSize = -1;
            retCode_ = value;
        }

        public const int SYSINFOS_FIELD_NUMBER = 2;
        /// <summary>
        /// Entries are kept in arrival order, and this class offers no way to remove them, so the
        /// list only grows through AddSysInfos.
        /// </summary>
        private PopsicleList<SysInfoMsg> sysInfos_ = new PopsicleList<SysInfoMsg>();
        public IList<SysInfoMsg> SysInfosList
        {
            // Callers get a read-only view, so additions have to go through AddSysInfos, which
            // also resets the cached size.
            get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(sysInfos_); }
        }
        public int sysInfosCount { get { return SysInfosCount; } }
        public int SysInfosCount
        {
            get { return sysInfos_.Count; }
        }
        /// <summary>
        /// The index must lie between 0 and SysInfosCount - 1; the list indexer throws otherwise.
        /// </summary>
        public SysInfoMsg GetSysInfos(int index)
        {
            return sysInfos_[index];
        }
        /// <summary>
        /// The repeated field has no presence flag: an empty list simply writes nothing for field
        /// 2.
        /// </summary>
        public void AddSysInfos(SysInfoMsg value)
        {
            sysInfos_.Add(value);
            mSerializedSize = -1;
        }


        private int mSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = mSerializedSize;
            if (size != -1)
                return size;

            size = 0;
            if (HasRetCode)
            {
                size += CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            {
                // Each entry costs a tag byte, a length varint and its body, so entries of 3 and
                // 200 bytes add 1+1+3 and 1+2+200, 208 bytes in all; an entry changed after this
                // runs does not reset this parent's cache.
                foreach (SysInfoMsg element in SysInfosList)
                {
                    int msgSize = element.SerializedSize();
                    size += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint)msgSize) + msgSize;
                }
            }

            mSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasRetCode)
            {
                output.WriteInt32(1, RetCode);
            }
            {
                // Writes entries in list order, each as tag, length and body, so the output length
                // matches SerializedSize as long as no entry changed in between.
                foreach (SysInfoMsg element in SysInfosList)
                {
                    output.WriteTag(2, WireFormat.WireType.LengthDelimited);
                    output.WriteRawVarint32((uint)element.SerializedSize());
                    element.WriteTo(output);
                }
            }
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry)
        {
            SCGetSysInfo obj = (SCGetSysInfo)extensionRegistry;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                        {
                            return obj;
                        }
                    default:
                        {
                            // Unrecognised fields in the input are consumed by SkipField and
                            // ignored.
                            input.SkipField(tag);
                            break;
                        }
                    case 8:
                        {
                            obj.RetCode = input.ReadInt32();
                            break;
                        }
                    // Tag 18 is field 2 with wire type 2; each occurrence appends one entry, so
                    // three such fields give a SysInfosCount of 3.
                    case 18:
                        {
                            SysInfoMsg subMsg = new SysInfoMsg();
                            input.ReadMessage(subMsg);
                            obj.AddSysInfos(subMsg);
                            break;
                        }
                }
            }
        }
        public override bool IsInitialized()
        {
            foreach (SysInfoMsg element in SysInfosList)
            {
                // SysInfoMsg.IsInitialized returns true, so this returns true for any list,
                // including an empty one.
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    }
}

namespace com.elvitix.mo.message
{
    [Serializable]
    public class ServerRegister : PacketDistributed
    {

        public const int SERVERID_FIELD_NUMBER = 1;
        private bool hasServerID;
        private int serverID_ = 0;
        public bool HasServerID
        {
            get { return hasServerID; }
        }
        public int ServerID
        {
            get { return serverID_; }
            set { SetServerID(value); }
        }
        /// <summary>
        /// The setter marks the id present and clears the cache, so an explicit 0 is still written.
        /// </summary>
        public void SetServerID(int value)
        {
            hasServerID = true;
            mSerializedSize = -1;
            serverID_ = value;
        }

        private int mSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = mSerializedSize;
            if (size != -1)
                return size;

            size = 0;
            if (HasServerID)
            {
                // A server id of 7 costs 2 bytes: one tag byte and one value byte.
                size += CodedOutputStream.ComputeInt32Size(1, ServerID);
            }

            mSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasServerID)
            {
                output.WriteInt32(1, ServerID);
            }
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry)
        {
            ServerRegister obj = (ServerRegister)extensionRegistry;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                        {
                            return obj;
                        }
                    default:
                        {
                            input.SkipField(tag);
                            break;
                        }
                    // Tag 8 is field 1 encoded as a varint.
                    case 8:
                        {
                            obj.ServerID = input.ReadInt32();
                            break;
                        }
                }
            }
        }
        public override bool IsInitialized()
        {
            return true;
        }
    }
}

namespace com.elvitix.mo.message
{
    [Serializable]
    public class ServerHeartBeat : PacketDistributed
    {

        /// <summary>
        /// There are no fields, so SerializedSize is always 0 and WriteTo writes nothing.
        /// </summary>
        private int mSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = mSerializedSize;
            if (size != -1)
                return size;

            size = 0;


            mSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            int size = SerializedSize();
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry)
        {
            ServerHeartBeat obj = (ServerHeartBeat)extensionRegistry;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                        {
                            return obj;
                        }
                    default:
                        {
                            // Every tag before the end marker is skipped, so a heartbeat that
                            // carries fields still decodes to an empty object.
                            input.SkipField(tag);
                            break;
                        }
                }
            }
        }
        public override bool IsInitialized()
        {
            return true;
        }
    }
}
