/*
 * Encodes a reply as a protocol buffer message: a result code (field 1), two raw byte blobs
 * (fields 2 and 3) and two repeated lists of nested messages (fields 4 and 5). Setters and the Add
 * methods mark data present and clear the cached byte count, which SerializedSize recomputes on
 * demand. WriteTo writes only the scalar fields that are present, then every list entry, in
 * field-number order. MergeFrom fills the builder it is handed from a tag stream, and
 * IsInitialized checks only the nested entries. Lowercase properties expose the same fields under
 * other names.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
    [Serializable()]
    public class SCGetOperateActivity : PacketDistributed {
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }
        public void SetCounterData(ByteString value) {
            hasCounterData = true;
            memoizedSerializedSize = -1;
            counterData_ = value;
        }
        public void SetActivityStates(ByteString value) {
            hasActivityStates = true;
            memoizedSerializedSize = -1;
            activityStates_ = value;
        }
        public int retCode { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode (value); }
        }
        /// <summary>
        /// flag is another name for CounterData; the bytes pass through as given, with no
        /// interpretation here.
        /// </summary>
        public ByteString flag { get { return CounterData; } set { CounterData = value; } }
        public ByteString CounterData {
            get { return counterData_; }
            set { SetCounterData (value); }
        }
        /// <summary>
        /// taskStates reads and writes ActivityStates, field 3.
        /// </summary>
        public ByteString taskStates { get { return ActivityStates; } set { ActivityStates = value; } }
        public ByteString ActivityStates {
            get { return activityStates_; }
            set { SetActivityStates (value); }
        }
    #region Message field and accessors
        public const int RETCODE_FIELD_NUMBER = 1;
        private bool hasRetCode;
        private int retCode_;
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        
        public const int COUNTERDATA_FIELD_NUMBER = 2;
        private bool hasCounterData;
        /// <summary>
        /// Defaults to an empty ByteString, not null, so the getter has a value before any set;
        /// HasCounterData stays false until a setter runs.
        /// </summary>
        private ByteString counterData_ = ByteString.Empty;
        public bool hasFlag { get { return HasCounterData; } }
        public bool HasCounterData {
            get { return hasCounterData; }
        }
        
        public const int ACTIVITYSTATES_FIELD_NUMBER = 3;
        private bool hasActivityStates;
        private ByteString activityStates_ = ByteString.Empty;
        /// <summary>
        /// Returns the presence flag of field 3, a bool, not its bytes.
        /// </summary>
        public bool reward_state { get { return HasActivityStates; } }
        public bool HasActivityStates {
            get { return hasActivityStates; }
        }
        
        public const int ACTIVITYGROUPS_FIELD_NUMBER = 4;
        private PopsicleList<OperateActGroup> activityGroups_ = new PopsicleList<OperateActGroup>();
        public IList<OperateActGroup> groups { get { return ActivityGroupsList; } }
        public IList<OperateActGroup> ActivityGroupsList {
            // Read-only view; new groups go in through AddActivityGroups, which also clears the
            // cached size.
            get { return Lists.AsReadOnly(activityGroups_); }
        }
        /// <summary>
        /// size counts list entries; inside SerializedSize and WriteTo the local variable size
        /// hides it and holds a byte count.
        /// </summary>
        public int size { get { return ActivityGroupsCount; } }
        public int ActivityGroupsCount {
            get { return activityGroups_.Count; }
        }
        public OperateActGroup GetActivityGroups(int index) {
            return activityGroups_[index];
        }
        public void AddActivityGroups(OperateActGroup value) {
            activityGroups_.Add(value);
            memoizedSerializedSize = -1;
        }
        
        public const int ACTIVITIES_FIELD_NUMBER = 5;
        private PopsicleList<OperateActivity> activities_ = new PopsicleList<OperateActivity>();
        public IList<OperateActivity> tasks { get { return ActivitiesList; } }
        public IList<OperateActivity> ActivitiesList {
            get { return Lists.AsReadOnly(activities_); }
        }
        public int taskNum { get { return ActivitiesCount; } }
        public int ActivitiesCount {
            get { return activities_.Count; }
        }
        public OperateActivity GetActivities(int index) {
            return activities_[index];
        }
        public void AddActivities(OperateActivity value) {
            activities_.Add(value);
            memoizedSerializedSize = -1;
        }
        
    #endregion
        
    #region Standard Message Methods
        
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            
            size = 0;
            if (HasRetCode) {
                size += CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            if (HasCounterData) {
                // A bytes field counts tag, length varint and content: a 3-byte CounterData adds 1
                // + 1 + 3 = 5, and an empty one that was set still adds 2.
                size += CodedOutputStream.ComputeBytesSize(2, CounterData);
            }
            if (HasActivityStates) {
                size += CodedOutputStream.ComputeBytesSize(3, ActivityStates);
            }
            // Every entry counts its own tag and length prefix; an entry of 200 bytes needs a
            // two-byte length, so it adds 1 + 2 + 200 = 203.
            foreach (OperateActGroup element in ActivityGroupsList) {
                int msgSize = element.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(4) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            foreach (OperateActivity element in ActivitiesList) {
                int msgSize = element.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(5) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            // Later changes inside a nested entry don't reset this cache; only the setters and Add
            // methods do.
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            if (HasCounterData) {
                output.WriteBytes(2, CounterData);
            }
            if (HasActivityStates) {
                output.WriteBytes(3, ActivityStates);
            }
            // Groups all come before activities on the wire because the two lists are written in
            // separate loops.
            foreach (OperateActGroup element in ActivityGroupsList) {
                output.WriteTag(4, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
            foreach (OperateActivity element in ActivitiesList) {
                output.WriteTag(5, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }
        
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builder) {
            // Decodes into the builder argument and returns it; this instance is untouched.
            SCGetOperateActivity thisBuilder = (SCGetOperateActivity) builder;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                case 0: 
                    return thisBuilder;
                case 8: {
                    thisBuilder.RetCode = input.ReadInt32();
                    break;
                }
                // 18 and 26 are fields 2 and 3 with wire type 2; 34 and 42 are fields 4 and 5,
                // each a nested message read within its own length.
                case 18: {
                    thisBuilder.CounterData = input.ReadBytes();
                    break;
                }
                case 26: {
                    // A repeated field 3 overwrites the earlier bytes.
                    thisBuilder.ActivityStates = input.ReadBytes();
                    break;
                }
                case 34: {
                    OperateActGroup subBuilder = new OperateActGroup();
                    input.ReadMessage(subBuilder);
                    // Each nested group appends, so entries already in the builder stay ahead of
                    // the decoded ones.
                    thisBuilder.AddActivityGroups(subBuilder);
                    break;
                }
                case 42: {
                    OperateActivity subBuilder = new OperateActivity();
                    input.ReadMessage(subBuilder);
                    thisBuilder.AddActivities(subBuilder);
                    break;
                }
                // Any other tag is skipped and its data dropped.
                default: { input.SkipField(tag); break; }
                }
            }
        }
        
        public override bool IsInitialized() {
            // No top-level field is required here, not even the result code; an empty message
            // counts as initialized.
            foreach (OperateActGroup element in ActivityGroupsList) {
                if (!element.IsInitialized()) return false;
            }
            foreach (OperateActivity element in ActivitiesList) {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    #endregion
        
    }
}
