namespace Evsarix.Messaging {
	using System;
	using Evsarix.Bridge;
	using Evsarix.Membership;
	
	/// <summary>
	/// MemberTarget is used to address a message to targeted member.
	///
	/// Example usage:
	///
	///    `MemberTarget target = new MemberTarget(member);`
	///    `MemberTarget target = new MemberTarget(member, "installId-1", app);`
	/// </summary>
	[BridgeObjectInfoAttribute(NativeClass = "evsarix.android.messaging.MemberTarget")]
	public class MemberTarget : BridgeObject, IAddress, ISendableAddress, ITargetAddress {
	
		/// <summary>
		/// Every call goes to static methods of this Java bridge class, keyed by method name
		/// strings that must match the bridge exactly.
		/// </summary>
		private static string _bridgeClassName = "evsarix.bridge.messaging.MemberTargetBridge";
		
		/// <summary>
		/// The base is first built with ObjectId 0 because the real id exists only after the native
		/// constructor runs. Init then binds this instance to the native object. Any call made
		/// before Init would address id 0.
		/// </summary>
		public MemberTarget(Member member) : base(unchecked((ObjectId)0L)) {
			var memberStr = JsonHelper.Serialize(member);
			// The member crosses the bridge as JSON. The native constructor returns the new
			// object's id as an Int64.
			var objId = JniHelper.CallStatic<Int64>(_bridgeClassName, "MemberTarget____Member", memberStr);
			Init((ObjectId)objId);
		}
		
		/// <summary>
		/// Same two-step construction as above. installId is passed through as a raw string, while
		/// member and app are serialized to JSON.
		/// </summary>
		public MemberTarget(Member member, String installId, IApp app) : base(unchecked((ObjectId)0L)) {
			var memberStr = JsonHelper.Serialize(member);
			var installIdStr = installId;
			var appStr = JsonHelper.Serialize(app);
			var objId = JniHelper.CallStatic<Int64>(_bridgeClassName, "MemberTarget____Member_String_App", memberStr, installIdStr, appStr);
			Init((ObjectId)objId);
		}
		
		/// <summary>
		/// Used when a target is rebuilt from an id the native side already owns, for example by
		/// deserialization.
		/// </summary>
		protected MemberTarget(ObjectId objectId) : base(objectId) { }
		
		
		/// <summary>
		/// Returns the member associated with the address.
		///
		///    Member member = memberAddress.getMember();
		///      if (member != null) {
		///         //do something with the member associated with the address
		///     }
		/// </summary>
		public Member getMember() {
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
			// The address type crosses JNI as an Int32, so it is converted with
			// SerializationHelper rather than parsed as JSON.
			var jsonRes = JniHelper.CallStatic<Int32>(_bridgeClassName, "getType___AddressType", GetObjectId());
			var result = SerializationHelper.Deserialize<AddressType>(jsonRes);
			return result;
		}
		
		/// <summary>
		/// Sets the app that the member is associated with, for example when targeting cross-app.
		/// When performing a cross-app target, the address should have the same installId as the app it is targeting.
		/// 
		///	 MemberTarget target = new MemberTarget(member, installId, appA);
		///  target.setApp(appB);
		/// 
		/// </summary>
		public MemberTarget setApp(IApp app) {
			String appStr = JsonHelper.Serialize(app);
			// The caller gets the target deserialized from the returned JSON, which may be a
			// separate C# instance from this one.
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "setApp___MemberTarget_App", GetObjectId(), appStr);
			var result = JsonHelper.Deserialize<MemberTarget>(jsonRes);
			return result;
		}
		
		/// <summary>
		/// Returns the installId associated with the member target
		/// 
		///    String installId = target.getInstallId();
		///      if (installId != null) {
		///         //do something with the the installId associated with the address
		///     }
		/// </summary>
		public String getInstallId() {
			var jsonRes = JniHelper.CallStatic<String>(_bridgeClassName, "getInstallId___String", GetObjectId());
			System.String result = jsonRes;
			return result;
		}
		
		/// <summary>
		/// Returns the app associated with the member target
		/// 
		///    App app = target.getApp();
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
