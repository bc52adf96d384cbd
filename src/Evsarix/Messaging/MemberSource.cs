namespace Evsarix.Messaging {
	using System;
	using Evsarix.Bridge;
	using Evsarix.Membership;
	
	/// <summary>
	/// MemberSource is used to address the source of a message sent by a member.
	///
	/// Example usage:
	///
	///    MemberSource source = new MemberSource(member, "installId-2", app);
	/// </summary>
	[BridgeObjectInfoAttribute(NativeClass = "evsarix.android.messaging.MemberSource")]
	public class MemberSource : BridgeObject, IAddress, ISourceAddress {
	
		/// <summary>
		/// Every call in this class goes to static methods of this Java bridge class. The object is
		/// identified by its ObjectId, so renaming the bridge class or a method key breaks every
		/// call at run time, not at compile time.
		/// </summary>
		private static string _bridgeClassName = "evsarix.bridge.messaging.MemberSourceBridge";
		
		
		/// <summary>
		/// The only constructor takes an existing ObjectId, so game code never creates a source
		/// directly. Instances come back from the native side through deserialization.
		/// </summary>
		protected MemberSource(ObjectId objectId) : base(objectId) { }
		
		
		/// <summary>
		/// Returns the member associated with the address.
		///
		///    Member member = memberAddress.getMember();
		///      if (member != null) {
		///         //do something with the member associated with the address
		///     }
		/// </summary>
		public Member getMember() {
			// The method key has the form name___ReturnType_ArgTypes and must match the bridge
			// method exactly. The result arrives as JSON and may describe no member.
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "getMember___Member", GetObjectId());
			var result = JsonHelper.Deserialize<Member>(jsonRes);
			return result;
		}
		
		/// <summary>
		/// Returns MEMBER as AddressType
		/// 
		///  AddressType addressType = memberAddress.getType();
		/// </summary>
		public AddressType getType() {
			// The type crosses JNI as an Int32 rather than JSON, so it is converted with
			// SerializationHelper and not JsonHelper.
			var jsonRes = JniHelper.CallStatic<Int32>(_bridgeClassName, "getType___AddressType", GetObjectId());
			var result = SerializationHelper.Deserialize<AddressType>(jsonRes);
			return result;
		}
		
		/// <summary>
		/// Sets the app that the member is associated with, for example when targeting cross-app.
		/// When performing a cross-app target, the address should have the same installId as the app it is targeting.
		/// 
		///	 MemberSource source = new MemberSource(member, installId, appA);
		///  source.setApp(appB);
		/// 
		/// </summary>
		public MemberSource setApp(IApp app) {
			String appStr = JsonHelper.Serialize(app);
			// The native call returns the source as JSON. The caller gets the deserialized result,
			// which is not necessarily this same C# instance, so keep the returned value.
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "setApp___MemberSource_App", GetObjectId(), appStr);
			var result = JsonHelper.Deserialize<MemberSource>(jsonRes);
			return result;
		}
		
		/// <summary>
		/// Returns the installId associated with the member source
		/// 
		///    String installId = source.getInstallId();
		///      if (installId != null) {
		///         //do something with the the installId associated with the member
		///     }
		/// </summary>
		public String getInstallId() {
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "getInstallId___String", GetObjectId());
			// The installId is already a plain Java string, so it is returned unparsed and may be
			// null.
			System.String result = jsonRes;
			return result;
		}
		
		/// <summary>
		/// Returns the app associated with the member source
		/// 
		///    App app = source.getApp();
		///      if (app != null) {
		///         //do something with the the app associated with the address
		///     }
		/// </summary>
		public IApp getApp() {
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "getApp___App", GetObjectId());
			var result = JsonHelper.Deserialize<IApp>(jsonRes);
			return result;
		}
	}
}
