/*
 * Wraps one int as field 1 of a protocol buffer message. Setting it through DonationID or its
 * alias type marks it present and clears the cached size. SerializedSize and WriteTo include the
 * field only when it is present. MergeFrom fills a passed-in instance from a stream, and
 * IsInitialized reports false until the field has been set.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSDonation : PacketDistributed {
    
    public const int DonationIDFieldNumber = 1;
    private bool hasDonationID;
    private int donationID_;
    private int memoizedSerializedSize = -1;
    
    public CSDonation() {
      }
    
    public bool HasDonationID {
      get { return hasDonationID; }
    }
    /// <summary>
    /// type forwards to DonationID, so assigning it also marks the field present.
    /// </summary>
    public int type { get { return DonationID; } set { DonationID = value; } }
    public int DonationID {
      get { return donationID_; }
      set { SetDonationID(value); }
    }
    public void SetDonationID(int value) {
      hasDonationID = true;
      memoizedSerializedSize = -1;
      donationID_ = value;
    }
    
    /// <summary>
    /// Example: DonationID 5 costs 1 tag byte + 1 varint byte = 2. Unset, the size is 0.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasDonationID) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, DonationID);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasDonationID) {
        output.WriteInt32(1, DonationID);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSDonation result = (CSDonation) msg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // Tag 8 is field 1 with varint wire type. A second occurrence overwrites the earlier
          // value.
          case 8: {
            result.DonationID = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// The field is required. An instance never given a DonationID, including one read from a
    /// stream without tag 8, is not initialized.
    /// </summary>
    public override bool IsInitialized() {
      if (!HasDonationID) return false;
      return true;
    }
  }
  #endregion
}
