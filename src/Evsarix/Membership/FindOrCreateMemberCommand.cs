/*
 * Wraps a native find-or-create-member command so C# code can set an age and gender, read back its
 * identity and profile, attach a callback and run it. All of these are static calls on the bridge
 * class in _bridgeClassName, with GetObjectId() identifying the native object. Setters return the
 * command deserialized from the bridge reply, so they can be chained. validate throws any
 * exception the bridge reports, while execute reads no reply at all.
 */
using UnityEngine;
using System;
using Evsarix.Bridge;

namespace Evsarix.Membership
{
    // bridge code
    [Evsarix.Bridge.BridgeObjectInfo(NativeClass = "evsarix.android.membership.FindOrCreateMemberCommand")]
	public class FindOrCreateMemberCommand : Evsarix.Bridge.BridgeObject
	{
		/// <summary>
		/// Protected constructor; the id is handed to the base class and used by every bridge call
		/// through GetObjectId().
		/// </summary>
		protected FindOrCreateMemberCommand(ObjectId objectId) : base(objectId) {}

		/// <summary>
		/// Static bridge class that receives every call; it differs from the native class named in
		/// the attribute.
		/// </summary>
		private static string _bridgeClassName = "evsarix.bridge.membership.FindOrCreateMemberCommandBridge";

		// direct gettors/settors
		
		public FindOrCreateMemberCommand setAge(int age)
		{
		 	// The int is passed straight to JNI; no range check happens on this side.
		 	int ageInt = age;
			
			var __returnRawValue = JniHelper.CallStatic<string>(_bridgeClassName, "setAge___FindOrCreateMemberCommand_int", GetObjectId(), ageInt);
            var __returnValue = JsonHelper.Deserialize<FindOrCreateMemberCommand>(__returnRawValue);
			
			return __returnValue;
		}
		
		public FindOrCreateMemberCommand setGender(Evsarix.Membership.MemberProfile.Gender gender)
		{
		 	
			// Gender crosses as an int produced by SerializationHelper rather than as JSON, so the
			// bridge method receives a number.
			int genderSerialized = SerializationHelper.Serialize<Evsarix.Membership.MemberProfile.Gender>(gender);
			
			var returnData = JniHelper.CallStatic<string>(_bridgeClassName, "setGender___FindOrCreateMemberCommand_MemberProfile_Gender", GetObjectId(), genderSerialized);
            var __returnValue = JsonHelper.Deserialize<FindOrCreateMemberCommand>(returnData);

			return __returnValue;
		}
		
		public Identity getIdentity()
		{
			// Identity and profile come back as JSON and are rebuilt here, each call making its
			// own bridge round trip.
			var returnData = JniHelper.CallStatic<string>(_bridgeClassName, "getIdentity___Identity", GetObjectId());
            var __returnValue = JsonHelper.Deserialize<Identity>(returnData);

			return __returnValue;
		}
		
		public Evsarix.Membership.MemberProfile getProfile()
		{
			var returnData = JniHelper.CallStatic<string>(_bridgeClassName, "getProfile___MemberProfile", GetObjectId());
            var __returnValue = JsonHelper.Deserialize<Evsarix.Membership.MemberProfile>(returnData);

			return __returnValue;
		}
		
		public void validate()
		{
			string returnDataJson = JniHelper.CallStatic<string>(_bridgeClassName, "validate___void", GetObjectId());
            // A result envelope lets the bridge report a validation failure; only the Exception
            // kind is rethrown, and any other kind returns normally.
            var __returnValue = JsonHelper.DeserializeBridgeResult<System.Object>(returnDataJson);
			// if the code invocation yield exception throw it to the caller
			if (__returnValue.Kind == BridgeResult<System.Object>.Type.Exception)
				throw __returnValue.Exception;

		}
		
		public void execute()
		{
			// Reads no reply, so this call reports no outcome, and validate is not invoked first.
			JniHelper.CallStatic(_bridgeClassName, "execute___Void", GetObjectId());
		}

		public FindOrCreateMemberCommand setCallback(IFindOrCreateMemberCallback callback)
		{
			// Registers the callback on every call and sends only its id to the bridge;
			// getCallback resolves that id back through CallbackCenter.
			var callbackId = Evsarix.Bridge.CallbackCenter.RegisterInlineCallback(callback);
			
			var __returnRawValue = JniHelper.CallStatic<string>(_bridgeClassName, "setCallback___FindOrCreateMemberCommand_FindOrCreateMemberCallback", GetObjectId(), callbackId);
            var __returnValue = JsonHelper.Deserialize<FindOrCreateMemberCommand>(__returnRawValue);
			
			return __returnValue;
		}
		
		public IFindOrCreateMemberCallback getCallback()
		{
			var __returnRawValue = JniHelper.CallStatic<int>(_bridgeClassName, "getCallback___FindOrCreateMemberCallback", GetObjectId());
            var __returnValue = Evsarix.Bridge.CallbackCenter.GetInlineCallback<IFindOrCreateMemberCallback>(__returnRawValue);
			
			return __returnValue;
		}
		
		public FindOrCreateMemberCommand setInvokeAllCallbacks(bool invokeAllCallbacks)
		{
		 	bool invokeAllCallbacksBool = invokeAllCallbacks;
			
			var __returnRawValue = JniHelper.CallStatic<string>(_bridgeClassName, "setInvokeAllCallbacks___FindOrCreateMemberCommand_boolean", GetObjectId(), invokeAllCallbacksBool);
            var __returnValue = JsonHelper.Deserialize<FindOrCreateMemberCommand>(__returnRawValue);
			
			return __returnValue;
		}
		
		public bool isInvokeAllCallbacks()
		{
			var __returnRawValue = JniHelper.CallStatic<bool>(_bridgeClassName, "isInvokeAllCallbacks___boolean", GetObjectId());
            var __returnValue = (bool)(__returnRawValue);
			
			return __returnValue;
		}
		
		public FindOrCreateMemberCommand setCallbackContext(CallbackContext callbackContext)
		{
		 	
			// Sent as JSON, so later edits to the C# object are not seen by the native command
			// unless it is set again.
			string callbackContextSerialized = JsonHelper.Serialize(callbackContext);
			
			var returnData = JniHelper.CallStatic<string>(_bridgeClassName, "setCallbackContext___FindOrCreateMemberCommand_CallbackContext", GetObjectId(), callbackContextSerialized);
            var __returnValue = JsonHelper.Deserialize<FindOrCreateMemberCommand>(returnData);

			return __returnValue;
		}
		
		public CallbackContext getCallbackContext()
		{
			var returnData = JniHelper.CallStatic<string>(_bridgeClassName, "getCallbackContext___CallbackContext", GetObjectId());
            var __returnValue = JsonHelper.Deserialize<CallbackContext>(returnData);

			return __returnValue;
		}
		
	}
}
