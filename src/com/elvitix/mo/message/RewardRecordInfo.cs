/*
 * Holds one record with three optional fields: a 64-bit Time (field 1), an int32 Type (field 2)
 * and a string Content (field 3). Each field has its own presence flag set by its setter, and all
 * three setters clear the one shared size cache. SerializedSize and WriteTo handle the fields in
 * number order and skip any whose flag is unset. MergeFrom routes every decoded value through the
 * same setters, so decoded fields count as present.
 */
using Google.ProtocolBuffers;
using System;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class RewardRecordInfo : PacketDistributed
    {
        public const int TimeFieldNumber = 1;
        public const int TypeFieldNumber = 2;
        public const int ContentFieldNumber = 3;

      #region Time
      private bool hasTime;
      /// <summary>
      /// Stored as a plain long. The code attaches no unit or epoch to it.
      /// </summary>
      private long time_;
      public bool HasTime
      {
          get { return hasTime; }
      }
      /// <summary>
      /// 奖励时间
      /// </summary>
      public long recordTime { get { return Time; } set { Time = value; } }
      public long Time
      {
          get { return time_; }
          set { SetTime(value); }
      }
      /// <summary>
      /// 奖励时间
      /// </summary>
      public void SetTime(long value)
      {
          hasTime = true;
          memoizedSerializedSize = -1;
          time_ = value;
      }
      #endregion

      #region Type
      private bool hasType;
      private int type_;
      public bool HasType
      {
          get { return hasType; }
      }
      /// <summary>
      /// 发放奖励类型
      /// </summary>
      public int type { get { return Type; } set { Type = value; } }
      public int Type
      {
          get { return type_; }
          set { SetType(value); }
      }
      /// <summary>
      /// 发放奖励类型
      /// </summary>
      public void SetType(int value)
      {
          hasType = true;
          memoizedSerializedSize = -1;
          type_ = value;
      }
      #endregion

      #region Content
      private bool hasContent;
      /// <summary>
      /// Starts as the empty string, so Content reads "" before any assignment. HasContent still
      /// reports false until a setter runs.
      /// </summary>
      private string content_ = string.Empty;
      public bool HasContent
      {
          get { return hasContent; }
      }
      /// <summary>
      /// 奖励内容
      /// </summary>
      public string dwRewardData { get { return Content; } set { Content = value; } }
      /// <summary>
      /// recordJson and dwRewardData both read and write Content.
      /// </summary>
      public string recordJson { get { return Content; } set { Content = value; } }
      public string Content
      {
          get { return content_; }
          set { SetContent(value); }
      }
      /// <summary>
      /// 奖励内容
      /// </summary>
      public void SetContent(string value)
      {
          hasContent = true;
          memoizedSerializedSize = -1;
          content_ = value;
      }
      #endregion

        int memoizedSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1)
            {
                return size;
            }
            size = 0;
            if (HasTime)
            {
                // An int64 varint takes up to 10 bytes. A Time of 1000 needs 2, so with its tag
                // the field costs 3 bytes.
                size += CodedOutputStream.ComputeInt64Size(1, Time);
            }

            if (HasType)
            {
                size += CodedOutputStream.ComputeInt32Size(2, Type);
            }

            if (HasContent)
            {
                // Counts the tag, the length varint and the UTF-8 bytes, so a Content of "abc"
                // gives 1 + 1 + 3 = 5.
                size += CodedOutputStream.ComputeStringSize(3, Content);
            }

            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasTime)
            {
                output.WriteInt64(1, Time);
            }

            if (HasType)
            {
                output.WriteInt32(2, Type);
            }

            if (HasContent)
            {
                output.WriteString(3, Content);
            }
        }
        /// <summary>
        /// If a field occurs more than once in the input, each occurrence overwrites the previous
        /// one, so the last value wins.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed target)
        {
            RewardRecordInfo result = (RewardRecordInfo) target;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                    {
                        return result;
                    }
                    case 8:
                    {
                        result.Time = input.ReadInt64();
                        break;
                    }
                    // Tag 16 is field 2 as a varint. Tag 26 below is field 3, length-delimited, as
                    // strings are.
                    case 16:
                    {
                        result.Type = input.ReadInt32();
                        break;
                    }
                    case 26:
                    {
                        result.Content = input.ReadString();
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// None of the three fields is required, so any record, even an empty one, is complete.
        /// </summary>
        public override bool IsInitialized()
        {
            return true;
        }
    }
}
