/*
 * Carries a response holding an optional int32 return code and a repeated list of SDataStruct
 * sub-messages, in the protocol buffer wire format. Entries are appended one at a time through
 * AddSData, which clears the cached size. The list is exposed only as a read-only view, a count
 * and an indexer. Each entry is written as a length-delimited field 2 whose length prefix comes
 * from the entry's own SerializedSize. MergeFrom decodes a fresh entry for each occurrence of
 * field 2 and appends it.
 */
using com.elvitix.mo.message;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using System;
using System.Collections;
using System.Collections.Generic;
using pb = global::Google.ProtocolBuffers;
namespace com.elvitix.mo.message
{
    /// <summary>
    /// 取数据返回消息
    /// </summary>
    [global::System.Serializable]
    public class SCGetDataByName : PacketDistributed
    {
        #region Field numbers

        public const int RetCodeFieldNumber = 1;
        public const int SDataFieldNumber = 2;

        #endregion

        private bool hasRetCode;
        private int retCode_;
        /// <summary>
        /// The list keeps insertion order and keeps duplicates. That order is how entries are
        /// written and read back.
        /// </summary>
        private PopsicleList<SDataStruct> sData_ = new PopsicleList<SDataStruct>();

        /// <summary>
        /// The cached size, with -1 meaning not yet computed. Adding data clears the cache.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public SCGetDataByName()
        {
        }

        /// <summary>
        /// 返回码
        /// </summary>
        public bool HasRetCode
        {
            get { return hasRetCode; }
        }
        public int RetCode
        {
            get { return retCode_; }
            set { SetRetCode(value); }
        }
        public void SetRetCode(int value)
        {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        /// <summary>
        ///数据内容
        /// </summary>
        public IList<SDataStruct> SDataList
        {
            // The view cannot be modified, so AddSData is the only way to grow the list and keep
            // the size cache in step.
            get { return Lists.AsReadOnly(sData_); }
        }
        public int SDataCount
        {
            get { return sData_.Count; }
        }
        public SDataStruct GetSData(int index)
        {
            return sData_[index];
        }
        public void AddSData(SDataStruct value)
        {
            sData_.Add(value);
            memoizedSerializedSize = -1;
        }

        /// <summary>
        /// Each entry costs a tag, a length varint and its body. A 10-byte body gives 1 + 1 + 10 =
        /// 12, and a 200-byte body gives 1 + 2 + 200 = 203. Only SetRetCode and AddSData clear the
        /// cache, so edits made inside an entry after adding it do not reset it.
        /// </summary>
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            if (HasRetCode)
            {
                size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            foreach (SDataStruct element in SDataList)
            {
                int messageSize = element.SerializedSize();
                size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSize) + messageSize;
            }

            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(pb::CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasRetCode)
            {
                output.WriteInt32(1, RetCode);
            }
            foreach (SDataStruct element in SDataList)
            {
                // The tag comes first, then the length prefix and then the body. The reader relies
                // on the prefix to know where this entry ends and the next tag begins.
                output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override global::PacketDistributed MergeFrom(pb::CodedInputStream input, global::PacketDistributed p)
        {
            com.elvitix.mo.message.SCGetDataByName result = (com.elvitix.mo.message.SCGetDataByName)p;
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
                            // An unknown tag has its value skipped.
                            input.SkipField(tag);
                            break;
                        }
                    case 8:
                        {
                            result.RetCode = input.ReadInt32();
                            break;
                        }
                    // 18 is field 2, length-delimited. ReadMessage reads the prefix and decodes
                    // that many bytes into the new entry. Because entries are appended, merging
                    // into an instance that already holds entries keeps them.
                    case 18:
                        {
                            global::com.elvitix.mo.message.SDataStruct subMessage = new global::com.elvitix.mo.message.SDataStruct();
                            input.ReadMessage(subMessage);
                            result.AddSData(subMessage);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// The message has no required field of its own, so it is complete only if every entry is.
        /// An empty list reports true, and the first incomplete entry returns false.
        /// </summary>
        public override bool IsInitialized()
        {
            foreach (SDataStruct element in SDataList)
            {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    }

}
