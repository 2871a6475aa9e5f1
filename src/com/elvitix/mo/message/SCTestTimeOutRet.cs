/*
 * Defines a message with no fields: its size is always 0, WriteTo emits nothing, and MergeFrom
 * reads tags until the end marker 0 and then returns the target object.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using UModule.Net;
using com.elvitix.mo.message;

namespace com.elvitix.mo.message{
	[Serializable]
	public class SCTestTimeOutRet : PacketDistributed{

		private int mSerializedSize = -1;
		public override int SerializedSize (){
			int size = mSerializedSize;
			if (size != -1)
				return size;
			
			size = 0;
			
			
			mSerializedSize = size;
			return size;
		}
		public override void WriteTo (CodedOutputStream output){
			int size = SerializedSize ();
		}
		public override PacketDistributed MergeFrom (CodedInputStream input, PacketDistributed extensionRegistry){
			// The second argument is the object being filled; an argument of another type throws
			// InvalidCastException at this cast.
			SCTestTimeOutRet obj = (SCTestTimeOutRet)extensionRegistry;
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
				}
			}
		}
		public override bool IsInitialized (){
			return true;
		}
	}
}
