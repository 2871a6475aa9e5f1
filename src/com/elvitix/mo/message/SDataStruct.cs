/*
 * Carries a name-value pair: DataName as string field 1 and Value as int32 field 2, with varName
 * and val as second names for them. Both setters record presence and clear the cached size.
 * IsInitialized requires both fields. RewardMsg.IsInitialized reports false when any of its field
 * 7 entries fails this check.
 */
using Google.ProtocolBuffers;
using System;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class SDataStruct : PacketDistributed
    {
        public const int DataNameFieldNumber = 1;
        public const int ValueFieldNumber = 2;

      #region DataName
      private bool hasDataName;
      /// <summary>
      /// Defaults to "", but presence is tracked separately. An unset name is therefore not
      /// written, even though the getter returns "".
      /// </summary>
      private string dataName_ = string.Empty;
      public bool HasDataName
      {
          get { return hasDataName; }
      }
      /// <summary>
      /// varName is another name for DataName and goes through SetDataName.
      /// </summary>
      public string varName { get { return DataName; } set { DataName = value; } }
      public string DataName
      {
          get { return dataName_; }
          set { SetDataName(value); }
      }
      public void SetDataName(string value)
      {
          hasDataName = true;
          memoizedSerializedSize = -1;
          dataName_ = value;
      }
      #endregion

      #region Value
      private bool hasValue;
      private int value_;
      public bool HasValue
      {
          get { return hasValue; }
      }
      /// <summary>
      /// val is another name for Value and goes through SetValue.
      /// </summary>
      public int val { get { return Value; } set { Value = value; } }
      public int Value
      {
          get { return value_; }
          set { SetValue(value); }
      }
      public void SetValue(int value)
      {
          hasValue = true;
          memoizedSerializedSize = -1;
          value_ = value;
      }
      #endregion

        /// <summary>
        /// Cached on the first call. Setting a field resets the cached size.
        /// </summary>
        int memoizedSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1)
            {
                return size;
            }
            size = 0;
            if (HasDataName)
            {
                // Counts the tag, the length varint and the UTF-8 bytes, so a four-character ASCII
                // name costs 1 + 1 + 4 = 6.
                size += CodedOutputStream.ComputeStringSize(1, DataName);
            }

            if (HasValue)
            {
                // A Value of 1 costs 2 bytes. A negative Value costs 11, because int32 negatives
                // are sign-extended to ten varint bytes.
                size += CodedOutputStream.ComputeInt32Size(2, Value);
            }

            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasDataName)
            {
                output.WriteString(1, DataName);
            }

            if (HasValue)
            {
                output.WriteInt32(2, Value);
            }
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed target)
        {
            SDataStruct result = (SDataStruct) target;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                    {
                        return result;
                    }
                    // Tag 10 is field 1, length-delimited. Tag 16 below is field 2 as a varint.
                    case 10:
                    {
                        result.DataName = input.ReadString();
                        break;
                    }
                    case 16:
                    {
                        result.Value = input.ReadInt32();
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        public override bool IsInitialized()
        {
            // Checks the flags, not the contents, so a DataName set to "" and a Value set to 0
            // still pass.
            if (!hasDataName)
            {
                return false;
            }

            if (!hasValue)
            {
                return false;
            }

            return true;
        }
    }
}
