/*
 * Defines two protobuf-style messages: RegionBelongInfo, with a region id, a belong id and two
 * strings, and SCGetRegionBelongInfo, a reply holding a return code and one nested
 * RegionBelongInfo. Each field has a presence flag set by its setter, and every setter also clears
 * the cached size. SerializedSize sums only the present fields, WriteTo emits them in field order,
 * and MergeFrom dispatches on wire tags until tag 0. The reply always serializes its nested
 * message, so its own size depends on the nested message's size.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using UModule.Net;
using com.elvitix.mo.message;

namespace com.elvitix.mo.message{
	[Serializable]
	public class RegionBelongInfo : PacketDistributed{
		public const int REGIONID_FIELD_NUMBER = 1;
		/// <summary>
		/// Reading RegionID when it is unset gives 0, and only HasRegionID tells an explicit 0 from
		/// absence; WriteTo skips the field when the flag is false.
		/// </summary>
		private bool hasRegionID;
		private int regionID_ = 0;
		public bool HasRegionID {
			get { return hasRegionID; }
		}
		public int RegionID {
			get { return regionID_; }
			set { SetRegionID (value); }
		}
		/// <summary>
		/// The RegionID property and MergeFrom both write through here, so marking presence and
		/// resetting the cache always happen together.
		/// </summary>
		public void SetRegionID (int value){
			hasRegionID = true;
			mSerializedSize = -1;
			regionID_ = value;
		}
		public const int BELONGID_FIELD_NUMBER = 2;
		private bool hasBelongID;
		private int belongID_ = 0;	
		public bool HasBelongID {
			get { return hasBelongID; }
		}
		/// <summary>
		/// Read-only alias of BelongID.
		/// </summary>
		public int serverId { get { return BelongID; } }
		public int BelongID {
			get { return belongID_; }
			set { SetBelongID (value); }
		}
		public void SetBelongID (int value){
			hasBelongID = true;
			mSerializedSize = -1;
			belongID_ = value;
		}
		public const int FUNCTIONAL_MSG_FIELD_NUMBER = 3;
		private bool hasFunctionalMsg;
		private string functionalMsg_ = string.Empty;
		public bool HasFunctionalMsg {
			get { return hasFunctionalMsg; }
		}
		public string FunctionalMsg {
			get { return functionalMsg_; }
			set { SetFunctionalMsg (value); }
		}
		public void SetFunctionalMsg (string value){
			hasFunctionalMsg = true;
			mSerializedSize = -1;
			functionalMsg_ = value;
		}
		public const int SEPARATED_CFG_FIELD_NUMBER = 4;
		private bool hasSeparatedCfg;
		private string separatedCfg_ = string.Empty;
		public bool HasSeparatedCfg
		{
			get { return hasSeparatedCfg; }
		}
		public string SeparatedCfg
		{
			get { return separatedCfg_; }
			set { SetSeparatedCfgs (value); }
		}
		public void SetSeparatedCfgs (string value)
		{
			hasSeparatedCfg = true;
			mSerializedSize = -1;
			separatedCfg_ = value;
		}
		
		/// <summary>
		/// The size is cached on first use, and the setters clear it, so the length prefix used by a
		/// parent message counts every field set.
		/// </summary>
		private int mSerializedSize = -1;
		public override int SerializedSize (){
			int size = mSerializedSize;
			if (size != -1)
				return size;
			
			size = 0;
			if (HasRegionID) {
				// An int32 field costs one tag byte plus its varint: 5 takes 2 bytes, 300 takes 3,
				// and a negative value takes 11 because it is sign-extended to a ten-byte varint.
				size += CodedOutputStream.ComputeInt32Size(1, RegionID);
			}
			if (HasBelongID) {
				size += CodedOutputStream.ComputeInt32Size(2, BelongID);
			}
			if (HasFunctionalMsg) {
				// A string costs a tag byte, a length varint and its UTF-8 bytes, so "abc" takes 5
				// bytes.
				size += CodedOutputStream.ComputeStringSize(3, FunctionalMsg);
			}
			if (HasSeparatedCfg) {
				size += CodedOutputStream.ComputeStringSize(4, SeparatedCfg);
			}
			
			mSerializedSize = size;
			return size;
		}
		public override void WriteTo (CodedOutputStream output){
			// Fills the size cache before writing; the fields are then written in the same order
			// and under the same flags as they were counted.
			int size = SerializedSize ();
			if (HasRegionID) {
				output.WriteInt32 (1, RegionID);
			}
			if (HasBelongID) {
				output.WriteInt32 (2, BelongID);
			}
			if (HasFunctionalMsg) {
				output.WriteString (3, FunctionalMsg);
			}
			if (HasSeparatedCfg) {
				output.WriteString(4,SeparatedCfg);
			}
		}
		public override PacketDistributed MergeFrom (CodedInputStream input, PacketDistributed extensionRegistry){
			// The second argument is the object being filled, and it is returned once ReadTag
			// yields 0 at the end of input.
			RegionBelongInfo obj = (RegionBelongInfo)extensionRegistry;
			while (true) {
				uint tag = input.ReadTag ();
				switch (tag) {
				case 0:
					{
						return obj;
					}
				default:{
						break;
					}
				// A tag is the field number times 8 plus the wire type: 8 and 16 are varint fields
				// 1 and 2, and 26 and 34 are length-delimited fields 3 and 4.
				case 8:{
						obj.RegionID = input.ReadInt32();
						break;
					}
				case 16:{
						obj.BelongID = input.ReadInt32();
						break;
					}
				case 26:{
						// Assigning through the property marks the field present, so a field that
						// appears twice keeps the last value read.
						obj.FunctionalMsg = input.ReadString();
						break;
					}
				case 34:
				{
						obj.SeparatedCfg = input.ReadString();
						break;
					}
				}
			}
		}
		public override bool IsInitialized (){
			return true;
		}
	}
}

namespace com.elvitix.mo.message{
	[Serializable]
	public class SCGetRegionBelongInfo : PacketDistributed{
		public const int RET_CODE_FIELD_NUMBER = 1;
		private bool hasRetCode;
		private int retCode_ = 0;
		public bool HasRetCode {
			get { return hasRetCode; }
		}
		public int result { get { return RetCode; } }
		public int RetCode {
			get { return retCode_; }
			set { SetRetCode (value); }
		}
		public void SetRetCode (int value){
			hasRetCode = true;
			mSerializedSize = -1;
			retCode_ = value;
		}
		public const int BELONG_INFO_FIELD_NUMBER = 2;
		private bool hasBelongInfo;
		/// <summary>
		/// Starts as an empty instance, so BelongInfo is never null even when HasBelongInfo is
		/// false.
		/// </summary>
		private RegionBelongInfo belongInfo_ = new RegionBelongInfo ();	
		public bool HasBelongInfo {
			get { return hasBelongInfo; }
		}
		public RegionBelongInfo reply { get { return BelongInfo; } }
		public RegionBelongInfo BelongInfo {
			get { return belongInfo_; }
			set { SetBelongInfo (value); }
		}
		/// <summary>
		/// Replacing the nested message resets this object's cache; changing fields on the existing
		/// BelongInfo resets only that object's cache, not this one.
		/// </summary>
		public void SetBelongInfo (RegionBelongInfo value){
			hasBelongInfo = true;
			mSerializedSize = -1;
			belongInfo_ = value;
		}
		
		private int mSerializedSize = -1;
		public override int SerializedSize (){
			int size = mSerializedSize;
			if (size != -1)
				return size;
			
			size = 0;
			if (HasRetCode) {
				size += CodedOutputStream.ComputeInt32Size(1, RetCode);
			}
			{
				// Counted without checking HasBelongInfo, so an empty nested message still adds
				// one tag byte and a one-byte zero length, 2 bytes in all.
				int msgSize = BelongInfo.SerializedSize();
				size += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint)msgSize) + msgSize;
			}
			
			mSerializedSize = size;
			return size;
		}
		public override void WriteTo (CodedOutputStream output){
			int size = SerializedSize ();
			if (HasRetCode) {
				output.WriteInt32 (1, RetCode);
			}
			{
				// Writes the tag, then the nested length, then the body, matching the three terms
				// counted in SerializedSize.
				output.WriteTag(2, WireFormat.WireType.LengthDelimited);
				output.WriteRawVarint32((uint)BelongInfo.SerializedSize());
				BelongInfo.WriteTo(output);
			}
		}
		public override PacketDistributed MergeFrom (CodedInputStream input, PacketDistributed extensionRegistry){
			SCGetRegionBelongInfo obj = (SCGetRegionBelongInfo)extensionRegistry;
			while (true) {
				uint tag = input.ReadTag ();
				switch (tag) {
				case 0:
					{
						return obj;
					}
				default:{
						break;
					}
				case 8:{
						obj.RetCode = input.ReadInt32();
						break;
					}
				case 18:{
						// A fresh instance is read and then assigned, so a second field 2 replaces
						// the earlier nested message rather than merging into it.
						RegionBelongInfo subMsg = new RegionBelongInfo();
						input.ReadMessage(subMsg);
						obj.BelongInfo = subMsg;
						break;
					}
				}
			}
		}
		public override bool IsInitialized (){
			// Checks the nested message only when it is marked present.
			if (HasBelongInfo) {
				if (!BelongInfo.IsInitialized()) return false;
			}
			return true;
		}
	}
}
